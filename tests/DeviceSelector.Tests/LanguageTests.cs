/*
 * Tests the language files of clsLanguage and how clsControlLanguageHelper puts their texts on a
 * form. Each test gets its own temporary folder, which the constructor fills with three language
 * files and Dispose deletes. Only the file with the right prefix and a Code entry is loaded, so
 * the list is the default English followed by French. The tests switch the language by code or
 * index, look up strings with a fallback, and swap a form's texts back and forth.
 */
using System;
using System.IO;
using System.Windows.Forms;
using SELBERO.Language.Classes;
using Xunit;

namespace SELBERO.DeviceSelector.Tests
{
    /// <summary>
    /// The rules of the language files and of putting their texts on a form
    /// </summary>
    public class LanguageTests : IDisposable
    {
        /// <summary>
        /// A new GUID folder for each test instance keeps the tests from seeing each other's files.
        /// </summary>
        private readonly string m_Dir = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());
        private readonly clsLanguage m_Language;

        public LanguageTests()
        {
            Directory.CreateDirectory(m_Dir);
            // The value "a=b" holds an equals sign; the test at 48 expects it whole, so a line is
            // split only at its first '='. The comment line and the empty line must not break
            // loading.
            File.WriteAllLines(Path.Combine(m_Dir, "TESTLNG_FRA.lng"), new[] { "; a comment", "[Language]", "Code=FRA", "Name=Français", "", "[frmTest]", "frmTest=Essai", "lblText=a=b", "colName=Nom", "lblFixed=Fixe", "[Text]", "MSG_X=x" });
            // Has the prefix but no Code, so the test at 35 expects it not to be listed.
            File.WriteAllLines(Path.Combine(m_Dir, "TESTLNG_XXX.lng"), new[] { "[Language]", "Name=Without code" });
            // Has a Code but another prefix, so it is not listed either.
            File.WriteAllText(Path.Combine(m_Dir, "OTHER_ITA.lng"), "[Language]\nCode=ITA\n");
            // ENG/English is the built-in default and comes first in LanguageNameList.
            m_Language = new clsLanguage(m_Dir, "TESTLNG", "ENG", "English");
        }

        public void Dispose()
        {
            Directory.Delete(m_Dir, true);
        }

        [Fact]
        public void Files_OnlyThoseOfThePrefixWithACodeFollowTheDefault()
        {
            Assert.Equal(new[] { "English", "Français" }, m_Language.LanguageNameList);
            Assert.Equal("ENG", m_Language.LanguageCode);
            // English has no file, so any lookup falls back to the given default.
            Assert.Equal("default", m_Language.GetString("frmTest", "lblText", "default"));
        }

        [Fact]
        public void SetLanguage_UnknownCodeOrIndexKeepsTheCurrentOne()
        {
            // Lower-case "fra" still selects French (index 1). The two calls after it, with an
            // unloaded code and an index past the list, leave French in place.
            m_Language.SetLanguage("fra");
            m_Language.SetLanguage("ITA");
            m_Language.SetLanguage(2);

            Assert.Equal(1, m_Language.SelectedIndex);
            Assert.Equal("a=b", m_Language.GetString("frmTest", "lblText", "default"));
            // A missing key and a missing section both fall back to the default.
            Assert.Equal("default", m_Language.GetString("frmTest", "lblMissing", "default"));
            Assert.Equal("default", m_Language.GetString("frmOther", "lblText", "default"));
        }

        [Fact]
        public void ControlHelper_SetsTheLanguageSkipsNolangAndRestoresTheDesignerTexts()
        {
            using (Form form = new Form { Name = "frmTest", Text = "Test" })
            {
                Label text = new Label { Name = "lblText", Text = "Text" };
                // The NOLANG tag keeps "Fixed" although the file has lblFixed=Fixe.
                Label fix = new Label { Name = "lblFixed", Text = "Fixed", Tag = "NOLANG" };
                ListView list = new ListView();
                // A column header is not a Control, yet it must get "Nom". The labels sit inside a
                // panel, so the helper has to walk nested controls.
                ColumnHeader col = list.Columns.Add("colName", "Name");
                Panel panel = new Panel();
                panel.Controls.AddRange(new Control[] { text, fix, list });
                form.Controls.Add(panel);
                clsControlLanguageHelper helper = new clsControlLanguageHelper(m_Language, form, null, false);
                int updates = 0;
                // One event is expected for each Update call, 2 in all.
                helper.UpdateLanguage += (sender, e) => updates++;
                // Called before any switch. Because English has no file, the test at 77 can only
                // pass if the designer texts are restored.
                helper.Initialize(null);

                m_Language.SetLanguage("FRA");
                helper.Update();
                string french = string.Join("|", form.Text, text.Text, fix.Text, col.Text);
                m_Language.SetLanguage("ENG");
                helper.Update();

                Assert.Equal("Essai|a=b|Fixed|Nom", french);
                Assert.Equal("Test|Text|Fixed|Name", string.Join("|", form.Text, text.Text, fix.Text, col.Text));
                Assert.Equal(2, updates);
            }
        }
    }
}
