/// <summary>
/// Gathers one system snapshot in public fields: raw system and end-of-line register values, counts
/// of modules per status bit, clash and offline totals, and loop timing. Every field starts at 0
/// when built.
/// </summary>
public class IMM_Sys_Summary
{
    
    public int sys_status_reg;
    public int sys_ctrl_reg;
    public int sys_idledctrl_reg;
    public int eol_res_series_reg;
    public int eol_res_shunt_reg;
    /// <summary>
    /// Not assigned in the constructor, unlike the register fields around it; like every int field
    /// it still starts at 0.
    /// </summary>
    public int eol_res_shunt_calc;
    public int eol_sn_reg;
    public int eol_offlines_reg;
    public int eol_clashes_reg;

    public int onscanbit_total;
    public int l1clashbit_total;
    public int globalbit_total;
    public int l1ownbit_total;
    public int l2ownbittotal;
    public int sysownbit_total;
    public int l2clashbit_total;
    public int byteownedbit_total;
    public int offlinelbit_total;
    public int clashes_total;
    public int offlines_total;
    /// <summary>
    /// Also missing from the constructor's list, so it relies on the default 0 as well.
    /// </summary>
    public int modules_total;

    public int slp_loop_time;
    public int l1_line_speed;
    public int l1_blocknum;


    public IMM_Sys_Summary()
    {

        sys_status_reg      = 0;
        sys_ctrl_reg        = 0;
        sys_idledctrl_reg    = 0;
        eol_res_series_reg  = 0;
        eol_res_shunt_reg   = 0;
        eol_sn_reg          = 0;
        eol_offlines_reg    = 0;
        eol_clashes_reg     = 0;
        slp_loop_time       = 0;
        l1_line_speed       = 0;
        l1_blocknum         = 0;

        onscanbit_total     = 0;
        l1clashbit_total    = 0;
        globalbit_total     = 0;
        l1ownbit_total      = 0;
        l2ownbittotal       = 0;
        sysownbit_total     = 0;
        l2clashbit_total    = 0;
        byteownedbit_total  = 0;
        offlinelbit_total   = 0;
        clashes_total       = 0;
        offlines_total      = 0;
    }
    
} // End of IMM_Sys_Summary.
