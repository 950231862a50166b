// Stand-in for the SharpConfig INI library (not served by any registry here): only the members
// the program calls. An INI file of [Section] headers and "key = value" lines.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace SharpConfig
{
    public class Configuration
    {
        readonly List<Section> sections = new List<Section>();

        // Adds the section when it is missing.
        public Section this[string name]
        {
            get
            {
                Section s = sections.Find(x => x.Name == name);
                if (s == null)
                    sections.Add(s = new Section(name));
                return s;
            }
        }

        public static Configuration LoadFromFile(string path, Encoding encoding)
        {
            Configuration cfg = new Configuration();
            Section current = null;
            foreach (string raw in File.ReadAllLines(path, encoding))
            {
                string line = raw.Trim();
                if (line.Length == 0 || line[0] == ';' || line[0] == '#')
                    continue;
                if (line[0] == '[' && line.EndsWith("]"))
                    current = cfg[line.Substring(1, line.Length - 2).Trim()];
                else if (line.IndexOf('=') > 0)
                {
                    // The whole text after the first '=' becomes the value, including any trailing
                    // ';' or '#' comment, while SharpConfig strips such inline comments.
                    int i = line.IndexOf('=');
                    (current ?? cfg[""])[line.Substring(0, i).Trim()].SetValue(line.Substring(i + 1).Trim());
                }
            }
            return cfg;
        }

        public void SaveToFile(string path, Encoding encoding)
        {
            StringBuilder sb = new StringBuilder();
            foreach (Section s in sections)
            {
                sb.Append('[').Append(s.Name).Append("]\r\n");
                foreach (Setting v in s.Settings)
                    sb.Append(v.Name).Append(" = ").Append(v.StringValue).Append("\r\n");
            }
            File.WriteAllText(path, sb.ToString(), encoding);
        }
    }

    public class Section
    {
        internal readonly List<Setting> Settings = new List<Setting>();
        public string Name { get; private set; }

        public Section(string name)
        {
            Name = name;
        }

        // Adds the setting (empty) when it is missing.
        public Setting this[string name]
        {
            get
            {
                Setting v = Settings.Find(x => x.Name == name);
                if (v == null)
                    Settings.Add(v = new Setting(name));
                return v;
            }
        }
    }

    public class Setting
    {
        public string Name { get; private set; }
        public string StringValue { get; private set; }

        public Setting(string name)
        {
            Name = name;
            StringValue = "";
        }

        public void SetValue(object value)
        {
            StringValue = Convert.ToString(value, System.Globalization.CultureInfo.InvariantCulture);
        }
    }
}
