namespace GalneVan.Tools.SysGroupBox
{
    using System.Drawing;
    using System.Windows.Forms;

    public class SysGroupBox : GroupBox
    {
        public Color borderColor;

        public Color GroupBoxBorderColor
        {
            get
            {
                return borderColor;
            }
            set
            {
                borderColor = value;
            }
        }

        public SysGroupBox()
        { }

        protected override void OnPaint(PaintEventArgs e)
        {
            Size tSize = TextRenderer.MeasureText(this.Text, this.Font);
            // Uses the clip rectangle rather than the full bounds, so a partial repaint draws a
            // border around just the invalidated area.
            Rectangle borderRectangle = e.ClipRectangle;
            // Moves the border down by half the caption height so the caption sits on the top
            // line.
            borderRectangle.Y = borderRectangle.Y + (tSize.Height / 2);
            borderRectangle.Height = borderRectangle.Height - tSize.Height / 2;
            ControlPaint.DrawBorder(e.Graphics, borderRectangle, borderColor, ButtonBorderStyle.Solid);
            Rectangle textRectangle = e.ClipRectangle;
            // The caption starts 6 pixels in and gets filled with the back colour to hide the
            // border line behind it.
            textRectangle.X = textRectangle.X + 6;
            textRectangle.Width = tSize.Width;
            textRectangle.Height = tSize.Height;
            // New brushes are created on every paint and never disposed.
            e.Graphics.FillRectangle(new System.Drawing.SolidBrush(this.BackColor), textRectangle);
            e.Graphics.DrawString(this.Text, this.Font, new System.Drawing.SolidBrush(this.ForeColor), textRectangle);
        }
    }
}
