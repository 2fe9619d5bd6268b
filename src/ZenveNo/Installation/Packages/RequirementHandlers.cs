using System;
using System.IO;
using ZenveNo.Infrastructure;
using ZenveNo.Installation.Configuration;

namespace ZenveNo.Installation.Packages
{
    /// <summary>
    /// Checks the PreInstall requirements of a product.
    /// </summary>
    public class RequirementHandlers
    {
        /// <summary>
        /// Checks each requirement in order. On the first one that fails (an unknown type or a value
        /// that is not a number fails too) fills UnfulfilledRequirementType and
        /// UnfulfilledRequirementDelta and returns false.
        /// </summary>
        public bool HandlersResult(ref PreInstallSettings preInstall)
        {
            foreach (string type in preInstall.RequirementList)
            {
                string value;
                preInstall.RequirementsList.TryGetValue(type, out value);

                long required;
                long found = -1;
                if (long.TryParse(value, out required))
                {
                    if (type == "FreeDiskMB")
                    {
                        // The drive of the system temp folder, where downloads go.
                        found = new DriveInfo(Path.GetPathRoot(Path.GetTempPath())).AvailableFreeSpace / (1024 * 1024);
                    }
                    else if (type == "MinRamMB")
                    {
                        found = (long)HardwareUtils.Instance.TotalPhysicalRamInMB();
                    }
                }

                if (found < 0 || found < required)
                {
                    preInstall.UnfulfilledRequirementType = type;
                    preInstall.UnfulfilledRequirementDelta = "required " + value + ", found " +
                                                             (found < 0 ? "unknown" : found.ToString());
                    return false;
                }
            }
            return true;
        }
    }
}
