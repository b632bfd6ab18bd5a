/*
 * A ProgressBar subclass that adds nothing to the base control.
 */
using System.Windows.Forms;

namespace GalneVan.Tools.SysProgressBar
{
    public class SysProgressBar : ProgressBar
    {
        public SysProgressBar()
        {
        }        
    }
}
