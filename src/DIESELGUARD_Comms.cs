using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.Net.Sockets;
using System.Drawing;
using Ionic.Zip;
using System.IO.Ports;
using System.Reflection;
using System.Management;
using static System.Net.Mime.MediaTypeNames;
using System.DirectoryServices;
using System.Data;
using EasyModbus;
using System.Net.NetworkInformation;

/// <summary>
/// Converts between raw register counts and display units. Raw values are not range-checked except
/// in Shdn_Raw_to_Min.
/// </summary>
public class DG_Convert
{
    //-----------------------------------------------  Gas Sensor
    public static float Gas_Raw_to_VV(int raw)
    {
        // Example: 12000 counts gives (8000/16000)*5 = 2.5 V. 4000 gives 0 V and 20000 gives 5 V.
        // Counts below 4000 give negative volts.
        return (float)System.Math.Round((raw - 4000.0) / 16000 * 5, 2); // linear: raw = range 4000-20000 counts (4 to 20mA), return Volts 0 to 5v
    }
    public static int Gas_VV_to_Raw(float real)
    {
        // Inverse of Gas_Raw_to_VV. Example: 0.75 V gives 0.75/5*16000 + 4000 = 6400, and 1.0 V
        // gives 7200.
        return (int)System.Math.Round(real / 5.0 * 16000 + 4000);
    }
    public static int Gas_Raw_to_Lel(int raw)
    {
        // Example: 12000 counts gives 50 %Lel.
        return (int)System.Math.Round((raw - 4000.0) / 16000 * 100); // linear: raw = range 4000-20000 counts (4 to 20mA), return units 0 to 100%Lel
    }
    //-----------------------------------------------  Battery Current
    public static int Bat_Raw_to_mA(int raw)
    {
        // Full scale 65535 gives 5000*0.65*2 = 6500 mA. Example: 32768 gives about 3250 mA.
        return (int)System.Math.Round((float)raw / 65535.0 * 5000 * 0.65f * 2);  // counts * full ADC 5V, 65% scalar, 2 for 1ohm
    }
    public static int Bat_mA_to_Raw(float real)
    {
        // Inverse using the same 6500 mA full scale. Example: 3250 mA gives 32767.5, which
        // Math.Round rounds to even, 32768.
        return (int)System.Math.Round(real / 6500.0 * 0xffff);
    }
    public static float Bat_Raw_to_V(int raw)
    {
        // Example: 141 gives 14.1 V.
        return (float)System.Math.Round((float)raw / 10.0, 2);  // raw/10
    }
    public static int Bat_V_to_Raw(float real)
    {
        return (int)System.Math.Round(real * 10.0);
    }
    //-----------------------------------------------  EngHours
    public static float EngHrs_Raw_to_Hours(int raw)
    {
        // Each count is 15 minutes. Example: 10 counts gives 150/60 = 2.5 hours.
        return (float)System.Math.Round(((float)raw * 15.0) / 60, 1);
    }
    public static int EngHrs_Hours_to_Raw(float real)
    {
        // Resolution is 0.25 h. Example: 2.6 h gives 10.4, which rounds to 10, and 10 reads back
        // as 2.5 h.
        return (int)System.Math.Round((real * 60.0) / 15);
    }
    //-----------------------------------------------  Aux, RTD and Speed
    public static float Aux_Raw_to_V(int raw)
    {
        // Example: 123456 gives 12.3456, shown as 12.346 V.
        return (float)System.Math.Round((float)raw / 10000.0, 3);
    }
    public static int Aux_V_to_Raw(float real)
    {
        return (int)System.Math.Round(real * 10000.0);
    }
    public static int Shdn_Raw_to_Min(int raw_sec)
    {
        // Clamps to 60..600 seconds, so the result is always 1..10 minutes.
        if (raw_sec < 60)
            raw_sec = 60;
        else if (raw_sec > 600)
            raw_sec = 600;
        // convert back to min for display
        return (int)System.Math.Round((double)(raw_sec / 60));  // raw/60
    }
    public static int Shdn_Min_to_Raw(int real_min)
    {
        // Not clamped. 11 min stores 660, which Shdn_Raw_to_Min reads back as 10.
        return real_min * 60; // convert min to sec to store in raw regs
    }
} // class

/// <summary>
/// One snapshot of controller readings, setpoints and link state. Field names are looked up by
/// string in DG_Status_Manager.GetField, so renaming a field breaks its rule.
/// </summary>
public class DG_Status_Registers
// For more detail see DRS-TIHA22.3, SRS-Table "6_Registers", SRS-Software section "9_Software".
{
    public DateTime last_read; // last time UI status_dgv regs were updated from diesleguard
    public bool is_dg_found = false; // Diesel Guard has been found on a com port
    public bool is_dg_unlocked = false; // 'state' for one time calibrating the gas sensor after powerup in Home_Updates()

    public bool data_ok = false;

    public int unlock_consecutive_fails = 0; // cnt the fails to unlock dg should the update loop skip, as the bkgnd 
    public bool unlock_fails_flagged = false;          // ready for gui action in Home_Udpates

    public string wireless_fwver_str;

    public bool main_fw_ver_need;      // Get it from diff reg for WL v. Main fw.
    public string main_fwver_str;     // i.e. 23.4.1.916 
    public int main_fwver_major;

    public bool regs_read_atleast_once = false;
    public bool regs_stale;              // data not up to date

    public int bat_i;                // 0-0xffff ADC to mA 
    public float bat_v;             // sc converted to volts ie 14v
    public int bat_level = 0;            // 0-5 calculated in Home_Updates from the above mA
    public DG_STATUS_FLAG bat_charging;   // if above 0.5A from above
    public DG_STATUS_FLAG bat_in_status;  // _on means use battery i when calculating

    public int gas_value_cnt;              // 4000 - 20000 4 to 20mA from db
    public float gas_value_vv = 0;               // 0 to 5 0r 0 to 100%Lel depending on a global setting flag
    public int gas_value_lel = 0;                // 0-100% as above
    public float gas_sp_lo_vv;              // decoded from below if required
    public float gas_sp_hi_vv;              // decoded from below if required
    public int gas_sp_lo;          // 0-5v
    public int gas_sp_hi;          // 0-5v 
    public DG_STATUS_FLAG gas_status;
    public bool gas_zero_cal_stored = false;
    public bool gas_span_cal_stored = false;

    public int rtd1_degc;            // raw adc counts, seems to give about 0.5 res to counts so: 5635 + (c * 2)  approx;
    public int rtd2_degc;
    public int rtd3_degc;
    public DG_STATUS_FLAG rtd1_status;
    public DG_STATUS_FLAG rtd2_status;
    public DG_STATUS_FLAG rtd3_status;
    public bool rtd1_shdn_enable = false; // off as default, user sets
    public int rtd1_sp_lo;
    public int rtd1_sp_hi;
    public bool rtd2_shdn_enable = false;
    public int rtd2_sp_lo;
    public int rtd2_sp_hi;
    public bool rtd3_shdn_enable = false;
    public int rtd3_sp_lo;
    public int rtd3_sp_hi;

    public int rpm_hz;              // tachometer measured freq
    public DG_STATUS_FLAG rpm_status;
    public bool rpm_shdn_enable = false;
    public int rpm_sp_lo;
    public int rpm_sp_hi;

    public float aux_v = 0;               // over/under voltage 0-20v 
    public DG_STATUS_FLAG aux_status;
    public bool aux_shdn_enable = false;
    public int aux_sp_lo;
    public int aux_sp_hi;

    public DG_DISP_TYPE disp_type;  // display gas in %Lel, or volts? display the rtd's in f or c?

    public int id;                   // customer setable ID 
    public DateTime rtc_date_time;
    public DG_STATUS_FLAG rtc_status;
    public int shdn_alt_lost_time;   // customer global setable alarm lost timer
    public float engine_hours = 0;
    public DG_Status_Registers()
    {
       // Init resets only the link and state flags. Readings and setpoints keep their values.
       Init();
    } // DG_Status_Registers - constructor
    public void Init()
    {
        is_dg_found = false;
        is_dg_unlocked = false;   // after successful sign in 
        unlock_consecutive_fails = 0; // cnt the fails to unlock dg should the main loop be busy with read reg requests that the background comm loops wont be able to do
        unlock_fails_flagged = false;          // ready for gui action in Home_Udpates
        data_ok = false;          // state in main loop, must be continuously goood else read fails else shutdonw due to stale data
        main_fw_ver_need = true;  // Get _it_ _flag_  from diff reg for WL v. Main fw.
        regs_read_atleast_once = false;
        regs_stale = true;                 // state in main loop, must be continuously updated else read fails else shutdonw due to stale data
        wireless_fwver_str = "???"; // get as str for now, updated by the bkgnd loop
    }
} // DG_Status_Registers

public partial class DG_Status_Registers_Rule
{
    // ----- eol   ui
    static int LABEL_COL = 0;
    static int VALUE_COL = 1;
    static readonly Color HEADING_BACKCOLOUR     = SystemColors.Control;
    static readonly DataGridViewContentAlignment LABEL_ALIGN = DataGridViewContentAlignment.MiddleRight;

    public DG_REF @ref = 0;
    public string label = "NO_INIT";
    public int row = 0;               // row on the panel where data is displayed
    public string value_fmt = null;      // _0 prefixed, format string when displaying numbers
    public string value_name = null;     // name to do a reverse reflect lookup when displaying values in the dgv
    public Color value_colour = Color.Empty; // colour of the text depending on the flag, which is in the regs

    public Func<DG_Status_Registers, string, object> value_getter = null;
    public bool is_heading = false;
    public bool is_value_appended = false;

    // private
    private DG_Status_Registers parent_regs = null;
    private DataGridView parent_dgv = null;

    public DG_Status_Registers_Rule(DataGridView _parent_dgv, DG_Status_Registers _parent_regs, DG_REF _ref, int _row, string _label, string _value_fmt, string _value_name, Func<DG_Status_Registers, string, object> _value_getter)
    { // constructor for a read value
        parent_dgv = _parent_dgv;
        parent_regs = _parent_regs;
        this.@ref = _ref;
        this.row = _row;
        this.label = _label;
        // With no "{" in _value_fmt, the given text is dropped and "{0}" is used.
        this.value_fmt = "{0}"; // no format by default
        // IndexOf throws on null, so value rules need a non-null format.
        int idx = _value_fmt.IndexOf("{");
        if (idx!=-1)
        {
            // Only the first "{" is rewritten. "{} V" becomes "{0} V", and "{8}" becomes "{0,8}",
            // an 8-character right-aligned field.
            if (_value_fmt.Contains("{}")==true)
                this.value_fmt = _value_fmt.Insert(idx+1,"0");      // always 0 for now
            else this.value_fmt = _value_fmt.Insert(idx + 1, "0,");      // always 0, and no decimal _currently_
        }
        this.value_name = _value_name;   // for use by get_value delegate and by colours mgr code
        this.value_getter = _value_getter;                   // to build datagridview in rule manager ctr we need a ref for get_value_delegate
        this.value_colour = DG_CONST.DEFAULT_TXT_COLOUR;                    // to init the colours 
        // This sentinel label marks a value that shares the previous rule's row instead of taking
        // its own.
        if (label == "APPEND_TO_PREVIOUS_ROW")
            is_value_appended = true;                // appended to cell to the left
    } // constructor for a read value
    public DG_Status_Registers_Rule(DataGridView _parent_dgv, DG_REF _ref, int _row, string _heading)
    {  // _heading only
        is_heading = true;
        parent_dgv = _parent_dgv;
        this.@ref = _ref;
        this.row = _row;
        this.label = _heading;
    } // constructor for heading
    public void UI_HeadingLabel_Update()
    {
        if (is_value_appended == false) // cell not appended by a parent rule
        {
            // Appended rules skip this block so they never resize the grid. Non-appended rules
            // must be updated in ascending row order.
            parent_dgv.RowCount = row + 1;
            parent_dgv.Rows[row].Cells[LABEL_COL].Value = this.label;
            if (is_heading == true)
                parent_dgv.Rows[row].DefaultCellStyle.BackColor = HEADING_BACKCOLOUR;
            else parent_dgv.Rows[row].Cells[LABEL_COL].Style.Alignment = LABEL_ALIGN;
        }
    } // UI_HeadingLabel_Update
    public void UI_Value_Update()
    {
        if (is_heading == true)
            return;                                  // headings have no value
        object value = value_getter(parent_regs, value_name);
        string value_str = (value == null) ? "" : string.Format(value_fmt, value);
        // A flag sets the colour of its row's value cell; OK_INVIS shows nothing at all
        if (value is DG_STATUS_FLAG)
        {
            switch ((DG_STATUS_FLAG)value)
            {
                case DG_STATUS_FLAG.ALARM_HI:
                case DG_STATUS_FLAG.UNDER_RANGE:
                case DG_STATUS_FLAG.RTC_ERROR_GR_60S:
                    value_colour = DG_CONST.ALERT_MAJOR_TXT_COLOUR; break;
                case DG_STATUS_FLAG.ALARM_LO:
                    value_colour = DG_CONST.ALERT_MINOR_TXT_COLOUR; break;
                case DG_STATUS_FLAG.DISABLED:
                    value_colour = DG_CONST.DISABLED_TXT_COLOUR; break;
                case DG_STATUS_FLAG.OK_INVIS:
                    value_str = "";
                    value_colour = DG_CONST.DEFAULT_TXT_COLOUR; break;
                default:
                    value_colour = DG_CONST.DEFAULT_TXT_COLOUR; break;
            }
        }
        DataGridViewCell cell = parent_dgv.Rows[row].Cells[VALUE_COL];
        if (is_value_appended == true)
            cell.Value = Convert.ToString(cell.Value) + value_str;   // the previous rule has just written this row
        else cell.Value = value_str;
        if ((is_value_appended == false) || (value is DG_STATUS_FLAG))
            cell.Style.ForeColor = value_colour;
    } // UI_Value_Update
} // class

public class DG_Status_Manager
{
    public DG_Status_Registers regs = null; // to be set below to fields of a complete regs
    public Dictionary<DG_REF, DG_Status_Registers_Rule> rules = null;

    // private

    private DataGridView dgv = null;              // data grid view in which the events are displayed
    private int row = 0;
    private DG_REF heading_ref = DG_REF.HEADINGS;

    public DG_Status_Manager(DataGridView _dgv, DG_Status_Registers _regs)
    {
        regs = _regs;
        dgv = _dgv;
        _dgv.SelectionChanged += dgv_SelectionChanged;
        dgv.ColumnCount = 2;
        row = 0;
        rules = new Dictionary<DG_REF, DG_Status_Registers_Rule>();
        heading_ref = DG_REF.HEADINGS;
    } // DG_Status_Manager

    public void Rule_Add_Heading(string heading)
    { // 1st arg is the do/mmap event being set 
        DG_Status_Registers_Rule calc = new DG_Status_Registers_Rule(dgv, heading_ref, row++, heading);
        // The post-increment gives each heading a distinct key, so value refs must not reuse them.
        rules.Add(heading_ref++, calc); // this imp: ensure cells writes must be downwards only
    } // Add_Heading

    public void Rule_Add_Value(DG_REF @ref, string label, string value_fmt, string value_name, Func<DG_Status_Registers, string, object> value_getter)
    { // 1st arg is the do/mmap event being set 
        DG_Status_Registers_Rule calc = new DG_Status_Registers_Rule(dgv, regs, @ref, row++, label, value_fmt, value_name, value_getter);
        // An appended rule reuses the previous row. The counter is stepped back so the next rule
        // takes the row right after it. Its @ref must still be a unique key.
        if (label == "APPEND_TO_PREVIOUS_ROW") // previous led to ref name collision with the prev rule being made
        {
            calc.row--;
            row--;
        }
        rules.Add(@ref, calc); // this imp: ensure cells writes must be downwards only
   } // Rule_Add_Value

    public void UI_HeadingsLabels_Update()
    {
        foreach (var rule in rules.Values)
            rule.UI_HeadingLabel_Update();
    } // UI_HeadingsLabels_Update
    public void UI_Values_Update()
    {
        foreach (var rule in rules.Values)
            rule.UI_Value_Update();
    } // UI_Values_Update

    //-----------------------------------------------------------------------------------
    // converts a given dialguard register NAME to it's corresponding value in the struct. Good.
    public static object GetField(DG_Status_Registers regs, string field_name)
    { // connects with the string values built in the rule ctor, which should always match the spi listing.
        // Fields are searched first, then properties. The name match is case-sensitive. Returns
        // null when neither exists.
        Type t = typeof(DG_Status_Registers);
        FieldInfo fi = t.GetField(field_name, BindingFlags.Public | BindingFlags.Instance);
        if (fi != null)
            return fi.GetValue(regs);
        PropertyInfo pi = t.GetProperty(field_name, BindingFlags.Public | BindingFlags.Instance);
        if (pi != null)
            return pi.GetValue(regs);
        return null;
    } // GetField

    // Disable row selection
    public void dgv_SelectionChanged(object sender, EventArgs e)
    {
        // Clearing raises SelectionChanged once more with an empty selection, so this does not
        // loop.
        dgv.ClearSelection();
    } // dgv_SelectionChanged
} // class

//----------------------------------- Form Handlers -------------------------------

public class DG_Gas_Cfg
{
    // objects
    TextBox sp_lo_txb;
    TextBox sp_hi_txb;
    ToolTip tooltip;

    /// <summary>
    /// Allowed setpoint range in raw counts, 4000..20000 for 0..5 V.
    /// </summary>
    int sp_min;
    int sp_max;

    // initialised by unit types, required rather than constants for future use (changing the gas lel sensor)
    private const float MIN_VV = 0;            // 0 Volts lowest for the sensor type
    private const float MAX_VV = 5;            // 5 Volts highest for the sensor type
    private const float AL_LO_DEFAULT = 0.75f;   // defaults
    private const float AL_HI_DEFAULT = 1.0f;    // defaults

    public int sp_lo;
    public int sp_hi;

    // private

    public DG_Gas_Cfg()
    {
        sp_min = DG_Convert.Gas_VV_to_Raw(MIN_VV);
        sp_max = DG_Convert.Gas_VV_to_Raw(MAX_VV);
        // Zero is below sp_min, so these hold no valid setpoint until CfgLoad_FromRaw runs.
        sp_lo = 0;                             // defaults on here for now
        sp_hi = 0;
    } // constructor

    /// <summary>
    /// Must run before CfgLoad_FromRaw or DefaultSettings_Force, which write to these text boxes.
    /// Both boxes share one set of handlers, and the sender tells them apart.
    /// </summary>
    public void Control_Handles_Setup(TextBox _sp_lo_txb, TextBox _sp_hi_txb, ToolTip _tooltip)
    {
        sp_lo_txb = _sp_lo_txb;
        sp_hi_txb = _sp_hi_txb;
        tooltip = _tooltip;
        _sp_lo_txb.KeyDown += new KeyEventHandler(sp_txb_KeyDown);
        sp_hi_txb.KeyDown += new KeyEventHandler(sp_txb_KeyDown);
        sp_lo_txb.LostFocus += new EventHandler(sp_txb_LostFocus);
        sp_hi_txb.LostFocus += new EventHandler(sp_txb_LostFocus);
    } // Control_Handles_Setup

    public void CfgLoad_FromRaw(int _sp_lo, int _sp_hi)
    {
        float lo = DG_Convert.Gas_Raw_to_VV(_sp_lo);
        sp_lo_txb.Text = string.Format("{0,0:F2}", lo);
        float hi = DG_Convert.Gas_Raw_to_VV(_sp_hi);
        sp_hi_txb.Text = string.Format("{0,0:F2}", hi);
        sp_lo = _sp_lo;
        sp_hi = _sp_hi;
    } // CfgLoad_FromRaw

    public void DefaultSettings_Force()
    {
        int hi = DG_Convert.Gas_VV_to_Raw(AL_HI_DEFAULT);
        int lo = DG_Convert.Gas_VV_to_Raw(AL_LO_DEFAULT);
        // Defaults are 0.75 V (6400 counts) low and 1.0 V (7200 counts) high.
        CfgLoad_FromRaw(lo, hi);
    } // DefaultSettings_Force

    public bool Checks_BeforeModifyingDieselguard()
    { // sensor
        // Equal setpoints are accepted. The range was already enforced when each box lost focus.
        if (sp_lo > sp_hi)
        {
            MessageBox.Show("Alarm Low must be < Alarm High\r\n", "Setpoint Error", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            return false;
        }
        // else ok
        return true;
    } // Checks_BeforeModifyingDieselguard()

    // ----------------------------------------------------------------------
    // private methods

    // ok here there's no need to check the events firing order to ensure valid data, i.e. getting current min/max
    // point values as all text boxes are initialised to _current_ db setpoint values...
    private void sp_txb_KeyDown(object sender, KeyEventArgs e)
    {
        if (Utils.KeyEventArgs_IsKey(e, KEY_GROUPS.INTEGERS)==false)
        {
            e.SuppressKeyPress = true; // only accept numbers
        } // else legit char in 0-9 	only
        // Enter commits the value without leaving the box. LostFocus runs again later, which is
        // harmless because the text is already in range.
        if (e.KeyCode == Keys.Return) // == keys = 13
            sp_txb_LostFocus(sender, System.EventArgs.Empty);
    } // sp_txb_KeyDown

    private void sp_txb_LostFocus(object sender, System.EventArgs e)
    {
        TextBox txb = (TextBox)sender;
        float f = 0;
        Utils.StringTo_Float(txb.Text, ref f); // null result defaults to 0
        int raw = DG_Convert.Gas_VV_to_Raw(f);
        bool corrected = false;
        // Clamps to 4000..20000. Example: 7 V gives 26400, which becomes 20000 and shows as
        // "5.00".
        if (raw<sp_min)
        {
            raw = sp_min;
            corrected = true;
        }
        if (raw>sp_max)
        {
            raw = sp_max;
            corrected = true;
        }
        // Rewrites the text from the stored raw value so the box shows what will be sent. Example:
        // 0.333 V gives 5066 counts, shown as "0.33".
        f = DG_Convert.Gas_Raw_to_VV(raw);
        txb.Text = string.Format("{0,0:F2}",f);
        // Low and high are not compared here. Checks_BeforeModifyingDieselguard does that.
        if (txb == sp_lo_txb)
            sp_lo = raw;
        if (txb == sp_hi_txb)
            sp_hi = raw;

        if (corrected == true)
            MessageBox.Show("The value you entered was Invalid or was Out of range.\r\nThe value has been auto corrected", "Setpoint Error", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
    } // sp_txb_LostFocus
} // DG_Gas_Cfg
