/*
 * Helpers for time-stamped data file names. getDateFromFilename parses a base time and a lead hour
 * out of a 12-character file name, and createFileFromDate builds a name in that same
 * yyMMddHH-plus-suffix layout. filenameChange fills date tokens into a name template, and
 * getNextLine reads the next non-blank line of a text stream. The methods share no state.
 */
using System;
using System.Collections;
using System.IO;
using System.Windows.Forms;
using System.Globalization;
using renvofen.micaps3;


namespace nwpProfiler
{
    class Section
    {
        public string FilePath
        {
            get { return sPathName; }
            set { sPathName = value; }
        }
        
        

        
        /// <summary>
        /// Backing field for FilePath; null until set.
        /// </summary>
        protected string sPathName = null;
        public ArrayList ListValue;
        public ArrayList ListHeightFolderNames;

        public Section()
        {
           
        }

        //Get date from filename
        public bool getDateFromFilename(String filename, out DateTime fileDateTime)
        {
            // Start from the minimum date so the out value is defined even when the name is
            // rejected or cannot be parsed.
            fileDateTime = new DateTime(1, 1, 1, 0, 0, 0);
            String shortfilename = filename;
            // Keep only the text after the last backslash; with no backslash, LastIndexOf gives -1
            // and the whole string is kept.
            shortfilename = shortfilename.Substring(shortfilename.LastIndexOf(@"\") + 1, shortfilename.Length - shortfilename.LastIndexOf(@"\") - 1);
            if (shortfilename.Length != 12) { return false; }
            String file_yy = shortfilename.Substring(0, 2);
            String file_mm = shortfilename.Substring(2, 2);
            String file_dd = shortfilename.Substring(4, 2);
            String file_hh = shortfilename.Substring(6, 2);
            System.Globalization.Calendar myCalendar = CultureInfo.InvariantCulture.Calendar;
            try
            {
                // Characters 9 to 11 hold the lead time in hours, and character 8 (such as the dot
                // in yyMMddHH.024) is skipped. These hours are added after the base time is built,
                // so 024 moves the result one day forward.
                Int32 hour = Convert.ToInt32(shortfilename.Substring(9, 3));            
                // Two-digit years above 50 go to the 1900s and the rest to the 2000s: 51 gives
                // 1951, 50 gives 2050.
                if (Convert.ToInt32(file_yy) > 50)
                {
                    fileDateTime = new DateTime(Convert.ToInt32(file_yy) + 1900, Convert.ToInt32(file_mm), Convert.ToInt32(file_dd), Convert.ToInt32(file_hh), 0, 0);
                    fileDateTime = myCalendar.AddHours(fileDateTime, hour);
                }
                else
                {
                    fileDateTime = new DateTime(Convert.ToInt32(file_yy) + 2000, Convert.ToInt32(file_mm), Convert.ToInt32(file_dd), Convert.ToInt32(file_hh), 0, 0);
                    fileDateTime = myCalendar.AddHours(fileDateTime, hour);
                }
                return true;
            }
            catch
            {
                // Digits that are not a number, or a month, day or hour out of range, make the
                // conversion or the DateTime constructor throw, which ends up here.
                return false;          
            }
        }
        //Create Filename from DateTime
        protected string createFileFromDate(string path, string filePattern,DateTime myDateTime)
        {
            string filename ="";
            // Characters 2 to 9 of this string are yyMMddHH, and the first pattern character is
            // dropped. A pattern of *.024 gives path\yyMMddHH.024, the layout getDateFromFilename
            // reads.
            string fileDateTime = myDateTime.ToString("yyyyMMddHHmmss");            
            filename  = path+"\\"+fileDateTime.Substring(2,8)+filePattern.Substring (1,filePattern.Length -1);
            return filename;
        }
        //Create Filename from FilenameTemplate
        public string filenameChange(System.DateTime dt,string oldfilename)
        {
            
           
            int p = 0 ;
               
            string year = dt.Year.ToString().Trim();
            // Assumes a four-digit year; only its last two digits fill a yy token.
            string yy = year.Substring(2,2);                
            String mm = dt.Month.ToString().Trim();                
            if (mm.Length == 1) mm = "0" + mm;
            String dd = dt.Day.ToString().Trim();                
            if (dd.Length == 1 ) dd = "0" + dd;
            
            String hh = dt.Hour.ToString().Trim(); 
            if (hh.Length == 1) hh = "0" + hh;
            String pp = dt.Minute.ToString().Trim();                
            if (pp.Length == 1) pp = "0" + pp;            

            // MM (month) and mm (minute) are matched case-sensitively before lowercasing, which
            // would make them alike. Every token is replaced only at its first occurrence.
            p=oldfilename.IndexOf("MM");
            if(p>=0)
            {
                oldfilename=oldfilename.Substring(0,p) + mm + oldfilename.Substring(p+2,oldfilename.Length-p-2);
            }
            p=oldfilename.IndexOf("mm");
            if(p>=0)
            {
                oldfilename=oldfilename.Substring(0,p) + pp + oldfilename.Substring(p+2,oldfilename.Length-p-2);
            }

            
            // The whole name, literal text included, is lowercased, so YYYY, DD or HH in a
            // template still match. yyyy must be replaced before yy, or yy would match inside it.
            String strFilename = oldfilename.ToLower();
            p=strFilename.IndexOf("yyyy");
            if(p>=0)
            {
                strFilename=strFilename.Substring(0,p) + year + strFilename.Substring(p+4,strFilename.Length-p-4);
            }          
            p=strFilename.IndexOf("yy");
            if(p>=0)
            {
                strFilename=strFilename.Substring(0,p) + yy + strFilename.Substring(p+2,strFilename.Length-p-2);
            }
            p=strFilename.IndexOf("dd");
            if(p>=0)
            {
                strFilename=strFilename.Substring(0,p) + dd +  strFilename.Substring(p+2,strFilename.Length-p-2);
            }
            p=strFilename.IndexOf("hh");
            if(p>=0)
            {
                strFilename=strFilename.Substring(0,p) + hh + strFilename.Substring(p+2,strFilename.Length-p-2);
            }
            oldfilename = strFilename;


            return oldfilename;
        }

        public string getNextLine(StreamReader fileReader)
        {
            string lineContent = fileReader.ReadLine();            
            if (lineContent == null) return null;
            try
            {
                // Skips empty or whitespace-only lines. At end of stream ReadLine gives null and
                // Trim throws, and the catch turns that into null, so null means no further
                // non-blank line.
                while (lineContent.Trim().Length < 1)
                {
                    lineContent = fileReader.ReadLine();
                }
                
            }
            catch
            {
                return null;
            }
            return lineContent;
        }
    }
}
