/*
 * A three-state lock choice whose default value, 0, is SKIP rather than ON or OFF.
 */
using dordaTo;

namespace dordaTo
{
    public enum SD_LOCK
    {
        SKIP,
        ON,
        OFF
    }
}
