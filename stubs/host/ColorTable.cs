// Stand-in for the host map program: its colour tables (read from the host's M3_Color.xml) and
// the colour legend control.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using System.Xml;

namespace renvofen.micaps3
{
    /// <summary>
    /// One colour table: the colours in order and the number of grades in use.
    /// </summary>
    public class CColorList
    {
        public ArrayList AColor = new ArrayList();
        public int SumGrade;
    }

    /// <summary>
    /// The colour tables of M3_Color.xml, by number. Each ColorList element holds its number in
    /// the attribute No and one Color element (attributes R, G, B) per colour.
    /// </summary>
    public static class CWtColor
    {
        private static Dictionary<int, CColorList> lists = new Dictionary<int, CColorList>();

        public static void LoadFromXml(string path)
        {
            XmlDocument doc = new XmlDocument();
            doc.Load(path);
            lists.Clear();
            foreach (XmlElement list in doc.GetElementsByTagName("ColorList"))
            {
                CColorList colorList = new CColorList();
                foreach (XmlElement c in list.GetElementsByTagName("Color"))
                {
                    colorList.AColor.Add(Color.FromArgb(Convert.ToInt32(c.GetAttribute("R")), Convert.ToInt32(c.GetAttribute("G")), Convert.ToInt32(c.GetAttribute("B"))));
                }
                colorList.SumGrade = colorList.AColor.Count;
                lists[Convert.ToInt32(list.GetAttribute("No"))] = colorList;
            }
        }

        /// <summary>
        /// Returns table no, or an empty table when there is none of that number.
        /// </summary>
        public static CColorList GetColorListFromNo(int no)
        {
            CColorList colorList;
            if (lists.TryGetValue(no, out colorList))
                return colorList;
            return new CColorList();
        }
    }

    /// <summary>
    /// Paints colorBarBitmap, once a layer has set it.
    /// </summary>
    public class ColorLegend : UserControl
    {
        public Bitmap colorBarBitmap;

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            if (colorBarBitmap != null)
                e.Graphics.DrawImage(colorBarBitmap, 0, 0);
        }
    }
}
