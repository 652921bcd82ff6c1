/*
 * Keeps INI-style text in memory as sections of key/value strings. The text is read from a string
 * or from a file in the persistent data folder, and written back there. Keys that come before any
 * [section] header go into the section named by the empty string. Values are stored as
 * invariant-culture strings and parsed back by the typed getters. Those getters return the given
 * default when a key is missing or does not parse.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;

namespace RENLAVO
{
    public class DDIni
    {
        /// <summary>
        /// Section and key names are case-sensitive, because both dictionaries use the default
        /// string comparer.
        /// </summary>
        Dictionary<string, Dictionary<string, string>> mSections = new Dictionary<string, Dictionary<string, string>>();

        public void OpenFromString(string aText)
        {
            // Clearing first makes each open replace earlier content rather than merge with it.
            mSections.Clear();
            string section = string.Empty;
            // Splitting on \n and then trimming also removes a trailing \r, so CRLF text reads the
            // same as LF text.
            foreach (string one in aText.Split('\n'))
            {
                string line = one.Trim();
                int equal = line.IndexOf('=');
                // A bracketed line is a header, and a repeated header adds to the same section.
                // Otherwise a line is a pair only when '=' comes after the first character, so
                // blank lines, lines without '=' and lines starting with '=' are skipped.
                if (line.StartsWith("[") && line.EndsWith("]"))
                {
                    section = line.Substring(1, line.Length - 2).Trim();
                }
                else if (equal > 0)
                {
                    // Only the first '=' splits the line, so ' url = a=b ' gives key url and value
                    // a=b; a key that is repeated keeps its last value.
                    SetValue(section, line.Substring(0, equal).Trim(), line.Substring(equal + 1).Trim());
                }
            }
        }

        public void OpenFromSaveDir(string aFile)
        {
            // A missing file gives an empty document, not an error.
            OpenFromString(File.Exists(DDFile.getWritablePath(aFile)) ? DDString.fromWritableFile(aFile) : string.Empty);
        }

        public void WriteToSaveDir(string aFile)
        {
            StringBuilder text = new StringBuilder();
            // OrderBy puts the empty-named section first (false sorts before true), so headerless
            // keys are written before any header and read back into the same section. The other
            // sections keep dictionary order.
            foreach (var section in mSections.OrderBy(kv => kv.Key.Length > 0))
            {
                if (section.Key.Length > 0)
                {
                    text.Append('[').Append(section.Key).Append("]\n");
                }
                foreach (var kv in section.Value)
                {
                    text.Append(kv.Key).Append('=').Append(kv.Value).Append('\n');
                }
            }
            DDString.writeWritableFile(aFile, text.ToString());
        }

        public void SetValue(string aKey, object aValue)
        {
            SetValue(string.Empty, aKey, aValue);
        }

        public void SetValue(string aSection, string aKey, object aValue)
        {
            Dictionary<string, string> keys;
            if (!mSections.TryGetValue(aSection, out keys))
            {
                keys = new Dictionary<string, string>();
                mSections[aSection] = keys;
            }
            // Invariant formatting writes 1.5f as 1.5 and true as True on any device locale, which
            // matches the invariant parse in GetFloat; a null value becomes an empty string.
            keys[aKey] = Convert.ToString(aValue, CultureInfo.InvariantCulture);
        }

        public bool ContainsKey(string aSection, string aKey)
        {
            Dictionary<string, string> keys;
            return mSections.TryGetValue(aSection, out keys) && keys.ContainsKey(aKey);
        }

        public string GetStringWithSection(string aSection, string aKey, string aDefault)
        {
            Dictionary<string, string> keys;
            string value;
            if (mSections.TryGetValue(aSection, out keys) && keys.TryGetValue(aKey, out value))
            {
                return value;
            }
            return aDefault;
        }

        public int GetInt(string aKey, int aDefault)
        {
            return GetInt(string.Empty, aKey, aDefault);
        }

        public int GetInt(string aSection, string aKey, int aDefault)
        {
            int ret;
            string value = GetStringWithSection(aSection, aKey, null);
            // A null value fails to parse, so a missing key gives aDefault; this parse uses the
            // current culture.
            return int.TryParse(value, out ret) ? ret : aDefault;
        }

        public float GetFloat(string aKey, float aDefault)
        {
            float ret;
            // Reads only the unnamed section.
            string value = GetStringWithSection(string.Empty, aKey, null);
            return float.TryParse(value, NumberStyles.Float, CultureInfo.InvariantCulture, out ret) ? ret : aDefault;
        }

        public bool GetBool(string aSection, string aKey, bool aDefault)
        {
            bool ret;
            int number;
            string value = GetStringWithSection(aSection, aKey, null);
            // Accepts true or false in any letter case first, then any integer, where nonzero
            // means true: 2 gives true, 0 gives false, and yes gives aDefault.
            if (bool.TryParse(value, out ret))
            {
                return ret;
            }
            return int.TryParse(value, out number) ? number != 0 : aDefault;
        }
    }
}
