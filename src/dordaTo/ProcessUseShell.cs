namespace dordaTo
{
    /// <summary>
    /// Specifies whether to use Shell when starting the process
    /// </summary>
    public enum ProcessUseShell
    {
        /// <summary>
        /// YES is 0, so an unset field of this type means use the shell.
        /// </summary>
        YES,
        NO
    }
}
