/*
 * Draws a group box by hand: a solid border in GroupBoxBorderColor, and a caption in the control's
 * own font and colors. The override does not call base.OnPaint, so this drawing is all that
 * appears.
 */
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
                // A new color does not repaint the control; it shows the next time OnPaint runs.
                borderColor = value;
            }
        }

        public SysGroupBox()
        { }

        protected override void OnPaint(PaintEventArgs e)
        {
            Size tSize = TextRenderer.MeasureText(this.Text, this.Font);
            // The border goes round the whole control, even when only part of it is repainted.
            Rectangle borderRectangle = this.ClientRectangle;
            // The top edge drops by half the caption height so the line runs through the text. A
            // 14-pixel caption starts the border at 7 and shrinks its height by 7, so the bottom
            // edge stays put.
            borderRectangle.Y = borderRectangle.Y + (tSize.Height / 2);
            borderRectangle.Height = borderRectangle.Height - tSize.Height / 2;
            ControlPaint.DrawBorder(e.Graphics, borderRectangle, borderColor, ButtonBorderStyle.Solid);
            Rectangle textRectangle = this.ClientRectangle;
            textRectangle.X = textRectangle.X + 6;
            textRectangle.Width = tSize.Width;
            textRectangle.Height = tSize.Height;
            using (SolidBrush backBrush = new System.Drawing.SolidBrush(this.BackColor))
            using (SolidBrush foreBrush = new System.Drawing.SolidBrush(this.ForeColor))
            {
                // Filling with BackColor first erases the border line under the caption before the
                // text is drawn.
                e.Graphics.FillRectangle(backBrush, textRectangle);
                e.Graphics.DrawString(this.Text, this.Font, foreBrush, textRectangle);
            }
        }
    }
}
