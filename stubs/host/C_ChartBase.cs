// Stand-in for the host map program: the layer base class and the small types a layer
// plug-in exchanges with the host. Only the members the plug-in uses are here.
using System;
using System.Collections;
using GLDEVICE;

namespace renvofen.micaps3
{
    /// <summary>
    /// Raised by a layer that wants the host to do something, such as opening a file
    /// (type "READ_DATA_BY_MYSELF", para the file name).
    /// </summary>
    public delegate void DataChangedBySelf(string type, string para);

    public interface IDataChangedBySelf
    {
        event DataChangedBySelf DataChanged;
    }

    /// <summary>
    /// One entry of the host's layer list, drawn in zOrder order.
    /// </summary>
    public class LayerZOrder
    {
        public object obj;
        public int zOrder;
    }

    /// <summary>
    /// Base of the property objects the host shows in its property grid.
    /// </summary>
    public class C_ChartBase_Property
    {
        public virtual string SetProperty(string key, string value)
        {
            return "not implemented";
        }
    }

    /// <summary>
    /// Base of every map layer. The host sets map, calls setInifile and ReadFile, then Draw on
    /// each repaint and the mouse handlers on each mouse event of the map view.
    /// </summary>
    public abstract class C_ChartBase
    {
        public C_Map map;
        public string cb_filename;
        public int cb_fileType;
        public string iniFileName;
        public DateTime DeadDateTime;
        public string RegisteredName;

        public abstract void AddLayer(ArrayList list);
        public abstract void beforeDispose();
        public abstract object GetPropertyInstance();
        public abstract string Description();
        public abstract void Draw(GLGraphics pDC);
        public abstract string ReadDB(object obj);
        public abstract string getFilenameByTimeInterval(string fullPathFile, int prevOrNext, DateTime specialTime, out double realInterval);
        public abstract DateTime getDateTimeFromFilename(string filename, out DateTime basetime, out int fcstminutes);
        public abstract DateTime NextDateTime();
        public abstract DateTime PreviousDateTime();
        public abstract void ProcessMouseDown(int mouseId, int statusId, int KEYStatus, int x, int y);
        public abstract void ProcessMouseMove(int mouseId, int statusId, int KEYStatus, int x, int y);
        public abstract string ReadFile(string filename);
        public abstract string ReadXmlFile(string filename);
        public abstract void setInifile(string filename);
        public abstract int Z_Order { get; set; }
    }
}
