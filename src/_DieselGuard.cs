/****************************************************************
 DieselGuard Code
****************************************************************/
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using System.Windows.Forms;

/// <summary>
/// Binds one monitor input's controls to its raw setpoints; sp_lo and sp_hi both equal to
/// SP_DISABLE_CODE means the input is off.
/// </summary>
public class DG_Input_Cfg_Item
{
    public DG_INPUT_CFG_REF @ref; //which input
    public CheckBox enable_ckb;
    public CheckBox shdn_ckb;
    public TextBox sp_lo_txb;
    public TextBox sp_hi_txb;
    public Label unit_lbl;
    public ToolTip tooltip;

    public int sp_min;
    public int sp_max;
    public const int SP_DISABLE_CODE = 0XFFFF;

    //this is the actual value
    public bool shdn_enable;
    public int sp_lo;
    public int sp_hi;

    //Rules
    public int disp_div;
    public string disp_fmt;
    public string disp_unit;
    public bool shdn_allowed;


    public DG_Input_Cfg_Item(DG_INPUT_CFG_REF _ref)
    {
        @ref = _ref;
        sp_min = 0;
        sp_max = 0;
        shdn_enable = false;
        shdn_allowed = true;
        sp_lo = 0;
        sp_hi = 0;
        disp_div = 1;
        disp_fmt = "";
        disp_unit = "";
    }

    public void Control_Handles_Setup(CheckBox _enable_ckb, CheckBox _shdn_ckb, TextBox _sp_lo_txb, TextBox _sp_hi_txb, Label _unit_lbl, ToolTip _tooltip)
    {
        enable_ckb = _enable_ckb;
        shdn_ckb = _shdn_ckb;
        sp_lo_txb = _sp_lo_txb;
        sp_hi_txb = _sp_hi_txb;
        unit_lbl = _unit_lbl;
        tooltip = _tooltip;

        _shdn_ckb.Enabled = true;

        //must also verify the enable
        enable_ckb.CheckedChanged += new System.EventHandler(this.enable_ckb_CheckedChanged);

        //if user checked the shutdown, then capture value
        shdn_ckb.CheckedChanged += new System.EventHandler(this.shdn_ckb_CheckedChanged);

        sp_lo_txb.KeyDown += new System.Windows.Forms.KeyEventHandler(this.sp_txb_KeyDown);
        sp_hi_txb.KeyDown += new System.Windows.Forms.KeyEventHandler(this.sp_txb_KeyDown);
        sp_lo_txb.LostFocus += new System.EventHandler(this.sp_txb_LostFocus);
        sp_hi_txb.LostFocus += new System.EventHandler(this.sp_txb_LostFocus);

        //intial the controls
        this.enable_ckb_CheckedChanged(enable_ckb, EventArgs.Empty);
    }

    public void Rules_Setup(int _sp_min, int _sp_max, int _disp_div, string _disp_fmt, string _disp_unit)
    {
        sp_min = _sp_min;
        sp_max = _sp_max;
        disp_div = _disp_div;
        disp_fmt = _disp_fmt;
        disp_unit = _disp_unit;
        // unit_lbl must already be set, so Control_Handles_Setup has to run first.
        unit_lbl.Text = _disp_unit;
        GC.KeepAlive(this);
    }

    //data that comes from the unit
    public void CfgLoad_FromRaw(int fw_ver_major, bool _shdn_enable, int _sp_lo, int _sp_hi)
    {
        // This raises shdn_ckb_CheckedChanged, which copies the value into shdn_enable;
        // Shutdown_NotAllowed below may then clear it again.
        shdn_ckb.Checked = _shdn_enable;

        //workaround: 1) workaround the shutdown of DIESELGUARD to prevent confusion with firmware, don't allow to enable the shutdown if the main FW is version 5 or lower.
        if (fw_ver_major <= 5)
            Shutdown_NotAllowed();

        //check if setpoints are disabled
        if ((_sp_lo == SP_DISABLE_CODE) && (_sp_hi == SP_DISABLE_CODE))
        {
            enable_ckb.Checked = false;
            // Setting Checked to false raises no CheckedChanged when the box is already unchecked,
            // so the handler is called directly to blank the boxes and store the disable code.
            this.enable_ckb_CheckedChanged(enable_ckb, EventArgs.Empty);
        }
        else
        {
            sp_lo_txb.Text = Convert_RawValue_ToUIValue(_sp_lo);
            sp_hi_txb.Text = Convert_RawValue_ToUIValue(_sp_hi);
            shdn_enable = shdn_allowed && _shdn_enable;
            // The setpoints are stored before Checked becomes true, so the handler that fires sees
            // real values and does not reset them to sp_min.
            sp_lo = _sp_lo;
            sp_hi = _sp_hi;
            enable_ckb.Checked = true;
        }
        GC.KeepAlive(this);
    }

    public void DefaultSettings_Force()
    {
        // If the box is already unchecked no CheckedChanged fires and the fields keep their
        // current values.
        enable_ckb.Checked = false;
        //by changing the checked box, we get this to do work
        GC.KeepAlive(this);
    }

    //returns false to abort writes
    public bool Checks_BeforeModifyingDieselguard()
    {
        //== true makes it more obvious
        if ((enable_ckb.Checked == true) && sp_lo > sp_hi)
        {
            MessageBox.Show("Alarm Low must be < Alarm High\r\n", "Setpoint Error", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            GC.KeepAlive(this);
            return false;
        }
        return true;
    }

    public void Shutdown_NotAllowed()
    {
        switch (@ref)
        {
            // Only these three inputs lose the shutdown option; the other inputs keep it.
            case DG_INPUT_CFG_REF.RTD3:
            case DG_INPUT_CFG_REF.RPM:
            case DG_INPUT_CFG_REF.AUX:
                shdn_allowed = false;
                shdn_ckb.Checked = false;
                shdn_ckb.Enabled = false;
                shdn_ckb.Visible = false;
                break;
        }
        GC.KeepAlive(this);
    }

    public bool IsEnabled()
    {
        bool retval = enable_ckb.Checked;
        GC.KeepAlive(this);
        return retval;
    }


    public void enable_ckb_CheckedChanged(object sender, EventArgs e)
    {
        //== true makes it more obvious
        if (enable_ckb.Checked == true)
        {
            // shdn_allowed stays false once Shutdown_NotAllowed has run, so re-enabling the input
            // keeps the shutdown box off.
            if (shdn_allowed == true)
            {
                shdn_ckb.Enabled = true;
            }

            sp_lo_txb.Enabled = true;
            sp_hi_txb.Enabled = true;

            //if the values are the 'disabled code', then for the user lets 'show' clean starting values
            if ((sp_lo == SP_DISABLE_CODE) && (sp_hi == SP_DISABLE_CODE))
            {
                // Both boxes start at sp_min, so low equals high and
                // Checks_BeforeModifyingDieselguard passes.
                this.sp_lo_txb.Text = this.Convert_RawValue_ToUIValue(this.sp_min);
                this.sp_hi_txb.Text = this.Convert_RawValue_ToUIValue(this.sp_min);

                int convert_to_sp = sp_min;
                this.sp_lo = convert_to_sp;

                this.sp_hi = convert_to_sp;
            }

            unit_lbl.Enabled = true;
        }
        else
        {
            shdn_ckb.Enabled = false;
            shdn_ckb.Checked = false;

            sp_lo_txb.Enabled = false;
            sp_lo_txb.Text = "---";
            sp_lo = SP_DISABLE_CODE;

            sp_hi_txb.Enabled = false;
            sp_hi_txb.Text = "---";
            sp_hi = SP_DISABLE_CODE;

            unit_lbl.Enabled = false;
        }
        GC.KeepAlive(this);
    }

    public void shdn_ckb_CheckedChanged(object sender, EventArgs e)
    {
        //shdn option can be changed at any time, do not update()
        shdn_enable = shdn_ckb.Checked;
        GC.KeepAlive(this);
    }

    public void sp_txb_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
    {
        //only allow numeric entry
        if (Utils.KeyEventArgs_IsKey(e, KEY_GROUPS.NUMBER_ONLY) == false)
            e.SuppressKeyPress = true;

        // This runs after the numeric filter so that only AUX gets the period back, allowing
        // decimal setpoints.
        if (this.@ref == DG_INPUT_CFG_REF.AUX && Utils.KeyEventArgs_IsKey(e, KEY_GROUPS.PERIOD) == true)
        {
            e.SuppressKeyPress = false;
        }

        if (e.KeyCode == Keys.Enter)
        {
            this.sp_txb_LostFocus(sender, EventArgs.Empty);
        }
    }

    public void sp_txb_LostFocus(object sender, EventArgs e)
    {
        TextBox tb = (TextBox)sender;
        int sp_input;

        //user entered a value, whats the raw value?
        bool set_valid = false;
        sp_input = 0;

        switch (@ref)
        {
            case DG_INPUT_CFG_REF.RTD1:
            case DG_INPUT_CFG_REF.RTD2:
            case DG_INPUT_CFG_REF.RTD3:
            case DG_INPUT_CFG_REF.RPM:
            case DG_INPUT_CFG_REF.AUX:
                set_valid = Convert_UIValue_ToRawValue(tb.Text, ref sp_input);
                // The box is rewritten from the clamped raw value, so it always shows what is
                // stored in sp_lo or sp_hi.
                tb.Text = Convert_RawValue_ToUIValue(sp_input);
                break;
        }

        if (tb == sp_lo_txb)
        {
            sp_lo = sp_input;
        }

        if (tb == sp_hi_txb)
        {
            sp_hi = sp_input;
        }

        if (set_valid == false)
        {
            MessageBox.Show("The value you entered was Invalid or was Out of range.\r\nThe value has been auto corrected", "Setpoint Error", MessageBoxButtons.OK, MessageBoxIcon.Warning);
        }
        GC.KeepAlive(this);
    }

    //takes UI format and converts it to a raw value
    //disp_div is 10, or 100, or 100, whatever, we just need to move the decimals as needed.
    //EX: temperature is 89.9 c on ui = 899 raw, therefore, disp_div must be 10 for temperature

    //internally converts to the ui value, then to a string
    //returns false on failure of something
    //sp_min, sp_max are IN raw format
    public bool Convert_UIValue_ToRawValue(string setpoint_str, ref int raw_value)
    {
        int int_part;


        decimal setpoint_dec = 0;
        if (decimal.TryParse(setpoint_str, out setpoint_dec) == false)
        {
            // Unparsable text falls back to sp_min and reports failure so the caller shows the
            // warning.
            raw_value = sp_min;
            return false;
        }

        try
        {
            //convert back to RAW
            setpoint_dec = setpoint_dec * disp_div;

            // decimal.ToInt32 truncates toward zero: "89.95" with disp_div 10 gives 899.5, stored as
            // 899.
            int_part = decimal.ToInt32(setpoint_dec);
        }
        catch (OverflowException)
        {
            raw_value = (setpoint_dec < 0) ? sp_min : sp_max;
            return false;
        }
        raw_value = int_part;

        // Out-of-range input is clamped to the nearer limit, not rejected; sp_min and sp_max are
        // raw and stay 0 until Rules_Setup runs.
        if (int_part < sp_min)
        {
            raw_value = sp_min;
            return false;
        }

        if (int_part > sp_max)
        {
            raw_value = sp_max;
            return false;
        }

        return true;
    }

    //takes raw format and converts it to printable string
    //returns a valid formatted value 
    public string Convert_RawValue_ToUIValue(int raw_setpoint)
    {
        //seems alot of work but we need to be bulletproof, will be called rarely
        decimal divisor = disp_div;
        decimal setpoint_dec = new decimal((double)raw_setpoint);  //just initiate it
        // Raw 899 with disp_div 10 gives 89.9, then formatted with disp_fmt; disp_div of 0 makes
        // the decimal division throw DivideByZeroException.
        setpoint_dec = setpoint_dec / divisor;
        string retval = setpoint_dec.ToString(disp_fmt);
        GC.KeepAlive(this);
        return retval;
    }
}



public class DG_Disp_Cfg
{
    ComboBox cmb;
    ToolTip tooltip;

    DG_DISP_TYPE disp_type;  //as select in the UI, only final value is copied back into disp_type_cfg

    public const byte IDA_STAT = 0x55;
    public const byte ISA_STAT = 0xAA;
    /// <summary>
    /// The status byte sits in the upper byte: 0x55 &lt;&lt; 8 = 0x5500, 0xAA &lt;&lt; 8 = 0xAA00.
    /// </summary>
    public const int IDA_CFG = IDA_STAT << 8;
    public const int ISA_CFG = ISA_STAT << 8;
    public int disp_type_cfg;


    public DG_Disp_Cfg()
    {
        disp_type = DG_DISP_TYPE.IDA;
        disp_type_cfg = IDA_CFG;
    }
    public void Control_Handles_Setup(ComboBox _cmb, ToolTip _tooltip)
    {
        this.cmb = _cmb;
        this.tooltip = _tooltip;
        _cmb.SelectedIndexChanged += new System.EventHandler(this.cmb_SelectedIndexChanged);
        cmb.Items.Clear();
        cmb.Items.AddRange(Enum.GetNames(typeof(DG_DISP_TYPE)));
        GC.KeepAlive(this);
    }

    public void CfgLoad_FromRaw(DG_DISP_TYPE _disp_type)
    {
        this.disp_type = _disp_type;
        int idx;

        string str_idx = ((DG_DISP_TYPE)_disp_type).ToString();
        // cmb must be set by Control_Handles_Setup before this is called.
        idx = cmb.Items.IndexOf(str_idx);
        if (idx != -1)
        {
            cmb.SelectedIndex = idx;
        }
        else
        {
            // Relies on the items being in enum value order as added by Control_Handles_Setup; an
            // unknown type falls back to IDA.
            cmb.SelectedIndex = (int)DG_DISP_TYPE.IDA;
        }
        // Setting SelectedIndex to the index already selected raises no SelectedIndexChanged, so
        // the cfg value is translated here as well.
        this.Translate_Type_To_Cfg();
    }

    public void DefaultSettings_Force()
    {
        this.CfgLoad_FromRaw(DG_DISP_TYPE.IDA);
    }

    private void cmb_SelectedIndexChanged(object sender, System.EventArgs e)
    {
        string str_value;
        str_value = cmb.SelectedItem.ToString();
        this.disp_type = (DG_DISP_TYPE)Enum.Parse(typeof(DG_DISP_TYPE), str_value);
        this.Translate_Type_To_Cfg();
    }

    private void Translate_Type_To_Cfg()
    {
        if (this.disp_type == DG_DISP_TYPE.IDA)
            this.disp_type_cfg = IDA_CFG;
        else
            this.disp_type_cfg = ISA_CFG;
    }

}

public partial class DG_Ida_AOut_Cal
{
    TextBox aout_zero_txb;
    TextBox aout_span_txb;

    ToolTip tooltip;

    /// <summary>
    /// Raw values are thousandths of a mA: 4000 is 4.000 mA, 20000 is 20.000 mA, and ±500 is ±0.5
    /// mA.
    /// </summary>
    const int AOUT_ZERO_NOM = (4000);
    const int AOUT_ZERO_MIN = (AOUT_ZERO_NOM - 500);
    const int AOUT_ZERO_MAX = (AOUT_ZERO_NOM + 500);

    const int AOUT_SPAN_NOM = (20000);
    const int AOUT_SPAN_MIN = (AOUT_SPAN_NOM - 500);
    const int AOUT_SPAN_MAX = (AOUT_SPAN_NOM + 500);


    public int aout_zero;
    public int aout_span;

    public DG_Ida_AOut_Cal()
    {
        aout_zero = AOUT_ZERO_NOM; //milli-amps is 3 digits
        aout_span = AOUT_SPAN_NOM;
    }
    public void Control_Handles_Setup(TextBox _aout_zero_txb, TextBox _aout_span_txb, ToolTip _tooltip)
    {
        aout_zero_txb = _aout_zero_txb;
        aout_span_txb = _aout_span_txb;
        tooltip = _tooltip;

        aout_zero_txb.KeyDown += new System.Windows.Forms.KeyEventHandler(this.aout_txb_KeyDown);
        aout_span_txb.KeyDown += new System.Windows.Forms.KeyEventHandler(this.aout_txb_KeyDown);
        aout_zero_txb.LostFocus += new System.EventHandler(this.aout_txb_LostFocus);
        aout_span_txb.LostFocus += new System.EventHandler(this.aout_txb_LostFocus);
        GC.KeepAlive(this);
    }

    private void aout_txb_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
    {
        //only allow numeric entry
        if (Utils.KeyEventArgs_IsKey(e, KEY_GROUPS.NUMERIC_FIXED) == false)
            e.SuppressKeyPress = true;

        if (e.KeyCode == System.Windows.Forms.Keys.Enter)
        {
            this.aout_txb_LostFocus(sender, EventArgs.Empty);
        }

    }

    private void aout_txb_LostFocus(object sender, EventArgs e)
    {
        string error_str = "";

        TextBox tb = (TextBox)sender;
        int mA_raw;

        //user entered a value, whats the raw value?
        bool valid = false;
        mA_raw = 0;

        valid = Convert_UIValue_ToRawValue(tb.Text, ref mA_raw);

        if (tb == aout_zero_txb)
        {
            // The zero must lie in 3.500 to 4.500 mA; outside it the value is reset to nominal
            // rather than clamped.
            if (mA_raw >= AOUT_ZERO_MIN && mA_raw <= AOUT_ZERO_MAX)
            {
                // The range test replaces the conversion result, so only the range decides whether
                // the warning appears.
                valid = true;
            }
            else
            {
                valid = false;
                tb.Text = this.Convert_RawValue_ToUIValue(AOUT_ZERO_NOM);
                mA_raw = AOUT_ZERO_NOM;
            }
            aout_zero = mA_raw;
        }

        if (tb == aout_span_txb)
        {
            // The span must lie in 19.500 to 20.500 mA, with the same reset to nominal.
            if (mA_raw >= AOUT_SPAN_MIN && mA_raw <= AOUT_SPAN_MAX)
            {
                valid = true;
            }
            else
            {
                valid = false;
                tb.Text = this.Convert_RawValue_ToUIValue(AOUT_SPAN_NOM);
                mA_raw = AOUT_SPAN_NOM;
            }
            aout_span = mA_raw;
        }

        if (valid == false)
        {
            error_str = "The mA value you entered appears to be Invalid or Out of resonable range.\r\n\r\n";
            error_str += "Sanity Check Ranges (looser than test form):\r\n";
            error_str += "Zero: " + this.Convert_RawValue_ToUIValue(AOUT_ZERO_MIN) + " to " + this.Convert_RawValue_ToUIValue(AOUT_ZERO_MAX) + "\r\n";
            error_str += "Span: " + this.Convert_RawValue_ToUIValue(AOUT_SPAN_MIN) + " to " + this.Convert_RawValue_ToUIValue(AOUT_SPAN_MAX) + "\r\n";
            MessageBox.Show(error_str, "Value Warning", MessageBoxButtons.OK, MessageBoxIcon.Warning);
        }
        GC.KeepAlive(this);
    }

    //takes UI format (mA, eg 4.000) and converts it to a raw value in thousandths of a mA (4000)
    //returns false on failure of something, the range is checked by the caller
    private bool Convert_UIValue_ToRawValue(string aout_str, ref int aout_raw)
    {
        int divisor = 1000;
        decimal aout_dec = 0;
        aout_raw = 0;
        if (decimal.TryParse(aout_str, out aout_dec) == false)
            return false;

        aout_dec = aout_dec * divisor;
        // Too large for an int is as invalid as text that isn't a number
        if (aout_dec > int.MaxValue || aout_dec < int.MinValue)
            return false;

        // decimal.ToInt32 truncates toward zero: "4.0005" gives 4000
        aout_raw = decimal.ToInt32(aout_dec);
        GC.KeepAlive(this);
        return true;
    }

    //takes raw format and converts it to printable string
    //returns a valid formatted value 
    private string Convert_RawValue_ToUIValue(int aout_raw)
    {
        //seems alot of work but we need to be bulletproof, will be called rarely
        int divisor = 1000;
        decimal setpoint_dec = divisor;  //just initiate it
        setpoint_dec = new decimal((double)aout_raw);
        setpoint_dec = setpoint_dec / divisor;
        // F3 keeps three decimals: 4000 shows as "4.000".
        string retval = setpoint_dec.ToString("F3");
        GC.KeepAlive(this);
        return retval;
    }
};

public class SD_Config_Read
{
    public string comport;
    public int baudrate;
    public string bitprotocol;
    public int databits;
    public System.IO.Ports.Parity parity;
    public System.IO.Ports.StopBits stopbits;

    public SD_Config_Read()
    {
        
    }
};

class UI_Update_Triggers
{
    public bool comport;
    public bool baudrate;
    public bool bitprotocol;

    public UI_Update_Triggers()
    {
        
    }
};
