/*
 * Finds where an earlier installation of a program lives by scanning the Windows uninstall
 * registry entries for one whose display name matches, checking the machine-wide hive before the
 * per-user one.
 */
using System;
using Microsoft.Win32;

namespace ZenveNo.Infrastructure
{
    public static class RegistryUtils
    {
        private const string UNINSTALL_KEY = @"Software\Microsoft\Windows\CurrentVersion\Uninstall";

        /// <summary>
        /// Returns the InstallLocation of the uninstall entry (HKLM first, then HKCU) whose
        /// DisplayName equals uninstallEntry, or "" when there is none.
        /// </summary>
        public static string GetPreviousInstallationPath(string uninstallEntry)
        {
            foreach (RegistryKey root in new[] { Registry.LocalMachine, Registry.CurrentUser })
            {
                using (RegistryKey uninstall = root.OpenSubKey(UNINSTALL_KEY))
                {
                    if (uninstall == null)
                    {
                        continue;
                    }

                    foreach (string name in uninstall.GetSubKeyNames())
                    {
                        using (RegistryKey entry = uninstall.OpenSubKey(name))
                        {
                            // The match is an exact, case-sensitive string comparison; a
                            // DisplayName that is missing or not a string reads as null and never
                            // equals a non-null name.
                            if (entry != null && uninstallEntry == entry.GetValue("DisplayName") as string)
                            {
                                // The first matching entry ends the search even when it has no
                                // InstallLocation, and in that case the result is the empty
                                // string.
                                return entry.GetValue("InstallLocation") as string ?? String.Empty;
                            }
                        }
                    }
                }
            }
            return String.Empty;
        }
    }
}
