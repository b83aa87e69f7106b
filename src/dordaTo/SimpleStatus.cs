/*
 * Seven states, where ONLINE_GREEN is 0 and the default and NONE is last at 6.
 */
using dordaTo;

namespace dordaTo
{
    public enum SimpleStatus
    {
        ONLINE_GREEN,
        OFFLINE_RED,
        CLASH_ORANGE,
        SYS_OWNED_BLUE,
        L1_OWNED_BLACK,
        L2_OWNED_GREY,
        NONE
    }
}
