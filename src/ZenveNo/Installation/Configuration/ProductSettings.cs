using System.Collections.Generic;
using ZenveNo.UILayouts.ControlLayout;

namespace ZenveNo.Installation.Configuration
{
    /// <summary>
    /// One product of the settings, read from its Product node.
    /// </summary>
    public struct ProductSettings
    {
        public string Name;
        public string Title;
        public bool IsOptional;
        public bool Exclusive;
        public string Class;
        public List<string> Classes;
        public string Url;
        public bool Extract;
        public string RunPath;
        public string RunParams;
        public int ExitCode;
        public PreInstallSettings PreInstall;
        public ControlsLayout ControlsLayouts;
    }

    /// <summary>
    /// Requirements a product checks before it is offered. Both lists are null when the product has
    /// no PreInstall node.
    /// </summary>
    public struct PreInstallSettings
    {
        /// <summary>
        /// Requirement types, in the order they are checked.
        /// </summary>
        public List<string> RequirementList;

        /// <summary>
        /// Required value of each requirement type.
        /// </summary>
        public Dictionary<string, string> RequirementsList;

        public string UnfulfilledRequirementType;
        public string UnfulfilledRequirementDelta;
    }
}
