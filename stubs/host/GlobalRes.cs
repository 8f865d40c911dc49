// Stand-in for the host map program: its global settings and the shared helpers that layer
// plug-ins call. The host fills the settings before it loads a layer.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

namespace renvofen.micaps3
{
    public static class GlobalRes
    {
        /// <summary>
        /// Module registered name -> the folder that holds that module's .ini files.
        /// </summary>
        public static Dictionary<string, string> DeployModual = new Dictionary<string, string>();
        /// <summary>
        /// The host's log; null unless the host opens one.
        /// </summary>
        public static TextWriter micapsLog = null;
        public static bool noMessageBox = false;
        public static bool popFormDisplayAlone = false;
        public static bool popFormDisplayScn2 = false;
        public static bool saveWMF = true;
        public static Screen[] screens;
        public static int screenNum;
        public static int viewAreaHeight;
        /// <summary>
        /// The map view control; a layer refreshes it to have the map drawn again.
        /// </summary>
        public static Control currentGraphics;
        public static string currentToolBarRegisterModualName = "RENVOFEN_MICAPS3_MAIN";

        /// <summary>
        /// Splits a line at white space. Element 0 holds the number of tokens as text, the tokens
        /// follow from element 1.
        /// </summary>
        public static string[] ToStringArrayLYA(string line)
        {
            string[] tokens = (line ?? "").Split(new char[] { ' ', '\t', '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries);
            string[] result = new string[tokens.Length + 1];
            result[0] = tokens.Length.ToString();
            tokens.CopyTo(result, 1);
            return result;
        }

        public static bool strPureNumber(string s)
        {
            if (string.IsNullOrEmpty(s)) return false;
            foreach (char c in s)
            {
                if (c < '0' || c > '9') return false;
            }
            return true;
        }

        /// <summary>
        /// Picks contour levels for the first isiz * jsiz values of grid that are not undef: a
        /// round step (1, 2, 2.5 or 5 times a power of ten) that gives at most maxLines levels
        /// between the smallest and the largest value. startV becomes the first level, big the
        /// last; the number of levels is returned, at least 1.
        /// </summary>
        public static int getIsolineInterval(float[] grid, int isiz, int jsiz, float undef, int maxLines, ref float startV, out float step, out float big)
        {
            float min = float.MaxValue, max = float.MinValue;
            for (int i = 0; i < isiz * jsiz; i++)
            {
                if (grid[i] == undef) continue;
                if (grid[i] < min) min = grid[i];
                if (grid[i] > max) max = grid[i];
            }
            step = 1;
            if (min > max)
            {
                big = startV;
                return 1;
            }
            if (max == min)
            {
                startV = min;
                big = min;
                return 1;
            }
            double power = Math.Pow(10, Math.Floor(Math.Log10((max - min) / maxLines)));
            double[] factors = { 1, 2, 2.5, 5 };
            int count;
            double first;
            for (int k = 0; ; k++)
            {
                double s = factors[k % 4] * power * Math.Pow(10, k / 4);
                first = Math.Ceiling(min / s) * s;
                count = (int)Math.Floor((max - first) / s + 1e-6) + 1;
                if (count <= maxLines)
                {
                    step = (float)s;
                    break;
                }
            }
            startV = (float)first;
            big = (float)(first + (count - 1) * step);
            return Math.Max(count, 1);
        }

        /// <summary>
        /// A smooth curve (Catmull-Rom) through points[start..end], with k - 1 points added
        /// between each pair. Fewer than 3 points are returned as they are.
        /// </summary>
        public static PointF[] Spline3(int n, PointF[] points, int start, int end, int k, out int count)
        {
            int inputCount = end - start + 1;
            if (inputCount < 3)
            {
                count = inputCount;
                PointF[] same = new PointF[count];
                Array.Copy(points, start, same, 0, count);
                return same;
            }
            PointF[] result = new PointF[(inputCount - 1) * k + 1];
            count = 0;
            for (int i = start; i < end; i++)
            {
                PointF p0 = points[i > start ? i - 1 : i];
                PointF p1 = points[i];
                PointF p2 = points[i + 1];
                PointF p3 = points[i + 1 < end ? i + 2 : i + 1];
                for (int m = 0; m < k; m++)
                {
                    float t = (float)m / k, t2 = t * t, t3 = t2 * t;
                    result[count].X = 0.5f * (2 * p1.X + (p2.X - p0.X) * t + (2 * p0.X - 5 * p1.X + 4 * p2.X - p3.X) * t2 + (3 * p1.X - p0.X - 3 * p2.X + p3.X) * t3);
                    result[count].Y = 0.5f * (2 * p1.Y + (p2.Y - p0.Y) * t + (2 * p0.Y - 5 * p1.Y + 4 * p2.Y - p3.Y) * t2 + (3 * p1.Y - p0.Y - 3 * p2.Y + p3.Y) * t3);
                    count++;
                }
            }
            result[count++] = points[end];
            return result;
        }
    }
}
