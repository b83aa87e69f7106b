using dordaTo;


namespace dordaTo
{
    /// <summary>
    /// Used by the 'mod_buttons tab' to define its behaviors for that group
    /// </summary>
    public enum MOD_TYPE_GROUP
    {
        /// <summary>
        /// GENERAL is 0, so an unset field of this type reads as GENERAL.
        /// </summary>
        GENERAL,
        GM4
    }
}
