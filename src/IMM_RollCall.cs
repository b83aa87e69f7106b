////////////////////////////////////////////////////////////////////
//  Imm_RollCall Class
//  ==================
////////////////////////////////////////////////////////////////////

public class IMM_RollCall
{
    public ushort[] regs_raw;
    public int      addr;
    public int      sn;
    public int      sn_plus_gen;
    public string   sn_plus_gen_str;
    public int      type_num;
    /// <summary>
    /// Not set by the constructor below, so it stays 0 unless assigned afterwards.
    /// </summary>
    public int      sub_type_num;
    public string   rcall_name;
    public int      hw_ver;
    public int      fw_ver;
    public int      generation;
    public int      parm_block_num;


    // Fails
    public bool rc_failed_bit;


    /// <summary>
    /// Copies each roll-call result field from the controller object one to one; sub_type_num is
    /// the only field left at its default.
    /// </summary>
    public IMM_RollCall(IMM_Rc_Rdsn_Wrsn_Ctrl rc_result)
    {

        // The raw register array is shared by reference, not copied, so later changes made through
        // either object show in both.
        regs_raw        = rc_result.regs_raw;
        addr            = rc_result.addr;
        sn              = rc_result.sn;
        sn_plus_gen     = rc_result.sn_plus_gen;
        sn_plus_gen_str = rc_result.sn_plus_gen_str;
        type_num        = rc_result.type_num;
        rcall_name      = rc_result.rcall_name;
        hw_ver          = rc_result.hw_ver;
        fw_ver          = rc_result.fw_ver;
        generation      = rc_result.generation;
        parm_block_num  = rc_result.parm_block_num;

        rc_failed_bit   = rc_result.rc_failed_bit;

    }


}
