using System;

namespace WMPearlUtilities
{
    /// <summary>
    /// Functions that the Pearl programs share.
    /// </summary>
    public class CommonFunctions
    {
        /// <summary>
        /// The folder that holds the running program, where its configuration files sit.
        /// </summary>
        public static string AppPath
        {
            // Drops the trailing separator that BaseDirectory ends with, so "/opt/app/" becomes
            // "/opt/app".
            get { return AppContext.BaseDirectory.TrimEnd(System.IO.Path.DirectorySeparatorChar); }
        }

        /// <summary>
        /// True when the program runs on the Windows Mobile device (Windows CE), false on a PC.
        /// </summary>
        /// <returns></returns>
        public static bool IsRunningOnDevice()
        {
            // Only Windows CE counts as the device; every other platform, Unix included, counts as
            // a PC.
            return Environment.OSVersion.Platform == PlatformID.WinCE;
        }
    }
}
