// Stand-in for the host map program: the text and axis helpers its layers draw with.
using System;
using System.Drawing;
using System.Windows.Forms;

namespace renvofen.micaps3
{
    public static class Title
    {
        /// <summary>
        /// Writes text centred in rect, in the colour of pen.
        /// </summary>
        public static void DrawCaption(Graphics g, RectangleF rect, string text, Pen pen, int style)
        {
            using (Font font = new Font("宋体", 12, FontStyle.Bold))
            using (SolidBrush brush = new SolidBrush(pen.Color))
            using (StringFormat format = new StringFormat())
            {
                format.Alignment = StringAlignment.Center;
                format.LineAlignment = StringAlignment.Center;
                g.DrawString(text, font, brush, rect, format);
            }
        }
    }

    public static class CS_DrawString
    {
        /// <summary>
        /// Writes text centred on centre, turned by angle degrees.
        /// </summary>
        public static void DrawStringR(Graphics g, string text, Font font, Brush brush, PointF centre, float angle)
        {
            System.Drawing.Drawing2D.GraphicsState state = g.Save();
            g.TranslateTransform(centre.X, centre.Y);
            g.RotateTransform(angle);
            SizeF size = g.MeasureString(text, font);
            g.DrawString(text, font, brush, -size.Width / 2, -size.Height / 2);
            g.Restore(state);
        }
    }

    public static class PointChange
    {
        /// <summary>
        /// Maps (x, pressure) to the drawing: x linear from xMin, pressure on a logarithmic axis
        /// upward from yMin at pBase.
        /// </summary>
        public static PointF LnPXYChange(PointF p, PointF pBase, float xMin, float yMin, float kx, float ky)
        {
            return new PointF(pBase.X + (p.X - xMin) * kx, (float)(pBase.Y - (Math.Log(yMin) - Math.Log(p.Y)) * ky));
        }
    }

    /// <summary>
    /// The host's progress window.
    /// </summary>
    public class frm_Progressbar : Form
    {
        public ProgressBar progressBar1;

        public frm_Progressbar()
        {
            progressBar1 = new ProgressBar();
            progressBar1.Dock = DockStyle.Fill;
            Controls.Add(progressBar1);
            ClientSize = new Size(300, 24);
            FormBorderStyle = FormBorderStyle.None;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.Manual;
        }
    }
}
