using System.Windows.Forms;

namespace GalneVan.Tools.PrinoVextrip
{
    /// <summary>
    /// Plain ToolStrip subtype, with no behavior added.
    /// </summary>
    public class PrinoVextrip : ToolStrip
    {
        public PrinoVextrip()
        {
        }
    }
}
