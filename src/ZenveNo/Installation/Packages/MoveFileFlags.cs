namespace ZenveNo.Installation.Packages
{
    /// <summary>
    /// Flags of kernel32 MoveFileEx.
    /// </summary>
    public enum MoveFileFlags
    {
        DelayUntilReboot = 4
    }
}
