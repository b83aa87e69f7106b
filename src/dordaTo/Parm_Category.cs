/*
 * Defines two Parm_Category values, LAST_READ_SN as 0 and DISPLAY as 1.
 */
namespace dordaTo
{
    public enum Parm_Category
    {
        LAST_READ_SN,
        DISPLAY
    }
}
