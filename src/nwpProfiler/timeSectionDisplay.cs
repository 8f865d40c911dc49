/*
 * Holds what the two time-section windows share. init loads timesection.ini from the folder
 * registered under RENVOFEN_MICAPS3_NUMPROFILE, loads the colour table, and lists the element
 * folders. Picking an element lists its levels through setListLevel and then calls readData, while
 * a level or date change only calls readData. The grid is rebuilt through prepareData and drawn by
 * drawProfile from propertyGrid1_PropertyValueChanged. Subclasses supply setListLevel, readData,
 * prepareGrid, yLabel and sectionTitle. All drawing goes to an off-screen bitmap that
 * profilePicture shows.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using renvofen.micaps3;
using System.IO;

namespace nwpProfiler
{
    /// <summary>
    /// What the two time-section windows share: the element list, the time range, the settings
    /// of timesection.ini, and the drawing of time.proGrid with the times along x. timeprofile
    /// and timeOrientialprofile read their data and name their rows.
    /// </summary>
    public partial class timeSectionDisplay : Form, renvofen.micaps3.FORM_Interface
    {
        /// <summary>
        /// This is raised while the form closes with (true, fromPanel, null, null), so the receiver
        /// can tell which window closed.
        /// </summary>
        public event renvofen.micaps3.UIPanel disposePanel;

        //关闭事件传递给主程序，fromPanel 告诉主程序是哪个窗口
        private void Panel_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (disposePanel != null)
                disposePanel(true, fromPanel, null, null);
        }

        public TimeProperty sProperty;
        public nwpProfileSection time;
        protected int fromPanel;
        protected string weatherKind;
        /// <summary>
        /// This is the plot frame set by prepareData; drawProfile draws its border and places its
        /// labels around it.
        /// </summary>
        protected RectangleF XOYR;
        /// <summary>
        /// The bitmap is sized once to the primary screen's working area, so enlarging the window
        /// does not grow the drawing surface.
        /// </summary>
        private Bitmap bmp;
        private Graphics g;
        private ProIsoLine isoline = new nwpProfiler.ProIsoLine();
        private CColorList Co;

        public timeSectionDisplay()
        {
            bmp = new Bitmap(Screen.PrimaryScreen.WorkingArea.Width, Screen.PrimaryScreen.WorkingArea.Height);
            g = Graphics.FromImage(bmp);
            g.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.HighQuality;
            g.Clear(Color.White);
            InitializeComponent();
            // The image can only be assigned after InitializeComponent has created profilePicture.
            profilePicture.Image = bmp;
            sProperty = new TimeProperty();
        }

        //读配置文件、颜色表，列出气象要素
        public void init()
        {
            string path = "error";
            // When the key is missing, TryGetValue sets path to null, so the check then looks for
            // "\timesection.ini".
            GlobalRes.DeployModual.TryGetValue("RENVOFEN_MICAPS3_NUMPROFILE", out path);
            if (File.Exists(path + "\\timesection.ini"))
            {
                // iniOK becomes true only when the ini loads, and prepareRead refuses to read
                // while it is false.
                if (!IniIO.getIni(path + "\\timesection.ini", sProperty))
                    MessageBox.Show("时间剖面的配置文件损坏！");
                else
                    sProperty.iniOK = true;
            }
            else
                MessageBox.Show("时间剖面的配置文件不存在，无法初始化系统");

            string temp = System.Windows.Forms.Application.StartupPath;
            // The colour table is taken from the program's startup folder, not from the ini
            // folder.
            if (File.Exists(temp + "\\M3_Color.xml"))
                renvofen.micaps3.CWtColor.LoadFromXml(temp + "\\M3_Color.xml");
            else
                MessageBox.Show("颜色配置文件不存在");
            setListWeatherKind();
            propertyGrid1.SelectedObject = sProperty;
        }

        //设置气象要素
        private void setListWeatherKind()
        {
            listBox1.Items.Clear();
            NumSingleKindData numWeatherElement = new NumSingleKindData();
            numWeatherElement.FilePath = sProperty.资料路径;
            if (!numWeatherElement.getWeathertFolderNames()) return;
            for (int i = 0; i < numWeatherElement.ListWeatherFolderNames.Count; i++)
            {
                listBox1.Items.Add(numWeatherElement.ListWeatherFolderNames[i].ToString());
            }
        }

        //气象要素选择变化事件
        private void listBox1_SelectedValueChanged(object sender, EventArgs e)
        {
            // SelectedItem is null while the list is cleared or nothing is chosen, and then
            // nothing is reread.
            if (listBox1.SelectedItem == null) return;
            weatherKind = listBox1.SelectedItem.ToString();
            setListLevel();
            readData();
        }

        //层次选择变化事件
        private void listBox2_SelectedValueChanged(object sender, EventArgs e)
        {
            readData();
        }

        private void dateTimePicker_ValueChanged(object sender, EventArgs e)
        {
            readData();
        }

        //配置属性改变后引发
        private void propertyGrid1_PropertyValueChanged(object s, PropertyValueChangedEventArgs e)
        {
            // A change to 资料路径 relists the elements; every edit, including that one, recomputes
            // the grid and redraws.
            if (e.ChangedItem.Label.ToString() == "资料路径")
                setListWeatherKind();
            prepareData();
            drawProfile();
        }

        /// <summary>
        /// Points time at the chosen element's folder, reads its levels and takes the time range
        /// from the pickers. False when there is nothing to read.
        /// </summary>
        protected bool prepareRead()
        {
            // Returns false with no element chosen, with the ini not loaded, or when getLayers
            // leaves layersPath null.
            if (weatherKind == null || !sProperty.iniOK) return false;
            time.basicPath = sProperty.资料路径 + "\\" + weatherKind;
            time.getLayers(time.basicPath);
            if (time.layersPath == null) return false;
            time.startDate = dateTimePicker1.Value;
            time.endDate = dateTimePicker2.Value;
            time.hrInterval = sProperty.最小间隔时间限制;
            time.usefcstHr = sProperty.最长时间限制;
            return true;
        }

        protected virtual void setListLevel()
        {
        }

        //读所选要素在时间范围内的资料
        protected virtual void readData()
        {
        }

        protected virtual void prepareGrid()
        {
        }

        //第 row 行的纵坐标标注
        protected virtual string yLabel(int row)
        {
            return "";
        }

        protected virtual string sectionTitle()
        {
            return "";
        }

        //准备数据：绘图区大小同空间剖面，再算剖面格点
        public void prepareData()
        {
            // The frame is inset 80 px on the left and 50 px from the top; a 527x466 picture gives
            // x 80, y 50, 407 wide and 326 high, so Bottom is 376.
            XOYR = new RectangleF(80, 50f, profilePicture.Width - 120, profilePicture.Height - 140);
            time.canvasWidth = (int)XOYR.Width;
            time.canvasHeight = (int)XOYR.Height;
            prepareGrid();
        }

        //绘制时间剖面：列 t 是时次 selectDateTime[t]，位于 xju[0..t] 之和；行位于 yju 之和
        public void drawProfile()
        {
            // When 叠加显示 is on, the bitmap is not cleared and the new section draws over the
            // previous one.
            if (sProperty.叠加显示 == false)
                g.Clear(Color.White);
            Pen bPen = new Pen(Color.Black);
            g.DrawRectangle(bPen, XOYR.X, XOYR.Y, XOYR.Width, XOYR.Height);
            // The frame is always drawn, but labels, isolines and points appear only when the grid
            // holds exactly one value per column and row.
            if (time.proGrid != null && time.xju != null && time.yju != null && time.selectDateTime != null
                && time.proGrid.Length == time.xju.Length * time.yju.Length)
            {
                Font font = sProperty.字体字号 != null ? sProperty.字体字号 : new Font("宋体", 9);
                SolidBrush brush = new SolidBrush(Color.Black);
                // Point t, r is stored at t + r * xju.Length; with 3 times and 2 rows, time 1 of
                // row 1 is at index 4.
                PointF[] dPoint = new PointF[time.proGrid.Length];
                float xPos = 0, lastX = -100;
                for (int t = 0; t < time.xju.Length; t++)
                {
                    // The first column sits at xju[0], not at XOYR.X, and each later column adds
                    // its own step; every column gets a 5 px tick below the frame.
                    xPos += time.xju[t];
                    g.DrawLine(bPen, xPos, XOYR.Bottom, xPos, XOYR.Bottom + 5);
                    // 相邻时次太近时隔开标注
                    if (xPos - lastX > 40 && t < time.selectDateTime.Length)
                    {
                        string txt = time.selectDateTime[t].ToString("dd日HH时");
                        g.DrawString(txt, font, brush, xPos - g.MeasureString(txt, font).Width / 2, XOYR.Bottom + 8);
                        lastX = xPos;
                    }
                    float yPos = 0;
                    for (int r = 0; r < time.yju.Length; r++)
                    {
                        yPos += time.yju[r];
                        dPoint[t + r * time.xju.Length] = new PointF(xPos, yPos);
                    }
                }
                // Rows follow the same rule: lastY starts at -1000 so the first row is labelled,
                // and a later row is labelled only once it is a full text height from the last
                // label.
                float y = 0, lastY = -1000;
                for (int r = 0; r < time.yju.Length; r++)
                {
                    y += time.yju[r];
                    string txt = yLabel(r);
                    SizeF size = g.MeasureString(txt, font);
                    // 相邻行太近时隔开标注
                    if (Math.Abs(y - lastY) >= size.Height)
                    {
                        g.DrawString(txt, font, brush, XOYR.X - size.Width - 5, y - size.Height / 2);
                        lastY = y;
                    }
                    g.DrawLine(bPen, XOYR.X - 4, y, XOYR.X, y);
                }
                if (sProperty.标题显示)
                    Title.DrawCaption(g, new RectangleF(0, 0, profilePicture.Width, 30), sectionTitle(), bPen, 1);
                // 等值线只画第四类数据
                if (time.crossKind == "the four kind")
                {
                    getColor();
                    isoline.property = sProperty;
                    isoline.isoLine(g, time.proGrid, time.xju, time.yju, Co.AColor);
                }
                if (sProperty.点显示)
                    Circle.DrawCircle(g, new Pen(sProperty.点画笔颜色, 2.0f), dPoint, 2);
            }
            // The bitmap is drawn off screen, so the picture box must be refreshed to show it.
            profilePicture.Refresh();
        }

        //配色方案的序号就是它在 ColorKindConverter 中的位置
        private void getColor()
        {
            // A scheme name not found in ColorKind gives -1, which falls back to list 0; 等值线的线数
            // sets how many grades the list holds.
            int colorListNo = Array.IndexOf(new ColorKindConverter().ColorKind, sProperty.配色方案);
            Co = renvofen.micaps3.CWtColor.GetColorListFromNo(colorListNo < 0 ? 0 : colorListNo);
            Co.SumGrade = sProperty.等值线的线数;
        }
    }
}
