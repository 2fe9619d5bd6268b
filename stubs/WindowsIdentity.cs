// Stand-in for System.Security.Principal.WindowsIdentity, whose GetCurrent().User throws
// NotImplementedException under Mono. Declared in AnalyticsManager's own namespace, so it wins over
// the System.Security.Principal import there. User.Value is the Unix user's SID as Samba writes it
// (S-1-22-1-<uid>), with the uid from /proc/self/status, else the user name in its place.
using System;
using System.IO;
using System.Linq;

namespace ZenveNo.Professional.Analytics
{
    internal class WindowsIdentity
    {
        internal class SecurityIdentifier
        {
            public string Value { get; internal set; }
        }

        public SecurityIdentifier User { get; private set; }

        public static WindowsIdentity GetCurrent()
        {
            string uid = File.Exists("/proc/self/status")
                ? File.ReadLines("/proc/self/status").Where(l => l.StartsWith("Uid:"))
                      .Select(l => l.Split(new[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries)[1]).FirstOrDefault()
                : null;
            return new WindowsIdentity { User = new SecurityIdentifier { Value = "S-1-22-1-" + (uid ?? Environment.UserName) } };
        }
    }
}
