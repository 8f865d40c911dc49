/*
 * Drives profileDisplay, the space section window, through the Workspace host as a user does:
 * choose an element and a file, click the two ends of a section, then check the section grid that
 * nwpProfileSection builds, the picture, saving, settings and diamond 18 lists. Expected section
 * values are recomputed from Workspace.Field at each section point rather than stored. Private
 * fields and methods are reached by name through Workspace.Get and Workspace.Call, so renaming
 * them breaks these tests without a compile error.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using renvofen.micaps3;
using Xunit;

namespace nwpProfiler.Tests
{
    /// <summary>The space section window, run from the example's host as a user runs it.</summary>
    public class SpaceSectionTests
    {
        static readonly DateTime t0 = new DateTime(2008, 3, 25, 20, 0, 0);

        /// <summary>Opens the host on hgt (levels 200-1000) and chooses element and file.</summary>
        static profileDisplay OpenAndChoose(Workspace w)
        {
            // The levels are written out of order so that sorting gets checked; file ends as the
            // last one written, level 200, which is the one opened.
            string file = null;
            foreach (int level in new[] { 850, 500, 1000, 200 })
                file = w.WriteGrid("hgt", level, t0, 0);
            w.Open(file);
            profileDisplay window = w.Host.layer.pdis;
            // Setting SelectedItem raises the list box's selection events, just as a user's choice
            // would.
            window.listBox1.SelectedItem = "hgt";
            window.listBox2.SelectedItem = "08032520.000";
            return window;
        }

        /// <summary>The section holds Field at its points, then -Field for the v of a vector grid.</summary>
        static void AssertSectionFollowsField(nwpProfileSection space, int hours, int components = 1)
        {
            // proGrid holds one row of n point values per level, in ilevel order, followed for a
            // vector grid by a second block of the same size.
            int n = space.profilePnts.Length;
            Assert.Equal(n * space.ilevel.Length * components, space.proGrid.Length);
            for (int k = 0; k < space.proGrid.Length; k++)
            {
                // k / n counts rows, and % ilevel.Length folds the second block back onto the
                // levels: with 9 points and 4 levels, k = 47 is row 5, level 1, point 2, in the
                // negated block.
                int i = k / n % space.ilevel.Length, j = k % n;
                float value = Workspace.Field(space.profilePnts[j].X, space.profilePnts[j].Y, space.ilevel[i], hours);
                Assert.Equal(k < n * space.ilevel.Length ? value : -value, space.proGrid[k], 2);
            }
        }

        static bool Near(Bitmap bmp, float x, float y, Func<Color, bool> test)
        {
            // Looks in a 4 x 4 block from -1 to +2 around the truncated position, since a mark may
            // land a pixel off its float point.
            for (int dx = -1; dx <= 2; dx++)
                for (int dy = -1; dy <= 2; dy++)
                    if (test(bmp.GetPixel((int)x + dx, (int)y + dy)))
                        return true;
            return false;
        }

        [Fact]
        public void SpaceSectionDrawsTheFieldAlongTheClickedLine()
        {
            using (Workspace w = new Workspace())
            {
                // An older file at level 200 only; the file list shows it after the newer name.
                w.WriteGrid("hgt", 200, t0.AddHours(-12), 0);
                profileDisplay window = OpenAndChoose(w);
                Assert.Same(w.Host.view, window.Parent);
                Assert.Equal(new[] { "08032520.000", "08032508.000" }, window.listBox2.Items.Cast<string>());

                // The clicks are the ends of the section; the points then lie on the longitude
                // lines strictly between them.
                w.Click(101, 21);
                w.Click(119, 37);

                nwpProfileSection space = window.space;
                // The levels come out ascending, though they were written 850, 500, 1000, 200.
                Assert.Equal(new[] { 200, 500, 850, 1000 }, space.ilevel);
                Assert.Equal(new float[] { 102, 104, 106, 108, 110, 112, 114, 116, 118 }, space.profilePnts.Select(p => (float)Math.Round(p.X, 3)));
                AssertSectionFollowsField(space, 0);

                // the points where they were computed, and contour lines between them
                Bitmap bmp = (Bitmap)Workspace.Get(window, "bmp");
                Func<Color, bool> red = c => c.R > 200 && c.G < 150 && c.B < 150;
                // xju and yju hold a start and then steps: [0] + [1] gives the first point or row,
                // and the sum of xju gives the last point.
                float y = space.yju[0] + space.yju[1];
                Assert.True(Near(bmp, space.xju[0] + space.xju[1], y, red));
                Assert.True(Near(bmp, space.xju.Sum(), y, red));
                int blue = 0;
                RectangleF plot = window.XOYR;
                // Counts bluish pixels along the middle row of XOYR, two pixels in from each side:
                // at least 3 means contour lines cross it, and at most 60 means the row is not
                // filled blue.
                for (int x = (int)plot.Left + 2; x < plot.Right - 2; x++)
                {
                    Color c = bmp.GetPixel(x, (int)(plot.Top + plot.Height / 2));
                    if (c.B > 200 && c.R < 180 && c.G < 180) blue++;
                }
                Assert.InRange(blue, 3, 60);
            }
        }

        [Fact]
        public void VectorSectionHoldsBothComponents()
        {
            using (Workspace w = new Workspace())
            {
                // The last argument writes a two-component grid; the 500 level is the one opened.
                w.WriteGrid("wind", 850, t0, 0, true);
                w.Open(w.WriteGrid("wind", 500, t0, 0, true));
                profileDisplay window = w.Host.layer.pdis;
                window.listBox1.SelectedItem = "wind";
                window.listBox2.SelectedItem = "08032520.000";

                w.Click(101, 21);
                w.Click(119, 37);

                Assert.Equal("the eleven kind", window.space.crossKind);
                AssertSectionFollowsField(window.space, 0, 2);
            }
        }

        [Fact]
        public void FilesThatCannotBeReadAreLeftOutAndLeftClosed()
        {
            using (Workspace w = new Workspace())
            {
                // level 500 holds station data, and an empty file is listed beside the grids
                foreach (int level in new[] { 850, 1000, 200 })
                    w.WriteGrid("hgt", level, t0, 0);
                // WriteGrid returns the path it wrote, so this replaces the grid just written
                // there.
                File.WriteAllText(w.WriteGrid("hgt", 500, t0, 0), "diamond 3 站点\n");
                string empty = Path.Combine(w.Data, "hgt", "200", "08032508.000");
                File.WriteAllText(empty, "");
                w.Open(Path.Combine(w.Data, "hgt", "200", "08032520.000"));
                profileDisplay window = w.Host.layer.pdis;
                window.listBox1.SelectedItem = "hgt";
                window.listBox2.SelectedItem = "08032520.000";

                w.Click(101, 21);
                w.Click(119, 37);

                nwpProfileSection space = window.space;
                int n = space.profilePnts.Length;
                // The levels sort to 200, 500, 850, 1000, so row 1, values n to 2n - 1, belongs to
                // the unreadable 500 file and holds 999999 throughout, while row 2 still follows
                // the field.
                Assert.Equal(Enumerable.Repeat(999999f, n), space.proGrid.Skip(n).Take(n));
                Assert.Equal(Workspace.Field(space.profilePnts[0].X, space.profilePnts[0].Y, 850, 0), space.proGrid[2 * n], 2);
                // Opening with FileShare.None throws while any handle to the file is open, so
                // succeeding shows that the window closed the file after reading it.
                new FileStream(Path.Combine(w.Data, "hgt", "200", "08032520.000"), FileMode.Open, FileAccess.ReadWrite, FileShare.None).Dispose();

                // Choosing the empty file raises a message box, whose text CloseMessageBox
                // returns.
                Assert.Equal("不支持打开的文件格式", Workspace.CloseMessageBox(() => window.listBox2.SelectedItem = "08032508.000"));
                new FileStream(empty, FileMode.Open, FileAccess.ReadWrite, FileShare.None).Dispose();
            }
        }

        [Fact]
        public void SavePictureWritesTheChosenFormat()
        {
            using (Workspace w = new Workspace())
            {
                profileDisplay window = OpenAndChoose(w);
                w.Click(101, 21);
                w.Click(119, 37);
                string png = Path.Combine(w.Root, "section.png");

                // The last argument picks the dialog's file type; with 2 the file must come out as
                // PNG.
                Workspace.SaveInDialog(((Button)Workspace.Get(window, "button1")).PerformClick, png, 2);

                // Image.FromFile keeps the file open until the image is disposed, hence the using
                // block.
                using (Image image = Image.FromFile(png))
                {
                    Assert.Equal(ImageFormat.Png, image.RawFormat);
                    Assert.Equal(((Control)Workspace.Get(window, "profilePicture")).Size, image.Size);
                }
            }
        }

        [Fact]
        public void Diamond18SectionReadsTheListedLevelsAndHandsTheFileToTheHost()
        {
            using (Workspace w = new Workspace())
            {
                foreach (int level in new[] { 500, 700, 850 })
                    w.WriteGrid("hgt", level, t0, 12);
                string m18 = Path.Combine(w.Root, "section.m18");
                // Title line, then base time with a 12 h lead, a line holding 0 followed by one
                // path, then a count of 3 followed by the three level files.
                File.WriteAllText(m18, "diamond 18 高度剖面\n8 3 25 20 12\n0\n\\data\\hgt\\500\\08032520.012\n3\n"
                    + "\\data\\hgt\\500\\08032520.012\n\\data\\hgt\\700\\08032520.012\n\\data\\hgt\\850\\08032520.012\n");

                w.Open(m18);
                profileDisplay window = w.Host.layer.pdis;
                Assert.Equal("MapHost - " + Workspace.Win(Path.Combine(w.Data, "hgt", "500", "08032520.012")), w.Host.Text);
                Assert.False(window.listBox1.Enabled);
                // Both list boxes are disabled, because the files come from the list rather than
                // from a choice.
                Assert.False(window.listBox2.Enabled);

                w.Click(101, 21);
                w.Click(119, 37);

                nwpProfileSection space = window.space;
                Assert.Equal(new[] { 500, 700, 850 }, space.ilevel);
                Assert.Equal(new float[] { 500, 850 }, new float[] { window.YMax, window.YMin });
                AssertSectionFollowsField(space, 12);
                // Base hour 20 plus the 12 h lead rolls into hour 8 of the next day; m18fcsthr
                // holds the lead in minutes, 12 * 60 = 720.
                Assert.Equal(new[] { 2008, 3, 26, 8, 720 }, new[] { space.m18year, space.m18month, space.m18day, space.m18hour, space.m18fcsthr });
            }
        }

        [Fact]
        public void PropertyGridSettingsTakeEffect()
        {
            using (Workspace w = new Workspace())
            {
                profileDisplay window = OpenAndChoose(w);
                PropertyGrid grid = window.propertyGrid1;
                string other = Path.Combine(w.Root, "other");
                Directory.CreateDirectory(Path.Combine(other, "hgt", "500"));
                Directory.CreateDirectory(Path.Combine(other, "rh", "500"));

                // SetGrid changes a property by its display name, as an edit in the grid would; a
                // new data folder relists its element folders.
                Workspace.SetGrid(grid, "资料路径", other);
                Assert.Equal(new[] { "hgt", "rh" }, window.listBox1.Items.Cast<string>());
                // A folder without the chosen element leaves the file list empty.
                string rhOnly = Path.Combine(w.Root, "rhOnly");
                Directory.CreateDirectory(Path.Combine(rhOnly, "rh", "500"));
                Workspace.SetGrid(grid, "资料路径", rhOnly);
                Assert.Equal(new[] { "rh" }, window.listBox1.Items.Cast<string>());
                Assert.Empty(window.listBox2.Items);

                // The two settings move opposite ways: turning 叠加显示 on turns 标题显示 off, and turning
                // it off turns 标题显示 back on.
                Workspace.SetGrid(grid, "叠加显示", true);
                Assert.False(window.sProperty.标题显示);
                Workspace.SetGrid(grid, "叠加显示", false);
                Assert.True(window.sProperty.标题显示);

                Workspace.SetGrid(grid, "等值线的线数", 5);
                Assert.Equal(13, window.sProperty.等值线的线数);

                Workspace.SetGrid(grid, "配色方案", "浅蓝_深蓝");
                // Assert.Same holds only because CWtColor hands back its stored table for a loaded
                // number; for a number it lacks, it makes a new empty table on each call.
                Assert.Same(CWtColor.GetColorListFromNo(3), Workspace.Get(window, "Co"));
            }
        }

        [Fact]
        public void WriteSettingsIsReadByTheNextWindow()
        {
            using (Workspace w = new Workspace())
            {
                profileDisplay window = OpenAndChoose(w);
                Workspace.SetGrid(window.propertyGrid1, "等值线的线数", 15);

                // The button writes spacesection.ini in the module folder, in IniIO's name=value
                // form, and reports the result in a message box.
                string message = Workspace.CloseMessageBox(((Button)Workspace.Get(window, "setinibutton")).PerformClick);

                Assert.Equal("成功写入配置文件！", message);
                Assert.Contains("等值线的线数=15", File.ReadAllLines(Path.Combine(w.Module, "spacesection.ini")));
                window.Close();
                // With the old window closed, raising the flag and repainting makes the layer
                // build a new window, which reads 15 back from the .ini file.
                w.Flags.显示剖面窗口 = true;
                w.Repaint();
                Assert.NotSame(window, w.Host.layer.pdis);
                Assert.Equal(15, w.Host.layer.pdis.sProperty.等值线的线数);
            }
        }

        [Fact]
        public void OpenInMainFrameHandsTheFileOfTheChosenHeightToTheHost()
        {
            using (Workspace w = new Workspace())
            {
                profileDisplay window = OpenAndChoose(w);
                Assert.Equal(new[] { "200", "500", "850", "1000" }, new WeatherKindConverter().GetStandardValues(null).Cast<string>());

                int requests = 0;
                // DataChanged counts the layer's requests to the host; the button must make
                // exactly one.
                w.Host.layer.DataChanged += delegate { requests++; };
                Workspace.SetGrid(window.propertyGrid1, "主框架等值线显示高度", "850");
                ((Button)Workspace.Get(window, "button4")).PerformClick();

                Assert.Equal("MapHost - " + w.Data + @"\hgt\850\08032520.000", w.Host.Text);
                Assert.Equal(1, requests);
            }
        }

        [Fact]
        public void ClosingTheWindowClearsTheLayerFlag()
        {
            using (Workspace w = new Workspace())
            {
                w.Open(w.WriteGrid("hgt", 500, t0, 0));
                profileDisplay window = w.Host.layer.pdis;

                // Closing and repainting clears the flag, but the layer keeps its reference to the
                // disposed window.
                window.Close();
                w.Repaint();

                Assert.False(w.Flags.显示剖面窗口);
                Assert.Same(window, w.Host.layer.pdis);
                Assert.True(window.IsDisposed);
            }
        }

        [Fact]
        public void ProfilePointsFollowTheDenserCrossingsStrictlyInsideTheLine()
        {
            nwpProfileSection space = new nwpProfileSection(1, null);
            // An 11 x 11 grid with nodes every 2 degrees from 100E 20N.
            space.LonNum = space.LatNum = 11;
            space.ftlon = Enumerable.Range(0, 11).Select(i => 100f + 2 * i).ToArray();
            space.ftlat = Enumerable.Range(0, 11).Select(j => 20f + 2 * j).ToArray();
            space.startlon = 100; space.endlon = 120; space.startlat = 20; space.endlat = 40;

            // mostly west-east: the longitude lines 102-118 are crossed, not the ends on 100 and 120
            space.startP = new PointF(100, 21);
            // dx 20 against dy 5 makes the section west-east, secDire 0.
            space.endP = new PointF(120, 26);
            space.getPorfilePnts();
            Assert.Equal(0, space.secDire);
            Assert.Equal(new float[] { 102, 104, 106, 108, 110, 112, 114, 116, 118 }, space.profilePnts.Select(p => p.X));

            // mostly south-north: the latitude lines
            space.startP = new PointF(101, 21);
            // dx 3 against dy 18 makes it south-north, secDire 1, so the points lie on the
            // latitude lines from 22 to 38.
            space.endP = new PointF(104, 39);
            space.getPorfilePnts();
            Assert.Equal(1, space.secDire);
            Assert.Equal(new float[] { 22, 24, 26, 28, 30, 32, 34, 36, 38 }, space.profilePnts.Select(p => (float)Math.Round(p.Y, 3)));
        }

        [Fact]
        public void BiInterpolateIsExactAtNodesAndBilinearBetween()
        {
            // 3 x 3 grid from 100E 20N every 2 degrees, value lon * lat
            float[] grid = new float[9];
            for (int k = 0; k < 9; k++)
                grid[k] = (100 + 2 * (k % 3)) * (20 + 2 * (k / 3));
            nwpProfileSection space = new nwpProfileSection(1, null);
            // The private method is called by its name string as spelled in the class; the
            // arguments are the grid, the point, the origin 100E 20N, the 2-degree steps and the 3
            // x 3 size.
            Func<float, float, float> at = (lon, lat) => (float)Workspace.Call(space, typeof(nwpProfileSection), "biInterplotate", grid, lon, lat, 100f, 20f, 2f, 2f, 3, 3);

            Assert.Equal(102f * 22f, at(102, 22), 2);
            // (101, 21) is the centre of the first cell, so the result is the mean of its four
            // corners.
            Assert.Equal((100f * 20 + 102 * 20 + 100 * 22 + 102 * 22) / 4, at(101, 21), 2);
            // On the 22N row, a quarter of the way from 102E to 104E, the weights are 0.75 and
            // 0.25.
            Assert.Equal(0.75f * (102f * 22) + 0.25f * (104f * 22), at(102.5f, 22), 2);
        }

        [Fact]
        public void GetLayersSortsLevelsAndGivesUpOnOtherFolders()
        {
            using (Workspace w = new Workspace())
            {
                foreach (string folder in new[] { "1000", "850", "70", "500" })
                    Directory.CreateDirectory(Path.Combine(w.Data, "hgt", folder));
                nwpProfileSection space = new nwpProfileSection(1, null);
                string hgt = Workspace.Win(Path.Combine(w.Data, "hgt"));

                // Folder names are sorted as numbers; sorted as text, 1000 would come first.
                space.getLayers(hgt);
                Assert.Equal(new[] { 70, 500, 850, 1000 }, space.ilevel);
                Assert.Equal(hgt + @"\70", space.layersPath[0]);
                Assert.Equal(4, space.layerData.Length);

                Directory.CreateDirectory(Path.Combine(w.Data, "hgt", "topo"));
                // A single folder whose name is not a number drops the whole list, not just that
                // folder.
                space.getLayers(hgt);
                Assert.Null(space.layersPath);
            }
        }
    }
}
