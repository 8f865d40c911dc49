using System;
using System.Collections;
using System.IO;
using System.Reflection;
using System.Text;
using System.Windows.Forms;
using renvofen.micaps3;

// The plug-in and its windows share GlobalRes and run on one X display.
[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

namespace nwpProfiler.Tests
{
    /// <summary>
    /// A temporary folder with the module's .ini files (module\) and grid data
    /// (data\element\level\yyMMddHH.fff), and the example's host opened over it.
    /// </summary>
    sealed class Workspace : IDisposable
    {
        public readonly string Root, Module, Data;
        public MapHost.MapHost Host;

        // The grids cover 100-120E, 20-40N every 2 degrees.
        public static float Field(float lon, float lat, int level, int hours)
        {
            return lon + 2 * lat + level / 100f + hours / 12f;
        }

        public Workspace()
        {
            Root = Path.Combine(Path.GetTempPath(), "nwpProfiler" + Guid.NewGuid().ToString("N"));
            Module = Path.Combine(Root, "module");
            Data = Path.Combine(Root, "data");
            Directory.CreateDirectory(Module);
            Directory.CreateDirectory(Data);
            foreach (string ini in new[] { "spacesection.ini", "timesection.ini" })
                File.WriteAllText(Path.Combine(Module, ini), File.ReadAllText(Path.Combine(Application.StartupPath, ini)).Replace("资料路径=", "资料路径=" + Data));
        }

        /// <summary>The Windows form of a path, as the host hands it to the layer.</summary>
        public static string Win(string path)
        {
            return path.Replace('/', '\\');
        }

        /// <summary>
        /// Writes data\element\level\yyMMddHH.fff as diamond 4, valid at baseTime + lead, with
        /// Field's values (hours counted from 2008-03-25 20:00 of the valid time); as diamond 11
        /// when vector, with u = Field and v = -Field.
        /// </summary>
        public string WriteGrid(string element, int level, DateTime baseTime, int lead, bool vector = false)
        {
            int hours = (int)(baseTime.AddHours(lead) - new DateTime(2008, 3, 25, 20, 0, 0)).TotalHours;
            StringBuilder text = new StringBuilder();
            text.AppendFormat(vector ? "diamond 11 {0}_{1}\n{2:yyyy M d H} {3} {1} 2 2 100 120 20 40 11 11\n"
                : "diamond 4 {0}_{1}\n{2:yyyy M d H} {3} {1} 2 2 100 120 20 40 11 11 4 0 200 1 0\n", element, level, baseTime, lead);
            for (int k = 0; k < (vector ? 22 : 11); k++)
            {
                for (int i = 0; i < 11; i++)
                    text.Append(((k < 11 ? 1 : -1) * Field(100 + 2 * i, 20 + 2 * (k % 11), level, hours)).ToString("0.###")).Append(' ');
                text.Append('\n');
            }
            string folder = Path.Combine(Data, element, level.ToString());
            Directory.CreateDirectory(folder);
            string file = Path.Combine(folder, baseTime.ToString("yyMMddHH") + "." + lead.ToString("000"));
            File.WriteAllText(file, text.ToString());
            return file;
        }

        public MapHost.MapHost Open(string file)
        {
            Host = new MapHost.MapHost(file, Module);
            Host.Show();
            Pump();
            return Host;
        }

        public C_nwpProfile_Property Flags
        {
            get { return (C_nwpProfile_Property)Host.layer.GetPropertyInstance(); }
        }

        /// <summary>Has the map view painted, so that the layer's Draw runs.</summary>
        public void Repaint()
        {
            Host.view.Refresh();
            Pump();
        }

        /// <summary>A left click on the map view at the pixel of lon, lat.</summary>
        public void Click(float lon, float lat)
        {
            float x = 0, y = 0;
            Host.layer.map.ScrTY(lon, lat, ref x, ref y);
            Call(Host.view, typeof(Control), "OnMouseDown", new MouseEventArgs(MouseButtons.Left, 1, (int)Math.Round(x), (int)Math.Round(y), 0));
            Pump();
        }

        public static void Pump()
        {
            for (int i = 0; i < 5; i++)
                Application.DoEvents();
        }

        /// <summary>Sets the property shown as label in grid, as the user's edit does.</summary>
        public static void SetGrid(PropertyGrid grid, string label, object value)
        {
            GridItem root = grid.SelectedGridItem;
            while (root.Parent != null)
                root = root.Parent;
            GridItem item = Find(root, label);
            object old = item.Value;
            item.PropertyDescriptor.SetValue(grid.SelectedObject, value);
            Call(grid, typeof(PropertyGrid), "OnPropertyValueChanged", new PropertyValueChangedEventArgs(item, old));
            Pump();
        }

        static GridItem Find(GridItem item, string label)
        {
            if (item.Label == label && item.PropertyDescriptor != null)
                return item;
            foreach (GridItem child in item.GridItems)
            {
                GridItem found = Find(child, label);
                if (found != null)
                    return found;
            }
            return null;
        }

        /// <summary>Runs action and hands each window of type formType that it shows to answer.</summary>
        static void Answer(Action action, string formType, Action<Form> answer)
        {
            Timer timer = new Timer();
            timer.Interval = 200;
            timer.Tick += delegate
            {
                foreach (Form form in new ArrayList(Application.OpenForms))
                {
                    if (form.GetType().Name == formType && form.Visible)
                        answer(form);
                }
            };
            timer.Start();
            action();
            timer.Stop();
            timer.Dispose();
        }

        /// <summary>Runs action and closes the message box it shows; returns the message.</summary>
        public static string CloseMessageBox(Action action)
        {
            string message = null;
            Answer(action, "MessageBoxForm", form =>
            {
                message = (string)Get(form, "msgbox_text");
                form.Close();
            });
            return message;
        }

        /// <summary>Runs action and saves as file of the type filterIndex (from 1) in the file dialog it shows.</summary>
        public static void SaveInDialog(Action action, string file, int filterIndex)
        {
            Answer(action, "DialogForm", form =>
            {
                object dialog = Get(form, "owner");
                ((ComboBox)Get(dialog, "fileTypeComboBox")).SelectedIndex = filterIndex - 1;
                ((ComboBox)Get(dialog, "fileNameComboBox")).Text = file;
                ((Button)Get(dialog, "openSaveButton")).PerformClick();
            });
        }

        /// <summary>A field of obj, private ones of its base classes included.</summary>
        public static object Get(object obj, string field)
        {
            for (Type type = obj.GetType(); ; type = type.BaseType)
            {
                FieldInfo info = type.GetField(field, BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance);
                if (info != null)
                    return info.GetValue(obj);
            }
        }

        public static object Call(object obj, Type type, string method, params object[] args)
        {
            return type.GetMethod(method, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(obj, args);
        }

        public void Dispose()
        {
            if (Host != null && !Host.IsDisposed)
                Host.Close();
            Pump();
            Directory.Delete(Root, true);
        }
    }
}
