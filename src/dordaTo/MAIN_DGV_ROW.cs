namespace dordaTo
{
    /// <summary>
    /// Represents defined rows of the Main dgv.
    /// </summary>
    internal enum MAIN_DGV_ROW
    {
        /// <summary>
        /// The explicit values mirror the row order, so keep them in step with the grid.
        /// </summary>
        DORDATO = 0,
        PROD_DOCS = 1
    }
}
