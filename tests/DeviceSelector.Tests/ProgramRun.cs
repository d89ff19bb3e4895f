/*
 * Test helper: starts the program from Program.Main on its own STA thread, as the desktop does,
 * runs a script on the main window once it is shown and then closes it. Meanwhile a timer answers
 * every message box with the next given answer (OK when none is left) and records its text, and
 * hands every other dialog to the dialog script. A run that does not end in time fails.
 * Reset() empties the device list folder and stores English as the language; ProgramData moves
 * the tester's folder and language aside for the test run and puts them back afterwards.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Microsoft.Win32;
using SELBERO.DeviceSelector.General;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace SELBERO.DeviceSelector.Tests
{
    internal class ProgramRun
    {
        private const int CTIMEOUT_MS = 60000;

        private readonly Queue<DialogResult> m_Answers;
        private readonly Action<Form> m_Script;
        private readonly Action<Form> m_DialogScript;
        private readonly HashSet<Form> m_Handled = new HashSet<Form>();
        private Exception m_Error = null;

        /// <summary>
        /// Texts of the message boxes in the order they came up
        /// </summary>
        public readonly List<string> Messages = new List<string>();

        private ProgramRun(Action<Form> script, Action<Form> dialogscript, DialogResult[] answers)
        {
            m_Script = script;
            m_DialogScript = dialogscript;
            m_Answers = new Queue<DialogResult>(answers);
        }

        public static ProgramRun Start(Action<Form> script, Action<Form> dialogscript = null, params DialogResult[] answers)
        {
            ProgramRun run = new ProgramRun(script, dialogscript, answers);
            Thread thread = new Thread(run.Run);
            thread.SetApartmentState(ApartmentState.STA);
            thread.Start();
            Assert.True(thread.Join(CTIMEOUT_MS), "The program did not end in time; messages: " + string.Join(" | ", run.Messages));
            if (run.m_Error != null)
            {
                throw new Exception("The script failed", run.m_Error);
            }
            return run;
        }

        public static T Find<T>(Form form, string name) where T : Control
        {
            return (T)form.Controls.Find(name, true)[0];
        }

        public static void Reset()
        {
            if (Directory.Exists(Consts.DeviceListPath))
            {
                Directory.Delete(Consts.DeviceListPath, true);
            }
            Directory.CreateDirectory(Consts.DeviceListPath);
            RegistryHelper.SetRegValue(Registry.CurrentUser, MainClass.C_REGBASE, "", MainClass.C_LANGUAGE, "ENG");
        }

        private void Run()
        {
            using (System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer())
            {
                timer.Interval = 100;
                timer.Tick += Timer_Tick;
                timer.Start();
                typeof(MainClass).Assembly.GetType("SELBERO.DeviceSelector.Program").GetMethod("Main", BindingFlags.Static | BindingFlags.NonPublic).Invoke(null, null);
            }
        }

        private void Timer_Tick(object sender, EventArgs e)
        {
            List<Form> forms = new List<Form>();
            foreach (Form form in Application.OpenForms)
            {
                forms.Add(form);
            }
            foreach (Form form in forms)
            {
                // the main window's script waits until the boxes of its start are answered
                if (!form.Visible || ((form == Program.MainClass.MainForm) && (forms.Count > 1)) || !m_Handled.Add(form))
                {
                    continue;
                }
                if (form.GetType().Name == "MessageBoxForm")
                {
                    Messages.Add((string)form.GetType().GetField("msgbox_text", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(form));
                    form.DialogResult = (m_Answers.Count > 0) ? m_Answers.Dequeue() : DialogResult.OK;
                }
                else if (form == Program.MainClass.MainForm)
                {
                    form.BeginInvoke(new Action(() => RunScript(form, m_Script, true)));
                }
                else if (m_DialogScript != null)
                {
                    form.BeginInvoke(new Action(() => RunScript(form, m_DialogScript, false)));
                }
            }
        }

        private void RunScript(Form form, Action<Form> script, bool close)
        {
            try
            {
                script(form);
            }
            catch (Exception ex)
            {
                m_Error = m_Error ?? ex;
            }
            if (close || (m_Error != null))
            {
                form.Close();
            }
        }
    }

    /// <summary>
    /// Keeps the tester's device list folder and language out of the way of the tests
    /// </summary>
    public class ProgramData : IDisposable
    {
        private readonly string m_Backup = Consts.DeviceListPath + ".tests-backup";
        private readonly object m_Language = RegistryHelper.GetRegValue(Registry.CurrentUser, MainClass.C_REGBASE, "", MainClass.C_LANGUAGE, "ENG");

        public ProgramData()
        {
            if (Directory.Exists(Consts.DeviceListPath))
            {
                Directory.Move(Consts.DeviceListPath, m_Backup);
            }
        }

        public void Dispose()
        {
            if (Directory.Exists(Consts.DeviceListPath))
            {
                Directory.Delete(Consts.DeviceListPath, true);
            }
            if (Directory.Exists(m_Backup))
            {
                Directory.Move(m_Backup, Consts.DeviceListPath);
            }
            RegistryHelper.SetRegValue(Registry.CurrentUser, MainClass.C_REGBASE, "", MainClass.C_LANGUAGE, m_Language);
        }
    }

    [CollectionDefinition("Program")]
    public class ProgramCollection : ICollectionFixture<ProgramData>
    {
    }
}
