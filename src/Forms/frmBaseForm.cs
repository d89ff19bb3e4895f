/*
 * Base class for the application's forms. In OnLoad it attaches a language helper built from
 * Program.MainClass.Language, passes it the controls excluded from translation, and then calls
 * OnRestoreSettings. On closing it calls OnSaveSettings unless the close was cancelled. Subclasses
 * override the three virtual hooks and register exclusions in their constructors. A nesting
 * counter exposed as ChangeBlocked is raised and lowered by SetChangeBlocked and
 * ResetChangeBlocked.
 */
namespace SELBERO.DeviceSelector.Forms
{
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Threading;
    using System.Windows.Forms;
    using SELBERO.Language.Classes;

    /// <summary>
    /// Basis form with standard calls for changing language and closing/opening the form
    /// </summary>
    public class frmBaseForm : Form
    {
        #region Constructors (public)

        /// <summary>
        /// Constructor
        /// </summary>
        public frmBaseForm() : base()
        {
            
            // Created here so that subclass constructors, which run after this one, can add
            // exclusions before OnLoad.
            this.m_ExcludeTranslateControls = new List<Component>();
        }
        #endregion

        #region Methods (protected)

        protected override void Dispose(bool disposing)
        {
            try
            {
                if (disposing)
                {
                    if (this.m_ControlLanguageHelper != null)
                    {
                        this.m_ControlLanguageHelper.Dispose();
                    }
                }

                // Both fields are cleared whether or not disposing is true; the finally block
                // still lets the base class dispose.
                this.m_ExcludeTranslateControls = null;

                this.m_ControlLanguageHelper = null;

            }
            finally
            {
                /* Call the base class event handler */
                base.Dispose(disposing);
            }
        }

        protected override void OnClosing(System.ComponentModel.CancelEventArgs e)
        {
            // The base runs first so that Closing handlers can set Cancel, and settings are saved
            // only when the close proceeds.
            base.OnClosing(e);

            if (e.Cancel == false)
            {
                this.OnSaveSettings();
            }
        }

        protected override void OnLoad(System.EventArgs e)
        {
            base.OnLoad(e);


            // Without a main class or a language, no translation is attached and OnRestoreSettings
            // is not called.
            if ((Program.MainClass != null) && (Program.MainClass.Language != null))
            {
                this.m_ControlLanguageHelper = new clsControlLanguageHelper(Program.MainClass.Language, this, toolTip, false);
                this.m_ControlLanguageHelper.UpdateLanguage += new System.EventHandler(ControlLanguageHelper_UpdateLanguage);

                Component[] ExcludeControls = null;
                // An empty exclusion list is passed as null rather than as an empty array.
                if (this.m_ExcludeTranslateControls.Count > 0)
                {
                    ExcludeControls = this.m_ExcludeTranslateControls.ToArray();
                }
                this.m_ControlLanguageHelper.Initialize(ExcludeControls);
                // Update runs after Initialize has received the exclusions.
                this.m_ControlLanguageHelper.Update();

                /* Restore all control related settings (e.g. layout) */
                try
                {
                    // Any exception from a subclass restore is swallowed, so the form still
                    // finishes loading.
                    this.OnRestoreSettings();
                }
                catch
                {

                }
            }
        }

        /// <summary>
        /// Forwards the helper's UpdateLanguage event to the OnLanguageUpdate hook.
        /// </summary>
        private void ControlLanguageHelper_UpdateLanguage(object sender, System.EventArgs e)
        {
            this.OnLanguageUpdate();
        }
        #endregion

        #region Properties (public)

        /// <summary>
        /// Null before OnLoad, when no language is available, and after Dispose.
        /// </summary>
        public clsControlLanguageHelper ControlLanguageHelper
        {
            get
            {
                return this.m_ControlLanguageHelper;
            }
        }
        #endregion

        #region Fields (private)

        private ToolTip toolTip;
        private clsControlLanguageHelper m_ControlLanguageHelper = null;
        private List<Component> m_ExcludeTranslateControls = null;
        /// <summary>
        /// Nesting depth. For example, two SetChangeBlocked calls followed by one
        /// ResetChangeBlocked leave ChangeBlocked true.
        /// </summary>
        private int m_ChangeBlocked = 0;

        #endregion

        #region Properties (protected)

        protected bool ChangeBlocked
        {
            get
            {
                return (this.m_ChangeBlocked > 0);
            }
        }

        #endregion

        #region Virtual functions (protected)

        protected virtual void OnLanguageUpdate()
        {
        }

        protected virtual void OnRestoreSettings()
        {
        }

        protected virtual void OnSaveSettings()
        {

        }
        #endregion

        #region Methods (protected)

        /// <summary>
        /// Must be called before OnLoad to take effect; after Dispose the list is null.
        /// </summary>
        protected void AddExcludeTranslateControl(Component ctrl)
        {
            this.m_ExcludeTranslateControls.Add(ctrl);
        }

        protected void SetChangeBlocked()
        {
            System.Threading.Interlocked.Increment(ref this.m_ChangeBlocked);
        }

        protected void ResetChangeBlocked()
        {
            // A reset at zero does nothing, so unmatched resets cannot drive the count below zero.
            if (this.m_ChangeBlocked > 0)
            {
                System.Threading.Interlocked.Decrement(ref this.m_ChangeBlocked);
            }
        }

        #endregion


    }
}
