/*
 * Turns an enum value into display text by reading the DescriptionAttribute on the enum field
 * named like the value, and falls back to the name when there is none. For
 * enumText.MSG_DELETE_GROUP this gives "Delete group <%s1>?".
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace SELBERO.DeviceSelector.Extensions
{
    /// <summary>
    /// Enum helper
    /// </summary>
    public static class clsEnumExtension
    {
        /// <summary>
        /// Returns the description annotation of an enum value, or its name if there is none
        /// </summary>
        public static string GetDescription(this Enum value)
        {
            string result = "";

            var fi = value.GetType().GetField(value.ToString());
            var attribute = Attribute.GetCustomAttribute(fi, typeof(DescriptionAttribute)) as DescriptionAttribute;
            if (attribute == null)
            {
                result = value.ToString();
            }
            else
            {
                result = attribute.Description;
            }
            return result;
        }
    }
}
