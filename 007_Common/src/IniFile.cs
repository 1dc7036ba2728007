using System;
using System.IO;
using System.Text;
namespace Common
{
    /// <summary>
    /// Reads values of an INI file such as Config.ini beside Main.exe. The file is read as the
    /// system's default code page unless it starts with a byte order mark.
    /// </summary>
    public class IniFile
    {
        private readonly string _path;

        public IniFile(string path)
        {
            _path = path;
        }

        /// <summary>
        /// The value of key in [section], trimmed; an empty string when the file, the section or
        /// the key is missing.
        /// </summary>
        public string IniReadValue(string section, string key)
        {
            if (!File.Exists(_path)) return "";
            string current = null;
            foreach (string raw in File.ReadAllLines(_path, Encoding.Default))
            {
                string line = raw.Trim().TrimStart('\uFEFF');
                if (line.Length == 0 || line.StartsWith(";")) continue;
                if (line.StartsWith("[") && line.EndsWith("]"))
                {
                    current = line.Substring(1, line.Length - 2).Trim();
                    continue;
                }
                int eq = line.IndexOf('=');
                if (eq < 0 || !string.Equals(current, section, StringComparison.OrdinalIgnoreCase)) continue;
                if (string.Equals(line.Substring(0, eq).Trim(), key, StringComparison.OrdinalIgnoreCase))
                    return line.Substring(eq + 1).Trim();
            }
            return "";
        }
    }
}
