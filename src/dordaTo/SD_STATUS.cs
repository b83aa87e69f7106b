namespace dordaTo
{
    /// <summary>
    /// Status codes of SerialDriver, kept in its int status field and returned by Status(). The
    /// values are the ones ImacMonitorPort and ModbusMasterPort compare Status() with: 3 idle, 6
    /// busy, 7 pass, 8 fail. FAIL is another name for FAILURE.
    /// </summary>
    public class SD_STATUS
    {
        public const int INIT = 3;
        public const int BUSY = 6;
        public const int SUCCESS = 7;
        public const int FAILURE = 8;
        public const int FAIL = 8;
    }
}
