using System;

/// <summary>
/// State of one addressed module. parms holds the values to write and parms_last_rdsn the values
/// read back; both always have four entries.
/// </summary>
public class IMM_ModuleData
{
    // Data read back from rollcall / buildrollcall
    public int      addr;
    public int      sn;
    public int      sn_plus_gen;
    public string   sn_plus_gen_str;
    public int      generation;
    public int      type_num;
    public int      sub_type_num;
    public  string  rcall_name;
    public int      hw_ver;
    public int      fw_ver;
    public int      parm_block_num;
    public ushort[] parms_last_rdsn;
    public ushort[] parms;

    // Failure and flow control bits
    public bool     must_wrsn;
    public bool     must_rdsn;
    public bool     wrsn_failed_bit;
    public bool     rdsn_failed_bit;
    public bool     rc_failed_bit;
    public ushort   data;
    public int      status;
    public SimpleStatus simple_status;
    public int      clashes;
    public int      offlines;
    public int      resistance;
    public uint[]   gg2_timestamps;
    public bool     is_gg2;

    // Constructors.

    //  Copyconstructor.
    public IMM_ModuleData(IMM_ModuleData md)
    {
        // Copies identity and failure bits only. Parms, flow flags, status and counters are reset,
        // gg2_timestamps is left null and is_gg2 false.
        addr                = md.addr;
        sn                  = md.sn;
        sn_plus_gen         = md.sn_plus_gen;
        sn_plus_gen_str     = md.sn_plus_gen_str;
        generation          = md.generation;
        type_num            = md.type_num;
        sub_type_num        = md.sub_type_num;
        rcall_name          = md.rcall_name;
        hw_ver              = md.hw_ver;
        fw_ver              = md.fw_ver;
        parm_block_num      = md.parm_block_num;
        // New arrays are made, so this copy never shares parm storage with md.
        parms_last_rdsn     = new ushort[] { 0,0,0,0 };
        parms               = new ushort[] { 0,0,0,0 };
        must_wrsn           = false;
        must_rdsn           = false;
        wrsn_failed_bit     = md.wrsn_failed_bit;
        rdsn_failed_bit     = md.rdsn_failed_bit;
        rc_failed_bit       = md.rc_failed_bit;
        data                = 0;
        status              = 0;
        simple_status       = SimpleStatus.NONE;
        clashes             = 0;
        offlines            = 0;
        resistance          = 0;
    }


    // Offline constructor.
    public IMM_ModuleData(int _addr)
    {
        // sn stays 0, so IsOffline can match this object and the parm checks and copies guarded by
        // sn treat it as having no module. gg2_timestamps is left null.
        addr                = _addr;
        sn                  = 0;
        sn_plus_gen         = 0;
        sn_plus_gen_str     = "";
        generation          = 0;
        type_num            = 0;
        sub_type_num        = 0;
        rcall_name          = "-";
        hw_ver              = 0;
        fw_ver              = 0;
        parm_block_num      = 0;
        parms_last_rdsn     = new ushort[] { 0,0,0,0 };
        parms               = new ushort[] { 0,0,0,0 };
        must_wrsn           = false;
        must_rdsn           = false;
        wrsn_failed_bit     = false;
        rdsn_failed_bit     = false;
        rc_failed_bit       = false;
        data                = 0;
        status              = 0;
        simple_status       = SimpleStatus.NONE;
        clashes             = 0;
        offlines            = 0;
        resistance          = 0;
    }


    // IMM_RollCall constructor.
    public IMM_ModuleData(IMM_RollCall rc_results)
    {
        addr                = rc_results.addr;
        sn                  = rc_results.sn;
        sn_plus_gen         = rc_results.sn_plus_gen;
        sn_plus_gen_str     = rc_results.sn_plus_gen_str;
        type_num            = rc_results.type_num;
        sub_type_num        = rc_results.sub_type_num;
        rcall_name          = rc_results.rcall_name;
        hw_ver              = rc_results.hw_ver;
        fw_ver              = rc_results.fw_ver;
        generation          = rc_results.generation;
        parm_block_num      = rc_results.parm_block_num;
        parms_last_rdsn     = new ushort[] { 0,0,0,0 };
        parms               = new ushort[] { 0,0,0,0 };
        must_wrsn           = false;
        // A module found by rollcall starts out needing its parameters read.
        must_rdsn           = true;
        rc_failed_bit       = rc_results.rc_failed_bit;
        wrsn_failed_bit     = false;
        rdsn_failed_bit     = false;
        data                = 0;
        status              = 0;
        simple_status       = SimpleStatus.NONE;
        clashes             = 0;
        offlines            = 0;
        resistance          = 0;

        //  GG2 Constructor.
        // ==================
        gg2_timestamps  = new uint[] {0,0,0,0 };
        // Type numbers 61, 62 and 63 mark the module as GG2. Every other type leaves is_gg2 false.
        switch(type_num)
        {
            case 61:
            case 62:
            case 63:
                is_gg2 = true;
                break;
            default:
                break;
        }
    }


    //  Checking methods.
    //
    public bool Parms_AnyHaveChanged(ImacModuleTypeRules imtr)
    {
        // Get the verifiable flag.  If nothing's "verifiable"
        // then return false.
        bool verifiable = true;

        // Only proceed with test if SN is not zero.
        if( sn != 0 )
        {
            // Get the P_nums (to recalculate the block!) and the verifiable.
            ImacModuleType_Item[] pr    = imtr.parm_rules[parm_block_num][ParmsRules_CheckSubTypeNum(imtr)];
            // Returns true when any of the four parms differs from its read-back value and that
            // parm's rule is verifiable. A zero sn always gives false. The rule row must hold at
            // least four items.
            ushort[] pra                = parms;
            ushort[] prdsn              = parms_last_rdsn;

            

            // Example: parms {5,0,0,0} against read-back {4,0,0,0} gives true only if item 0 is
            // verifiable.
            if( (pra[0] != prdsn[0] && pr[0].verifiable == verifiable) ||
                (pra[1] != prdsn[1] && pr[1].verifiable == verifiable) ||
                (pra[2] != prdsn[2] && pr[2].verifiable == verifiable) ||
                (pra[3] != prdsn[3] && pr[3].verifiable == verifiable) )
            {
                // Something different whilst in wrsnd state.
                return true;
            }
        }

        return false;
    }

     
    /// <summary>
    /// Same test with the verifiable flags supplied by the caller. gg2_verifiable needs at least
    /// four entries.
    /// </summary>
    public bool Parms_GG2_AnyHaveChanged(bool[] gg2_verifiable)
    {
        // Get the verifiable flag.  If nothing's "verifiable"
        // then return false.
        bool verifiable = true;

        // Only proceed with test if SN is not zero.
        if( sn != 0 )
        {
            // Get the P_nums (to recalculate the block!) and the verifiable.
            ushort[] pra        = parms;
            ushort[] prdsn      = parms_last_rdsn;

            
            if( (pra[0] != prdsn[0] && gg2_verifiable[0] == verifiable) ||
                (pra[1] != prdsn[1] && gg2_verifiable[1] == verifiable) ||
                (pra[2] != prdsn[2] && gg2_verifiable[2] == verifiable) ||
                (pra[3] != prdsn[3] && gg2_verifiable[3] == verifiable) )
            {
                // Something different whilst in wrsnd state.
                return true;
            }
        }

        return false;
    }


    /// <summary>
    /// Checks parm 0 only. Unlike Parms_AnyHaveChanged there is no sn test, so the rule lookup also
    /// runs for sn 0.
    /// </summary>
    public bool Parm1_HasChanged(ImacModuleTypeRules imtr)
    {
         // Get the verifiable flag.  If nothing's "verifiable"
        // then return false.
        bool verifiable = true;

        ImacModuleType_Item[] pr    = imtr.parm_rules[parm_block_num][ParmsRules_CheckSubTypeNum(imtr)];
        ushort[] pra                = parms;
        ushort[] prdsn              = parms_last_rdsn;

        if( (pra[0] != prdsn[0] && pr[0].verifiable == verifiable) )
        {
            // Something different whilst in wrsnd state.
            return true;
        }

        return false;

    }

    /// <summary>
    /// Same as Parm1_HasChanged for parm index 1.
    /// </summary>
    public bool Parm2_HasChanged(ImacModuleTypeRules imtr)
    {
        // Get the verifiable flag.  If nothing's "verifiable"
        // then return false.
        bool verifiable = true;

        ImacModuleType_Item[] pr    = imtr.parm_rules[parm_block_num][ParmsRules_CheckSubTypeNum(imtr)];
        ushort[] pra                = parms;
        ushort[] prdsn              = parms_last_rdsn;

        if((pra[1] != prdsn[1] && pr[1].verifiable == verifiable) )
        {
            // Something different whilst in wrsnd state.
            return true;
        }

        return false;

    }



    /// <summary>
    /// Same as Parm1_HasChanged for parm index 2.
    /// </summary>
    public bool Parm3_HasChanged(ImacModuleTypeRules imtr)
    {
        // Get the verifiable flag.  If nothing's "verifiable"
        // then return false.
        bool verifiable = true;

        ImacModuleType_Item[] pr    = imtr.parm_rules[parm_block_num][ParmsRules_CheckSubTypeNum(imtr)];
        ushort[] pra                = parms;
        ushort[] prdsn              = parms_last_rdsn;

        if((pra[2] != prdsn[2] && pr[2].verifiable == verifiable) )
        {
            // Something different whilst in wrsnd state.
            return true;
        }

        return false;

    }


    /// <summary>
    /// Same as Parm1_HasChanged for parm index 3.
    /// </summary>
    public bool Parm4_HasChanged(ImacModuleTypeRules imtr)
    {
        // Get the verifiable flag.  If nothing's "verifiable"
        // then return false.
        bool verifiable = true;

        ImacModuleType_Item[] pr    = imtr.parm_rules[parm_block_num][ParmsRules_CheckSubTypeNum(imtr)];
        ushort[] pra                = parms;
        ushort[] prdsn              = parms_last_rdsn;

        if((pra[3] != prdsn[3] && pr[3].verifiable == verifiable) )
        {
            // Something different whilst in wrsnd state.
            return true;
        }

        return false;

    }




    
    //  Setting methods.
    //
    public void Parms_Last_RdSn_Set(int[] _parms)
    {
        // Takes the first four values; _parms must have at least four.
        for(int i = 0; i < parms_last_rdsn.Length; i++)
        {
            // The cast keeps the low 16 bits, so 70000 is stored as 4464.
            parms_last_rdsn[i] = (ushort)_parms[i];
        }
    }


    public void Copy_ParmsLastRdsn_To_Parms()
    {
        // With sn 0 the parms are left as they are.
        if(sn != 0)
        {
            for(int i = 0; i < parms_last_rdsn.Length; i++)
            {
                parms[i] = parms_last_rdsn[i];
            }
        }
    }



    //  Object filter methods.
    //
    public bool IsOffline()
    {
        // Test for addr nonzero && sn == 0 && only the onscan bit set
        // among the bits checked.
        if( addr != 0 && sn == 0 && (status & ~0xFF42) == 0x01  )
        {
            // ~0xFF42 ignores bits 0x02, 0x40 and 0x0100 to 0xFF00. Onscan 0x01 must be set with
            // 0x04, 0x08, 0x10, 0x20, 0x80 and everything above 0xFFFF clear. Example: status 0x43
            // is offline, 0x09 is not.
            return true;
        }

        return false;
    }




    /// <summary>
    /// True on a verifiable parm mismatch, a write failure or a read failure. The parm rule lookup
    /// runs before the bits are checked.
    /// </summary>
    public bool Rollcall_or_WriteSN_or_ReadSN_Error(ImacModuleTypeRules imtr)
    {

        // Test for rdsn_failed_bit or wrsn_failed_bit
        // or if mod failed on wrsn.
        bool fail_bit = true;

        if(Parms_AnyHaveChanged(imtr) == fail_bit)
        {
            return true;
        }

        if( wrsn_failed_bit == fail_bit )
        {
            return true;
        }
  
        if( rdsn_failed_bit == fail_bit )
        {
            return true;
        }

        return false;
        
        
    }

    /// <summary>
    /// Same order as the non-GG2 check, using caller-supplied verifiable flags.
    /// </summary>
    public bool GG2_Rollcall_or_WriteSN_or_ReadSN_Error(bool[] gg2_verifiable)
    {

        // Test for rdsn_failed_bit or wrsn_failed_bit
        // or if mod failed on wrsn.
        bool fail_bit = true;

        if(Parms_GG2_AnyHaveChanged(gg2_verifiable) == fail_bit)
        {
            return true;
        }

        if( wrsn_failed_bit == fail_bit )
        {
            return true;
        }
  
        if( rdsn_failed_bit == fail_bit )
        {
            return true;
        }

        return false;
        
        
    }

    public void Parms_Last_RdSn_Set_Timestamp(int timestamp_idx, int[] _parms)
    {
        // Cleared first because the |= and += below would otherwise add to the old value.
        gg2_timestamps[timestamp_idx]  = 0;
        // Packs _parms[2] as the high word and _parms[3] as the low word, each cut to 16 bits.
        // Example: 0x0001 and 0x0002 give 0x00010002.
        gg2_timestamps[timestamp_idx] |= (ushort)_parms[2];
        gg2_timestamps[timestamp_idx] <<= 16;
        gg2_timestamps[timestamp_idx] += (ushort)_parms[3];

    }



   
    //  Rules checking method.
    //
    public int ParmsRules_CheckSubTypeNum(ImacModuleTypeRules imtr)
    {
        // Check the array is long enough and SubTypeNum is
        // not greater than array size.
        //
        if(     imtr.parm_rules[parm_block_num].Length > sub_type_num )
        {
            return sub_type_num;
        }
        
        // A sub_type_num past the end of the row falls back to entry 0. Example: a row of length 2
        // with sub_type_num 3 gives 0.
        return 0;
    }


    

    // Update the SimpleStatus value from the
    // internal status.
    public void SimpleStatus_Update()
    {
        // The order of the tests sets priority. Example: status 0x0D has onscan and 0x08 but gives
        // L1_OWNED_BLACK, because the ownership test comes first. A status matching no test stays
        // NONE.
        simple_status   = SimpleStatus.NONE;

        if( addr == 0)
        {
            simple_status = SimpleStatus.NONE;
            return;
        }

        // Clash bits come first.
        //
        if( (status & 0x02) != 0 ||
            (status & 0x40) != 0 )
        {
            // A clash bit wins over every ownership and onscan bit.
            simple_status = SimpleStatus.CLASH_ORANGE;
            return;
        }

        // Single Bit Tests
        //
        if( (status & 0x20) != 0 )
        {
            simple_status = SimpleStatus.SYS_OWNED_BLUE;
            return;
        }



        // Double Bit tests come now.
        //
        if( ((status & 0x04) != 0) &&
             (status & 0x08) != 0   )
        {
            // 0x04 together with 0x08 or 0x10 chooses the owner. 0x04 alone falls through.
            simple_status = SimpleStatus.L1_OWNED_BLACK;
            return;
        }

        if( ((status & 0x04) != 0) &&
             (status & 0x10) != 0   )
        {
            simple_status = SimpleStatus.L2_OWNED_GREY;
            return;
        }

        //  ONSCAN_BIT  && L1_RCALLED
        if( ((status & 0x01)    != 0) &&
             (status & 0x08)  != 0 )
        {
            simple_status = SimpleStatus.ONLINE_GREEN;
            return;
        }


        //  ONSCAN_BIT && !L1_RCALLED
        if( ((status & 0x01)    != 0) &&
             (status & 0x08)  == 0 )
        {
            // Onscan without 0x08 shows red.
            simple_status = SimpleStatus.OFFLINE_RED;
            return;
        }


        // Always return last.
        return;

    }

}
