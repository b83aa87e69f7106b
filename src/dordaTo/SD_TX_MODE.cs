namespace dordaTo
{
    /// <summary>
    /// Transmit states of SerialDriver.Tx_Manager, kept in its byte tx_mode field. Tx_Mode sets
    /// INIT (loading allowed), Tx_Trigger sets START, paced sending alternates CHAR_TX1 (send one
    /// byte) and CHAR_TX2 (count the character delay), and INACTIVE hands over to reception.
    /// </summary>
    public class SD_TX_MODE
    {
        public const byte INACTIVE = 0;
        public const byte INIT = 1;
        public const byte START = 2;
        public const byte CHAR_TX1 = 3;
        public const byte CHAR_TX2 = 4;
    }
}
