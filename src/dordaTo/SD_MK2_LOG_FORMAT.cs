/*
 * Selects log output as ASCII_COMMS, the zero default, or HEX.
 */
namespace dordaTo
{
    public enum SD_MK2_LOG_FORMAT
    {
        ASCII_COMMS,        
        HEX
    }
}
