/*
 * Reads the subfolder names under FilePath as integer levels into ListHeightFolderNames, skips
 * "9999", and sorts the levels numerically. When the folder cannot be listed or a name is not a
 * number, it returns false, logs through GlobalRes.micapsLog when that is set, and keeps only the
 * levels parsed before the failure, unsorted. FilePath must be set first.
 */
namespace nwpProfiler
{
    using System;

    internal class NumWeatherSData
    {
        private string name;
        public System.Collections.ArrayList ListHeightFolderNames;
        protected string pathName = null;

        public NumWeatherSData()
        {
        }

        public bool getHeightFolderNames()
        {
            this.ListHeightFolderNames = new System.Collections.ArrayList();
            try
            {
                string[] directories = System.IO.Directory.GetDirectories(this.pathName);
                for (int i = 0; i < directories.Length; i++)
                {
                    // Writes one log line per subfolder, each carrying the folder path.
                    if (renvofen.micaps3.GlobalRes.micapsLog != null)
                    {
                        renvofen.micaps3.GlobalRes.micapsLog.WriteLine("LOG_12_剖面_层次判断" + this.pathName);
                    }
                    string folderName = System.IO.Path.GetFileName(directories[i]);
                    if (folderName != "9999")
                    {
                        // Convert.ToInt32 throws on a non-numeric name such as "abc", which leaves
                        // the loop for the catch block.
                        int level = Convert.ToInt32(folderName);
                        this.ListHeightFolderNames.Add(level);
                    }
                }
                // The entries are boxed ints, so 850, 1000, 500 sort to 500, 850, 1000.
                this.ListHeightFolderNames.Sort();
                return true;
            }
            catch
            {
                if (renvofen.micaps3.GlobalRes.micapsLog != null)
                {
                    renvofen.micaps3.GlobalRes.micapsLog.WriteLine("LOG_12_剖面_获取层次错误");
                }
                return false;
            }
        }

        public string FilePath
        {
            get
            {
                return this.pathName;
            }
            set
            {
                this.pathName = value;
            }
        }
    }
}
