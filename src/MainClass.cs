using System;
using System.Text;
using System.Windows.Forms;
using System.IO;
using Microsoft.Win32;
using SELBERO.Language.Classes;
using SELBERO.DeviceSelector.Forms;
using SELBERO.DeviceSelector.General;
using SELBERO.DeviceSelector.Extensions;

namespace SELBERO.DeviceSelector
{
    public class MainClass
    {
        #region --- public consts --- 
        public const string C_REGBASE = "Software\\Dordevel+Quadalio\\SelbeRo\\GardeLor";
        public const string C_LANGUAGE = "Language";
        #endregion

        #region --- public properties ---
        /// <summary>
        /// Show the update hint
        /// </summary>
        public bool ShowUpdateHint
        {
            get;set;
        } = false;
        #endregion

        public MainClass()
        {
        }

        /// <summary>
        /// Function to get text from clsLanguage class
        /// </summary>
        /// <param name="text">Enumerated text field</param>
        /// <returns>String corresponding language</returns>
        public string GetText(enumText text, string filltext = null)
        {
            // The enum description is the fallback when no language is loaded or the key is
            // missing.
            string def_text = text.GetDescription();

            if (Program.MainClass.Language != null)
            {
                def_text = Program.MainClass.Language.GetString("Text", text.ToString(), def_text);
            }
            if (!string.IsNullOrEmpty(filltext))
            {
                def_text = FillString(def_text, filltext);
            }
            return def_text;
        }

        private string FillString(string text, string filltext)
        {
            return FillString(text, filltext.Split(new char[] { '|' }));
        }

        /// <summary>
        /// "\n" written as a literal pair in the language file becomes a real newline. Placeholders
        /// %s1, %s2 … take the '|'-separated parts in order. The highest is replaced first, so %s1
        /// does not match the start of %s10.
        /// </summary>
        private string FillString(string text, string[] filltext)
        {
            text = text.Replace("\\n", "\n");

            for (int i = filltext.Length; i > 0; i--)
            {
                text = text.Replace("%s"+i.ToString(), filltext[i - 1]);
            }
            return (text);
        }

        public void Shutdown()
        {
            MainForm = null;
        }

        public void StartApplication()
        {
            // load the language
            Language = new clsLanguage(Path.GetDirectoryName(Application.ExecutablePath), "GARDELORLNG", "ENG", "English");
            // The saved language code is read from the user's registry and defaults to "ENG".
            Language.SetLanguage(RegistryHelper.GetRegValue(Registry.CurrentUser, C_REGBASE, "", C_LANGUAGE, "ENG").ToString());
            // show the form
            MainForm = new frmMain();
            // Blocks until the main form closes.
            Application.Run(MainForm);
        }

        #region --- public properties ---
        /// <summary>
        /// Return the main form of the application
        /// </summary>
        public Form MainForm
        {
            get;private set;
        }

        /// <summary>
        /// Return the current loaded clsLanguage class
        /// </summary>
        public clsLanguage Language
        {
            get;private set;
        }
        #endregion
    }
}
