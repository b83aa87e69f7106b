using System;
using System.Drawing;
using System.Windows.Forms;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using EasyModbus;
using Ionic.Zip;

namespace dordaTo
{
    public partial class ImacGM4Form : Form
    {
        #region Private Data Members

        private System.Windows.Forms.Timer timer_250ms;
        private System.Windows.Forms.PictureBox help_pictureBox;
        private System.Windows.Forms.ToolTip toolTip;
        private FolderBrowserDialog userlog_folderBrowserDialog;
        private TabPage tab_sensor_tools;
        private TableLayoutPanel sensor_tools_tlp;
        private Label ref_label;
        private TextBox sensor_raw_a_value_textBox;
        private TextBox sensor_cal_value_textBox;
        private Label label9;
        private Label label11;
        private Label label10;
        private NumericUpDown sensor_zero_offset_numericUpDown;
        private NumericUpDown sensor_gradient_numericUpDown;
        private Button cal_chart_show_button;
        private Button raw_a_chart_show_button;
        private RadioButton sensor_cal_sim_radioButton;
        private RadioButton sensor_cal_module_radioButton;
        private TextBox sensor_gradient_textBox;
        private TextBox sensor_zero_offset_textBox;
        private Label label5;
        private TextBox sensor_ref_textBox;
        private TextBox sensor_gradient_encoded_textBox;
        private Panel panel2;
        private TextBox sensor_intercept_textBox;
        private Label label12;
        private NumericUpDown sensor_intercept_numericUpDown;
        private Panel panel1;
        private Button ref_start_button;
        private ComboBox ref_src_comboBox;
        private System.Windows.Forms.Timer reference_timer;
        private Label ref_error_label;
        private Button ref_scale_button;
        private Button ref_zero_button;
        private Button ref_cfg_button;
        private Button gradient_calc_button;
        private Label label7;
        private Button sensor_stats_reset_button;
        private TextBox sensor_stats_textBox;
        private TableLayoutPanel main_tlp;
        private TableLayoutPanel header_tlp;
        private Button gm4s_find_button;
        private ComboBox gm4s_found_comboBox;
        private GroupBox focus_groupBox;
        private CheckBox sensors_all_checkBox;
        private CheckBox sensor_5_checkBox;
        private CheckBox sensor_4_checkBox;
        private CheckBox sensor_3_checkBox;
        private CheckBox sensor_2_checkBox;
        private CheckBox sensor_1_checkBox;
        private Button read_all_button;
        private Button write_button;
        private CheckBox rg_measure_checkBox;
        private Button read_focused_button;
        private TableLayoutPanel footer_tlp;
        private Button comport_cfg_button;
        private Button comms_detail_button;
        private Button status_detail_button;
        private CheckBox diags_checkBox;
        private DataGridViewTextBoxColumn col_0;
        private DataGridViewTextBoxColumn col_1;
        private DataGridViewTextBoxColumn col_2;
        private DataGridViewTextBoxColumn col_3;
        private DataGridViewTextBoxColumn col_4;
        private DataGridViewTextBoxColumn col_5;
        private DataGridViewTextBoxColumn col_6;
        private DataGridViewTextBoxColumn col_7;
        private Label sensor_tools_num_label;
        private Button zero_calc_button;
        private Label sensor_tools_hdr_label;
        private Button push_cal_factors_button;
        private PictureBox camera_pictureBox;
        private Label date_time_label;
        private Panel panel3;
        private Panel panel4;
        private Label label1;
        private TextBox textBox1;
        private Panel panel5;
        private TabPage tab_field_tools;
        private ComboBox field_tool_comboBox;
        private Button field_tool_load_button;
        private Button cal_change_per_min_show_button;
        private TabPage tab_warnings;
        private Button status_indicator;
        private Label status_label;
        private Label comms_errors_label;

        private Job_Manager job_mgr;
        private Dictionary<GM4_PARM_REF, GM4_Parm_Rules> gm4_parm_rules;
        private Dictionary<Tuple<int, int>, GM4_Data_Item> main_dgv_items;
        private Gui_Manager gui_mgr;
        private Sensor_Tools_Manager sensor_tools_mgr;
        private TableForm warnings_tf;
        private StatusLog status_log;

        private string tool_name_full;
        public Custom_BackgroundWorker tasks_thread;
        private ConfigFile cfg_file;
        private Utils utils;
        private ImacUtils imac_utils;
        private ImacSlimModbusMaster imac_slim_modbus_rtu_master;
        private GM4_Modules_Found gm4_modules_found;
        private HelpForm help_form;

        public EsiUsbPort esi_usb_port;
        #endregion

        private System.Windows.Forms.TabControl main_tab_control;
        private System.Windows.Forms.TabPage tab_parm_mgr;
        private System.Windows.Forms.DataGridView main_dgv;

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        #region Constructors/Destructors

        public ImacGM4Form(GlobalStruct global_struct)
        {
            bool __ctorCalled = false;
            try
            {
                InitializeComponent();
                Constructor(global_struct);
                __ctorCalled = true;
            }
            finally
            {
                if (!__ctorCalled)
                    Dispose(true);
            }
        }

        void
        Form_Destructor()
        {
            Destructor();
            if (components != null) { components.Dispose(); }
            GC.KeepAlive(this);
        }

        private void Constructor(GlobalStruct global_struct)
        {
            tool_name_full = global_struct.tool_name_full;
            this.Text = tool_name_full;

            utils = new Utils();

            Job_Manager_Init();
            Gui_Manager_Action(job_mgr.job);
            Sensor_Tools_Manager_Init();
            References_Init();
            FieldTools_Init();

            status_log = new StatusLog(tool_name_full, 100);
            status_log.Add("Log Started");

            main_dgv_items = new Dictionary<Tuple<int, int>, GM4_Data_Item>();

            gm4_modules_found = new GM4_Modules_Found();
            imac_utils = new ImacUtils();

            Help_Init();
            ImacComms_Init();

            utils.AutoScale_Form(this);

            tasks_thread = new Custom_BackgroundWorker(this,
                                                   TasksThread_DoWork,
                                                   TasksThread_ProgressChanged,
                                                   TasksThread_RunWorkerCompleted);

            cfg_file = new ConfigFile(tool_name_full);

            Config_Load();
            Image_Management_Init();

            MessageBox.Show("Ensure that your Controllers Line Speed is 1000 baud", "iMAC Line Speed", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);

            Warnings_Table_Init();

            job_mgr.job = GM4_JOB.IDLE;
        }

        private void Destructor()
        {
            Config_Save();

            tasks_thread.Custom_AbortRequest();

            var _ = this;

            for (;;) { _.tasks_thread?.Dispose();        break; }
            for (;;) { _.cfg_file?.Dispose();            break; }
            for (;;) { _.status_log?.Dispose();          break; }
            for (;;) { _.utils?.Dispose();               break; }
            for (;;) { _.imac_utils?.Dispose();          break; }
            for (;;) { _.imac_slim_modbus_rtu_master?.Dispose(); break; }
            for (;;) { _.esi_usb_port?.Dispose();        break; }
            for (;;) { (_.job_mgr as IDisposable)?.Dispose(); break; }
            for (;;) { _.sensor_tools_mgr?.Dispose();    break; }

            GC.KeepAlive(this);
        }

        #endregion

        #region Config Management

        private void
        Config_Load()
        {
            cfg_file.ReadKeysForm(this);

            int item_index = 1;
            foreach (var ctrl in focus_groupBox.Controls)
            {
                if (ctrl is CheckBox check_box)
                {
                    var key = $"cfg_focus_checkbox_{item_index.ToString()}";
                    check_box.Checked = cfg_file.ReadKeyBool(key, false);
                    item_index++;
                }
            }
            var src_str = cfg_file.ReadKeyStr("cfg_ref_src_comboBox", "");
            var idx = ref_src_comboBox.FindStringExact(src_str);
            if (idx != -1) { ref_src_comboBox.SelectedIndex = idx; }
            else           { ref_src_comboBox.SelectedIndex = 0; }

            GC.KeepAlive(this);
            return;
        }   // void Config_Load()

        private void
        Config_Save()
        {
            cfg_file.WriteKeysForm(this);

            int item_index = 1;
            foreach (var ctrl in focus_groupBox.Controls)
            {
                if (ctrl is CheckBox check_box)
                {
                    var key = $"cfg_focus_checkbox_{item_index.ToString()}";
                    cfg_file.WriteKeyBool(key, check_box.Checked);
                    item_index++;
                }
            }
            cfg_file.WriteKeyStr("cfg_ref_src_comboBox", ref_src_comboBox.Text);

            cfg_file.SaveToFile();
            GC.KeepAlive(this);
            return;
        }   // void Config_Save()

        #endregion

        #region Job Management

        void
        Job_Manager_Init()
        {
            job_mgr = new Job_Manager();
            job_mgr.focus_items.Sensors_1_to_5_Handles_Get(new CheckBox[] { sensor_1_checkBox, sensor_2_checkBox, sensor_3_checkBox, sensor_4_checkBox, sensor_5_checkBox });
            job_mgr.focus_items.Sensors_all_Handle_Get(sensors_all_checkBox);
            job_mgr.focus_items.Other_Live_Handles_Get(rg_measure_checkBox, diags_checkBox);
            job_mgr.focus_items.callback_to_parent.EventHandler += new CallBackEvent1.delegate1(CallBack_From_Focus_Items);

            GC.KeepAlive(this);
            return;
        }

        private bool
        Job_PreExecutionManagement()
        {
            const bool ALL_OPERATIONS_PASS = true;
            bool job_valid = true;

            // Things that should happen for every task que.
            job_mgr.ismm_read_error_cnt = 0;
            job_mgr.ismm_total_error_cnt = 0;
            CommsErrorLabel_Update();
            status_log.Add("Job_PreExecutionManagement()");
            status_log.Add("...Idle...+s");
            status_log.Add("Busy...+s+c");

            switch (job_mgr.job)
            {
                case GM4_JOB.FIND_GM4S:
                    Gui_Manager_Action(job_mgr.job);
                    status_log.Add("GM4_JOB - FIND GM4's");
                    break;

                case GM4_JOB.READ_ALL:
                    Gui_Manager_Action(job_mgr.job);
                    status_log.Add("GM4_JOB - READ_ALL_ITEMS");
                    Task_DgvItems_MarkAllForReading();
                    break;

                case GM4_JOB.FAST_READ:
                    {
                        Gui_Manager_Action(job_mgr.job);
                        status_log.Add("GM4_JOB - READ_FAST_READ_ITEMS");
                        var marked_for_read = Task_DgvItems_MarkFocusedForReading();
                        Task_DgvItems_ModuleParms_MarkFocusedSensorsCalFactors_ForOneShotReading();
                        if (marked_for_read == false) { status_log.Add("Invalid - Nothing to Fast Read" + "+s+f"); job_valid = false; }
                    }
                    break;

                case GM4_JOB.WRITE_ALL:
                    {
                        Gui_Manager_Action(job_mgr.job);
                        status_log.Add("GM4_JOB - WRITE_ALL_MODIFIED_ITEMS");
                        var marked_for_write = Task_DgvItems_ModuleParms_MarkModifiedForWriting();
                        if (marked_for_write == false) { status_log.Add("Invalid - Nothing to Write" + "+s+f"); job_valid = false; }
                        else if (Main_Dgv_Item_FindParm(GM4_PARM_REF.FAC_PASSWORD).value_in_ui != 51966)
                        {
                            MessageBox.Show("Unable to Write Factory Parameters. You need to enter the factory password", "Missing Factory Password", MessageBoxButtons.OK, MessageBoxIcon.Error);
                            job_valid = false;
                        }
                    }
                    break;

                default:
                    job_valid = false;
                    break;
            }

            if (job_valid == true)
            {
                // Load the specific Tasks for this GM4_JOB
                Tasks_Que_Load();

                // Start Tasks Que
                status_log.Add("Start Thread and execute Que'd Tasks");
                tasks_thread.RunWorkerAsync();
            }
            else
            {
                job_mgr.status = STATUS.IDLE;
                job_mgr.job = GM4_JOB.IDLE;
                job_mgr.ismm_read_error_cnt = 0;
                Gui_Manager_Action(job_mgr.job);
                status_log.Add("ERROR - Process Failed+s+f");
                status_log.Add("Tasks_PreExecutionManagement() - Failed");
            }

            GC.KeepAlive(this);
            return ALL_OPERATIONS_PASS;
        }   // bool Job_PreExecutionManagement()

        private void
        Tasks_Que_Load()
        {
            switch (job_mgr.job)
            {
                case GM4_JOB.FIND_GM4S:
                    job_mgr.Tasks_AddRange_ForJob(new GM4_TASK[] { GM4_TASK.FIND_GM4S });
                    break;

                case GM4_JOB.READ_ALL:
                    job_mgr.Tasks_AddRange_ForJob(new GM4_TASK[] { GM4_TASK.READ_ALL_ITEMS, GM4_TASK.MAIN_DGV_FULL_REFRESH });
                    break;

                case GM4_JOB.FAST_READ:
                    job_mgr.Tasks_AddRange_ForJob(new GM4_TASK[] { GM4_TASK.MARK_FOCUSED_READ_ITEMS, GM4_TASK.READ_FOCUSED_ITEMS, GM4_TASK.MAIN_DGV_CHANGES_ONLY_REFRESH, GM4_TASK.REPEAT_TASKS });
                    break;

                case GM4_JOB.WRITE_ALL:
                    job_mgr.Tasks_AddRange_ForJob(new GM4_TASK[] { GM4_TASK.WRITE_ALL_MODIFIED_ITEMS, GM4_TASK.MAIN_DGV_FULL_REFRESH });
                    break;
            }
            GC.KeepAlive(this);
            return;
        }   // void Tasks_Que_Load()

        private bool
        Job_PostExecutionManagement()
        {
            const bool ALL_OPERATIONS_PASS = true;
            status_log.Add("Tasks_PostExecutionManagement()");

            if (job_mgr.status == STATUS.PASS) { status_log.Add("Complete - Pass+s+p");
                                                 if (job_mgr.job == GM4_JOB.FIND_GM4S) { GM4s_Find_PostProcessing(); }
                                               }
            else if (tasks_thread.Custom_WasAbortRequested() == true) { status_log.Add("ABORTED - User Aborted Process+s"); }
            else                                                      { status_log.Add("ERROR - Process Failed+s+f"); }

            Gui_Manager_Action(GM4_JOB.IDLE);

            if (job_mgr.job == GM4_JOB.FIND_GM4S) { gui_mgr.SelectedModuleChanged_Lock(true); }

            job_mgr.job                   = GM4_JOB.IDLE;
            job_mgr.ismm_read_error_cnt   = 0;
            job_mgr.status                = STATUS.IDLE;
            imac_slim_modbus_rtu_master.Port_Release();

            GC.KeepAlive(this);
            return ALL_OPERATIONS_PASS;
        }   // bool Job_PostExecutionManagement()

        #endregion

        #region Main_DGV_Allocator

        private void
        Main_Dgv_Add_Labels(int _row, int _col, STEP_FOR step_for, string[] labels, ContentAlignment _align, FontBold _bold)
        {
            var idx = 0;
            if (labels.Length > 0)
            {
                do
                {
                    var label = labels[idx];
                    if (label != string.Empty)
                    {
                        var gm4_item = new GM4_Data_Item
                        {
                            value_type = MOD_VALUE_TYPE.LABEL,
                            row = _row,
                            col = _col,
                            label = label,
                            align = _align,
                            bold = _bold
                        };
                        main_dgv_items.Add(new Tuple<int, int>(_row, _col), gm4_item);
                    }
                    if (step_for == STEP_FOR.ROWS) { _row++; }
                    else if (step_for == STEP_FOR.COLS) { _col++; }
                    idx++;
                } while (idx < labels.Length);
            }

            GC.KeepAlive(this);
        }

        private void
        Main_Dgv_Add_Parms(int _row, int _col, STEP_FOR step_for, Enum[] refs, ContentAlignment _align)
        {
            const bool PARM_REF_FOUND = true;

            GM4_Data_Item     gm4_item;
            GM4_Parm_Rules    parm_item = null;

            if (refs.Length > 0)
            {
                var idx = 0;
                do
                {
                    var parm_ref = (GM4_PARM_REF)refs[idx];
                    parm_item = null;
                    if (gm4_parm_rules.TryGetValue(parm_ref, out parm_item) == PARM_REF_FOUND)
                    {
                        gm4_item = new GM4_Data_Item
                        {
                            value_type = MOD_VALUE_TYPE.PARM,
                            row = _row,
                            col = _col,
                            parm_ref = parm_ref,
                            align = _align,

                            parm_blk_idx = parm_item.parm_blk_idx,
                            parm_idx = parm_item.parm_idx,
                            size_bits = parm_item.size_bits,
                            msb_idx = parm_item.msb_idx,
                            lsb_idx = parm_item.lsb_idx,
                            editable = parm_item.editable,
                            verifiable = parm_item.verifiable,
                            is_signed = parm_item.is_signed,
                            imacdata_type = parm_item.imacdata_type,
                            minmax = parm_item.minmax
                        };
                        main_dgv_items.Add(new Tuple<int, int>(_row, _col), gm4_item);
                    }
                    if (step_for == STEP_FOR.ROWS) { _row++; }
                    else if (step_for == STEP_FOR.COLS) { _col++; }
                    idx++;
                } while (idx < refs.Length);
            }

            GC.KeepAlive(this);
        }

        private void
        Main_Dgv_Add_DataRegs(int _row, int _col, STEP_FOR step_for, Enum[] refs, ContentAlignment _align)
        {
            Imac_Module_Item  imac_module_item;
            GM4_Data_Item     gm4_item;

            imac_module_item = gm4_modules_found.selected_module;
            var rslt = imac_utils.ModuleType_GetInfo(imac_module_item.type_num);
            var regs = imac_utils.ModuleTypeItem_GetRegRules(rslt, (int)imac_module_item.sub_type_num);

            if (refs.Length > 0)
            {
                var idx = 0;
                do
                {
                    var dataregref = (GM4_DATAREG_REF)refs[idx];
                    gm4_item = new GM4_Data_Item
                    {
                        value_type = MOD_VALUE_TYPE.REG,
                        row = _row,
                        col = _col,
                        align = _align,
                        editable = false,
                        verifiable = false,

                        data_reg_ref = dataregref,
                        imacdata_type = regs.imacdata_type,
                        scale_factor = regs.scale_factor,
                    };
                    main_dgv_items.Add(new Tuple<int, int>(_row, _col), gm4_item);

                    if (step_for == STEP_FOR.ROWS) { _row++; }
                    else if (step_for == STEP_FOR.COLS) { _col++; }
                    idx++;
                } while (idx < refs.Length);
            }

            GC.KeepAlive(this);
        }
        #endregion

    }
}
