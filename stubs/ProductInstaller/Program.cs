// Stand-in for a product's own installer (the program that a package's RunPath names).
// It leaves a mark file installed.txt (its arguments and the time) in its own folder, or in the
// folder given by /dir=..., and exits with the code given by /exit=N (default 0).
using System;
using System.IO;

namespace ProductInstaller
{
    internal static class Program
    {
        private static int Main(string[] args)
        {
            string dir = AppDomain.CurrentDomain.BaseDirectory;
            int exitCode = 0;
            foreach (string arg in args)
            {
                if (arg.StartsWith("/dir=", StringComparison.OrdinalIgnoreCase))
                {
                    dir = arg.Substring("/dir=".Length);
                }
                else if (arg.StartsWith("/exit=", StringComparison.OrdinalIgnoreCase))
                {
                    int.TryParse(arg.Substring("/exit=".Length), out exitCode);
                }
            }

            Directory.CreateDirectory(dir);
            File.WriteAllText(Path.Combine(dir, "installed.txt"),
                "args: " + string.Join(" ", args) + Environment.NewLine +
                "time: " + DateTime.Now.ToString("o") + Environment.NewLine);
            return exitCode;
        }
    }
}
