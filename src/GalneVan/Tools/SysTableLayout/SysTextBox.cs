/*
 * A TextBox subclass that adds no behavior of its own.
 */
namespace GalneVan.Tools.SysTableLayout
{
    using System.Windows.Forms;

    public class SysTextBox : TextBox
    {
        public SysTextBox()
        { }
    }
}
