/*
 * Holds shared settings for the device selector: a fixed name string, two default background
 * colors, and the folder, under the all-users common application data directory, that holds the
 * device list.
 */
using System;
using System.Drawing;
using System.IO;

namespace SELBERO.DeviceSelector
{
    public static class Consts
    {
        public const string CDEV_COMPANY = "DORDEVEL+QUADALIO";
        public static readonly Color CCOLOR_DEFBACKCOLOR = Color.FromArgb(203, 205, 227);
        public static readonly Color CBACKGROUND_STARTCOLOR = Color.FromArgb(153, 154, 171);

        private const string CDIR_COMPANY = "Dordevel+Quadalio";
        private const string CDIR_DTM = "DTM";

        /// <summary>
        /// Built on each access; this property does not create the folder.
        /// </summary>
        public static string DeviceListPath
        {
            get
            {
                // The shared common data folder for all users, e.g.
                // C:\ProgramData\Dordevel+Quadalio\DTM.
                return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), CDIR_COMPANY, CDIR_DTM);
            }
        }
    }
}
