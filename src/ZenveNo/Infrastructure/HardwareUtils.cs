using System;
using System.IO;
using System.Linq;

namespace ZenveNo.Infrastructure
{
    /// <summary>
    /// Facts about the machine, from the framework (Environment) and, where it has nothing, from
    /// the kernel's /proc and /sys files; the plain empty value where neither gives one.
    /// </summary>
    public class HardwareUtils
    {
        public static readonly HardwareUtils Instance = new HardwareUtils();

        private HardwareUtils()
        {
        }

        /// <summary>
        /// Short OS id: system-major.minor-bits, e.g. "windows-10.0-64bit" or "unix-6.1-64bit".
        /// </summary>
        public string ShortOsVer()
        {
            OperatingSystem os = Environment.OSVersion;
            string system = os.Platform == PlatformID.Win32NT ? "windows" : os.Platform.ToString().ToLower();
            return system + "-" + os.Version.Major + "." + os.Version.Minor + "-" +
                   (Environment.Is64BitOperatingSystem ? "64bit" : "32bit");
        }

        /// <summary>
        /// The OS name and version as the framework reports it, e.g. "Unix 6.1.0.0".
        /// </summary>
        public string OsName()
        {
            return Environment.OSVersion.VersionString;
        }

        /// <summary>
        /// True when the machine has a lid (a laptop), which ACPI lists under /proc/acpi/button/lid.
        /// </summary>
        public bool LidPresent()
        {
            return Directory.Exists("/proc/acpi/button/lid");
        }

        /// <summary>
        /// True when a mains power supply is listed and none of them is online.
        /// </summary>
        public bool OnBattery()
        {
            const string supplies = "/sys/class/power_supply";
            if (!Directory.Exists(supplies))
            {
                return false;
            }
            var mains = Directory.GetDirectories(supplies)
                .Where(d => ReadLine(Path.Combine(d, "type")) == "Mains").ToList();
            return mains.Count > 0 && mains.All(d => ReadLine(Path.Combine(d, "online")) == "0");
        }

        /// <summary>
        /// Total physical memory in MB (MemTotal of /proc/meminfo); 0 when unknown.
        /// </summary>
        public ulong TotalPhysicalRamInMB()
        {
            const string meminfo = "/proc/meminfo";
            if (!File.Exists(meminfo))
            {
                return 0;
            }
            foreach (string line in File.ReadLines(meminfo))
            {
                if (line.StartsWith("MemTotal:"))
                {
                    ulong kb;
                    ulong.TryParse(line.Substring("MemTotal:".Length).Trim().Split(' ')[0], out kb);
                    return kb / 1024;
                }
            }
            return 0;
        }

        private static string ReadLine(string file)
        {
            return File.Exists(file) ? File.ReadAllText(file).Trim() : "";
        }
    }
}
