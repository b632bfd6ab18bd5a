/*
 * A Panel with a switchable double-buffering property and two stored appearance settings: a border
 * color choice and a curled-edge flag.
 */
using System.Windows.Forms;

namespace GalneVan.Tools.SysPanel
{
    public class SysPanel : Panel
    {
        bool isDoubleBuffer;
        public bool DoubleBuffer
        {
            get { return isDoubleBuffer; }
            set
            {
                isDoubleBuffer = value;
                // The one flag sets or clears both styles together.
                this.SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer, isDoubleBuffer);
            }
        }

        public bool f_blnCurvedge;

        public SysPanel()
        {
        }

        #region Propertyss
        public enum MyEnum
        {
            Default,
            Black,
            Red,
            Blue,
            Green,
        }

        MyEnum colorvalue;
        /// <summary>
        /// Only stored here. The class overrides no painting, so neither this nor IsCurledEdge
        /// changes the drawing by itself.
        /// </summary>
        public MyEnum PanelBorderColor
        {
            get { return colorvalue; }
            set { colorvalue = value; }
        }
        
        [System.ComponentModel.Browsable(true)]
        public bool IsCurledEdge
        {
            get
            {
                return f_blnCurvedge;
            }
            set
            {
                f_blnCurvedge = value;
            }
        }
        #endregion   
    }
}
