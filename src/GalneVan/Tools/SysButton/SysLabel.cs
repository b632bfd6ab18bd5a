/*
 * A Label subclass that adds nothing to the base control.
 */
using System.Windows.Forms;
using System.Windows.Forms.VisualStyles;

namespace GalneVan.Tools.SysButton
{
    public class SysLabel : Label
    {
        public SysLabel()
        {
        }
                
    }
}
