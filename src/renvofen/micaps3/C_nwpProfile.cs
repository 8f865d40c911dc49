/*
 * Acts as a map layer that opens and coordinates three profile panels for model grid files: pdis
 * (profileDisplay), tdis (timeprofile) and todis (timeOrientialprofile). ReadFile records the file
 * path, its valid time, and whether the first line marks a diamond 18 file. setInifile creates the
 * property object, and Draw reads that object's three flags to decide which panel to create or
 * rebuild, place and refresh. Mouse clicks on the map add points to profileRoad: two clicks set
 * the start and end of a cross section for pdis or todis, while with the time-profile flag a
 * single click moves the selected point of tdis. Panels report closing through
 * HandleMessageFromPanel, which clears the matching flag or asks the host, through the DataChanged
 * event, to load a file.
 */
namespace renvofen.micaps3
{
    using GLDEVICE;
    using nwpProfiler;
    using System;
    using System.Collections;
    using System.ComponentModel;
    using System.Drawing;
    using System.IO;
    using System.Runtime.CompilerServices;
    using System.Text;
    using System.Windows.Forms;

    public class C_nwpProfile : C_ChartBase, IDataChangedBySelf
    {
        /// <summary>
        /// Cross-section panel, created by Draw when 显示剖面窗口 is set and rebuilt there if it has been
        /// disposed.
        /// </summary>
        public nwpProfiler.profileDisplay pdis;
        /// <summary>
        /// Time-profile panel, shown when 显示时间剖面 is set; ProcessMouseDown moves its selected point.
        /// </summary>
        public nwpProfiler.timeprofile tdis;
        /// <summary>
        /// Backing delegate for DataChanged; it is null while no handler is attached, which Draw
        /// and HandleMessageFromPanel check before invoking it.
        /// </summary>
        private DataChangedBySelf dataChanged;
        /// <summary>
        /// Panel handled first in Draw, when 时间水平剖面 is set; it takes its section ends from the same
        /// two-click route as pdis.
        /// </summary>
        private nwpProfiler.timeOrientialprofile todis;
        /// <summary>
        /// Created only in setInifile; Draw, HandleMessageFromPanel and ProcessMouseDown
        /// dereference it, so setInifile has to run before them.
        /// </summary>
        private C_nwpProfile_Property property;
        public int iyear;
        public int imonth;
        public int iday;
        public int ihour;
        public int total_stations;
        /// <summary>
        /// Returned by Description; ReadFile replaces it with fields[3] of a diamond 18 header.
        /// </summary>
        public string file_description;
        /// <summary>
        /// Folder part of cb_filename, set when a new pdis is built from a grid file rather than a
        /// diamond 18 file.
        /// </summary>
        private string tmppath;
        private string tmpfile;
        /// <summary>
        /// Path saved by ReadFile for a diamond 18 file; a new pdis reads it through
        /// space.readM18Data.
        /// </summary>
        private string micaps18file;
        /// <summary>
        /// Valid time parsed from the file name in ReadFile; it stays at DateTime.MinValue when the
        /// name does not parse, and Draw then leaves the panels' end pickers unchanged.
        /// </summary>
        private System.DateTime fileDate = System.DateTime.MinValue;
        /// <summary>
        /// Decides in Draw where a new pdis gets its data: from micaps18file when true, otherwise
        /// from the folder of cb_filename.
        /// </summary>
        private bool readingMicaps18 = false;
        public int tlnpStationSum = 0;
        public string[] tlnpStation = new string[5000];
        public float[] tlnpLon = new float[5000];
        public float[] tlnpLat = new float[5000];
        /// <summary>
        /// Count of points stored in profileRoad; ProcessMouseDown sets it back to 0 once a second
        /// point completes a section.
        /// </summary>
        private int currentPntNum4Profile = 0;
        /// <summary>
        /// Route points in the map coordinates returned by base.map.RevScrTY, with room for 20.
        /// </summary>
        private PointF[] profileRoad = new PointF[20];
        /// <summary>
        /// Static, so a value set through Z_Order is shared by every instance; AddLayer passes the
        /// literal 150 instead of reading it.
        /// </summary>
        protected static int z_order = 150;

        /// <summary>
        /// Add and remove run under MethodImplOptions.Synchronized, which locks this instance, so
        /// concurrent subscriptions cannot overwrite each other's combined delegate.
        /// </summary>
        public event DataChangedBySelf DataChanged
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add
            {
                this.dataChanged = (DataChangedBySelf) Delegate.Combine(this.dataChanged, value);
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove
            {
                this.dataChanged = (DataChangedBySelf) Delegate.Remove(this.dataChanged, value);
            }
        }

        public C_nwpProfile()
        {
            // Zero ticks is the same instant as DateTime.MinValue.
            base.DeadDateTime = new System.DateTime(0L);
            base.RegisteredName = "RENVOFEN_MICAPS3_NUMPROFILE";
            this.file_description = "格点剖面";
            // Marks this module as the current toolbar owner; beforeDispose hands ownership back
            // only while this name is still registered.
            GlobalRes.currentToolBarRegisterModualName = "RENVOFEN_MICAPS3_NUMPROFILE";
        }

        /// <summary>
        /// Adds this layer to the caller's list with a fixed z-order of 150.
        /// </summary>
        public override void AddLayer(ArrayList list)
        {
            LayerZOrder order = new LayerZOrder {
                obj = this,
                zOrder = 150
            };
            list.Add(order);
        }

        ~C_nwpProfile()
        {
        }

        public override void beforeDispose()
        {
            // Leaves the registration untouched when another module name has replaced this one.
            if (GlobalRes.currentToolBarRegisterModualName == "RENVOFEN_MICAPS3_NUMPROFILE")
            {
                GlobalRes.currentToolBarRegisterModualName = "RENVOFEN_MICAPS3_MAIN";
            }
            // Each panel that exists is hidden and then disposed; a panel that was never created
            // is null and is skipped.
            if (this.pdis != null)
            {
                this.pdis.Visible = false;
                this.pdis.Dispose();
            }
            if (this.tdis != null)
            {
                this.tdis.Visible = false;
                this.tdis.Dispose();
            }
            if (this.todis != null)
            {
                this.todis.Visible = false;
                this.todis.Dispose();
            }
        }

        public void HandleMessageFromPanel(bool disposedPnael, int fromPanel, string type, object para)
        {
            // Only close notices are handled; a call with disposedPnael false does nothing.
            if (disposedPnael)
            {
                // Code 1 clears 显示剖面窗口 so the next Draw does not recreate pdis; codes 2 and 3 do
                // the same for 显示时间剖面 and 时间水平剖面, and code 0 only logs.
                if (fromPanel == 1)
                {
                    this.property.显示剖面窗口 = false;
                    if (GlobalRes.micapsLog != null)
                    {
                        GlobalRes.micapsLog.WriteLine("设置属性--剖面窗口_显示剖面窗口 = false" + System.DateTime.Now.ToLongTimeString());
                    }
                }
                else if (fromPanel == 0)
                {
                    if (GlobalRes.micapsLog != null)
                    {
                        GlobalRes.micapsLog.WriteLine("设置属性--TlnP窗口" + System.DateTime.Now.ToLongTimeString());
                    }
                }
                else if (fromPanel == 2)
                {
                    this.property.显示时间剖面 = false;
                }
                else if (fromPanel == 3)
                {
                    this.property.时间水平剖面 = false;
                }
                else if (fromPanel == -1)
                {
                    // Code -1 passes pdis.needDisplayFile to the host with the command
                    // "READ_DATA_BY_MYSELF"; pdis must be non-null here.
                    string needDisplayFile = this.pdis.needDisplayFile;
                    if (this.dataChanged == null)
                    {
                        // With no DataChanged handler the request cannot be delivered, so the user
                        // is told unless GlobalRes.noMessageBox is set.
                        if (!GlobalRes.noMessageBox)
                        {
                            MessageBox.Show("空接口函数调用");
                        }
                    }
                    else
                    {
                        this.dataChanged.Invoke("READ_DATA_BY_MYSELF", needDisplayFile);
                    }
                }
            }
        }

        /// <summary>
        /// Returns null until setInifile has run.
        /// </summary>
        public override object GetPropertyInstance()
        {
            return this.property;
        }

        public override string Description()
        {
            return this.file_description;
        }

        /// <summary>
        /// Besides drawing the route with pDC, creates, rebuilds, places and refreshes the panel
        /// selected by the property flags, so a single call can open a window.
        /// </summary>
        public override void Draw(GLGraphics pDC)
        {
            // x and y receive the converted coordinates of each route point in the drawing loop
            // below.
            float x = 0f;
            float y = 0f;
            // Flags are checked in a fixed order: 时间水平剖面 first, then 显示剖面窗口, and 显示时间剖面 only when
            // 显示剖面窗口 is false. The todis branch clears both other flags, so the later checks in
            // the same call are skipped.
            if (this.property.时间水平剖面)
            {
                // Builds todis on first use; the next block repeats the same setup when an earlier
                // todis has been disposed.
                if (this.todis == null)
                {
                    this.todis = new timeOrientialprofile();
                    // Subscribes before the panel is shown, so closing it reaches
                    // HandleMessageFromPanel.
                    this.todis.disposePanel += new UIPanel(this.HandleMessageFromPanel);
                    // The end picker takes fileDate only when the file name parsed; otherwise
                    // fileDate equals DateTime.MinValue and the picker keeps its own value.
                    if (this.fileDate > System.DateTime.MinValue)
                    {
                        this.todis.dateTimePicker2.Value = this.fileDate;
                    }
                    // The start picker is set three days before the end picker, e.g. an end of
                    // 12:00 on day 10 gives 12:00 on day 7.
                    this.todis.dateTimePicker1.Value = this.todis.dateTimePicker2.Value.AddDays(-3.0);
                    // With popFormDisplayAlone the panel becomes a topmost window, maximized on
                    // the second screen when popFormDisplayScn2 is set and more than one screen
                    // exists, or otherwise placed at the bottom right of the first screen. Without
                    // it, the panel is embedded as a child of the map view. When
                    // popFormDisplayScn2 is set with only one screen, Show is skipped and the
                    // Visible assignment below displays the panel.
                    if (GlobalRes.popFormDisplayAlone)
                    {
                        this.todis.TopLevel = true;
                        this.todis.TopMost = true;
                        if (GlobalRes.popFormDisplayScn2)
                        {
                            if (GlobalRes.screenNum > 1)
                            {
                                Screen screen = GlobalRes.screens[1];
                                this.todis.Location = new Point(screen.WorkingArea.Left, screen.WorkingArea.Top);
                                this.todis.WindowState = FormWindowState.Maximized;
                                this.todis.Show();
                            }
                        }
                        else
                        {
                            // Bottom-right corner: a 1920x1040 working area and a 600x400 panel
                            // give (1320, 640).
                            this.todis.Location = new Point(GlobalRes.screens[0].WorkingArea.Width - this.todis.Width, GlobalRes.screens[0].WorkingArea.Height - this.todis.Height);
                            this.todis.TopLevel = true;
                            this.todis.Show();
                        }
                    }
                    else
                    {
                        this.todis.TopLevel = false;
                        this.todis.Parent = base.map.ViewWidget;
                        this.todis.BringToFront();
                    }
                    // Runs in every placement mode, after the position set above: x is 0, and y is
                    // the panel height plus 24 above viewAreaHeight, e.g. 800 - 300 - 24 = 476.
                    this.todis.Location = new Point(0, GlobalRes.viewAreaHeight - this.todis.Height - 24);
                    this.todis.Visible = true;
                    this.todis.BringToFront();
                }
                // A disposed form cannot be shown again, so a new panel is built with the same
                // setup as above.
                if (this.todis.IsDisposed)
                {
                    this.todis = new timeOrientialprofile();
                    this.todis.disposePanel += new UIPanel(this.HandleMessageFromPanel);
                    if (this.fileDate > System.DateTime.MinValue)
                    {
                        this.todis.dateTimePicker2.Value = this.fileDate;
                    }
                    this.todis.dateTimePicker1.Value = this.todis.dateTimePicker2.Value.AddDays(-3.0);
                    if (GlobalRes.popFormDisplayAlone)
                    {
                        this.todis.TopLevel = true;
                        this.todis.TopMost = true;
                        if (GlobalRes.popFormDisplayScn2)
                        {
                            if (GlobalRes.screenNum > 1)
                            {
                                Screen screen = GlobalRes.screens[1];
                                this.todis.Location = new Point(screen.WorkingArea.Left, screen.WorkingArea.Top);
                                this.todis.WindowState = FormWindowState.Maximized;
                                this.todis.Show();
                            }
                        }
                        else
                        {
                            this.todis.Location = new Point(GlobalRes.screens[0].WorkingArea.Width - this.todis.Width, GlobalRes.screens[0].WorkingArea.Height - this.todis.Height);
                            this.todis.TopLevel = true;
                            this.todis.Show();
                        }
                    }
                    else
                    {
                        this.todis.TopLevel = false;
                        this.todis.Parent = base.map.ViewWidget;
                        this.todis.BringToFront();
                    }
                    this.todis.Location = new Point(0, GlobalRes.viewAreaHeight - this.todis.Height - 24);
                    this.todis.Visible = true;
                    this.todis.BringToFront();
                }
                this.todis.Visible = true;
                this.todis.BringToFront();
                // Rebuilds and draws the section from the panel's current settings, then refreshes
                // the property grid so it shows the current values.
                this.todis.prepareData();
                this.todis.drawProfile();
                this.todis.propertyGrid1.Refresh();
                string tmppath = base.cb_filename.Substring(0, base.cb_filename.LastIndexOf('\\'));
                // Clearing these two flags makes the 显示剖面窗口 and 显示时间剖面 branches skip in this call.
                this.property.显示剖面窗口 = false;
                this.property.显示时间剖面 = false;
            }
            if (this.property.显示剖面窗口)
            {
                if (this.pdis == null)
                {
                    this.pdis = new profileDisplay();
                    this.pdis.disposePanel += new UIPanel(this.HandleMessageFromPanel);
                    // For a diamond 18 file the panel reads the data itself, the host is told
                    // which file to load, the list boxes and property grid are disabled, and
                    // CrossKind is copied from space.crossKind after the read.
                    if (this.readingMicaps18)
                    {
                        this.pdis.readingMicaps18 = true;
                        string filename = this.pdis.space.readM18Data(this.micaps18file);
                        if (this.dataChanged != null)
                        {
                            this.dataChanged.Invoke("READ_DATA_BY_MYSELF", filename);
                        }
                        this.pdis.listBox1.Enabled = false;
                        this.pdis.listBox2.Enabled = false;
                        this.pdis.propertyGrid1.Enabled = false;
                        this.pdis.CrossKind = this.pdis.space.crossKind;
                    }
                    else
                    {
                        // Splits cb_filename at its last backslash, e.g. a\b\f.024 gives folder
                        // a\b and file f.024; with no backslash LastIndexOf returns -1 and
                        // Substring throws.
                        this.tmppath = base.cb_filename.Substring(0, base.cb_filename.LastIndexOf('\\'));
                        this.tmpfile = base.cb_filename.Substring(base.cb_filename.LastIndexOf('\\') + 1, (base.cb_filename.Length - base.cb_filename.LastIndexOf('\\')) - 1);
                        // space receives the folder as basicPath and the file name in filename[0]
                        // before getLayers is called on the folder.
                        this.pdis.space.basicPath = this.tmppath;
                        this.pdis.space.filename[0] = this.tmpfile;
                        this.pdis.space.getLayers(this.tmppath);
                    }
                    // The Y range runs from the last entry of ilevel (YMin) to the first (YMax),
                    // and recalYju runs only after the range is set; when ilevel is null, the
                    // range is left unchanged.
                    if (this.pdis.space.ilevel != null)
                    {
                        this.pdis.YMin = this.pdis.space.ilevel[this.pdis.space.ilevel.Length - 1];
                        this.pdis.YMax = this.pdis.space.ilevel[0];
                        this.pdis.space.recalYju();
                    }
                    // Placement follows the same rules as for todis.
                    if (GlobalRes.popFormDisplayAlone)
                    {
                        this.pdis.TopLevel = true;
                        this.pdis.TopMost = true;
                        if (GlobalRes.popFormDisplayScn2)
                        {
                            if (GlobalRes.screenNum > 1)
                            {
                                Screen screen = GlobalRes.screens[1];
                                this.pdis.Location = new Point(screen.WorkingArea.Left, screen.WorkingArea.Top);
                                this.pdis.WindowState = FormWindowState.Maximized;
                                this.pdis.Show();
                            }
                        }
                        else
                        {
                            this.pdis.Location = new Point(GlobalRes.screens[0].WorkingArea.Width - this.pdis.Width, GlobalRes.screens[0].WorkingArea.Height - this.pdis.Height);
                            this.pdis.TopLevel = true;
                            this.pdis.Show();
                        }
                    }
                    else
                    {
                        this.pdis.TopLevel = false;
                        this.pdis.Parent = base.map.ViewWidget;
                        this.pdis.BringToFront();
                    }
                    this.pdis.Location = new Point(0, GlobalRes.viewAreaHeight - this.pdis.Height - 24);
                    this.pdis.Visible = true;
                    this.pdis.BringToFront();
                }
                // Rebuilds a disposed pdis with the same steps as the first creation.
                if (this.pdis.IsDisposed)
                {
                    this.pdis = new profileDisplay();
                    this.pdis.disposePanel += new UIPanel(this.HandleMessageFromPanel);
                    if (this.readingMicaps18)
                    {
                        this.pdis.readingMicaps18 = true;
                        string file = this.pdis.space.readM18Data(this.micaps18file);
                        if (this.dataChanged != null)
                        {
                            this.dataChanged.Invoke("READ_DATA_BY_MYSELF", file);
                        }
                        this.pdis.listBox1.Enabled = false;
                        this.pdis.listBox2.Enabled = false;
                        this.pdis.propertyGrid1.Enabled = false;
                        this.pdis.CrossKind = this.pdis.space.crossKind;
                    }
                    else
                    {
                        this.tmppath = base.cb_filename.Substring(0, base.cb_filename.LastIndexOf('\\'));
                        this.tmpfile = base.cb_filename.Substring(base.cb_filename.LastIndexOf('\\') + 1, (base.cb_filename.Length - base.cb_filename.LastIndexOf('\\')) - 1);
                        this.pdis.space.basicPath = this.tmppath;
                        this.pdis.space.filename[0] = this.tmpfile;
                        this.pdis.space.getLayers(this.tmppath);
                    }
                    if (this.pdis.space.ilevel != null)
                    {
                        this.pdis.YMin = this.pdis.space.ilevel[this.pdis.space.ilevel.Length - 1];
                        this.pdis.YMax = this.pdis.space.ilevel[0];
                        this.pdis.space.recalYju();
                    }
                    if (GlobalRes.popFormDisplayAlone)
                    {
                        this.pdis.TopLevel = true;
                        this.pdis.TopMost = true;
                        if (GlobalRes.popFormDisplayScn2)
                        {
                            if (GlobalRes.screenNum > 1)
                            {
                                Screen screen = GlobalRes.screens[1];
                                this.pdis.Location = new Point(screen.WorkingArea.Left, screen.WorkingArea.Top);
                                this.pdis.WindowState = FormWindowState.Maximized;
                                this.pdis.Show();
                            }
                        }
                        else
                        {
                            this.pdis.Location = new Point(GlobalRes.screens[0].WorkingArea.Width - this.pdis.Width, GlobalRes.screens[0].WorkingArea.Height - this.pdis.Height);
                            this.pdis.TopLevel = true;
                            this.pdis.Show();
                        }
                        // Unlike the first creation, TopMost is set once more after Show.
                        this.pdis.TopMost = true;
                    }
                    else
                    {
                        this.pdis.TopLevel = false;
                        this.pdis.Parent = base.map.ViewWidget;
                        this.pdis.BringToFront();
                    }
                    this.pdis.Location = new Point(0, GlobalRes.viewAreaHeight - this.pdis.Height - 24);
                    this.pdis.Visible = true;
                    this.pdis.BringToFront();
                }
                this.pdis.Visible = true;
                this.pdis.BringToFront();
                // Hides a live tdis while the cross section is shown; a disposed tdis is left
                // alone.
                if (this.tdis != null)
                {
                    if (!this.tdis.IsDisposed)
                    {
                        this.tdis.Visible = false;
                    }
                }
                // Clearing 显示时间剖面 keeps the else-if branch from reopening tdis on later draws.
                this.property.显示时间剖面 = false;
                float prevX = 0f;
                float prevY = 0f;
                // Converts each stored route point with base.map.MemTY and joins consecutive
                // points with blue segments 2 pixels wide; with 0 or 1 stored points no segment is
                // drawn.
                for (int index = 0; index < this.currentPntNum4Profile; index++)
                {
                    base.map.MemTY(this.profileRoad[index].X, this.profileRoad[index].Y, ref x, ref y);
                    if (index > 0)
                    {
                        pDC.DrawLine(Color.Blue, new PointF(prevX, prevY), new PointF(x, y), 2f, basic.OPENGL.Entities.LineType.Solid);
                    }
                    prevX = x;
                    prevY = y;
                }
            }
            else if (this.property.显示时间剖面)
            {
                // Builds tdis on first use with the same placement rules as todis; init runs
                // before the pickers are set.
                if (this.tdis == null)
                {
                    this.tdis = new timeprofile();
                    this.tdis.disposePanel += new UIPanel(this.HandleMessageFromPanel);
                    this.tdis.init();
                    if (this.fileDate > System.DateTime.MinValue)
                    {
                        this.tdis.dateTimePicker2.Value = this.fileDate;
                    }
                    this.tdis.dateTimePicker1.Value = this.tdis.dateTimePicker2.Value.AddDays(-3.0);
                    if (GlobalRes.popFormDisplayAlone)
                    {
                        this.tdis.TopLevel = true;
                        this.tdis.TopMost = true;
                        if (GlobalRes.popFormDisplayScn2)
                        {
                            if (GlobalRes.screenNum > 1)
                            {
                                Screen screen = GlobalRes.screens[1];
                                this.tdis.Location = new Point(screen.WorkingArea.Left, screen.WorkingArea.Top);
                                this.tdis.WindowState = FormWindowState.Maximized;
                                this.tdis.Show();
                            }
                        }
                        else
                        {
                            this.tdis.Location = new Point(GlobalRes.screens[0].WorkingArea.Width - this.tdis.Width, GlobalRes.screens[0].WorkingArea.Height - this.tdis.Height);
                            this.tdis.TopLevel = true;
                            this.tdis.Show();
                        }
                    }
                    else
                    {
                        this.tdis.TopLevel = false;
                        this.tdis.Parent = base.map.ViewWidget;
                        this.tdis.BringToFront();
                    }
                    // A new panel starts with its selected point at 120 and 40 until a click in
                    // ProcessMouseDown moves it.
                    this.tdis.sProperty.选点经度 = 120f;
                    this.tdis.sProperty.选点纬度 = 40f;
                    this.tdis.Location = new Point(0, GlobalRes.viewAreaHeight - this.tdis.Height - 24);
                    this.tdis.Visible = true;
                    this.tdis.BringToFront();
                }
                // Rebuilds a disposed tdis with the same steps, again resetting the selected point
                // to 120 and 40.
                if (this.tdis.IsDisposed)
                {
                    this.tdis = new timeprofile();
                    this.tdis.disposePanel += new UIPanel(this.HandleMessageFromPanel);
                    this.tdis.init();
                    if (this.fileDate > System.DateTime.MinValue)
                    {
                        this.tdis.dateTimePicker2.Value = this.fileDate;
                    }
                    this.tdis.dateTimePicker1.Value = this.tdis.dateTimePicker2.Value.AddDays(-3.0);
                    if (GlobalRes.popFormDisplayAlone)
                    {
                        this.tdis.TopLevel = true;
                        this.tdis.TopMost = true;
                        if (GlobalRes.popFormDisplayScn2)
                        {
                            if (GlobalRes.screenNum > 1)
                            {
                                Screen screen = GlobalRes.screens[1];
                                this.tdis.Location = new Point(screen.WorkingArea.Left, screen.WorkingArea.Top);
                                this.tdis.WindowState = FormWindowState.Maximized;
                                this.tdis.Show();
                            }
                        }
                        else
                        {
                            this.tdis.Location = new Point(GlobalRes.screens[0].WorkingArea.Width - this.tdis.Width, GlobalRes.screens[0].WorkingArea.Height - this.tdis.Height);
                            this.tdis.TopLevel = true;
                            this.tdis.Show();
                        }
                    }
                    else
                    {
                        this.tdis.TopLevel = false;
                        this.tdis.Parent = base.map.ViewWidget;
                        this.tdis.BringToFront();
                    }
                    this.tdis.sProperty.选点经度 = 120f;
                    this.tdis.sProperty.选点纬度 = 40f;
                    this.tdis.Location = new Point(0, GlobalRes.viewAreaHeight - this.tdis.Height - 24);
                    this.tdis.Visible = true;
                    this.tdis.BringToFront();
                }
                this.tdis.Visible = true;
                this.tdis.BringToFront();
                // Hides a live pdis while the time profile is shown.
                if (this.pdis != null)
                {
                    if (!this.pdis.IsDisposed)
                    {
                        this.pdis.Visible = false;
                    }
                }
                // Rebuilds and draws the time profile each time Draw runs with this flag set.
                this.tdis.prepareData();
                this.tdis.drawProfile();
                this.tdis.propertyGrid1.Refresh();
                string str2 = base.cb_filename.Substring(0, base.cb_filename.LastIndexOf('\\'));
                this.property.显示剖面窗口 = false;
            }
        }

        /// <summary>
        /// Redraws pdis through prepareData and drawProfile; pdis must be non-null, and cb_filename
        /// must contain a backslash or the Substring call throws.
        /// </summary>
        public void drawProfile()
        {
            double[,] markPath = new double[this.currentPntNum4Profile, 2];
            string tmppath = base.cb_filename.Substring(0, base.cb_filename.LastIndexOf('\\'));
            for (int i = 0; i < this.currentPntNum4Profile; i++)
            {
                markPath[i, 0] = this.profileRoad[i].X;
                markPath[i, 1] = this.profileRoad[i].Y;
            }
            this.pdis.prepareData();
            this.pdis.drawProfile();
        }

        /// <summary>
        /// Returns the next line that has at least one character and skips empty ones; a line of
        /// spaces counts as non-empty. At end of stream it returns null, e.g. lines "", "", "a"
        /// yield "a".
        /// </summary>
        public string getNextLine(StreamReader fileReader)
        {
            string strLine = fileReader.ReadLine();
            if (strLine == null)
            {
                return null;
            }
            while ((strLine != null) && (strLine.Length < 1))
            {
                strLine = fileReader.ReadLine();
            }
            return strLine;
        }

        public override string ReadDB(object obj)
        {
            return "not implemented";
        }

        /// <summary>
        /// Returns the file in the same folder whose valid time is closest to specialTime, and sets
        /// realInterval to the gap in minutes. The files are sorted by name first. A name that fails
        /// to parse is skipped; when none parses, "--" is returned. If the folder holds no files,
        /// files[0] throws.
        /// </summary>
        public override string getFilenameByTimeInterval(string fullPathFile, int prevOrNext, System.DateTime specialTime, out double realInterval)
        {
            string folder = fullPathFile.Substring(0, fullPathFile.LastIndexOf('\\'));
            string[] files = Directory.GetFiles(folder, "*.*");
            // After sorting, ties go to the earliest name, because the strict > test below keeps
            // the first file found with the smallest gap.
            Array.Sort(files);
            // Matches the value getDateTimeFromFilename returns for a name it cannot parse.
            System.DateTime unparsed = new System.DateTime(1, 1, 1, 0, 0, 0);
            string notFound = "--";
            int index = 0;
            // TimeSpan.MaxValue.TotalMinutes marks that nothing has been found yet; any parsed
            // file gives a smaller gap.
            double nearestMinutes = System.TimeSpan.MaxValue.TotalMinutes;
            for (int i = 0; i < files.Length; i++)
            {
                System.DateTime fileDateTime = this.getDateTimeFromFilename(Path.GetFileName(files[i]), out _, out _);
                if (fileDateTime == unparsed)
                {
                    continue;
                }
                // Absolute gap in minutes, e.g. a file valid at 18:00 against 12:00 gives 360, and
                // so does one valid at 06:00.
                double minutes = (fileDateTime - specialTime).TotalMinutes;
                if (minutes < 0.0)
                {
                    minutes = -minutes;
                }
                if (nearestMinutes > minutes)
                {
                    nearestMinutes = minutes;
                    index = i;
                }
            }
            // When no name parsed, realInterval comes back as TimeSpan.MaxValue.TotalMinutes.
            realInterval = nearestMinutes;
            return nearestMinutes < System.TimeSpan.MaxValue.TotalMinutes ? files[index] : notFound;
        }

        public override System.DateTime getDateTimeFromFilename(string filename, out System.DateTime basetime, out int fcstminutes)
        {
            System.DateTime fileDateTime = new System.DateTime(1, 1, 1, 0, 0, 0);
            // Keeps the part after the last backslash, so both full paths and bare names work;
            // with no backslash LastIndexOf is -1 and the whole string is kept.
            string name = filename.Substring(filename.LastIndexOf('\\') + 1, (filename.Length - filename.LastIndexOf('\\')) - 1);
            basetime = System.DateTime.MinValue;
            fcstminutes = -1;
            // Only 12-character names are parsed: two digits each for year, month, day and hour at
            // positions 0 to 7, then a three-digit lead time in hours at positions 9 to 11, with
            // position 8 not read. Any other length returns the year-1 value with basetime at
            // MinValue and fcstminutes at -1.
            if (name.Length == 12)
            {
                try
                {
                    // Two-digit years are placed in the range 2000 to 2099.
                    int year = Convert.ToInt32(name.Substring(0, 2)) + 2000;
                    int month = Convert.ToInt32(name.Substring(2, 2));
                    int day = Convert.ToInt32(name.Substring(4, 2));
                    int hour = Convert.ToInt32(name.Substring(6, 2));
                    int leadHours = Convert.ToInt32(name.Substring(9, 3));
                    // A lead of 024 gives 1440 minutes, and the returned time is basetime plus 24
                    // hours.
                    fcstminutes = leadHours * 60;
                    fileDateTime = new System.DateTime(year, month, day);
                    fileDateTime = fileDateTime.AddHours(hour);
                    basetime = fileDateTime;
                    fileDateTime = fileDateTime.AddHours(leadHours);
                }
                catch (Exception)
                {
                    // A non-numeric field or an impossible date such as month 13 ends here before
                    // the return value is replaced, so the caller gets the year-1 value with
                    // basetime at MinValue.
                    fcstminutes = -1;
                }
            }
            return fileDateTime;
        }

        public override System.DateTime NextDateTime()
        {
            throw new Exception("The method or operation is not implemented.");
        }

        public override void ProcessMouseDown(int mouseId, int statusId, int KEYStatus, int x, int y)
        {
            float lon = 0f;
            float lat = 0f;
            float screenX = 0f;
            float screenY = 0f;
            // Converts the pixel position to the map coordinates that profileRoad and the panels'
            // selected points hold.
            base.map.RevScrTY(x, y, ref lon, ref lat);
            // With the time-profile flag, a click moves the selected point of tdis and rebuilds
            // its section at once; no route point is stored.
            if (this.property.显示时间剖面)
            {
                if (this.tdis.Visible && !this.tdis.IsDisposed)
                {
                    string tmppath = base.cb_filename.Substring(0, base.cb_filename.LastIndexOf('\\'));
                    this.tdis.sProperty.选点经度 = lon;
                    this.tdis.sProperty.选点纬度 = lat;
                    this.tdis.time.tVerPointX = lon;
                    this.tdis.time.tVerPointY = lat;
                    this.tdis.time.prepareTimeVerSectionGrid2D();
                    this.tdis.drawProfile();
                    this.tdis.propertyGrid1.Refresh();
                }
            }
            else
            {
                // These three checks return when neither cross-section panel exists, or when only
                // one exists and it is disposed.
                if ((this.pdis == null) && (this.todis == null))
                {
                    return;
                }
                if ((this.todis == null) && this.pdis.IsDisposed)
                {
                    return;
                }
                if ((this.pdis == null) && this.todis.IsDisposed)
                {
                    return;
                }
                // Only mouseId 0 adds a point, and only while pdis or todis is visible.
                if ((!((this.pdis != null) && this.pdis.Visible) && !((this.todis != null) && this.todis.Visible)) || (mouseId != 0))
                {
                    return;
                }
                base.map.RevScrTY(x, y, ref lon, ref lat);
                this.profileRoad[this.currentPntNum4Profile].X = lon;
                this.profileRoad[this.currentPntNum4Profile].Y = lat;
                this.currentPntNum4Profile++;
                if (this.currentPntNum4Profile == 20)
                {
                    this.drawProfile();
                    this.currentPntNum4Profile = 0;
                }
                // From the second point on, the route is drawn straight onto the map view with
                // GDI+, using base.map.ScrTY for screen positions.
                if (this.currentPntNum4Profile > 1)
                {
                    using (Graphics graphics = base.map.ViewWidget.CreateGraphics())
                    using (System.Drawing.Pen routePen = new System.Drawing.Pen(Color.Blue, 2f))
                    {
                        float prevX = 0f;
                        float prevY = 0f;
                        for (int i = 0; i < this.currentPntNum4Profile; i++)
                        {
                            base.map.ScrTY(this.profileRoad[i].X, this.profileRoad[i].Y, ref screenX, ref screenY);
                            if (i > 0)
                            {
                                graphics.DrawLine(routePen, prevX, prevY, screenX, screenY);
                            }
                            prevX = screenX;
                            prevY = screenY;
                        }
                        graphics.Dispose();
                    }
                    // The second point completes the section: both ends go to pdis when 显示剖面窗口 is
                    // set, otherwise to todis when 时间水平剖面 is set. The count then returns to 0,
                    // e.g. clicks A and B store A (count 1), store B (count 2), build the A–B
                    // section and reset.
                    if (this.currentPntNum4Profile == 2)
                    {
                        PointF p = new PointF(this.profileRoad[0].X, this.profileRoad[0].Y);
                        PointF endP = new PointF(this.profileRoad[1].X, this.profileRoad[1].Y);
                        if (this.property.显示剖面窗口)
                        {
                            this.pdis.space.startP = p;
                            this.pdis.space.endP = endP;
                            this.pdis.space.getPorfilePnts();
                            this.pdis.space.prepareGrid2D();
                            this.pdis.drawProfile();
                        }
                        else if (this.property.时间水平剖面)
                        {
                            this.todis.time.startP = p;
                            this.todis.time.endP = endP;
                            this.todis.time.getPorfilePnts();
                            this.todis.time.recalYjuTO();
                            this.todis.time.prepareTimeOrientGrid2D();
                            this.todis.drawProfile();
                        }
                        // Refreshes the shared map graphics after the section is built.
                        GlobalRes.currentGraphics.Refresh();
                        this.currentPntNum4Profile = 0;
                    }
                }
            }
        }

        public override void ProcessMouseMove(int mouseId, int statusId, int KEYStatus, int x, int y)
        {
            float lon = 0f;
            float lat = 0f;
            // Nothing happens without a tdis, and the method returns at once when tdis has been
            // disposed.
            if (this.tdis != null)
            {
                if (this.tdis.IsDisposed)
                {
                    return;
                }
                if (this.tdis.Visible)
                {
                    base.map.RevScrTY(x, y, ref lon, ref lat);
                }
            }
        }

        public override string ReadFile(string filename)
        {
            StreamReader reader = null;
            // cb_filename is set first, so later splits in Draw and the mouse handlers use this
            // path even when the open below fails.
            base.cb_filename = filename;
            this.fileDate = this.getDateTimeFromFilename(filename, out _, out _);
            // File type 18 is recorded for every file, not only for the diamond 18 files detected
            // below.
            base.cb_fileType = 18;
            try
            {
                // A missing or unreadable file returns "File Not Exist" after cb_filename,
                // fileDate and cb_fileType have already been updated.
                Stream stream = File.OpenRead(filename);
                reader = new StreamReader(stream, Encoding.Default);
            }
            catch
            {
                return "File Not Exist";
            }
            // Only the first line is read, and the reader is closed before that line is parsed.
            string firstLine = reader.ReadLine();
            reader.Close();
            // fields[0] is read as a count, with tokens starting at index 1; a first field that is
            // not a number makes Convert.ToInt32 throw out of ReadFile.
            string[] fields = GlobalRes.ToStringArrayLYA(firstLine);
            int fieldCount = Convert.ToInt32(fields[0]);
            // A header of "diamond" (case ignored) followed by "18" switches Draw to the diamond
            // 18 path and takes fields[3] as the description; every other header also returns
            // "Success" and keeps the grid-folder path.
            if ((fieldCount > 2) && ((fields[1].ToLower() == "diamond") && (fields[2] == "18")))
            {
                this.readingMicaps18 = true;
                this.micaps18file = filename;
                this.file_description = fields[3];
                return "Success";
            }
            return "Success";
        }

        public override string ReadXmlFile(string filename)
        {
            throw new Exception("The method or operation is not implemented.");
        }

        public override System.DateTime PreviousDateTime()
        {
            throw new Exception("The method or operation is not implemented.");
        }

        /// <summary>
        /// Creates the property object from the ini file; GetPropertyInstance returns null until
        /// this runs.
        /// </summary>
        public override void setInifile(string filename)
        {
            this.iniFileName = filename;
            this.property = new C_nwpProfile_Property(this.iniFileName);
        }

        public override int Z_Order
        {
            get
            {
                return z_order;
            }
            set
            {
                z_order = value;
            }
        }
    }
}
