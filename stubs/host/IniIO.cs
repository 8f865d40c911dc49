// Stand-in for the host map program: how it keeps a settings object in an .ini file.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Text;

namespace renvofen.micaps3
{
    /// <summary>
    /// An .ini file holds one line name=value for each public read/write property of the object,
    /// the value in the invariant text form of the property's TypeConverter.
    /// </summary>
    public static class IniIO
    {
        /// <summary>
        /// Sets the properties named in the file. False when the file cannot be read or a value
        /// does not convert.
        /// </summary>
        public static bool getIni(string path, object obj)
        {
            try
            {
                PropertyDescriptorCollection props = TypeDescriptor.GetProperties(obj);
                foreach (string line in File.ReadAllLines(path, Encoding.UTF8))
                {
                    int eq = line.IndexOf('=');
                    if (eq < 1) continue;
                    PropertyDescriptor prop = props.Find(line.Substring(0, eq).Trim(), false);
                    if (prop == null || prop.IsReadOnly) continue;
                    prop.SetValue(obj, prop.Converter.ConvertFromInvariantString(line.Substring(eq + 1).Trim()));
                }
                return true;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Writes every public read/write property. False when the file cannot be written.
        /// </summary>
        public static bool setIni(string path, object obj)
        {
            try
            {
                List<string> lines = new List<string>();
                foreach (PropertyDescriptor prop in TypeDescriptor.GetProperties(obj))
                {
                    if (prop.IsReadOnly) continue;
                    lines.Add(prop.Name + "=" + prop.Converter.ConvertToInvariantString(prop.GetValue(obj)));
                }
                File.WriteAllLines(path, lines.ToArray(), new UTF8Encoding(false));
                return true;
            }
            catch
            {
                return false;
            }
        }
    }
}
