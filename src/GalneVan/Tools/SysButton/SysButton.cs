using System.Windows.Forms;

namespace GalneVan.Tools.SysButton
{
    /// <summary>
    /// Plain Button subtype, with no behavior added.
    /// </summary>
    public class SysButton : Button
    {
        public SysButton()
        {
        }
    }
}
