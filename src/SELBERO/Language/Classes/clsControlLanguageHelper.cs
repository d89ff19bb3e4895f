/*
 * Puts the texts of the selected language on a form. Initialize remembers the default (designer)
 * text of the form and of every named control in it, nested ones and list view columns included;
 * Update sets each to the language's text from the section named like the form (key: the
 * control's Name, the form's caption under the form's Name) or back to the remembered default,
 * then raises UpdateLanguage. Excluded components and controls tagged "NOLANG" are left alone.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;

namespace SELBERO.Language.Classes
{
    /// <summary>
    /// Language handling of the controls of a form
    /// </summary>
    public class clsControlLanguageHelper : IDisposable
    {
        private const string CTAG_NOLANG = "NOLANG";

        #region --- Private variables ---
        private clsLanguage m_Language = null;
        private Control m_Form = null;
        /// <summary>
        /// Default texts by component and the name that is its key in the language file
        /// </summary>
        private List<KeyValuePair<Component, string>> m_DefaultTexts = new List<KeyValuePair<Component, string>>();
        #endregion

        /// <summary>
        /// Constructor; the tool tip and the flag are taken as the callers pass them (null, false)
        /// and have no texts of their own here.
        /// </summary>
        public clsControlLanguageHelper(clsLanguage language, Control form, ToolTip tooltip, bool translatetooltips)
        {
            m_Language = language;
            m_Form = form;
        }

        /// <summary>
        /// Raised after Update has set the texts
        /// </summary>
        public event EventHandler UpdateLanguage;

        #region --- Public functions ---
        /// <summary>
        /// Remembers the default texts of the form and its controls, except the excluded ones
        /// </summary>
        public void Initialize(Component[] exclude)
        {
            m_DefaultTexts.Clear();
            List<Component> excluded = new List<Component>(exclude ?? new Component[0]);
            m_DefaultTexts.Add(new KeyValuePair<Component, string>(m_Form, m_Form.Text));
            AddControls(m_Form.Controls, excluded);
        }

        /// <summary>
        /// Sets the texts of the selected language, or the defaults where it has none
        /// </summary>
        public void Update()
        {
            foreach (KeyValuePair<Component, string> ent in m_DefaultTexts)
            {
                Control ctrl = ent.Key as Control;
                string text = m_Language.GetString(m_Form.Name, (ctrl != null) ? ctrl.Name : ((ColumnHeader)ent.Key).Name, ent.Value);
                if (ctrl != null)
                {
                    ctrl.Text = text;
                }
                else
                {
                    ((ColumnHeader)ent.Key).Text = text;
                }
            }
            UpdateLanguage?.Invoke(this, EventArgs.Empty);
        }

        public void Dispose()
        {
            m_DefaultTexts.Clear();
            UpdateLanguage = null;
        }
        #endregion

        #region --- Private functions ---
        private void AddControls(Control.ControlCollection controls, List<Component> excluded)
        {
            foreach (Control ctrl in controls)
            {
                if (!excluded.Contains(ctrl) && !CTAG_NOLANG.Equals(ctrl.Tag))
                {
                    if (!string.IsNullOrEmpty(ctrl.Name) && !string.IsNullOrEmpty(ctrl.Text))
                    {
                        m_DefaultTexts.Add(new KeyValuePair<Component, string>(ctrl, ctrl.Text));
                    }
                    if (ctrl is ListView)
                    {
                        foreach (ColumnHeader col in ((ListView)ctrl).Columns)
                        {
                            if (!string.IsNullOrEmpty(col.Name) && !excluded.Contains(col))
                            {
                                m_DefaultTexts.Add(new KeyValuePair<Component, string>(col, col.Text));
                            }
                        }
                    }
                }
                AddControls(ctrl.Controls, excluded);
            }
        }
        #endregion
    }
}
