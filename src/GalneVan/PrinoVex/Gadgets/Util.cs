using System.Windows.Forms;

namespace PrinoVex.Gadgets
{
    /// <summary>
    /// Buttons offered by an alert.
    /// </summary>
    public enum Choice
    {
        OK,
        YESNO
    }

    /// <summary>
    /// Icon shown by an alert.
    /// </summary>
    public enum IconType
    {
        INFORMATION
    }

    /// <summary>
    /// The program's message box.
    /// </summary>
    public static class Util
    {
        /// <summary>
        /// Shows p_Text modally under p_Caption and returns the button the user chose. The
        /// company name is not shown.
        /// </summary>
        public static DialogResult ShowAlert(string p_CompanyName, string p_Caption, string p_Text, Choice p_Choice, IconType p_Icon)
        {
            MessageBoxButtons buttons = (Choice.YESNO == p_Choice) ? MessageBoxButtons.YesNo : MessageBoxButtons.OK;
            return MessageBox.Show(p_Text, p_Caption, buttons, MessageBoxIcon.Information);
        }
    }
}
