namespace dordaTo
{
    //enum used by the sw_update_version_comparison method
    public enum SW_UPDATE_VERSION_OUTCOMES
    {
        UPGRADE = 1, //current < selected
        NO_CHANGE = 0, // current == selected
        DOWNGRADE = -1, // current > selected
        /// <summary>
        /// -2 keeps an error apart from the three comparison results 1, 0 and -1.
        /// </summary>
        VERSION_ERROR = -2,
        NO_EXISTING_APP = -3 // no valid application on the device to compare with
    }
}
