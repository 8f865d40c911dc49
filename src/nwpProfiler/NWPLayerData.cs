using System.IO;

namespace nwpProfiler
{
    /// <summary>
    /// Contains the gridded data for one model, run, background level, and projection
    /// </summary>
    public class NWPLayerData
    {
        // Time information

        /// <summary>
        /// File name for source of grid data
        /// </summary>
        public string filename;
        /// <summary>
        /// Data year
        /// </summary>
        public int iy;
        /// <summary>
        /// Data month
        /// </summary>
        public int im;
        /// <summary>
        /// Data day
        /// </summary>
        public int id;
        /// <summary>
        /// Data hour
        /// </summary>
        public int ih;
        /// <summary>
        /// Forecast hour
        /// </summary>
        public int ifcst;

        /// <summary>
        /// Atmopsheric level above ground (high altitude models only)
        /// </summary>
        public int height;

        /// <summary>
        /// Flat array of grid data values from the source grid file
        /// </summary>
        public float[] grid;

        /// <summary>
        /// Data type
        /// </summary>
        public int dataType;

        // Dimensions of grid data.

        /// <summary>
        /// Starting longitude
        /// </summary>
        public float slon;
        /// <summary>
        /// Ending longitude
        /// </summary>
        public float elon;
        /// <summary>
        /// Starting latitude
        /// </summary>
        public float slat;
        /// <summary>
        /// Ending latitude
        /// </summary>
        public float elat;
        /// <summary>
        /// Grid spacing in degrees latitude
        /// </summary>
        public float latInterval;
        /// <summary>
        /// Grid spacing in degrees longitude
        /// </summary>
        public float lonInterval;

        /// <summary>
        /// Number of longitudes in grid
        /// </summary>
        public int isize;
        /// <summary>
        /// Number of latitudes in grid
        /// </summary>
        public int jsize;

        // Statistics

        /// <summary>
        /// Grid data maximum value
        /// </summary>
        public float maxValue;
        /// <summary>
        /// Grid data minimum value
        /// </summary>
        public float minValue;
    }
}
