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
        RETRIES = 16,
        COM_PORT_NAME = 32,

        // names callers use for the same locks
        ID_AND_BAUDRATE = SLAVE_ADDR | BAUDRATE,
        DATA_BITS = BIT_PROTOCOL,       // "8N1" holds data bits, parity and stop bits
        STOP_BITS = BIT_PROTOCOL,
        TIMEOUT_MS = TIMEOUT,
        ALL_LOCKS = BAUDRATE | BIT_PROTOCOL | SLAVE_ADDR | TIMEOUT | RETRIES     // 0x1F
    }
}
