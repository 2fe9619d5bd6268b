/*
 * Holds two independent boolean install settings, both false until set.
 */
namespace InstallState
{
    class InstallOptions
    {
        public bool DynamicConfig
        {
            get;
            set;
        }

        public bool RemoteConfig
        {
            get;
            set;
        }
    }
}
