/*
 * Parses INI text into ordered sections and keys, serves string, int and float lookups with a
 * caller-given default, and writes the content back as bytes. LoadStr clears all state and sends
 * every parsed pair through SetString, the method callers use too. As a result, m_lisSections and
 * m_dicKeys (first-seen order) and m_dicValues (the values) stay in step. GetSerialBytes walks the
 * order lists and looks each value up.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;

namespace Utilities
{
    /// <summary>
    /// INI text: "[section]" lines, then "key=value" lines. The key is trimmed; the value keeps
    /// everything after the first '=' (TAB separated columns included) less surrounding spaces and
    /// line-end characters. Lines without '=' are ignored, a repeated key keeps its last value,
    /// and keys before any section belong to section "". Each Load replaces what was loaded
    /// before. Text is UTF-8 (a leading BOM is skipped).
    /// </summary>
    public class ConfFileReader
    {
        private const string TAG = "ConfFileReader ";
        /// <summary>
        /// Only spaces, CR and LF are trimmed from values, so a tab at either end stays: a line
        /// "a=&lt;TAB&gt;x&lt;TAB&gt;" keeps both tabs in its value, while the key goes through
        /// Trim() and loses all whitespace.
        /// </summary>
        private static readonly char[] VALUE_TRIM = new char[] { ' ', '\r', '\n' };

        // 段名 -> (键 -> 值)，保留文件中的顺序
        private List<string> m_lisSections = new List<string>();
        /// <summary>
        /// Every section in m_lisSections has an entry here and in m_dicValues, because only
        /// SetString adds them and it adds all three together. GetSerialBytes indexes this
        /// dictionary without checking.
        /// </summary>
        private Dictionary<string, List<string>> m_dicKeys = new Dictionary<string, List<string>>();
        private Dictionary<string, Dictionary<string, string>> m_dicValues = new Dictionary<string, Dictionary<string, string>>();

        public void Load(byte[] data)
        {
            LoadStr(data == null ? string.Empty : Encoding.UTF8.GetString(data));
        }

        public void LoadStr(string text)
        {
            m_lisSections.Clear();
            m_dicKeys.Clear();
            m_dicValues.Clear();
            if (string.IsNullOrEmpty(text))
            {
                return;
            }
            if (text[0] == '\uFEFF')
            {
                text = text.Substring(1);
            }
            string section = string.Empty;
            // Splitting on LF alone also handles CRLF text: the leftover CR is removed by Trim for
            // headers and keys and by VALUE_TRIM for values.
            string[] lines = text.Split('\n');
            for (int i = 0; i < lines.Length; i++)
            {
                string line = lines[i];
                string trimmed = line.Trim();
                // A header needs a leading '[' and some ']' after it, and text after the first ']'
                // is ignored, so "[ net ] x" selects "net". A line like "[a=b" has no ']' and is
                // read as key "[a" with value "b".
                if (trimmed.StartsWith("[", StringComparison.Ordinal) && trimmed.IndexOf(']') > 0)
                {
                    section = trimmed.Substring(1, trimmed.IndexOf(']') - 1).Trim();
                    continue;
                }
                // The split is at the first '=' of the untrimmed line, so "a=b=c" gives key "a"
                // and value "b=c".
                int index = line.IndexOf('=');
                if (index < 0)
                {
                    continue;
                }
                string key = line.Substring(0, index).Trim();
                if (key.Length == 0)
                {
                    continue;
                }
                // Because this goes through SetString, a repeated key overwrites the value but
                // keeps the position where it first appeared.
                SetString(section, key, line.Substring(index + 1).Trim(VALUE_TRIM));
            }
        }

        public string GetString(string section, string key, string dfValue)
        {
            Dictionary<string, string> dicSection;
            string value;
            if (m_dicValues.TryGetValue(section, out dicSection) && dicSection.TryGetValue(key, out value))
            {
                return value;
            }
            return dfValue;
        }

        public int GetInt(string section, string key, int dfValue)
        {
            int value;
            string str = GetString(section, key, null);
            // Integer style allows surrounding whitespace and a leading sign; the extra Trim also
            // removes tabs that VALUE_TRIM left. Thousands separators, hex and out-of-range text
            // are rejected, so "1,000", "0x10" and "3000000000" all give dfValue.
            if (str != null && int.TryParse(str.Trim(), NumberStyles.Integer, CultureInfo.InvariantCulture, out value))
            {
                return value;
            }
            return dfValue;
        }

        public float GetFloat(string section, string key, float dfValue)
        {
            float value;
            string str = GetString(section, key, null);
            if (str != null && float.TryParse(str.Trim(), NumberStyles.Float, CultureInfo.InvariantCulture, out value))
            {
                return value;
            }
            return dfValue;
        }

        /// <summary>
        /// A key is added to the order list only when it is new, so overwriting never moves it. A
        /// null strValue is stored as it is: GetString then returns null rather than dfValue, and
        /// GetSerialBytes writes "key=".
        /// </summary>
        public void SetString(string section, string key, string strValue)
        {
            Dictionary<string, string> dicSection;
            if (!m_dicValues.TryGetValue(section, out dicSection))
            {
                dicSection = new Dictionary<string, string>();
                m_dicValues[section] = dicSection;
                m_dicKeys[section] = new List<string>();
                m_lisSections.Add(section);
            }
            if (!dicSection.ContainsKey(key))
            {
                m_dicKeys[section].Add(key);
            }
            dicSection[key] = strValue;
        }

        public void SetInt(string section, string key, int iValue)
        {
            SetString(section, key, iValue.ToString(CultureInfo.InvariantCulture));
        }

        /// <summary>
        /// The content written back as INI text (UTF-8), sections and keys in their first-seen order.
        /// </summary>
        public byte[] GetSerialBytes()
        {
            StringBuilder sb = new StringBuilder();
            for (int i = 0; i < m_lisSections.Count; i++)
            {
                string section = m_lisSections[i];
                // The header is left out only for a "" section listed first, which is where keys
                // before any header land, so those keys are written without a header, as LoadStr
                // reads them. A "" section created later, say by SetString("", ...) after another
                // section, is written as "[]", which LoadStr reads back as "".
                if (section.Length > 0 || i > 0)
                {
                    sb.Append('[').Append(section).Append("]\r\n");
                }
                List<string> keys = m_dicKeys[section];
                for (int k = 0; k < keys.Count; k++)
                {
                    sb.Append(keys[k]).Append('=').Append(m_dicValues[section][keys[k]]).Append("\r\n");
                }
            }
            return Encoding.UTF8.GetBytes(sb.ToString());
        }
    }
}
