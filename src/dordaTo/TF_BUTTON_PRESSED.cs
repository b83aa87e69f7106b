namespace dordaTo
{
    /// <summary>
    /// To create an easier way to determine which dialog button is pressed
    /// </summary>
    public enum TF_BUTTON_PRESSED
    {
        /// <summary>
        /// NONE is 0, so no press is the default. Each BUTTON_n has value n.
        /// </summary>
        NONE,
        BUTTON_1,
        BUTTON_2,
        BUTTON_3,
        BUTTON_4
    }
}
