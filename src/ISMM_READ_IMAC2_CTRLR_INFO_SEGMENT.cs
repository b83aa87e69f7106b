/*
 * Turns a block of holding registers from a controller, starting at register 1536, into typed
 * fields: one flag word, a temperature and twelve text fields. The constructor builds a fixed
 * table of rules, each giving a register address, a register count and a target field.
 * Unpack_Raw_Registers walks that table in order, converts each slice into an int, a scaled float
 * or a string, and collects the results in a list. It then assigns the list to the fields by
 * position, so the rule order and the final assignments must stay in step.
 */
using System;
using System.Collections;

public class ISMM_READ_IMAC2_CTRLR_INFO_SEGMENT
{
    /// <summary>
    /// Built once by Unpack_Rules_Create; its order decides which list position each field is
    /// assigned from after unpacking.
    /// </summary>
    public ISMM_READ_IMAC2_CTRLR_INFO_SEGMENT.Unpack_Rule_Item[] upri_array;
    public int[] raw_registers;

    public int ctrlr_flags;
    public float ctrlr_temperature;
    public string ctrlr_tag;

    public string legacy_hw_ver;
    public string legacy_fw_ver;
    public string legacy_sw_ver;

    public string slp_sw_ver;

    public string log_bootl_name;
    public string log_bootl_ver;
    public string log_hw_name;
    public string log_hw_ver;
    public string log_hw_sn;
    public string log_app_name;
    public string log_app_ver;


    public ISMM_READ_IMAC2_CTRLR_INFO_SEGMENT()
    {
        // 162 registers span the whole rule table: the last rule starts at 1690 and covers 8
        // registers, ending before 1698, and 1698 - 1536 = 162.
        raw_registers = new int[162];

        Unpack_Rules_Create();
    }




    /// <summary>
    /// One entry per unpacked field; the unpack switch special-cases the first two and treats every
    /// other value as packed text.
    /// </summary>
    public enum Name
    {
        ctrlr_flags,
        ctrlr_temperature,
        ctrlr_tag,

        legacy_hw_ver,
        legacy_fw_ver,
        legacy_sw_ver,

        slp_sw_ver,

        log_bootl_name,
        log_bootl_ver,
        log_hw_name,
        log_hw_ver,
        log_hw_sn,
        log_app_name,
        log_app_ver,
    }


    // Unpack Array Item/Rule
    public class Unpack_Rule_Item
    {
        /// <summary>
        /// Absolute register address; the unpack step subtracts 1536 from it to index the register
        /// array.
        /// </summary>
        public int reg_addr;
        /// <summary>
        /// Only the packed-text fields use this count; the flag and temperature rules always take
        /// one register.
        /// </summary>
        public int reg_qty;
        public ISMM_READ_IMAC2_CTRLR_INFO_SEGMENT.Name dest_name;


        public Unpack_Rule_Item(int _reg_addr, int _reg_qty, ISMM_READ_IMAC2_CTRLR_INFO_SEGMENT.Name _dest_name)
        {
            this.reg_addr = _reg_addr;
            this.reg_qty = _reg_qty;
            this.dest_name = _dest_name;
        }


    }


    /// <summary>
    /// Rules are in ascending address order, in the same order as the assignments at the end of
    /// Unpack_Raw_Registers; registers between rules, such as 1538 to 1591, are never read.
    /// </summary>
    public void Unpack_Rules_Create()
    {
        ISMM_READ_IMAC2_CTRLR_INFO_SEGMENT.Unpack_Rule_Item[] array = new ISMM_READ_IMAC2_CTRLR_INFO_SEGMENT.Unpack_Rule_Item[14];
        array[0] = new ISMM_READ_IMAC2_CTRLR_INFO_SEGMENT.Unpack_Rule_Item(1536, 1, ISMM_READ_IMAC2_CTRLR_INFO_SEGMENT.Name.ctrlr_flags);
        array[1] = new ISMM_READ_IMAC2_CTRLR_INFO_SEGMENT.Unpack_Rule_Item(1537, 1, ISMM_READ_IMAC2_CTRLR_INFO_SEGMENT.Name.ctrlr_temperature);
        array[2] = new ISMM_READ_IMAC2_CTRLR_INFO_SEGMENT.Unpack_Rule_Item(1592, 10, ISMM_READ_IMAC2_CTRLR_INFO_SEGMENT.Name.ctrlr_tag);
        array[3] = new ISMM_READ_IMAC2_CTRLR_INFO_SEGMENT.Unpack_Rule_Item(1612, 10, ISMM_READ_IMAC2_CTRLR_INFO_SEGMENT.Name.legacy_hw_ver);
        array[4] = new ISMM_READ_IMAC2_CTRLR_INFO_SEGMENT.Unpack_Rule_Item(1622, 10, ISMM_READ_IMAC2_CTRLR_INFO_SEGMENT.Name.legacy_fw_ver);
        array[5] = new ISMM_READ_IMAC2_CTRLR_INFO_SEGMENT.Unpack_Rule_Item(1632, 10, ISMM_READ_IMAC2_CTRLR_INFO_SEGMENT.Name.legacy_sw_ver);
        array[6] = new ISMM_READ_IMAC2_CTRLR_INFO_SEGMENT.Unpack_Rule_Item(1642, 10, ISMM_READ_IMAC2_CTRLR_INFO_SEGMENT.Name.slp_sw_ver);
        array[7] = new ISMM_READ_IMAC2_CTRLR_INFO_SEGMENT.Unpack_Rule_Item(1652, 8, ISMM_READ_IMAC2_CTRLR_INFO_SEGMENT.Name.log_bootl_name);
        array[8] = new ISMM_READ_IMAC2_CTRLR_INFO_SEGMENT.Unpack_Rule_Item(1660, 3, ISMM_READ_IMAC2_CTRLR_INFO_SEGMENT.Name.log_bootl_ver);
        array[9] = new ISMM_READ_IMAC2_CTRLR_INFO_SEGMENT.Unpack_Rule_Item(1663, 8, ISMM_READ_IMAC2_CTRLR_INFO_SEGMENT.Name.log_hw_name);
        array[10] = new ISMM_READ_IMAC2_CTRLR_INFO_SEGMENT.Unpack_Rule_Item(1671, 3, ISMM_READ_IMAC2_CTRLR_INFO_SEGMENT.Name.log_hw_ver);
        array[11] = new ISMM_READ_IMAC2_CTRLR_INFO_SEGMENT.Unpack_Rule_Item(1674, 8, ISMM_READ_IMAC2_CTRLR_INFO_SEGMENT.Name.log_hw_sn);
        array[12] = new ISMM_READ_IMAC2_CTRLR_INFO_SEGMENT.Unpack_Rule_Item(1682, 8, ISMM_READ_IMAC2_CTRLR_INFO_SEGMENT.Name.log_app_name);
        array[13] = new ISMM_READ_IMAC2_CTRLR_INFO_SEGMENT.Unpack_Rule_Item(1690, 8, ISMM_READ_IMAC2_CTRLR_INFO_SEGMENT.Name.log_app_ver);
        this.upri_array = array;
    }




    public delegate void Unpack_Delegate(ISMM_READ_IMAC2_CTRLR_INFO_SEGMENT.Unpack_Rule_Item item);



    /// <summary>
    /// Expects the register block starting at address 1536 with at least 162 entries; a shorter
    /// array throws IndexOutOfRangeException inside the loop, before any field is assigned.
    /// </summary>
    public void Unpack_Raw_Registers(int[] _raw_registers)
    {
        ArrayList arrayList = new ArrayList();
        int num;

        // go through each rule and work out what type of data each segment is, unpack into the list
        // integers, scaled values and packed strings are handled separately (e.g need to know what it is for each grouped set of registers)
        Utils t = null;
        foreach (ISMM_READ_IMAC2_CTRLR_INFO_SEGMENT.Unpack_Rule_Item item in upri_array)
        {

            // e.g. ctrlr_tag at 1592 gives index 56, so its text comes from entries 56 to 65.
            num = item.reg_addr - 1536;
            switch (item.dest_name)
            {
                case Name.ctrlr_flags:
                    arrayList.Add(_raw_registers[num]);
                    break;

                case Name.ctrlr_temperature:
                    // The raw value is in hundredths: 2345 becomes 23.45f.
                    arrayList.Add(_raw_registers[num] / 100.0f);
                    break;

                default:
                    int reg_qty = item.reg_qty;
                    short[] array = new short[reg_qty];
                    int k;
                    for (k = 0; k < reg_qty; k++)
                    {
                        // Narrowing to short keeps the low 16 bits of each register, the form the
                        // packed-char converter takes.
                        array[k] = (short)_raw_registers[k + num];
                    }

                    // do the conversion on packed chars
                    using(t = new Utils())
                    arrayList.Add(t.Convert_Int16ArrayPackedChars_To_SysStr(array));
                    break;
            }
        }


        // assignment
        this.ctrlr_flags = (int)arrayList[0];
        // These casts depend on list position matching rule order; reordering the rules without
        // these lines makes a cast throw InvalidCastException or puts text into the wrong field.
        this.ctrlr_temperature = (float)arrayList[1];
        this.ctrlr_tag = (string)arrayList[2];

        this.legacy_hw_ver = (string)arrayList[3];
        this.legacy_fw_ver = (string)arrayList[4];
        this.legacy_sw_ver = (string)arrayList[5];

        this.slp_sw_ver = (string)arrayList[6];

        this.log_bootl_name = (string)arrayList[7];
        this.log_bootl_ver = (string)arrayList[8];
        this.log_hw_name = (string)arrayList[9];
        this.log_hw_ver = (string)arrayList[10];
        this.log_hw_sn = (string)arrayList[11];
        this.log_app_name = (string)arrayList[12];
        this.log_app_ver = (string)arrayList[13];

    } // end of unpack a single register summary file
}
