/*
 * Reads and writes the device catalog kept in DEVICELIST.XML. DeviceDescriptorList loads the
 * file's DEVICES element and wraps each DEVICE child in a DeviceDescriptor, created through the
 * overridable NewDeviceDescriptor. It keys them by device name, so names are unique and the first
 * one seen wins. Each descriptor keeps its source XmlElement. SaveDeviceList has every descriptor
 * copy that element, with Id and Active refreshed, into a new DEVICES document, then writes a
 * fresh GUID to a registry value to mark the change. DeleteEntry removes a device or its whole
 * group and deletes the device's data folder.
 */
using System;
using System.IO;
using System.Collections.Generic;
using System.Globalization;
using System.Text;
using System.Windows.Forms;
using System.Xml;
using SELBERO.DeviceSelector.General;
using SELBERO.DTM.General;

namespace SELBERO.DeviceSelector
{
    [System.Runtime.InteropServices.ComVisible(false)]
    public class DeviceDescriptor : DisposableBaseClass
    {
        #region --- Private constants ---
        private const string CNAME = "Name";
        private const string CDEVICEICON = "DeviceIcon";
        private const string CACTIVE = "Active";
        private const string CVENDOR = "Vendor";
        private const string CVERSIONDATE = "VersionDate";
        private const string CID = "ID";
        private const string CGROUP = "Group";
        #endregion

        public const string CDTMNAME = "DtmName";
        public const string CDTMPATH = "DtmPath";

        #region --- Private variables ---
        private string m_DeviceName = "";
        private string m_DeviceIcon = "";
        private bool m_Active = true;
        private string m_Vendor = "";
        private DateTime? m_VersionDate = null;
        private string m_Id = "";
        private string m_Group = "";
        /// <summary>
        /// The source element is kept and reused by Save, so attributes this class never reads
        /// still survive a save.
        /// </summary>
        private XmlElement m_Element = null;        
        #endregion

        /// <summary>
        /// datapath is the device list folder, and icon paths are resolved beneath it. Every
        /// attribute is optional and falls back to empty text. The id parameter is not read here.
        /// </summary>
        public DeviceDescriptor(XmlElement deviceelement, string datapath, string id = "")
        {
            m_Element = deviceelement;
            string vd = ToolFunctions.GetXmlAttribute(deviceelement, CVERSIONDATE, "");
            if (!string.IsNullOrEmpty(vd))
            {
                try
                {
                    // Only the exact yyyy-MM-dd form is accepted; any other text leaves
                    // VersionDate null, because the parse exception is swallowed.
                    m_VersionDate = DateTime.ParseExact(vd, "yyyy-MM-dd", CultureInfo.InvariantCulture);
                }
                catch { }            
            }
            m_Id = ToolFunctions.GetXmlAttribute(deviceelement, CID, "");
            // A missing ID gets a new GUID on every load. It becomes stable only after Save writes
            // it to the element and the list is saved.
            if (string.IsNullOrEmpty(m_Id))
            {
                m_Id = Guid.NewGuid().ToString();
            }
            // A missing or non-numeric Active attribute gives 0, so such a device loads inactive
            // despite the field's true default; "1", or any other nonzero integer such as "-1",
            // means active.
            m_Active = ToolFunctions.ToInt(ToolFunctions.GetXmlAttribute(deviceelement, CACTIVE, "")) != 0;
            m_DeviceName = ToolFunctions.GetXmlAttribute(deviceelement, CNAME, "");
            m_DeviceIcon = ToolFunctions.GetXmlAttribute(deviceelement, CDEVICEICON, "");
            // The icon lives in a subfolder named after the Id: datapath "Data", Id "abc" and icon
            // "dev.png" give "Data\abc\dev.png".
            if (m_DeviceIcon != "")
            {
                m_DeviceIcon = Path.Combine(m_Id, m_DeviceIcon);
                m_DeviceIcon = Path.Combine(datapath, m_DeviceIcon);
            }
            m_Group = ToolFunctions.GetXmlAttribute(deviceelement, CGROUP, "");
            m_Vendor = ToolFunctions.GetXmlAttribute(deviceelement, CVENDOR, "");

            DtmPath = ToolFunctions.GetXmlAttribute(deviceelement, CDTMPATH, "");
            DtmName = ToolFunctions.GetXmlAttribute(deviceelement, CDTMNAME, "");
        }

        /// <summary>
        /// Holds only a name. Id stays empty, Active stays true and no element is attached.
        /// </summary>
        internal DeviceDescriptor(string devicename)
        {
            m_DeviceName = devicename;
        }

        #region --- Methods of DisposableBaseClass ---
        /// <summary>
        /// Nothing to release; it reports true.
        /// </summary>
        protected override bool Dispose(bool disposing)
        {
            return (true);
        }
        #endregion

        #region --- Public properties ---
        public string Id
        {
            get
            {
                return (m_Id);
            }
        }

        public DateTime? VersionDate
        {
            get
            {
                return (m_VersionDate);
            }
        }

        /// <summary>
        /// Written back by Save as "1" or "0".
        /// </summary>
        public bool Active
        {
            get
            {
                return (m_Active);
            }
            set
            {
                m_Active = value;
            }
        }

        public string DeviceName
        {
            get
            {
                return (m_DeviceName);
            }
        }

        /// <summary>
        /// This setter changes only this object. Save writes neither DeviceIcon nor Group nor the
        /// DTM values back to the element.
        /// </summary>
        public string DeviceIcon
        {
            get
            {
                return (m_DeviceIcon);
            }
            set
            {
                m_DeviceIcon = value;
            }
        }

        public string Group
        {
            get
            {
                return (m_Group);
            }
            set
            {
                m_Group = value;
            }
        }

        public string Vendor
        {
            get
            {
                return (m_Vendor);
            }
            protected set
            {
                m_Vendor = value;
            }
        }

        public string DtmPath
        {
            get;set;
        }

        public string DtmName
        {
            get;set;
        }        
        #endregion

        #region --- Functions ---
        /// <summary>
        /// Only the ID and Active attributes are refreshed on the kept element before it is copied
        /// out, so this needs a descriptor that was built from an element.
        /// </summary>
        public void Save(XmlTextWriter wrt)
        {
            // Writing the Id back makes a generated GUID permanent from the next load on.
            m_Element.SetAttribute(CID, m_Id);
            m_Element.SetAttribute(CACTIVE, m_Active ? "1" : "0");
            m_Element.WriteTo(wrt);
        }
        #endregion
    } 

    [System.Runtime.InteropServices.ComVisible(false)]
    public class DeviceDescriptorList : DisposableBaseClass
    {
        public const string CDEVICELISTFILE = "DEVICELIST.XML";
        #region --- Private variables ---
        /// <summary>
        /// Keyed by DeviceName, which makes the name the unique identity; AddEntry, DeleteEntry and
        /// GetDescriptionByName all look entries up by it.
        /// </summary>
        private Dictionary<string, DeviceDescriptor> m_DeviceList = new Dictionary<string, DeviceDescriptor>();
        /// <summary>
        /// Set by a successful load or by any AddEntry that adds something; nothing here clears it.
        /// </summary>
        private bool m_Valid = false;
        private string m_DeviceListDir = "";
        #endregion

        /// <summary>
        /// Loads at once. An error is only shown in a message and leaves an empty, invalid list.
        /// LoadDeviceList calls the virtual NewDeviceDescriptor, so an override runs before a
        /// derived class's constructor body.
        /// </summary>
        public DeviceDescriptorList(string devicelistdir)
        {
            m_DeviceListDir = devicelistdir;
            LoadDeviceList();
        }

        /// <summary>
        /// Starts empty with no directory. Until DeviceListDir is set, SaveDeviceList writes
        /// nothing and DeleteEntry deletes no folders.
        /// </summary>
        public DeviceDescriptorList()
        { }

        #region --- Methods of DisposableBaseClass ---
        protected override bool Dispose(bool disposing)
        {
            bool val = false;
            // Only the managed map is cleared, and only when disposing is true; an exception there
            // makes the result false.
            if (disposing)
            {
                try
                {
                    m_DeviceList.Clear();
                    val = true;
                }
                catch { }
            }
            else
            {
                val = true;
            }

            return (val);
        }
        #endregion

        #region --- Functions ---
        /// <summary>
        /// Appends a new device descriptor to the list
        /// </summary>
        /// <param name="desc">The device descriptor of the device</param>
        public void AddEntry(DeviceDescriptor desc)
        {
            // A name already present is ignored, so the first descriptor with that name stays and
            // the new one is not merged.
            if (!m_DeviceList.ContainsKey(desc.DeviceName))
            {
                m_DeviceList.Add(desc.DeviceName, desc);
                m_Valid = true;
            }
        }
        #endregion

        #region --- Public functions ---
        /// <summary>
        /// Returns a list with device names
        /// </summary>
        /// <returns>Array with device names of the devices</returns>
        public string[] GetDeviceNameList()
        {
            string[] val = null;
            int j = 0;

            // Sized to Count, so an empty list gives an empty array rather than null.
            val = new string[m_DeviceList.Count];
            foreach (string i in m_DeviceList.Keys)
            {
                val[j++] = i;
            }

            return (val);
        }

        /// <summary>
        /// Returns a list with devices descriptions
        /// </summary>
        /// <returns>List </returns>
        public DeviceDescriptor[] GetDeviceDescriptionList()
        {
            DeviceDescriptor[] val = null;
            int j = 0;

            // Same shape as GetDeviceNameList: an empty list gives an empty array.
            val = new DeviceDescriptor[m_DeviceList.Count];
            foreach (DeviceDescriptor i in m_DeviceList.Values)
            {
                val[j++] = i;
            }

            return (val);
        }

        /// <summary>
        /// Returns a devices description, described by name
        /// </summary>
        /// <param name="devicename">The device</param>
        /// <returns>The device description</returns>
        public DeviceDescriptor GetDescriptionByName(string devicename)
        {
            DeviceDescriptor val = null;

            // An unknown name gives null; a null name makes the dictionary throw
            // ArgumentNullException.
            if (m_DeviceList.ContainsKey(devicename))
            {
                val = m_DeviceList[devicename];
            }
            return (val);
        }
        #endregion

        #region --- Public properties ---
        public int Count
        {
            get
            {
                return (m_DeviceList.Count);
            }
        }

        public bool Valid
        {
            get
            {
                return (m_Valid);
            }
        }

        public string DeviceListDir
        {
            get
            {
                return (m_DeviceListDir);
            }
            set
            {
                m_DeviceListDir = value;
            }
        }
        #endregion

        #region --- Private functions ---
        private void LoadDeviceList()
        {
            try
            {
                // Built aside and swapped in at the end, so a parse error leaves the previous list
                // and Valid untouched.
                Dictionary<string, DeviceDescriptor> devicelist = new Dictionary<string, DeviceDescriptor>();
                string filename = Path.Combine(m_DeviceListDir, CDEVICELISTFILE);
                if (File.Exists(filename))
                {
                    XmlDocument xdoc = new XmlDocument();
                    // With no resolver, external DTDs or entities referenced by the file are not
                    // fetched.
                    xdoc.XmlResolver = null;
                    xdoc.Load(filename);
                    // The XPath finds the first DEVICES element anywhere in the document, which
                    // matches the root that SaveDeviceList writes. If there is none, the list
                    // becomes empty yet Valid.
                    XmlElement devlistel = (XmlElement)xdoc.DocumentElement.SelectSingleNode("//DEVICES");
                    if (devlistel != null)
                    {
                        foreach (XmlNode node in devlistel.ChildNodes)
                        {
                            XmlElement el = node as XmlElement;
                            // Comments, text and elements with other names are skipped; the name
                            // check is case-sensitive.
                            if (el != null && el.Name == "DEVICE")
                            {
                                DeviceDescriptor desc = NewDeviceDescriptor(el, m_DeviceListDir, "");
                                // Entries without a name are dropped, and a repeated name keeps
                                // the first DEVICE element, the same rule AddEntry follows.
                                if (desc.DeviceName != "")
                                {
                                    if (!devicelist.ContainsKey(desc.DeviceName))
                                    {
                                        devicelist.Add(desc.DeviceName, desc);
                                    }
                                }
                            }
                        }
                    }
                    m_DeviceList = devicelist;
                    m_Valid = true;
                }
                else
                {
                    // A missing file is reported through the same error message as a parse
                    // failure.
                    throw new Exception("File <" + filename + "> not found.");
                }
            }
            catch (Exception ex)
            {                
                // Errors never reach the caller; they are only shown to the user.
                Msg.ShowError("Load device description", ex);
            }
        }

        public void DeleteEntry(DeviceDescriptor desc)
        {
            // A name not in the list leaves everything as it is, including the folders.
            if (m_DeviceList.ContainsKey(desc.DeviceName))
            {
                // try to delete the devices folder in appdata
                if (!string.IsNullOrEmpty(m_DeviceListDir))
                {
                    // The folder is named after the Id, as in the icon path DeviceDescriptor
                    // builds, and goes with all its contents. It is deleted before any entry is
                    // removed, so an IO exception propagates and leaves the list unchanged.
                    string devicedir = Path.Combine(m_DeviceListDir, desc.Id);
                    if (System.IO.Directory.Exists(devicedir))
                    {
                        System.IO.Directory.Delete(devicedir, true);
                    }
                }
                // With a group, every entry sharing it is removed, desc included; only desc's own
                // folder is deleted.
                if (desc.Group != "")
                {
                    // search for the devices with the same group
                    List<DeviceDescriptor> groupdevices = new List<DeviceDescriptor>();
                    foreach (KeyValuePair<string, DeviceDescriptor> ent in m_DeviceList)
                    {
                        if (ent.Value.Group == desc.Group)
                        {
                            groupdevices.Add(ent.Value);
                        }
                    }
                    // remove this group devices from the current devicelist
                    // but we need the tricky thing with the strange List of items to delete
                    // Otherwise, modifing the dictionary enumerator breaks the loop
                    foreach (DeviceDescriptor gdesc in groupdevices)
                    {
                        m_DeviceList.Remove(gdesc.DeviceName);
                    }
                }
                else
                {
                    m_DeviceList.Remove(desc.DeviceName);
                }
            }
        }

        public void SaveDeviceList()
        {
            // Without a directory, nothing is written and no flag is set.
            if (!string.IsNullOrEmpty(m_DeviceListDir))
            {
                // Overwrites DEVICELIST.XML as UTF-8 under a DEVICES root, the element
                // LoadDeviceList looks for.
                using (XmlTextWriter xmlwrt = new XmlTextWriter(Path.Combine(m_DeviceListDir, CDEVICELISTFILE), Encoding.UTF8))
                {
                    xmlwrt.Formatting = Formatting.Indented;
                    xmlwrt.WriteStartDocument();
                    xmlwrt.WriteStartElement("DEVICES");
                    foreach (KeyValuePair<string, DeviceDescriptor> ent in m_DeviceList)
                    {
                        // Save given device
                        ent.Value.Save(xmlwrt);
                    }
                    xmlwrt.WriteEndElement();
                    xmlwrt.WriteEndDocument();
                }

                // save a modification flag
                try
                {
                    // A new GUID on each save makes the stored value differ after every save. If
                    // the write reports failure or throws, ShowUpdateHint is set on the program's
                    // MainClass instead.
                    if (!RegistryHelper.SetRegValue(Microsoft.Win32.Registry.LocalMachine, "SOFTWARE\\FDT", "DTMCatalogUpdates", "ModificationFlag", Guid.NewGuid().ToString()))
                    {
                        // Set to a show update hint mode
                        Program.MainClass.ShowUpdateHint = true;
                    }
                }
                catch
                {
                    // Set to a show update hint mode
                    Program.MainClass.ShowUpdateHint = true;
                }
            }
        }

        /// <summary>
        /// The factory LoadDeviceList uses; overriding it lets a derived list create derived
        /// descriptor types. id is passed through unchanged.
        /// </summary>
        protected virtual DeviceDescriptor NewDeviceDescriptor(XmlElement element, string devicelistdir, string id)
        {
            return (new DeviceDescriptor(element, devicelistdir, id));
        }
        #endregion
    }
}
