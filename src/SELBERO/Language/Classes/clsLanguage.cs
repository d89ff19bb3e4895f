/*
 * Holds the interface languages and the one that is active. Entry 0 is the built-in default
 * language, whose texts are the callers' own defaults. Every other language is one text file in
 * the language folder named PREFIX_CODE.lng, for example GARDELORLNG_DEU.lng:
 *
 *   [Language]
 *   Code=DEU
 *   Name=Deutsch
 *   [Text]
 *   MSG_DELETE_DEVICE=Gerät <%s1> löschen?
 *   [frmOptions]
 *   frmOptions=Optionen
 *   lblLanguage=Sprache
 *
 * A line "[name]" starts a section, "key=value" adds a text to it (split at the first '='), and
 * blank lines and lines starting with ';' are skipped. The file is read as UTF-8.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace SELBERO.Language.Classes
{
    /// <summary>
    /// Language list with the texts of the selected language
    /// </summary>
    public class clsLanguage
    {
        #region --- Private constants ---
        private const string CSECTION_LANGUAGE = "Language";
        private const string CKEY_CODE = "Code";
        private const string CKEY_NAME = "Name";
        #endregion

        #region --- Private variables ---
        private readonly List<LanguageEntry> m_Languages = new List<LanguageEntry>();
        private int m_SelectedIndex = 0;
        #endregion

        /// <summary>
        /// Reads every language file PREFIX*.lng of the folder; the default language is entry 0.
        /// </summary>
        public clsLanguage(string languagedir, string fileprefix, string defaultcode, string defaultname)
        {
            m_Languages.Add(new LanguageEntry(defaultcode, defaultname, null));
            if (Directory.Exists(languagedir))
            {
                string[] files = Directory.GetFiles(languagedir, fileprefix + "*.lng");
                Array.Sort(files, StringComparer.OrdinalIgnoreCase);
                foreach (string file in files)
                {
                    Dictionary<string, Dictionary<string, string>> sections = ReadLanguageFile(file);
                    string code = GetValue(sections, CSECTION_LANGUAGE, CKEY_CODE, "");
                    if (code != "")
                    {
                        m_Languages.Add(new LanguageEntry(code, GetValue(sections, CSECTION_LANGUAGE, CKEY_NAME, code), sections));
                    }
                }
            }
        }

        #region --- Public functions ---
        /// <summary>
        /// Selects the language with the given code; an unknown code keeps the current one.
        /// </summary>
        public void SetLanguage(string code)
        {
            int index = m_Languages.FindIndex(l => string.Equals(l.Code, code, StringComparison.OrdinalIgnoreCase));
            if (index >= 0)
            {
                m_SelectedIndex = index;
            }
        }

        /// <summary>
        /// Selects the language by its index in LanguageNameList; an index outside the list keeps
        /// the current one.
        /// </summary>
        public void SetLanguage(int index)
        {
            if ((index >= 0) && (index < m_Languages.Count))
            {
                m_SelectedIndex = index;
            }
        }

        /// <summary>
        /// Returns the text of the selected language, or defvalue when it has none.
        /// </summary>
        public string GetString(string section, string key, string defvalue)
        {
            return GetValue(m_Languages[m_SelectedIndex].Sections, section, key, defvalue);
        }
        #endregion

        #region --- Public properties ---
        public int SelectedIndex
        {
            get
            {
                return (m_SelectedIndex);
            }
        }

        /// <summary>
        /// Code of the selected language, e.g. "ENG"
        /// </summary>
        public string LanguageCode
        {
            get
            {
                return (m_Languages[m_SelectedIndex].Code);
            }
        }

        public List<string> LanguageNameList
        {
            get
            {
                return m_Languages.ConvertAll(l => l.Name);
            }
        }
        #endregion

        #region --- Private functions ---
        private static string GetValue(Dictionary<string, Dictionary<string, string>> sections, string section, string key, string defvalue)
        {
            string val = defvalue;
            Dictionary<string, string> texts;
            if ((sections != null) && (key != null) && sections.TryGetValue(section, out texts) && texts.ContainsKey(key))
            {
                val = texts[key];
            }
            return (val);
        }

        private static Dictionary<string, Dictionary<string, string>> ReadLanguageFile(string filename)
        {
            Dictionary<string, Dictionary<string, string>> sections = new Dictionary<string, Dictionary<string, string>>(StringComparer.OrdinalIgnoreCase);
            Dictionary<string, string> texts = null;
            foreach (string fileline in File.ReadAllLines(filename, Encoding.UTF8))
            {
                string line = fileline.Trim();
                if ((line == "") || line.StartsWith(";"))
                {
                    continue;
                }
                if (line.StartsWith("[") && line.EndsWith("]"))
                {
                    string name = line.Substring(1, line.Length - 2).Trim();
                    if (!sections.TryGetValue(name, out texts))
                    {
                        texts = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
                        sections.Add(name, texts);
                    }
                }
                else if ((texts != null) && (line.IndexOf('=') > 0))
                {
                    int index = line.IndexOf('=');
                    texts[line.Substring(0, index).Trim()] = line.Substring(index + 1).Trim();
                }
            }
            return (sections);
        }
        #endregion

        /// <summary>
        /// One language: its code, its display name and its texts by section (null: built in)
        /// </summary>
        private class LanguageEntry
        {
            public LanguageEntry(string code, string name, Dictionary<string, Dictionary<string, string>> sections)
            {
                Code = code;
                Name = name;
                Sections = sections;
            }

            public string Code { get; private set; }
            public string Name { get; private set; }
            public Dictionary<string, Dictionary<string, string>> Sections { get; private set; }
        }
    }
}
