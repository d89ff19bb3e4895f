/*
 * Main window. On load it reads DEVICELIST.XML from Consts.DeviceListPath and lists every device.
 * Checking a device switches it active or inactive and saves the list at once; Delete removes the
 * selected devices or groups after a question; Import installs the devices of a device package
 * (a zip file); Options picks the interface language and stores it for the next start; About
 * shows the about dialog. When a save could not set the catalogue's modification flag, closing
 * the window shows the hint to update the catalogue of the frame application.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using System.Xml;
using Microsoft.Win32;
using Ionic.Zip;
using SELBERO.DeviceSelector.Classes.Exceptions;
using SELBERO.DeviceSelector.Classes.General;
using SELBERO.DeviceSelector.General;

namespace SELBERO.DeviceSelector.Forms
{
    /// Main window with the device list
    public partial class frmMain : frmBaseForm
    {
        #region Private Members
        /// <summary>
        /// Created in OnLoad from Consts.DeviceListPath and stays null before that. Every handler
        /// changes this list and saves it, and FillDeviceList rebuilds the view from it.
        /// </summary>
        private DeviceDescriptorList m_DeviceList = null;
        #endregion

        /// <summary>
        /// Constructor
        /// </summary>
        public frmMain()
        {
            // This runs first because the panels coloured below are created here.
            InitializeComponent();

            this.BackColor = Consts.CCOLOR_DEFBACKCOLOR;
            this.panelHeader.BackColor = Consts.CBACKGROUND_STARTCOLOR;
            this.panelButtons.BackColor = Consts.CCOLOR_DEFBACKCOLOR;
        }

        /// <summary>
        /// dispose
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // The container holds imlIcons, so disposing it also releases the image list that
            // FillDeviceList fills with icon copies.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        protected override void OnLoad(EventArgs e)
        {
            // The base call raises the Load event before the list is read.
            base.OnLoad(e);

            // A missing or broken file shows the load error and leaves the list empty.
            m_DeviceList = new DeviceDescriptorList(Consts.DeviceListPath);
            FillDeviceList();
        }

        protected override void OnClosing(CancelEventArgs e)
        {
            // The base call raises the Closing event, and its handlers may set e.Cancel. The flag
            // is checked afterwards, so the hint appears only when the window really closes.
            base.OnClosing(e);

            if (!e.Cancel && Program.MainClass.ShowUpdateHint)
            {
                // The flag is cleared before the message, so the hint is shown once per flag set
                // by a save.
                Program.MainClass.ShowUpdateHint = false;
                Msg.Show(enumText.MSG_FRAME_HINT, null);
            }
        }

        /// <summary>
        /// Installs the devices of a device package: a zip file with a DEVICELIST.XML and, for
        /// each device, a folder named by its ID.
        /// </summary>
        internal void ImportPackage(string filename)
        {
            // A fresh folder for each import, so two imports never share extracted files. The
            // finally block removes it whatever the outcome.
            string tempdir = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());
            try
            {
                List<string> texts = new List<string>();
                using (ZipFile zip = ZipFile.Read(filename))
                {
                    // The DotNetZip indexer returns null for a missing entry, which the next check
                    // turns into the import error.
                    ZipEntry listentry = zip[DeviceDescriptorList.CDEVICELISTFILE];
                    if (listentry == null)
                    {
                        throw new Exception("File <" + DeviceDescriptorList.CDEVICELISTFILE + "> not found in <" + filename + ">.");
                    }
                    // Only the list file goes to the temp folder. The device files are extracted
                    // later, straight into the installed folder.
                    listentry.Extract(tempdir);
                    DeviceDescriptor[] devices = new PackageDeviceList(tempdir).GetDeviceDescriptionList();
                    if (devices.Length == 0)
                    {
                        throw new Exception("No device found in <" + filename + ">.");
                    }

                    // Every question is asked before anything is written, so No changes nothing.
                    List<string> groups = new List<string>();
                    // Groups are collected before any change, so a group counts as updated only if
                    // it existed before this import, not because an earlier device of the same
                    // package added it.
                    foreach (DeviceDescriptor installed in m_DeviceList.GetDeviceDescriptionList())
                    {
                        groups.Add(installed.Group);
                    }
                    foreach (DeviceDescriptor desc in devices)
                    {
                        DeviceDescriptor installed = m_DeviceList.GetDescriptionByName(desc.DeviceName);
                        // The question comes only when the installed version date is later than
                        // the package's; an equal or earlier one is replaced silently. VersionDate
                        // is nullable, so if either date is missing the comparison is false and no
                        // question is asked. Answering No throws ExceptionUserCancel, which the
                        // outer catch swallows.
                        if ((installed != null) && (installed.VersionDate > desc.VersionDate)
                            && (Msg.Show(enumText.MSG_DEVICE_ALREADY_INSTALLED, desc.DeviceName, MessageBoxButtons.YesNo, MessageBoxIcon.Question) != DialogResult.Yes))
                        {
                            throw new ExceptionUserCancel();
                        }
                    }

                    // This does nothing if the folder already exists; it makes sure the extraction
                    // target is there.
                    Directory.CreateDirectory(Consts.DeviceListPath);
                    foreach (DeviceDescriptor desc in devices)
                    {
                        DeviceDescriptor installed = m_DeviceList.GetDescriptionByName(desc.DeviceName);
                        if (installed != null)
                        {
                            // The old entry is removed before AddEntry, so the list keeps a single
                            // entry for the device name.
                            m_DeviceList.DeleteEntry(installed);
                        }
                        foreach (ZipEntry entry in zip)
                        {
                            // Zip entry names use '/'. The trailing slash keeps ID "A1" from
                            // matching the folder "A10/". Case is ignored.
                            if (entry.FileName.StartsWith(desc.Id + "/", StringComparison.OrdinalIgnoreCase))
                            {
                                // Files from an earlier install of the same device are overwritten
                                // without a prompt.
                                entry.Extract(Consts.DeviceListPath, ExtractExistingFileAction.OverwriteSilently);
                            }
                        }
                        m_DeviceList.AddEntry(desc);

                        // An empty Group means a single device, reported as added or updated. A
                        // grouped device reports its group instead. Duplicates are dropped below,
                        // so five devices of one new group give one line.
                        string text = (desc.Group == "")
                            ? Program.MainClass.GetText((installed != null) ? enumText.MSG_DEVICE_UPDATED : enumText.MSG_DEVICE_ADDED, desc.DeviceName)
                            : Program.MainClass.GetText(groups.Contains(desc.Group) ? enumText.MSG_GROUP_UPDATED : enumText.MSG_GROUP_ADDED, desc.Group);
                        if (!texts.Contains(text))
                        {
                            texts.Add(text);
                        }
                    }
                    // The list is saved once, after every device has been extracted and added.
                    m_DeviceList.SaveDeviceList();

                    try
                    {
                        // This opens the installed device folders and the list file to all users.
                        // A platform without access control lists throws
                        // PlatformNotSupportedException, and the import still counts as
                        // successful.
                        foreach (DeviceDescriptor desc in devices)
                        {
                            string devicedir = Path.Combine(Consts.DeviceListPath, desc.Id);
                            if (Directory.Exists(devicedir))
                            {
                                ToolFunctionsFile.DirectoryAllowAllAccess(devicedir);
                            }
                        }
                        ToolFunctionsFile.FileAllowAllAccess(Path.Combine(Consts.DeviceListPath, DeviceDescriptorList.CDEVICELISTFILE));
                    }
                    catch (PlatformNotSupportedException)
                    {
                        // No access control lists on this platform
                    }
                }
                FillDeviceList();
                // One line per distinct message.
                Msg.Show(string.Join("\n", texts.ToArray()));
            }
            catch (ExceptionUserCancel)
            {
            }
            catch (Exception ex)
            {
                // The view is rebuilt here too, because entries may already have been removed or
                // added in memory before the failure.
                FillDeviceList();
                Msg.Show(enumText.MSG_IMPORT_FAILED, Msg.GetExceptionMessage(ex, true));
            }
            finally
            {
                // The folder exists only once something was extracted into it; a package that
                // could not be read leaves nothing to delete.
                if (Directory.Exists(tempdir))
                {
                    Directory.Delete(tempdir, true);
                }
            }
        }

        /// <summary>
        /// Shows every device of the list; filling does not count as a change by the user.
        /// </summary>
        private void FillDeviceList()
        {
            // Setting item.Checked raises ItemChecked, and the handler ignores it while changes
            // are blocked, so filling saves nothing.
            SetChangeBlocked();
            lvDevices.BeginUpdate();
            try
            {
                lvDevices.Items.Clear();
                // The images are cleared together with the items, so each ImageIndex refers to an
                // image added in this pass.
                imlIcons.Images.Clear();
                foreach (DeviceDescriptor desc in m_DeviceList.GetDeviceDescriptionList())
                {
                    // The column order matches the designer's columns: name, vendor, group,
                    // version date. A missing date leaves the cell empty.
                    ListViewItem item = new ListViewItem(new string[] { desc.DeviceName, desc.Vendor, desc.Group, desc.VersionDate.HasValue ? desc.VersionDate.Value.ToString("yyyy-MM-dd") : "" });
                    item.Checked = desc.Active;
                    item.Tag = desc;
                    if ((desc.DeviceIcon != "") && File.Exists(desc.DeviceIcon))
                    {
                        // A copy, so that the icon file is not kept open and can be deleted.
                        using (Image icon = Image.FromFile(desc.DeviceIcon))
                        {
                            imlIcons.Images.Add(new Bitmap(icon));
                        }
                        // This is the index of the image just added. Devices without an icon add
                        // none, so the third icon gets index 2 even if it belongs to the fifth
                        // item.
                        item.ImageIndex = imlIcons.Images.Count - 1;
                    }
                    lvDevices.Items.Add(item);
                }
            }
            finally
            {
                lvDevices.EndUpdate();
                ResetChangeBlocked();
            }
        }

        #region Control Event Handlers (private)

        private void lvDevices_ItemChecked(object sender, ItemCheckedEventArgs e)
        {
            // Changes are blocked while FillDeviceList runs and while a failed save is undone
            // below.
            if (ChangeBlocked)
            {
                return;
            }
            DeviceDescriptor desc = (DeviceDescriptor)e.Item.Tag;
            // Each check change is written to disk at once.
            desc.Active = e.Item.Checked;
            try
            {
                m_DeviceList.SaveDeviceList();
            }
            catch (Exception ex)
            {
                Msg.Show(enumText.MSG_CHANGESTATE_FAILED, Msg.GetExceptionMessage(ex, true));
                // put the check back
                desc.Active = !e.Item.Checked;
                // The block keeps the restored check from re-entering this handler and saving
                // again.
                SetChangeBlocked();
                e.Item.Checked = desc.Active;
                ResetChangeBlocked();
            }
        }

        private void btDelete_Click(object sender, EventArgs e)
        {
            if (lvDevices.SelectedItems.Count == 0)
            {
                return;
            }
            DeviceDescriptor first = (DeviceDescriptor)lvDevices.SelectedItems[0].Tag;
            DialogResult res;
            // Several selected items get one general question. A single item is asked about by
            // device name when it has no group, otherwise by group name.
            if (lvDevices.SelectedItems.Count > 1)
            {
                res = Msg.Show(enumText.MSG_DELETE_SELECTED_GROUPS, null, MessageBoxButtons.YesNo, MessageBoxIcon.Question);
            }
            else if (first.Group == "")
            {
                res = Msg.Show(enumText.MSG_DELETE_DEVICE, first.DeviceName, MessageBoxButtons.YesNo, MessageBoxIcon.Question);
            }
            else
            {
                res = Msg.Show(enumText.MSG_DELETE_GROUP, first.Group, MessageBoxButtons.YesNo, MessageBoxIcon.Question);
            }

            if (res == DialogResult.Yes)
            {
                try
                {
                    foreach (ListViewItem item in lvDevices.SelectedItems)
                    {
                        m_DeviceList.DeleteEntry((DeviceDescriptor)item.Tag);
                    }
                    m_DeviceList.SaveDeviceList();
                }
                catch (Exception ex)
                {
                    Msg.Show(enumText.MSG_DELETE_FAILED, Msg.GetExceptionMessage(ex, true));
                }
                // The view is rebuilt even after a failure, so it shows what remains in the list.
                FillDeviceList();
            }
        }

        private void btImport_Click(object sender, EventArgs e)
        {
            using (OpenFileDialog dlg = new OpenFileDialog())
            {
                dlg.Filter = "Device package (*.zip)|*.zip";
                if (dlg.ShowDialog(this) == DialogResult.OK)
                {
                    ImportPackage(dlg.FileName);
                }
            }
        }

        private void btOptions_Click(object sender, EventArgs e)
        {
            // The registry value is written only when the dialog returns true. The new texts are
            // then applied to the open forms.
            if (frmOptions.FactoryShowDialog(this))
            {
                // keep the language for the next start
                RegistryHelper.SetRegValue(Registry.CurrentUser, MainClass.C_REGBASE, "", MainClass.C_LANGUAGE, Program.MainClass.Language.LanguageCode);
                ControlLanguageHelper.Update();
            }
        }

        private void btAbout_Click(object sender, EventArgs e)
        {
            frmAbout.FactoryShowDialog(this);
        }

        private void btClose_Click(object sender, EventArgs e)
        {
            Close();
        }
        #endregion

        /// <summary>
        /// Reads the device list of a package; its descriptors point at the installed data folder.
        /// </summary>
        private class PackageDeviceList : DeviceDescriptorList
        {
            /// <summary>
            /// The base class reads DEVICELIST.XML from the temp folder given here.
            /// </summary>
            public PackageDeviceList(string devicelistdir) : base(devicelistdir)
            {
            }

            protected override DeviceDescriptor NewDeviceDescriptor(XmlElement element, string devicelistdir, string id)
            {
                // The descriptors get the installed folder instead of the temp folder. Without
                // this, entries added to the main list would point into a folder that is deleted
                // when the import ends.
                return base.NewDeviceDescriptor(element, Consts.DeviceListPath, id);
            }
        }
    }
}
