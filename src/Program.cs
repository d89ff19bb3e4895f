/*
 * Creates the shared MainClass, runs it and shuts it down. A failure while constructing it is
 * reported and skips StartApplication. Shutdown runs only when construction succeeded and
 * StartApplication returned normally. Any other exception ends in a box that shows the stack
 * trace. The static MainClass property is how Msg and frmBaseForm reach the running application.
 */
namespace SELBERO.DeviceSelector
{
    using SELBERO.DeviceSelector.Forms;
    using System;
    using System.Windows.Forms;

    /// <summary>
    /// Main start class that handles process startup and execution
    /// </summary>
    static class Program
    {
        #region Properties (public)
        /// <summary>
        /// Stays null until the MainClass constructor completes.
        /// </summary>
        public static MainClass MainClass { get; private set; }

        #endregion
        
        #region Methods (private)

        /// <summary>
        /// Uses a bare MessageBox with no owner and no dependence on MainClass, which may not exist
        /// yet. Only the first inner exception is included, followed by the stack trace.
        /// </summary>
        private static DialogResult ShowError(string func, Exception exception, MessageBoxButtons buttons = MessageBoxButtons.OK, MessageBoxIcon icon = MessageBoxIcon.Asterisk, MessageBoxDefaultButton defbutton = MessageBoxDefaultButton.Button1, string caption = "")
        {
            DialogResult ret = DialogResult.Abort;

            /* Create exception text */
            string text = "Error: " + exception.Message;
            if (exception.InnerException != null)
            {
                text += "\nDetails: " + exception.InnerException.Message;
            }
            text += "\nCallstack: " + exception.StackTrace;

            ret = MessageBox.Show("On executing function \"" + func + "\" an error occured!" + "\n\n" + text, caption, buttons, icon, defbutton);

            return ret;
        }

        #endregion

        #region Methods (public)

        /// <summary>
        /// General entry point for the application
        /// </summary>
        [STAThread]
        static void Main()
        {
            try
            {
                bool startApplication = false;

                // Visual styles and text rendering must be set before any window is created.
                Application.EnableVisualStyles();
                Application.SetCompatibleTextRenderingDefault(false);

                try
                {
                    MainClass = new MainClass();
                    // Set only if the constructor returned without throwing.
                    startApplication = true;
                }
                catch (Exception ex)
                {
                    Program.ShowError("Initializing EdmDocCreator Step 1", ex, MessageBoxButtons.OK, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button1, "");
                }

                if (startApplication)
                {
                    MainClass.StartApplication();
                }

                // Non-null exactly when construction succeeded, because the property is assigned
                // only after the constructor returns.
                if (MainClass != null)
                {
                    MainClass.Shutdown();
                }
            }
            catch(Exception ex)
            {
                // Catches exceptions from StartApplication and Shutdown, so a throw from
                // StartApplication skips Shutdown.
                Program.ShowError("Program execution", ex, MessageBoxButtons.OK, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button1, "");
            }
        }
        #endregion
    }
}
