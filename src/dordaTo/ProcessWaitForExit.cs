namespace dordaTo
{
    /// <summary>
    /// Used to determine if we need to wait for the process to finish or not. If not, used to spawn a process and expect the main (this) process to continue execution without waiting.
    /// </summary>
    public enum ProcessWaitForExit
    {
        /// <summary>
        /// YES is 0, so an unset field of this type means wait for exit.
        /// </summary>
        YES,
        NO
    }
}
