namespace dordaTo
{
    /// <summary>
    /// Used to designate if a SD method will cause the SD to go through the CONFIG_OR_STATUS_CHANGED or the L1_DATA_READY re-direct request.
    /// </summary>
    public enum SD_CALLBACK_CMD
    {
        /// <summary>
        /// CONFIG_OR_STATUS_CHANGED is 0 and therefore the default command.
        /// </summary>
        CONFIG_OR_STATUS_CHANGED,
        L1_DATA_READY,
        UPDATE_INFO_LABEL = CONFIG_OR_STATUS_CHANGED
    }
}
