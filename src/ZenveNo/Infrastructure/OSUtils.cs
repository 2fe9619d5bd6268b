using System;
using System.IO;

namespace ZenveNo.Infrastructure
{
    public static class OSUtils
    {
        /// <summary>
        /// The hardware vendor from the firmware (DMI) tables; "" when the host does not list it.
        /// </summary>
        public static string GetManufacturer()
        {
            const string vendor = "/sys/class/dmi/id/sys_vendor";
            return File.Exists(vendor) ? File.ReadAllText(vendor).Trim() : "";
        }

        /// <summary>
        /// Days since the current user's profile folder was created; 0 when it does not exist.
        /// </summary>
        public static int UserAccountAgeInDays()
        {
            string profile = Environment.GetFolderPath(Environment.SpecialFolder.UserProfile);
            if (String.IsNullOrEmpty(profile) || !Directory.Exists(profile))
            {
                return 0;
            }
            return Math.Max(0, (DateTime.Now - Directory.GetCreationTime(profile)).Days);
        }

        public static bool Is64BitOperatingSystem()
        {
            return Environment.Is64BitOperatingSystem;
        }

        /// <summary>
        /// Minutes since the system started (Environment.TickCount read as unsigned, so it is right
        /// for 49 days).
        /// </summary>
        public static long GetUpTimeInMinutes()
        {
            return (uint)Environment.TickCount / 60000;
        }
    }
}
