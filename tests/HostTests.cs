/*
 * Checks C_nwpProfile and C_nwpProfile_Property as a host uses them: what reading a file returns
 * and the description that a diamond 18 file sets, times taken from file names, the search for the
 * file nearest a time, which property keys are answered, and what beforeDispose releases. Tests
 * that need files open a Workspace in a using block, so its Dispose runs even when an assertion
 * fails.
 */
using System;
using System.IO;
using renvofen.micaps3;
using Xunit;

namespace nwpProfiler.Tests
{
    /// <summary>The layer as the example's host joins it.</summary>
    public class HostTests
    {
        static readonly DateTime t0 = new DateTime(2008, 3, 25, 20, 0, 0);

        [Fact]
        public void ReadFileTellsDiamond18FromOtherFiles()
        {
            using (Workspace w = new Workspace())
            {
                string grid = w.WriteGrid("hgt", 500, t0, 0);
                string m18 = Path.Combine(w.Root, "section.m18");
                File.WriteAllText(m18, "diamond 18 高度剖面\n");
                C_nwpProfile layer = w.Open(grid).layer;

                // Until a diamond 18 file is read, the description is the default one; reading
                // such a file replaces it with the title that follows the first two words of its
                // first line.
                Assert.Equal("格点剖面", layer.Description());
                Assert.Equal("Success", layer.ReadFile(Workspace.Win(m18)));
                Assert.Equal("高度剖面", layer.Description());
                Assert.Equal("File Not Exist", layer.ReadFile(Workspace.Win(Path.Combine(w.Root, "none.000"))));
            }
        }

        [Fact]
        public void DateTimeFromFilenameIsBaseTimePlusLead()
        {
            C_nwpProfile layer = new C_nwpProfile();
            DateTime baseTime;
            int minutes;

            // The name gives the base time as yymmddhh and the extension gives the lead in hours:
            // 024 is 1440 minutes, so the result is one day after the base.
            Assert.Equal(new DateTime(2008, 3, 26, 20, 0, 0), layer.getDateTimeFromFilename(@"\data\hgt\500\08032520.024", out baseTime, out minutes));
            Assert.Equal(t0, baseTime);
            Assert.Equal(1440, minutes);

            // Seven digits before the dot do not parse, and all three outputs come back as
            // sentinels instead of an exception.
            Assert.Equal(new DateTime(1, 1, 1), layer.getDateTimeFromFilename("0803252.024", out baseTime, out minutes));
            Assert.Equal(DateTime.MinValue, baseTime);
            Assert.Equal(-1, minutes);
        }

        [Fact]
        public void FilenameByTimeIntervalPicksTheNearestFile()
        {
            using (Workspace w = new Workspace())
            {
                string first = w.WriteGrid("hgt", 500, t0.AddHours(-12), 0);
                string nearest = w.WriteGrid("hgt", 500, t0, 0);
                w.WriteGrid("hgt", 500, t0.AddHours(12), 0);
                // a name that is not a time, sorted before the nearest file
                File.WriteAllText(Path.Combine(Path.GetDirectoryName(first), "08032510.txt"), "");
                C_nwpProfile layer = w.Open(first).layer;
                double minutes;

                // The search time is two hours before t0: the three grids lie 10 h, 2 h and 14 h
                // from it, so the t0 file wins at 120 minutes, and the .txt name must not disturb
                // the choice.
                string found = layer.getFilenameByTimeInterval(Workspace.Win(first), 0, t0.AddHours(-2), out minutes);

                // The layer answers with a backslash path, so it is turned to '/' before
                // GetFullPath compares it with the path WriteGrid returned.
                Assert.Equal(nearest, Path.GetFullPath(found.Replace('\\', '/')));
                Assert.Equal(120, minutes);
            }
        }

        [Fact]
        public void SetPropertyAnswersForColorAndFontOnly()
        {
            C_nwpProfile_Property property = new C_nwpProfile_Property("nwpProfile.ini");

            Assert.Equal("implemented", property.SetProperty("color", "black"));
            Assert.Equal("implemented", property.SetProperty("font", "宋体"));
            Assert.Equal("not implemented", property.SetProperty("size", "9"));
        }

        [Fact]
        public void BeforeDisposeClosesItsWindowsAndGivesBackOnlyItsOwnToolbar()
        {
            using (Workspace w = new Workspace())
            {
                w.Open(w.WriteGrid("hgt", 500, t0, 0));
                // Setting this flag and repainting makes the layer claim the toolbar name, which
                // is a static shared by every layer and every test.
                w.Flags.时间水平剖面 = true;
                w.Repaint();
                Assert.Equal("RENVOFEN_MICAPS3_NUMPROFILE", GlobalRes.currentToolBarRegisterModualName);
                w.Host.layer.beforeDispose();
                Assert.True(w.Host.layer.pdis.IsDisposed);
                Assert.True(((System.Windows.Forms.Form)Workspace.Get(w.Host.layer, "todis")).IsDisposed);
                Assert.Equal("RENVOFEN_MICAPS3_MAIN", GlobalRes.currentToolBarRegisterModualName);

                C_nwpProfile layer = new C_nwpProfile();
                // A layer that never claimed the toolbar must leave another module's name in
                // place.
                GlobalRes.currentToolBarRegisterModualName = "RENVOFEN_MICAPS3_OTHER";
                layer.beforeDispose();
                Assert.Equal("RENVOFEN_MICAPS3_OTHER", GlobalRes.currentToolBarRegisterModualName);
            }
        }
    }
}
