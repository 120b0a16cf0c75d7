// Stand-in for ScintillaNET's Scintilla.Configuration.SciTE.SciTEProperties: reads SciTE
// ".properties" files (key=value lines, '#' comments, '\' continuations, "import name" of
// name.properties in the same folder, $(name) references) and maps file extensions to lexer
// languages through the "lexer.<patterns>=<language>" entries.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace Scintilla.Configuration.SciTE
{
    public class SciTEProperties
    {
        private readonly Dictionary<string, string> _properties = new Dictionary<string, string>();
        private readonly List<string> _keys = new List<string>();

        public void Load(FileInfo file)
        {
            string[] lines = File.ReadAllLines(file.FullName);
            for (int i = 0; i < lines.Length; i++)
            {
                string line = lines[i];
                while (line.EndsWith("\\") && i + 1 < lines.Length)
                {
                    line = line.Substring(0, line.Length - 1) + lines[++i].TrimStart();
                }
                line = line.Trim();
                if (line.Length == 0 || line.StartsWith("#"))
                    continue;
                if (line.StartsWith("import "))
                {
                    FileInfo imported = new FileInfo(Path.Combine(file.DirectoryName, line.Substring(7).Trim() + ".properties"));
                    if (imported.Exists)
                        Load(imported);
                    continue;
                }
                int eq = line.IndexOf('=');
                if (eq <= 0)
                    continue;
                string key = line.Substring(0, eq).Trim();
                if (!_properties.ContainsKey(key))
                    _keys.Add(key);
                _properties[key] = line.Substring(eq + 1).Trim();
            }
        }

        /// <summary>
        /// Returns the language whose "lexer.*" patterns match the extension (for example "sql" for
        /// "*.sql"), or null when none does.
        /// </summary>
        public string GetLanguageFromExtension(string extension)
        {
            string wanted = "*." + extension;
            foreach (string key in _keys)
            {
                if (!key.StartsWith("lexer."))
                    continue;
                foreach (string pattern in Expand(key.Substring(6), 0).Split(';'))
                {
                    if (string.Equals(pattern.Trim(), wanted, StringComparison.OrdinalIgnoreCase))
                        return Expand(_properties[key], 0);
                }
            }
            return null;
        }

        private string Expand(string value, int depth)
        {
            if (depth > 20 || value.IndexOf("$(") < 0)
                return value;
            StringBuilder sb = new StringBuilder();
            int pos = 0;
            int start;
            while ((start = value.IndexOf("$(", pos)) >= 0)
            {
                int end = value.IndexOf(')', start + 2);
                if (end < 0)
                    break;
                sb.Append(value, pos, start - pos);
                string name = value.Substring(start + 2, end - start - 2);
                string found;
                if (_properties.TryGetValue(name, out found))
                    sb.Append(Expand(found, depth + 1));
                pos = end + 1;
            }
            sb.Append(value.Substring(pos));
            return sb.ToString();
        }
    }
}
