/*
 * Four label kinds from GENERAL at 0 to CLEAR at 3, with GENERAL as the default value.
 */
namespace dordaTo
{
    public enum STATUSLOG_LABEL_TYPE
    {
        GENERAL,
        PASS,
        FAIL,
        CLEAR
    }
}
