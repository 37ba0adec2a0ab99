using System;
using System.Collections.Generic;
using System.IO;

namespace SydeTo
{
    /// <summary>
    /// Plain INI access in the manner of Get/WritePrivateProfileString: section and key names are
    /// matched without case, values are trimmed, lines starting with ';' are comments, and a write
    /// keeps every other section, key and line of the file.
    /// </summary>
    public static class IniFile
    {
        /// <summary>
        /// "" when the file, the section or the key is missing.
        /// </summary>
        public static string Read(string section, string key, string path)
        {
            if (!File.Exists(path))
            {
                return "";
            }

            string[] lines = File.ReadAllLines(path);
            int nStart, nEnd;
            if (!FindSection(lines, section, out nStart, out nEnd))
            {
                return "";
            }
            for (int i = nStart; i < nEnd; i++)
            {
                string strValue;
                if (IsKey(lines[i], key, out strValue))
                {
                    return strValue;
                }
            }
            return "";
        }

        /// <summary>
        /// Replaces the key's line, or adds the key at the end of its section, or adds the section
        /// at the end of the file. False when the file cannot be written.
        /// </summary>
        public static bool Write(string section, string key, string value, string path)
        {
            try
            {
                List<string> lines = new List<string>();
                if (File.Exists(path))
                {
                    lines.AddRange(File.ReadAllLines(path));
                }

                string strLine = key + "=" + value;
                int nStart, nEnd;
                if (!FindSection(lines.ToArray(), section, out nStart, out nEnd))
                {
                    lines.Add("[" + section + "]");
                    lines.Add(strLine);
                }
                else
                {
                    int nInsert = nStart;
                    bool bFound = false;
                    for (int i = nStart; i < nEnd; i++)
                    {
                        string strValue;
                        if (IsKey(lines[i], key, out strValue))
                        {
                            lines[i] = strLine;
                            bFound = true;
                            break;
                        }
                        if (lines[i].Trim() != "")
                        {
                            nInsert = i + 1;
                        }
                    }
                    if (!bFound)
                    {
                        lines.Insert(nInsert, strLine);
                    }
                }

                File.WriteAllLines(path, lines.ToArray());
                return true;
            }
            catch (IOException)
            {
                return false;
            }
            catch (UnauthorizedAccessException)
            {
                return false;
            }
        }

        /// <summary>
        /// nStart is the line after the section header, nEnd the next header or the end of file.
        /// </summary>
        private static bool FindSection(string[] lines, string section, out int nStart, out int nEnd)
        {
            nStart = -1;
            nEnd = lines.Length;
            for (int i = 0; i < lines.Length; i++)
            {
                string strLine = lines[i].Trim();
                if (!strLine.StartsWith("[") || !strLine.EndsWith("]"))
                {
                    continue;
                }
                if (nStart >= 0)
                {
                    nEnd = i;
                    break;
                }
                if (string.Equals(strLine.Substring(1, strLine.Length - 2).Trim(), section, StringComparison.OrdinalIgnoreCase))
                {
                    nStart = i + 1;
                }
            }
            return (nStart >= 0);
        }

        private static bool IsKey(string strLine, string key, out string strValue)
        {
            strValue = "";
            string strTrim = strLine.Trim();
            int nEq = strTrim.IndexOf('=');
            if (strTrim.StartsWith(";") || nEq < 0)
            {
                return false;
            }
            if (!string.Equals(strTrim.Substring(0, nEq).Trim(), key, StringComparison.OrdinalIgnoreCase))
            {
                return false;
            }
            strValue = strTrim.Substring(nEq + 1).Trim();
            return true;
        }
    }
}
