/*
 * A YES/NO flag where YES is 0, so default(SD_GUI_ONLY) means YES.
 */
namespace dordaTo
{
    public enum SD_GUI_ONLY
    {
        YES,
        NO
    }
}
