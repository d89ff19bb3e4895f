/*
 * Shows a modal dialog where the user picks the interface language. Each pick takes effect at
 * once, and the language that was active when the dialog opened comes back unless the dialog
 * closes with OK. FactoryShowDialog creates, shows and disposes the form and tells whether OK
 * closed it. The constructor remembers the current language index, fills the combo box from the
 * language name list and preselects that entry. OnClosing restores the remembered index on any
 * result but OK.
 */
using System;
using System.ComponentModel;
using System.Collections.Generic;
using System.Windows.Forms;

using SELBERO.DeviceSelector.General;

namespace SELBERO.DeviceSelector.Forms
{
    /// Options dialogbox
    public partial class frmOptions : frmBaseForm 
    {
        public static bool FactoryShowDialog(IWin32Window parent = null)
        {
            bool ret = false;
            using (frmOptions frm = new frmOptions())
            {
                frm.ShowDialog(parent);
                // The result is read inside the using block, while the form still exists.
                ret = (frm.DialogResult == DialogResult.OK);
            }
            return ret;
        }
                
        #region Private Members
        /// <summary>
        /// Index of the language that was active when the dialog opened; OnClosing returns to it on
        /// Cancel or Escape.
        /// </summary>
        private int m_LanguageIndex =0;
        #endregion
        /// <summary>
        /// Constructor
        /// </summary>
        private frmOptions()
        {
            // init component
            InitializeComponent();

            AddExcludeTranslateControl(cmbLanguage);
        
            // get language index
            int LanIndex = 0;

            m_LanguageIndex = Program.MainClass.Language.SelectedIndex;

            // add language list into ComboBox
            List<string> list = Program.MainClass.Language.LanguageNameList;

            // Before each Add, Items.Count equals the index the new entry will get, so the match
            // marks the current language. For example, index 2 with three names sets LanIndex to 2
            // on the third pass; an index outside the list leaves entry 0 selected.
            foreach (string language in list)
            {
                // Change the initial dialog
                if (m_LanguageIndex == cmbLanguage.Items.Count)
                {
                    LanIndex = cmbLanguage.Items.Count;
                }

                // add
                cmbLanguage.Items.Add(language);
            }

            cmbLanguage.SelectedIndex = LanIndex;
            // The handler is attached only after the preselection, so setting SelectedIndex above
            // does not call SetLanguage.
            cmbLanguage.SelectedIndexChanged += new EventHandler(cmbLanguage_SelectedIndexChanged);

        }
        /// <summary>
        /// dispose
        /// </summary>
        /// <param name="disposing"></param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// onclosing
        /// </summary>
        /// <param name="e"></param>
        protected override void OnClosing(System.ComponentModel.CancelEventArgs e)
        {
            // if not ok
            if (DialogResult != DialogResult.OK)
            {
                // reset data
                Program.MainClass.Language.SetLanguage(m_LanguageIndex);

            }
            base.OnClosing(e); 
        }

        /// <summary>
        /// language changed
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void cmbLanguage_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The choice is applied while the dialog is still open, so the user sees it at once;
            // OnClosing undoes it unless the result is OK.
            Program.MainClass.Language.SetLanguage(cmbLanguage.SelectedIndex);

            ControlLanguageHelper.Update();
        }



    }
}
