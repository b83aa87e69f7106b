namespace dordaTo
{
    /// <summary>
    /// This enum is designed to enable a user to define the type of a variable so we can read or write to the member.
    /// </summary>
    public enum VariableType
    {
        /// <summary>
        /// UINT is 0 and therefore the default type.
        /// </summary>
        UINT,
        STR,
        ARRAY_UCHAR,
        ARRAY_USHORT
    }
}
