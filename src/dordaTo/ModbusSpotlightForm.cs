/*
 * Reads a block of consecutive holding registers from a slave over Modbus TCP or RTU and lists
 * each value in decimal and hex. Read_Start checks the typed range, fills read_addrs and the
 * polling flag, then hands the master picked by protocol_comboBox to the BackgroundWorker. The
 * worker runs one read task per pass, waits for the master to leave BUSY and reports the task to
 * the UI thread, where Values_Show redraws the grid and the counts; a poll repeats this until
 * Stop. GUI_UpdateBasedOnMode locks the inputs while the worker runs, and the form will not close
 * until it ends.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

//---------------------------------------
namespace dordaTo
{
    /// <summary>
    /// Modbus Spotlight (tool 7100): reads a range of holding registers from any Modbus slave, over
    /// Modbus TCP or Modbus RTU, once or over and over, and lists the values. Each protocol has its
    /// own ImacSlimModbusMaster, whose EasyModbusClient keeps the port settings and the log; a read
    /// is one ISMM_READ_DATAREGS_TASK_ITEM run by it.
    /// </summary>
    public partial class ModbusSpotlightForm : Form
    {
        //--------------------------------
        // System Variables
        //--------------------------------
        private StatusLog           status_log;

        /// <summary>
        /// Window title, and the name handed to the status log, both masters and the config file.
        /// </summary>
        string                      tool_name_full;
        private ConfigFile          cfg_file;
        private Utils               utils;
        private DGV                 dgv;
        /// <summary>
        /// One master per protocol, in the order of protocol_comboBox: TCP, then RTU.
        /// </summary>
        private ImacSlimModbusMaster[] modbus_masters;
        /// <summary>
        /// Runs the reads off the UI thread, reports each finished read through ProgressChanged and
        /// can be cancelled, which only a poll uses.
        /// </summary>
        private BackgroundWorker    Thread1;

        /// <summary>
        /// Register addresses of the current read, e.g. start 100 with count 3 gives 100, 101, 102.
        /// Filled on the UI thread before the worker starts, then only read by the worker while it
        /// runs.
        /// </summary>
        private List<int>           read_addrs;
        /// <summary>
        /// Set by Read_Start before the worker starts; the worker keeps looping while it is true
        /// and no cancel is pending.
        /// </summary>
        private bool                polling;
        /// <summary>
        /// Reads that succeeded and failed since the last Read_Start, counted in Values_Show on the
        /// UI thread.
        /// </summary>
        private int                 read_count;
        private int                 fail_count;

        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel;
        private System.Windows.Forms.ComboBox protocol_comboBox;
        private System.Windows.Forms.Button   port_button;
        private System.Windows.Forms.Button   port_log_button;
        private System.Windows.Forms.Button   status_log_button;
        private System.Windows.Forms.Label    start_reg_label;
        private System.Windows.Forms.TextBox  start_reg_textBox;
        private System.Windows.Forms.Label    count_label;
        private System.Windows.Forms.TextBox  count_textBox;
        private System.Windows.Forms.Button   read_button;
        private System.Windows.Forms.Button   poll_button;
        private System.Windows.Forms.Label    result_label;
        private DataGridView                  values_dgv;

        private System.ComponentModel.IContainer components;

        // Pause between the reads of a poll
        private const int POLL_INTERVAL_MS  = 500;


        //--------------------------------
        /// <summary>
        /// Form constructor
        /// </summary>
        //--------------------------------
        public ModbusSpotlightForm(GlobalStruct global_struct)
        {
            // The controls must exist first, since Constructor fills the grid columns and sets the
            // protocol index and texts.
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
            if (disposing)
            {
                // Destructor sits in try so that base.Dispose still runs if saving or disposing a
                // member throws.
                try
                {
                    // Runs before components and the controls are disposed, so Config_Save can
                    // still read the combo box and text boxes.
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
            dgv                   = new DGV();

            status_log            = new StatusLog(tool_name_full, 1000);
            status_log.Add("Modbus Spotlight Startup");

            // Any slave: the settings are the user's, with the config forms' own defaults
            modbus_masters        = new ImacSlimModbusMaster[]
            {
                new ImacSlimModbusMaster(tool_name_full, (EthernetConfigForm)null, (Ethernet_Config)null, ETHERNET_CFG_LOCKS.NONE),
                new ImacSlimModbusMaster(tool_name_full, (SerialDriverConfigForm)null, (SerialDrv_Config)null, SD_CFG_LOCKS.NONE)
            };

            // Created before GUI_UpdateBasedOnMode is first called, since that reads its IsBusy.
            Thread1               = new BackgroundWorker();
            Thread1.DoWork             += new DoWorkEventHandler(Thread1_DoWork);
            Thread1.ProgressChanged    += new ProgressChangedEventHandler(Thread1_ProgressChanged);
            Thread1.RunWorkerCompleted += new RunWorkerCompletedEventHandler(Thread1_RunWorkerCompleted);
            Thread1.WorkerReportsProgress      = true;
            Thread1.WorkerSupportsCancellation = true;

            // Values_Show adds each row's cells in this order: register, decimal value, hex.
            dgv.Columns_Text_Create(values_dgv, new string[] { "Register", "Value", "Hex" });

            cfg_file              = new ConfigFile(tool_name_full);
            // Needs the protocol_comboBox items from InitializeComponent, because it picks the
            // selected index among them.
            Config_Load();

            GUI_UpdateBasedOnMode();

            utils.Control_DoubleBuffering_Enable(values_dgv);

            utils.AutoScale_Form(this);
        }

        //--------------------------------
        /// <summary>
        /// System Destructor - Cleanup function for controls
        /// </summary>
        //--------------------------------
        void Destructor()
        {
            // Saved before cfg_file is disposed just below; swapping the two would lose the
            // settings.
            Config_Save();

            if (cfg_file != null)
                cfg_file.Dispose();

            if (modbus_masters != null)
            {
                // Both masters are disposed, including the one for the protocol not in use.
                foreach (ImacSlimModbusMaster master in modbus_masters)
                    master.Dispose();
            }

            if (Thread1 != null)
                Thread1.Dispose();

            if (status_log != null)
                status_log.Dispose();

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
            cfg_file.ReadKeysForm(this);

            // A stored index outside the items, e.g. -1 when nothing was selected, falls back to 0
            // (TCP), so modbus_masters[SelectedIndex] stays in range.
            int protocol_index    = cfg_file.ReadKeyInt("cfg_protocol_comboBox", 0);
            if ((protocol_index >= 0) && (protocol_index < protocol_comboBox.Items.Count))
                protocol_comboBox.SelectedIndex = protocol_index;
            else
                protocol_comboBox.SelectedIndex = 0;

            // Kept as text, so an invalid value comes back as typed and is only refused at the
            // next Read_Start.
            start_reg_textBox.Text = cfg_file.ReadKeyStr("cfg_start_reg_textBox", "0");
            count_textBox.Text    = cfg_file.ReadKeyStr("cfg_count_textBox", "10");
        }

        //--------------------------------
        /// <summary>
        /// save config variables
        /// </summary>
        //--------------------------------
        private void Config_Save()
        {
            cfg_file.WriteKeysForm(this);

            cfg_file.WriteKeyInt("cfg_protocol_comboBox", protocol_comboBox.SelectedIndex);
            cfg_file.WriteKeyStr("cfg_start_reg_textBox", start_reg_textBox.Text);
            cfg_file.WriteKeyStr("cfg_count_textBox", count_textBox.Text);

            cfg_file.SaveToFile();
        }

        //--------------------------------
        /// <summary>
        /// Starts the reads of the register range typed in: one, or one every POLL_INTERVAL_MS until
        /// Stop. A start register and count that make no range within 0 to 65535 read nothing.
        /// </summary>
        //--------------------------------
        private void Read_Start(bool _polling)
        {
            int start_reg         = 0;
            int count             = 0;

            // Example: start 65530 with count 6 ends at register 65535 and passes (65530 + 6 =
            // 65536); count 7 gives 65537 and is refused. A count below 1 or text that is not a
            // base-10 number is refused too.
            if ((Utils.StringTo_Int32(start_reg_textBox.Text, 10, ref start_reg) == false) || (start_reg < 0) ||
                (Utils.StringTo_Int32(count_textBox.Text, 10, ref count) == false) || (count < 1) || ((start_reg + count) > 65536))
            {
                result_label.Text = "Enter a start register (0 to 65535) and a count that stays within them";
                return;
            }

            // A new list each time, so a list a finished worker used is not changed in place.
            read_addrs            = new List<int>();
            for (int i = 0; i < count; i++)
            {
                read_addrs.Add(start_reg + i);
            }

            polling               = _polling;
            read_count            = 0;
            fail_count            = 0;
            status_log.Add("Read_Start() " + protocol_comboBox.Text + ", Start " + start_reg + ", Count " + count + (polling ? ", Poll" : ""));

            // The worker gets the master of the current protocol as its argument. Read is disabled
            // and Poll becomes Stop while the worker runs, so this call is only reached when it is
            // idle.
            Thread1.RunWorkerAsync(modbus_masters[protocol_comboBox.SelectedIndex]);
            // Called after RunWorkerAsync, so IsBusy is already true and the inputs lock.
            GUI_UpdateBasedOnMode();
        }

        //--------------------------------
        /// <summary>
        /// The values of one read, by register; a read that failed lists none
        /// </summary>
        //--------------------------------
        private void Values_Show(ISMM_READ_DATAREGS_TASK_ITEM read_task_item)
        {
            // Runs on the UI thread through ProgressChanged, so the counters and the controls are
            // touched from one thread only.
            if (read_task_item.modbus_success == true)
                read_count++;
            else
                fail_count++;

            // Clears the previous read's rows before listing this one.
            values_dgv.RowCount   = 0;
            foreach (KeyValuePair<int, int> reg in read_task_item.reg_data)
            {
                // The hex column pads to four digits, e.g. 300 shows as 012Ch.
                dgv.Row_AddorInsert(values_dgv, -1, new object[] { reg.Key, reg.Value, string.Format("{0:X4}h", reg.Value) });
            }

            // Example: three good reads and then a failed one shows "FAIL - see the Port Log
            // Reads : 3   Fails : 1".
            result_label.Text     = ((read_task_item.modbus_success == true) ? "OK" : "FAIL - see the Port Log")
                                  + "   Reads : " + read_count + "   Fails : " + fail_count;
        }

        //--------------------------------
        private void GUI_UpdateBasedOnMode()
        {
            // Called from Read_Start, the Stop click and RunWorkerCompleted; by the time
            // RunWorkerCompleted runs, IsBusy is false again, so the controls unlock.
            bool idle             = (Thread1.IsBusy == false);

            protocol_comboBox.Enabled     = idle;
            port_button.Enabled           = idle;
            start_reg_textBox.Enabled     = idle;
            count_textBox.Enabled         = idle;
            read_button.Enabled           = idle;
            // While busy the same button shows Stop, which poll_button_Click turns into
            // CancelAsync.
            poll_button.Text              = idle ? "Poll" : "Stop";
            // Stop is for a poll; a single read ends by itself
            poll_button.Enabled           = idle || (polling && (Thread1.CancellationPending == false));
        }

        //--------------------------------
        // Thread1 // BackgroundWorker
        //--------------------------------
        private void Thread1_DoWork(object sender, DoWorkEventArgs e)
        {
            // The master comes from the argument, so the worker thread never reads
            // protocol_comboBox, a control owned by the UI thread.
            ImacSlimModbusMaster master = (ImacSlimModbusMaster)e.Argument;
            ISMM_READ_DATAREGS_TASK_ITEM read_task_item;

            do
            {
                // A new task item on each pass, so the one handed to the UI thread by
                // ReportProgress is never refilled by the next read.
                read_task_item    = new ISMM_READ_DATAREGS_TASK_ITEM(read_addrs);
                master.Tasks_Execute(new ArrayList { read_task_item });
                // Waits in 10 ms steps until the master's Status() leaves BUSY; a Stop during this
                // wait only takes effect once the read has ended.
                while (master.Status() == STATUS.BUSY)
                {
                    System.Threading.Thread.Sleep(10);
                }
                // The progress value is unused; the item travels as UserState to
                // Thread1_ProgressChanged on the UI thread.
                Thread1.ReportProgress(0, read_task_item);

                if (polling == true)
                {
                    // The 500 ms pause is slept in 10 ms slices so a Stop ends it early, e.g. a
                    // Stop 120 ms into the pause skips the remaining 380 ms.
                    for (int ms = 0; (ms < POLL_INTERVAL_MS) && (Thread1.CancellationPending == false); ms += 10)
                    {
                        System.Threading.Thread.Sleep(10);
                    }
                }
            } while ((polling == true) && (Thread1.CancellationPending == false));
        }

        //--------------------------------
        private void Thread1_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            // Runs on the UI thread, where Values_Show may update the grid and the label.
            Values_Show((ISMM_READ_DATAREGS_TASK_ITEM)e.UserState);
        }

        //--------------------------------
        private void Thread1_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // e.Error holds an exception thrown in Thread1_DoWork; the counts are logged and the
            // controls unlocked in either case.
            if (e.Error != null)
            {
                MessageBox.Show("An exception occured in ModbusSpotlightForm::Thread1_DoWork", "ERROR", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            status_log.Add("Reads : " + read_count + ", Fails : " + fail_count);
            GUI_UpdateBasedOnMode();
        }

        //------------------------------------
        // User interaction
        //------------------------------------
        private void read_button_Click(object sender, EventArgs e)
        {
            Read_Start(false);
        }

        //--------------------------------
        private void poll_button_Click(object sender, EventArgs e)
        {
            // Starts a poll when idle; while a read or a poll runs, the button shows Stop and asks
            // the worker to cancel.
            if (Thread1.IsBusy == false)
            {
                Read_Start(true);
            }
            else
            {
                // Only sets CancellationPending; the worker ends after the current read or pause,
                // and RunWorkerCompleted then unlocks the controls.
                Thread1.CancelAsync();
                // With CancellationPending now true this disables Stop, so it cannot be clicked
                // twice.
                GUI_UpdateBasedOnMode();
            }
        }

        //--------------------------------
        private void port_button_Click(object sender, EventArgs e)
        {
            // Each protocol's master keeps its own port settings, so this opens the ones for the
            // protocol shown.
            modbus_masters[protocol_comboBox.SelectedIndex].Gui_Show_ModbusPort();
        }

        //--------------------------------
        private void port_log_button_Click(object sender, EventArgs e)
        {
            modbus_masters[protocol_comboBox.SelectedIndex].Gui_Show_Log();
        }

        //--------------------------------
        private void status_log_button_Click(object sender, EventArgs e)
        {
            status_log.Gui_Show();
        }

        //--------------------------------
        /// <summary>
        /// Form Closing handler: the form stays open while a read or a poll is running
        /// </summary>
        //--------------------------------
        private void ModbusSpotlightForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Refused while busy, so the masters are not disposed while the worker is still using
            // one.
            if (Thread1.IsBusy == true)
            {
                e.Cancel = true;
                MessageBox.Show("This application cannot be closed while the comms is busy\r\n" + "Please STOP the poll first", "Comms is Busy", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }

        //--------------------------------
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.tableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
            this.protocol_comboBox = new System.Windows.Forms.ComboBox();
            this.port_button = new System.Windows.Forms.Button();
            this.port_log_button = new System.Windows.Forms.Button();
            this.status_log_button = new System.Windows.Forms.Button();
            this.start_reg_label = new System.Windows.Forms.Label();
            this.start_reg_textBox = new System.Windows.Forms.TextBox();
            this.count_label = new System.Windows.Forms.Label();
            this.count_textBox = new System.Windows.Forms.TextBox();
            this.read_button = new System.Windows.Forms.Button();
            this.poll_button = new System.Windows.Forms.Button();
            this.result_label = new System.Windows.Forms.Label();
            this.values_dgv = new System.Windows.Forms.DataGridView();
            this.tableLayoutPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.values_dgv)).BeginInit();
            this.SuspendLayout();
            //
            // tableLayoutPanel
            //
            this.tableLayoutPanel.ColumnCount = 4;
            this.tableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 100F));
            this.tableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 100F));
            this.tableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 100F));
            this.tableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel.Controls.Add(this.protocol_comboBox, 0, 0);
            this.tableLayoutPanel.Controls.Add(this.port_button, 1, 0);
            this.tableLayoutPanel.Controls.Add(this.port_log_button, 2, 0);
            this.tableLayoutPanel.Controls.Add(this.status_log_button, 3, 0);
            this.tableLayoutPanel.Controls.Add(this.start_reg_label, 0, 1);
            this.tableLayoutPanel.Controls.Add(this.start_reg_textBox, 1, 1);
            this.tableLayoutPanel.Controls.Add(this.read_button, 2, 1);
            this.tableLayoutPanel.Controls.Add(this.count_label, 0, 2);
            this.tableLayoutPanel.Controls.Add(this.count_textBox, 1, 2);
            this.tableLayoutPanel.Controls.Add(this.poll_button, 2, 2);
            this.tableLayoutPanel.Controls.Add(this.result_label, 0, 3);
            this.tableLayoutPanel.SetColumnSpan(this.result_label, 4);
            this.tableLayoutPanel.Controls.Add(this.values_dgv, 0, 4);
            this.tableLayoutPanel.SetColumnSpan(this.values_dgv, 4);
            this.tableLayoutPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel.Name = "tableLayoutPanel";
            this.tableLayoutPanel.RowCount = 5;
            this.tableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 32F));
            this.tableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 32F));
            this.tableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 32F));
            this.tableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 24F));
            this.tableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            //
            // protocol_comboBox
            //
            this.protocol_comboBox.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.protocol_comboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.protocol_comboBox.Items.AddRange(new object[] { "Modbus TCP", "Modbus RTU" });
            this.protocol_comboBox.Name = "protocol_comboBox";
            //
            // port_button
            //
            this.port_button.Dock = System.Windows.Forms.DockStyle.Fill;
            this.port_button.Name = "port_button";
            this.port_button.Text = "Port Settings";
            this.port_button.Click += new System.EventHandler(this.port_button_Click);
            //
            // port_log_button
            //
            this.port_log_button.Dock = System.Windows.Forms.DockStyle.Fill;
            this.port_log_button.Name = "port_log_button";
            this.port_log_button.Text = "Port Log";
            this.port_log_button.Click += new System.EventHandler(this.port_log_button_Click);
            //
            // status_log_button
            //
            this.status_log_button.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.status_log_button.Size = new System.Drawing.Size(100, 26);
            this.status_log_button.Name = "status_log_button";
            this.status_log_button.Text = "Log";
            this.status_log_button.Click += new System.EventHandler(this.status_log_button_Click);
            //
            // start_reg_label
            //
            this.start_reg_label.Dock = System.Windows.Forms.DockStyle.Fill;
            this.start_reg_label.Name = "start_reg_label";
            this.start_reg_label.Text = "Start Register";
            this.start_reg_label.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            //
            // start_reg_textBox
            //
            this.start_reg_textBox.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.start_reg_textBox.Name = "start_reg_textBox";
            //
            // count_label
            //
            this.count_label.Dock = System.Windows.Forms.DockStyle.Fill;
            this.count_label.Name = "count_label";
            this.count_label.Text = "Count";
            this.count_label.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            //
            // count_textBox
            //
            this.count_textBox.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.count_textBox.Name = "count_textBox";
            //
            // read_button
            //
            this.read_button.Dock = System.Windows.Forms.DockStyle.Fill;
            this.read_button.Name = "read_button";
            this.read_button.Text = "Read";
            this.read_button.Click += new System.EventHandler(this.read_button_Click);
            //
            // poll_button
            //
            this.poll_button.Dock = System.Windows.Forms.DockStyle.Fill;
            this.poll_button.Name = "poll_button";
            this.poll_button.Text = "Poll";
            this.poll_button.Click += new System.EventHandler(this.poll_button_Click);
            //
            // result_label
            //
            this.result_label.Dock = System.Windows.Forms.DockStyle.Fill;
            this.result_label.Name = "result_label";
            this.result_label.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            //
            // values_dgv
            //
            this.values_dgv.AllowUserToAddRows = false;
            this.values_dgv.AllowUserToDeleteRows = false;
            this.values_dgv.ReadOnly = true;
            this.values_dgv.RowHeadersVisible = false;
            this.values_dgv.Dock = System.Windows.Forms.DockStyle.Fill;
            this.values_dgv.Name = "values_dgv";
            //
            // ModbusSpotlightForm
            //
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.ClientSize = new System.Drawing.Size(420, 500);
            this.MinimumSize = new System.Drawing.Size(420, 300);
            this.Controls.Add(this.tableLayoutPanel);
            this.Name = "ModbusSpotlightForm";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.ModbusSpotlightForm_FormClosing);
            this.tableLayoutPanel.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.values_dgv)).EndInit();
            this.ResumeLayout(false);
        }
    }
}
