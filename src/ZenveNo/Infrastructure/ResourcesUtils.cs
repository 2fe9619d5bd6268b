using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace ZenveNo.Infrastructure
{
    public static class ResourcesUtils
    {
        /// <summary>
        /// The assembly that holds the installer's embedded settings and texts.
        /// </summary>
        public static Assembly libraryAssembly;

        public static bool EmbeddedResourceExists(Assembly assembly, string name)
        {
            return ResourceName(assembly, name) != null;
        }

        /// <summary>
        /// The stored name of an embedded resource, or null. A build off Windows stores the folder
        /// separator of a name as '/', so '\\' and '/' match each other.
        /// </summary>
        public static string ResourceName(Assembly assembly, string name)
        {
            return assembly.GetManifestResourceNames().FirstOrDefault(n => n.Replace('\\', '/') == name.Replace('\\', '/'));
        }

        /// <summary>
        /// Turns key=value arguments into a dictionary. A leading '/' or '-' is dropped, and a bare
        /// word maps to an empty value.
        /// </summary>
        public static Dictionary<string, string> GetCmdAsDictionary(string[] args)
        {
            var result = new Dictionary<string, string>();
            foreach (string arg in args)
            {
                string item = arg.TrimStart('/', '-');
                int separator = item.IndexOf('=');
                if (separator < 0)
                {
                    result[item] = string.Empty;
                }
                else
                {
                    result[item.Substring(0, separator)] = item.Substring(separator + 1);
                }
            }
            return result;
        }
    }
}
