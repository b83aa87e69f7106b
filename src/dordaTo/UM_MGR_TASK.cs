/*
 * Eleven tasks valued 0 to 10; after ANY_DOWNLOAD, each item has a download task followed by a
 * process task.
 */
namespace dordaTo
{
    public enum UM_MGR_TASK
    {
        NONE,
        GO_IDLE,
        IDLE,

        INIT,

        ANY_DOWNLOAD,
        META_DOWNLOAD,
        META_PROCESS,
        DORDATO_DOWNLOAD,
        DORDATO_PROCESS,
        PROD_DOCS_DOWNLOAD,
        PROD_DOCS_PROCESS
    }
}
