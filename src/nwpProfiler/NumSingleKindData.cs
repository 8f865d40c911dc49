/*
 * Lists the subfolder names of the folder set through FilePath into ListWeatherFolderNames,
 * skipping any folder named "9999" and sorting the rest as text. FilePath must be set before
 * getWeathertFolderNames runs. Each call rebuilds the list, and failure is reported as false
 * instead of an exception.
 */
namespace nwpProfiler
{
    using System;

    internal class NumSingleKindData
    {
        private string name;
        public System.Collections.ArrayList ListWeatherFolderNames;
        protected string sPathName = null;

        public NumSingleKindData()
        {
        }

        public bool getWeathertFolderNames()
        {
            this.ListWeatherFolderNames = new System.Collections.ArrayList();
            try
            {
                // A null or missing path makes GetDirectories throw before anything is added, so
                // the list stays empty and the method returns false.
                string[] directories = System.IO.Directory.GetDirectories(this.sPathName);
                for (int i = 0; i < directories.Length; i++)
                {
                    string folderName = System.IO.Path.GetFileName(directories[i]);
                    if (folderName != "9999")
                    {
                        this.ListWeatherFolderNames.Add(folderName);
                    }
                }
                // Names are compared as strings, so "10" sorts before "9".
                this.ListWeatherFolderNames.Sort();
                return true;
            }
            catch
            {
                return false;
            }
        }

        public string FilePath
        {
            get
            {
                return this.sPathName;
            }
            set
            {
                this.sPathName = value;
            }
        }
    }
}
