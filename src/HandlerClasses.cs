/*
 * Holds the settings for one row of the site info table, and builds and unpacks the 9-word
 * register blocks that carry roll call, serial-number read and serial-number write requests to a
 * module controller. Each request builder puts its operation code in the low byte of word 0 and,
 * for the serial-number operations, the generation in the high byte. Each builder then replaces
 * regs_raw with a fresh block and returns it. Reply_Unpack works the other way: it reads whatever
 * regs_raw holds at the time, so the reply words must be put there before it is called.
 */
using System.Management;
using System.Runtime.Serialization.Json;
using System.Windows.Forms;
using System.Windows.Forms.DataVisualization.Charting;
using EasyModbus;
using EasyModbus.Exceptions;
using Ionic.Zip;

#nullable disable

/// <summary>
/// Per-row flags for the site info table: whether the row can be edited, must be filled in, and
/// must be usable in a file name.
/// </summary>
public class Site_Info_Table_Ctrl
{
    public string row_label;
    public bool @readonly;
    public bool @required;
    public bool filename_compliant;

    // Constructors---------------------------------------------------------------------------------
    public Site_Info_Table_Ctrl(string row_label, bool @readonly, bool @required, bool filename_compliant)
    {
        this.row_label = row_label;
        this.@readonly = @readonly;
        this.@required = @required;
        this.filename_compliant = filename_compliant;
    }
}

/// <summary>
/// Builds request blocks and keeps the fields of the last reply unpacked from regs_raw, plus one
/// failed bit per operation kind.
/// </summary>
public class IMM_Rc_Rdsn_Wrsn_Ctrl
{
    public ushort[] regs_raw;
    public bool rc_failed_bit;
    public bool rdsn_failed_bit;
    public bool wrsn_failed_bit;
    public int addr;
    public int sn;
    public int sn_plus_gen;
    public string sn_plus_gen_str;
    public int type_num;
    public string rcall_name;
    public int hw_ver;
    public int fw_ver;
    public int generation;
    public int parm_block_num;
    public int parm1;
    public int parm2;
    public int parm3;
    public int parm4;
    public IMM_Rc_Rdsn_Wrsn_Ctrl()
    {
    }


    /// <summary>
    /// Operation 1 starts a roll call again from the beginning; every word except word 0 is left at
    /// 0.
    /// </summary>
    public ushort[] RollCall_Reset()
    {
        regs_raw = new ushort[9];
        regs_raw[0] = 1;
        return regs_raw;
    }

    /// <summary>
    /// Operation 2 asks for the next module in the roll call.
    /// </summary>
    public ushort[] RollCall_Next()
    {
        regs_raw = new ushort[9];
        regs_raw[0] = 2;
        return regs_raw;
    }

    public ushort[] SN_Read(int _sn, int _parm_block_num, int _generation)
    {
        regs_raw = new ushort[9];
        // Generation goes in the high byte and operation 8 in the low byte; for generation 1 this
        // gives 0x0108 = 264. Serial numbers above 65535 keep only their low 16 bits.
        regs_raw[0] = (ushort)((_generation << 8) | 8);
        regs_raw[2] = (ushort)_sn;
        regs_raw[4] = (ushort)_parm_block_num;

        return regs_raw;
    }

    public ushort[] SN_Write(int _sn, int _parm_block_num, ushort _parm1, ushort _parm2, ushort _parm3, ushort _parm4,
        int _generation)
    {
        regs_raw = new ushort[9];
        // Operation 16 with the generation in the high byte; for generation 1 this gives 0x0110 =
        // 272.
        regs_raw[0] = (ushort)((_generation << 8) | 16);
        regs_raw[2] = (ushort)_sn;
        // Word 1 stays 0 and word 3 is explicitly 0; words 5 to 8 carry the four parameter values
        // to be written.
        regs_raw[3] = 0;
        regs_raw[4] = (ushort)_parm_block_num;
        regs_raw[5] = _parm1;
        regs_raw[6] = _parm2;
        regs_raw[7] = _parm3;
        regs_raw[8] = _parm4;

        return regs_raw;
    }

    /// <summary>
    /// Takes the controller's reply to operation op, left in regs_raw once the controller has
    /// cleared the operation byte: word 0 = generation << 8, 1 = module address, 2 = serial number
    /// (0 once a roll call has no more modules), 4 = parm block, 5 to 8 = the four parms (for a
    /// roll call: type, hw version, fw version). failed sets the failed bit of the operation.
    /// </summary>
    public void Reply_Unpack(int op, bool failed)
    {
        generation      = regs_raw[0] >> 8;
        addr            = regs_raw[1];
        sn              = regs_raw[2];
        // The serial number with its generation number, e.g. "25068-G2" for GEN2 (1)
        sn_plus_gen_str = sn.ToString() + "-G" + (generation + 1).ToString();
        parm_block_num  = regs_raw[4];
        parm1           = regs_raw[5];
        parm2           = regs_raw[6];
        parm3           = regs_raw[7];
        parm4           = regs_raw[8];
        // Any op other than 1, 2, 8 or 16 still unpacks the common fields but sets no failed bit.
        switch (op)
        {
            case 1:
            case 2:
                type_num        = regs_raw[5];
                hw_ver          = regs_raw[6];
                fw_ver          = regs_raw[7];
                rc_failed_bit   = failed;
                break;
            case 8:
                rdsn_failed_bit = failed;
                break;
            case 16:
                wrsn_failed_bit = failed;
                break;
        }
    }

    /// <summary>
    /// Returns a new array holding the four parms from the last Reply_Unpack, so changing it does
    /// not touch this object.
    /// </summary>
    public int[] Parms_Get()
    {
        int[] result = new int[4];
        result[0] = this.parm1;
        result[1] = this.parm2;
        result[2] = this.parm3;
        result[3] = this.parm4;

        return result;
    }
}
