/*
 * A YES/NO flag for signedness where YES is 0 and therefore the default.
 */
using dordaTo;


namespace dordaTo
{
    public enum SIGNED
    {
        YES,
        NO
    }
}
