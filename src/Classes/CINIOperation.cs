/*
 * Parses ini text by hand. ReadLines loads the file as UTF-8 and keeps only trimmed lines that are
 * not blank and do not start with ';'. IsSection recognises bracketed headers, and ReadSection
 * walks those lines to collect the key/value pairs of one section. Each of the four public readers
 * rereads the whole file on every call and returns either the header names or one section's pairs;
 * nothing is cached between calls.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace AntennaCtrCenter.Classes
{
    /// <summary>
    /// Reads UTF-8 ini files in managed code. Section and key names match ignoring case, lines
    /// starting with ';' are skipped, and a missing file gives empty results.
    /// </summary>
    public static class CINIOperation
    {
        /// <summary>
        /// 读取所有节名，按文件顺序
        /// </summary>
        public static string[] INIGetAllSectionNames(string file)
        {
            List<string> names = new List<string>();
            foreach (string line in ReadLines(file))
            {
                string name;
                if (IsSection(line, out name))
                {
                    names.Add(name);
                }
            }
            return names.ToArray();
        }

        /// <summary>
        /// 读取键值，节或键不存在时返回默认值
        /// </summary>
        public static string INIGetStringValue(string file, string section, string key, string def)
        {
            // A key repeated in the section returns its first value, since the loop stops at the
            // first case-insensitive match.
            foreach (KeyValuePair<string, string> item in ReadSection(file, section))
            {
                if (string.Equals(item.Key, key, StringComparison.OrdinalIgnoreCase))
                {
                    return item.Value;
                }
            }
            return def;
        }

        /// <summary>
        /// 读取节下所有项，每项为 "key=value"
        /// </summary>
        public static string[] INIGetAllItems(string file, string section)
        {
            List<string> items = new List<string>();
            foreach (KeyValuePair<string, string> item in ReadSection(file, section))
            {
                // Keys and values come back trimmed, so a line "a = 1" is rebuilt as "a=1".
                items.Add(item.Key + "=" + item.Value);
            }
            return items.ToArray();
        }

        /// <summary>
        /// 读取节下所有键名
        /// </summary>
        public static string[] INIGetAllItemKeys(string file, string section)
        {
            List<string> keys = new List<string>();
            foreach (KeyValuePair<string, string> item in ReadSection(file, section))
            {
                keys.Add(item.Key);
            }
            return keys.ToArray();
        }

        /// <summary>
        /// The items of the first section with that name, keys and values trimmed.
        /// </summary>
        private static List<KeyValuePair<string, string>> ReadSection(string file, string section)
        {
            List<KeyValuePair<string, string>> items = new List<KeyValuePair<string, string>>();
            bool inSection = false;
            foreach (string line in ReadLines(file))
            {
                string name;
                if (IsSection(line, out name))
                {
                    // Reaching the next header after the wanted section ends the scan. A later
                    // section with the same name is ignored, and its items are never merged.
                    if (inSection)
                    {
                        break;
                    }
                    inSection = string.Equals(name, section, StringComparison.OrdinalIgnoreCase);
                }
                else if (inSection && line.Contains("="))
                {
                    // Splits at the first '=', so "k=a=b" gives key "k" and value "a=b". A line
                    // inside the section with no '=' is dropped.
                    int split = line.IndexOf('=');
                    items.Add(new KeyValuePair<string, string>(line.Substring(0, split).Trim(), line.Substring(split + 1).Trim()));
                }
            }
            return items;
        }

        /// <summary>
        /// The trimmed lines that are neither blank nor comments.
        /// </summary>
        private static List<string> ReadLines(string file)
        {
            List<string> lines = new List<string>();
            if (!File.Exists(file))
            {
                return lines;
            }
            foreach (string line in File.ReadAllLines(file, Encoding.UTF8))
            {
                string text = line.Trim();
                // Only lines starting with ';' count as comments; a ';' later in the line stays
                // part of the value.
                if (text != "" && !text.StartsWith(";"))
                {
                    lines.Add(text);
                }
            }
            return lines;
        }

        private static bool IsSection(string line, out string name)
        {
            name = null;
            if (line.StartsWith("[") && line.EndsWith("]"))
            {
                // "[]" gives an empty name and "[ com ]" gives "com". A line with text after ']'
                // does not end with ']', so it is not taken as a header.
                name = line.Substring(1, line.Length - 2).Trim();
                return true;
            }
            return false;
        }
    }
}
