// Stand-in for the host map program: the map view and its projection. The host's projections
// are not rebuilt; this one maps longitude and latitude linearly onto the view's client area.
using System.Windows.Forms;

namespace renvofen.micaps3
{
    public class C_Map
    {
        /// <summary>
        /// The control the map is drawn on; layers put their windows on it.
        /// </summary>
        public Control ViewWidget;
        public float lonLeft, lonRight, latBottom, latTop;

        public C_Map(Control view, float lonLeft, float lonRight, float latBottom, float latTop)
        {
            this.ViewWidget = view;
            this.lonLeft = lonLeft;
            this.lonRight = lonRight;
            this.latBottom = latBottom;
            this.latTop = latTop;
        }

        //屏幕坐标 -> 经纬度
        public void RevScrTY(float x, float y, ref float lon, ref float lat)
        {
            lon = lonLeft + x * (lonRight - lonLeft) / ViewWidget.ClientSize.Width;
            lat = latTop - y * (latTop - latBottom) / ViewWidget.ClientSize.Height;
        }

        //经纬度 -> 屏幕坐标
        public void ScrTY(float lon, float lat, ref float x, ref float y)
        {
            x = (lon - lonLeft) * ViewWidget.ClientSize.Width / (lonRight - lonLeft);
            y = (latTop - lat) * ViewWidget.ClientSize.Height / (latTop - latBottom);
        }

        //经纬度 -> 绘图坐标；这里绘图面就是屏幕
        public void MemTY(float lon, float lat, ref float x, ref float y)
        {
            ScrTY(lon, lat, ref x, ref y);
        }
    }
}
