/*
 * Subclasses the Windows Forms date-time picker without adding or changing any behavior.
 */
using System.Windows.Forms;

namespace GalneVan.Tools.DateTimePicker
{ 
    public class SysDateTimePicker:System.Windows.Forms.DateTimePicker
    {
        
    }
}
