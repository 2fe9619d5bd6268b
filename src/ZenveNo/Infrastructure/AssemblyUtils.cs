using System.Reflection;

namespace ZenveNo.Infrastructure
{
    public static class AssemblyUtils
    {
        /// <summary>
        /// The assembly's file version (AssemblyFileVersion), else its assembly version; "" for null.
        /// </summary>
        public static string GetFileVersion(Assembly assembly)
        {
            if (assembly == null)
            {
                return "";
            }
            var attribute = assembly.GetCustomAttribute<AssemblyFileVersionAttribute>();
            return attribute != null ? attribute.Version : assembly.GetName().Version.ToString();
        }
    }
}
