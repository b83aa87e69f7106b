using dordaTo;


namespace dordaTo
{
    /// <summary>
    /// Used by the BOT Modbus function (SD_MK2_MODULE:send_value_poll_xmit). Determines if the address is a SN, register, or parm style address.
    /// It also tells imac what to use for the num_item parm as the module might already be tied to an item before the mod_btn is even translated.
    /// </summary>
    public enum MOD_VALUE_TYPE
    {
        /// <summary>
        /// NONE is 0, so an unassigned value reads as NONE rather than as any address style.
        /// </summary>
        NONE,
        LABEL,
        INDEX,
        PARM,
        SN_PLUS_GEN,
        REG
    }
}
