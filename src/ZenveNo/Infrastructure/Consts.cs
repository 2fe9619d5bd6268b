namespace ZenveNo.Infrastructure
{
    public static class Consts
    {
        /// <summary>
        /// The common (all users) desktop, for Environment.ExpandEnvironmentVariables.
        /// </summary>
        public const string ENV_COMMON_DESKTOP = "%PUBLIC%\\Desktop";
    }
}
