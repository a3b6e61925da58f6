using System.Drawing;
using System.Windows.Forms;

namespace Dorlario.HoningHMI.Controls
{
    /// <summary>
    /// Panel of the operator panel's analog values. It paints itself through DrawControl, so the
    /// screen and the printout show the same.
    /// </summary>
    public class PanelAnalogValues : Panel
    {
        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            DrawControl(e.Graphics, 0, 0, Width, Height);
        }

        /// <summary>
        /// Draws the panel's background, frame and text into the given rectangle.
        /// </summary>
        public void DrawControl(Graphics g, int x, int y, int width, int height)
        {
            g.FillRectangle(new SolidBrush(BackColor), x, y, width, height);
            g.DrawRectangle(new Pen(ForeColor, 1), x, y, width - 1, height - 1);
            StringFormat sf = new StringFormat();
            sf.Alignment = StringAlignment.Center;
            sf.LineAlignment = StringAlignment.Center;
            g.DrawString(Text, Font, new SolidBrush(ForeColor), new Rectangle(x, y, width, height), sf);
        }
    }
}
