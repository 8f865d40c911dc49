/*
 * Outlines a circle of diameter r at every point in a list; a null list draws nothing.
 */
using System.Drawing;

namespace nwpProfiler
{
    /// <summary>
    /// Circle 的摘要说明。
    /// </summary>
    public static class Circle
    {
        /// <summary>
        /// 绘制小圆的格点实况图
        /// </summary>
        public static void DrawCircle(System.Drawing.Graphics pDC, System.Drawing.Pen sectionPen,
            System.Drawing.PointF[] ListPoints, int r)
        {
            if (ListPoints == null) return;
            for (int i = 0; i < ListPoints.Length; i++)
            {

                // Each point is the top-left corner of an r-by-r bounding box, so a circle's
                // centre sits r/2 to the right of and below its point.
                pDC.DrawEllipse(sectionPen, ListPoints[i].X, ListPoints[i].Y, r, r);
            }
        }

    }
}
