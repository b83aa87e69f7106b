namespace dordaTo
{
    public enum UM_ITEM_TYPE
    {
        /// <summary>
        /// This matches MAIN_DGV_ROW numerically, with DORDATO as 0 and PROD_DOCS as 1.
        /// </summary>
        DORDATO,
        PROD_DOCS
    }
}
