/*
 * Comparison outcomes valued 1, 0 and -1, plus ERROR at -99.
 */
namespace dordaTo
{
    public enum STR_COMPARE_AS_FLOAT
    {
        A_GREATER_THAN_B = 1,
        A_EQUALS_B = 0,
        A_LESS_THAN_B = -1,
        ERROR = -99
    }
}
