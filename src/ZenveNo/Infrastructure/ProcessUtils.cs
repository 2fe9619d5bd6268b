using System;
using System.Diagnostics;
using System.IO;

namespace ZenveNo.Infrastructure
{
    public static class ProcessUtils
    {
        /// <summary>
        /// The parent of the process, read from /proc/&lt;pid&gt;/stat (its 4th field); null when
        /// the host has no such file or the parent is gone.
        /// </summary>
        public static Process Parent(Process process)
        {
            try
            {
                string stat = File.ReadAllText("/proc/" + process.Id + "/stat");
                // The name (2nd field) is in parentheses and may hold spaces; state and ppid follow it.
                string[] fields = stat.Substring(stat.LastIndexOf(')') + 2).Split(' ');
                return Process.GetProcessById(int.Parse(fields[1]));
            }
            catch (Exception)
            {
                return null;
            }
        }
    }
}
