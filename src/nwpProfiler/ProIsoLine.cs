/*
 * Turns a gridded field into contour lines and filled contour bands on a Graphics surface, with
 * native routines from micapsBaseA.dll producing the contour data. isoLine is the entry point: it
 * checks the settings in property and the colour list, then calls isoLDraw for filled bands when
 * shading is on, and isoLDrawL for the lines afterwards. Each draw method first runs its analysis
 * method, which picks levels through GlobalRes.getIsolineInterval, calls a native routine and
 * copies the returned floats into the shared anaLine or anaLineL buffer. The draw method then
 * walks that buffer record by record, maps grid indices to drawing positions with conv, smooths
 * them with GlobalRes.Spline3 and draws.
 */
namespace nwpProfiler
{

	using System.Drawing;
	using System.Runtime.InteropServices;
	using System.Collections;

    public class ProIsoLine
    {
        /// <summary>
        /// Settings object created by the constructor; isoLine reads the switches, pen colour and
        /// line count from it on every call.
        /// </summary>
        public Property property;
        bool state=false;
        /// <summary>
        /// Copy of the contour2D result that isoLDrawL walks; it stays null when the native call
        /// returns no pointer.
        /// </summary>
        float[] anaLineL = null;   // 边界线存它的点信息
        /// <summary>
        /// Copy of the shading result that isoLDraw walks; each analysis method resets it to null
        /// before running.
        /// </summary>
        float[] anaLine = null;   // 边界线存它的点信息
        int totalStations;

        /// <summary>
        /// The caller reads the first float of the returned block as a length and copies the data
        /// from two floats in.
        /// </summary>
        [DllImport("micapsBaseA.dll", EntryPoint = "micapsCntrShadD", CallingConvention = CallingConvention.StdCall)]
        public static extern unsafe float* micapsCntrShadD(float[] grid,
                                                              int isiz, int jsiz, float[] anaVals, int[] clrs,
                                                              int lvs,
                                                              float u, int jplus, float[] xj, float[] yj);
        /// <summary>
        /// isoLanalysisL passes origin 0,0 and spacing 1,1, so the returned coordinates stay in
        /// grid-index units for conv to map.
        /// </summary>
        [DllImport("micapsBaseA.dll", EntryPoint = "contour2D", CallingConvention = CallingConvention.StdCall)]
        public static extern unsafe float* contour2D(float[] grid,		//原始气象要素网格数据
                                                                            float hund,		//等值线回归系数
                                                                            int isiz,		//网格行数
                                                                            int jsiz,		//网格列数
                                                                            int mode,			//模式0：线性绘制等值线，模式2：样条曲线绘制等值线
                                                                            float startv,		//填色等值线条数的最小值
                                                                            float endv,		//填色等值线条数的最大值
                                                                            float interval,		//填色等值线间距
                                                                            float[] anaValue,	//等值线值列表数组
                                                                            int LineNum,		//填色等值线条数
                                                                            float StartLon,		//X轴方向起始经度（西北角经度）
                                                                            float StartLat,	//Y轴方向起始纬度（西北角纬度）
                                                                            float LonInterval,	//X轴方向经度间距
                                                                            float LatInterval);	//Y轴方向纬度间距
        /// <summary>
        /// isoLanalysisNew also passes origin 0,0 and spacing 1,1, again leaving coordinates in
        /// grid-index units.
        /// </summary>
        [DllImport("micapsBaseA.dll", EntryPoint = "micapsCntrShad", CallingConvention = CallingConvention.StdCall)]
        public static extern unsafe float* micapsCntrShad(float[] r,
                                                                          int isiz, int jsiz, float[] vs, int[] clrs,
                                                                          int lvs, float u,
                                                                          float StartLon, float StartLat,
                                                                          float LonInterval, float LatInterval,
                                                                          int jplus);

        /// <summary>
        /// Every setting starts at its default, so 等值线显示 is false and isoLine draws nothing until
        /// it is switched on.
        /// </summary>
        public ProIsoLine()
        {
            state =true;
            property = new Property();
            
        }

        /// <summary>
        /// Hands out the same Property instance that isoLine reads, typed as object, so edits made
        /// through it change the next drawing.
        /// </summary>
        public object GetPropertyInstance()
        {
            return property;
        }

        /// <summary>
        /// Fills anaLineL with the contour records for grid1, or leaves it null when contour2D
        /// returns no pointer.
        /// </summary>
        private unsafe void isoLanalysisL(Graphics pDC,
                                          float[] grid1,
                                          float[] xju, float[] yju, int LineNum,
                                          float numMin,
                                          float numMax)
        {

            float hund, ss, big;
            anaLineL = null;
            hund = 999999;
            float* anaRet;
            int i;
            float[] anaValue = null;
            int jplus = LineNum;
            float startV = numMin;
            float interval = (numMax - numMin) / LineNum;
            int isiz = xju.Length;  //一共有多少 线
            int jsiz = yju.Length;
            // LineNum is replaced by the returned count, startV may move away from its numMin
            // seed, and ss receives the step between levels.
            LineNum = renvofen.micaps3.GlobalRes.getIsolineInterval(grid1, isiz, jsiz, hund, 20, ref startV, out ss, out big);

            //线的条数
            anaValue = new float[LineNum];
            int[] clrs = new int[LineNum];
            // Levels are startV, startV+ss, and so on; for example startV 0, ss 4 and a count of 3
            // give 0, 4, 8.
            for (i = 0; i < LineNum; i++)
            {
                clrs[i] = i; anaValue[i] = startV + i * ss;
            }
            // Mode 2 selects spline contours according to the parameter notes. anaValue[LineNum -
            // 1] requires the returned count to be at least one.
            anaRet = contour2D(grid1, hund, isiz, jsiz, 2, anaValue[0], anaValue[LineNum - 1], 1, anaValue, LineNum, 0, 0, 1, 1);
            if (anaRet != null)
            {
                // The copy length is the first float minus 9, minus 2, minus one slot per grid
                // cell, and copying starts two floats in; for example, a first float of 120 on a 5
                // by 10 grid gives 120-9-2-50 = 59 floats.
                anaLineL = new float[(int)(*anaRet) - 9 - 2 - isiz * jsiz];
                for (i = 0; i < *anaRet - 9 - 2 - isiz * jsiz; i++)
                {
                    anaLineL[i] = *(anaRet + i + 2);
                }
            }
        }

        /// <summary>
        /// Maps fractional grid indices to drawing coordinates by summing spacing arrays: index k
        /// lies at xj[0]+...+xj[k], and a fraction adds that share of the next spacing. Example: xj
        /// = {10,20,20,20} and x1 = 1.5 give 10+20 = 30, plus 0.5*20, which is 40. A fractional
        /// part needs index ll+1 to exist.
        /// </summary>
        private void conv(float x1, float y1, out float x, out float y, float[] xj, float[] yj)
        {
            int ll; float xx;
            ll = (int)x1;
            xx = 0;
            for (int i = 0; i <= ll; i++)
            {
                xx = xx + xj[i];
            }
            // A negative input such as -0.5 truncates to ll = 0 and adds no fraction, so it lands
            // on xj[0].
            if (x1 - ll > 0)
                xx = xx + (x1 - ll) * xj[ll + 1];
            x = xx;
            xx = 0;
            ll = (int)y1;
            for (int i = 0; i <= ll; i++)
            {
                xx = xx + yj[i];
            }
            if (y1 - ll > 0)
                xx = xx + (y1 - ll) * yj[ll + 1];
            y = xx;
        }


        /// <summary>
        /// Draws the contour lines. It runs isoLanalysisL, then reads anaLineL as records: a point
        /// count, the level value, one float it skips, and that many x,y grid-index pairs.
        /// </summary>
        public void isoLDrawL(Graphics pDC,
                                            System.Drawing.Pen sectionPen,
                                            float[] grid1,
                                             float[] xju, float[] yju, int LineNum,
                                            float numMin,
                                            float numMax, System.Collections.ArrayList ListColor)
        {
            // A null pen ends the call before any analysis or drawing.
            if (sectionPen == null)
                return;

            anaLineL = null;
            isoLanalysisL(pDC, grid1, xju, yju, LineNum, numMin, numMax);
            if (anaLineL != null)
            {
                // This private pen only copies the caller's colour, so the per-level dash style
                // and width never alter sectionPen; it is disposed after the last record.
                Pen sectionpen = new Pen(sectionPen.Color);
                int j = 0;
                // The loop stops when fewer than two floats remain, or below when a record's count
                // is negative.
                while (j < anaLineL.Length - 1)
                {
                    float Pcount = 0; float value = 0;
                    Pcount = anaLineL[j];
                    j++;
                    value = anaLineL[j];
                    // The third header float is skipped here; isoLDraw reads that slot as a colour
                    // index.
                    j++; j++;
                    if (Pcount < 0) break;
                    PointF[] lpPoint0 = new PointF[(int)Pcount];
                    int m = 0;
                    while (m < Pcount)
                    {
                        float mx, my; float x1, y1;
                        mx = anaLineL[j];
                        j++;
                        my = anaLineL[j];
                        j++;
                        // conv turns each grid-index pair into a drawing position using the xju
                        // and yju spacing arrays.
                        conv(mx, my, out x1, out y1, xju, yju);
                        lpPoint0[m].X = x1; lpPoint0[m].Y = y1;
                        m++;
                    }
                    int PointCount;
                    PointF[] TempPoints;
                    TempPoints = renvofen.micaps3.GlobalRes.Spline3(lpPoint0.Length, lpPoint0,
                        0, lpPoint0.Length - 1, 3, out PointCount);
                    // A curve needs at least two smoothed points.
                    if (PointCount > 1)
                    {
                        lpPoint0 = new PointF[PointCount];
                        for (int ii = 0; ii < PointCount; ii++)
                        {
                            lpPoint0[ii] = TempPoints[ii];
                        }
                        Pen mPen = sectionpen;
                        // Negative levels are dashed and the zero level is twice as wide; for
                        // example -4 draws dashed at width 1, 0 solid at width 2, and 8 solid at
                        // width 1.
                        if (value < 0)
                        {
                            sectionpen.DashStyle = System.Drawing.Drawing2D.DashStyle.Dash;
                        }
                        else
                        {
                            sectionpen.DashStyle = System.Drawing.Drawing2D.DashStyle.Solid;
                        }
                        if (value == 0) sectionpen.Width = 2; else sectionpen.Width = 1;
                        pDC.DrawLines(sectionpen, lpPoint0);
                        sectionpen = mPen;
                    }
                    // The label goes at the last spline point, even when no curve was drawn; a
                    // record that leaves no point gets no label.
                    if (PointCount > 0)
                        using (Font font = new System.Drawing.Font("Times New Roman", 10))
                        using (SolidBrush brush = new SolidBrush(Color.FromArgb(0, 0, 0)))
                            pDC.DrawString(value.ToString(), font, brush, lpPoint0[PointCount - 1]);
                    lpPoint0 = null;
                    TempPoints = null;
                }
                sectionpen.Dispose();
            }
        }

        /// <summary>
        /// Fills anaLine from micapsCntrShadD using LineNum evenly spaced levels starting at
        /// numMin. Example: numMin 0, numMax 20 and LineNum 4 give interval 5 and levels 0, 5, 10,
        /// 15, so numMax itself is not a level.
        /// </summary>
        private unsafe void isoLanalysis(Graphics pDC,
                                            float[] grid1,
                                            float[] xju, float[] yju, int LineNum,
                                            float numMin,
                                            float numMax)
        {
            anaLine = null;
            ArrayList lineList = new ArrayList();
            float* anaRet;
            int i;
            float[] anaValue = null;
            int jplus = LineNum;
            float startV = numMin;
            float interval = (numMax - numMin) / LineNum;
            anaValue = new float[LineNum];
            int[] clrs = new int[LineNum];
            int isiz = xju.Length;  //一共有多少 线
            int jsiz = yju.Length;
            for (i = 0; i < LineNum; i++)
            {
                clrs[i] = i; anaValue[i] = startV + i * interval;
            }
            anaRet = micapsCntrShadD(grid1, isiz, jsiz, anaValue, clrs, LineNum, 999, jsiz, xju, yju);
            if (anaRet != null)
            {
                // Unlike isoLanalysisL, only 9 and isiz*jsiz are taken off the first float before
                // copying from two floats in.
                anaLine = new float[(int)(*anaRet) - 9 - isiz * jsiz];
                for (i = 0; i < *anaRet - 9 - isiz * jsiz; i++)
                {
                    anaLine[i] = *(anaRet + i + 2);
                }
            }
        }

        /// <summary>
        /// Fills anaLine for the shaded bands from micapsCntrShad, with the levels chosen by
        /// getIsolineInterval as in isoLanalysisL.
        /// </summary>
        private unsafe void isoLanalysisNew(Graphics pDC,
                                       float[] grid1,
                                       float[] xju, float[] yju, int LineNum,
                                       float numMin,
                                       float numMax)
        {
            anaLine = null;

            float* anaRet;
            float[] anaValue = null;
            int[] clrs = null;
            int jplus = LineNum;
            float hund = 999999;
            int i;
            float startV = numMin;
            float interval = (numMax - numMin) / LineNum;
            int isiz = xju.Length;  //一共有多少 线
            int jsiz = yju.Length;

            // numMin and numMax are reused as out targets. Afterwards numMin holds the step
            // between levels, which the loop below multiplies by i; its incoming value only seeded
            // startV.
            LineNum = renvofen.micaps3.GlobalRes.getIsolineInterval(grid1, isiz, jsiz, hund, 20, ref startV, out numMin, out numMax);

            //线的条数
            anaValue = new float[LineNum];
            clrs = new int[LineNum];
            for (i = 0; i < LineNum; i++)
            {
                clrs[i] = i; anaValue[i] = startV + i * numMin;
            }

            anaRet = micapsCntrShad(grid1, isiz, jsiz, anaValue, clrs, LineNum, hund, 0, 0, 1, 1, jsiz);
            if (anaRet != null)
            {
                anaLine = new float[(int)(*anaRet) - 9 - isiz * jsiz];
                for (i = 0; i < *anaRet - 9 - isiz * jsiz; i++)
                {
                    anaLine[i] = *(anaRet + i + 2);
                }
            }
        }

        /// <summary>
        /// Fills the contour bands. It runs isoLanalysisNew, reads each anaLine record as a point
        /// count, the level value, a colour index and that many x,y grid-index pairs, and fills the
        /// smoothed outline with a colour from ListColor. The pen is only checked for null.
        /// </summary>
        public void isoLDraw(Graphics pDC,
                                            System.Drawing.Pen sectionPen,
                                            float[] grid1,
                                             float[] xju, float[] yju, int LineNum,
                                            float numMin,
                                            float numMax, System.Collections.ArrayList ListColor)
        {

            if (sectionPen == null)
                return;

            anaLine = null;
            isoLanalysisNew(pDC, grid1, xju, yju, LineNum, numMin, numMax);
            if (anaLine != null)
            {
                int j = 0;
                while (j < anaLine.Length - 1)
                {
                    float Pcount = 0; float value = 0;
                    Pcount = anaLine[j];
                    j++;
                    value = anaLine[j];
                    j++;
                    float y = anaLine[j];
                    j++;
                    // A negative count ends the whole call, not just the loop.
                    if (Pcount < 0) return;
                    PointF[] lpPoint = new PointF[(int)Pcount];
                    PointF point = new PointF(0, 0);
                    int m = 0;
                    while (m < Pcount)
                    {
                        float mx, my; float X, Y;
                        mx = anaLine[j];
                        j++;
                        my = anaLine[j];
                        j++;
                        conv(mx, my, out X, out Y, xju, yju);
                        lpPoint[m].X = X; lpPoint[m].Y = Y;

                        if (lpPoint[m].X > point.X)
                        {
                            point.X = lpPoint[m].X;
                            point.Y = lpPoint[m].Y;
                        }
                        m++;
                    }

                    System.Drawing.SolidBrush mSolidBrush;
                    try
                    {
                        // A colour index outside the list falls back to the last colour; with 13
                        // colours, an index of 15 or -1 both use ListColor[12].
                        if ((int)y >= 0 && (int)y < ListColor.Count)
                        {
                            mSolidBrush = new System.Drawing.SolidBrush((System.Drawing.Color)ListColor[(int)y]);

                        }
                        else
                        {
                            mSolidBrush = new System.Drawing.SolidBrush((System.Drawing.Color)ListColor[ListColor.Count - 1]);

                        }
                    }
                    catch
                    {
                        // Any failure while building the brush, such as an entry that is not a
                        // Color, stops drawing all remaining bands.
                        return;
                    }

                    int PointCount;
                    PointF[] TempPoints;
                    // The filled polygon uses the smoothed points, and only the first PointCount
                    // entries of the spline output are copied.
                    TempPoints = renvofen.micaps3.GlobalRes.Spline3(lpPoint.Length, lpPoint,
                        0, lpPoint.Length - 1, 6, out PointCount);

                    PointF[] lpPoint0 = new PointF[PointCount];
                    int i;
                    for (i = 0; i < PointCount; i++)
                    {
                        lpPoint0[i] = TempPoints[i];
                    }
                    // Anti-aliasing is set on the caller's Graphics and stays on after this call
                    // returns.
                    pDC.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;
                    if (mSolidBrush != null)
                        pDC.FillPolygon(mSolidBrush, lpPoint0);
                    mSolidBrush.Dispose();
                }
            }
        }

        /// <summary>
        /// Draws only when grid, both spacing arrays and a list of at least 13 colours are given
        /// and 等值线显示 is on.
        /// </summary>
        public void isoLine(Graphics pDC,
            float[] grid, float[] xju, float[] yju, ArrayList ListColor)
        {
            if (grid == null || !property.等值线显示 || ListColor == null || ListColor.Count < 13 || xju == null || yju == null)
                return;
            else
            {
                System.Drawing.Pen mPen = null;
                // Only this pen's colour reaches the output, because isoLDrawL copies the colour
                // into its own pen and isoLDraw only tests the pen for null.
                mPen = new Pen(property.等值线画笔颜色, 2);
                int LineNum;
                // This count is passed on, but both analysis methods replace it with the count
                // from getIsolineInterval; the 0 passed as numMin becomes their starting-level
                // seed.
                LineNum = property.等值线的线数;
                // The bands are filled first, so the lines are drawn over them.
                if (property.等值线填色)
                    isoLDraw(pDC, mPen, grid, xju, yju, LineNum, 0, 0, ListColor);
                isoLDrawL(pDC, mPen, grid, xju, yju, LineNum, 0, 0, ListColor);
                mPen.Dispose();
            }
        }
    }
}
