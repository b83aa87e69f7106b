using System;
using System.Collections.Generic;

// The GM4 Manager's rules: packing a parameter into its block words and back, the text each number
// type of the GM4 rules is shown and typed as, and the refusal of a typed value outside its limits.
public class Gm4Tests
{
    static readonly ImacUtils imac_utils = new ImacUtils();
    static readonly Dictionary<GM4_PARM_REF, GM4_Parm_Rules> rules = imac_utils.GM4_Parms_Rules_Create();

    static int[] Pack(int value, int[] block, GM4_PARM_REF parm_ref)
    {
        GM4_Parm_Rules r = rules[parm_ref];
        return ImacUtils.Parm_Pack(value, block, r.parm_idx, r.msb_idx, r.lsb_idx);
    }

    static int Unpack(int[] block, GM4_PARM_REF parm_ref)
    {
        GM4_Parm_Rules r = rules[parm_ref];
        return ImacUtils.Parm_Unpack(block, r.parm_idx, r.msb_idx, r.lsb_idx, r.is_signed);
    }

    static unsafe bool Parse(string str, GM4_PARM_REF parm_ref, out int value)
    {
        GM4_Parm_Rules r = rules[parm_ref];
        int result;
        bool ok = imac_utils.Int32_FromString(str, r.imacdata_type, 1.0f, null, &result, r.minmax.min, r.minmax.max);
        value = result;
        return ok;
    }

    [Fact]
    public void ParmPack_8_16_32BitFields_UnpackToTheSameValues()
    {
        // 8 bits: temperature (signed, 15..8) and line volts (7..0) share block 31 word 3
        int[] blk31 = Pack(-5, new[] { 0x1111, 0x2222, 0x3333, 0x4444 }, GM4_PARM_REF.MSP430_TEMPERATURE);
        blk31 = Pack(230, blk31, GM4_PARM_REF.LINE_VOLTAGE);
        Assert.Equal(new[] { 0x1111, 0x2222, 0x3333, 0xFBE6 }, blk31);
        Assert.Equal(-5, Unpack(blk31, GM4_PARM_REF.MSP430_TEMPERATURE));
        Assert.Equal(230, Unpack(blk31, GM4_PARM_REF.LINE_VOLTAGE));

        // 16 bits, signed, beside the other words of block 0
        int[] blk0 = Pack(-1, new[] { 7, 100, 200, 300 }, GM4_PARM_REF.PIM_SP_WARN_SETPT);
        Assert.Equal(new[] { 7, 0xFFFF, 200, 300 }, blk0);
        Assert.Equal(-1, Unpack(blk0, GM4_PARM_REF.PIM_SP_WARN_SETPT));

        // 32 bits: low half in the first word, high half in the next
        int[] blk10 = Pack(-123456, new int[4], GM4_PARM_REF.S1_ZERO_OFFSET);
        blk10 = Pack(0x00734CCC, blk10, GM4_PARM_REF.S1_GRADIENT);
        Assert.Equal(new[] { 0x1DC0, 0xFFFE, 0x4CCC, 0x0073 }, blk10);
        Assert.Equal(-123456, Unpack(blk10, GM4_PARM_REF.S1_ZERO_OFFSET));
        Assert.Equal(0x00734CCC, Unpack(blk10, GM4_PARM_REF.S1_GRADIENT));
    }

    [Fact]
    public void NumberTypes_OfTheGm4Rules_ShowAsTheTextTheyAreTypedAs()
    {
        var cases = new (GM4_PARM_REF parm_ref, int value, string text)[]
        {
            (GM4_PARM_REF.MOD_SUB_TYPE,      7,          "7"),                      // uInt_3
            (GM4_PARM_REF.RG_SETPOINT,       2100,       "2100"),                   // uInt_5
            (GM4_PARM_REF.S1_ZERO_OFFSET,    -2000000,   "-2000000"),               // sInt
            (GM4_PARM_REF.FAC_PASSWORD,      51966,      "CAFE"),                   // W, hex
            (GM4_PARM_REF.FT_COMMAND,        0x38,       "38"),                     // ui_1, hex
            (GM4_PARM_REF.HARD_FAULT_FLAGS,  0x8005,     "1000 0000 0000 0101"),    // Bin_b04by4
        };
        foreach (var c in cases)
        {
            string text = imac_utils.String_FromInt(c.value, rules[c.parm_ref].imacdata_type);
            Assert.Equal(c.text, text);
            // The grid drops the spaces between binary groups before parsing
            Assert.True(Parse(text.Replace(" ", ""), c.parm_ref, out int back), c.parm_ref.ToString());
            Assert.Equal(c.value, back);
        }
        // LINE_VOLTAGE (L1_Volts) is shown as plain volts
        Assert.Equal("230", imac_utils.String_FromInt(230, rules[GM4_PARM_REF.LINE_VOLTAGE].imacdata_type));
        // Gradients are x 0x800000, as in the tooltip and the encoded box
        Assert.Equal((0.5).ToString("F7"), imac_utils.String_FromInt(0x400000, ImacData_Type.CalFactor_x800000));
    }

    [Fact]
    public void TypedValue_OutsideTheParmLimits_IsRefused()
    {
        // RG set point only takes 1898 to 2198
        Assert.True(Parse("2198", GM4_PARM_REF.RG_SETPOINT, out int v));
        Assert.Equal(2198, v);
        Assert.False(Parse("2199", GM4_PARM_REF.RG_SETPOINT, out v));
        Assert.Equal(0, v);
        Assert.False(Parse("1897", GM4_PARM_REF.RG_SETPOINT, out v));
        // Not a number of the type: a hex password typed with a non-hex letter
        Assert.False(Parse("CAFG", GM4_PARM_REF.FAC_PASSWORD, out v));
    }
}
