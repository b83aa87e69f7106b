using dordaTo;


namespace dordaTo
{
    /// <summary>
    /// Represents defined columns of the Main dgv.
    /// </summary>
    internal enum MAIN_DGV_COL
    {
        /// <summary>
        /// The explicit values mirror the column order, so keep them in step with the grid.
        /// </summary>
        TOOL = 0,
        CURRENT_VER = 1,
        DOWNLOAD_VER = 2,
        DOWNLOAD_STATUS = 3,
        INSTALL_OPTION = 4,
        INSTALL_STATUS = 5
    }
}
