/*
 * Holds the display settings for section plots as properties shaped for a Windows Forms
 * PropertyGrid. Category and Description attributes group and explain the entries, and type
 * converters or an editor supply drop-downs and a folder picker. Property keeps the shared
 * settings in protected fields; SpaceProperty and TimeProperty add an iniOK flag, and TimeProperty
 * also adds a chosen point and hour limits. WeatherKindConverter lists the heights in
 * ListData.arrayHeight, while ColorKindConverter offers a fixed list of colour scheme names.
 */
using System.ComponentModel;
using System.Drawing;
using renvofen.micaps3;
using System.Windows.Forms.Design;
namespace nwpProfiler
{
    /// <summary>
    /// 有关剖面美化设置的属性类
    /// </summary>
    public class Property
    {
        protected bool titleShow;
        protected bool overShow;

        protected bool showCircle;
        protected bool showIso;
        protected bool showIsoShaded;

        protected System.Drawing.Color sectionPenColor;
        protected System.Drawing.Color circlePenColor;

        protected int lineNum ;
        protected int dataStartLon;
        protected int dataStartLat;
        protected int dataEndLon; 
        protected int dataEndLat;
        protected string mainFrameHeight;
        protected string dataPath;
        protected string s_PeiSe;

        protected Font font ;
        /// <summary>
        /// Leaves every field at its default: switches false, colours Color.Empty, and strings and
        /// font null.
        /// </summary>
        public Property()
        {

        }
        [Category("显隐设置"), Description("右上角的标题显隐设置,双击可切换")]
        public bool 标题显示
        {
            get
            {
                return titleShow;
            }
            set
            {
                titleShow = value;
            }

        }

        [Category("显隐设置"), Description("是否叠加显示在上一剖面产品上")]
        public bool 叠加显示
        {
            get
            {
                return overShow;
            }
            set
            {
                overShow = value;
            }
        }
        [Category("点设置"), Description("隐现点，双击可切换")]
        public bool 点显示
        {
            get
            {
                return showCircle;
            }
            set
            {
                showCircle = value;
            }
        }
        [Category("点设置"), Description("点画笔颜色")]
        public Color 点画笔颜色
        {
            get
            {
                return circlePenColor;
            }
            set
            {
                circlePenColor = value;
            }
        }
        [Category("等值线设置"), Description("隐现等值线，双击可切换")]
        public bool 等值线显示
        {
            get { return showIso; }
            set { showIso = value; }
        }
        [Category("等值线设置"), Description("隐现等值线，双击可切换")]
        public bool 等值线填色
        {
            get { return showIsoShaded; }
            set { showIsoShaded = value; }
        }

        [Category("等值线设置"), Description("等值线画笔颜色")]
        public Color 等值线画笔颜色
        {
            get
            {
                return sectionPenColor;
            }
            set
            {
                sectionPenColor = value;
            }
        }

        [Category("等值线设置"), Description("等值线的线数，最小值为13。")]
        public int 等值线的线数
        {
            // No minimum is applied on set; the value is stored as given.
            get { return lineNum; }
            set { lineNum = value; }
        }
        [Category("等值线设置"), Description("配色方案"), Browsable(true),TypeConverterAttribute(typeof(ColorKindConverter))]
        public string 配色方案 
        {
            // ColorKindConverter supplies the drop-down, and typed values are still accepted
            // because the converter keeps the default non-exclusive list.
            get { return s_PeiSe;}
            set { s_PeiSe = value; }
        }
        [Category("常用设置"), Description("主框架等值线显示高度"), Browsable(true), TypeConverterAttribute(typeof(WeatherKindConverter))]
        public string 主框架等值线显示高度
        {
            // Chosen from ListData.arrayHeight through WeatherKindConverter.
            get { return mainFrameHeight; }
            set { mainFrameHeight = value; }
        }
        [Category("常用设置"), Description("资料路径"), Editor(typeof(System.Windows.Forms.Design.FolderNameEditor), typeof(System.Drawing.Design.UITypeEditor))]
        public string 资料路径
        {
            // FolderNameEditor gives the grid a folder browser for this path.
            get { return dataPath; }
            set { dataPath = value; }
        }

        [Category("经纬度字体设置"), Description("设置X轴经纬度字体、字号")]
        public Font 字体字号
        {
            get { return font; }
            set { font = value; }
        }
    }

    /// <summary>
    /// 有关剖面设置的属性类
    /// </summary>
    public class SpaceProperty : Property
    {
        /// <summary>
        /// Starts false; SpaceProperty adds nothing else to Property.
        /// </summary>
        public bool iniOK = false;
        public SpaceProperty()
        {
            iniOK = false;
        }
    }

    /// <summary>
    /// 有关时间‘剖面’（时间系列图）设置的属性类
    /// </summary>
    
    public class  TimeProperty : Property
    {
        public bool iniOK;
        private float lon;
        private float lat;
        private int hourDist;
        private int minhourDist;
        [Category("常用设置"), Description("选点经度")]
        public float 选点经度
        {
            get { return lon; }
            set { lon = value; }
        }
        [Category("常用设置"), Description("选点纬度")]
        public float 选点纬度
        {
            get { return lat; }
            set { lat = value; }
        }
        [Category("常用设置"), Description("距终止时间的最长时间限制（单位：小时），显示的时次最多为20个")]
        public int 最长时间限制
        {
            get { return hourDist; }
            set { hourDist = value; }
        }
        [Category("常用设置"), Description("显示时段的最小时间间隔（单位：小时）")]
        public int 最小间隔时间限制
        {
            get { return minhourDist; }
            set { minhourDist = value; }
        }
        public TimeProperty()
        {
            iniOK = false;
        }
    }

     /// <summary>
     /// Gives the grid a drop-down of heights taken from ListData.arrayHeight. The array is
     /// read on every open, so it must be filled before the list is shown.
     /// </summary>
     public class WeatherKindConverter : StringConverter
     {
         public string[] heights;
          /// <summary>
          /// Returning true makes the grid show a drop-down; exclusivity stays at its default of
          /// false, so a typed value is also accepted.
          /// </summary>
          public  override bool GetStandardValuesSupported(ITypeDescriptorContext context)
         {
             return true;
         }
          public override TypeConverter.StandardValuesCollection  GetStandardValues(ITypeDescriptorContext context)
         { 
             heights=ListData.arrayHeight;
             return new TypeConverter.StandardValuesCollection(heights); 
         }
     }

     public class ColorKindConverter : StringConverter
     {
         /// <summary>
         /// The five scheme names offered for 配色方案, in this order.
         /// </summary>
         public string[] ColorKind = { "红_绿_蓝", "Grids颜色", "浅红_深红","浅蓝_深蓝" ,"红_蓝"};
         public override bool GetStandardValuesSupported(ITypeDescriptorContext context)
         {
             return true;
         }
         public override TypeConverter.StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
         {
             return new TypeConverter.StandardValuesCollection(ColorKind);
         }
     }
}
