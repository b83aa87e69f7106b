namespace dordaTo
{
    /// <summary>
    /// Specifies whether or not to create a new window for a process that is spawned by this process.
    /// </summary>
    public enum ProcessCreateWindow
    {
        /// <summary>
        /// YES is 0, so a default-initialised value means create a window.
        /// </summary>
        YES,
        NO
    }
}
