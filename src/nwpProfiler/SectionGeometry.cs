/*
 * Plane-geometry helpers for section drawing: a signed angle at a vertex, the slope and intercept
 * of a line through two points, and the distance between two points.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using renvofen.micaps3;
namespace nwpProfiler
{
    internal static class SectionGeometry
    {
        //求在点o处，s,e俩点之间角度，左边为负，右边为正
        public static double angle(PointF o, PointF s, PointF e)
        {
            // The cosine is the dot product over the product of lengths. A zero-length vector
            // makes it NaN, which passes both clamps and comes back as NaN. The sign of the result
            // follows the cross product.
            double cosfi, fi, norm;
            double dsx = s.X - o.X;
            double dsy = s.Y - o.Y;
            double dex = e.X - o.X;
            double dey = e.Y - o.Y;

            cosfi = dsx * dex + dsy * dey;
            norm = (dsx * dsx + dsy * dsy) * (dex * dex + dey * dey);
            cosfi /= Math.Sqrt(norm);

            if (cosfi >= 1.0) return 0;
            if (cosfi <= -1.0) return -Math.PI;
            fi = Math.Acos(cosfi);
            if (dsx * dey - dsy * dex > 0) return fi; // 说明矢量os 在矢量 oe的顺时针方向
            return -fi;
        }
        /// <summary>
        /// A vertical pair returns false with k = b = 0; otherwise, for example, (0,1) and (2,5)
        /// give k = 2 and b = 1.
        /// </summary>
        public static bool getKandB(PointF poin1, PointF poin2, out float k, out float b)
        {

            if (poin1.X == poin2.X)
            {
                k = 0;
                b = 0;
                return false;
            }
            else
            {
                k = (poin1.Y - poin2.Y) / (poin1.X - poin2.X);
                b = poin1.Y - k * poin1.X;
                return true;
            }
        }
        public static double PointLengh(double P1x, double P1y, double P2x, double P2y)
        {
            return Math.Sqrt(Math.Pow(P1x - P2x, 2) + Math.Pow(P1y - P2y, 2));
        }

    }
}
