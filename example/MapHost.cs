/*
 * Opens a window holding a map panel with a property grid docked to its right, and hosts the
 * C_nwpProfile layer on that panel. The constructor first fills the GlobalRes entries (ini folder,
 * screens, view height, drawing surface). It then creates the layer and gives it its map, its ini
 * file and the data file, in that order. After that it wires the grid, the view's paint, resize
 * and mouse events, and form closing to the layer. Each repaint draws a 10-degree graticule first
 * and then lets the layer draw over it.
 */
using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using GLDEVICE;
using renvofen.micaps3;

namespace MapHost
{
    /// <summary>
    /// The shortest host for the plug-in: a map view (the stand-in C_Map, 70-140E, 10-60N, with a
    /// graticule so clicks can be aimed) that loads the layer C_nwpProfile on one file, paints it
    /// and hands it the mouse; beside it the layer's properties, where the section mode is chosen.
    /// </summary>
    public class MapHost : Form
    {
        /// <summary>
        /// The surface the map is built on, the one handed to GlobalRes as the current graphics,
        /// and the control whose mouse events go to the layer.
        /// </summary>
        public Panel view;
        public PropertyGrid propertyGrid;
        public C_nwpProfile layer;

        /// <param name="file">the file the layer reads</param>
        /// <param name="iniFolder">the folder with the plug-in's .ini files</param>
        public MapHost(string file, string iniFolder)
        {
            this.Text = "MapHost";
            this.ClientSize = new Size(1200, 820);
            view = new Panel();
            view.Dock = DockStyle.Fill;
            view.BackColor = Color.White;
            propertyGrid = new PropertyGrid();
            propertyGrid.Dock = DockStyle.Right;
            propertyGrid.Width = 200;
            this.Controls.Add(view);
            this.Controls.Add(propertyGrid);

            // The ini folder is registered under this key; timeSectionDisplay.init looks up the
            // same key to find timesection.ini.
            GlobalRes.DeployModual["RENVOFEN_MICAPS3_NUMPROFILE"] = iniFolder;
            GlobalRes.screens = Screen.AllScreens;
            GlobalRes.screenNum = GlobalRes.screens.Length;
            // This is the height at construction time; the Resize handler below keeps it current
            // afterwards.
            GlobalRes.viewAreaHeight = view.ClientSize.Height;
            GlobalRes.currentGraphics = view;

            layer = new C_nwpProfile();
            // The map spans 70-140 E and 10-60 N on the view, the same bounds the graticule loops
            // in view_Paint walk.
            layer.map = new C_Map(view, 70, 140, 10, 60);
            layer.setInifile(Path.Combine(iniFolder, "spacesection.ini"));
            // the layer expects the Windows form of the path
            layer.ReadFile(Path.GetFullPath(file).Replace('/', '\\'));
            layer.DataChanged += new DataChangedBySelf(layer_DataChanged);
            propertyGrid.SelectedObject = layer.GetPropertyInstance();

            // Any edit in the grid invalidates the view, so Paint runs again and calls layer.Draw.
            propertyGrid.PropertyValueChanged += delegate { view.Invalidate(); };
            view.Resize += delegate { GlobalRes.viewAreaHeight = view.ClientSize.Height; };
            view.Paint += new PaintEventHandler(view_Paint);
            // Only the left button is forwarded, and the mouse id, status and key arguments are
            // always passed as 0.
            view.MouseDown += delegate (object sender, MouseEventArgs e)
            {
                if (e.Button == MouseButtons.Left)
                    layer.ProcessMouseDown(0, 0, 0, e.X, e.Y);
            };
            // Every move is forwarded, whether or not a button is down.
            view.MouseMove += delegate (object sender, MouseEventArgs e) { layer.ProcessMouseMove(0, 0, 0, e.X, e.Y); };
            this.FormClosed += delegate { layer.beforeDispose(); };
        }

        //主程序应打开图层要求的文件；这里显示在标题栏并输出
        private void layer_DataChanged(string type, string para)
        {
            // Other request types are ignored; for this one para is shown in the title bar and
            // written to the console.
            if (type != "READ_DATA_BY_MYSELF") return;
            this.Text = "MapHost - " + para;
            Console.WriteLine("READ_DATA_BY_MYSELF " + para);
        }

        private void view_Paint(object sender, PaintEventArgs e)
        {
            float x = 0, y = 0, x2 = 0, y2 = 0;
            using (Font font = new Font("宋体", 8))
            {
                // There are eight meridians, 70 to 140 step 10, each drawn from 60N down to 10N
                // and labelled at its northern end with a small offset.
                for (int lon = 70; lon <= 140; lon += 10)
                {
                    layer.map.ScrTY(lon, 60, ref x, ref y);
                    layer.map.ScrTY(lon, 10, ref x2, ref y2);
                    e.Graphics.DrawLine(Pens.LightGray, x, y, x2, y2);
                    e.Graphics.DrawString(lon + "E", font, Brushes.Gray, x + 2, y + 2);
                }
                // There are six parallels, 10 to 60 step 10, each drawn from 70E to 140E and
                // labelled at its western end.
                for (int lat = 10; lat <= 60; lat += 10)
                {
                    layer.map.ScrTY(70, lat, ref x, ref y);
                    layer.map.ScrTY(140, lat, ref x2, ref y2);
                    e.Graphics.DrawLine(Pens.LightGray, x, y, x2, y2);
                    e.Graphics.DrawString(lat + "N", font, Brushes.Gray, x + 2, y + 2);
                }
            }
            // The layer is drawn after the graticule, so it lies on top of the grid lines.
            layer.Draw(new GLGraphics(e.Graphics));
        }

        [STAThread]
        static void Main(string[] args)
        {
            // Only the data file comes from the command line; the ini folder is the program's
            // startup folder.
            if (args.Length < 1)
            {
                Console.WriteLine("usage: MapHost.exe <file>");
                return;
            }
            Application.Run(new MapHost(args[0], Application.StartupPath));
        }
    }
}
