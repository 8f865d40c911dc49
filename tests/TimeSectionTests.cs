/*
 * Tests the plug-in's two time-section windows: one at a clicked point, one along a clicked line.
 * Each test writes hgt grids at levels 500 and 850 through Workspace, opens the host, and sets a
 * flag on the layer's property object. Repaint then lets the layer's Draw show the window, and
 * clicks pick the point or line. The nwpProfileSection behind the window holds the valid times and
 * the values it read, which are checked against Workspace.Field. The last test builds sections
 * with no host and shows that a missing file leaves its values at 999999.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using renvofen.micaps3;
using Xunit;

namespace nwpProfiler.Tests
{
    /// <summary>The two time-section windows, run from the example's host.</summary>
    public class TimeSectionTests
    {
        /// <summary>
        /// Base time of the opened file, 08032520.000, and the reference time from which Field
        /// counts hours.
        /// </summary>
        static readonly DateTime t0 = new DateTime(2008, 3, 25, 20, 0, 0);
        // valid times: the forecasts of t0 at +24 h and +12 h, then the analyses back to t0 - 24 h
        static readonly int[] hours = { 24, 12, 0, -12, -24 };

        /// <summary>Levels 500 and 850 at those times; the host opened on the file of t0.</summary>
        static void WriteTimesAndOpen(Workspace w)
        {
            // Valid times per level are t0+12, t0+24, t0-24, t0-12 and t0, which are exactly the
            // offsets in hours.
            foreach (int level in new[] { 850, 500 })
            {
                w.WriteGrid("hgt", level, t0, 12);
                w.WriteGrid("hgt", level, t0, 24);
                w.WriteGrid("hgt", level, t0.AddHours(-24), 0);
                w.WriteGrid("hgt", level, t0.AddHours(-12), 0);
                w.WriteGrid("hgt", level, t0, 0);
            }
            // The host opens the 500 level analysis of t0, so the window's end picker starts at
            // t0.
            w.Open(System.IO.Path.Combine(w.Data, "hgt", "500", "08032520.000"));
        }

        [Fact]
        public void TimeVerticalSectionFollowsTheFieldAtTheClickedPoint()
        {
            using (Workspace w = new Workspace())
            {
                WriteTimesAndOpen(w);
                w.Flags.显示时间剖面 = true;
                // The window is only shown once the flag is set and Draw has run.
                w.Repaint();
                timeprofile window = w.Host.layer.tdis;
                Assert.Equal(t0, window.dateTimePicker2.Value);
                window.dateTimePicker1.Value = t0.AddHours(-24);
                window.listBox1.SelectedItem = "hgt";

                // Picks the point 105E 31N; only the longitude is asserted, so the field check
                // below uses the latitude the window kept.
                w.Click(105, 31);

                nwpProfileSection time = window.time;
                Assert.Equal(105, window.sProperty.选点经度, 0);
                // Times run from the latest forecast back to the earliest analysis.
                Assert.Equal(hours.Select(h => t0.AddHours(h)), time.selectDateTime);
                Assert.Equal(new[] { 500, 850 }, time.ilevel);
                // proGrid is laid out level by level, five times each: index t + i * 5, so i = 1,
                // t = 2 is level 850 at t0, index 7.
                for (int i = 0; i < 2; i++)
                    for (int t = 0; t < 5; t++)
                        Assert.Equal(Workspace.Field(window.sProperty.选点经度, window.sProperty.选点纬度, time.ilevel[i], hours[t]), time.proGrid[t + i * 5], 2);
            }
        }

        [Fact]
        public void TimeHorizontalSectionFollowsTheFieldAlongTheClickedLine()
        {
            using (Workspace w = new Workspace())
            {
                WriteTimesAndOpen(w);
                w.Flags.时间水平剖面 = true;
                w.Repaint();
                // The horizontal window is reached through reflection rather than a typed member.
                timeOrientialprofile window = (timeOrientialprofile)Workspace.Get(w.Host.layer, "todis");
                window.dateTimePicker1.Value = t0.AddHours(-24);
                window.listBox1.SelectedItem = "hgt";
                // Levels come from the element's folder, 500 listed before 850.
                Assert.Equal(new[] { "500", "850" }, window.listBox2.Items.Cast<string>());
                window.listBox2.SelectedItem = "850";

                // The two clicks give the start and end of the section line.
                w.Click(101, 21);
                w.Click(119, 37);
                w.Repaint();

                nwpProfileSection time = window.time;
                Assert.Equal("850", time.selectLevel);
                Assert.Equal(hours.Select(h => t0.AddHours(h)), time.selectDateTime);
                Assert.Equal(9, time.profilePnts.Length);
                // Here proGrid is laid out point by point, five times per point: index t + j * 5.
                for (int j = 0; j < 9; j++)
                    for (int t = 0; t < 5; t++)
                        Assert.Equal(Workspace.Field(time.profilePnts[j].X, time.profilePnts[j].Y, 850, hours[t]), time.proGrid[t + j * 5], 2);
            }
        }

        [Fact]
        public void ClosingATimeWindowClearsItsFlag()
        {
            using (Workspace w = new Workspace())
            {
                WriteTimesAndOpen(w);
                w.Flags.显示时间剖面 = true;
                w.Repaint();
                // Closing the window itself, not changing the flag, must reset the flag.
                w.Host.layer.tdis.Close();
                Assert.False(w.Flags.显示时间剖面);

                w.Flags.时间水平剖面 = true;
                w.Repaint();
                ((Form)Workspace.Get(w.Host.layer, "todis")).Close();
                Assert.False(w.Flags.时间水平剖面);
            }
        }

        [Fact]
        public void SwitchingBackShowsTheKeptWindow()
        {
            using (Workspace w = new Workspace())
            {
                WriteTimesAndOpen(w);
                // Opening the host shows the space-section window first.
                Assert.True(w.Host.layer.pdis.Visible);
                w.Flags.显示时间剖面 = true;
                w.Repaint();
                // Switching to the space section hides the time window but keeps it, so switching
                // back shows the same instance.
                w.Flags.显示剖面窗口 = true;
                w.Repaint();
                Assert.True(w.Host.layer.pdis.Visible);
                Assert.False(w.Host.layer.tdis.Visible);

                w.Flags.显示时间剖面 = true;
                w.Repaint();
                Assert.True(w.Host.layer.tdis.Visible);
                Assert.False(w.Host.layer.pdis.Visible);
            }
        }

        [Fact]
        public void ReadingATimeRangeLeavesMissingFilesUndefined()
        {
            using (Workspace w = new Workspace())
            {
                // Only valid times t0+24, t0 and t0-24 are written, so the t0+12 and t0-12 files
                // are missing.
                foreach (int level in new[] { 850, 500 })
                {
                    w.WriteGrid("hgt", level, t0, 24);
                    w.WriteGrid("hgt", level, t0, 0);
                    w.WriteGrid("hgt", level, t0.AddHours(-24), 0);
                }
                // No host is opened in this test, so GlobalRes.screens is assigned directly.
                GlobalRes.screens = Screen.AllScreens;
                foreach (int type in new[] { 2, 3 })
                {
                    nwpProfileSection time = new nwpProfileSection(type, null);
                    // Uses the backslash form of the path, as the host hands it to the layer.
                    time.basicPath = Workspace.Win(w.Data) + @"\hgt";
                    time.getLayers(time.basicPath);
                    time.startDate = t0.AddHours(-24);
                    time.endDate = t0;
                    time.hrInterval = 12;
                    time.usefcstHr = 24;
                    time.tVerPointX = 110;
                    time.tVerPointY = 29.5f;
                    // The assertion below expects level 850 values for this index.
                    time.selectLevelOrder = 1;
                    // the line's first point is that point too
                    time.startP = new System.Drawing.PointF(109, 29);
                    time.endP = new System.Drawing.PointF(113, 31);
                    // Type 2 takes the point read path and type 3 the line path, which needs the
                    // profile points before the grid.
                    if (type == 2)
                    {
                        time.readTimeVerSectionData();
                        time.prepareTimeVerSectionGrid2D();
                    }
                    else
                    {
                        time.readTimeOrientData();
                        time.getPorfilePnts();
                        time.prepareTimeOrientGrid2D();
                    }

                    // Leads are in minutes: 24 h gives 1440 and 12 h gives 720, and the analyses
                    // have 0.
                    Assert.Equal(new[] { 1440, 720, 0, 0, 0 }, time.selectDateTimeFcst);
                    // level 850 at 110E 29.5N: for type 2 the second level's times, for type 3 the first point's
                    Assert.Equal(new[] { 24, 12, 0, -12, -24 }.Select(h => h % 24 == 0 ? (float)Math.Round(Workspace.Field(110, 29.5f, 850, h), 2) : 999999),
                        time.proGrid.Skip(type == 2 ? 5 : 0).Take(5).Select(v => (float)Math.Round(v, 2)));
                }
            }
        }
    }
}
