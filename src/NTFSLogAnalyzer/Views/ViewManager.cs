/*
 * Holds one container form and forwards navigation requests to it by view name. Navigate does
 * nothing until SetContainerForm has supplied a container.
 */
using System.Windows.Forms;
using NTFSLogAnalyzer.Presenters;
using NTFSLogAnalyzer.Model;

namespace NTFSLogAnalyzer.Views
{
    public static class ViewManager
    {
        private static IViewContainer mForm;
        
        public static void SetContainerForm(IViewContainer pForm)
        {
            mForm = pForm;
        }
                       
        public static void Navigate(string pViewName)
        {
            if (mForm != null)
                mForm.LoadScreen(pViewName);
        }
    }
}
