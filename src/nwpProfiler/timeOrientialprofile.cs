/*
 * Builds the time-horizontal section for one level. Choosing an element lists that element's
 * height folders as levels. Choosing a level sets the level index and reads that level's files
 * over the picked time range. If a section line already exists, its points are recomputed from the
 * new data. The grid is prepared only while such points exist, and each row is labelled with the
 * longitude and latitude of its point.
 */
using System;

namespace nwpProfiler
{
    /// <summary>
    /// 时间水平剖面：一个层次上，地图上两点连线经过的格点随时间的变化。
    /// </summary>
    public class timeOrientialprofile : timeSectionDisplay
    {
        public timeOrientialprofile()
        {
            // The value 3 is sent with disposePanel when the window closes, and the section object
            // is built with the same number.
            fromPanel = 3;
            time = new nwpProfileSection(3, null);
            this.Text = "数值资料时间水平剖面图";
            init();
        }

        //列出所选要素的层次
        protected override void setListLevel()
        {
            listBox2.Items.Clear();
            NumWeatherSData heights = new NumWeatherSData();
            // The level folders sit under data path\element; if getHeightFolderNames fails, the
            // list stays empty.
            heights.FilePath = sProperty.资料路径 + "\\" + weatherKind;
            if (!heights.getHeightFolderNames()) return;
            for (int i = 0; i < heights.ListHeightFolderNames.Count; i++)
            {
                listBox2.Items.Add(heights.ListHeightFolderNames[i].ToString());
            }
        }

        //读所选层次在时间范围内的文件；已有剖面线时按新资料重算线上的点
        protected override void readData()
        {
            if (listBox2.SelectedItem == null || !prepareRead()) return;
            // The level index is the position of the selected number in time.ilevel, or -1 if it
            // is absent; Convert.ToInt32 throws unless the folder name is an integer.
            time.selectLevelOrder = Array.IndexOf(time.ilevel, Convert.ToInt32(listBox2.SelectedItem));
            time.readTimeOrientData();
            if (time.profilePnts != null)
                time.getPorfilePnts();
        }

        protected override void prepareGrid()
        {
            // Without a section line the grid is left as it is, and drawProfile's length checks
            // decide what gets drawn.
            if (time.profilePnts == null) return;
            time.recalYjuTO();
            time.prepareTimeOrientGrid2D();
        }

        protected override string yLabel(int row)
        {
            // Rows past the last point get an empty label; a point at (116.4567, 39.93) is
            // labelled "经116.5" and "纬39.9" on two lines.
            if (time.profilePnts == null || row >= time.profilePnts.Length) return "";
            return "经" + Math.Round(time.profilePnts[row].X, 1).ToString() + "\n纬" + Math.Round(time.profilePnts[row].Y, 1).ToString();
        }

        protected override string sectionTitle()
        {
            return weatherKind + " " + time.selectLevel + " 时间水平剖面";
        }
    }
}
