/*
 * Lists the user message texts as enum members. Each member carries its English text in a
 * DescriptionAttribute, which clsEnumExtension.GetDescription reads at run time. The marker %s1,
 * sometimes in angle brackets, stands where a device name, group name or error text is put in.
 * Texts ending in a question mark ask the user to confirm; the others report a result or a
 * failure.
 */
using System.ComponentModel;
using System.Windows.Forms;
using Ionic.Zip;
using SELBERO.DeviceSelector.Classes.General;
using SELBERO.DeviceSelector.Classes.Exceptions;

namespace SELBERO.DeviceSelector
{
    /// <summary>
    /// enumerator of Text
    /// </summary>
    public enum enumText
    {
        /// <summary>
        /// Asks whether an existing device description with a newer version date may be
        /// overwritten.
        /// </summary>
        [Description("The device <%s1> is already installed with newer version date.Override existing version?")]
        MSG_DEVICE_ALREADY_INSTALLED,
        [Description("Device <%s1> added to available device descriptions.")]
        MSG_DEVICE_ADDED,
        [Description("Devicedata <%s1> updated.")]
        MSG_DEVICE_UPDATED,
        [Description("Group <%s1> added to available device descriptions.")]
        MSG_GROUP_ADDED,
        [Description("Group <%s1> updated.")]
        MSG_GROUP_UPDATED,
        [Description("Delete group <%s1>?")]
        MSG_DELETE_GROUP,
        [Description("Delete selected device groups?")]
        MSG_DELETE_SELECTED_GROUPS,
        [Description("Delete device <%s1>?")]
        MSG_DELETE_DEVICE,
        /// <summary>
        /// The "\n\n" puts a blank line between the explanation and the error detail in %s1.
        /// </summary>
        [Description("An error occurred while deleting the device description. You may not have permissions to delete the files.\n\nError: %s1")]
        MSG_DELETE_FAILED,
        [Description("An error occurred while updating the status. You may not have the rights to edit the data file.\n\nError: %s1")]
        MSG_CHANGESTATE_FAILED,
        /// <summary>
        /// Has no %s1, so it is shown as written.
        /// </summary>
        [Description("You have made changes to the settings. You must update the device catalog so that the changes also become active in your frame application (PACTware).")]
        MSG_FRAME_HINT,
        [Description("An error occurred while importing the devicedata. You may not have the rights to edit the data file.\n\nError: %s1")]
        MSG_IMPORT_FAILED,

    }
}
