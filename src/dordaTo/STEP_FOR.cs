using dordaTo;


namespace dordaTo
{
    /// <summary>
    /// Used by the Set_Values_Indicators method to determine if we need to traverse columns first or rows first.
    /// </summary>
    public enum STEP_FOR
    {
        /// <summary>
        /// ROWS is 0, so the default is ROWS, not NONE.
        /// </summary>
        ROWS,
        COLS,
        NONE
    }
}
