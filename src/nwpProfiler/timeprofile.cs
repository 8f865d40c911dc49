/*
 * Builds the time-vertical section at one point: all levels are read over the time range, the grid
 * is prepared at 选点经度/选点纬度, and rows are labelled by level.
 */
using System;

namespace nwpProfiler
{
    /// <summary>
    /// 时间垂直剖面：选点（选点经度、选点纬度）上各层次随时间的变化。
    /// </summary>
    public class timeprofile : timeSectionDisplay
    {
        public timeprofile()
        {
            // The value 2 identifies this window to disposePanel, and the section object is built
            // with it.
            fromPanel = 2;
            time = new nwpProfileSection(2, null);
            // The level list is hidden because every level is read.
            splitContainer5.Panel2Collapsed = true;
            this.Text = "数值资料时间垂直剖面图";
        }

        //读各层次在时间范围内的文件
        protected override void readData()
        {
            if (prepareRead())
                time.readTimeVerSectionData();
        }

        protected override void prepareGrid()
        {
            time.tVerPointX = sProperty.选点经度;
            time.tVerPointY = sProperty.选点纬度;
            time.prepareTimeVerSectionGrid2D();
        }

        protected override string yLabel(int row)
        {
            // Row r is labelled with ilevel[r], so rows follow ilevel's order.
            return time.ilevel[row].ToString();
        }

        protected override string sectionTitle()
        {
            return weatherKind + " 经" + Math.Round(sProperty.选点经度, 1).ToString() + " 纬" + Math.Round(sProperty.选点纬度, 1).ToString() + " 时间剖面";
        }
    }
}
