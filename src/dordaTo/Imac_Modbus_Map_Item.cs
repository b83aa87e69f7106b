/*
 * Holds register numbers as public instance fields with default values. Since they are fields
 * rather than constants, each instance carries its own set that callers may overwrite.
 */
using dordaTo;

namespace dordaTo
{
    public class Imac_Modbus_Map_Item
    {
        public int sys_status_reg = 902; //v2.3
        public int sys_ctrl_reg = 900; //v2.3
        public int sys_idledctrl_reg = 918;
        /// <summary>
        /// The three end-of-line resistance entries sit two apart at 7600, 7602 and 7604, with the
        /// calc entry between series and shunt.
        /// </summary>
        public int eol_res_series_reg = 7600;
        public int eol_res_shunt_reg = 7604;
        public int eol_res_shunt_calc = 7602;
        public int eol_sn_reg = 7620; //v2.3        
        public int eol_offlines_reg = 912;
        public int eol_clashes_reg = 913;
        public int onscanbit_total = 914;
        public int l1clashbit_total = 915;
        public int globalbit_total = 916;
        public int l1ownbit_total = 917;
        public int l2ownbittotal = 920;
        public int sysownbit_total = 921;
        public int l2clashbit_total = 922;
        public int byteownedbit_total = 923;
        public int offlinelbit_total = 924;
        public int clashes_total = 925;
        public int offlines_total = 926;
        public int modules_total = 927;
        public int slp_loop_time = 948;
        public int l1_line_speed = 969;
        public int l1_blocknum = 970;
        public int ar_state = 990;
        public int cr_state = 991;
    }
}
