/*
 * Wraps MessageBox.Show so dialogs get the product name as caption by default and, where one
 * exists, an owner window. The overloads funnel into one another: the enum overload resolves its
 * text through Program.MainClass.GetText, the string overload adds the main form as owner, and the
 * owner overload makes the actual MessageBox call. GetExceptionMessage flattens an exception chain
 * into one string. ShowError merges a context text, an error text and that chain into a single
 * message, capped at 5000 characters, and shows it through the owner overload.
 */
namespace SELBERO.DeviceSelector
{
    using SELBERO.DeviceSelector.Forms;
    using System;
    using System.Windows.Forms;

    /// <summary>
    /// Global class to handle message boxes
    /// </summary>
    public static class Msg
    {
        #region Methods (public)

        /// <summary>
        /// Return exception messages including inner execptions
        /// </summary>
        /// <param name="exception">Exception object</param>
        /// <param name="singleline">Show exceptions in single line (true), or with multible lines (false)</param>
        public static string GetExceptionMessage(Exception exception, Boolean singleline = false)
        {
            // A null exception yields this empty string.
            string exceptionString = "";
            if (exception != null)
            {
                if (!singleline)
                {
                    exceptionString += "Error: ";
                }
                exceptionString += exception.Message;
                System.Exception innerEx = exception.InnerException;
                // At most four inner exceptions are appended and deeper ones are dropped. For
                // Outer→A→B the multiline form is "Error: Outer\nDetails: A / B" and the
                // single-line form is "Outer / A / B".
                int limit = 4;
                while ((innerEx != null) && (limit > 0))
                {
                    // Only the first inner message gets the mode-dependent separator; every later
                    // one is joined with " / ".
                    if (limit == 4)
                    {
                        if (!singleline)
                        {
                            exceptionString += "\nDetails: ";
                        }
                        else
                        {
                            exceptionString += " / ";
                        }
                    }
                    else
                    {
                        exceptionString += " / ";
                    }
                    exceptionString += innerEx.Message;
                    innerEx = innerEx.InnerException;
                    limit--;
                }
            }

            return exceptionString;
        }

        /// <summary>
        /// Message box with formated string and custom error text
        /// </summary>
        public static DialogResult Show(enumText text, string fillstring, MessageBoxButtons buttons = MessageBoxButtons.OK, MessageBoxIcon icon = MessageBoxIcon.Asterisk, MessageBoxDefaultButton defbutton = MessageBoxDefaultButton.Button1, string caption = "", bool logflag = false)
        {
            // The enum and fill string are turned into text by the main class, so
            // Program.MainClass must already exist here.
            return Show(Program.MainClass.GetText(text, fillstring), buttons, icon, defbutton, caption, logflag);
        }

        /// <summary>
        /// Message box with program form as parent 
        /// </summary>
        public static DialogResult Show(string text, MessageBoxButtons buttons = MessageBoxButtons.OK, MessageBoxIcon icon = MessageBoxIcon.Asterisk, MessageBoxDefaultButton defbutton = MessageBoxDefaultButton.Button1, string caption = "", bool logflag = false)
        {
            // If MainForm is null, the owner overload falls back to an ownerless box.
            return Show(Program.MainClass.MainForm, text, buttons, icon, defbutton, caption, logflag);
        }

        /// <summary>
        /// Message box with form as parent 
        /// </summary>
        public static DialogResult Show(IWin32Window owner, string text, MessageBoxButtons buttons = MessageBoxButtons.OK, MessageBoxIcon icon = MessageBoxIcon.Asterisk, MessageBoxDefaultButton defbutton = MessageBoxDefaultButton.Button1, string caption = "", bool logflag = false)
        {
            DialogResult res = DialogResult.Cancel;

            // An empty caption becomes Application.ProductName, so callers can omit it.
            if (caption == "")
            {
                caption = Application.ProductName;
            }

            if (owner != null)
            {
                res = MessageBox.Show(owner, text, caption, buttons, icon, defbutton);
            }
            else
            {
                res = MessageBox.Show(text, caption, buttons, icon, defbutton);
            }

            return res;
        }

        /// <summary>
        /// Message box with specific parent, error text, exception and caption
        /// </summary>
        public static DialogResult ShowError(IWin32Window parent, string func, string text = "", string errortext = "", Exception exception = null, MessageBoxButtons buttons = MessageBoxButtons.OK, MessageBoxIcon icon = MessageBoxIcon.Asterisk, MessageBoxDefaultButton defbutton = MessageBoxDefaultButton.Button1, string caption = "")
        {
            DialogResult res = DialogResult.Cancel;

            // With no error text and no exception, the context text is promoted to error text, so
            // ShowError(form, "f", "Disk full") still shows "Disk full".
            if ((errortext == "") && (exception == null))
            {
                errortext = text;
                text = "";
            }

            // This is reached false only when text, error text and exception are all empty; then
            // nothing is shown and Cancel is returned.
            if ((errortext != "") || (exception != null))
            {
                if (exception != null)
                {
                    if (errortext != "")
                    {
                        errortext += " ";
                    }
                    // The chain is added in multiline form, with its "Error: " prefix, after a
                    // separating space.
                    errortext += GetExceptionMessage(exception);
                }

                if (text != "")
                {
                    // The context text goes last in parentheses. For example, text "Saving", error
                    // text "Failed" and an exception "IO" give "Failed Error: IO (Saving)".
                    text = " (" + text + ")";
                }

                text = errortext + text;

                /* Limit messages to a reasonable size */
                if (text.Length > 5000)
                {
                    // Only the first 5000 characters are kept.
                    text = text.Substring(0, 5000);
                }

                // An empty caption resolves to the product name.
                res = Show(parent, text, buttons, icon, defbutton, caption);
            }

            return res;
        }

        /// <summary>
        /// Message box with general program form as parent and specific exception, caption
        /// </summary>
        public static DialogResult ShowError(string func, Exception exception = null, MessageBoxButtons buttons = MessageBoxButtons.OK, MessageBoxIcon icon = MessageBoxIcon.Asterisk, MessageBoxDefaultButton defbutton = MessageBoxDefaultButton.Button1, string caption = "")
        {
            // A null parent gives an ownerless message box.
            return ShowError(null, func, "", "", exception, buttons, icon, defbutton, caption);
        } 
        #endregion
    }
}
