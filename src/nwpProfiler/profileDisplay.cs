/*
 * Shows a vertical cross-section of gridded numerical weather data on a log-pressure axis, drawn
 * into one off-screen bitmap that the picture box displays. Settings live in a SpaceProperty
 * filled from spacesection.ini at construction and edited through the property grid. Choosing an
 * element in listBox1 fills listBox2 with file names. Choosing a file then loads the levels
 * through nwpProfileSection, reads the format from the file's first line and redraws. Drawing goes
 * through drawProfile or drawUpProfile on the shared Graphics g, and relies on initRectangle
 * having set XOYR, YMax and YMin first. Closing the form, or asking to show a file in the main
 * frame, raises disposePanel to tell the host.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Windows.Forms;
using renvofen.micaps3;
using System.IO ;

namespace nwpProfiler
{
    public partial class profileDisplay :Form,renvofen.micaps3.FORM_Interface 
    {
        /// <summary>
        /// Raised by FireUIMessage with panel number 1 when the form closes and -1 when button4 has
        /// set needDisplayFile; the last two arguments are always null here.
        /// </summary>
        public event renvofen.micaps3.UIPanel disposePanel;
        /// <summary>
        /// Does nothing when no handler is attached, so the form can close without any notice
        /// reaching a host; the log line is written only when a log exists.
        /// </summary>
        public void FireUIMessage(bool panelDisplosed, int fromPanel)
        {
            if (disposePanel != null)
            {
                if (GlobalRes.micapsLog != null)
                    GlobalRes.micapsLog.WriteLine("--调用接口通知主程序--" + "关闭窗口" + DateTime.Now.ToLongTimeString() + "  " + fromPanel.ToString());
                disposePanel(panelDisplosed, fromPanel, null, null);
            }
        }

        //关闭事件
        private void Panel_FormClosing(object sender, EventArgs e)
        {
            // Resets the reading mode and re-enables both lists before the host is notified,
            // leaving the form in list-driven mode.
            readingMicaps18 = false;
            listBox1.Enabled = true;
            listBox2.Enabled = true;
            FireUIMessage(true, 1);//关闭事件传递给主程序
            if (GlobalRes.micapsLog != null)
                GlobalRes.micapsLog.WriteLine("关闭窗口" + DateTime.Now.ToLongTimeString());
        }

        private System.Drawing.PointF start;
        private System.Drawing.PointF end ;
        /// <summary>
        /// Name of the element folder chosen in listBox1; while it is null, setListFilePath lists
        /// nothing and coordinate edits in the grid trigger no reload.
        /// </summary>
        private string weatherKind;

        /// <summary>
        /// Set by setSE; once true, drawUpProfile in list mode stops with a message until both
        /// lists have a selection.
        /// </summary>
        private bool setSEflg = false;
        /// <summary>
        /// Bare name of the chosen file, without its folder; drawCoordinateFont also parses it for
        /// the title time.
        /// </summary>
        private string fileName = "";
        /// <summary>
        /// Off-screen bitmap shared by all on-screen drawing, fixed at the primary screen's
        /// working-area size from construction, so drawing beyond that size is clipped.
        /// </summary>
        private Bitmap bmp;
        private Graphics g;
        private ProIsoLine isoline = new nwpProfiler.ProIsoLine();
        private Wind wind = new Wind();
        public SpaceProperty sProperty;
        public nwpProfileSection space;
        /// <summary>
        /// When true, the title takes its time from the m18 fields of space, the list selection
        /// check is skipped, and isolines are drawn whatever CrossKind holds.
        /// </summary>
        public bool readingMicaps18=false;
        /// <summary>
        /// Full path set by button4 just before it raises disposePanel with -1; null until then.
        /// </summary>
        public string needDisplayFile=null;
        public profileDisplay()
        {
            // Eleven fixed pressure values in descending order, from 1060 down to 75.
            PY = new int[11];
            //气压坐标值
            PY[0] = 1060;           
            PY[1] = 1000;           
            PY[2] = 850;
            PY[3] = 700;
            PY[4] = 500;
            PY[5] = 400;
            PY[6] = 300;
            PY[7] = 200;
            PY[8] = 150;
            PY[9] = 100;
            PY[10]= 75;

            // Created before InitializeComponent so that profilePicture.Image can be pointed at it
            // as soon as the controls exist.
            bmp = new Bitmap(Screen.PrimaryScreen.WorkingArea.Width, Screen.PrimaryScreen.WorkingArea.Height);
            g = Graphics.FromImage(bmp);
            g.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.HighQuality;
            InitializeComponent();
            profilePicture.Image = bmp;
            space = new nwpProfileSection(1,null);
            sProperty = new SpaceProperty();
            // A second legend nested inside colorLegend1; drawColorBar sizes it to its parent and
            // hands it the bar bitmap.
            cB = new renvofen.micaps3.ColorLegend();  
            cB.Parent = colorLegend1;
            // Must come after sProperty is created, since the ini file is read into that object;
            // this call also decides iniOK.
            propertyIni();
            // Levels are read from the root data path only when that folder exists; element
            // choices later read from the element subfolder.
            if(Directory.Exists(sProperty.资料路径))
                space.getLayers(sProperty.资料路径);
        }


        public void readFile()
        {
           
        }

        public void readFile(string fileName)
        {
           
        }

        //准备数据
        public void prepareData()
        {
            // Only recomputes the plot rectangle and axis limits; no data is read here.
            initRectangle();
            
                if (GlobalRes.micapsLog != null)
                GlobalRes.micapsLog.WriteLine("LOG_88_准备数据_" + DateTime.Now.ToLongTimeString() );
        }


        //绘制空间剖面
        public void drawProfile()
        {
            // The color list is rebuilt on each draw, so scheme or line-count changes made in the
            // property grid take effect at once.
            getColor();
            drawUpProfile(g);
            
        }
        #region 私有方法

        //绘制空间剖面图
        public void drawUpProfile(Graphics grap)
        {
            // Nothing is drawn, not even axes, until profile points and horizontal spacings exist.
            if (space.profilePnts == null) return;
            if (grap == null) return;
            if (space.xju == null) return;
            
            if (GlobalRes.micapsLog != null)
                GlobalRes.micapsLog.WriteLine("LOG_88_绘制空间剖面_" + DateTime.Now.ToLongTimeString());
            // With overlay on, the new section is drawn over whatever the bitmap already holds.
            if (sProperty.叠加显示 == false)
                grap.Clear(Color.White);
            drawCoordinateFont(grap);
            drawFrame(grap);
            SolidBrush dashBrush = new SolidBrush(Color.Black);
            SolidBrush dashBrush2 = new SolidBrush(Color.FromArgb(231, 166, 160));
            Pen pen = new Pen(Color.Black, 2);
            if (space != null && sProperty != null && sProperty.iniOK)
            {
                if (readingMicaps18 == false) 
                {
                    if (listBox1.SelectedItem == null || listBox2.SelectedItem == null)
                    {
                        // Applies only in list mode after setSE has run: a missing element or file
                        // choice stops the draw after the axes and frame are drawn.
                        if (setSEflg == true)
                        {
                            MessageBox.Show("请选择气象要素类型及文件名!");
                            return;
                        }
                    }
                }
              
                if (space.proGrid == null && space.profilePnts == null )
                {
                    profilePicture.Refresh();
                    return ;
                }

                float actualX,actualY;
                int index_id = 0;
                float temp_xPos = 0f;
                // Each profile point gets a short tick under the plot and, space permitting, a
                // longitude and latitude label centred on it.
                for (int ii = 0; ii < space.profilePnts.Length; ii++)
                {
                    actualX = space.profilePnts[ii].X;
                    actualY = space.profilePnts[ii].Y;
                    string str = "经" + Math.Round(actualX, 1).ToString() + "\n纬" + Math.Round(actualY, 1).ToString();
                    SizeF size;
                    using (Font font = new Font("宋体", 8, FontStyle.Regular))
                        size = grap.MeasureString(str, font);
                    float xPos = 0;
                    // xPos is the running sum of xju up to and including this point, measured from
                    // bitmap x = 0; for xju = {80, 40, 40} the points fall at 80, 120 and 160.
                    for (int ll = 0; ll <= ii; ll++)
                    {
                        xPos += space.xju[ll];
                    }
                    // The tick runs from 5 pixels above to 5 pixels below the plot's lower edge,
                    // which lies at 50 + canvasHeight.
                    float yPos = 45 + space.canvasHeight;
                    if(ii==0)
                    {
                    grap.DrawLine(pen, xPos, yPos, xPos, 55 + space.canvasHeight);
                    }
                    else
                    {
                         grap.DrawLine(pen, xPos, yPos, xPos, 55 + space.canvasHeight);
                         index_id = ii;
                    }

                        float temp_width = grap.MeasureString(str, sProperty.字体字号).Width;
                    if (space.xju != null)
                    {
                        // A label is drawn only when the point lies more than 40 pixels right of
                        // the last labelled one; temp_xPos starts at 0, so with points at 80, 100
                        // and 130 only 80 and 130 get labels.
                        if (xPos - temp_xPos > 40)//并排写会不清楚
                        {
                           grap.DrawString(str, sProperty.字体字号, dashBrush, xPos - temp_width / 2, 55 + space.canvasHeight);
                           temp_xPos = xPos;
                        }

                    }
                   
                    
                }

                Pen dPen = new Pen(sProperty.点画笔颜色, 2.0f);
                if (readingMicaps18 == false)
                {
                    // In list mode isolines are drawn only for files whose first line marked them
                    // as diamond 4; diamond 11 files get no isolines.
                    if (CrossKind.IndexOf("four") >= 0)
                      {
                         isoline.property = sProperty;
                         isoline.isoLine(grap, space.proGrid, space.xju, space.yju, Co.AColor);
                      }
               }
                else
                {
                    isoline.property = sProperty;
                    isoline.isoLine(grap, space.proGrid, space.xju, space.yju, Co.AColor);
                 }
                
                if (sProperty.点显示)
                {
                    // Grid points are laid out row by row: row il sits at the running sum of
                    // yju[0..il], column ip at the running sum of xju[0..ip], stored at ip + il *
                    // point count; with 3 points, level 1 and point 2 go to index 5.
                    PointF[] dPoint = new PointF[space.profilePnts.Length * space.ilevel.Length];
                    float temp_yPos = 0;
                    for (int il = 0; il < space.ilevel.Length; il++)
                    {
                        temp_yPos += space.yju[il];
                        float pointX = 0;
                        for (int ip = 0; ip < space.profilePnts.Length; ip++)
                        {
                            pointX += space.xju[ip];
                            dPoint[ip + il * space.profilePnts.Length].X = pointX;
                            dPoint[ip + il * space.profilePnts.Length].Y = temp_yPos;
                        }
                    }
                    // Circles of size 2 mark each grid point, using the pen color from 点画笔颜色.
                    Circle.DrawCircle(grap,dPen, dPoint, 2);
                }
                dPen.Dispose();
                 
                
               
            }
            dashBrush.Dispose();
            dashBrush2.Dispose();
            pen.Dispose();
            // Drawing only changes bmp; these refreshes push the result onto the screen.
            profilePicture.Refresh();
            colorLegend1.Refresh();
        }

        //初始化坐标矩形
        public RectangleF initRectangle()
        {
            // Margins are 80 left, 40 right, 50 top and 90 bottom, so a 527 by 440 picture gives a
            // plot at (80, 50) sized 407 by 300.
            XOYR = new RectangleF(80, 50f, profilePicture.Width - 120, profilePicture.Height - 140);
            // Pressure decreases upward: YMax (30 hPa) is the top and YMin (1060 hPa) the bottom.
            // Once layers are read, both are the first and last loaded levels instead.
            YMax = 30;      
            YMin = 1060;
            if (space != null && space.ilevel != null)
            {
                YMax = space.ilevel[0];
                YMin = space.ilevel[space.ilevel.Length - 1];
            }
            // X runs in plot pixels from 0 to the plot width, so kx in drawCoordinateFont comes
            // out as 1.
            XMax = XOYR.Width;
            XMin = 0;
            if (space != null)
            {
                // canvasWidth and canvasHeight hold the plot size, not the picture size;
                // drawUpProfile places its ticks relative to canvasHeight.
                space.canvasWidth = (int)XOYR.Width;
                space.canvasHeight = (int)XOYR.Height;
            }
            return XOYR;
        }


        //绘制坐标字体
        public void drawCoordinateFont(Graphics grap)
        {
            if (space == null) return;
            if (space.ilevel == null) return;
            if (XMax - XMin != 0) 
            {
                // A zero-width plot leaves kx at its previous value.
                kx = XOYR.Width / (XMax - XMin);
            }
            // Pressure maps to height through its natural log: with a 300 pixel plot from 1000
            // down to 100, ky = 300 / (ln 1000 - ln 100) ≈ 130.3 pixels per log unit.
            ky = (float)(XOYR.Height / (Math.Log(YMin) - Math.Log(YMax)));
            // LnPXYChange measures from the plot's lower left corner.
            PointF pBase = new PointF(XOYR.X , XOYR.Y + XOYR.Height);
            //画气压刻度

            System.Drawing.Pen a = new Pen(Color.Black,1);
             for (int i = 0; i < space.ilevel.Length; i++)
             {
                 PointF Apoint = new PointF(0, space.ilevel[i]);
                 PointF point = PointChange.LnPXYChange(Apoint, pBase, XMin, YMin, kx, ky);

                 PointF cpoint = new PointF(XOYR.Width, space.ilevel[i]);
                 PointF dpoint = PointChange.LnPXYChange(cpoint, pBase, XMin, YMin, kx, ky);

                 string ss = System.Convert.ToString(space.ilevel[i]);
                 SizeF size = grap.MeasureString(ss, new Font("宋体", 9, FontStyle.Regular));
                 // The first level, which initRectangle makes YMax at the top edge, gets no label
                 // or tick.
                 if (i != 0)
                 {
                     // Labels sit 30 pixels left of the left edge and 5 pixels right of the right
                     // edge, with 8 pixel ticks across each edge.
                     grap.DrawString(ss, new System.Drawing.Font("宋体", 9, System.Drawing.FontStyle.Regular), System.Drawing.Brushes.Black, point.X - 30, point.Y - 5);
                     grap.DrawString(ss, new System.Drawing.Font("宋体", 9, System.Drawing.FontStyle.Regular), System.Drawing.Brushes.Black, dpoint.X + 5, dpoint.Y - 5);
                     grap.DrawLine(a, point.X - 4, point.Y, point.X + 4, point.Y);
                     grap.DrawLine(a, dpoint.X - 4, dpoint.Y, dpoint.X + 4, dpoint.Y);
                 }
             }
            
            Pen bPen = new Pen(Color.Black);
            RectangleF titleRct = new RectangleF(0,0,profilePicture.Width,30);
            if (sProperty != null)
            {
                string year, month, day, hour;
                year = "";
                month = "";
                day = "";
                hour = "";
                 // The time parts are joined later without separators or zero padding, so a
                 // single-digit month stays one character.
                 if (readingMicaps18 == true)
                 {
                     year = space.m18year.ToString();
                     month = space.m18month.ToString();
                     day = space.m18day.ToString();
                     hour = space.m18hour.ToString();
                 }
                 else
                 {
                     // A name that is not 12 characters yields DateTime.MinValue, whose parts 1,
                     // 1, 1 and 0 then show in the title; if parsing throws, the catch leaves all
                     // four parts empty.
                     try
                     {
                         DateTime dtb;
                         int fc;
                         DateTime dt = getDateTimeFromFilename(fileName, out dtb, out fc);
                         year = dt.Year.ToString();
                         month = dt.Month.ToString();
                         day = dt.Day.ToString();
                         hour = dt.Hour.ToString();

                     }
                     catch
                     {
                     }
                 } 
                string txt = "时间"+ year +month +day + hour ;
                if (sProperty.标题显示)
                {
                    Title.DrawCaption(grap, titleRct ,txt, bPen, 1);
                }
                //绘制坐标标题
                titleRct = new RectangleF(0, profilePicture.Height - 50, profilePicture.Width, 30);
                               
                if (sProperty.标题显示)
                {
                    Title.DrawCaption(grap, titleRct, "坐标", bPen ,1);
                }

                // The vertical axis title is drawn rotated 270 degrees about the centre of a 20
                // pixel wide strip starting 10 pixels from the left.
                RectangleF txtRct = new RectangleF(10, 0, 20, profilePicture.Height);
                float rwidth = (float)(titleRct.Width * 0.4);
                float rheight = (float)(titleRct.Width * 0.4);
                // The font size is the smaller of 40% of the caption width and 40% of its 30 pixel
                // height, so normally 12, and never below 8.
                if (rwidth > titleRct.Height * 0.2)//纵标题
                    rwidth = (float)(titleRct.Height * 0.2);
                if (rheight > titleRct.Height * 0.4)
                    rheight = (float)(titleRct.Height * 0.4);
                if (rwidth < 8) rwidth = 8;
                if (rheight < 8) rheight = 8;
                CS_DrawString.DrawStringR(grap, "气压（hpa）", new Font("黑体", rheight), new SolidBrush(bPen.Color), new PointF(txtRct.X + txtRct.Width * 0.5f, txtRct.Y + txtRct.Height * 0.5f), 270);


            }

        }


        //绘制框线
        public void drawFrame(Graphics grap)
        {
            Pen bPen = new Pen(Color.Black);
            // Two rectangles 2 pixels apart outline the plot, and a third borders the whole
            // picture 2 pixels inside its edge.
            grap.DrawRectangle(bPen, XOYR.X - 2, XOYR.Y - 2, XOYR.Width + 4, XOYR.Height + 4);
            grap.DrawRectangle(bPen, XOYR.X, XOYR.Y, XOYR.Width, XOYR.Height);
            grap.DrawRectangle(bPen, 2, 2, profilePicture.Width-4,profilePicture.Height-4);
        }
        #endregion

       

        private void profileDisplay_Load(object sender, EventArgs e)
        {
            g.Clear(System.Drawing.Color.White);
            // The lists and the property grid are filled only after a good ini read; otherwise
            // they stay empty.
            if (sProperty!=null && sProperty.iniOK)
            {

                setListWeatherKind();
                setListFilePath();
                propertyGrid1.SelectedObject = sProperty;

            }
            // The rectangle and axis limits must be set before drawProfile, which uses XOYR, YMax
            // and YMin.
            initRectangle();
            space.canvasWidth = (int)XOYR.Width;
            space.canvasHeight = (int)XOYR.Height;
            drawProfile();
        }

        //写入配置文件
        private void setinibutton_Click_1(object sender, EventArgs e)
        {
            string path = "error";
            GlobalRes.DeployModual.TryGetValue("RENVOFEN_MICAPS3_NUMPROFILE", out path);
            // With no registered deploy path the click returns without a message.
            if (path == null) return;
            // The ini file is only rewritten, never created: if it is missing, or the settings
            // never loaded, the error message is shown instead.
            if (File.Exists(path + "\\spacesection.ini") && sProperty != null && sProperty.iniOK)
            {
                if (IniIO.setIni(path + "\\spacesection.ini", sProperty))
                {
                    MessageBox.Show("成功写入配置文件！");
                }
                else
                {
                    MessageBox.Show("写入配置文件出错!");
                }
            }
            else
                MessageBox.Show("写入配置文件出错!");

        }

        //配置属性改变后引发
        private void propertyGrid1_PropertyValueChanged(object s, System.Windows.Forms.PropertyValueChangedEventArgs e)
        {
            if (GlobalRes.micapsLog != null)
            {//--刷新数据
                // Labels compared below are the display names of SpaceProperty properties as shown
                // in the grid.
                GlobalRes.micapsLog.WriteLine("LOG_88_刷新属性" + e.ChangedItem.Label.ToString());
                if (sProperty.iniOK) GlobalRes.micapsLog.WriteLine("LOG_88_iniOK");
            }
            if (sProperty != null && sProperty.iniOK)
            {
                //空间剖面更改路径
                if (e.ChangedItem.Label.ToString() == "资料路径")
                {
                    setListWeatherKind();
                    setListFilePath();
                    if (GlobalRes.micapsLog != null)
                    {//--刷新数据
                        GlobalRes.micapsLog.WriteLine("LOG_88_剖面图更改路径");
                    }
                }


            }
            if (space != null && sProperty != null && sProperty.iniOK)
            {
                // Overlay and title are kept opposite: turning overlay on hides the title, and
                // turning it off shows it again.
                if (e.ChangedItem.Label.ToString() == "叠加显示" && sProperty.叠加显示 == true)
                {
                    sProperty.标题显示 = false; 
                }
                if (e.ChangedItem.Label.ToString() == "叠加显示" && sProperty.叠加显示 == false)
                {
                    sProperty.标题显示 = true ;
                }

                //空间剖面更改路径
                if (e.ChangedItem.Label.ToString() == "资料路径")
                {
                    setListWeatherKind();
                    setListFilePath();
                    if (GlobalRes.micapsLog != null)
                    {//--刷新数据
                        GlobalRes.micapsLog.WriteLine("LOG_88_剖面图更改路径");
                    }
                }
                //格点数据更改
               // Only changes to the start or end coordinates trigger a data reload and a
               // recompute of the plot area.
               if (e.ChangedItem.Label.ToString() == "起始点经度" || e.ChangedItem.Label.ToString() == "起始点纬度" || e.ChangedItem.Label.ToString() == "终止点经度" || e.ChangedItem.Label.ToString() == "终止点纬度")
                {
                    //格点数据更改，数据更新
                    if (weatherKind != null)
                    {
                        readFile();
                        prepareData();
                    }
                }
               if (e.ChangedItem.Label.ToString() =="等值线的线数")
                {
                    // The line count is raised to at least 13, so 5 becomes 13 and 20 stays; the
                    // color file is then reloaded.
                    if (sProperty.等值线的线数 >= 13)
                    {
                    }
                    else
                        sProperty.等值线的线数 = 13;
                    getColorList();
                }
               // Each property change ends in a redraw, whether or not the settings loaded.
               drawProfile();
            }
            else
                drawProfile();
        }


        public void setFilename(string filename)
        {
            // Ignored until the ini file has loaded.
            if (sProperty != null && sProperty.iniOK)
            {
                fileName = filename;
            } 
        }

        //配置属性初始化
        private void propertyIni()
        {
             // Reads spacesection.ini from the folder registered under
             // RENVOFEN_MICAPS3_NUMPROFILE; iniOK turns true only on a successful read, and
             // handlers throughout the form check it before using the settings.
             string path = "error";
             GlobalRes.DeployModual.TryGetValue("RENVOFEN_MICAPS3_NUMPROFILE",out path);
            // With no registered path it returns before getColorList, so no colors are loaded
            // either.
            if (path == null)return;
            if (File.Exists(path + "\\spacesection.ini"))
            {
                if (!IniIO.getIni(path + "\\spacesection.ini", sProperty))
                {
                    MessageBox.Show("空间剖面的配置文件损坏！");
                }
                else
                {
                    sProperty.iniOK = true;
                }
            }
            else
                MessageBox.Show("空间剖面的配置文件不存在，无法初始化系统");

            // The color file is loaded even when the ini file is missing or unreadable.
            getColorList();
            
        }


        //设置剖面方向,SnE
        public void setSE(System.Drawing.PointF start, System.Drawing.PointF end)
        {
            // Only stores the points and raises setSEflg; nothing is redrawn here.
            this.start = start;
            this.end = end;
            setSEflg = true;
        }


        //设置气象要素
        private void setListWeatherKind()
        {
            // listBox1 gets the folder names that NumSingleKindData finds under 资料路径; if it fails
            // or finds none, the list stays empty.
            listBox1.Items.Clear();
            NumSingleKindData numWeatherElement = new NumSingleKindData();
            numWeatherElement.FilePath = sProperty.资料路径;
            if (!numWeatherElement.getWeathertFolderNames())
            {
                numWeatherElement = null;
                return;
            }
            if (numWeatherElement.ListWeatherFolderNames == null) return;
            if (numWeatherElement.ListWeatherFolderNames.Count < 1) return;
            
            for (int i = 0; i < numWeatherElement.ListWeatherFolderNames.Count; i++)
            {
                listBox1.Items.Add(numWeatherElement.ListWeatherFolderNames[i].ToString());
            }
            numWeatherElement = null;

        }

      
        //设置文件
        private void setListFilePath()
        {
            //清空文件列表
            listBox2.Items.Clear();
            string layerDataPath;
            // With no element chosen, the file list stays cleared.
            if (weatherKind == null)return;
           if (weatherKind.Length < 1) return;
            layerDataPath = sProperty.资料路径 + "\\" + weatherKind;
            // When the data folder has no folder for the chosen element, the file list stays empty.
            if (!Directory.Exists(layerDataPath)) return;

            space.basicPath = layerDataPath;
            space.getLayers(layerDataPath);
            if (space.layersPath == null) return;
            // Level names are copied as strings before the two-layer check, so setListHeight can
            // pass them on even when fewer than two layers exist.
            arrayHeight = Array.ConvertAll(space.ilevel, level => level.ToString());
            // A section needs at least two layers; with fewer, the axis limits keep their old
            // values and no files are listed.
            if (space.layersPath.Length < 2) return;
            YMax = space.ilevel[0];
            YMin = space.ilevel[space.ilevel.Length - 1];
            space.recalYju();
            
            // File names are taken from the first layer's folder only.
            if (Directory.Exists(space.layersPath[0]))
            {
                string[] tmpfiles = Directory.GetFiles(space.layersPath[0]);
                if (tmpfiles != null )
                {
                    Array.Sort(tmpfiles);//升序排序
                    // After the ascending sort, names are added from last to first, so the list
                    // shows them in descending order, for example a name ending 024 above one
                    // ending 012.
                    for (int ii = tmpfiles.Length - 1; ii > -1; ii--)
                    {
                        // Only the file's own name is listed; the folder comes from layersPath[0].
                        string name = Path.GetFileName(tmpfiles[ii]);
                        listBox2.Items.Add(name);
                       
                    }
                }

            }
        }

        //气象要素选择变化事件
        private void listBox1_SelectedValueChanged(object sender, EventArgs e)
        {
            if (listBox1.SelectedItem == null) return;
            weatherKind = listBox1.SelectedItem.ToString();
            // basicPath is set here and again inside setListFilePath when the element folder
            // exists.
            space.basicPath = sProperty.资料路径 + "\\" + weatherKind;
            setListFilePath();
            // Passes the level names gathered by setListFilePath on to ListData.
            setListHeight();
        }

        //文件名选择变化事件
        private void listBox2_SelectedValueChanged(object sender, EventArgs e)
        {
            //listBox2 必须选择
            if (listBox2.SelectedItem == null) return;

            fileName = listBox2.SelectedItem.ToString();            
            // The bare file name goes into slot 0 of space.filename; the layer folders come from
            // layersPath.
            space.filename[0] = fileName; 
            if (space.layersPath == null) return;
            // Needs the two or more layers set up by the element choice.
            if (space.layersPath.Length < 2) return;
            space.getLayers();//获取文件列表
            YMin = space.ilevel[space.ilevel.Length - 1];
            YMax = space.ilevel[0];
            space.readAllData();
            space.recalYju();

            selectPath = space.layersPath[0];
            // Only the first line is read, to tell the format: diamond 4 or diamond 11 in it sets
            // CrossKind, and anything else, including an empty file, stops with a message before
            // the profile is built.
            StreamReader aReader = new StreamReader(selectPath + "\\" + fileName);
            string temstr = aReader.ReadLine() ?? "";
            aReader.Close();
            if (temstr.IndexOf("diamond 4") >= 0)
            {
                CrossKind = "the four kind";
            }
            else if (temstr.IndexOf("diamond 11") >= 0)
            {
                CrossKind = "the eleven kind";
            }
            else 
            {
                MessageBox.Show("不支持打开的文件格式");
                return;
            }

            space.readAllData();
            space.getPorfilePnts();
            // The 2D grid is prepared only when the section has more than two profile points.
            if (space.profilePnts != null)
            {
                if (space.profilePnts.Length > 2)
                {
                   space.prepareGrid2D();
                }
            }

            drawProfile();
        }


        //设置高度值
        private void setListHeight()
        {
            // ListData receives this array itself; a later setListFilePath builds a new array,
            // which ListData sees only after the next call here.
            ListData.arrayHeight = arrayHeight;
        }


        
        //获取等值线显示高度
        public string getHeightFromGrid()
        {
            string value = "" ;
            if ((space != null) && (sProperty != null) && (sProperty.iniOK))
            {
                // Returns an empty string until the settings have loaded.
                value = sProperty.主框架等值线显示高度;
            }
            return value;
        }

        //颜色条绘制
        public void drawColorBar()
        {
            if (cB == null)return;
            cB.Width = colorLegend1.Width;
            cB.Height = colorLegend1.Height; 
            // The bar bitmap is sized to match the legend panel.
            Bitmap barBitmap = new Bitmap(cB.Width, cB.Height);
            Graphics barGraphics = Graphics.FromImage(barBitmap);
            barGraphics.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.HighQuality;
            // Without loaded settings or profile points, the legend's bitmap is cleared and the
            // legend repainted.
            if (space == null || sProperty == null || !sProperty.iniOK  || space.profilePnts == null || space.profilePnts.Length <1)
            {
                barGraphics.Dispose();
                barBitmap.Dispose();
                cB.colorBarBitmap = null;
                colorLegend1.Refresh();
                return;
            }
            else
            {
                barGraphics.Dispose();
                // A line count of zero or less leaves the previous bitmap on cB.
                if (sProperty.等值线的线数 <= 0) { barBitmap.Dispose(); return; }
                // Ownership passes to cB; the local reference is dropped so the bitmap is not
                // disposed here.
                cB.colorBarBitmap = barBitmap;
                barBitmap = null;
                cB.Invalidate();
                cB.BringToFront();

                colorLegend1.Refresh();
                
            }
        }

        //获取颜色列表
        public void getColorList()
        {            
            // M3_Color.xml is looked for in the application's startup folder; with no settings
            // object the load is skipped and the missing-file message is shown.
            string temp=System.Windows.Forms.Application.StartupPath;
            if (File.Exists(temp + "\\M3_Color.xml")  && sProperty != null)
            {
                renvofen.micaps3.CWtColor.LoadFromXml(temp+ "\\M3_Color.xml");   
            }
            else 
                MessageBox.Show("颜色配置文件不存在");
        }

        public void getColor()
        {
            // If sProperty is null, Co stays a fresh empty CColorList.
            Co = null;
            Co = new renvofen.micaps3.CColorList();
            int colorListNo = 0;
            if (sProperty != null)
            {
                // Scheme names map to list numbers 0 to 4; an unknown name falls back to 0.
                switch (sProperty.配色方案)
                {
                    case "红_绿_蓝": colorListNo = 0; break;
                    case "Grids颜色": colorListNo = 1; break;
                    case "浅红_深红": colorListNo = 2; break;
                    case "浅蓝_深蓝": colorListNo = 3; break;
                    case "红_蓝": colorListNo = 4; break;
                }
                Co = renvofen.micaps3.CWtColor.GetColorListFromNo(colorListNo);
                // SumGrade follows the line count, which a grid edit keeps at 13 or more.
                Co.SumGrade = sProperty.等值线的线数;
            }
        }

        private void colorLegend1_Resize(object sender, EventArgs e)
        {
        }

        private void profilePicture_Resize_1(object sender, EventArgs e)
        {
            if (space != null)
            {
                // These picture sizes are overwritten by the plot size when initRectangle runs a
                // line later.
                space.canvasHeight = profilePicture.Height;
                space.canvasWidth = profilePicture.Width;
            }
            g.Clear(Color.White);
             RectangleF rc =            initRectangle();
             if (space != null && sProperty != null && sProperty.iniOK)
             {
                 // xyChange is given the new plot rectangle and the current pressure limits before
                 // the redraw.
                 space.xyChange(rc, YMin, YMax);
                 drawUpProfile(g);
             }
             else
             {

                 // Without loaded settings only the axes and frame are redrawn.
                 drawCoordinateFont(g);
                 drawFrame(g); 
             profilePicture.Refresh();
             colorLegend1.Refresh();
             }
        }

        private void button4_Click(object sender, EventArgs e)
        {
            // Builds 资料路径\element\主框架等值线显示高度\fileName with the height trimmed; the host is
            // notified only if that file exists, and nothing happens otherwise.
            string fileDir = sProperty.资料路径;
            fileDir += "\\";
            fileDir += weatherKind ;
            if (GlobalRes.micapsLog != null)
                GlobalRes.micapsLog.WriteLine("LOG_88_从剖面图打开文件" + fileDir + "\\"+ sProperty.主框架等值线显示高度.Trim() +"\\"+fileName );
            if (File.Exists(fileDir + "\\" + sProperty.主框架等值线显示高度.Trim() + "\\" + fileName))
            {
                needDisplayFile = fileDir + "\\" + sProperty.主框架等值线显示高度.Trim() + "\\"+ fileName;
      
                // -1 marks a display request rather than a close.
                FireUIMessage(true,-1);
            }
        }

        private void button1_Click(object sender, EventArgs e)
        {
            SaveFileDialog saveFileDialog1 = new SaveFileDialog();
            // FilterIndex is 1-based: 1 is WMF, and 2 to 5 are PNG, GIF, BMP and JPEG.
            saveFileDialog1.Filter = "WMF文件(*.WMF)|*.WMF|PNG文件(*.PNG)|*.Png|GIF文件(*.gif)|*.gif|BMP文件(*.BMP)|*.bmp|JPEG文件(*.JPEG;*.JPG)|*.JPEG;*.JPG";

            if (saveFileDialog1.ShowDialog() == DialogResult.OK)
            {
                Graphics gMetafile = null;
                Graphics picGraphics = profilePicture.CreateGraphics();
                // The picture box's device context is taken up front and released in finally,
                // which also runs on the early return for raster formats.
                IntPtr ipHdc = picGraphics.GetHdc();

                Metafile MyMetaFile = null;

                try
                {
                    // PNG, GIF, BMP and JPEG take the picture as it is shown, in that format.
                    if (saveFileDialog1.FilterIndex > 1)
                    {
                        // The raster copy is cut from the top left of bmp at the picture box size;
                        // FilterIndex 3 picks array index 1, Gif.
                        using (Bitmap picture = bmp.Clone(new Rectangle(0, 0, profilePicture.Width, profilePicture.Height), bmp.PixelFormat))
                            picture.Save(saveFileDialog1.FileName, new ImageFormat[] { ImageFormat.Png, ImageFormat.Gif, ImageFormat.Bmp, ImageFormat.Jpeg }[saveFileDialog1.FilterIndex - 2]);
                        return;
                    }
                    // The metafile uses the picture box's device context as reference.
                    MyMetaFile = new Metafile(saveFileDialog1.FileName, ipHdc);

                    gMetafile = Graphics.FromImage(MyMetaFile);
                    gMetafile.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.HighQuality;
                    // The vector file is made by drawing the section again onto the metafile, not
                    // by copying bmp; drawUpProfile also refreshes the picture on screen.
                    drawUpProfile(gMetafile);

                    gMetafile.Dispose();
                    MyMetaFile.Dispose();
                }
                catch
                {
                    // On failure GlobalRes.saveWMF is cleared, and a message is shown unless
                    // noMessageBox is set.
                    if (!GlobalRes.noMessageBox)
                        MessageBox.Show("无法创建矢量图！");
                    GlobalRes.saveWMF = false;
                }
                finally
                {
                    picGraphics.ReleaseHdc(ipHdc);
                    picGraphics.Dispose();
                }
            }
        }



        private void profileDisplay_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Same reset as Panel_FormClosing, but without notifying the host.
            readingMicaps18 = false;
            listBox1.Enabled = true;
            listBox2.Enabled = true;
        }

        //气象要素表项选择事件
        private void listBox1_SelectedIndexChanged(object sender, EventArgs e)
        {

        }

        //气象详细文件选择事件
        private void listBox2_SelectedIndexChanged(object sender, EventArgs e)
        {

        }
        /// <summary>
        /// 由文件名构造时间与预报时效
        /// </summary>
        /// <param name="filename">String</param>
        /// <param name="basetime">out DateTime</param>
        /// <param name="fcstminutes">out int</param>
        /// <returns>DateTime</returns>
        public DateTime getDateTimeFromFilename(string filename, out DateTime basetime, out int fcstminutes)
        {
            DateTime dt = DateTime.MinValue;
            string tempFilename = filename;
            // Only the part after the last backslash is parsed; a name with no backslash is used
            // whole.
            tempFilename = tempFilename.Substring(tempFilename.LastIndexOf('\\') + 1, tempFilename.Length - tempFilename.LastIndexOf('\\') - 1);
            basetime = DateTime.MinValue;
            fcstminutes = -1; 
            // Expects 12 characters laid out YYMMDDHH, one unread character, then three digits of
            // forecast hours: YYMMDDHH.024 gives fcstminutes 1440 and a result 24 hours after
            // basetime. Any other length returns DateTime.MinValue with fcstminutes -1.
            if (tempFilename.Length == 12)
            {
                try
                {

                    // The two-digit year is read as 2000 plus its value.
                    int year = Convert.ToInt32(tempFilename.Substring(0, 2)) + 2000;
                    int month = Convert.ToInt32(tempFilename.Substring(2, 2));
                    int day = Convert.ToInt32(tempFilename.Substring(4, 2));
                    int hour = Convert.ToInt32(tempFilename.Substring(6, 2));
                    int fcst_h = Convert.ToInt32(tempFilename.Substring(9, 3));
                    fcstminutes = fcst_h*60;
                    dt  = new DateTime(year, month, day, hour, 0, 0);
                    basetime = dt; 
                    dt = dt.AddHours(fcst_h);
                }
                catch (Exception)
                {
                    // All parsing happens before dt is assigned, so any failure returns
                    // DateTime.MinValue for both the result and basetime.
                    fcstminutes = -1;
                }
            }
            return dt;
        }

        


        #region 私有属性
        /// <summary>
        /// Level names as strings, rebuilt by setListFilePath and handed to ListData.
        /// </summary>
        private string[] arrayHeight;
        /// <summary>
        /// Rebuilt by getColor on each draw and passed to isoLine.
        /// </summary>
        private CColorList Co;
        private renvofen.micaps3.ColorLegend cB;
        private int[] PY;
        //起始点,绘制类型
        public string CrossKind;
        /// <summary>
        /// Plot rectangle in bitmap pixels, set by initRectangle.
        /// </summary>
        public RectangleF XOYR;
        public PointF O;
        /// <summary>
        /// Folder of the first layer, where the chosen file is opened to check its format.
        /// </summary>
        private string selectPath;
        /// <summary>
        /// Pixels per x unit and per natural-log unit of pressure, both set in drawCoordinateFont.
        /// </summary>
        protected float kx;
        protected float ky;
        /// <summary>
        /// YMax is the pressure at the top edge and YMin the one at the bottom, as with the
        /// defaults 30 and 1060.
        /// </summary>
        public float YMax;
        public float YMin;
        public float XMax;
        public float XMin;
        public static string filenameMicaps18; 
        #endregion

        int sum;
    }
  

  
 
}
