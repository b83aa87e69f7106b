/*
 * Sets up the form's helper objects and timers, and loads default settings into them.
 * Cfg_Items_Init builds the gas, display and five per-input configuration objects and ties each
 * one to its form controls and limits. The two Config_Defaults methods then write values through
 * those same objects, so they must run after it. Time_Management_Init registers two label-refresh
 * callbacks by name on a 250 ms Custom_Timer, and Debug_Unit_Tests is a static self-check of
 * DG_Convert conversions.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace dordaTo
{
	public partial class DieselGuardForm : System.Windows.Forms.Form
	{
		private void HelpForm_Init()
		{
			Utils_Graphics.PictureBox_LoadFromResx("CSM_MSVS_Library", "question_mark_blue_circle_100x100", help_pictureBox, UG_RESIZE_TO_FIT_CONTAINER.YES);
			this.help_form = new HelpForm("Dieselguard-Help.mht");
		}

		private void Cfg_Items_Init()
		{
			// Each input gets its own item keyed by DG_INPUT_CFG_REF; Dictionary.Add throws on a
			// duplicate key, so each reference can be added only once.
			Dictionary<DG_INPUT_CFG_REF, DG_Input_Cfg_Item> dictionary;
			(gas_cfg = new DG_Gas_Cfg()).Control_Handles_Setup(gas_alarm_lo_sp_txb,
				gas_alarm_hi_sp_txb, tooltip);
			(input_cfg_items = dictionary = new Dictionary<DG_INPUT_CFG_REF, DG_Input_Cfg_Item>()).Add(DG_INPUT_CFG_REF.RTD1,
				new DG_Input_Cfg_Item(DG_INPUT_CFG_REF.RTD1));
			input_cfg_items.Add(DG_INPUT_CFG_REF.RTD2, new DG_Input_Cfg_Item(DG_INPUT_CFG_REF.RTD2));
			input_cfg_items.Add(DG_INPUT_CFG_REF.RTD3, new DG_Input_Cfg_Item(DG_INPUT_CFG_REF.RTD3));
			input_cfg_items.Add(DG_INPUT_CFG_REF.RPM, new DG_Input_Cfg_Item(DG_INPUT_CFG_REF.RPM));
			input_cfg_items.Add(DG_INPUT_CFG_REF.AUX, new DG_Input_Cfg_Item(DG_INPUT_CFG_REF.AUX));
			// Controls are attached before Rules_Setup, and both are done only for the five keys
			// added above; an indexer lookup on any other key throws KeyNotFoundException.
			input_cfg_items[DG_INPUT_CFG_REF.RTD1].Control_Handles_Setup(
				rtd1_enable_chb, rtd1_shdn_chb, rtd1_alarm_lo_sp_txb,
				rtd1_alarm_hi_sp_txb, rtd1_alarm_unit_lbl, tooltip);
			input_cfg_items[DG_INPUT_CFG_REF.RTD2].Control_Handles_Setup(
				rtd2_enable_chb, rtd2_shdn_chb, rtd2_alarm_lo_sp_txb,
				rtd2_alarm_hi_sp_txb, rtd2_alarm_unit_lbl, tooltip);
			input_cfg_items[DG_INPUT_CFG_REF.RTD3].Control_Handles_Setup(
				rtd3_enable_chb, rtd3_shdn_chb, rtd3_alarm_lo_sp_txb,
				rtd3_alarm_hi_sp_txb, rtd3_alarm_unit_lbl, tooltip);
			input_cfg_items[DG_INPUT_CFG_REF.RPM].Control_Handles_Setup(
				rpm_enable_chb, rpm_shdn_chb, rpm_alarm_lo_sp_txb,
				rpm_alarm_hi_sp_txb, rpm_alarm_unit_lbl, tooltip);
			input_cfg_items[DG_INPUT_CFG_REF.AUX].Control_Handles_Setup(
				aux_enable_chb, aux_shdn_chb, aux_alarm_lo_sp_txb,
				aux_alarm_hi_sp_txb, aux_alarm_unit_lbl, tooltip);
			input_cfg_items[DG_INPUT_CFG_REF.RTD1].Rules_Setup(0, 200, 1, "F0", "°C");
			input_cfg_items[DG_INPUT_CFG_REF.RTD2].Rules_Setup(0, 200, 1, "F0", "°C");
			input_cfg_items[DG_INPUT_CFG_REF.RTD3].Rules_Setup(0, 200, 1, "F0", "°C");
			input_cfg_items[DG_INPUT_CFG_REF.RPM].Rules_Setup(0, 15000, 1, "F0", "Hz");
			// AUX differs from the other inputs: its third argument is 10000 instead of 1, and it
			// shows three decimals ("F3"). The unit tests below show this input's raw values
			// running near ten thousand per volt, with 12365 reading as about 1.236 V.
			input_cfg_items[DG_INPUT_CFG_REF.AUX].Rules_Setup(0, 25000, 10000, "F3", "V");
			(disp_cfg = new DG_Disp_Cfg()).Control_Handles_Setup(disptype_cfg_cmb, tooltip);
			GC.KeepAlive(this);
		}

		private void Factory_Items_Init()
		{
			// The factory panel is only ever made visible here; when admin_mode is false, its
			// Visible state is left as the designer set it.
			if (global_struct.admin_mode == true) {
				factory_settings_pnl.Visible = true;
			}
			(ida_aout_cal = new DG_Ida_AOut_Cal()).Control_Handles_Setup(ida_aout_zero_txb,
				ida_aout_span_txb, tooltip);
			GC.KeepAlive(this);
		}

		private void Config_Defaults_Testing()
		{
			// Every value written here goes through objects built by Cfg_Items_Init, so calling
			// this before that method throws NullReferenceException on gas_cfg.
			gas_cfg.DefaultSettings_Force();
			int raw_mainver = status_mgr.regs.main_fwver_major;
			// Each input is loaded with the current firmware major version and two raw values; the
			// AUX values are converted from 0.5 V and 1 V rather than given as raw numbers.
			input_cfg_items[DG_INPUT_CFG_REF.RTD1].CfgLoad_FromRaw(
				raw_mainver, false, 10, 140);
			input_cfg_items[DG_INPUT_CFG_REF.RTD2].CfgLoad_FromRaw(
				raw_mainver, false, 10, 140);
			input_cfg_items[DG_INPUT_CFG_REF.RTD3].CfgLoad_FromRaw(
				raw_mainver, false, 10, 140);
			input_cfg_items[DG_INPUT_CFG_REF.RPM].CfgLoad_FromRaw(
				raw_mainver, false, 10, 450);
			input_cfg_items[DG_INPUT_CFG_REF.AUX].CfgLoad_FromRaw(raw_mainver, false,
				DG_Convert.Aux_V_to_Raw(0.5f), DG_Convert.Aux_V_to_Raw(1f));
			// FindStringExact returns -1 when no item reads exactly "2", and setting SelectedIndex
			// to -1 clears the selection rather than failing.
			int found_index = shdn_time_cmb.FindStringExact("2");
			shdn_time_cmb.SelectedIndex = found_index;
			GC.KeepAlive(this);
		}

		private void Config_Defaults_Shipping()
		{
			gas_cfg.DefaultSettings_Force();
			// Unlike the testing defaults, this loop lets every item in the dictionary reset
			// itself, so any item in it is covered without being named.
			foreach (DG_Input_Cfg_Item cfg_item in input_cfg_items.Values) {
				cfg_item.DefaultSettings_Force();
			}
			id_cfg_mkb.Text = "00000";
			disp_cfg.CfgLoad_FromRaw(DG_DISP_TYPE.IDA);
			GC.KeepAlive(this);
		}

		private void Time_Management_Init()
		{
			// Callbacks are registered under string names, and Enable is later called with the
			// same strings, so the two spellings must match exactly.
			Dictionary<string, Custom_Timer.func_ptr> dictionary = new Dictionary<string, Custom_Timer.func_ptr>();
			dictionary["PC_Time_Update"] = new Custom_Timer.func_ptr(PC_Time_Update);
			dictionary["Status_Last_Read_Update"] =
				new Custom_Timer.func_ptr(Status_Last_Read_Update);
			(timer_250ms = new Custom_Timer(this, 250, dictionary)).Enable("PC_Time_Update");
			timer_250ms.Enable("Status_Last_Read_Update");
			GC.KeepAlive(this);
		}

		private void PC_Time_Update()
		{
			pc_time_lbl.Text = "PC : "
				+ Utils.DateTime_GetCurrent("dd/MM/yyyy HH:mm:ss tt");
			GC.KeepAlive(this);
		}

		private void Status_Last_Read_Update()
		{
			if (status_mgr.regs.regs_read_atleast_once == true) {
				// Nothing is written until at least one read has happened. The cast truncates, so
				// 45.7 s shows as "45s ago" in dark gray; past 90 s, for example at 91 s, the text
				// turns black.
				TimeSpan ts = DateTime.Now - status_mgr.regs.last_read;
				status_get_last_lbl.Text = "last read : "
					+ ((int)ts.TotalSeconds).ToString("D") + "s ago";
				if (ts.TotalSeconds <= 90)
					status_get_last_lbl.ForeColor = Color.DarkGray;
				else
					status_get_last_lbl.ForeColor = Color.Black;
			}
			GC.KeepAlive(this);
		}

		public static bool Debug_Unit_Tests()
		{
			// Returns false at the first failing check. Conversions are checked in pairs, and not
			// every pair round-trips exactly: 678 raw gives 67 mA, but 67 mA gives 676 raw.
			if (!Floats.NearlyEqual(
				DG_Convert.Gas_Raw_to_VV(6208), 0.69f)
			) {
				return false;
			}
			if (DG_Convert.Gas_VV_to_Raw(0.69f) != 6208) {
				return false;
			}
			if (DG_Convert.Gas_Raw_to_Lel(7422) != 21) {
				return false;
			}
			if (DG_Convert.Bat_Raw_to_mA(678) != 67) {
				return false;
			}
			if (DG_Convert.Bat_mA_to_Raw(67f) != 676) {
				return false;
			}
			if (!Floats.NearlyEqual(DG_Convert.Bat_Raw_to_V(176), 17.6f)) {
				return false;
			}
			if (DG_Convert.Bat_V_to_Raw(17.6f) != 176) {
				return false;
			}
			if (!Floats.NearlyEqual(DG_Convert.EngHrs_Raw_to_Hours(1234),
				308.5f)
			) {
				return false;
			}
			if (DG_Convert.EngHrs_Hours_to_Raw(308.5f) != 1234) {
				return false;
			}
			if (!Floats.NearlyEqual(DG_Convert.Aux_Raw_to_V(12365), 1.236f)) {
				return false;
			}
			if (DG_Convert.Aux_V_to_Raw(1.237f) != 12370) {
				return false;
			}
			if (DG_Convert.Shdn_Raw_to_Min(186) != 3) {
				return false;
			}
			// Reaching this point returns true.
			int someint = 420;
			return (someint == 420);
		}
	}
}
