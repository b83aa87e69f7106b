/*
 * Drives a Modbus RTU controller from a Windows form: it lists the modules found by roll call,
 * reads and writes a module's parameter block by serial number, and reads module status, system
 * status and the controller's version. Each button starts a job. Job_Start runs the
 * BackgroundWorker once, DoWork waits off the UI thread until the port leaves its working status,
 * and the completion hands that status to Job_Manager on the UI thread, which calls the job's step
 * method. A step method sends at most one request and returns true to run the worker again, or
 * calls Job_End and returns false. The steps and the grid handlers share the modules list,
 * selected_module, the command block and the step counters, and the grid's rows follow the list's
 * order as Modules_Show rebuilds it.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

//---------------------------------------
namespace dordaTo
{
    /// <summary>
    /// iMAC Modbus Master (tool 1806): the controller's modules over Modbus RTU (ModbusMasterPort,
    /// slave 1). A roll call lists the modules through the controller's command block, and a
    /// module's parameter block is read and written by its serial number through the same block.
    /// The module data and status registers give each module its status dot, the system registers
    /// the summary, and the FC17 report id the controller version. A job sends one request a step;
    /// the worker waits for the port, and its completion runs the next step.
    /// </summary>
    public partial class ImacModbusMasterForm : Form
    {
        //--------------------------------
        // System Variables
        //--------------------------------
        private StatusLog           status_log;

        /// <summary>
        /// Used as the window title and handed to the status log, the port and the config file when
        /// they are made.
        /// </summary>
        string                      tool_name_full;
        private ConfigFile          cfg_file;
        private Utils               utils;
        private ImacUtils           imac_utils;
        /// <summary>
        /// Helper through which rows are added to both grids.
        /// </summary>
        private DGV                 dgv;
        /// <summary>
        /// Every request goes out through this port, and the worker polls its Status() to learn
        /// when a request has finished.
        /// </summary>
        private ModbusMasterPort    modbus_master_port;
        /// <summary>
        /// Runs once per request. RunWorkerAsync is only called from Job_Start and from
        /// Job_Manager, after the previous run has completed.
        /// </summary>
        private BackgroundWorker    Thread1;

        /// <summary>
        /// After Modules_Show, the list's order is the order of module_dgv's rows;
        /// Module_Row_Update finds a module's row by its list index, so both must stay in step.
        /// </summary>
        private List<IMM_ModuleData>    modules;
        /// <summary>
        /// The module of the grid's current row, whose parms the edit boxes show.
        /// </summary>
        private IMM_ModuleData          selected_module;
        /// <summary>
        /// The command block of the running job, made new at the start of each job; Command_Step
        /// sends its regs_raw and replaces them with the controller's reply.
        /// </summary>
        private IMM_Rc_Rdsn_Wrsn_Ctrl   rc_rdsn_wrsn_ctrl;
        /// <summary>
        /// Register addresses used by the status job and by Sys_Reg to locate each summary value.
        /// </summary>
        private Imac_Modbus_Map_Item    modbus_map;
        /// <summary>
        /// Null until the first status read completes, and Summary_Show skips it while null.
        /// </summary>
        private IMM_Sys_Summary         sys_summary;
        /// <summary>
        /// The registers from map.sys_ctrl_reg to map.cr_state inclusive, as read by the status
        /// job's second request.
        /// </summary>
        private ushort[]                sys_regs;
        /// <summary>
        /// The registers from map.eol_res_series_reg to map.eol_sn_reg inclusive, as read by the
        /// status job's third request.
        /// </summary>
        private ushort[]                eol_regs;
        /// <summary>
        /// Null until a controller version job completes; each page becomes one row of the summary
        /// grid.
        /// </summary>
        private string[]                ctrl_ver_pages;

        /// <summary>
        /// NONE while idle. Any other value disables the job buttons and the grid, and stops the
        /// form from closing.
        /// </summary>
        private MMF_JOB                 job;
        /// <summary>
        /// The step of the running job, reset to 0 by Job_Start; each job gives its steps its own
        /// meaning.
        /// </summary>
        private int                     job_step;
        /// <summary>
        /// The operation in the command block and the step of its handshake.
        /// </summary>
        private int                     cmd_op;
        /// <summary>
        /// Post-incremented by each Command_Step call and reset to 0 by Command_Start.
        /// </summary>
        private int                     cmd_step;
        /// <summary>
        /// Running total of the port's error counter, added to and shown at each Job_End.
        /// </summary>
        private int                     modbus_errors;
        /// <summary>
        /// Set while the edit boxes are filled from the module, so their handlers leave it alone.
        /// </summary>
        private bool                    parms_showing;

        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel;
        private System.Windows.Forms.Button   port_button;
        private System.Windows.Forms.Button   open_port_button;
        private System.Windows.Forms.Button   rollcall_button;
        private System.Windows.Forms.Button   read_status_button;
        private System.Windows.Forms.Button   ctrl_version_button;
        private System.Windows.Forms.Label    sort_label;
        private System.Windows.Forms.ComboBox sort_comboBox;
        private System.Windows.Forms.Button   modbus_log_button;
        private System.Windows.Forms.Button   status_log_button;
        private System.Windows.Forms.Label    port_info_label;
        private System.Windows.Forms.Label    error_count_label;
        private System.Windows.Forms.Label    result_label;
        private DataGridView                  module_dgv;
        private DataGridView                  summary_dgv;
        private System.Windows.Forms.Label    parm_blk_label;
        private System.Windows.Forms.ComboBox parm_blk_comboBox;
        /// <summary>
        /// Four labels and four boxes are made in InitializeComponent; index i holds parm i + 1 of
        /// the block.
        /// </summary>
        private System.Windows.Forms.Label[]  parm_labels;
        private System.Windows.Forms.TextBox[] parm_textBoxes;
        private System.Windows.Forms.Button   read_parms_button;
        private System.Windows.Forms.Button   write_parms_button;

        /// <summary>
        /// Disposed in Dispose after Destructor has run.
        /// </summary>
        private System.ComponentModel.IContainer components;

        //--------------------------------
        // Jobs and registers
        //--------------------------------
        private enum MMF_JOB { NONE, ROLLCALL, READ_PARMS, WRITE_PARMS, READ_STATUS, CTRL_VERSION }

        // The controller answers as Modbus slave 1
        private const int SLAVE_ADDR            = 1;
        // ModbusMasterPort.Status(): working and error
        private const int PORT_STATUS_WORKING   = 6;
        private const int PORT_STATUS_ERROR     = 8;
        // Module data at 0-255 and module status at 256-511, by module address
        private const int MAP_DATA_ADDR         = 0;
        private const int MAP_STATUS_ADDR       = 256;
        /// <summary>
        /// Addresses per table. The status job reads MAP_STATUS_ADDR + MAP_MODULES = 512 registers
        /// from 0 in one request, so data and status arrive together.
        /// </summary>
        private const int MAP_MODULES           = 256;

        // Sort choices, in the order of IMM_SORTBY_OPTION
        private static readonly Sort_ModuleData_Ctrl[] SORT_CTRLS =
        {
            new Sort_ModuleData_Ctrl(IMM_SORTBY_OPTION.ADDR_UP, new[] { IMM_MODULEDATA_VALUEID.ADDR }, new[] { IMM_SORT_ALGO.UP }, "Address"),
            new Sort_ModuleData_Ctrl(IMM_SORTBY_OPTION.SN_DOWN, new[] { IMM_MODULEDATA_VALUEID.SN }, new[] { IMM_SORT_ALGO.DOWN }, "Serial Number"),
            new Sort_ModuleData_Ctrl(IMM_SORTBY_OPTION.TYPE_DOWN__ADDR_UP, new[] { IMM_MODULEDATA_VALUEID.TYPE, IMM_MODULEDATA_VALUEID.ADDR },
                                     new[] { IMM_SORT_ALGO.DOWN, IMM_SORT_ALGO.UP }, "Type, then Address")
        };


        //--------------------------------
        /// <summary>
        /// Form constructor
        /// </summary>
        //--------------------------------
        public ImacModbusMasterForm(GlobalStruct global_struct)
        {
            // The controls must exist first, because Constructor reads parm_textBoxes.Length and
            // fills sort_comboBox.
            InitializeComponent();
            Constructor(global_struct);
        }

        //--------------------------------
        /// <summary>
        /// GUI Element destructor
        /// </summary>
        //--------------------------------
        protected override void Dispose(bool disposing)
        {
            // Destructor saves the config and releases the port and helpers; base.Dispose(true)
            // sits in finally so the form's own resources are still released if Destructor throws.
            if (disposing)
            {
                try
                {
                    Destructor();
                    if (components != null)
                    {
                        components.Dispose();
                    }
                }
                finally
                {
                    base.Dispose(true);
                }
            }
            else
            {
                // Finalizer path: only the base class is disposed, and the managed helpers are
                // left alone.
                base.Dispose(false);
            }
        }

        //--------------------------------
        /// <summary>
        /// System Constructor - Init function for controls
        /// </summary>
        //--------------------------------
        void Constructor(GlobalStruct global_struct)
        {
            tool_name_full        = global_struct.tool_name_full;
            this.Text             = tool_name_full;

            utils                 = new Utils();
            imac_utils            = new ImacUtils();
            dgv                   = new DGV();
            modules               = new List<IMM_ModuleData>();
            modbus_map            = new Imac_Modbus_Map_Item();

            status_log            = new StatusLog(tool_name_full, 1000);
            status_log.Add("Modbus Master Startup");

            // Modbus RTU, 9600 8N1; the port is the user's, picked in the driver's own window
            modbus_master_port    = new ModbusMasterPort(tool_name_full);
            // The baud rate is written with SD_LOCK.ON and the bit protocol with SD_LOCK.OFF, as
            // the driver takes them.
            modbus_master_port.Baudrate_Write(9600, SD_LOCK.ON);
            modbus_master_port.Bitprotocol_Write("8N1", SD_LOCK.OFF);
            modbus_master_port.Txstartdelay_Write(0);
            modbus_master_port.Txchardelay_Write(0);
            // The port may raise this callback off the UI thread, which is why
            // CallBacks_From_Children checks InvokeRequired.
            modbus_master_port.callback_to_parent.add_EventHandler(new CallBackEvent1.delegate1(CallBacks_From_Children));

            // The worker only waits on the port. The completion handler runs each job's logic and
            // touches the controls.
            Thread1               = new BackgroundWorker();
            Thread1.DoWork             += new DoWorkEventHandler(Thread1_DoWork);
            Thread1.RunWorkerCompleted += new RunWorkerCompletedEventHandler(Thread1_RunWorkerCompleted);

            // The columns add themselves to the grid once its window exists
            new Custom_Dgv_TextBoxColumn(module_dgv, "Addr", "addr", 45);
            new Custom_Dgv_TextBoxColumn(module_dgv, "S/N", "sn", 75);
            new Custom_Dgv_TextBoxColumn(module_dgv, "Type", "type", 100);
            new Custom_Dgv_TextBoxColumn(module_dgv, "Sub Type", "sub_type", 120);
            new Custom_Dgv_TextBoxColumn(module_dgv, "HW", "hw", 40);
            new Custom_Dgv_TextBoxColumn(module_dgv, "FW", "fw", 40);
            new Custom_Dgv_TextBoxColumn(module_dgv, "Status", "status", 50);
            new Custom_Dgv_TextBoxColumn(module_dgv, "Data", "data", 120);
            new Custom_Dgv_TextBoxColumn(module_dgv, "Parm Blk", "parm_blk", 60);
            // One column per edit box, named parm1 to parm4, which Module_Row_Update looks up by
            // name.
            for (int i = 0; i < parm_textBoxes.Length; i++)
            {
                new Custom_Dgv_TextBoxColumn(module_dgv, "Parm " + (i + 1), "parm" + (i + 1), 80);
            }

            // Items follow SORT_CTRLS' order, so sort_comboBox.SelectedIndex is used directly as
            // an index into SORT_CTRLS.
            foreach (Sort_ModuleData_Ctrl smc in SORT_CTRLS)
            {
                sort_comboBox.Items.Add(smc.sort_name);
            }

            // Loaded after the sort box is filled, because Config_Load checks the saved index
            // against Items.Count. Setting SelectedIndex there raises
            // sort_comboBox_SelectedIndexChanged, which shows the still-empty list.
            cfg_file              = new ConfigFile(tool_name_full);
            Config_Load();

            // job is still NONE here, so the job buttons start enabled and the parm controls
            // disabled.
            PortInfoLabel_Update();
            GUI_UpdateBasedOnMode();

            utils.Control_DoubleBuffering_Enable(this);
            utils.Control_DoubleBuffering_Enable(module_dgv);

            utils.AutoScale_Form(this);
        }

        //--------------------------------
        /// <summary>
        /// System Destructor - Cleanup function for controls
        /// </summary>
        //--------------------------------
        void Destructor()
        {
            // Saved first, while cfg_file and the controls whose values it writes still exist.
            Config_Save();

            if (cfg_file != null)
                cfg_file.Dispose();

            if (modbus_master_port != null)
            {
                // The port is closed before it is disposed.
                modbus_master_port.Close();
                modbus_master_port.Dispose();
            }

            if (Thread1 != null)
                Thread1.Dispose();

            if (status_log != null)
                status_log.Dispose();

            if (imac_utils != null)
                imac_utils.Dispose();

            if (utils != null)
                utils.Dispose();

            if (dgv != null)
                dgv.Dispose();
        }

        //--------------------------------
        /// <summary>
        /// Load config variables
        /// </summary>
        //--------------------------------
        private void Config_Load()
        {
            // Restores the form's own keys before the tool's keys are read.
            cfg_file.ReadKeysForm(this);

            // Defaults to 0. An index outside the box's range, such as 5 with three items, also
            // falls back to 0.
            int sort_index        = cfg_file.ReadKeyInt("cfg_sort_comboBox", 0);
            if ((sort_index >= 0) && (sort_index < sort_comboBox.Items.Count))
                sort_comboBox.SelectedIndex = sort_index;
            else
                sort_comboBox.SelectedIndex = 0;
        }

        //--------------------------------
        /// <summary>
        /// save config variables
        /// </summary>
        //--------------------------------
        private void Config_Save()
        {
            cfg_file.WriteKeysForm(this);

            // A box with nothing selected is saved as -1, which Config_Load maps back to 0.
            cfg_file.WriteKeyInt("cfg_sort_comboBox", sort_comboBox.SelectedIndex);

            cfg_file.SaveToFile();
        }

        //--------------------------------
        /// <summary>
        /// Jobs: the worker waits for the port to leave working, and its completion hands the port's
        /// status to Job_Manager, which runs the job's next step.
        /// </summary>
        //--------------------------------
        private void Job_Start(MMF_JOB new_job)
        {
            // No running job is checked for; the buttons that call this are disabled by
            // GUI_UpdateBasedOnMode while job is not NONE.
            status_log.Add("Job_Start() " + new_job);
            job                   = new_job;
            job_step              = 0;
            result_label.Text     = "Busy...";
            // Disables the buttons and the grid before the first request, so the selection and the
            // job cannot change under the steps.
            GUI_UpdateBasedOnMode();

            // No request is out yet, so the worker ends at once and its completion runs step 0
            Thread1.RunWorkerAsync();
        }

        //--------------------------------
        private void Job_Manager(int comms_status)
        {
            // Set by the step method: true means a request is out and the worker must wait for it.
            bool request_sent;

            // A request the port gave up on (its retries spent) ends the job
            if (comms_status == PORT_STATUS_ERROR)
            {
                Job_End("FAIL - no valid reply, see the Modbus Log");
                return;
            }

            // A status other than error, such as the one after a good reply, passes to the job's
            // step. On the first call the port has nothing out, so step 0 sends the job's first
            // request.
            switch (job)
            {
                case MMF_JOB.ROLLCALL:      request_sent = Job_RollCall();      break;
                case MMF_JOB.READ_PARMS:    request_sent = Job_ReadParms();     break;
                case MMF_JOB.WRITE_PARMS:   request_sent = Job_WriteParms();    break;
                case MMF_JOB.READ_STATUS:   request_sent = Job_ReadStatus();    break;
                case MMF_JOB.CTRL_VERSION:  request_sent = Job_CtrlVersion();   break;
                // NONE or any unknown job sends nothing, which leaves the worker stopped.
                default:                    request_sent = false;               break;
            }

            // A step that sent no request has ended the job
            if (request_sent == true)
                Thread1.RunWorkerAsync();
        }

        //--------------------------------
        private void Job_End(string result)
        {
            // Logged before job is reset, so the entry names the job that ended.
            status_log.Add(job + " : " + result);
            job                   = MMF_JOB.NONE;

            // The port's counter is cleared as it is read, so each error enters the running total
            // once.
            modbus_errors        += modbus_master_port.ErrorCounter_Get_and_Clear();
            error_count_label.Text = "Modbus Errors : " + modbus_errors;
            result_label.Text     = result;

            // Refreshes the port label and re-enables the controls now that job is NONE.
            PortInfoLabel_Update();
            GUI_UpdateBasedOnMode();
        }

        //--------------------------------
        /// <summary>
        /// The command block handshake, one request a call: write the block, read word 0 until the
        /// controller has cleared the operation byte, read the block back. True while a request of
        /// it is out; false once the reply is unpacked into rc_rdsn_wrsn_ctrl. The handshake is the
        /// one ImacSlimModbusMaster runs, at its register address and timeout.
        /// </summary>
        //--------------------------------
        private bool Command_Step()
        {
            // Each call advances cmd_step by one: calls 1 to 3 send the write, the poll and the
            // read-back, and call 4 unpacks the reply. A command therefore costs three requests
            // and four calls, and Command_Start must run before call 1.
            int reg_addr = ImacSlimModbusMaster.RC_RDSN_WRSN_REG_ADDR;

            switch (cmd_step++)
            {
                case 0:
                    modbus_master_port.Write_MultipleRegisters(SLAVE_ADDR, reg_addr, rc_rdsn_wrsn_ctrl.regs_raw);
                    return true;

                case 1:
                    // The mask 0x00FF covers the low byte of word 0, the byte Command_Start takes
                    // as cmd_op; the port keeps reading until that byte is zero or the timeout
                    // passes.
                    modbus_master_port.Read_HoldingRegister_UntilBitsClear(SLAVE_ADDR, reg_addr, 0x00FF, ImacSlimModbusMaster.RC_RDSN_WRSN_TIMEOUT_MS);
                    return true;

                case 2:
                    // Reads back as many registers as were written.
                    modbus_master_port.Read_HoldingRegisters(SLAVE_ADDR, reg_addr, rc_rdsn_wrsn_ctrl.regs_raw.Length);
                    return true;

                default:
                    // The reply takes the place of the packed request, and Reply_Unpack reads the
                    // fields of the operation held in cmd_op.
                    rc_rdsn_wrsn_ctrl.regs_raw = modbus_master_port.Register_Data_Read();
                    // Bit 0 of word 3 is set when the controller could not carry the command out
                    rc_rdsn_wrsn_ctrl.Reply_Unpack(cmd_op, (rc_rdsn_wrsn_ctrl.regs_raw[3] & 0x0001) != 0);
                    return false;
            }
        }

        //--------------------------------
        private void Command_Start(ushort[] regs_raw)
        {
            // The operation is the low byte of word 0; for example, a word 0 of 0x1203 gives 0x03.
            // cmd_step = 0 makes the next Command_Step send the write.
            cmd_op                = regs_raw[0] & 0xFF;
            cmd_step              = 0;
        }

        //--------------------------------
        /// <summary>
        /// Roll call reset, then roll call next until the controller answers serial number 0
        /// </summary>
        //--------------------------------
        private bool Job_RollCall()
        {
            // Step 0 clears the list and selection, packs a roll call reset and sends its write.
            // The grid keeps its old rows until Modules_Show, which the selection handler
            // tolerates by its index check.
            if (job_step == 0)
            {
                modules.Clear();
                selected_module   = null;
                rc_rdsn_wrsn_ctrl = new IMM_Rc_Rdsn_Wrsn_Ctrl();
                Command_Start(rc_rdsn_wrsn_ctrl.RollCall_Reset());
                job_step          = 1;
                return Command_Step();
            }

            // Calls 2 to 4 of each command pass through here until its reply is unpacked.
            if (Command_Step() == true)
                return true;

            // The failed bit is checked after the reset and after every roll call next.
            if (rc_rdsn_wrsn_ctrl.rc_failed_bit == true)
            {
                Job_End("FAIL - the controller refused the roll call");
                return false;
            }

            // Step 2 answers a roll call next: a module, or serial number 0 at the end
            if (job_step == 2)
            {
                if (rc_rdsn_wrsn_ctrl.sn == 0)
                {
                    Modules_Show();
                    Job_End("Roll Call found " + modules.Count + " module(s)");
                    return false;
                }
                // job_step is still 1 after the reset's reply, so no module is added for it; from
                // then on each non-zero serial number adds one module.
                Module_Add(new IMM_RollCall(rc_rdsn_wrsn_ctrl));
            }

            // A roll call next follows both the reset and each module found, so the job sends next
            // after next until the serial number is 0.
            Command_Start(rc_rdsn_wrsn_ctrl.RollCall_Next());
            job_step              = 2;
            return Command_Step();
        }

        //--------------------------------
        private void Module_Add(IMM_RollCall rc)
        {
            // The module's type number is cast to IMAC_MOD_TYPE to fetch its rules, which give the
            // type name shown in the grid.
            ImacModuleTypeRules imtr = imac_utils.ModuleType_GetInfo((IMAC_MOD_TYPE)rc.type_num);

            rc.rcall_name         = imtr.rcall_name;
            // A type whose sub-type is its hw version (PIM) gives it with the roll call
            if (imtr.sub_type_value_source == ImacSubType_ValueSource.HW_VER)
                rc.sub_type_num   = rc.hw_ver;

            // Modules are added in the order the controller answers, and Modules_Show sorts them
            // afterwards.
            modules.Add(new IMM_ModuleData(rc));
            status_log.Add("Addr " + rc.addr + " : S/N " + rc.sn_plus_gen_str + ", Type " + rc.type_num + ", HW " + rc.hw_ver + ", FW " + rc.fw_ver);
        }

        //--------------------------------
        /// <summary>
        /// Reads the selected module's parm block by its serial number; the values read become the
        /// values to write
        /// </summary>
        //--------------------------------
        private bool Job_ReadParms()
        {
            // The grid and sort box are disabled while a job runs, so selected_module stays the
            // same module on every call of the job.
            IMM_ModuleData md     = selected_module;

            if (job_step == 0)
            {
                rc_rdsn_wrsn_ctrl = new IMM_Rc_Rdsn_Wrsn_Ctrl();
                // Addressed by serial number, block number and generation, so the module's grid
                // address plays no part.
                Command_Start(rc_rdsn_wrsn_ctrl.SN_Read(md.sn, md.parm_block_num, md.generation));
                job_step          = 1;
                return Command_Step();
            }

            if (Command_Step() == true)
                return true;

            // Records the read-back first. Only a good read replaces the values to write and
            // clears must_wrsn; after a failed read the edited values stay.
            Parms_ReadBack_Take(md);
            if (md.rdsn_failed_bit == false)
            {
                md.Copy_ParmsLastRdsn_To_Parms();
                md.must_wrsn      = false;
            }
            Module_Row_Update(md);
            Parm_Boxes_Show();

            if (md.rdsn_failed_bit == true)
                Job_End("FAIL - S/N " + md.sn_plus_gen_str + " did not answer the read");
            else
                Job_End("Read Parm Blk " + md.parm_block_num + " of S/N " + md.sn_plus_gen_str);
            return false;
        }

        //--------------------------------
        /// <summary>
        /// Writes the selected module's parm block by its serial number, then reads it back: a
        /// verifiable parm that reads back other than written fails the write
        /// </summary>
        //--------------------------------
        private bool Job_WriteParms()
        {
            // md.parms holds the values typed into the edit boxes, the ones sent by SN_Write.
            IMM_ModuleData md     = selected_module;
            ushort[] parms        = md.parms;

            switch (job_step)
            {
                // Packs the write, then the Command_Step at the end of the method sends it. The
                // job sends six requests in all: three for the write and three for the verifying
                // read.
                case 0:
                    rc_rdsn_wrsn_ctrl = new IMM_Rc_Rdsn_Wrsn_Ctrl();
                    Command_Start(rc_rdsn_wrsn_ctrl.SN_Write(md.sn, md.parm_block_num, parms[0], parms[1], parms[2], parms[3], md.generation));
                    job_step      = 1;
                    break;

                case 1:
                    if (Command_Step() == true)
                        return true;

                    // A write the module refused ends the job before any read-back, and the row
                    // turns pink through the failed bit.
                    md.wrsn_failed_bit = rc_rdsn_wrsn_ctrl.wrsn_failed_bit;
                    if (md.wrsn_failed_bit == true)
                    {
                        Module_Row_Update(md);
                        Job_End("FAIL - S/N " + md.sn_plus_gen_str + " did not take the write");
                        return false;
                    }
                    md.must_wrsn  = false;

                    // Packs the verifying read of the same block, sent by the Command_Step below.
                    Command_Start(rc_rdsn_wrsn_ctrl.SN_Read(md.sn, md.parm_block_num, md.generation));
                    job_step      = 2;
                    break;

                default:
                    if (Command_Step() == true)
                        return true;

                    Parms_ReadBack_Take(md);
                    Module_Row_Update(md);
                    Parm_Boxes_Show();

                    // After the read-back, the type's rules judge whether the module shows an
                    // error; a verifiable parm that differs from what was written counts as one.
                    if (md.Rollcall_or_WriteSN_or_ReadSN_Error(imac_utils.ModuleType_GetInfo((IMAC_MOD_TYPE)md.type_num)) == true)
                        Job_End("FAIL - Parm Blk " + md.parm_block_num + " of S/N " + md.sn_plus_gen_str + " did not read back as written");
                    else
                        Job_End("Wrote and verified Parm Blk " + md.parm_block_num + " of S/N " + md.sn_plus_gen_str);
                    return false;
            }
            // Sends the first request of the command just packed in step 0 or step 1.
            return Command_Step();
        }

        //--------------------------------
        /// <summary>
        /// Takes the parms of a read by serial number as the module's values read back
        /// </summary>
        //--------------------------------
        private void Parms_ReadBack_Take(IMM_ModuleData md)
        {
            // A failed read leaves parms_last_rdsn and must_rdsn as they were, so the grid keeps
            // showing the last good values.
            md.rdsn_failed_bit    = rc_rdsn_wrsn_ctrl.rdsn_failed_bit;
            if (md.rdsn_failed_bit == false)
            {
                md.Parms_Last_RdSn_Set(rc_rdsn_wrsn_ctrl.Parms_Get());
                md.must_rdsn      = false;
            }
        }

        //--------------------------------
        /// <summary>
        /// Reads the module data and status registers, the system registers and the end of line
        /// registers
        /// </summary>
        //--------------------------------
        private bool Job_ReadStatus()
        {
            Imac_Modbus_Map_Item map = modbus_map;

            // job_step is post-incremented, so each call handles the reply of the request sent by
            // the call before.
            switch (job_step++)
            {
                case 0:
                    // One request covers both tables: registers 0 to 255 are the data and 256 to
                    // 511 the status, indexed by module address.
                    modbus_master_port.Read_HoldingRegisters(SLAVE_ADDR, MAP_DATA_ADDR, MAP_STATUS_ADDR + MAP_MODULES);
                    return true;

                case 1:
                    Modules_Status_Update(modbus_master_port.Register_Data_Read());
                    // The count includes both ends; for example, addresses 10 to 14 give 5
                    // registers. Sys_Reg indexes sys_regs from sys_ctrl_reg.
                    modbus_master_port.Read_HoldingRegisters(SLAVE_ADDR, map.sys_ctrl_reg, map.cr_state - map.sys_ctrl_reg + 1);
                    return true;

                case 2:
                    sys_regs      = modbus_master_port.Register_Data_Read();
                    // Likewise inclusive, and Sys_Reg indexes eol_regs from eol_res_series_reg.
                    modbus_master_port.Read_HoldingRegisters(SLAVE_ADDR, map.eol_res_series_reg, map.eol_sn_reg - map.eol_res_series_reg + 1);
                    return true;

                default:
                    eol_regs      = modbus_master_port.Register_Data_Read();
                    // Built only once both register blocks are in, because Sys_Reg reads from
                    // both.
                    Sys_Summary_Update();
                    Summary_Show();
                    Job_End("Status read, " + modules.Count + " module(s) listed");
                    return false;
            }
        }

        //--------------------------------
        /// <summary>
        /// Each module's data and status; an address on scan where no module was roll called is
        /// listed as an offline module
        /// </summary>
        //--------------------------------
        private void Modules_Status_Update(ushort[] map)
        {
            // The offline modules of the last read are found again below
            modules.RemoveAll(md => md.IsOffline());

            // A module's address is its index into both tables, so addresses must lie in 0 to 255.
            foreach (IMM_ModuleData md in modules)
            {
                md.data           = map[MAP_DATA_ADDR + md.addr];
                md.status         = map[MAP_STATUS_ADDR + md.addr];
            }

            // Address 0 is never scanned. An address with no listed module is added only if its
            // status reads as offline, so unused addresses stay out of the list.
            for (int addr = 1; addr < MAP_MODULES; addr++)
            {
                if (modules.Exists(md => md.addr == addr) == false)
                {
                    IMM_ModuleData offline = new IMM_ModuleData(addr);
                    offline.status = map[MAP_STATUS_ADDR + addr];
                    if (offline.IsOffline() == true)
                        modules.Add(offline);
                }
            }

            // Every module, roll called or offline, derives its simple status for the colour of
            // its dot.
            foreach (IMM_ModuleData md in modules)
            {
                md.SimpleStatus_Update();
            }
            // Sorts and rebuilds the grid, so the offline modules take their sorted places.
            Modules_Show();
        }

        //--------------------------------
        private bool Job_CtrlVersion()
        {
            // Step 0 sends the report id request (function 17). The next call parses the raw reply
            // data.
            if (job_step++ == 0)
            {
                modbus_master_port.Read_ReportId_17(SLAVE_ADDR);
                return true;
            }

            // IMM_Specials splits the reply into version pages; any system summary already read is
            // shown again under them.
            IMM_Specials specials = new IMM_Specials(modbus_master_port.Data_Read());
            ctrl_ver_pages        = specials.ctrl_ver_pages;
            Summary_Show();
            Job_End("Controller Version read");
            return false;
        }

        //--------------------------------
        /// <summary>
        /// The system summary from the registers the map names
        /// </summary>
        //--------------------------------
        private void Sys_Summary_Update()
        {
            // A new summary object replaces the old one whole; every value comes through Sys_Reg
            // from the latest status read.
            Imac_Modbus_Map_Item map = modbus_map;
            IMM_Sys_Summary ss    = new IMM_Sys_Summary();

            ss.sys_status_reg     = Sys_Reg(map.sys_status_reg);
            ss.sys_ctrl_reg       = Sys_Reg(map.sys_ctrl_reg);
            ss.sys_idledctrl_reg  = Sys_Reg(map.sys_idledctrl_reg);
            ss.eol_res_series_reg = Sys_Reg(map.eol_res_series_reg);
            ss.eol_res_shunt_reg  = Sys_Reg(map.eol_res_shunt_reg);
            ss.eol_res_shunt_calc = Sys_Reg(map.eol_res_shunt_calc);
            ss.eol_sn_reg         = Sys_Reg(map.eol_sn_reg);
            ss.eol_offlines_reg   = Sys_Reg(map.eol_offlines_reg);
            ss.eol_clashes_reg    = Sys_Reg(map.eol_clashes_reg);
            ss.onscanbit_total    = Sys_Reg(map.onscanbit_total);
            ss.l1clashbit_total   = Sys_Reg(map.l1clashbit_total);
            ss.globalbit_total    = Sys_Reg(map.globalbit_total);
            ss.l1ownbit_total     = Sys_Reg(map.l1ownbit_total);
            ss.l2ownbittotal      = Sys_Reg(map.l2ownbittotal);
            ss.sysownbit_total    = Sys_Reg(map.sysownbit_total);
            ss.l2clashbit_total   = Sys_Reg(map.l2clashbit_total);
            ss.byteownedbit_total = Sys_Reg(map.byteownedbit_total);
            ss.offlinelbit_total  = Sys_Reg(map.offlinelbit_total);
            ss.clashes_total      = Sys_Reg(map.clashes_total);
            ss.offlines_total     = Sys_Reg(map.offlines_total);
            ss.modules_total      = Sys_Reg(map.modules_total);
            ss.slp_loop_time      = Sys_Reg(map.slp_loop_time);
            ss.l1_line_speed      = Sys_Reg(map.l1_line_speed);
            ss.l1_blocknum        = Sys_Reg(map.l1_blocknum);

            sys_summary           = ss;
        }

        //--------------------------------
        /// <summary>
        /// A register of the system read (from sys_ctrl_reg) or of the end of line read (from
        /// eol_res_series_reg)
        /// </summary>
        //--------------------------------
        private int Sys_Reg(int reg_addr)
        {
            // The end of line block is taken to lie above the system block. For example, if
            // eol_res_series_reg is E, address E + 2 gives eol_regs[2], and any lower address
            // indexes sys_regs from sys_ctrl_reg. Every mapped address must fall inside one of the
            // two ranges read.
            if (reg_addr >= modbus_map.eol_res_series_reg)
                return eol_regs[reg_addr - modbus_map.eol_res_series_reg];

            return sys_regs[reg_addr - modbus_map.sys_ctrl_reg];
        }

        //--------------------------------
        /// <summary>
        /// The controller version pages, then the system summary
        /// </summary>
        //--------------------------------
        private void Summary_Show()
        {
            // Clears the grid and rebuilds it: version pages first, then the summary, each part
            // skipped while null.
            summary_dgv.RowCount = 0;

            if (ctrl_ver_pages != null)
            {
                foreach (string page in ctrl_ver_pages)
                {
                    // Trailing whitespace is trimmed from each page before it is shown.
                    dgv.Row_AddorInsert(summary_dgv, -1, new object[] { "Controller", page.TrimEnd() });
                }
            }

            if (sys_summary != null)
            {
                IMM_Sys_Summary ss = sys_summary;
                // The three control and status registers are shown as four hex digits with an h,
                // so 0x1A2B shows as 1A2Bh; the other values are shown as decimal numbers.
                object[][] rows =
                {
                    new object[] { "System Status",       string.Format("{0:X4}h", ss.sys_status_reg) },
                    new object[] { "System Control",      string.Format("{0:X4}h", ss.sys_ctrl_reg) },
                    new object[] { "Idled Control",       string.Format("{0:X4}h", ss.sys_idledctrl_reg) },
                    new object[] { "EOL Res Series",      ss.eol_res_series_reg },
                    new object[] { "EOL Res Shunt",       ss.eol_res_shunt_reg },
                    new object[] { "EOL Res Shunt Calc",  ss.eol_res_shunt_calc },
                    new object[] { "EOL S/N",             ss.eol_sn_reg },
                    new object[] { "EOL Offlines",        ss.eol_offlines_reg },
                    new object[] { "EOL Clashes",         ss.eol_clashes_reg },
                    new object[] { "Onscan",              ss.onscanbit_total },
                    new object[] { "L1 Clash",            ss.l1clashbit_total },
                    new object[] { "Global",              ss.globalbit_total },
                    new object[] { "L1 Owned",            ss.l1ownbit_total },
                    new object[] { "L2 Owned",            ss.l2ownbittotal },
                    new object[] { "System Owned",        ss.sysownbit_total },
                    new object[] { "L2 Clash",            ss.l2clashbit_total },
                    new object[] { "Byte Owned",          ss.byteownedbit_total },
                    new object[] { "Offline",             ss.offlinelbit_total },
                    new object[] { "Clashes",             ss.clashes_total },
                    new object[] { "Offlines",            ss.offlines_total },
                    new object[] { "Modules",             ss.modules_total },
                    new object[] { "SLP Loop Time",       ss.slp_loop_time },
                    new object[] { "L1 Line Speed",       ss.l1_line_speed },
                    new object[] { "L1 Block",            ss.l1_blocknum }
                };
                foreach (object[] row in rows)
                {
                    dgv.Row_AddorInsert(summary_dgv, -1, row);
                }
            }
        }

        //--------------------------------
        /// <summary>
        /// Sorts by the first value of the sort, then each run of modules equal in it by the next
        /// value, and so on
        /// </summary>
        //--------------------------------
        private static void Modules_Sort(List<IMM_ModuleData> modules, Sort_ModuleData_Ctrl smc)
        {
            // end_idx is inclusive, so an empty list gives -1 and a single module gives 0; both
            // end at once in Modules_Sort_Range.
            SortRange range       = new SortRange();
            range.start_idx       = 0;
            range.end_idx         = modules.Count - 1;

            Modules_Sort_Range(modules, smc, 0, range);
        }

        //--------------------------------
        private static void Modules_Sort_Range(List<IMM_ModuleData> modules, Sort_ModuleData_Ctrl smc, int value_idx, SortRange range)
        {
            // direction 1 keeps CompareTo's order for UP and -1 reverses it for DOWN.
            IMM_MODULEDATA_VALUEID value_id = smc.value_id[value_idx];
            int direction         = (smc.sort_algo[value_idx] == IMM_SORT_ALGO.UP) ? 1 : -1;
            SortRange run;

            // A range of zero or one module is already sorted.
            if (range.end_idx <= range.start_idx)
                return;

            // List.Sort is not stable, so modules equal under the last value of a sort come out in
            // no fixed order.
            modules.Sort(range.start_idx, range.end_idx - range.start_idx + 1,
                         Comparer<IMM_ModuleData>.Create((a, b) => direction * Module_Value_Get(a, value_id).CompareTo(Module_Value_Get(b, value_id))));

            // With no further value to sort by, the runs are left as they are.
            if (value_idx + 1 == smc.value_id.Length)
                return;

            run                   = new SortRange();
            run.start_idx         = range.start_idx;
            // The loop runs to end_idx + 1 so the last run is closed by the i > end_idx test. For
            // example, types sorted down as [5, 5, 3]: at i = 2 the run 0..1 is sorted by address,
            // and at i = 3 the run 2..2 returns at once.
            for (int i = range.start_idx + 1; i <= range.end_idx + 1; i++)
            {
                if ((i > range.end_idx) || (Module_Value_Get(modules[i], value_id) != Module_Value_Get(modules[run.start_idx], value_id)))
                {
                    run.end_idx   = i - 1;
                    Modules_Sort_Range(modules, smc, value_idx + 1, run);
                    run           = new SortRange();
                    run.start_idx = i;
                }
            }
        }

        //--------------------------------
        private static int Module_Value_Get(IMM_ModuleData md, IMM_MODULEDATA_VALUEID value_id)
        {
            switch (value_id)
            {
                // ADDR, and any value id not listed, falls to the default and uses the address.
                case IMM_MODULEDATA_VALUEID.SN:     return md.sn;
                case IMM_MODULEDATA_VALUEID.TYPE:   return md.type_num;
                case IMM_MODULEDATA_VALUEID.GEN:    return md.generation;
                default:                            return md.addr;
            }
        }

        //--------------------------------
        /// <summary>
        /// Sorts the modules as chosen and rebuilds the grid, keeping the selected module current
        /// </summary>
        //--------------------------------
        private void Modules_Show()
        {
            // Held by reference before the rebuild, since clearing the rows can raise
            // SelectionChanged and set selected_module to null.
            IMM_ModuleData keep   = selected_module;
            int keep_idx;

            // SelectedIndex is always valid here, because Config_Load sets it to a value between 0
            // and the item count.
            Modules_Sort(modules, SORT_CTRLS[sort_comboBox.SelectedIndex]);

            module_dgv.RowCount   = 0;
            foreach (IMM_ModuleData md in modules)
            {
                // Rows are added in list order, so Module_Row_Update's IndexOf finds the row just
                // added.
                dgv.Row_AddorInsert(module_dgv, -1);
                Module_Row_Update(md);
            }

            // A module no longer in the list gives -1, and the grid keeps whatever current row it
            // has.
            keep_idx              = modules.IndexOf(keep);
            if (keep_idx != -1)
                module_dgv.CurrentCell = module_dgv.Rows[keep_idx].Cells[0];
            // Called directly so selected_module, the parm boxes and the buttons match the current
            // row even when no event fired.
            module_dgv_SelectionChanged(null, null);
        }

        //--------------------------------
        /// <summary>
        /// The module's grid row: its status dot, its data and parms as its type's rules show them,
        /// and pink where a parm differs from the module's or a read or write failed
        /// </summary>
        //--------------------------------
        private void Module_Row_Update(IMM_ModuleData md)
        {
            // The row index is the module's list index, which relies on the grid having been built
            // from the list in its current order.
            DataGridViewRow row   = module_dgv.Rows[modules.IndexOf(md)];
            ImacModuleTypeRules imtr = imac_utils.ModuleType_GetInfo((IMAC_MOD_TYPE)md.type_num);
            // Rules for the block and sub-type the module now has; index i gives the rule of parm
            // i + 1.
            ImacModuleType_Item[] parm_rules = imac_utils.ModuleTypeItem_GetParmsRules(imtr, md.parm_block_num, md.sub_type_num);
            string sub_type_name;

            row.Cells["addr"].Value       = md.addr;
            row.Cells["sn"].Value         = md.sn_plus_gen_str;
            row.Cells["type"].Value       = md.rcall_name;
            // The sub-type's name, or its number where the type names none
            sub_type_name                 = ImacModuleTypeRules.SubTypeName_Get(imtr, (IMAC_SUB_TYPE)md.sub_type_num);
            row.Cells["sub_type"].Value   = (sub_type_name != "") ? sub_type_name : md.sub_type_num.ToString();
            row.Cells["hw"].Value         = md.hw_ver;
            row.Cells["fw"].Value         = md.fw_ver;
            // Empty for NONE; otherwise the dot character coloured by the status, with the status
            // name as its tool tip.
            row.Cells["status"].Value     = (md.simple_status == SimpleStatus.NONE) ? "" : "\u25CF";
            row.Cells["status"].Style.ForeColor = SimpleStatus_Colour(md.simple_status);
            row.Cells["status"].ToolTipText = md.simple_status.ToString();
            // The data register is formatted by the rules of the type and sub-type.
            row.Cells["data"].Value       = imac_utils.String_FromInt(md.data, imac_utils.ModuleTypeItem_GetRegRules(imtr, md.sub_type_num));
            row.Cells["parm_blk"].Value   = md.parm_block_num;
            // The cells show the last values read from the module, not the edited values to write;
            // those appear only in the edit boxes.
            for (int i = 0; i < md.parms_last_rdsn.Length; i++)
            {
                // Blank until the block has been read
                row.Cells["parm" + (i + 1)].Value = md.must_rdsn ? "" : imac_utils.String_FromInt(md.parms_last_rdsn[i], parm_rules[i]);
            }

            // Color.Empty restores the grid's default back colour.
            row.DefaultCellStyle.BackColor = md.Rollcall_or_WriteSN_or_ReadSN_Error(imtr) ? Color.LightPink : Color.Empty;
        }

        //--------------------------------
        private static Color SimpleStatus_Colour(SimpleStatus simple_status)
        {
            switch (simple_status)
            {
                case SimpleStatus.ONLINE_GREEN:     return Color.Green;
                case SimpleStatus.OFFLINE_RED:      return Color.Red;
                case SimpleStatus.CLASH_ORANGE:     return Color.Orange;
                case SimpleStatus.SYS_OWNED_BLUE:   return Color.Blue;
                case SimpleStatus.L1_OWNED_BLACK:   return Color.Black;
                case SimpleStatus.L2_OWNED_GREY:    return Color.Gray;
                // Color.Empty leaves the cell at its default colour.
                default:                            return Color.Empty;
            }
        }

        //--------------------------------
        /// <summary>
        /// The selected module's parm blocks, and its parms in the edit boxes
        /// </summary>
        //--------------------------------
        private void Parms_Show()
        {
            // Kept set while the block box is filled, so setting SelectedIndex does not run the
            // block handler, which would mark the block unread.
            parms_showing         = true;

            parm_blk_comboBox.Items.Clear();
            if (selected_module != null)
            {
                ImacModuleTypeRules imtr = imac_utils.ModuleType_GetInfo((IMAC_MOD_TYPE)selected_module.type_num);
                // One item per block the type defines, so item index equals block number, and
                // parm_block_num must be below imtr.parm_rules.Length.
                for (int blk = 0; blk < imtr.parm_rules.Length; blk++)
                {
                    parm_blk_comboBox.Items.Add(blk);
                }
                parm_blk_comboBox.SelectedIndex = selected_module.parm_block_num;
            }

            // Cleared before Parm_Boxes_Show, which sets and clears the flag itself.
            parms_showing         = false;
            Parm_Boxes_Show();
        }

        //--------------------------------
        /// <summary>
        /// The parms to write, as the block's rules show them; yellow where a verifiable parm
        /// differs from the value read back
        /// </summary>
        //--------------------------------
        private void Parm_Boxes_Show()
        {
            ImacModuleTypeRules imtr = null;
            ImacModuleType_Item[] parm_rules = null;

            // Keeps parm_textBox_TextChanged from taking the filled-in text as a user edit.
            parms_showing         = true;

            if (selected_module != null)
            {
                imtr              = imac_utils.ModuleType_GetInfo((IMAC_MOD_TYPE)selected_module.type_num);
                parm_rules        = imac_utils.ModuleTypeItem_GetParmsRules(imtr, selected_module.parm_block_num, selected_module.sub_type_num);
            }

            for (int i = 0; i < parm_textBoxes.Length; i++)
            {
                // With no module, or a block not yet read, the boxes are blank and read-only. The
                // labels take their rules' names only when a module is selected.
                if ((selected_module == null) || (selected_module.must_rdsn == true))
                {
                    parm_labels[i].Text       = (parm_rules == null) ? "Parm " + (i + 1) : parm_rules[i].desc;
                    parm_textBoxes[i].Text    = "";
                    parm_textBoxes[i].ReadOnly = true;
                    parm_textBoxes[i].BackColor = SystemColors.Window;
                }
                else
                {
                    parm_labels[i].Text       = parm_rules[i].desc;
                    // Shows md.parms, the values to write, formatted by the parm's rule.
                    parm_textBoxes[i].Text    = imac_utils.String_FromInt(selected_module.parms[i], parm_rules[i]);
                    parm_textBoxes[i].ReadOnly = (parm_rules[i].editable == false);
                    parm_textBoxes[i].BackColor = Parm_HasChanged(i, imtr) ? Color.Yellow : SystemColors.Window;
                }
            }

            parms_showing         = false;
        }

        //--------------------------------
        private bool Parm_HasChanged(int parm_idx, ImacModuleTypeRules imtr)
        {
            switch (parm_idx)
            {
                // Indices 0 to 3 map to parm 1 to parm 4; any higher index falls to parm 4.
                case 0:     return selected_module.Parm1_HasChanged(imtr);
                case 1:     return selected_module.Parm2_HasChanged(imtr);
                case 2:     return selected_module.Parm3_HasChanged(imtr);
                default:    return selected_module.Parm4_HasChanged(imtr);
            }
        }

        //--------------------------------
        /// <summary>
        /// The driver's port info; its "+f" marker turns the label red
        /// </summary>
        //--------------------------------
        private void PortInfoLabel_Update()
        {
            string port_info = modbus_master_port.Basic_Port_Info();

            // The marker is taken out of the shown text.
            if (port_info.Contains("+f"))
            {
                port_info = port_info.Replace("+f", "");
                port_info_label.ForeColor = Color.Red;
            }
            else
            {
                port_info_label.ForeColor = Color.Black;
            }
            port_info_label.Text  = port_info;
        }

        //--------------------------------
        /// <summary>
        /// The port's configuration or status changed
        /// </summary>
        //--------------------------------
        public void CallBacks_From_Children(object obj)
        {
            // BeginInvoke queues the update on the UI thread without waiting for it, so the port's
            // thread is not held up.
            if (InvokeRequired == true)
                BeginInvoke(new MethodInvoker(PortInfoLabel_Update));
            else
                PortInfoLabel_Update();
        }

        //--------------------------------
        private void GUI_UpdateBasedOnMode()
        {
            bool idle             = (job == MMF_JOB.NONE);
            // The commands address a module by serial number, so a module with serial number 0
            // cannot be read or written.
            bool module_readable  = idle && (selected_module != null) && (selected_module.sn != 0);

            port_button.Enabled           = idle;
            open_port_button.Enabled      = idle;
            rollcall_button.Enabled       = idle;
            read_status_button.Enabled    = idle;
            ctrl_version_button.Enabled   = idle;
            sort_comboBox.Enabled         = idle;
            module_dgv.Enabled            = idle;
            parm_blk_comboBox.Enabled     = module_readable;
            read_parms_button.Enabled     = module_readable;
            // A block is written once read, and once a parm of it is changed
            write_parms_button.Enabled    = module_readable && (selected_module.must_rdsn == false) && (selected_module.must_wrsn == true);
        }

        //--------------------------------
        // Thread1 // BackgroundWorker
        //--------------------------------
        private void Thread1_DoWork(object sender, DoWorkEventArgs e)
        {
            // Runs on a pool thread and polls the port every 10 ms. There is no timeout here, so
            // the wait ends only when the port's own handling ends the request.
            int comms_status      = modbus_master_port.Status();

            while (comms_status == PORT_STATUS_WORKING)
            {
                System.Threading.Thread.Sleep(10);
                comms_status      = modbus_master_port.Status();
            }
            // The final status is already held in comms_status, so forcing the port idle does not
            // lose the result Job_Manager receives.
            modbus_master_port.Status_Force_Idle();

            e.Result              = comms_status;
        }

        //--------------------------------
        private void Thread1_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // Runs on the UI thread. IsBusy is already false when this handler runs, so
            // Job_Manager may start the worker again from here.
            if (e.Error != null)
            {
                MessageBox.Show("An exception occured in ImacModbusMasterForm::Thread1_DoWork", "ERROR", MessageBoxButtons.OK, MessageBoxIcon.Error);
                Job_End("FAIL");
            }
            else
            {
                // e.Result is the port status DoWork stored.
                Job_Manager((int)e.Result);
            }
        }

        //------------------------------------
        // User interaction
        //------------------------------------
        private void port_button_Click(object sender, EventArgs e)
        {
            // The port and its settings are picked in the driver's own window; its callback then
            // refreshes the port label.
            modbus_master_port.Gui_Show_SerialPort();
        }

        //--------------------------------
        private void open_port_button_Click(object sender, EventArgs e)
        {
            // The outcome goes to the result label and the status log, and the port label is
            // refreshed.
            if (modbus_master_port.Port_Open_Test() == true)
                result_label.Text = "Port open";
            else
                result_label.Text = "FAIL - the port did not open";
            status_log.Add(result_label.Text);
            PortInfoLabel_Update();
        }

        //--------------------------------
        private void rollcall_button_Click(object sender, EventArgs e)
        {
            // Each of these buttons is enabled only while no job runs.
            Job_Start(MMF_JOB.ROLLCALL);
        }

        //--------------------------------
        private void read_status_button_Click(object sender, EventArgs e)
        {
            Job_Start(MMF_JOB.READ_STATUS);
        }

        //--------------------------------
        private void ctrl_version_button_Click(object sender, EventArgs e)
        {
            Job_Start(MMF_JOB.CTRL_VERSION);
        }

        //--------------------------------
        private void read_parms_button_Click(object sender, EventArgs e)
        {
            // Enabled only while a module with a non-zero serial number is selected.
            Job_Start(MMF_JOB.READ_PARMS);
        }

        //--------------------------------
        private void write_parms_button_Click(object sender, EventArgs e)
        {
            Job_Start(MMF_JOB.WRITE_PARMS);
        }

        //--------------------------------
        private void modbus_log_button_Click(object sender, EventArgs e)
        {
            modbus_master_port.Gui_Show_Log();
        }

        //--------------------------------
        private void status_log_button_Click(object sender, EventArgs e)
        {
            status_log.Gui_Show();
        }

        //--------------------------------
        private void sort_comboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Also raised when Config_Load sets the saved index, and by the user only while idle,
            // since the box is disabled during jobs.
            Modules_Show();
        }

        //--------------------------------
        private void module_dgv_SelectionChanged(object sender, EventArgs e)
        {
            // Rows are added one by one, so a row can be current before its module is listed
            if ((module_dgv.CurrentRow == null) || (module_dgv.CurrentRow.Index >= modules.Count))
                selected_module   = null;
            else
                selected_module   = modules[module_dgv.CurrentRow.Index];

            // Refills the block box and edit boxes for the new module, then updates the buttons.
            Parms_Show();
            GUI_UpdateBasedOnMode();
        }

        //--------------------------------
        private void parm_blk_comboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Ignored while Parms_Show fills the box or when no module is selected.
            if ((parms_showing == true) || (selected_module == null))
                return;

            // The parms held are those of the block before: the new block is read before a write
            selected_module.parm_block_num = parm_blk_comboBox.SelectedIndex;
            // must_rdsn blanks the boxes and the row's parm cells; must_wrsn false keeps Write
            // disabled until the new block has been read.
            selected_module.must_rdsn     = true;
            selected_module.must_wrsn     = false;
            Module_Row_Update(selected_module);
            Parm_Boxes_Show();
            GUI_UpdateBasedOnMode();
        }

        //--------------------------------
        /// <summary>
        /// A parm typed in as its rule reads it becomes the value to write; text it does not read
        /// turns the box pink and leaves the value as it was
        /// </summary>
        //--------------------------------
        private void parm_textBox_TextChanged(object sender, EventArgs e)
        {
            // The box's position in parm_textBoxes is the parm's index into the block's rules and
            // into md.parms.
            int parm_idx          = Array.IndexOf(parm_textBoxes, sender);
            ImacModuleTypeRules imtr;
            ImacModuleType_Item item;
            int value             = 0;
            bool value_ok;

            // Ignored while Parm_Boxes_Show fills the boxes, so showing values never marks them as
            // edited.
            if ((parms_showing == true) || (selected_module == null))
                return;

            imtr                  = imac_utils.ModuleType_GetInfo((IMAC_MOD_TYPE)selected_module.type_num);
            // The rule of this parm in the module's current block and sub-type decides how the
            // text is read.
            item                  = imac_utils.ModuleTypeItem_GetParmsRules(imtr, selected_module.parm_block_num, selected_module.sub_type_num)[parm_idx];
            unsafe
            {
                // Int32_FromString writes the parsed number through the pointer to the local value
                // and returns whether the text was read.
                value_ok          = imac_utils.Int32_FromString(parm_textBoxes[parm_idx].Text, item, &value);
            }

            if (value_ok == true)
            {
                // The cast keeps the low 16 bits, so a parsed -1 is stored as 65535.
                selected_module.parms[parm_idx] = (ushort)value;
                // Together with must_rdsn false, this enables Write in GUI_UpdateBasedOnMode.
                selected_module.must_wrsn = true;
                parm_textBoxes[parm_idx].BackColor = Parm_HasChanged(parm_idx, imtr) ? Color.Yellow : SystemColors.Window;
            }
            else
            {
                // md.parms keeps its previous value, so a write sends the last text that parsed.
                parm_textBoxes[parm_idx].BackColor = Color.LightPink;
            }
            GUI_UpdateBasedOnMode();
        }

        //--------------------------------
        /// <summary>
        /// Form Closing handler: the form stays open while a job is running
        /// </summary>
        //--------------------------------
        private void ImacModbusMasterForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            // A running job still has requests out and handlers to run on the form's controls, so
            // closing is cancelled until job is NONE.
            if (job != MMF_JOB.NONE)
            {
                e.Cancel = true;
                MessageBox.Show("This application cannot be closed while the comms is busy\r\n" + "Please wait for the job to end", "Comms is Busy", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }

        //--------------------------------
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.tableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
            this.port_button = new System.Windows.Forms.Button();
            this.open_port_button = new System.Windows.Forms.Button();
            this.rollcall_button = new System.Windows.Forms.Button();
            this.read_status_button = new System.Windows.Forms.Button();
            this.ctrl_version_button = new System.Windows.Forms.Button();
            this.sort_label = new System.Windows.Forms.Label();
            this.sort_comboBox = new System.Windows.Forms.ComboBox();
            this.modbus_log_button = new System.Windows.Forms.Button();
            this.status_log_button = new System.Windows.Forms.Button();
            this.port_info_label = new System.Windows.Forms.Label();
            this.error_count_label = new System.Windows.Forms.Label();
            this.result_label = new System.Windows.Forms.Label();
            this.module_dgv = new System.Windows.Forms.DataGridView();
            this.summary_dgv = new System.Windows.Forms.DataGridView();
            this.parm_blk_label = new System.Windows.Forms.Label();
            this.parm_blk_comboBox = new System.Windows.Forms.ComboBox();
            this.parm_labels = new System.Windows.Forms.Label[4];
            this.parm_textBoxes = new System.Windows.Forms.TextBox[4];
            this.read_parms_button = new System.Windows.Forms.Button();
            this.write_parms_button = new System.Windows.Forms.Button();
            this.tableLayoutPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.module_dgv)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.summary_dgv)).BeginInit();
            this.SuspendLayout();
            //
            // tableLayoutPanel
            //
            this.tableLayoutPanel.ColumnCount = 9;
            for (int col = 0; col < 6; col++)
            {
                this.tableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 100F));
            }
            this.tableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 120F));
            this.tableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 140F));
            this.tableLayoutPanel.Controls.Add(this.port_button, 0, 0);
            this.tableLayoutPanel.Controls.Add(this.open_port_button, 1, 0);
            this.tableLayoutPanel.Controls.Add(this.rollcall_button, 2, 0);
            this.tableLayoutPanel.Controls.Add(this.read_status_button, 3, 0);
            this.tableLayoutPanel.Controls.Add(this.ctrl_version_button, 4, 0);
            this.tableLayoutPanel.Controls.Add(this.sort_label, 5, 0);
            this.tableLayoutPanel.Controls.Add(this.sort_comboBox, 6, 0);
            this.tableLayoutPanel.Controls.Add(this.modbus_log_button, 7, 0);
            this.tableLayoutPanel.Controls.Add(this.status_log_button, 8, 0);
            this.tableLayoutPanel.Controls.Add(this.port_info_label, 0, 1);
            this.tableLayoutPanel.SetColumnSpan(this.port_info_label, 4);
            this.tableLayoutPanel.Controls.Add(this.result_label, 4, 1);
            this.tableLayoutPanel.SetColumnSpan(this.result_label, 3);
            this.tableLayoutPanel.Controls.Add(this.error_count_label, 7, 1);
            this.tableLayoutPanel.SetColumnSpan(this.error_count_label, 2);
            this.tableLayoutPanel.Controls.Add(this.module_dgv, 0, 2);
            this.tableLayoutPanel.SetColumnSpan(this.module_dgv, 7);
            this.tableLayoutPanel.Controls.Add(this.summary_dgv, 7, 2);
            this.tableLayoutPanel.SetColumnSpan(this.summary_dgv, 2);
            this.tableLayoutPanel.SetRowSpan(this.summary_dgv, 3);
            this.tableLayoutPanel.Controls.Add(this.parm_blk_label, 0, 3);
            this.tableLayoutPanel.Controls.Add(this.parm_blk_comboBox, 0, 4);
            this.tableLayoutPanel.Controls.Add(this.read_parms_button, 5, 4);
            this.tableLayoutPanel.Controls.Add(this.write_parms_button, 6, 4);
            this.tableLayoutPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel.Name = "tableLayoutPanel";
            this.tableLayoutPanel.RowCount = 5;
            this.tableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 32F));
            this.tableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 24F));
            this.tableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 24F));
            this.tableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 32F));
            //
            // port_button
            //
            this.port_button.Dock = System.Windows.Forms.DockStyle.Fill;
            this.port_button.Name = "port_button";
            this.port_button.Text = "Port Settings";
            this.port_button.Click += new System.EventHandler(this.port_button_Click);
            //
            // open_port_button
            //
            this.open_port_button.Dock = System.Windows.Forms.DockStyle.Fill;
            this.open_port_button.Name = "open_port_button";
            this.open_port_button.Text = "Open Port";
            this.open_port_button.Click += new System.EventHandler(this.open_port_button_Click);
            //
            // rollcall_button
            //
            this.rollcall_button.Dock = System.Windows.Forms.DockStyle.Fill;
            this.rollcall_button.Name = "rollcall_button";
            this.rollcall_button.Text = "Roll Call";
            this.rollcall_button.Click += new System.EventHandler(this.rollcall_button_Click);
            //
            // read_status_button
            //
            this.read_status_button.Dock = System.Windows.Forms.DockStyle.Fill;
            this.read_status_button.Name = "read_status_button";
            this.read_status_button.Text = "Read Status";
            this.read_status_button.Click += new System.EventHandler(this.read_status_button_Click);
            //
            // ctrl_version_button
            //
            this.ctrl_version_button.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ctrl_version_button.Name = "ctrl_version_button";
            this.ctrl_version_button.Text = "Ctrl Version";
            this.ctrl_version_button.Click += new System.EventHandler(this.ctrl_version_button_Click);
            //
            // sort_label
            //
            this.sort_label.Dock = System.Windows.Forms.DockStyle.Fill;
            this.sort_label.Name = "sort_label";
            this.sort_label.Text = "Sort";
            this.sort_label.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            //
            // sort_comboBox
            //
            this.sort_comboBox.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.sort_comboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.sort_comboBox.Name = "sort_comboBox";
            this.sort_comboBox.SelectedIndexChanged += new System.EventHandler(this.sort_comboBox_SelectedIndexChanged);
            //
            // modbus_log_button
            //
            this.modbus_log_button.Dock = System.Windows.Forms.DockStyle.Fill;
            this.modbus_log_button.Name = "modbus_log_button";
            this.modbus_log_button.Text = "Modbus Log";
            this.modbus_log_button.Click += new System.EventHandler(this.modbus_log_button_Click);
            //
            // status_log_button
            //
            this.status_log_button.Dock = System.Windows.Forms.DockStyle.Fill;
            this.status_log_button.Name = "status_log_button";
            this.status_log_button.Text = "Log";
            this.status_log_button.Click += new System.EventHandler(this.status_log_button_Click);
            //
            // port_info_label
            //
            this.port_info_label.Dock = System.Windows.Forms.DockStyle.Fill;
            this.port_info_label.Name = "port_info_label";
            this.port_info_label.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            //
            // result_label
            //
            this.result_label.Dock = System.Windows.Forms.DockStyle.Fill;
            this.result_label.Name = "result_label";
            this.result_label.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            //
            // error_count_label
            //
            this.error_count_label.Dock = System.Windows.Forms.DockStyle.Fill;
            this.error_count_label.Name = "error_count_label";
            this.error_count_label.Text = "Modbus Errors : 0";
            this.error_count_label.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            //
            // module_dgv
            //
            this.module_dgv.AllowUserToAddRows = false;
            this.module_dgv.AllowUserToDeleteRows = false;
            this.module_dgv.ReadOnly = true;
            this.module_dgv.RowHeadersVisible = false;
            this.module_dgv.MultiSelect = false;
            this.module_dgv.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.module_dgv.Dock = System.Windows.Forms.DockStyle.Fill;
            this.module_dgv.Name = "module_dgv";
            this.module_dgv.SelectionChanged += new System.EventHandler(this.module_dgv_SelectionChanged);
            //
            // summary_dgv
            //
            this.summary_dgv.AllowUserToAddRows = false;
            this.summary_dgv.AllowUserToDeleteRows = false;
            this.summary_dgv.ReadOnly = true;
            this.summary_dgv.RowHeadersVisible = false;
            this.summary_dgv.ColumnCount = 2;
            this.summary_dgv.Columns[0].Name = "Summary";
            this.summary_dgv.Columns[1].Name = "Value";
            this.summary_dgv.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
            this.summary_dgv.Dock = System.Windows.Forms.DockStyle.Fill;
            this.summary_dgv.Name = "summary_dgv";
            //
            // parm_blk_label
            //
            this.parm_blk_label.Dock = System.Windows.Forms.DockStyle.Fill;
            this.parm_blk_label.Name = "parm_blk_label";
            this.parm_blk_label.Text = "Parm Block";
            this.parm_blk_label.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
            //
            // parm_blk_comboBox
            //
            this.parm_blk_comboBox.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.parm_blk_comboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.parm_blk_comboBox.Name = "parm_blk_comboBox";
            this.parm_blk_comboBox.SelectedIndexChanged += new System.EventHandler(this.parm_blk_comboBox_SelectedIndexChanged);
            //
            // parm_labels, parm_textBoxes: parm 1 to 4 of the block, under their rules' names
            //
            for (int i = 0; i < this.parm_textBoxes.Length; i++)
            {
                this.parm_labels[i] = new System.Windows.Forms.Label();
                this.parm_labels[i].Dock = System.Windows.Forms.DockStyle.Fill;
                this.parm_labels[i].Name = "parm" + (i + 1) + "_label";
                this.parm_labels[i].TextAlign = System.Drawing.ContentAlignment.BottomLeft;
                this.tableLayoutPanel.Controls.Add(this.parm_labels[i], i + 1, 3);

                this.parm_textBoxes[i] = new System.Windows.Forms.TextBox();
                this.parm_textBoxes[i].Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
                this.parm_textBoxes[i].Name = "parm" + (i + 1) + "_textBox";
                this.parm_textBoxes[i].TextChanged += new System.EventHandler(this.parm_textBox_TextChanged);
                this.tableLayoutPanel.Controls.Add(this.parm_textBoxes[i], i + 1, 4);
            }
            //
            // read_parms_button
            //
            this.read_parms_button.Dock = System.Windows.Forms.DockStyle.Fill;
            this.read_parms_button.Name = "read_parms_button";
            this.read_parms_button.Text = "Read Parms";
            this.read_parms_button.Click += new System.EventHandler(this.read_parms_button_Click);
            //
            // write_parms_button
            //
            this.write_parms_button.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.write_parms_button.Size = new System.Drawing.Size(100, 26);
            this.write_parms_button.Name = "write_parms_button";
            this.write_parms_button.Text = "Write Parms";
            this.write_parms_button.Click += new System.EventHandler(this.write_parms_button_Click);
            //
            // ImacModbusMasterForm
            //
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.ClientSize = new System.Drawing.Size(1100, 600);
            this.MinimumSize = new System.Drawing.Size(1060, 400);
            this.Controls.Add(this.tableLayoutPanel);
            this.Name = "ImacModbusMasterForm";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.ImacModbusMasterForm_FormClosing);
            this.tableLayoutPanel.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.module_dgv)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.summary_dgv)).EndInit();
            this.ResumeLayout(false);
        }
    }
}
