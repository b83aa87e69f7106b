/*
 * Two receive-termination modes: CHARS, the zero default, and BYTE_CNT.
 */
namespace dordaTo
{
    public enum SD_MK2_RX_TERM_TYPE
    {
        CHARS,
        BYTE_CNT
    }
}
