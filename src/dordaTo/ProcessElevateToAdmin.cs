namespace dordaTo
{
    /// <summary>
    /// Specifies whether to elevate the process to admin when starting it
    /// </summary>
    public enum ProcessElevateToAdmin
    {
        /// <summary>
        /// YES is 0, so an unset field of this type means elevate.
        /// </summary>
        YES,
        NO
    }
}
