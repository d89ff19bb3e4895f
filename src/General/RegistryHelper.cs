/*
 * Static wrappers around registry operations that turn failures into return values: a bool success
 * flag, a null list or the caller's default value. The value methods build a path relative to the
 * given open key by appending the optional subsection after a backslash, so "Settings" and
 * "Window" become "Settings\Window". Writers open the path writable and create it when it is
 * missing; readers open it read-only.
 */
using System;
using System.Collections.Generic;
using Microsoft.Win32;

namespace SELBERO.DeviceSelector.General
{
    /// <summary>
    /// Registry Tools
    /// </summary>
    public static class RegistryHelper
    {
        /// <summary>
        /// delete section
        /// </summary>
        public static bool DeleteRegKey(RegistryKey hKey, string section)
        {
            // definitions
            bool success = false;
            try
            {
                // Passing false makes a missing key count as success. A key that still has child
                // keys makes DeleteSubKey throw, so the method then returns false.
                hKey.DeleteSubKey(section, false); // no exception if not found
                success = true;
            }
            catch
            {
                success = false;
            }

            return success;
        }

        /// <summary>
        /// delete a value
        /// </summary>
        public static bool DeleteRegValue(RegistryKey hKey, string mainsection, string subsection, string Key)
        {
            // definitions
            bool success = false;
            RegistryKey hKeyOpen = null;

            try
            {
                success = false;

                // add subsection?
                if (!string.IsNullOrEmpty(subsection))
                {
                    mainsection = mainsection + "\\" + subsection;
                }


                // open section
                hKeyOpen = hKey.OpenSubKey(mainsection, true);

                // A missing path gives false without any exception.
                if (hKeyOpen == null) return success;
                // DeleteValue throws when the value does not exist; the catch turns that into
                // false.
                hKeyOpen.DeleteValue(Key);
                success = true;
            }
            catch
            {
                success = false;
            }
            finally
            {
                if (hKeyOpen != null) hKeyOpen.Close();
            }

            return success;

        }
        /// <summary>
        /// enumerate sections
        /// </summary>
        public static List<string> EnumerateSections(RegistryKey hKey, string Section)
        {
            // definitions
            List<string> list = null;

            // get section desc's
            try
            {
                // The result is null only when the section is absent or opening it fails; an
                // existing section with no child keys gives an empty list.
                using (RegistryKey hKeySection = hKey.OpenSubKey(Section, false))
                if (hKeySection != null)
                {
                    // create string list
                    list = new List<string>();

                    // break information down
                    String[] subkeys = hKeySection.GetSubKeyNames();
                    for (int i = 0; i < subkeys.Length; i++)
                    {
                        list.Add(subkeys[i]);
                    }

                }
            }
            catch
            {
            }


            return list;

        }

        /// <summary>
        /// get registry value
        /// </summary>
        public static object GetRegValue(RegistryKey hKey, string mainsection, string subsection, string key, object defval)
        {
            // definitions
            object result = defval;
            RegistryKey hKeyOpen = null;

            try
            {
                // add subsection?
                if (!string.IsNullOrEmpty(subsection))
                {
                    mainsection = mainsection + "\\" + subsection;
                }

                // open section
                hKeyOpen = hKey.OpenSubKey(mainsection, false);
                if (hKeyOpen != null)
                {
                    // The default is returned when the path is missing, when the value is missing
                    // (through GetValue's default) or when an exception is thrown.
                    result = hKeyOpen.GetValue(key, defval);
                }
            }
            catch (Exception e)
            {
                // Debug.Assert shows only in debug builds; release builds return the default
                // silently.
                System.Diagnostics.Debug.Assert(false, "GetRegValue Exception: " + e.Message); // Not a hot error
            }
            finally
            {
                if (hKeyOpen != null) hKeyOpen.Close();
            }

            return result;
        }

        /// <summary>
        /// set registry value
        /// </summary>
        public static bool SetRegValue(RegistryKey hKey, string mainsection, string subsection, string Key, int value)
        {
            // definitions
            bool success = false;
            // This overload always stores the number as a DWord.
            RegistryKey hKeyOpen = null;

            try
            {
                success = false;

                // add subsection?
                if (!string.IsNullOrEmpty(subsection))
                {
                    mainsection = mainsection + "\\" + subsection;
                }

                // open section
                hKeyOpen = hKey.OpenSubKey(mainsection, true);

                // if section does not exists, create one
                if (hKeyOpen == null)
                {
                    // CreateSubKey creates every missing level of the combined path and returns
                    // the key open for writing.
                    hKeyOpen = hKey.CreateSubKey(mainsection);
                }

                // set value
                hKeyOpen.SetValue(Key, value, RegistryValueKind.DWord);
                success = true;

            }
            catch
            {
                success = false;
            }
            finally
            {
                if (hKeyOpen != null) hKeyOpen.Close();
            }
            return success;
        }


        /// <summary>
        /// set registry value
        /// </summary>
        public static bool SetRegValue(RegistryKey hKey, string mainsection, string subsection, string Key, object value)
        {
            // definitions
            bool success = false;
            // This overload lets SetValue pick the registry kind from the value's type, for
            // example String for a string and DWord for an int.
            RegistryKey hKeyOpen = null;

            try
            {
                success = false;

                // add subsection?
                if (!string.IsNullOrEmpty(subsection))
                {
                    mainsection = mainsection + "\\" + subsection;
                }

                // open section
                hKeyOpen = hKey.OpenSubKey(mainsection, true);

                // if section does not exists, create one
                if (hKeyOpen == null)
                {
                    hKeyOpen = hKey.CreateSubKey(mainsection);
                }

                // set value
                hKeyOpen.SetValue(Key, value);
                object check = hKeyOpen.GetValue(Key);
                success = true;

            }
            catch
            {
                success = false;
            }
            finally
            {
                if (hKeyOpen != null) hKeyOpen.Close();
            }
            return success;
        }

    }
}
