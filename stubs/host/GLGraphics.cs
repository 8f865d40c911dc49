// Stand-in for the host map program: its drawing device. The host's OpenGL renderer is not
// rebuilt; this one draws through a System.Drawing.Graphics.
using System.Drawing;

namespace basic.OPENGL.Entities
{
    public enum LineType
    {
        Solid
    }
}

namespace GLDEVICE
{
    public class GLGraphics
    {
        public Graphics graphics;

        public GLGraphics(Graphics graphics)
        {
            this.graphics = graphics;
        }

        public void DrawLine(Color color, PointF p1, PointF p2, float width, basic.OPENGL.Entities.LineType type)
        {
            using (Pen pen = new Pen(color, width))
            {
                graphics.DrawLine(pen, p1, p2);
            }
        }
    }
}
