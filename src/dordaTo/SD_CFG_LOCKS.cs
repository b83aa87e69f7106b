using dordaTo;

namespace dordaTo
{
    /// <summary>
    /// Each lock is a separate bit, so several combine. For example, BAUDRATE | TIMEOUT = 9, and
    /// NONE = 0 means no locks.
    /// </summary>
    public enum SD_CFG_LOCKS
    {
        NONE = 0,
        BAUDRATE = 1,
        BIT_PROTOCOL = 2,
        SLAVE_ADDR = 4,
        TIMEOUT = 8,
        RETRIES = 16
    }
}
