/*
 * Builds vertical cross-sections and time sections from gridded model files that are stored one
 * folder per level. It finds the levels, reads grids through a native reader, finds where a
 * profile line crosses the grid lines, interpolates values onto those points, and computes the
 * spacing arrays that place them on a canvas. The plain profile path is getLayers or readM18Data,
 * then readAllData, getPorfilePnts and prepareGrid2D, with xyChange or recalYju when the canvas
 * changes. Time-vertical sections use readTimeVerSectionData and prepareTimeVerSectionGrid2D at
 * one point; time-orientation sections use getPorfilePnts, readTimeOrientData and
 * prepareTimeOrientGrid2D. The steps share state only through public fields, so each step relies
 * on the fields filled by the step before it.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.IO;
using renvofen.micaps3;
using System.Runtime.InteropServices;
using System.Text;
using System.Text.RegularExpressions;

namespace nwpProfiler
{
    /// <summary>
    /// Holds both the inputs (paths, profile end points, time range, canvas size) and every
    /// intermediate result of one section. Callers set the input fields directly before calling the
    /// read and prepare methods.
    /// </summary>
    public class nwpProfileSection
    {
        /// <summary>
        /// Root folder holding one subfolder per level; the parameterless getLayers and both time
        /// readers build file paths from it.
        /// </summary>
        public string basicPath = null;

        /// <summary>
        /// Full path of each level folder, in ascending level order once getLayers succeeds; null
        /// when there are no subfolders or any subfolder name is not purely numeric.
        /// </summary>
        public string[] layersPath = null;

        /// <summary>
        /// File name that profile type 1 reads inside every level folder, set by the constructor.
        /// </summary>
        public string curFilename = null;

        /// <summary>
        /// Single-slot array; readAllData reads element 0 in each level folder, and only type 1
        /// fills it.
        /// </summary>
        public string [] filename = null;

        //the temp filename for a long file whose lenght exceed
        // the const STR_BUFFER_SIZE of GlobalResource.cs

        public string filenameLenght=null;

        /// <summary>
        /// Selects the branch taken by the constructor, getPorfilePnts, readAllData and xyChange.
        /// </summary>
        public int profileType; 
        //1 indicator PRE,furture plan to add more indicator
        //2 indicator TimeVertical
        //3 indicator TimeOrient

        public float[] proGrid;          // the z value of all grid point on the profile line 
        
        /// <summary>
        /// Horizontal spacings: element 0 is a fixed left margin of 80, and each later element is
        /// the distance from the previous point, first in grid units and after the prepare methods
        /// in canvas pixels.
        /// </summary>
        public float[] xju;
        /// <summary>
        /// Vertical spacings: element 0 is a fixed margin of 50, and later elements are log10 level
        /// differences or profile point differences, rescaled to pixels by the prepare methods.
        /// </summary>
        public float[] yju;
 
        /// <summary>
        /// Level values parsed from folder names; getLayers sorts them ascending, while readM18Data
        /// keeps list order and leaves 0 where a parent folder name does not parse.
        /// </summary>
        public int[] ilevel = null;

        /// <summary>
        /// Filled by getPorfilePnts in grid order along the chosen axis, which may run opposite to
        /// the direction from startP to endP.
        /// </summary>
        public PointF[] profilePnts;             // the intersect points about the profile with the sort  

        public int[] profilePntOrder = null;


        /// <summary>
        /// Longitude of each grid column, rebuilt by every successful readOneLayerFile call, so it
        /// describes the most recently read file.
        /// </summary>
        public float[] ftlon;
        /// <summary>
        /// Latitude of each grid row, rebuilt the same way as ftlon.
        /// </summary>
        public float[] ftlat;

        /// <summary>
        /// Column count of the most recently read grid; getPorfilePnts returns at once while it is
        /// 0.
        /// </summary>
        public int LonNum;
        public int LatNum;

        /// <summary>
        /// 0 when the profile points lie on meridians (spacing taken from X), 1 when they lie on
        /// parallels (spacing taken from Y).
        /// </summary>
        public int secDire;

        /// <summary>
        /// Profile end points in grid coordinates (X longitude, Y latitude), set by the caller
        /// before getPorfilePnts.
        /// </summary>
        public PointF startP;
        public PointF endP;

        public int canvasHeight; //set by pic(for test)
        public int canvasWidth;  //set by pic(for test)

        /// <summary>
        /// Grid extent of the most recently read file; getPorfilePnts uses it as the ends of each
        /// grid line it intersects.
        /// </summary>
        public float startlon, endlon;
        public float startlat, endlat;
        public float lonInterval, latInterval;

        /// <summary>
        /// One entry per level for profiles, level-major blocks of time steps for time-vertical
        /// sections, and one entry per time step for time-orientation sections.
        /// </summary>
        public NWPLayerData[] layerData = null;

        /// <summary>
        /// Initial time read from the list file by readM18Data, replaced by the time parsed from
        /// the data file name when that parse succeeds.
        /// </summary>
        public int m18year;
        public int m18month;
        public int m18day;
        public int m18hour;
        /// <summary>
        /// Holds the value returned by getDateTimeFromFilename, which is in minutes, or the fifth
        /// number of the list file's time line.
        /// </summary>
        public int m18fcsthr;

        /// <summary>
        /// Set by readOneLayerFile from the header of the last file read; "the eleven kind" makes
        /// prepareGrid2D interpolate two stacked components.
        /// </summary>
        public string crossKind = "the four kind";
        /// <summary>
        /// Number of time steps; stays 0 until a time reader runs, and the time-vertical prepare
        /// step and xyChange type 2 return early while it is 0.
        /// </summary>
        public int timeSec = 0;

        /// <summary>
        /// Sum of xju[1..]; it is the divisor that scales horizontal spacings to canvasWidth.
        /// </summary>
        public float wholeLineDistance;
        /// <summary>
        /// Sum of the vertical spacings (log10 span of the levels, or profile span for type 3); it
        /// is the divisor that scales yju to canvasHeight.
        /// </summary>
        public float wholeHeight;

        /// <summary>
        /// Forecast hours before the first analysis time to include; with hrInterval 6 and a value
        /// of 12, two forecast files are read per level.
        /// </summary>
        public int usefcstHr;
        /// <summary>
        /// Hours between time steps; the time readers divide by it, so it must be nonzero.
        /// </summary>
        public int hrInterval;

        /// <summary>
        /// Time range walked backwards from endDate to startDate by hrInterval steps.
        /// </summary>
        public DateTime startDate;
        public DateTime endDate;

        /// <summary>
        /// Grid point at which prepareTimeVerSectionGrid2D interpolates every layer.
        /// </summary>
        public float tVerPointX;
        public float tVerPointY;

        /// <summary>
        /// Valid time and forecast minutes for each time step, in the same order as the layerData
        /// entries of one level.
        /// </summary>
        public DateTime[] selectDateTime;
        public int[] selectDateTimeFcst;

        /// <summary>
        /// Level folder name used by readTimeOrientData; it becomes empty when selectLevelOrder is
        /// -1.
        /// </summary>
        public string selectLevel;
        public int selectLevelOrder;

        /// <summary>
        /// Plain holder with public fields and a parameterless constructor.
        /// </summary>
        public class secPntStru
        {
            public float X;
            public float Y;
            public int i;
            public int j;
            public secPntStru() { }
        }
        /// <summary>
        /// Native reader for the type-4 grid format. The returned buffer starts with a status value
        /// (negative on failure), followed by the header values and then the grid, as indexed in
        /// readOneLayerFile.
        /// </summary>
        [DllImport("micapsBaseA.dll", CallingConvention = CallingConvention.StdCall)]
        public static extern unsafe float* readMicaps4(string filename);

        /// <summary>
        /// Native reader for the type-11 two-component grid format, with the same negative-status
        /// convention and the offsets used in readOneLayerFile.
        /// </summary>
        [DllImport("micapsBaseA.dll", CallingConvention = CallingConvention.StdCall)]
        public static extern unsafe float* readMicapsData11(string filename);

        /// <summary>
        /// Types 2 and 3 allocate the filename slot but leave it empty, because those readers build
        /// names from dates. Any other type shows a message and leaves filename null.
        /// </summary>
        public nwpProfileSection(int type,string infilename)
        {
            this.profileType = type;
            if (type==1)
            {
                filename=new string[1];
                this.curFilename=infilename;
                filename[0]=curFilename;

            }
            else if (type==2)
            {
                filename = new string[1];
               
            }
            else if (type==3)
            {
                filename = new string[1];
            }
            else
            {
                MessageBox.Show("错误的类型");
            }
        }

        /// <summary>
        /// Reads one grid file into layerData[iorder] and overwrites the shared grid geometry
        /// fields with this file's extent. The caller must allocate layerData first. Returns false
        /// and leaves an entry with a null grid when the file is absent, so the prepare steps write
        /// 999999 for it.
        /// </summary>
        public unsafe bool readOneLayerFile(string filename, int iorder)
        {
            if (!File.Exists(filename))
            {
                layerData[iorder] = new NWPLayerData();
                layerData[iorder].grid=null;
                return false;
            }
            layerData[iorder] = new NWPLayerData();

            #region firstline

            // Only the header line is read here to find the format; the native reader then opens
            // the file again by name.
            StreamReader reader = new StreamReader(filename);
            string firstLine = reader.ReadLine() ?? "";
            firstLine = firstLine.ToLower(); 
            string[] fields = GlobalRes.ToStringArrayLYA(firstLine);
            reader.Close();
            // A first element below 2 means the header has too few elements to hold the format
            // name and number, and the method returns before either is checked.
            if (Convert.ToInt32(fields[0]) < 2)
                return false;
            if (GlobalRes.micapsLog != null)
                GlobalRes.micapsLog.WriteLine("LOG_12_剖面_读第四类数据" + filename);

            #endregion
            // Type 4 buffer offsets: 1 and 2 are column and row counts, 3 and 5 longitude start
            // and end, 4 and 6 latitude start and end, 7 and 8 the intervals, 9 and 10 max and
            // min, and the grid starts at 11.
            if (fields[1] == "diamond" && fields[2] == "4")
            {
                this.crossKind = "the four kind";
                float* flys = readMicaps4(filename);
                if (*flys < 0)
                {
                    MessageBox.Show("错误文件名或格式" + filename);
                    return false;
                }

                layerData[iorder] = new NWPLayerData();
                layerData[iorder].dataType = 4;
                layerData[iorder].isize = (int)(*(flys + 1));
                layerData[iorder].jsize = (int)(*(flys + 2));
                layerData[iorder].slon = *(flys + 3);
                layerData[iorder].elon = *(flys + 5);
                layerData[iorder].slat = *(flys + 4);
                layerData[iorder].elat = *(flys + 6);
                layerData[iorder].maxValue = *(flys + 9);
                layerData[iorder].minValue = *(flys + 10);
                layerData[iorder].latInterval = *(flys + 8);
                layerData[iorder].lonInterval = *(flys + 7);
                layerData[iorder].grid = new float[layerData[iorder].isize * layerData[iorder].jsize];
                // The grid is copied out of the native buffer in row-major order with the column
                // index running fastest, which is the indexing biInterplotate expects.
                for (int i = 0; i < layerData[iorder].isize * layerData[iorder].jsize; i++)
                {
                    layerData[iorder].grid[i] = flys[i + 11];
                }
                LonNum = (int)(*(flys + 1));
                LatNum = (int)(*(flys + 2));
                ftlon = new float[LonNum];
                // Grid longitudes are start plus i times the interval, e.g. start 100 and interval
                // 0.5 give 100, 100.5, 101 and so on.
                for (int i = 0; i < LonNum; i++)
                {
                    ftlon[i] = *(flys + 3) + i * (*(flys + 7));
                }
                ftlat = new float[LatNum];
                for (int i = 0; i < LatNum; i++)
                {
                    ftlat[i] = *(flys + 4) + i * (*(flys + 8));
                }
                startlon = *(flys + 3);
                endlon = *(flys + 5);
                startlat = *(flys + 4);
                endlat = *(flys + 6);
                lonInterval = *(flys + 7);
                latInterval = *(flys + 8);
 
            }
            else if (fields[1] == "diamond" && fields[2] == "11")
            {
                this.crossKind = "the eleven kind";
                float* flys = readMicapsData11(filename);
                if (*flys < 0)
                {
                    MessageBox.Show("错误文件名或格式" + filename);
                    return false;
                }

                layerData[iorder] = new NWPLayerData();
                layerData[iorder].dataType = 11;
                layerData[iorder].slon = *(flys + 9);
                layerData[iorder].elon = *(flys + 10);
                layerData[iorder].slat = *(flys + 11);
                layerData[iorder].elat = *(flys + 12);
                layerData[iorder].isize = (int)(*(flys + 13));
                layerData[iorder].jsize = (int)(*(flys + 14));
                layerData[iorder].latInterval = *(flys + 8);
                layerData[iorder].lonInterval = *(flys + 7);
                // Two full grids are stored one after the other, and biInterplotate2 reads the
                // second block from offset isize*jsize.
                layerData[iorder].grid = new float[layerData[iorder].isize * layerData[iorder].jsize * 2];
                for (int i = 0; i < layerData[iorder].isize * layerData[iorder].jsize * 2; i++)
                {
                    layerData[iorder].grid[i] = flys[i + 15];
                }
                LonNum = (int)(*(flys + 13));
                LatNum = (int)(*(flys + 14));
                ftlon = new float[LonNum];
                for (int i = 0; i < LonNum; i++)
                {
                    ftlon[i] = *(flys + 9) + i * (*(flys + 7));
                }
                ftlat = new float[LatNum];
                for (int i = 0; i < LatNum; i++)
                {
                    ftlat[i] = *(flys + 11) + i * (*(flys + 8));
                }
                startlon = *(flys + 9);
                endlon = *(flys + 10);
                startlat = *(flys + 11);
                endlat = *(flys + 12);
                lonInterval = *(flys + 7);
                latInterval = *(flys + 8);
            }
            return true;
        }
        //设置地图文件并且按高度由低到高排序
        public void getLayers(string basicPathStr)
        {
            string[] dirs = Directory.GetDirectories(basicPathStr);
            if (dirs.Length > 0)  //目录不空
            {
                layersPath = new string[dirs.Length];
            }
            else
            {
                layersPath = null;
                return ;
            }
            string[] fromDirs = new string[dirs.Length];
            ilevel = new int[dirs.Length];
            bool isOK = true;

            for (int i = 0; i < dirs.Length; i++)
            {
                fromDirs[i] = dirs[i].Substring(basicPathStr.Length + 1, dirs[i].Length - basicPathStr.Length - 1);
                if (GlobalRes.strPureNumber(fromDirs[i]))
                {
                    ilevel[i] = Convert.ToInt32(fromDirs[i]);
                }
                else
                {
                    isOK = false; //如果topo  存在垂直剖面的大地图部分，就不能进行剖面图制作，即返回null
                }
            }

            if (isOK)
            {
                // Sorting only the numbers and rebuilding the paths from them keeps layersPath and
                // ilevel in the same ascending order; the directory listing order itself is not
                // relied on.
                Array.Sort(ilevel);
                for (int i = 0; i < ilevel.Length; i++)
                {
                    layersPath[i] = basicPathStr + "\\" + ilevel[i].ToString();
                }
            }
            else
            {
                layersPath = null;
                return;
            }
            layerData = new NWPLayerData[ilevel.Length];

            // only for no time section

            yju = new float[ilevel.Length];

            // the relative height

            yju[0] = 50;

            // Levels are spaced on a log scale. For levels 500, 700, 850 this gives yju = [50,
            // 0.146, 0.084] and wholeHeight = 0.230.
            for (int i = 1; i < ilevel.Length; i++)
            {
                yju[i] = (float)(Math.Log10(ilevel[i]) - Math.Log10(ilevel[i - 1]));
            }
            // whole height

            wholeHeight = (float)(Math.Log10(ilevel[ilevel.Length - 1]) - Math.Log10(ilevel[0]));
        
        }
        /// <summary>
        /// only read the heights,but not the layer data
        /// </summary>
        public void getLayers()
        {
            // Same as getLayers(string), but reads the root from the basicPath field.
            string[] dirs = Directory.GetDirectories(basicPath);
            if (dirs.Length > 0)  //目录不空
            {
                layersPath = new string[dirs.Length];
            }
            else
            {
                layersPath = null;
                return;
            }
            string[] fromDirs = new string[dirs.Length];
            ilevel = new int[dirs.Length];
            bool isOK = true;

            for (int i = 0; i < dirs.Length; i++)
            {
                fromDirs[i] = dirs[i].Substring(basicPath.Length + 1, dirs[i].Length - basicPath.Length - 1);
                if (GlobalRes.strPureNumber(fromDirs[i]))
                {
                    ilevel[i] = Convert.ToInt32(fromDirs[i]);
                }
                else
                {
                    isOK = false; //如果topo  存在垂直剖面的大地图部分，就不能进行剖面图制作，即返回null
                }
            }

            if (isOK)
            {
                Array.Sort(ilevel);
                for (int i = 0; i < ilevel.Length; i++)
                {
                    layersPath[i] = basicPath + "\\" + ilevel[i].ToString();
                }
            }
            else
            {
                layersPath = null;
                return;
            }
            layerData = new NWPLayerData[ilevel.Length];

            // only for no time section

            yju = new float[ilevel.Length];

            // the relative height

            yju[0] = 50;

            for (int i = 1; i < ilevel.Length; i++)
            {
                yju[i] = (float)(Math.Log10(ilevel[i]) - Math.Log10(ilevel[i - 1]));
            }

            // whole height
            wholeHeight = (float)(Math.Log10(ilevel[ilevel.Length - 1]) - Math.Log10(ilevel[0]));

        }
        /// <summary>
        /// Fills layerData[i] from the file named filename[0] inside each level folder. It needs
        /// layersPath and layerData from getLayers, and only profile type 1 reads anything.
        /// </summary>
        public void readAllData()
        {
            int i = 0;
            if (profileType == 1)
            {
                for (i = 0; i < layersPath.Length; i++)
                {
                    readOneLayerFile(layersPath[i] + "\\" + filename[0],i);
                }
            }
            
        }
        public string readM18Data(string sFilename)
        {
            string filepStr = null;

            string[] tStr;
            int order = 0;

            // The date string built here is not used later in this method.
            string nowDateStr = DateTime.Now.ToString("s");
            nowDateStr = nowDateStr.Substring(2, 2) + nowDateStr.Substring(5, 2) + nowDateStr.Substring(8, 2);

            StreamReader checkFile = new StreamReader(sFilename, Encoding.Default);

            #region read m18 file information

            // The first non-blank line is skipped; the second supplies the time fields when its
            // first element is "5".
            string sline = this.getNextLine(checkFile);

            sline = this.getNextLine(checkFile);

            //get init time

            tStr = GlobalRes.ToStringArrayLYA(sline);
            if (tStr[0] == "5")
            {
                m18year = Convert.ToInt32(tStr[1]);
                m18month = Convert.ToInt32(tStr[2]);
                m18day = Convert.ToInt32(tStr[3]);
                m18hour = Convert.ToInt32(tStr[4]);
                m18fcsthr = Convert.ToInt32(tStr[5]);
            }


         
            // get the exact filename

            sline = this.getNextLine(checkFile);

            // The fourth non-blank line names the reference file; runs of whitespace are collapsed
            // to one space so the later splits see single spaces.
            sline = this.getNextLine(checkFile);

            sline = new Regex(@"[\s]+").Replace(sline, " ");

            // Paths that do not begin with a double backslash are resolved against the list file's
            // folder. A leading "\" is prefixed with that folder, and a leading full-width tilde
            // is replaced by it. Slashes become backslashes, and doubled backslashes are
            // collapsed.
            if (sline.Substring(0, 2) != "\\\\")
            {
                string subFile = sFilename.Substring(0, sFilename.LastIndexOf('\\'));

                if (sline.Substring(0, 1) == "\\")
                {
                    sline = subFile + sline;
                }
                if (sline.Substring(0, 1) == "～")
                {
                    sline = subFile + "\\" + sline.Substring(1, sline.Length - 1);
                }
                sline = sline.Replace("/", "\\");
                sline = sline.Replace("\\\\", "\\");
            }

            tStr = GlobalRes.ToStringArrayLYA(sline);

            //check wheter tStr[0]==2

            if (tStr[0] == "2")
            {
                try
                {
                    // When the first element is "2", the third is a day offset from now, and its
                    // date is substituted into the name's placeholders by filenameChange; if that
                    // fails the line is used as written.
                    filepStr = filenameChange(DateTime.Now.AddDays(Convert.ToInt32(tStr[2])), sline);
                }
                catch
                {
                    filepStr = sline;
                }
            }
            else
            {
                filepStr = sline;
            }
            try
            {
                DateTime baseDate;
                int fcstMinutes;
                DateTime filedate = getDateTimeFromFilename(filepStr, out baseDate, out fcstMinutes);
                if (fcstMinutes >= 0)
                {
                    m18year = filedate.Year;
                    m18month = filedate.Month;
                    m18day = filedate.Day;
                    m18hour = filedate.Hour;
                    m18fcsthr = fcstMinutes;
                }
            }
            catch { }

            // 读出很多层m4文件名

            sline = this.getNextLine(checkFile);

            //读出层数
            int nl;
            try
            {
                // The count sizes ilevel and layerData; file lines beyond this count are still
                // read but not stored.
                nl = Convert.ToInt32(sline);
                ilevel = new int[nl];
                layerData = new NWPLayerData[nl];
            }
            catch
            {
                nl = 0;
                checkFile.Close();
                return null;
            }

            order = 0;

            sline = this.getNextLine(checkFile);

            while (sline != null)
            {
                
                sline = new Regex(@"[\s]+").Replace(sline, " ");

                if (sline != null)
                {
                    // Same path resolution as the reference line, except that a leading "\" gets
                    // an extra separator, which the doubled-backslash collapse then removes.
                    if (sline.Substring(0, 2) != "\\\\")
                    {
                        string subFile = sFilename.Substring(0, sFilename.LastIndexOf('\\'));
                        if (sline.Substring(0, 1) == "\\")
                        {
                            sline = subFile + "\\" + sline;
                        }
                        if (sline.Substring(0, 1) == "～")
                        {
                            sline = subFile + "\\" + sline.Substring(1, sline.Length - 1);
                        }
                        sline = sline.Replace("/", "\\");
                        sline = sline.Replace("\\\\", "\\");
                    }

                    // An optional second token is a day offset from now; e.g. "-1" substitutes
                    // yesterday's date into the name's placeholders.
                    string[] filitr = System.Text.RegularExpressions.Regex.Split(sline, "[ ]+");
                    DateTime tDate=DateTime.Now;
                    if (filitr.Length > 1)
                    {
                        sline = filitr[0];
                        try
                        {
                            tDate = tDate.AddDays(Convert.ToInt32(filitr[1]));
                            sline = filenameChange(tDate, sline);
                        }
                        catch
                        {
                            tDate = DateTime.Now;
                        }
                    }
                    if (order < ilevel.Length)
                    {
                        // The level is the name of the file's parent folder; e.g. a path ending in
                        // "\850\x.000" yields 850. A folder name that does not parse skips the
                        // read and leaves ilevel at 0.
                        string tpath = sline.Substring(0, sline.LastIndexOf('\\'));
                        string subpath = tpath.Substring(tpath.LastIndexOf('\\') + 1, tpath.Length - tpath.LastIndexOf('\\') - 1);
                        try
                        {
                            int h = Convert.ToInt32(subpath);
                            ilevel[order] = h;
                            this.readOneLayerFile(sline,order);
                        }
                        catch
                        {
                        }
                    }

                    order++;
                }
                else
                {
                    break ;
                }

                sline = this.getNextLine(checkFile);
            }

            checkFile.Close();

            // only for no time section

            yju = new float[ilevel.Length];

            // the relative height

            yju[0] = 50;

            // Log-scale spacing in list order; unlike getLayers, the levels are not sorted here.
            for (int i = 1; i < ilevel.Length; i++)
            {
                yju[i] = (float)(Math.Log10(ilevel[i]) - Math.Log10(ilevel[i - 1]));
            }

            // the whole height

            wholeHeight = (float)(Math.Log10(ilevel[ilevel.Length - 1]) - Math.Log10(ilevel[0]));
            #endregion

            return filepStr;
        }
        /// <summary>
        /// Finds where the segment startP–endP crosses the grid meridians and parallels, keeps
        /// crossings strictly inside the segment's bounding box, and uses the axis with more
        /// crossings. The chosen axis always has at least two points; otherwise profilePnts stays
        /// null. Type 1 stores the spacing in xju; type 3 stores it in yju.
        /// </summary>
        public void getPorfilePnts()
        {
            profilePnts = null;
            float x, y;
            PointF p1;
            p1 = new PointF();
            PointF p2;
            p2 = new PointF();


            float[] lonpx;
            float[] latpx;
            float[] lonpy;
            float[] latpy;
            int lonpxOrder=0;
            int latpxOrder=0;
            int i;
            float leftb, rightb, upb, downb;
            if (LonNum == 0)
            {
                return;
            }

            lonpx = new float[LonNum];
            latpx = new float[LatNum];
            lonpy = new float[LonNum];
            latpy = new float[LatNum];

            #region panduan

            // Each meridian runs from startlat to endlat at ftlon[i]; GetIntersect intersects
            // infinite lines, and the bounding-box test below discards crossings off the segment.
            // Lines that do not cross leave 0 in the arrays.
            for (i = 0; i < LonNum; i++)
            {
                p1.X = ftlon[i];
                p1.Y = startlat;
                p2.X = ftlon[i];
                p2.Y = endlat;
                if (GetIntersect(this.startP, this.endP, p1, p2, out x, out y) == 1)
                {
                    lonpx[i] = x;
                    lonpy[i] = y;
                }
            }
            for (i = 0; i < LatNum; i++)
            {
                p1.X = startlon;
                p1.Y = ftlat[i];
                p2.X = endlon;
                p2.Y = ftlat[i];
                if (GetIntersect(this.startP, this.endP, p1, p2, out x, out y) == 1)
                {
                    latpx[i] = x;
                    latpy[i] = y;
                }
            }

            // Strict comparisons follow, so a segment that is exactly vertical or horizontal has a
            // zero-width box and keeps no crossings on either axis.
            if (startP.X <= endP.X)
            {
                leftb = startP.X;
                rightb = endP.X;
            }
            else
            {
                rightb = startP.X;
                leftb = endP.X;
            }
            if (startP.Y <= endP.Y)
            {
                downb = startP.Y;
                upb = endP.Y;
            }
            else
            {
                upb = startP.Y;
                downb = endP.Y;
            }

            for (i = 0; i < LonNum; i++)
            {
                if (lonpx[i] < rightb && lonpx[i] > leftb && lonpy[i] < upb && lonpy[i] > downb)
                {
                    lonpxOrder++;
                }
            }
            for (i = 0; i < LatNum; i++)
            {
                if (latpx[i] < rightb && latpx[i] > leftb && latpy[i] < upb && latpy[i] > downb)
                {
                    latpxOrder++;
                }
            }
            // With fewer than two crossings on both axes there is no section to draw.
            if ((lonpxOrder < 2)&&(latpxOrder<2))
                return;
            if (profileType == 1)
            {
                //choose the denser profile
                if (lonpxOrder >= latpxOrder)
                {

                    secDire = 0;//0 horizital
                    profilePnts = new PointF[lonpxOrder];
                    // The counter is reset so it can serve as the fill index in the second pass,
                    // which applies the same filter.
                    lonpxOrder = 0;
                    for (i = 0; i < LonNum; i++)
                    {
                        if (lonpx[i] < rightb && lonpx[i] > leftb && lonpy[i] < upb && lonpy[i] > downb)
                        {
                            profilePnts[lonpxOrder].X = lonpx[i];
                            profilePnts[lonpxOrder].Y = lonpy[i];
                            lonpxOrder++;
                        }
                    }

                    xju = new float[lonpxOrder];
                    wholeLineDistance = 0;
                    xju[0] = 80;
                    for (i = 1; i < lonpxOrder; i++)
                    {
                        xju[i] = profilePnts[i].X - profilePnts[i - 1].X;
                        wholeLineDistance += xju[i];
                    }
                }
                else
                {
                    secDire = 1; //vetical
                    profilePnts = new PointF[latpxOrder];

                    latpxOrder = 0;
                    for (i = 0; i < LatNum; i++)
                    {
                        if (latpx[i] < rightb && latpx[i] > leftb && latpy[i] < upb && latpy[i] > downb)
                        {
                            profilePnts[latpxOrder].X = latpx[i];
                            profilePnts[latpxOrder].Y = latpy[i];
                            latpxOrder++;
                        }
                    }
                    xju = new float[latpxOrder];
                    xju[0] = 80;
                    wholeLineDistance = 0;
                    for (i = 1; i < latpxOrder; i++)
                    {
                        xju[i] = profilePnts[i].Y - profilePnts[i - 1].Y;
                        wholeLineDistance += xju[i];
                    }
                }
            }
            else if (profileType == 3)
            {

                // For time-orientation sections the profile runs along the vertical axis, so the
                // spacings and their total go into yju and wholeHeight instead of xju.
                if (lonpxOrder >= latpxOrder)
                {

                    secDire = 0;//0 horizital
                    profilePnts = new PointF[lonpxOrder];
                    lonpxOrder = 0;
                    for (i = 0; i < LonNum; i++)
                    {
                        if (lonpx[i] < rightb && lonpx[i] > leftb && lonpy[i] < upb && lonpy[i] > downb)
                        {
                            profilePnts[lonpxOrder].X = lonpx[i];
                            profilePnts[lonpxOrder].Y = lonpy[i];
                            lonpxOrder++;
                        }
                    }
                    yju = new float[lonpxOrder];
                    wholeHeight = 0;
                    yju[0] = 50;
                    for (i = 1; i < lonpxOrder; i++)
                    {
                        yju[i] = profilePnts[i].X - profilePnts[i - 1].X;
                        wholeHeight += yju[i];
                    }
                }
                else
                {
                    secDire = 1; //vetical
                    profilePnts = new PointF[latpxOrder];

                    latpxOrder = 0;
                    for (i = 0; i < LatNum; i++)
                    {
                        if (latpx[i] < rightb && latpx[i] > leftb && latpy[i] < upb && latpy[i] > downb)
                        {
                            profilePnts[latpxOrder].X = latpx[i];
                            profilePnts[latpxOrder].Y = latpy[i];
                            latpxOrder++;
                        }
                    }
                    yju = new float[latpxOrder];
                    yju[0] = 50;
                    wholeHeight = 0;
                    for (i = 1; i < latpxOrder; i++)
                    {
                        yju[i] = profilePnts[i].Y - profilePnts[i - 1].Y;
                        wholeHeight += yju[i];
                    }
                }
            }

            #endregion
        }

        //预处理网格 设置插值数组
        public void prepareGrid2D()
        {
            //空值处理
            if (profilePnts == null) return ;
            if (layerData == null) return ;

            int i, j;
            int lyerNum;
            if (crossKind == "the eleven kind")
            {
                // The first half holds the first component and the second half, starting at
                // pointCount*layerCount, holds the second.
                proGrid = new float[profilePnts.Length * layerData.Length * 2];
                for (i = 0; i < layerData.Length; i++)
                {
                    for (j = 0; j < profilePnts.Length; j++)
                    {
                        if (layerData[i].grid != null)
                        {
                            proGrid[j + i * profilePnts.Length] = biInterplotate(layerData[i].grid,
                                profilePnts[j].X, profilePnts[j].Y,
                                layerData[i].slon, layerData[i].slat,
                                layerData[i].lonInterval, layerData[i].latInterval,
                                layerData[i].isize, layerData[i].jsize);
                        }
                        else
                        {
                            // 999999 marks a layer whose file was missing so that point has no
                            // value.
                            proGrid[j + i * profilePnts.Length] = 999999;
                        }
                    }
                }
                lyerNum = profilePnts.Length * layerData.Length;
                for (i = 0; i < layerData.Length; i++)
                {
                    for (j = 0; j < profilePnts.Length; j++)
                    {
                        if (layerData[i].grid != null)
                        {
                            proGrid[lyerNum + j + i * profilePnts.Length] = biInterplotate2(layerData[i].grid,
                                profilePnts[j].X, profilePnts[j].Y,
                                layerData[i].slon, layerData[i].slat,
                                layerData[i].lonInterval, layerData[i].latInterval,
                                layerData[i].isize, layerData[i].jsize);
                        }
                        else
                        {
                            proGrid[lyerNum + j + i * profilePnts.Length] = 999999;
                        }
                    }
                }
            }
            else
            {
                proGrid = new float[profilePnts.Length * layerData.Length];

                for (i = 0; i < layerData.Length; i++)
                {
                    for (j = 0; j < profilePnts.Length; j++)
                    {
                        if (layerData[i].grid!=null)
                        {
                            proGrid[j + i * profilePnts.Length] = biInterplotate(layerData[i].grid,
                                profilePnts[j].X, profilePnts[j].Y,
                                layerData[i].slon, layerData[i].slat,
                                layerData[i].lonInterval, layerData[i].latInterval,
                                layerData[i].isize, layerData[i].jsize);
                        }
                        else
                        {
                            proGrid[j + i * profilePnts.Length] = 999999;
                        }
                    }
                }
            }

            //set the xju,yju
            if (xju.Length < 2)
                return;
            if (yju.Length < 2)
                return;
            // The margins are restored before scaling, so only elements from index 1 are converted
            // to pixels, and they sum to canvasWidth and canvasHeight.
            xju[0] = 80;
            yju[0] = 50;
            if (secDire == 0)
            {
                for (i = 1; i < xju.Length; i++)
                {
                    xju[i] = (profilePnts[i].X - profilePnts[i - 1].X) * canvasWidth / wholeLineDistance;
                }
            }
            else
            {
                for (i = 1; i < xju.Length; i++)
                {
                    xju[i] = (profilePnts[i].Y - profilePnts[i - 1].Y) * canvasWidth / wholeLineDistance;
                }
            }
            
            for (i = 1; i < yju.Length; i++)
            {
                yju[i] = (float)(Math.Log10(ilevel[i]) - Math.Log10(ilevel[i - 1])) * canvasHeight / wholeHeight;
            }

             
        }
        /// <summary>
        /// Rescales the log-level spacings to the current canvasHeight. Exceptions, such as from a
        /// null yju or an ilevel shorter than yju, are swallowed and leave yju as it was.
        /// </summary>
        public void recalYju()
        {
            {
                try
                {
                    if (yju.Length < 2)
                        return;

                    yju[0] = 50;
                    for (int i = 1; i < yju.Length; i++)
                    {
                        yju[i] = (float)(Math.Log10(ilevel[i]) - Math.Log10(ilevel[i - 1])) * canvasHeight / wholeHeight;
                    }
                }
                catch
                {
                }
            }
        }

        //双线性插值 u,v是插值点
        private float biInterplotate(float[] grid, float u, float v,
                                        float slon, float slat,
                                        float loni, float lati, int isiz, int jsiz)
        {
            int x = (int)((u - slon) / loni);
            int y = (int)((v - slat) / lati);
            try
            {
                float f;
                u = (u - slon) / loni;
                v = (v - slat) / lati;
                // On the last column or row there is no next node, so only the other axis is
                // interpolated.
                if (x != isiz - 1 && y != jsiz - 1)
                {
                    float f1 = (u - x) * grid[x + 1 + y * isiz] + (1 - u + x) * grid[x + y * isiz];
                    float f2 = (u - x) * grid[x + 1 + (y + 1) * isiz] + (1 - u + x) * grid[x + (y + 1) * isiz];
                    f = (v - y) * f2 + (1 - v + y) * f1;
                    return f;
                }
                f = 0;
                if ((x == isiz - 1) && (y != jsiz - 1))
                {
                    f = (v - y) * grid[x + (y + 1) * isiz] + (1 - v + y) * grid[x + y * isiz];
                }
                if ((x != isiz - 1) && (y == jsiz - 1))
                {
                    f = (u - x) * grid[x + 1 + y * isiz] + (1 - u + x) * grid[x + y * isiz];
                }
                // At the top-right node there is nothing to interpolate, so the last grid value is
                // returned.
                if ((x == isiz - 1) && (y == jsiz - 1))
                {
                    f = grid[isiz * jsiz - 1];
                }
                return f;
            }
            catch
            {
                return (float)999999.0;
            }
        }
        /// <summary>
        /// Same interpolation as biInterplotate, applied to the second component block, which
        /// starts isize*jsize elements into the grid.
        /// </summary>
        private float biInterplotate2(float[] grid, float u, float v,
                                        float slon, float slat,
                                        float loni, float lati, int isiz, int jsiz)
        {
            int x, y;
            float f, f1, f2;
            int start = isiz * jsiz;
         
            x = (int)((u - slon) / loni);
            y = (int)((v - slat) / lati);
            try
            {
                u = (u - slon) / loni;
                v = (v - slat) / lati;
                if (x != isiz - 1 && y != jsiz - 1)
                {
                    f1 = (u - x) * grid[start + x + 1 + y * isiz] + (1 - u + x) * grid[start + x + y * isiz];
                    f2 = (u - x) * grid[start + x + 1 + (y + 1) * isiz] + (1 - u + x) * grid[start + x + (y + 1) * isiz];
                    f = (v - y) * f2 + (1 - v + y) * f1;
                    return f;
                }
                f = 0;
                if ((x == isiz - 1) && (y != jsiz - 1))
                {
                    f = (v - y) * grid[start + x + (y + 1) * isiz] + (1 - v + y) * grid[start + x + y * isiz];
                }
                if ((x != isiz - 1) && (y == jsiz - 1))
                {
                    f = (u - x) * grid[start + x + 1 + y * isiz] + (1 - u + x) * grid[start + x + y * isiz];
                }
                if ((x == isiz - 1) && (y == jsiz - 1))
                {
                    f = grid[start + isiz * jsiz - 1];
                }
                return f;
            }
            catch
            {
                return (float)999999.0;
            }
        }

        //判断两直线是否相交 x y为相交点 为空值代表不相交 L11是线1的起点 L21是线2的起点坐标 L12、L22为终点
        private int GetIntersect(PointF L11, PointF L12, PointF L21, PointF L22, out float x, out float y)
        {
            // Each line is written as a * x + b * y = c.
            double a1 = L12.Y - L11.Y;
            double b1 = L11.X - L12.X;
            double c1 = L11.X * L12.Y - L12.X * L11.Y;

            // c2 / c1 follow from substituting the start point: a*x1 + b*y1 simplifies to x1*y2 -
            // x2*y1.
            double a2 = L22.Y - L21.Y;
            double b2 = L21.X - L22.X;
            double c2 = L21.X * L22.Y - L22.X * L21.Y;

            double d = (a1 * b2) - (a2 * b1);
            x = 0;
            y = 0;
            double m;
            // A zero determinant means parallel lines; equal coefficient ratios (or both constants
            // zero) mean they are the same line.
            if (d == 0.0)
            {
                if (a2 != 0.0)
                    m = a1 / a2;
                else
                    m = b1 / b2;
                if ((c1 == 0.0) && (c2 == 0.0))
                    return 2;
                if (m == (c1 / c2))
                    return 2;
                return 0;
            }
            // Cramer's rule solves the two equations.
            x = (float)((c1 * b2 - c2 * b1) / d);
            y = (float)((a1 * c2 - a2 * c1) / d);
            return 1;

        }
        //调整坐标系
        public void xyChange(RectangleF XOYR, float YMin, float YMax)
        {
            float maxDistance;
            float xOrg, xDt;
            float yDt;
            PointF startPoint;
            float xPnt, yPnt;
            int i;
            //-----------------------剖面类型-------------------------//
            if (profileType == 1)
            {


                //判断是否有空值
                if (profilePnts == null)
                    return;
                if (profilePnts.Length < 2)
                    return;
                if (profilePnts == null)
                {
                    return;
                }

                maxDistance = wholeLineDistance;//当前迭加的总长度
                xOrg = 0;//画布起点坐标
                xDt = 0;
                if ((maxDistance - xOrg) != 0)
                {
                    xDt = XOYR.Width / (maxDistance - xOrg);//两点之间的距离与左右坐标差值
                }
                // The natural-log span between YMin and YMax sets the pixels per log unit; it is
                // not used by the xju and yju steps below.
                yDt = (float)(XOYR.Height / (Math.Log(YMin) - Math.Log(YMax)));//两点之间的距离与左右坐标差值

                startPoint = new PointF(XOYR.X, XOYR.Y + XOYR.Height);//画布左下角
                if (profilePnts == null || profilePnts.Length < 1)
                {
                    return;
                }
                xPnt = profilePnts[0].X; //起点坐标
                yPnt = profilePnts[0].Y;

                if (xju.Length < 2)
                    return;
                if (yju.Length < 2)
                    return;
                xju[0] = 80;
                yju[0] = 50;
                if (secDire == 0)
                {
                    for (i = 1; i < xju.Length; i++)
                    {
                        xju[i] = (profilePnts[i].X - profilePnts[i - 1].X) * canvasWidth / wholeLineDistance;
                    }
                }
                else
                {
                    for (i = 1; i < xju.Length; i++)
                    {
                        xju[i] = (profilePnts[i].Y - profilePnts[i - 1].Y) * canvasWidth / wholeLineDistance;
                    }
                }
                for (i = 1; i < yju.Length; i++)
                {
                    yju[i] = (float)(Math.Log10(ilevel[i]) - Math.Log10(ilevel[i - 1])) * canvasHeight / wholeHeight;
                }
            }
            else if (profileType == 2)// 类型2的数据不用变化
            {
                // Type 2 runs only after readTimeVerSectionData has set timeSec and profile points
                // exist.
                if (timeSec == 0 || profilePnts == null) return;
                maxDistance = wholeLineDistance;//当前迭加的总长度
                xOrg = 0;//画布起点坐标
                xDt = 0;
                if ((maxDistance - xOrg) != 0)
                {
                    xDt = XOYR.Width / (maxDistance - xOrg);//两点之间的距离与左右坐标差值
                }
                yDt = (float)(XOYR.Height / (Math.Log(YMin) - Math.Log(YMax)));//两点之间的距离与左右坐标差值

                startPoint = new PointF(XOYR.X, XOYR.Y + XOYR.Height);//画布左下角

                xPnt = profilePnts[0].X; //起点坐标
                yPnt = profilePnts[0].Y;

          
                if (xju.Length < 2)
                    return;
                if (yju.Length < 2)
                    return;
                xju[0] = 80;
                yju[0] = 50;
                if (secDire == 0)
                {
                    for (i = 1; i < xju.Length; i++)
                    {
                        xju[i] = (profilePnts[i].X - profilePnts[i - 1].X) * canvasWidth / wholeLineDistance;
                    }
                }
                else
                {
                    for (i = 1; i < xju.Length; i++)
                    {
                        xju[i] = (profilePnts[i].Y - profilePnts[i - 1].Y) * canvasWidth / wholeLineDistance;
                    }
                }
                for (i = 1; i < yju.Length; i++)
                {
                    yju[i] = (float)(Math.Log10(ilevel[i]) - Math.Log10(ilevel[i - 1])) * canvasHeight / wholeHeight;
                }
            }
        }
        //根据日期改变文件名，适用于实时资料
        public string filenameChange(DateTime dt, string infilename)
        {
            string filename = infilename.Substring(infilename.LastIndexOf('\\') + 1, infilename.Length - infilename.LastIndexOf('\\') - 1);
            string filepath = infilename.Substring(0, infilename.LastIndexOf('\\'));
            int order = 0;
            string yyyy;
            string yy, MM, dd, hh, mm;
            string year = dt.Year.ToString().Trim();
            yyyy = year;

            yy = year.Substring(2, 2);
            MM = dt.Month.ToString().Trim();
            if (MM.Length == 1)
                MM = "0" + MM;
            dd = dt.Day.ToString().Trim();
            if (dd.Length == 1)
                dd = "0" + dd;
            hh = dt.Hour.ToString().Trim();
            if (hh.Length == 1)
                hh = "0" + hh;
            mm = dt.Minute.ToString().Trim();
            if (mm.Length == 1)
                mm = "0" + mm;
            order = filename.IndexOf("MM");
            if (order >= 0)
            {
                filename = filename.Substring(0, order) + MM + filename.Substring(order + 2, filename.Length - order - 2);
            }
            order = filename.IndexOf("mm");
            if (order >= 0)
            {
                filename = filename.Substring(0, order) + mm + filename.Substring(order + 2, filename.Length - order - 2);
            }
            // Lower-casing lets "DD" and "HH" match too, but also lower-cases the rest of the
            // name.
            string filename1 = filename.ToLower();
            // "yyyy" must be replaced before "yy", or its first half would take the two-digit
            // year.
            order = filename1.IndexOf("yyyy");
            if (order >= 0)
            {
                filename1 = filename1.Substring(0, order) + yyyy + filename1.Substring(order + 4, filename1.Length - order - 4);
            }
            order = filename1.IndexOf("yy");
            if (order >= 0)
            {
                filename1 = filename1.Substring(0, order) + yy + filename1.Substring(order + 2, filename1.Length - order - 2);
            }
            order = filename1.IndexOf("dd");
            if (order >= 0)
            {
                filename1 = filename1.Substring(0, order) + dd + filename1.Substring(order + 2, filename1.Length - order - 2);
            }
            order = filename1.IndexOf("hh");
            if (order >= 0)
            {
                filename1 = filename1.Substring(0, order) + hh + filename1.Substring(order + 2, filename1.Length - order - 2);
            }
            filename = filename1;
            filename = filepath + "\\" +filename ;

            return filename;
        }
        //read next valid line and ignore the KongGe line.
        public string getNextLine(StreamReader fileReader)
        {
            string tStr = fileReader.ReadLine();

            if(tStr==null)
                return null;
            try
            {
                while (tStr.Trim().Length < 1)
                {
                    tStr = fileReader.ReadLine();
                }
            }
            catch
            {
                return null;
            }
            return tStr;
        }

        /// <summary>
        /// Converts fractional section indices to canvas coordinates by summing spacings. E.g. xj =
        /// [80, 300, 300] and s = 1.5 give 80 + 300 + 0.5*300 = 530. An index past the arrays
        /// yields (0, 0).
        /// </summary>
        public void conv(float s, float t, out float x, out float y, float[] xj, float[] yj)
        {
            try
            {
                int i = (int)s;
                float f = 0f;
                for (int j = 0; j <= i; j++)
                {
                    f += xj[j];
                }
                if ((s - i) > 0f)
                {
                    f += (s - i) * xj[i + 1];
                }
                x = f;
                f = 0f;
                i = (int)t;
                for (int j = 0; j <= i; j++)
                {
                    f += yj[j];
                }
                if ((t - i) > 0f)
                {
                    f += (t - i) * yj[i + 1];
                }
                y = f;
            }
            catch
            {
                x = 0f; y = 0f;
                return;
            }
        }
        /// <summary>
        /// Parses a 12-character name of the form yyMMddHH.fff, with the year in the 2000s and fff
        /// in forecast hours. It returns the valid time (base plus forecast hours), the base time,
        /// and the forecast in minutes; e.g. ".024" gives 1440 minutes and a time 24 hours after
        /// the base. Other names return DateTime.MinValue and -1 minutes.
        /// </summary>
        public DateTime getDateTimeFromFilename(string filename,out DateTime basetime,out int fcstminutes){
            DateTime tDate = DateTime.MinValue;
            string tStr = filename;
            tStr = tStr.Substring(tStr.LastIndexOf('\\') + 1, tStr.Length - tStr.LastIndexOf('\\') - 1);
            basetime = DateTime.MinValue;
            fcstminutes = -1;
            if (tStr.Length == 12)
            {
                try
                {
                    int year = Convert.ToInt32(tStr.Substring(0, 2)) + 2000;
                    int month = Convert.ToInt32(tStr.Substring(2, 2));
                    int day = Convert.ToInt32(tStr.Substring(4, 2));
                    int hour = Convert.ToInt32(tStr.Substring(6, 2));

                    int fhr = Convert.ToInt32(tStr.Substring(9, 3));
                    fcstminutes = fhr*60;
                    tDate = new DateTime(year, month, day, hour, 0, 0);
                    basetime = tDate;
                    tDate = tDate.AddHours(fhr);

                }
                catch (Exception)
                {
                    fcstminutes = -1;
                }
            }
            return tDate;
        }
        
        /// <summary>
        /// Reads, for every level, the forecast files from endDate and then the analysis files
        /// stepping back to startDate. layerData becomes level-major blocks of time steps ordered
        /// latest first. It needs ilevel, basicPath and a nonzero hrInterval beforehand.
        /// </summary>
        public void readTimeVerSectionData()
        {
            TimeSpan ts = endDate - startDate;
            // The cast applies to TotalHours before the integer division. E.g. a 24-hour range
            // with hrInterval 6 gives 5 steps, and usefcstHr 12 adds 2 for 7.
            timeSec = (int)ts.TotalHours/hrInterval+1 ;

            DateTime tDate;
            int order;
            int order1;
            string filestr;
            DateTime dt;
            DateTime dt1;
            int fcst;
            string strfcst;
            if (usefcstHr != 0)
            {
                timeSec += (usefcstHr / hrInterval);
            }

            if (ilevel == null)
            {
                MessageBox.Show("该数据不存在多层，无法制作垂直剖面图!");
            }
            else
            {
                layerData = new NWPLayerData[timeSec * ilevel.Length];
                selectDateTime = new DateTime[timeSec];
                selectDateTimeFcst = new int[timeSec];
                order = 0;
                order1 = 0;
                frm_Progressbar progressDlg = new frm_Progressbar();

                progressDlg.progressBar1.Minimum = 0;
                progressDlg.progressBar1.Maximum = ilevel.Length;
                progressDlg.progressBar1.Value = 0;
                progressDlg.TopMost = true;
                progressDlg.Left = (GlobalRes.screens[0].WorkingArea.Width - progressDlg.Width) / 2;
                progressDlg.Top = (GlobalRes.screens[0].WorkingArea.Height - progressDlg.Height) / 2;
                progressDlg.Show();

                for (int i = 0; i < ilevel.Length; i++)
                {



                    {
                        dt = endDate;

                        int k = (usefcstHr / hrInterval);

                        // Forecast steps run from the longest lead down to hrInterval, so the
                        // latest valid times come first; e.g. with k 2 and interval 6 the suffixes
                        // are ".012" then ".006".
                        while (k>=1 )
                        {
                            strfcst = (k * hrInterval).ToString();
                            if (strfcst.Length == 1)
                                strfcst = "00" + strfcst;
                            if (strfcst.Length == 2)
                                strfcst = "0" + strfcst;
                            filestr = dt.ToString("yyMMddHH") + "." + strfcst;

                            filestr = basicPath+"\\"+ilevel[i]+"\\"+filestr;
                            // Times and forecast minutes are recorded only for the first level;
                            // every level follows the same time order.
                            if (i == 0)
                            {
                                dt1 = getDateTimeFromFilename(filestr, out tDate, out fcst);
                                selectDateTime[order1] = dt1;
                                selectDateTimeFcst[order1] = fcst;
                                
                                order1++;
                            }

                            // Missing files still take a slot, with a null grid, so every level
                            // block keeps the same length.
                            readOneLayerFile(filestr, order);
                            order++;
                            k-- ;
                        }

                        dt = endDate;

                        while (dt>= startDate)
                        {

                            filestr = dt.ToString("yyMMddHH") + ".000";

                            filestr = basicPath + "\\" + ilevel[i] + "\\" + filestr;

                            if (i == 0)
                            {
                                dt1 = getDateTimeFromFilename(filestr, out tDate, out fcst);
                                selectDateTime[order1] = dt1;
                                selectDateTimeFcst[order1] = fcst;
                                
                                order1++;
                            }

                            readOneLayerFile(filestr, order);
                            
                            order++;



                            dt = dt.AddHours(-1 * hrInterval);
                        }
                    }

                    progressDlg.progressBar1.Value = i;  //进度条刷新方式

                }
                progressDlg.Visible = false;
                progressDlg.Dispose();
                //设置坐标系

                xju = new float[timeSec];
                yju = new float[ilevel.Length];
                wholeLineDistance = 0;
                // Each time step is one unit apart, so wholeLineDistance is timeSec - 1 and the
                // prepare step divides the width evenly.
                xju[0] = 80;
                for (int i = 1; i <timeSec; i++)
                {
                    xju[i] = 1;
                    wholeLineDistance += xju[i];
                }

                yju[0] = 50;

                for (int i = 1; i < ilevel.Length; i++)
                {
                    yju[i] = (float)(Math.Log10(ilevel[i]) - Math.Log10(ilevel[i - 1]));
                }

                // 我们先假定水平距离就是1 ；垂直距离等上面逻辑。这样原值大概相等。

                // the whole height

                wholeHeight = (float)(Math.Log10(ilevel[ilevel.Length - 1]) - Math.Log10(ilevel[0]));
            }
        }
        /// <summary>
        /// Interpolates every layer (every level and time) at the single point tVerPointX,
        /// tVerPointY; proGrid keeps the layerData order. Each time column then gets an equal
        /// width, e.g. 600 pixels over wholeLineDistance 6 gives 100.
        /// </summary>
        public void prepareTimeVerSectionGrid2D()
        {
            //空值处理

            if (timeSec == 0) return;
            if (layerData == null) return;

            int i, j;
            proGrid = new float[layerData.Length];

            for (j = 0; j < layerData.Length; j++)
            {
                if (layerData[j].grid != null)
                {
                    proGrid[j] = biInterplotate(layerData[j].grid,
                        tVerPointX, tVerPointY,
                        layerData[j].slon, layerData[j].slat,
                        layerData[j].lonInterval, layerData[j].latInterval,
                        layerData[j].isize, layerData[j].jsize);
                }
                else
                {
                    proGrid[j] = 999999;
                }
            }
            //set the xju,yju
            if (xju.Length < 2)
                return;
            if (yju.Length < 2)
                return;
            xju[0] = 80;
            yju[0] = 50;
            for (i = 1; i < xju.Length; i++)
            {
                xju[i] = (canvasWidth) / wholeLineDistance;
            }
            for (i = 1; i < yju.Length; i++)
            {
                yju[i] = (float)(Math.Log10(ilevel[i]) - Math.Log10(ilevel[i - 1])) * canvasHeight / wholeHeight;
            }
        }

        /// <summary>
        /// Reads the time series for one level folder, forecast files first and then analysis files
        /// back to startDate, into layerData by time step. Only xju is set here; yju comes from
        /// getPorfilePnts with profile type 3. It returns with no data when the step count is not
        /// positive.
        /// </summary>
        public void readTimeOrientData()
        {
            TimeSpan ts = endDate - startDate;
            timeSec = (int)ts.TotalHours/hrInterval +1 ;
            if (usefcstHr != 0)
            {
                timeSec += (usefcstHr / hrInterval);
            }
            if (timeSec <= 0)
                return;
            layerData = new NWPLayerData[timeSec];
            selectDateTime = new DateTime[timeSec];
            selectDateTimeFcst = new int[timeSec];
            int order=0;
            int order1=0;
            frm_Progressbar progressDlg = new frm_Progressbar();

            progressDlg.progressBar1.Minimum = 0;
            progressDlg.progressBar1.Maximum = timeSec;
            progressDlg.progressBar1.Value = 0;
            progressDlg.TopMost = true;
            progressDlg.Left = (GlobalRes.screens[0].WorkingArea.Width - progressDlg.Width) / 2;
            progressDlg.Top = (GlobalRes.screens[0].WorkingArea.Height - progressDlg.Height) / 2;
            progressDlg.Show();

            // -1 selects no level folder, so files are looked for under basicPath with an empty
            // folder segment.
            if (selectLevelOrder != -1)
            {
                selectLevel = ilevel[selectLevelOrder].ToString();
            }
            else
            {
                selectLevel = "";
            }   
            DateTime dt = endDate;

            int k = (usefcstHr / hrInterval);

            DateTime tDate;
            int fcstminues;
            DateTime dt1;
            string filestr;
            string strfcst;
            while (k >= 1)
            {
                strfcst = (k * hrInterval).ToString();
                if (strfcst.Length == 1)
                    strfcst = "00" + strfcst;
                if (strfcst.Length == 2)
                    strfcst = "0" + strfcst;
                filestr = dt.ToString("yyMMddHH") + "." + strfcst;

                filestr = basicPath + "\\" + selectLevel + "\\" + filestr;

                dt1 = getDateTimeFromFilename(filestr, out tDate, out fcstminues);
                selectDateTime[order1] = dt1;
                selectDateTimeFcst[order1] = fcstminues;
                order1++;
                readOneLayerFile(filestr, order);
                order++;
                progressDlg.progressBar1.Value += 1;
                k--;
            }






            dt = endDate;

            while (dt >= startDate)
            {
                filestr = dt.ToString("yyMMddHH") + ".000";

                filestr = basicPath + "\\" + selectLevel + "\\" + filestr;

                dt1 = getDateTimeFromFilename(filestr, out tDate, out fcstminues);
                selectDateTime[order1] = dt1;
                selectDateTimeFcst[order1] = fcstminues;
                order1++;
                readOneLayerFile(filestr, order);
                order++;

                progressDlg.progressBar1.Value += 1;
                dt = dt.AddHours(-1 * hrInterval);
            }
            progressDlg.Visible = false;
            progressDlg.Dispose();
            xju = new float[timeSec];
            wholeLineDistance = 0;
            xju[0] = 80;
            for (int i = 1; i < timeSec; i++)
            {
                xju[i] =1;
                wholeLineDistance += xju[i];
            }

        }
        //recalculate the yju
        /// <summary>
        ///  call use this function to re-calulate the yju when the user changes the height canvas
        /// </summary>
        public void recalYjuTO()
        {
            {
                try
                {
                    if (yju.Length < 2)
                        return;
                    yju[0] = 50;
                    if (secDire == 0)
                    {
                        for (int i = 1; i < yju.Length; i++)
                        {
                            yju[i] = (profilePnts[i].X - profilePnts[i - 1].X) * canvasHeight / wholeHeight;
                        }
                    }
                    else
                    {
                        for (int i = 1; i < yju.Length; i++)
                        {
                            yju[i] = (profilePnts[i].Y - profilePnts[i - 1].Y) * canvasHeight / wholeHeight;
                        }
                    }
                }
                catch
                {
                }
            }
        }
        /// <summary>
        /// Interpolates every time step at every profile point into proGrid, laid out with one row
        /// per profile point: index i + j*timeCount. Spacings are then scaled to the canvas;
        /// Math.Abs keeps them positive when neighbouring points decrease, as with a negative grid
        /// interval.
        /// </summary>
        public void prepareTimeOrientGrid2D()
        {
            //空值处理
            if (profilePnts == null) return;
            if (layerData == null) return;

            int i, j;
            proGrid = new float[profilePnts.Length * layerData.Length];

            for (j = 0; j < profilePnts.Length; j++)
            {
                for (i = 0; i < layerData.Length; i++)
                {
                    try
                    {
                        if (layerData[i].grid != null)
                        {
                            proGrid[i + j * layerData.Length] = biInterplotate(layerData[i].grid,
                                profilePnts[j].X, profilePnts[j].Y,
                                layerData[i].slon, layerData[i].slat,
                                layerData[i].lonInterval, layerData[i].latInterval,
                                layerData[i].isize, layerData[i].jsize);

                        }
                        else
                        {
                            proGrid[i + j * layerData.Length] = 999999;

                        }
                    }
                    catch
                    {
                        // The bounds check keeps a failed interpolation from causing a second
                        // exception while marking the value as missing.
                        if (i + j * layerData.Length < proGrid.Length)
                            proGrid[i + j * layerData.Length] = 999999;
                    }
                }
            }
            //set the xju,yju
            if (xju.Length < 2)
                return;
            if (yju.Length < 2)
                return;
            xju[0] = 80;
            yju[0] = 50;
            if (secDire == 0)
            {
                for (i = 1; i < yju.Length; i++)
                {
                    yju[i] = Math.Abs((profilePnts[i].X - profilePnts[i - 1].X) * canvasHeight / wholeHeight);
                }
            }
            else
            {
                for (i = 1; i < yju.Length; i++)
                {
                    yju[i] = Math.Abs((profilePnts[i].Y - profilePnts[i - 1].Y) * canvasHeight / wholeHeight);
                }
            }
            for (i = 1; i < xju.Length; i++)
            {
                xju[i] = Math.Abs((canvasWidth )/ wholeLineDistance);
            }
        }
    }
}
