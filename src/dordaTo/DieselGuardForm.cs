/*
 * Drives a serial or wireless service tool for a Dieselguard unit from a Windows Forms window.
 * Each action follows one path: event_mgr.@ref names a job, Event_Checks_BeforeExecute vets it,
 * and Event_Execute locks the panels, picks a DGP_Job from dg_port, loads its parameters from the
 * controls and starts main_thread. MainThread_DoWork runs the job off the UI thread and stores its
 * result in event_mgr.success. On completion, Event_PostExecution copies any status read into the
 * config objects and tables, resets @ref to NONE and re-enables panels from the flags in
 * dg_port.regs. The event and status managers write into the two grids, and both share the
 * registers held by dg_port.
 */
using System;
using System.Windows.Forms;
using System.ComponentModel;
using System.Collections.Generic;

namespace dordaTo
{
    public partial class DieselGuardForm : Form
    {
        private ToolTip tooltip;
        private TabControl tabControl;
        private TabPage manager_tabPage;
        private SplitContainer main_splitcont;
        private DataGridViewTextBoxColumn dataGridViewTextBoxColumn1;
        private DataGridViewTextBoxColumn dataGridViewTextBoxColumn2;
        private DataGridViewTextBoxColumn parameter;
        private DataGridViewTextBoxColumn data;
        private Label label6;
        private Label label5;
        private Label label3;
        private CheckBox rtd3_shdn_chb;
        private CheckBox rtd2_shdn_chb;
        private CheckBox rtd1_shdn_chb;
        private Label label9;
        private Label label8;
        private Label label7;
        private Button rtd1_cfg_set_btn;
        private Button rtd3_cfg_set_btn;
        private Button rtd2_cfg_set_btn;
        private Button aux_cfg_set_btn;
        private CheckBox aux_shdn_chb;
        private Label label11;
        private Button rpm_cfg_set_btn;
        private CheckBox rpm_shdn_chb;
        private Label label10;
        private Label label12;
        private CheckBox aux_enable_chb;
        private CheckBox rpm_enable_chb;
        private CheckBox rtd1_enable_chb;
        private CheckBox rtd2_enable_chb;
        private CheckBox rtd3_enable_chb;
        private TextBox rtd1_alarm_lo_sp_txb;
        private TextBox aux_alarm_hi_sp_txb;
        private TextBox rpm_alarm_hi_sp_txb;
        private TextBox aux_alarm_lo_sp_txb;
        private TextBox rpm_alarm_lo_sp_txb;
        private TextBox rtd3_alarm_hi_sp_txb;
        private TextBox rtd3_alarm_lo_sp_txb;
        private TextBox rtd2_alarm_hi_sp_txb;
        private TextBox rtd2_alarm_lo_sp_txb;
        private TextBox rtd1_alarm_hi_sp_txb;
        private Button rtc_cfg_set_btn;
        private Label label13;
        private Label label2;
        private Label label1;
        private Label label15;
        private Label label16;
        private TableLayoutPanel status_tableLayoutPanel;
        private GroupBox fac_defaults_gpb;
        private Button cfg_def_ship_btn;
        private Button cfg_def_test_btn;
        private Button gas_span_cal_btn;
        private Button gas_zero_cal_btn;
        private Button pwr_off_btn;
        private Button engine_hrs_rst_btn;
        private Label pc_time_lbl;
        private GroupBox fac_cal_gpb;
        private GroupBox fac_general_gpb;
        private Button bat_span_cal_btn;
        private Button ida_span_cal_btn;
        private Button ida_zero_cal_btn;
        private Button rtd_zero_cal_btn;
        private Label rtd1_alarm_unit_lbl;
        private Label aux_alarm_unit_lbl;
        private Label rpm_alarm_unit_lbl;
        private Label rtd3_alarm_unit_lbl;
        private Label rtd2_alarm_unit_lbl;
        private TextBox ida_aout_zero_txb;
        private CheckBox user_settings_unlock_cb;
        private Label label24;
        private MaskedTextBox factory_pw_mkb;
        private Button comport_cfg_btn;
        private Button protocol_log_btn;
        private Button status_detail_btn;
        private Panel find_pnl;
        private Button find_btn;
        private Panel lock_unlock_pnl;
        private Button unlock_lock_btn;
        private MaskedTextBox lock_unlock_textBox;
        private PictureBox help_pictureBox;
        private GroupBox gas_gpb;
        private GroupBox rst_pwr_gpb;
        private GroupBox time_gpb;
        private GroupBox inputs_gpb;
        private Panel user_settings_pnl;
        private Label label14;
        private Panel factory_settings_pnl;
        private MaskedTextBox id_cfg_mkb;
        private Button id_cfg_set_btn;
        /// <summary>
        /// Handed to DG_Event_Manager in Event_Manager_Init, and double-buffered in Constructor
        /// along with status_regs_dgv.
        /// </summary>
        private DataGridView events_dgv;
        /// <summary>
        /// Handed to DG_Status_Manager together with dg_port.regs, so the rows it shows are drawn
        /// from the same registers the port fills.
        /// </summary>
        private DataGridView status_regs_dgv;
        private TextBox gas_alarm_hi_sp_txb;
        private TextBox gas_alarm_lo_sp_txb;
        private Label label18;
        private Button gas_cfg_set_btn;
        private Button shdn_time_cfg_set_btn;
        private Button disptype_cfg_set_btn;
        private ComboBox shdn_time_cmb;
        private ComboBox disptype_cfg_cmb;
        private TextBox ida_aout_span_txb;
        private Label label25;
        private Label label26;
        private Label label4;
        /// <summary>
        /// Like find_pnl, lock_unlock_pnl, user_settings_pnl and factory_settings_pnl, this panel
        /// is switched off as a whole by Gui_BeforeEvent_Update and switched back on step by step
        /// in Gui_AfterEvent_Update.
        /// </summary>
        private Panel status_get_pnl;
        private Button status_get_btn;
        private Label get_status_label;
        private Label label17;
        private Label status_get_last_lbl;
        /// <summary>
        /// Each of these six check boxes is passed to event_mgr.Add_Event with its matching
        /// calibration button; all other events pass null in that slot.
        /// </summary>
        private CheckBox gas_zero_cal_chb;
        private CheckBox bat_span_cal_chb;
        private CheckBox gas_span_cal_chb;
        private CheckBox rtd_zero_cal_chb;
        private CheckBox ida_span_cal_chb;
        private CheckBox ida_zero_cal_chb;
        private System.ComponentModel.IContainer components;

        /// <summary>
        /// The singletons below are created in Constructor and disposed in Destructor.
        /// </summary>
        ConfigFile cfg_file;
        Utils utils;
        StatusLog status_log;
        private GlobalStruct global_struct;
        DG_Event_Manager event_mgr;
        DG_Status_Manager status_mgr;
        /// <summary>
        /// Runs MainThread_DoWork and reports back through MainThread_RunWorkerCompleted; one job
        /// at a time, since panels stay disabled until Event_PostExecution.
        /// </summary>
        Custom_BackgroundWorker main_thread;
        /// <summary>
        /// Owns the register set dg_port.regs that the status manager, DG_Status_Process and
        /// Gui_AfterEvent_Update all read.
        /// </summary>
        private DieselGuardPort dg_port;
        private HelpForm help_form;

        /// <summary>
        /// Keyed by input; the RTD1 to AUX entries are read by Event_Checks_BeforeExecute,
        /// Event_Execute and DG_Status_Process.
        /// </summary>
        Dictionary<DG_INPUT_CFG_REF, DG_Input_Cfg_Item> input_cfg_items;  // RTD1, RTD2, RTD3, RPM, AUX
        /// <summary>
        /// Holds the gas low and high setpoints: loaded from raw registers in DG_Status_Process and
        /// sent by the GAS_CFG_SET job.
        /// </summary>
        DG_Gas_Cfg gas_cfg;
        DG_Disp_Cfg disp_cfg;
        /// <summary>
        /// Supplies aout_zero and aout_span to the IDA zero and span calibration jobs.
        /// </summary>
        DG_Ida_AOut_Cal ida_aout_cal;

        Custom_Timer timer_250ms;

        public DieselGuardForm(GlobalStruct _global_struct)
        {
            // The designer controls must exist first, because the Init methods in Constructor hand
            // buttons, check boxes and grids to the managers.
            InitializeComponent();

            Constructor(_global_struct);
        }

        /// <summary>
        /// Destructor runs only on an explicit dispose, while the controls still exist, so
        /// Config_Save can still read from the form before base.Dispose tears it down.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                Destructor();
                if (components != null) components.Dispose();
                GC.KeepAlive(this);
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Order matters here: dg_port must exist before Status_Manager_Init, which takes
        /// dg_port.regs, and before Gui_AfterEvent_Update, which reads its flags.
        /// </summary>
        private void Constructor(GlobalStruct _global_struct) 
        {
            global_struct = _global_struct;

            // create the port object for accessing the DieselGuardPort
            dg_port = new DieselGuardPort();

            Cfg_Items_Init();
            Factory_Items_Init();
            Event_Manager_Init();
            Status_Manager_Init();
            Time_Management_Init();

            // status_log is created after the Init calls above and before its first Add below.
            status_log = new StatusLog(global_struct.tool_name_full, 200);

            this.Text = global_struct.tool_name_full;
            utils = new Utils();
            
            // setup the ini file and load the preset values from the cfg_file associated with this form
            cfg_file = new ConfigFile(global_struct.tool_name_full);
            // Runs after every Init method and after cfg_file is built, so whatever it applies
            // lands on controls that are already set up.
            Config_Load();

            // init main thread
            status_log.Add("Create Main Thread");
            // The worker is given the form plus the three callbacks; DoWork runs the job and
            // RunWorkerCompleted hands control back to Event_PostExecution.
            main_thread = new Custom_BackgroundWorker(
                this
                , MainThread_DoWork
                , MainThread_ProgressChanged
                , MainThread_RunWorkerCompleted
                );
            main_thread.WorkerSupportsCancellation = true;
            main_thread.WorkerReportsProgress = true;

            // help
            HelpForm_Init();

            // update gui based on current application state
            Gui_AfterEvent_Update();

            utils.Control_DoubleBuffering_Enable(this);
            utils.Control_DoubleBuffering_Enable(status_regs_dgv);
            utils.Control_DoubleBuffering_Enable(events_dgv);

            utils.AutoScale_Form(this);
        }

        /// <summary>
        /// The worker is disposed before the settings are saved, and dg_port after, so the save
        /// runs with the port still alive.
        /// </summary>
        private void Destructor()
        {
            if (main_thread != null) main_thread.Dispose();

            Config_Save();

            if (dg_port != null) dg_port.Dispose();

            // help
            if (help_form != null) help_form.Dispose();

            // dispose of the singleton objects on this form
            if (cfg_file != null) cfg_file.Dispose();
            if (utils != null) utils.Dispose();
            if (status_log != null) status_log.Dispose();

            GC.KeepAlive(this);

        }

        private void Config_Load()
        {
            // Passed the whole form rather than single controls; Config_Save mirrors it with
            // WriteKeysForm.
            cfg_file.ReadKeysForm(this);
        }

        private void Config_Save()
        {
            // Writes the form's keys into cfg_file, then SaveToFile commits them; neither step
            // alone reaches the file.
            cfg_file.WriteKeysForm(this);
            cfg_file.SaveToFile();

            GC.KeepAlive(this);
        }

        private void Event_Manager_Init()
        {
            // Add_Event takes the job, a row label, the text shown while the job runs, the button
            // that starts it and an optional check box. Headings group the rows that follow them.
            event_mgr = new DG_Event_Manager(events_dgv);

            event_mgr.Add_Heading("CONNECTION");
            event_mgr.Add_Event(DG_JOB_REF.FIND, "Wireless Status", "Finding...", find_btn, null);
            event_mgr.Add_Event(DG_JOB_REF.UNLOCK_LOCK, "Lock Status", "Busy...", unlock_lock_btn, null);
            event_mgr.Add_Heading("STATUS");
            event_mgr.Add_Event(DG_JOB_REF.STATUS_GET, "Status Data", "Reading...", status_get_btn, null);
            event_mgr.Add_Heading("CONFIGURATION");
            event_mgr.Add_Event(DG_JOB_REF.GAS_CFG_SET, "Gas", "Setting...", gas_cfg_set_btn, null);
            event_mgr.Add_Event(DG_JOB_REF.RTD1_CFG_SET, "RTD1", "Setting...", rtd1_cfg_set_btn, null);
            event_mgr.Add_Event(DG_JOB_REF.RTD2_CFG_SET, "RTD2", "Setting...", rtd2_cfg_set_btn, null);
            event_mgr.Add_Event(DG_JOB_REF.RTD3_CFG_SET, "RTD3", "Setting...", rtd3_cfg_set_btn, null);
            event_mgr.Add_Event(DG_JOB_REF.RPM_CFG_SET, "RPM", "Setting...", rpm_cfg_set_btn, null);
            event_mgr.Add_Event(DG_JOB_REF.AUX_CFG_SET, "AUX", "Setting...", aux_cfg_set_btn, null);
            event_mgr.Add_Event(DG_JOB_REF.SHDN_TIME_CFG_SET, "Shutdown Time", "Setting...", shdn_time_cfg_set_btn, null);
            event_mgr.Add_Event(DG_JOB_REF.RTC_CFG_SET, "Clock", "Setting...", rtc_cfg_set_btn, null);
            event_mgr.Add_Event(DG_JOB_REF.ID_CFG_SET, "ID", "Setting...", id_cfg_set_btn, null);
            event_mgr.Add_Event(DG_JOB_REF.DISP_CFG_SET, "Display Select", "Setting...", disptype_cfg_set_btn, null);
            event_mgr.Add_Heading("ACTIONS");
            event_mgr.Add_Event(DG_JOB_REF.POWER_OFF, "Power OFF", "Powering Down...", pwr_off_btn, null);

            event_mgr.Add_Heading("CALIBRATION");
            event_mgr.Add_Event(DG_JOB_REF.GAS_ZERO_CAL, "Gas Zero", "Calibrating...", gas_zero_cal_btn, gas_zero_cal_chb);
            event_mgr.Add_Event(DG_JOB_REF.GAS_SPAN_CAL, "Gas Span", "Calibrating...", gas_span_cal_btn, gas_span_cal_chb);
            event_mgr.Add_Event(DG_JOB_REF.IDA_ZERO_CAL, "IDA Zero", "Calibrating...", ida_zero_cal_btn, ida_zero_cal_chb);
            event_mgr.Add_Event(DG_JOB_REF.IDA_SPAN_CAL, "IDA Span", "Calibrating...", ida_span_cal_btn, ida_span_cal_chb);
            event_mgr.Add_Event(DG_JOB_REF.RTD_ZERO_CAL, "RTD All Zero", "Calibrating...", rtd_zero_cal_btn, rtd_zero_cal_chb);
            event_mgr.Add_Event(DG_JOB_REF.BAT_SPAN_CAL, "Battery Span", "Calibrating...", bat_span_cal_btn, bat_span_cal_chb);

            // Runs once after every heading and event has been added.
            event_mgr.UI_HeadingsLabels_Update();

            GC.KeepAlive(this);
        }

        /// <summary>
        /// Only the gas setpoint job and the five input setpoint jobs have checks; any other job,
        /// including NONE, passes with true.
        /// </summary>
        private bool Event_Checks_BeforeExecute() {
            switch (event_mgr.@ref)
            {
                case DG_JOB_REF.GAS_CFG_SET:
                    {
                        bool status = gas_cfg.Checks_BeforeModifyingDieselguard();
                        GC.KeepAlive(this);
                        return status;
                    }
                case DG_JOB_REF.RTD1_CFG_SET:
                    {
                        // Each input job defers to its own DG_Input_Cfg_Item, which holds the
                        // values edited in the user settings panel.
                        bool status = input_cfg_items[DG_INPUT_CFG_REF.RTD1].Checks_BeforeModifyingDieselguard();
                        GC.KeepAlive(this);
                        return status;
                    }
                case DG_JOB_REF.RTD2_CFG_SET:
                    {
                        bool status = input_cfg_items[DG_INPUT_CFG_REF.RTD2].Checks_BeforeModifyingDieselguard();
                        GC.KeepAlive(this);
                        return status;
                    }
                case DG_JOB_REF.RTD3_CFG_SET:
                    {
                        bool status = input_cfg_items[DG_INPUT_CFG_REF.RTD3].Checks_BeforeModifyingDieselguard();
                        GC.KeepAlive(this);
                        return status;
                    }
                case DG_JOB_REF.RPM_CFG_SET:
                    {
                        bool status = input_cfg_items[DG_INPUT_CFG_REF.RPM].Checks_BeforeModifyingDieselguard();
                        GC.KeepAlive(this);
                        return status;
                    }
                case DG_JOB_REF.AUX_CFG_SET:
                    {
                        bool status = input_cfg_items[DG_INPUT_CFG_REF.AUX].Checks_BeforeModifyingDieselguard();
                        GC.KeepAlive(this);
                        return status;
                    }
                default:
                    GC.KeepAlive(this);
                    return true;
            }
        }
        private void Event_Execute()
        {
            // Nothing else may be started until Event_PostExecution has run
            Gui_BeforeEvent_Update();
            event_mgr.Event_Start_Msg();
            status_log.Add("Event_Execute() - " + event_mgr.@ref.ToString());

            // UNLOCK_LOCK becomes UNLOCK or LOCK here, from the unit's current state
            DGP_Job job = dg_port.Job_Select(event_mgr.@ref);

            // The values to send are read from the controls here, on the UI thread, before the job
            // runs on the main thread
            DG_Input_Cfg_Item cfg_item = null;
            switch (event_mgr.@ref)
            {
                case DG_JOB_REF.UNLOCK_LOCK:
                    // Convert.ToInt32 throws FormatException if the PIN box holds text that is not
                    // an integer, such as spaces or an empty mask.
                    job.Parms_Setup(Convert.ToInt32(lock_unlock_textBox.Text));        // the PIN
                    break;
                case DG_JOB_REF.GAS_CFG_SET:
                    // Sends the setpoints already held in gas_cfg, not the raw text boxes; the
                    // checks above have just run against gas_cfg.
                    job.Parms_Setup(gas_cfg.sp_lo, gas_cfg.sp_hi);
                    break;
                // The five input jobs share one parameter layout, so they only choose the item
                // here and are set up once after the switch.
                case DG_JOB_REF.RTD1_CFG_SET:   cfg_item = input_cfg_items[DG_INPUT_CFG_REF.RTD1];  break;
                case DG_JOB_REF.RTD2_CFG_SET:   cfg_item = input_cfg_items[DG_INPUT_CFG_REF.RTD2];  break;
                case DG_JOB_REF.RTD3_CFG_SET:   cfg_item = input_cfg_items[DG_INPUT_CFG_REF.RTD3];  break;
                case DG_JOB_REF.RPM_CFG_SET:    cfg_item = input_cfg_items[DG_INPUT_CFG_REF.RPM];   break;
                case DG_JOB_REF.AUX_CFG_SET:    cfg_item = input_cfg_items[DG_INPUT_CFG_REF.AUX];   break;
                case DG_JOB_REF.SHDN_TIME_CFG_SET:
                    // The combo holds minutes; Shdn_Min_to_Raw turns the chosen entry into the raw
                    // value the job sends.
                    job.Parms_Setup(DG_Convert.Shdn_Min_to_Raw(Convert.ToInt32(shdn_time_cmb.Text)));
                    break;
                case DG_JOB_REF.RTC_CFG_SET:
                    // Sets the unit's clock to the PC's local time at the moment of the click.
                    job.Parms_Setup(DateTime.Now);
                    break;
                case DG_JOB_REF.ID_CFG_SET:
                    // The ID box is filled as five digits by DG_Status_Process, for example 42
                    // shows as "00042", which converts back to 42 here.
                    job.Parms_Setup(Convert.ToInt32(id_cfg_mkb.Text));
                    break;
                case DG_JOB_REF.DISP_CFG_SET:
                    job.Parms_Setup(disp_cfg.disp_type_cfg);
                    break;
                case DG_JOB_REF.IDA_ZERO_CAL:
                    job.Parms_Setup(ida_aout_cal.aout_zero);
                    break;
                case DG_JOB_REF.IDA_SPAN_CAL:
                    job.Parms_Setup(ida_aout_cal.aout_span);
                    break;
                default:
                    // Find, status, power off and the other calibrations send no value
                    job.Parms_Setup(DGP_PARM_TYPE.DUMMY);
                    break;
            }
            // For example, RPM_CFG_SET picks the RPM item, and its shutdown flag and low and high
            // setpoints become the job's three parameters.
            if (cfg_item != null)
                job.Parms_Setup(cfg_item.shdn_enable, cfg_item.sp_lo, cfg_item.sp_hi);

            // The form returns at once; the outcome comes back later through
            // MainThread_RunWorkerCompleted.
            main_thread.RunWorkerAsync();

            GC.KeepAlive(this);
        }

        private void Event_PostExecution() 
        {
            // Every comparison against success or enabled in this form is simply a test for true.
            bool success = true;

            event_mgr.debug_event_attempts++;

            // Runs for both outcomes, before the status rows are refreshed.
            event_mgr.Event_End_Msg();

            if (event_mgr.success == success)
            {
                // Only a successful status read refreshes the config objects and the status table;
                // other jobs leave them as they were.
                if (event_mgr.@ref == DG_JOB_REF.STATUS_GET)
                {
                    DG_Status_Process();
                    status_mgr.UI_Values_Update();
                }
            }
            else
            {
                event_mgr.debug_event_failures++;
                // The warning is shown once per flag: clearing it here means it appears again only
                // when dg_port.regs raises it again.
                if (dg_port.regs.unlock_fails_flagged == success)
                {
                    string s;

                    s =  "You appear to be having trouble unlocking the Dieselguard\r\n\r\n";
                    s += "Please click the Big Blue ? next to the Find button and refer to the ";
                    s += "Wireless Communications Troubleshooting section";

                    MessageBox.Show(s, "Difficulty Unlocking?", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);

                    dg_port.regs.unlock_fails_flagged = false;
                }
            }

            // Both counters live on event_mgr and are never reset while the form lives, so they
            // count from start-up.
            status_log.Add(
                "Total Events: " + event_mgr.debug_event_attempts + " ; " + "Total Fails: " + event_mgr.debug_event_failures 
                + " (Counts since starting Dieselguard Manager)"
                );

            // Cleared before Gui_AfterEvent_Update so no job is left marked as current once the
            // panels open again.
            event_mgr.@ref = DG_JOB_REF.NONE;

            Gui_AfterEvent_Update();
        }

        private void Status_Manager_Init() 
        {
            // The manager reads values straight from dg_port.regs, the same object the port fills
            // during STATUS_GET.
            status_mgr = new DG_Status_Manager(status_regs_dgv, dg_port.regs);

            // Each value rule pairs a DG_REF with a row label, a format string and a field name,
            // all read through DG_Status_Manager.GetField. Rules are listed in display order under
            // the heading added before them.
            status_mgr.Rule_Add_Heading("GAS");
            status_mgr.Rule_Add_Value(DG_REF.GAS_VV,        "Value (%v/v)", "{4:F2} %v/v", "gas_value_vv", DG_Status_Manager.GetField);
            status_mgr.Rule_Add_Value(DG_REF.GAS_LEL,       "Value (%lel)", "{1:F0} %lel", "gas_value_lel", DG_Status_Manager.GetField);
            status_mgr.Rule_Add_Value(DG_REF.GAS_CNT,       "Value (count)", "{0:D}", "gas_value_cnt", DG_Status_Manager.GetField);
            status_mgr.Rule_Add_Value(DG_REF.GAS_SP_LO,     "Setpoint Low", "{4:F2} %v/v", "gas_sp_lo_vv", DG_Status_Manager.GetField);
            // A rule labelled APPEND_TO_PREVIOUS_ROW adds no row of its own, so it must come
            // straight after the row it belongs to.
            status_mgr.Rule_Add_Value(DG_REF.GAS_SP_LO_CNT, "APPEND_TO_PREVIOUS_ROW", " ({0:D})", "gas_sp_lo", DG_Status_Manager.GetField);
            status_mgr.Rule_Add_Value(DG_REF.GAS_SP_HI,     "Setpoint High", "{4:F2} %v/v", "gas_sp_hi_vv", DG_Status_Manager.GetField);
            status_mgr.Rule_Add_Value(DG_REF.GAS_SP_HI_CNT, "APPEND_TO_PREVIOUS_ROW", " ({0:D})", "gas_sp_hi", DG_Status_Manager.GetField);
            status_mgr.Rule_Add_Value(DG_REF.GAS_STATUS,    "Status", "{}", "gas_status", DG_Status_Manager.GetField);

            status_mgr.Rule_Add_Heading("BATTERY");
            status_mgr.Rule_Add_Value(DG_REF.BAT_CURRENT,    "Charge Current", "{0:D} mA", "bat_i", DG_Status_Manager.GetField);
            status_mgr.Rule_Add_Value(DG_REF.BAT_VOLTS,      "Voltage", "{3:F1} V", "bat_v", DG_Status_Manager.GetField);
            status_mgr.Rule_Add_Value(DG_REF.BAT_LEVEL,      "Level", "{0:D} %", "bat_level", DG_Status_Manager.GetField);
            status_mgr.Rule_Add_Value(DG_REF.BAT_CHARGING,   "Charging", "{}", "bat_charging", DG_Status_Manager.GetField);
            status_mgr.Rule_Add_Value(DG_REF.BAT_IN_STATUS,  "Alternator", "{}", "bat_in_status", DG_Status_Manager.GetField);

            status_mgr.Rule_Add_Heading("RTD");
            status_mgr.Rule_Add_Value(DG_REF.RTD1_VALUE,  "RTD 1", "{0:D} °C", "rtd1_degc", DG_Status_Manager.GetField);
            status_mgr.Rule_Add_Value(DG_REF.RTD1_STATUS, "APPEND_TO_PREVIOUS_ROW", " ({})", "rtd1_status", DG_Status_Manager.GetField);
            status_mgr.Rule_Add_Value(DG_REF.RTD2_VALUE,  "RTD 2", "{0:D} °C", "rtd2_degc", DG_Status_Manager.GetField);
            status_mgr.Rule_Add_Value(DG_REF.RTD2_STATUS, "APPEND_TO_PREVIOUS_ROW", " ({})", "rtd2_status", DG_Status_Manager.GetField);
            status_mgr.Rule_Add_Value(DG_REF.RTD3_VALUE,  "RTD 3", "{0:D} °C", "rtd3_degc", DG_Status_Manager.GetField);
            status_mgr.Rule_Add_Value(DG_REF.RTD3_STATUS, "APPEND_TO_PREVIOUS_ROW", " ({})", "rtd3_status", DG_Status_Manager.GetField);

            status_mgr.Rule_Add_Heading("RPM");
            status_mgr.Rule_Add_Value(DG_REF.RPM_VALUE,  "RPM", "{0:D} Hz", "rpm_hz", DG_Status_Manager.GetField);
            status_mgr.Rule_Add_Value(DG_REF.RPM_STATUS, "APPEND_TO_PREVIOUS_ROW", " ({})", "rpm_status", DG_Status_Manager.GetField);
            
            status_mgr.Rule_Add_Heading("AUX");
            status_mgr.Rule_Add_Value(DG_REF.AUX_VALUE,  "AUX", "{4:F3} V", "aux_v", DG_Status_Manager.GetField);
            status_mgr.Rule_Add_Value(DG_REF.AUX_STATUS, "APPEND_TO_PREVIOUS_ROW", " ({})", "aux_status", DG_Status_Manager.GetField);

            status_mgr.Rule_Add_Heading("CLOCK");
            status_mgr.Rule_Add_Value(DG_REF.RTC_VALUE,  "Clock", "{0:" + "dd/MM/yyyy HH:mm:ss tt" + "}", "rtc_date_time", DG_Status_Manager.GetField);
            status_mgr.Rule_Add_Value(DG_REF.RTC_STATUS, "Status", "{}", "rtc_status", DG_Status_Manager.GetField);

            status_mgr.Rule_Add_Heading("VERSIONS");
            status_mgr.Rule_Add_Value(DG_REF.FW_VER_WIRELESS, "Wireless Interface", "{}", "wireless_fwver_str", DG_Status_Manager.GetField);
            status_mgr.Rule_Add_Value(DG_REF.FW_VER_MAIN,     "Main unit", "{}", "main_fwver_str", DG_Status_Manager.GetField);

            // Runs once after all headings and rules have been added, like its match in
            // Event_Manager_Init.
            status_mgr.UI_HeadingsLabels_Update();

            GC.KeepAlive(this);
        }

        /// <summary>
        /// Fills the registers through dg_port with no unit attached, then follows the same
        /// processing as a real status read.
        /// </summary>
        private void Debug_Status_Data_Registers()
        {
            dg_port.Debug_Status_Data_Registers();
            DG_Status_Process();
            status_mgr.UI_Values_Update();

            // Both panels are opened directly here, skipping the found, unlocked and admin_mode
            // tests in Gui_AfterEvent_Update.
            user_settings_pnl.Enabled = true;
            factory_settings_pnl.Enabled = true;

            GC.KeepAlive(this);
        }

        private void DG_Status_Process() 
        {
            // A bad read is reported, but processing still goes on, so the form takes on whatever
            // the registers hold.
            if (status_mgr.regs.data_ok == false)
            {
                MessageBox.Show(
                    "The Dieselguard Status Registers had one or more errors.\r\n Refer to Protocol Log for details",
                    "Unexpected Error", MessageBoxButtons.OK, MessageBoxIcon.Warning
                );
            }

            gas_cfg.CfgLoad_FromRaw(
                status_mgr.regs.gas_sp_lo, status_mgr.regs.gas_sp_hi
                );

            // Each input is loaded from its shutdown flag and its two setpoints, along with the
            // main firmware major version. The status is then overwritten with DISABLED if the
            // item reports itself disabled, and the caller's UI_Values_Update shows that status.
            input_cfg_items[DG_INPUT_CFG_REF.RTD1].CfgLoad_FromRaw(
                status_mgr.regs.main_fwver_major,
                status_mgr.regs.rtd1_shdn_enable,
                status_mgr.regs.rtd1_sp_lo, status_mgr.regs.rtd1_sp_hi
                );
            if (input_cfg_items[DG_INPUT_CFG_REF.RTD1].IsEnabled() == false)
            {
                status_mgr.regs.rtd1_status = DG_STATUS_FLAG.DISABLED;
            }

            input_cfg_items[DG_INPUT_CFG_REF.RTD2].CfgLoad_FromRaw(
                status_mgr.regs.main_fwver_major,
                status_mgr.regs.rtd2_shdn_enable,
                status_mgr.regs.rtd2_sp_lo, status_mgr.regs.rtd2_sp_hi
                );
            if (input_cfg_items[DG_INPUT_CFG_REF.RTD2].IsEnabled() == false)
            {
                status_mgr.regs.rtd2_status = DG_STATUS_FLAG.DISABLED;
            }

            input_cfg_items[DG_INPUT_CFG_REF.RTD3].CfgLoad_FromRaw(
                status_mgr.regs.main_fwver_major,
                status_mgr.regs.rtd3_shdn_enable,
                status_mgr.regs.rtd3_sp_lo, status_mgr.regs.rtd3_sp_hi
                );
            if (input_cfg_items[DG_INPUT_CFG_REF.RTD3].IsEnabled() == false)
            {
                status_mgr.regs.rtd3_status = DG_STATUS_FLAG.DISABLED;
            }

            input_cfg_items[DG_INPUT_CFG_REF.RPM].CfgLoad_FromRaw(
                status_mgr.regs.main_fwver_major,
                status_mgr.regs.rpm_shdn_enable,
                status_mgr.regs.rpm_sp_lo, status_mgr.regs.rpm_sp_hi
                );
            if (input_cfg_items[DG_INPUT_CFG_REF.RPM].IsEnabled() == false)
            {
                status_mgr.regs.rpm_status = DG_STATUS_FLAG.DISABLED;
            }

            input_cfg_items[DG_INPUT_CFG_REF.AUX].CfgLoad_FromRaw(
                status_mgr.regs.main_fwver_major,
                status_mgr.regs.aux_shdn_enable,
                status_mgr.regs.aux_sp_lo, status_mgr.regs.aux_sp_hi
                );
            if (input_cfg_items[DG_INPUT_CFG_REF.AUX].IsEnabled() == false)
            {
                status_mgr.regs.aux_status = DG_STATUS_FLAG.DISABLED;
            }

            // After this step every config object matches the unit, so a later set job sends back
            // what was read unless the user changes it.
            disp_cfg.CfgLoad_FromRaw(status_mgr.regs.disp_type);


            // handle some UI items outside of the manager
            {
                id_cfg_mkb.Text = status_mgr.regs.id.ToString("D5");

                // Looks for the register value, as text, among the combo entries; if none matches
                // exactly, FindStringExact gives -1 and the first entry is selected.
                int shdn_time_cmb_idx = shdn_time_cmb.FindStringExact(status_mgr.regs.shdn_alt_lost_time.ToString());
                if (shdn_time_cmb_idx != -1)
                {
                    shdn_time_cmb.SelectedIndex = shdn_time_cmb_idx;
                }
                else
                {
                    shdn_time_cmb.SelectedIndex = 0;
                }
            }



            GC.KeepAlive(this);
        }


        // updates the Form UI based on state
        private void Gui_BeforeEvent_Update()
        {
            // turn off all configuration options until the event has completed
            find_pnl.Enabled            = false;
            // Disables every panel that can start a job, including Find, until
            // Gui_AfterEvent_Update runs.
            lock_unlock_pnl.Enabled     = false;
            status_get_pnl.Enabled      = false;
            user_settings_pnl.Enabled   = false;
            factory_settings_pnl.Enabled = false;  

            get_status_label.Visible    = false;

            GC.KeepAlive(this);
        }
        /// <summary>
        /// Each level opens only when the one before it holds: Find always, then lock and unlock
        /// once a unit is found, then status once unlocked, then user settings after at least one
        /// register read, and factory settings only in admin mode as well. For example, a found but
        /// locked unit leaves Find and the lock panel on and the button reading "Unlock". This
        /// method only turns panels on, and relies on Gui_BeforeEvent_Update having turned them
        /// off.
        /// </summary>
        private void Gui_AfterEvent_Update()
        {
            bool enabled = true;

            find_pnl.Enabled = true;

            if (dg_port.regs.is_dg_found == enabled)
            {
                lock_unlock_pnl.Enabled = true;

                if (dg_port.regs.is_dg_unlocked == enabled)
                {
                    unlock_lock_btn.Text = "Lock";
                    status_get_pnl.Enabled = true;

                    if (dg_port.regs.regs_read_atleast_once == enabled)
                    {
                        user_settings_pnl.Enabled = true;
                        if (global_struct.admin_mode == enabled)
                            factory_settings_pnl.Enabled = true;
                        // Shows the prompt to read status again when the registers held are marked
                        // stale.
                        if (dg_port.regs.regs_stale == enabled)
                            get_status_label.Visible = true;
                    }
                }
                else
                {
                    unlock_lock_btn.Text = "Unlock";
                }
            }
            else
            {
                // With no unit found, focus goes to find_btn so the next step is a Find.
                this.ActiveControl = find_btn;
            }
        }

        private void Form_WindowState_Set(FormWindowState new_state)
        {
            // Setting WindowState to the value it already has does nothing, so passing through
            // Minimized first makes the final assignment a real change and brings the window up.
            WindowState = FormWindowState.Minimized;
            WindowState = new_state;
            this.BringToFront();
        }

        // runs on the Main Thread: the selected job, its tasks sent and answered in turn
        private void MainThread_DoWork()
        {
            // All job parameters were set up on the UI thread in Event_Execute; this method reads
            // no controls.
            status_log.Add("MainThread_DoWork()");
            // The result is stored on event_mgr and read in Event_PostExecution once the worker
            // completes.
            event_mgr.success = dg_port.Job_Execute();
        }

        // called from Main Thread when ReportProgress is invoked
        private void MainThread_ProgressChanged()
            {
            }
        /// <summary>
        /// Runs after MainThread_DoWork has returned, so event_mgr.success is final when
        /// Event_PostExecution reads it.
        /// </summary>
        private void MainThread_RunWorkerCompleted()
        {
            status_log.Add("MainThread_RunWorkerCompleted()");
            Event_PostExecution();
        }
    }
}
