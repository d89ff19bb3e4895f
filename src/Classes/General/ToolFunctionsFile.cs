/*
 * Grants the built-in local Users group full control over a file or a directory. Each method adds
 * an allow rule to the existing access control list and writes the list back. The group is found
 * through its well-known SID and then translated to an account name, so a localized group name
 * does not matter.
 */
namespace SELBERO.DeviceSelector.Classes.General
{
    using System.IO;
    using System.Security.Principal;
    using System.Security.AccessControl;

    /// <summary>
    /// Functions for files operations
    /// </summary>
    public static class ToolFunctionsFile
    {
        public static void FileAllowAllAccess(string filename)
        {
            SecurityIdentifier sid = new SecurityIdentifier(WellKnownSidType.BuiltinUsersSid, null);
            NTAccount account = (NTAccount)sid.Translate(typeof(NTAccount));

            FileSecurity fsec = File.GetAccessControl(filename);
            // The rule is added next to the existing entries; none are removed.
            fsec.AddAccessRule(new FileSystemAccessRule(account, FileSystemRights.FullControl, AccessControlType.Allow));
            // No exception is caught, so missing rights to change permissions, or a missing file,
            // reach the caller.
            File.SetAccessControl(filename, fsec);

        }

        public static void DirectoryAllowAllAccess(string path)
        {

            SecurityIdentifier sid = new SecurityIdentifier(WellKnownSidType.BuiltinUsersSid, null);
            NTAccount account = (NTAccount)sid.Translate(typeof(NTAccount));

            DirectorySecurity fsec = Directory.GetAccessControl(path);
            // This constructor sets no inheritance flags, so the rule covers the directory itself
            // and not the files and subdirectories in it.
            fsec.AddAccessRule(new FileSystemAccessRule(account, FileSystemRights.FullControl, AccessControlType.Allow));
            Directory.SetAccessControl(path, fsec);

        }


    }
}
