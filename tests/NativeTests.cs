/*
 * Checks nwpProfileSection.readOneLayerFile on diamond 4 and diamond 11 text files, and checks
 * ProIsoLine by drawing into bitmaps and reading the pixels back. The contour grid's values depend
 * on the column only, so each level becomes a vertical line and each filled band a vertical strip,
 * at an x worked out from the value.
 */
using System;
using System.Collections;
using System.Drawing;
using System.IO;
using System.Text;
using Xunit;

namespace nwpProfiler.Tests
{
    /// <summary>The native grid readers and contour tracer, through the plug-in's callers.</summary>
    public class NativeTests
    {
        static readonly DateTime t0 = new DateTime(2008, 3, 25, 20, 0, 0);

        [Fact]
        public void ReadOneLayerFileReadsDiamond4()
        {
            using (Workspace w = new Workspace())
            {
                // layerData must be allocated before reading; readOneLayerFile fills the slot
                // whose index it is given.
                nwpProfileSection section = new nwpProfileSection(1, null);
                section.layerData = new NWPLayerData[1];

                Assert.True(section.readOneLayerFile(Workspace.Win(w.WriteGrid("hgt", 500, t0, 0)), 0));

                NWPLayerData layer = section.layerData[0];
                // 100 to 120 and 20 to 40 in steps of 2 give 11 nodes each way.
                Assert.Equal(new float[] { 11, 11, 100, 120, 20, 40, 2, 2 }, new float[] { layer.isize, layer.jsize, layer.slon, layer.elon, layer.slat, layer.elat, layer.lonInterval, layer.latInterval });
                // Values are stored row by row upward from slat, 11 per row: index 2 + 3 * 11 is
                // column 2 and row 3, that is 104E 26N.
                Assert.Equal(Workspace.Field(104, 26, 500, 0), layer.grid[2 + 3 * 11], 3);
                Assert.Equal(Workspace.Field(120, 40, 500, 0), layer.maxValue, 3);
                Assert.Equal(Workspace.Field(100, 20, 500, 0), layer.minValue, 3);
                // ftlon and ftlat hold the node coordinates, so node 9 is 100 + 9 * 2 and 20 + 9 *
                // 2.
                Assert.Equal(118f, section.ftlon[9]);
                Assert.Equal(38f, section.ftlat[9]);
                Assert.Equal("the four kind", section.crossKind);

                // A failed read also clears the slot, dropping the grid read above.
                Assert.False(section.readOneLayerFile(Workspace.Win(Path.Combine(w.Data, "none.000")), 0));
                Assert.Null(section.layerData[0].grid);
            }
        }

        [Fact]
        public void ReadOneLayerFileReadsBothComponentsOfDiamond11()
        {
            using (Workspace w = new Workspace())
            {
                // The header's last eight numbers come back as lonInterval 1, latInterval 2, slon
                // 110, elon 112, slat 30, elat 34, isize 3 and jsize 3.
                StringBuilder text = new StringBuilder("diamond 11 wind\n8 3 25 20 0 500 1 2 110 112 30 34 3 3\n");
                // Nine values per component: the first nine equal their own index and the next
                // nine the negated index, so each value shows where it was stored.
                for (int k = 0; k < 18; k++)
                    text.Append(k < 9 ? k : -k).Append(' ');
                string file = Path.Combine(w.Data, "08032520.000");
                File.WriteAllText(file, text.ToString());
                nwpProfileSection section = new nwpProfileSection(1, null);
                section.layerData = new NWPLayerData[1];

                Assert.True(section.readOneLayerFile(Workspace.Win(file), 0));

                NWPLayerData layer = section.layerData[0];
                Assert.Equal(new float[] { 3, 3, 110, 112, 30, 34, 1, 2 }, new float[] { layer.isize, layer.jsize, layer.slon, layer.elon, layer.slat, layer.elat, layer.lonInterval, layer.latInterval });
                // Both components share one array, the first then the second, 2 * 3 * 3 values.
                Assert.Equal(18, layer.grid.Length);
                Assert.Equal(5f, layer.grid[5]);
                Assert.Equal(-14f, layer.grid[14]);
                Assert.Equal(new float[] { 30, 32, 34 }, section.ftlat);
                Assert.Equal("the eleven kind", section.crossKind);
            }
        }

        /// <summary>
        /// Draws the contours of a 6 x 4 grid into a bitmap: column i at x = 10 + 20 i, row j at
        /// y = 10 + 20 j, band k filled with colour (20 k, 0, 0) when fill is on.
        /// </summary>
        static Bitmap IsoLineBitmap(Func<int, float> value, bool fill)
        {
            float[] grid = new float[24];
            for (int k = 0; k < 24; k++)
                grid[k] = value(k % 6);
            ArrayList colors = new ArrayList();
            for (int k = 0; k < 13; k++)
                colors.Add(Color.FromArgb(k * 20, 0, 0));
            ProIsoLine isoline = new ProIsoLine();
            isoline.property.等值线显示 = true;
            isoline.property.等值线填色 = fill;
            isoline.property.等值线画笔颜色 = Color.Blue;
            isoline.property.等值线的线数 = 13;
            Bitmap bmp = new Bitmap(130, 80);
            using (Graphics g = Graphics.FromImage(bmp))
            {
                g.Clear(Color.White);
                // Each coordinate array holds the first node's position, then the gap to each
                // following node.
                isoline.isoLine(g, grid, new float[] { 10, 20, 20, 20, 20, 20 }, new float[] { 10, 20, 20, 20 }, colors);
            }
            return bmp;
        }

        /// <summary>The columns of the bitmap that hold a pixel of the pen colour.</summary>
        static bool[] ContourColumns(Func<int, float> value)
        {
            using (Bitmap bmp = IsoLineBitmap(value, false))
            {
                bool[] blue = new bool[bmp.Width];
                // Only rows 12 to 67 are scanned, inside the first and last grid rows at y 10 and
                // 70.
                for (int x = 0; x < bmp.Width; x++)
                    for (int y = 12; y < 68; y++)
                        blue[x] |= bmp.GetPixel(x, y).ToArgb() == Color.Blue.ToArgb();
                return blue;
            }
        }

        [Fact]
        public void IsoLineDrawsEachLevelWhereTheFieldCrossesIt()
        {
            // values equal to the column index give the levels 0.5, 1, ... 5 at x = 10 + 20 v
            bool[] blue = ContourColumns(i => i);
            // Level v lies at x = 10 + 20 v, so 0.5, 1, 2.5 and 5 give 20, 30, 60 and 110; one
            // pixel on either side allows for rounding.
            foreach (int x in new[] { 20, 30, 60, 110 })
                Assert.True(blue[x - 1] || blue[x] || blue[x + 1], "no line at x = " + x);
            // These x values stand for v = 0.25, 0.75, 1.75 and 4.25, which fall between levels.
            foreach (int x in new[] { 15, 25, 45, 95 })
                Assert.False(blue[x], "a line at x = " + x);

            // A constant field crosses no level, so no pixel of the pen colour appears.
            Assert.DoesNotContain(true, ContourColumns(i => 7));
        }

        [Fact]
        public void IsoLineFillsEachBandWhenFillIsOnAndSkipsUndefinedCells()
        {
            // the levels 0, 0.5, ... 5 bound band k between x = 10 + 10 k and x = 20 + 10 k
            using (Bitmap filled = IsoLineBitmap(i => i, true))
            using (Bitmap plain = IsoLineBitmap(i => i, false))
            {
                for (int k = 0; k < 10; k++)
                {
                    // x = 15 + 10 k is the middle of band k, which holds colour k only when fill
                    // is on.
                    Assert.Equal(Color.FromArgb(k * 20, 0, 0).ToArgb(), filled.GetPixel(15 + 10 * k, 40).ToArgb());
                    Assert.Equal(Color.White.ToArgb(), plain.GetPixel(15 + 10 * k, 40).ToArgb());
                }
            }
            // an undefined last column: its cells stay white and the levels 0, 0.25, ... 4 come
            // from the other columns alone, band k between x = 10 + 5 k and x = 15 + 5 k
            using (Bitmap filled = IsoLineBitmap(i => i < 5 ? i : 999999, true))
            {
                // With k up to 11 the last probe is x = 67, still inside the defined columns.
                for (int k = 0; k < 12; k++)
                    Assert.Equal(Color.FromArgb(k * 20, 0, 0).ToArgb(), filled.GetPixel(12 + 5 * k, 40).ToArgb());
                // x = 100 lies in the cells between columns 4 and 5, which touch the undefined
                // column.
                Assert.Equal(Color.White.ToArgb(), filled.GetPixel(100, 40).ToArgb());
            }
        }
    }
}
