/*
 * Four download states in order, NONE, AVAILABLE, BUSY and COMPLETE, valued 0 to 3.
 */
namespace dordaTo
{
    public enum UM_DOWNLOAD_STATE
    {
        NONE,
        AVAILABLE,
        BUSY,
        COMPLETE
    }
}
