/*
 * A CheckBox subclass that adds no behavior of its own.
 */
namespace GalneVan.Tools.SysCheckBox
{
    using System.Windows.Forms;

    public class SysCheckBox : CheckBox
    {
        public SysCheckBox()
        {
        }
    }
}
