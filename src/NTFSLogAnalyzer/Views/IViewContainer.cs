namespace NTFSLogAnalyzer.Views
{
    /// <summary>
    /// The form that hosts the views; ViewManager navigates through it.
    /// </summary>
    public interface IViewContainer
    {
        /// <summary>
        /// Shows the view registered under pViewName.
        /// </summary>
        void LoadScreen(string pViewName);
    }
}
