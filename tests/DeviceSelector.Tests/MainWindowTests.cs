/*
 * Runs the real program through ProgramRun and checks the main window. The tests cover listing
 * devices, saving check marks, deleting devices and groups, importing zip packages, changing the
 * language in the options, the about box and the closing hint. Each test writes DEVICELIST into
 * Consts.DeviceListPath, which Reset clears in the constructor. It then starts the program with a
 * script for the main window, an optional dialog script and the answers for the message boxes.
 * Afterwards it asserts on the recorded message texts and the saved XML. Expected messages come
 * from GetText, so they follow the language in use.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Windows.Forms;
using System.Xml;
using Ionic.Zip;
using Microsoft.Win32;
using SELBERO.DeviceSelector.General;
using Xunit;

namespace SELBERO.DeviceSelector.Tests
{
    /// <summary>
    /// What the main window does, each run from the program's start
    /// </summary>
    [Collection("Program")]
    public class MainWindowTests
    {
        /// <summary>
        /// Active and ungrouped, with an icon that the tests write.
        /// </summary>
        private const string CSENSOR = "<DEVICE ID=\"dev-1\" Name=\"Sensor P1\" Vendor=\"Vendor A\" Group=\"\" VersionDate=\"2024-05-01\" Active=\"1\" DeviceIcon=\"icon.png\" />";
        /// <summary>
        /// Inactive, in group Radar, pointing to an icon file that is never written.
        /// </summary>
        private const string CRADAR2 = "<DEVICE ID=\"dev-2\" Name=\"Radar L2\" Vendor=\"Vendor B\" Group=\"Radar\" VersionDate=\"2023-01-15\" Active=\"0\" DeviceIcon=\"missing.png\" />";
        /// <summary>
        /// Same group and date as CRADAR2 but with no icon attribute.
        /// </summary>
        private const string CRADAR3 = "<DEVICE ID=\"dev-3\" Name=\"Radar L3\" Vendor=\"Vendor B\" Group=\"Radar\" VersionDate=\"2023-01-15\" Active=\"1\" />";

        private static readonly string DeviceListFile = Path.Combine(Consts.DeviceListPath, DeviceDescriptorList.CDEVICELISTFILE);

        public MainWindowTests()
        {
            // Starts each test from an empty device folder with English stored in the registry.
            ProgramRun.Reset();
        }

        private static void WriteDeviceList(string dir, params string[] devices)
        {
            Directory.CreateDirectory(dir);
            // The device elements are joined as raw text, so a test can slip in other nodes such
            // as a comment.
            File.WriteAllText(Path.Combine(dir, DeviceDescriptorList.CDEVICELISTFILE), "<?xml version=\"1.0\" encoding=\"utf-8\"?><DEVICES>" + string.Join("", devices) + "</DEVICES>");
        }

        private static void WriteIcon(string devicedir)
        {
            Directory.CreateDirectory(devicedir);
            // A blank 16x16 PNG saved as icon.png, the name CSENSOR's DeviceIcon uses.
            using (Bitmap bmp = new Bitmap(16, 16))
            {
                bmp.Save(Path.Combine(devicedir, "icon.png"), ImageFormat.Png);
            }
        }

        /// <summary>
        /// Names of the devices in DEVICELIST.XML with their Active attribute, e.g. "Sensor P1=1"
        /// </summary>
        private static string SavedDevices()
        {
            XmlDocument xdoc = new XmlDocument();
            xdoc.Load(DeviceListFile);
            string ret = "";
            foreach (XmlElement el in xdoc.DocumentElement.SelectNodes("DEVICE"))
            {
                // For example, two devices give "Sensor P1=0, Radar L2=1", with no separator
                // before the first.
                ret += ((ret == "") ? "" : ", ") + el.GetAttribute("Name") + "=" + el.GetAttribute("Active");
            }
            return ret;
        }

        private static ListView Devices(Form form)
        {
            // Searches nested controls and takes the first match.
            return ProgramRun.Find<ListView>(form, "lvDevices");
        }

        private static void Select(Form form, params int[] indices)
        {
            foreach (int index in indices)
            {
                // Selects each index in turn without clearing earlier selections, so several
                // indices give a multiple selection.
                Devices(form).Items[index].Selected = true;
            }
        }

        private static string Text(enumText text, string fill)
        {
            // Fills the message's placeholder with fill, giving the same text the program shows.
            return Program.MainClass.GetText(text, fill);
        }

        [Fact]
        public void Start_ListsEveryDeviceWithItsIcon()
        {
            // The comment node between the devices must not become a row; the test expects exactly
            // two.
            WriteDeviceList(Consts.DeviceListPath, CSENSOR, "<!-- radar --> ", CRADAR2);
            WriteIcon(Path.Combine(Consts.DeviceListPath, "dev-1"));
            string[] rows = null;

            ProgramRun run = ProgramRun.Start(form =>
            {
                rows = new string[Devices(form).Items.Count];
                for (int i = 0; i < rows.Length; i++)
                {
                    ListViewItem item = Devices(form).Items[i];
                    // A row reads name|vendor|group|date|checked|has image, e.g. "Radar L2|Vendor
                    // B|Radar|2023-01-15|False|False". Active maps to the check box, and the
                    // missing icon gives no image.
                    rows[i] = string.Join("|", item.SubItems[0].Text, item.SubItems[1].Text, item.SubItems[2].Text, item.SubItems[3].Text, item.Checked, item.ImageIndex >= 0);
                }
            });

            Assert.Empty(run.Messages);
            Assert.Equal(new[] { "Sensor P1|Vendor A||2024-05-01|True|True", "Radar L2|Vendor B|Radar|2023-01-15|False|False" }, rows);
        }

        [Fact]
        public void Start_WithoutDeviceList_ShowsLoadErrorAndEmptyList()
        {
            // Starts at -1 so that a script that never ran differs from an empty list.
            int count = -1;

            ProgramRun run = ProgramRun.Start(form => count = Devices(form).Items.Count);

            Assert.Contains("not found", Assert.Single(run.Messages));
            Assert.Equal(0, count);
        }

        [Fact]
        public void CheckingDevices_SavesActiveAtOnce()
        {
            WriteDeviceList(Consts.DeviceListPath, CSENSOR, CRADAR2);
            string saved = null;

            ProgramRun run = ProgramRun.Start(form =>
            {
                // The file is read inside the script, right after the clicks, so each check change
                // must be saved at once.
                Devices(form).Items[0].Checked = false;
                Devices(form).Items[1].Checked = true;
                saved = SavedDevices();
            });

            Assert.Empty(run.Messages);
            Assert.Equal("Sensor P1=0, Radar L2=1", saved);
        }

        [Fact]
        public void CheckingDevice_WhenSaveFails_ShowsErrorAndPutsCheckBack()
        {
            WriteDeviceList(Consts.DeviceListPath, CSENSOR);
            bool check = false;

            ProgramRun run = ProgramRun.Start(form =>
            {
                // a folder in place of the file makes the save fail
                File.Delete(DeviceListFile);
                // A folder at the file's path makes writing the list fail.
                Directory.CreateDirectory(DeviceListFile);
                Devices(form).Items[0].Checked = false;
                // Read back at once, because the program is expected to restore the check mark
                // after the failed save.
                check = Devices(form).Items[0].Checked;
            });

            // Only the first 20 characters of the expected text are compared, so whatever is
            // filled in or appended after them does not matter.
            Assert.StartsWith(Text(enumText.MSG_CHANGESTATE_FAILED, "").Substring(0, 20), Assert.Single(run.Messages));
            Assert.True(check);
        }

        [Fact]
        public void Delete_Device_AsksForItAndRemovesItWithItsFolder()
        {
            WriteDeviceList(Consts.DeviceListPath, CSENSOR, CRADAR2);
            WriteIcon(Path.Combine(Consts.DeviceListPath, "dev-1"));
            int count = -1;

            ProgramRun run = ProgramRun.Start(form =>
            {
                // The Yes answer confirms the single question; afterwards one row remains and the
                // icon folder of dev-1 is gone.
                Select(form, 0);
                ProgramRun.Find<Button>(form, "btDelete").PerformClick();
                count = Devices(form).Items.Count;
            }, null, DialogResult.Yes);

            Assert.Equal(new[] { Text(enumText.MSG_DELETE_DEVICE, "Sensor P1") }, run.Messages);
            Assert.Equal(1, count);
            Assert.Equal("Radar L2=0", SavedDevices());
            Assert.False(Directory.Exists(Path.Combine(Consts.DeviceListPath, "dev-1")));
        }

        [Fact]
        public void Delete_Group_AsksForTheGroupAndRemovesAllItsDevices()
        {
            WriteDeviceList(Consts.DeviceListPath, CSENSOR, CRADAR2, CRADAR3);

            ProgramRun run = ProgramRun.Start(form =>
            {
                // Index 1 is Radar L2, a grouped device, so the question names the group and both
                // Radar devices go.
                Select(form, 1);
                ProgramRun.Find<Button>(form, "btDelete").PerformClick();
            }, null, DialogResult.Yes);

            Assert.Equal(new[] { Text(enumText.MSG_DELETE_GROUP, "Radar") }, run.Messages);
            Assert.Equal("Sensor P1=1", SavedDevices());
        }

        [Fact]
        public void Delete_Several_AsksOnceAndNoKeepsThem()
        {
            WriteDeviceList(Consts.DeviceListPath, CSENSOR, CRADAR2);
            int count = -1;

            ProgramRun run = ProgramRun.Start(form =>
            {
                // Two rows ask one shared question; the No answer leaves both rows and the file
                // untouched.
                Select(form, 0, 1);
                ProgramRun.Find<Button>(form, "btDelete").PerformClick();
                count = Devices(form).Items.Count;
            }, null, DialogResult.No);

            Assert.Equal(new[] { Text(enumText.MSG_DELETE_SELECTED_GROUPS, null) }, run.Messages);
            Assert.Equal(2, count);
            Assert.Equal("Sensor P1=1, Radar L2=0", SavedDevices());
        }

        [Fact]
        public void Delete_WhenSaveFails_ShowsError()
        {
            WriteDeviceList(Consts.DeviceListPath, CSENSOR);

            ProgramRun run = ProgramRun.Start(form =>
            {
                File.Delete(DeviceListFile);
                Directory.CreateDirectory(DeviceListFile);
                Select(form, 0);
                ProgramRun.Find<Button>(form, "btDelete").PerformClick();
            }, null, DialogResult.Yes);

            // The delete question comes first and the failure message second.
            Assert.Equal(2, run.Messages.Count);
            Assert.StartsWith(Text(enumText.MSG_DELETE_FAILED, "").Substring(0, 20), run.Messages[1]);
        }

        /// <summary>
        /// Writes a device package with the given devices and an icon folder for each ID
        /// </summary>
        private static string WritePackage(params string[] devices)
        {
            // The package is built in a GUID folder; the zip is saved next to it and the folder is
            // deleted.
            string dir = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());
            WriteDeviceList(dir, devices);
            XmlDocument xdoc = new XmlDocument();
            xdoc.Load(Path.Combine(dir, DeviceDescriptorList.CDEVICELISTFILE));
            string filename = dir + ".zip";
            using (ZipFile zip = new ZipFile())
            {
                // The list goes to the zip's root, and each device folder is stored under its ID.
                zip.AddFile(Path.Combine(dir, DeviceDescriptorList.CDEVICELISTFILE), "");
                foreach (XmlElement el in xdoc.DocumentElement.SelectNodes("DEVICE"))
                {
                    WriteIcon(Path.Combine(dir, el.GetAttribute("ID")));
                    zip.AddDirectory(Path.Combine(dir, el.GetAttribute("ID")), el.GetAttribute("ID"));
                }
                zip.Save(filename);
            }
            Directory.Delete(dir, true);
            return filename;
        }

        private static ProgramRun Import(string package, params DialogResult[] answers)
        {
            try
            {
                // ImportPackage is called on the main window with the package path.
                return ProgramRun.Start(form => ((Forms.frmMain)form).ImportPackage(package), null, answers);
            }
            finally
            {
                // The package is removed even when Start throws.
                File.Delete(package);
            }
        }

        [Fact]
        public void Import_AddsDevicesAndGroupsWithTheirFolders()
        {
            WriteDeviceList(Consts.DeviceListPath, CSENSOR);

            // L2 and L3 are new in group Radar, and Sensor P9 with dev-9 is new. The one expected
            // message reports the group once, then the ungrouped device after "\n".
            ProgramRun run = Import(WritePackage(CRADAR2, CRADAR3, CSENSOR.Replace("Sensor P1", "Sensor P9").Replace("dev-1", "dev-9")));

            Assert.Equal(new[] { Text(enumText.MSG_GROUP_ADDED, "Radar") + "\n" + Text(enumText.MSG_DEVICE_ADDED, "Sensor P9") }, run.Messages);
            Assert.Equal("Sensor P1=1, Radar L2=0, Radar L3=1, Sensor P9=1", SavedDevices());
            Assert.True(File.Exists(Path.Combine(Consts.DeviceListPath, "dev-9", "icon.png")));
        }

        [Fact]
        public void Import_WhenNewerIsInstalled_YesUpdates()
        {
            // The installed Sensor P1 is dated 2025 and the package's copy 2024. The package copy
            // has ID dev-7 but the same name, and it is still reported as installed. Yes then
            // replaces it, so dev-7 shows up in the list.
            WriteDeviceList(Consts.DeviceListPath, CSENSOR.Replace("2024-05-01", "2025-01-01"));

            ProgramRun run = Import(WritePackage(CSENSOR.Replace("dev-1", "dev-7")), DialogResult.Yes);

            Assert.Equal(new[] { Text(enumText.MSG_DEVICE_ALREADY_INSTALLED, "Sensor P1"), Text(enumText.MSG_DEVICE_UPDATED, "Sensor P1") }, run.Messages);
            Assert.Contains("dev-7", File.ReadAllText(DeviceListFile));
        }

        [Fact]
        public void Import_WhenNewerIsInstalled_NoCancelsQuietly()
        {
            WriteDeviceList(Consts.DeviceListPath, CSENSOR.Replace("2024-05-01", "2025-01-01"), CRADAR2);

            // No stops the whole import: CRADAR3, which comes first in the package, is neither
            // listed nor copied.
            ProgramRun run = Import(WritePackage(CRADAR3, CSENSOR), DialogResult.No);

            Assert.Equal(new[] { Text(enumText.MSG_DEVICE_ALREADY_INSTALLED, "Sensor P1") }, run.Messages);
            Assert.Equal("Sensor P1=1, Radar L2=0", SavedDevices());
            Assert.False(Directory.Exists(Path.Combine(Consts.DeviceListPath, "dev-3")));
        }

        [Fact]
        public void Import_OfAFileThatIsNoPackage_ShowsImportFailed()
        {
            WriteDeviceList(Consts.DeviceListPath, CSENSOR);
            string filename = Path.GetTempFileName();
            // Plain text that cannot be opened as a zip; the list must stay as it was.
            File.WriteAllText(filename, "no zip");

            ProgramRun run = Import(filename);

            Assert.StartsWith(Text(enumText.MSG_IMPORT_FAILED, "").Substring(0, 20), Assert.Single(run.Messages));
            Assert.Equal("Sensor P1=1", SavedDevices());
        }

        private static void PickGerman(Form dialog, string button, ref string label)
        {
            // Index 1 is expected to be German. The label is read before the button is pressed,
            // and the cancel test also expects "Sprache", so the dialog already shows the picked
            // language.
            ProgramRun.Find<ComboBox>(dialog, "cmbLanguage").SelectedIndex = 1;
            label = ProgramRun.Find<Label>(dialog, "lblLanguage").Text;
            ProgramRun.Find<Button>(dialog, button).PerformClick();
        }

        [Fact]
        public void Options_Ok_TurnsWindowAndMessagesGermanAndKeepsItForTheNextStart()
        {
            WriteDeviceList(Consts.DeviceListPath, CSENSOR);
            string label = null, button = null, nextbutton = null;

            ProgramRun.Start(form =>
            {
                ProgramRun.Find<Button>(form, "btOptions").PerformClick();
                // PerformClick returns once the dialog is closed, so this reads the button after
                // the language change.
                button = ProgramRun.Find<Button>(form, "btClose").Text;
            }, dialog => PickGerman(dialog, "btOk", ref label));
            // A second start must take German from the registry value stored on OK.
            ProgramRun next = ProgramRun.Start(form =>
            {
                nextbutton = ProgramRun.Find<Button>(form, "btClose").Text;
                Select(form, 0);
                ProgramRun.Find<Button>(form, "btDelete").PerformClick();
            }, null, DialogResult.No);

            Assert.Equal("Sprache", label);
            Assert.Equal("&Schließen", button);
            Assert.Equal("&Schließen", nextbutton);
            // The delete question is also in German, with the name filled in.
            Assert.Equal(new[] { "Gerät <Sensor P1> löschen?" }, next.Messages);
            Assert.Equal("DEU", RegistryHelper.GetRegValue(Registry.CurrentUser, MainClass.C_REGBASE, "", MainClass.C_LANGUAGE, ""));
        }

        [Fact]
        public void Options_Cancel_KeepsTheLanguageBefore()
        {
            WriteDeviceList(Consts.DeviceListPath, CSENSOR);
            string label = null, button = null;

            ProgramRun.Start(form =>
            {
                ProgramRun.Find<Button>(form, "btOptions").PerformClick();
                button = ProgramRun.Find<Button>(form, "btClose").Text;
            }, dialog => PickGerman(dialog, "btCancel", ref label));

            Assert.Equal("Sprache", label);
            Assert.Equal("&Close", button);
            // Cancel puts the language back in memory and in the registry.
            Assert.Equal("ENG", Program.MainClass.Language.LanguageCode);
            Assert.Equal("ENG", RegistryHelper.GetRegValue(Registry.CurrentUser, MainClass.C_REGBASE, "", MainClass.C_LANGUAGE, ""));
        }

        [Fact]
        public void About_ShowsVersionAndPicture()
        {
            WriteDeviceList(Consts.DeviceListPath, CSENSOR);
            string version = null;
            Image picture = null;

            // RunScript closes only the main window by itself, so the dialog script closes the
            // about box.
            ProgramRun.Start(form => ProgramRun.Find<Button>(form, "btAbout").PerformClick(), dialog =>
            {
                version = ProgramRun.Find<Label>(dialog, "lblVersion").Text;
                picture = ProgramRun.Find<PictureBox>(dialog, "pictureBox1").Image;
                dialog.Close();
            });

            Assert.Equal("DeviceSelector 1.0.0", version);
            Assert.NotNull(picture);
        }

        [Fact]
        public void Close_AfterAChangeWithoutCatalogueFlag_ShowsFrameHintOnce()
        {
            WriteDeviceList(Consts.DeviceListPath, CSENSOR);

            // as SaveDeviceList does when the catalogue's modification flag can't be set
            ProgramRun run = ProgramRun.Start(form => Program.MainClass.ShowUpdateHint = true);

            Assert.Equal(new[] { Text(enumText.MSG_FRAME_HINT, null) }, run.Messages);
        }
    }
}
