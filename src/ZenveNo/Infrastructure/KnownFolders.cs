using System;
using System.IO;
using System.Text.RegularExpressions;

namespace ZenveNo.Infrastructure
{
    /// <summary>
    /// Folders that GetPath knows.
    /// </summary>
    public enum KnownFolder
    {
        ProgramFiles
    }

    /// <summary>
    /// Lets a handler supply the path for a known name; a handler leaves knownPath alone when it
    /// does not know the name.
    /// </summary>
    public delegate void KnownPathParsingHandler(string knownName, ref string knownPath);

    public static class KnownFolders
    {
        /// <summary>
        /// Raised by ResolvePath for every {Name} part of a path.
        /// </summary>
        public static event KnownPathParsingHandler OnKnownPathParsing;

        /// <summary>
        /// Returns the system path of a known folder.
        /// </summary>
        public static string GetPath(KnownFolder folder)
        {
            string path = Environment.GetFolderPath(Environment.SpecialFolder.ProgramFiles);
            // Mono off Windows has no Program Files and returns an empty string; the user's local
            // application data folder (~/.local/share) is used instead, a folder the user can write.
            if (String.IsNullOrEmpty(path))
            {
                path = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData);
            }
            return path;
        }

        /// <summary>
        /// Replaces each {Name} part of a path by the path a OnKnownPathParsing handler gives for
        /// Name, else by the KnownFolder of that name; an unknown part is left as it is.
        /// </summary>
        public static string ResolvePath(string path)
        {
            return Regex.Replace(path, @"\{(\w+)\}", m =>
            {
                string knownPath = String.Empty;
                var handler = OnKnownPathParsing;
                if (handler != null)
                {
                    handler(m.Groups[1].Value, ref knownPath);
                }

                KnownFolder folder;
                if (String.IsNullOrEmpty(knownPath) && Enum.TryParse(m.Groups[1].Value, true, out folder))
                {
                    knownPath = GetPath(folder);
                }

                return String.IsNullOrEmpty(knownPath) ? m.Value : knownPath;
            });
        }
    }
}
