namespace dordaTo
{
    /// <summary>
    /// used by Run_Raw method to determine what data to include in the datagrid for analysis
    /// </summary>
    public enum RawView
    {
        /// <summary>
        /// Header is 0 and therefore the default view.
        /// </summary>
        Header,
        DataPoll,
        RollCall,
        ReadSn,
        WriteSn
    }
}
