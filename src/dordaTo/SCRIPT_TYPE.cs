/*
 * Defines a single-member enum whose only value, A, is zero.
 */
using dordaTo;

namespace dordaTo
{
    public enum SCRIPT_TYPE
    {
        A
    }
}
