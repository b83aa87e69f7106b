/*
 * Relays keypresses from a Modbus TCP device to a Modbus RTU device through a small window. The
 * run/stop button drives the state field: Shuttle_Start connects both clients and starts Thread1,
 * Shuttle_Stop only asks the worker to cancel, and Thread1_RunWorkerCompleted calls
 * Stopped_Cleanup to disconnect and re-enable the configuration buttons. While running, the worker
 * loop calls Shuttle_Data every pass and updates the error and keypress counters. The UI thread
 * reads those counters in Thread1_ProgressChanged, which also makes the status light blink. The
 * configuration is loaded in the constructor and saved on dispose, and the window refuses to close
 * unless the state is STOPPED.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace dordaTo
{
	public partial class Imac2MimicKeyForm : System.Windows.Forms.Form
	{
		// Data
		private StatusLog								status_log;

		/// <summary>
		/// Full tool name from GlobalStruct, used as the window title and passed to ConfigFile,
		/// StatusLog and both Modbus clients.
		/// </summary>
		private string                                  name;
		private ConfigFile                              cfg_file;

		private Utils                                   utils;
		private EasyModbusClient                        easy_modbus_client_rtu;
		private EthernetConfigForm                      eth_cfg_form;
		private EasyModbusClient                        easy_modbus_client_tcp;
		/// <summary>
		/// Error counters are incremented on the worker thread in Shuttle_Data and shown on the UI
		/// thread in CountersDisplay_Update.
		/// </summary>
		private int                                     rtu_error_count;
		private int                                     tcp_error_count;
		/// <summary>
		/// Sum of both error counters at the last StatusLight_Update, so the light turns red only
		/// when that sum has grown since then.
		/// </summary>
		private int                                     prev_total_error_count;
		/// <summary>
		/// Gates what run_stop_button_Click does and whether Form_Closing lets the window close.
		/// </summary>
		private IMKF_STATE                              state;
		private System.Windows.Forms.Label keypress_cnt_label;
		/// <summary>
		/// Counts keys whose RTU write succeeded.
		/// </summary>
		private int                                     key_press_cnt;
		private TextForm                                help_text_form;
		private System.Windows.Forms.Label rtu_label;
		private System.Windows.Forms.Label tcp_label;
		private System.Windows.Forms.Button rtu_status_log_button;
		private System.Windows.Forms.Button tcp_status_log_button;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Label seperator_line_label1;
		/// <summary>
		/// Tick counter for the status light blink cycle, run in Thread1_ProgressChanged.
		/// </summary>
		private int                                     status_light_timer;
		private System.ComponentModel.BackgroundWorker Thread1;
		private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
		private System.Windows.Forms.Button comport_cfg_button;
		private System.Windows.Forms.Button run_stop_button;
		private System.Windows.Forms.Button ethernet_cfg_button;
		private System.Windows.Forms.Button status_log_button;
		private System.Windows.Forms.Button status_light_button;
		private System.Windows.Forms.Label tcp_error_count_label;
		private System.Windows.Forms.Label rtu_error_count_label;
		private System.Windows.Forms.PictureBox help_pictureBox;
		private System.Windows.Forms.ToolTip toolTip;
		private System.ComponentModel.IContainer components;

		// Constructor
		public Imac2MimicKeyForm(GlobalStruct global_struct)
		{
			// InitializeComponent must run before Constructor, because Constructor uses controls
			// it creates.
			try
			{
				//
				// Required for Windows Form Designer support
				//
				InitializeComponent();

				Constructor(global_struct);
			}
			catch
			{
				// Calls Form's Dispose(bool) directly, so the override below and Destructor do not
				// run on this path.
				base.Dispose(true);
				throw;
			}
		}

		private void Constructor(GlobalStruct global_struct)
		{
			name = global_struct.tool_name_full;
			Text = name;

			utils = new Utils();

			// Setup ConfigFile
			cfg_file = new ConfigFile(name);
			// The form's saved keys are read right after cfg_file is created and before the
			// clients exist.
			Config_Load();

			// Setup status_log
			status_log = new StatusLog(name, 1000);
			status_log.Add("Log Started");

			// Autoscale the Form
			utils.AutoScale_Form(this);

			//
			// Create easy_modbus_client_rtu
			//
			easy_modbus_client_rtu = new EasyModbusClient(name,
														  (SerialDriverConfigForm)null,				// No serial config form
														  new SerialDrv_Config(9600, "8N1", 1000, 1),
														  SD_CFG_LOCKS.COM_PORT_NAME | SD_CFG_LOCKS.BAUDRATE | SD_CFG_LOCKS.DATA_BITS | SD_CFG_LOCKS.STOP_BITS | SD_CFG_LOCKS.TIMEOUT_MS,
														  status_log
													     );

			//
			// Create easy_modbus_client_tcp
			//
			easy_modbus_client_tcp = new EasyModbusClient(name,
														  (EthernetConfigForm)null,					// No ethernet config form
														  new Ethernet_Config("10.1.1.10", 502, 1, 500),
														  ETHERNET_CFG_LOCKS.PORT_NUM,		// Lock the port
														  status_log
														  );

			//
			// help_pictureBox
			//
			Utils_Graphics.PictureBox_LoadFromResx("CSM_MSVS_Library", "question_mark_blue_circle_100x100", help_pictureBox, UG_RESIZE_TO_FIT_CONTAINER.YES);
			help_pictureBox.Visible = true;
			help_pictureBox.Click += new EventHandler(Help_Click);

			// keypress_cnt_label
			keypress_cnt_label.Text = "Keypresses : 0";

			Help_Init();

			// Starting at 0 means the first progress tick hits case 1 and sets the light colour at
			// once.
			status_light_timer = 0;

			//
			// Setup Thread1
			//
			Thread1 = new System.ComponentModel.BackgroundWorker();

			// Create event handlers
			Thread1.DoWork += new System.ComponentModel.DoWorkEventHandler(this.Thread1_DoWork);
			Thread1.ProgressChanged += new System.ComponentModel.ProgressChangedEventHandler(this.Thread1_ProgressChanged);
			Thread1.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.Thread1_RunWorkerCompleted);

			// Both flags are required: BackgroundWorker throws InvalidOperationException on
			// CancelAsync or ReportProgress if its matching flag is false.
			Thread1.WorkerSupportsCancellation = true;
			Thread1.WorkerReportsProgress = true;
		}

		/// <summary>
		/// Called only from Dispose(true). Each member is null-checked in case construction did not
		/// finish.
		/// </summary>
		private void Destructor()
		{
			// Save the config before destroying the gui, because the
			// destrucor might be called from the form closing event.
			// If the app is being shut down "normally" then this
			// should not be a problem
			Config_Save();

			// Cleanup any other resources being used.
			if (easy_modbus_client_tcp != null) easy_modbus_client_tcp.Dispose();
			if (easy_modbus_client_rtu != null) easy_modbus_client_rtu.Dispose();
			if (help_text_form != null) help_text_form.Dispose();
			if (cfg_file != null) cfg_file.Dispose();
			if (status_log != null) status_log.Dispose();
			if (utils != null) utils.Dispose();
			if (Thread1 != null) Thread1.Dispose();
		}

		// Config_Load
		private void Config_Load()
		{
			// Load our configuration back from file
			cfg_file.ReadKeysForm(this);
		}

		// Config_Save
		private void Config_Save()
		{
			// Write our configuration back to file
			cfg_file.WriteKeysForm(this);
			// WriteKeysForm only stages the keys; this call writes them to disk.
			cfg_file.SaveToFile();
		}

		//
		// Shuttle
		//

		private void Shuttle_Start()
		{
			// Reset any counters
			tcp_error_count = 0;
			rtu_error_count = 0;
			// With prev at 0 and both counters at 0, the next StatusLight_Update sees 0 > 0 as
			// false and shows green.
			prev_total_error_count = 0;
			key_press_cnt = 0;

			// Update the status light
			StatusLight_Update();

			//
			// Open the ports and check for errors
			//
			if (easy_modbus_client_tcp.Connect(1030) == false) tcp_error_count++;
			// Both connects are tried even if the first fails, so each counter shows its own link.
			// For example, a TCP failure alone gives TCP 1, RTU 0.
			if (easy_modbus_client_rtu.Connect(1030) == false) rtu_error_count++;

			// Only a clean connect on both links starts the worker. Otherwise the light turns red
			// (total 1 > prev 0), both links are disconnected and configuration is allowed again.
			if ((rtu_error_count + tcp_error_count) == 0)
			{
				state = IMKF_STATE.RUNNING;
				run_stop_button.Text = "STOP";
				Thread1.RunWorkerAsync();
			}
			else
			{
				CountersDisplay_Update();
				StatusLight_Update();
				easy_modbus_client_tcp.Disconnect();
				easy_modbus_client_rtu.Disconnect();
				ethernet_cfg_button.Enabled = true;
				comport_cfg_button.Enabled = true;
			}

			// Re-enabled in both branches; in RUNNING the same button now stops.
			run_stop_button.Enabled = true;
		}

		/// <summary>
		/// Only requests cancellation. The worker finishes its current pass and sleep, then
		/// Stopped_Cleanup runs, and the button stays disabled until then.
		/// </summary>
		private void Shuttle_Stop()
		{
			state = IMKF_STATE.STOPPING;
			run_stop_button.Text = "STOPPING";
			Thread1.CancelAsync();
		}

		/// <summary>
		/// Runs on the UI thread from RunWorkerCompleted. Setting STOPPED here is what lets the
		/// next click start again and lets the form close.
		/// </summary>
		private void Stopped_Cleanup()
		{
			easy_modbus_client_tcp.Disconnect();
			easy_modbus_client_rtu.Disconnect();
			status_light_button.BackColor = System.Drawing.Color.Transparent;

			state = IMKF_STATE.STOPPED;
			run_stop_button.Text = "RUN";
			run_stop_button.Enabled = true;
			ethernet_cfg_button.Enabled = true;
			comport_cfg_button.Enabled = true;
		}

		/// <summary>
		/// One relay pass, run by Thread1: reads the mimic key register (1030) from the Webserver
		/// over TCP, and a key found there (not 0) is written to the iMAC over RTU, then cleared at
		/// the Webserver so it is passed only once. A failed RTU write leaves the key at the
		/// Webserver, so the next pass tries it again.
		/// </summary>
		private void Shuttle_Data()
		{
			// One-element buffer filled by ReadHoldingRegisters through ref.
			int[] key = new int[1];

			if (easy_modbus_client_tcp.ReadHoldingRegisters(1030, 1, ref key) == false)
			{
				tcp_error_count++;
				return;
			}

			// No key pressed
			if (key[0] == 0) return;

			if (easy_modbus_client_rtu.WriteSingleRegister(1030, key[0]) == false)
			{
				rtu_error_count++;
				return;
			}
			// Counted before the TCP clear. If the clear fails, the key stays at the TCP side, so
			// the next pass relays it and counts it again.
			key_press_cnt++;

			if (easy_modbus_client_tcp.WriteSingleRegister(1030, 0) == false) tcp_error_count++;
		}

		//
		// Display Updates
		//

		private void CountersDisplay_Update()
		{
			tcp_error_count_label.Text = "TCP Errors : " + tcp_error_count;
			rtu_error_count_label.Text = "RTU Errors : " + rtu_error_count;
			keypress_cnt_label.Text = "Keypresses : " + key_press_cnt;
		}

		private void StatusLight_Update()
		{
			// Example: prev 2, counters now sum to 3, so red; the next call with the sum still 3
			// shows green and keeps prev at 3.
			if ((rtu_error_count + tcp_error_count) > prev_total_error_count)
			{
				status_light_button.BackColor = System.Drawing.Color.Red;
			}
			else
			{
				status_light_button.BackColor = System.Drawing.Color.Green;
			}
			prev_total_error_count = (rtu_error_count + tcp_error_count);
		}

		//
		// Help
		//

		private void Help_Init()
		{
			string text =
				"PURPOSE\r\n" +
				"-------\r\n" +
				"This tool will collect the mimic keypresses via Modbus TCP, and transfer them to the serial port via Modbus RTU. Thus allowing remote control of the iMAC local display, via the display mimic provided in the Webserver.\r\n" +
				"\r\n" +
				"IP ADDRESS\r\n" +
				"----------\r\n" +
				"The default IP address of an iMAC2 is 10.1.1.10, but this can/could be changed via the Webserver.\r\n" +
				"";
			string title = "iMAC2 Mimic Shuttle Help";

			// Create the help form and hide it
			help_text_form = new TextForm(title, text, new Font("Consolas", 12, FontStyle.Regular, GraphicsUnit.Pixel, 0), 500);
		}

		private void Help_Click(object sender, EventArgs e)
		{
			help_text_form.Gui_Show();
		}

		//
		// Thread1  //  BackgroundWorker
		//

		private void Thread1_DoWork(object sender, System.ComponentModel.DoWorkEventArgs e)
		{
			bool loop = true;

			// Increase our priority, basically always running
			System.Threading.Thread.CurrentThread.Priority = System.Threading.ThreadPriority.AboveNormal;

			// Each pass reports progress, relays one key, sleeps 50 ms, then checks cancellation.
			// A stop therefore takes effect only after a full pass. Setting e.Cancel makes
			// e.Cancelled true in RunWorkerCompleted.
			while (loop == true)
			{
				// Report progress to 'UI' thread
				Thread1.ReportProgress(0);

				// Run any local shuttle stuff
				Shuttle_Data();

				System.Threading.Thread.Sleep(50);

				// Check for cancellation
				if (Thread1.CancellationPending == true) loop = false;
			}

			// Cancelled
			e.Cancel = true;
		}

		private void Thread1_ProgressChanged(object sender, System.ComponentModel.ProgressChangedEventArgs e)
		{
			CountersDisplay_Update();

			// An 8-tick blink: the colour is set on tick 1, cleared to transparent on tick 4, and
			// the counter is reset on tick 8 so the next tick is 1 again. Each tick is one worker
			// pass, about 50 ms plus comms time.
			switch (++status_light_timer)
			{
				case 1:			StatusLight_Update();						break;
				case 4:			status_light_button.BackColor = Color.Transparent;	break;
				case 8:			status_light_timer = 0;	break;
			}
		}

		private void Thread1_RunWorkerCompleted(object sender, System.ComponentModel.RunWorkerCompletedEventArgs e)
		{
			int status;

			// Every outcome, including an exception thrown in DoWork, ends in Stopped_Cleanup, so
			// the links are always disconnected and the state returns to STOPPED.
			if (e.Error != null)
			{
				MessageBox.Show("An exception occured in StatusLog::Thread1_DoWork", "Exception", MessageBoxButtons.OK, MessageBoxIcon.Error);
				status = 1;
			}
			else if (e.Cancelled == true)
			{
				status = 2;
			}
			else
			{
				status = 3;
			}

			Stopped_Cleanup();
		}

		//
		// GUI Methods
		//

		/// <summary>
		/// This routine is required to properly handle form events including Activated, so just do the normal stuff in
		/// this routine
		/// </summary>
		/// <param name="new_state"></param>
		public void Form_WindowState_Set(System.Windows.Forms.FormWindowState new_state)
		{
			// Activate is called only when restoring to Normal, and before the state change.
			if (new_state == System.Windows.Forms.FormWindowState.Normal) Activate();

			this.WindowState = new_state;
		}

		public void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
			this.label1 = new System.Windows.Forms.Label();
			this.rtu_status_log_button = new System.Windows.Forms.Button();
			this.tcp_status_log_button = new System.Windows.Forms.Button();
			this.rtu_label = new System.Windows.Forms.Label();
			this.help_pictureBox = new System.Windows.Forms.PictureBox();
			this.status_light_button = new System.Windows.Forms.Button();
			this.status_log_button = new System.Windows.Forms.Button();
			this.run_stop_button = new System.Windows.Forms.Button();
			this.tcp_label = new System.Windows.Forms.Label();
			this.tcp_error_count_label = new System.Windows.Forms.Label();
			this.ethernet_cfg_button = new System.Windows.Forms.Button();
			this.rtu_error_count_label = new System.Windows.Forms.Label();
			this.comport_cfg_button = new System.Windows.Forms.Button();
			this.seperator_line_label1 = new System.Windows.Forms.Label();
			this.keypress_cnt_label = new System.Windows.Forms.Label();
			this.toolTip = new System.Windows.Forms.ToolTip(this.components);
			this.tableLayoutPanel1.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.help_pictureBox)).BeginInit();
			this.SuspendLayout();
			// 
			// tableLayoutPanel1
			// 
			this.tableLayoutPanel1.AutoSize = true;
			this.tableLayoutPanel1.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
			this.tableLayoutPanel1.ColumnCount = 15;
			this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 30F));
			this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 30F));
			this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 30F));
			this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 30F));
			this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 30F));
			this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 30F));
			this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 30F));
			this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 30F));
			this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 30F));
			this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 30F));
			this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 30F));
			this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 30F));
			this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 30F));
			this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 30F));
			this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 30F));
			this.tableLayoutPanel1.Controls.Add(this.label1, 0, 2);
			this.tableLayoutPanel1.Controls.Add(this.rtu_status_log_button, 10, 7);
			this.tableLayoutPanel1.Controls.Add(this.tcp_status_log_button, 10, 4);
			this.tableLayoutPanel1.Controls.Add(this.rtu_label, 0, 6);
			this.tableLayoutPanel1.Controls.Add(this.help_pictureBox, 8, 1);
			this.tableLayoutPanel1.Controls.Add(this.status_light_button, 3, 1);
			this.tableLayoutPanel1.Controls.Add(this.status_log_button, 10, 1);
			this.tableLayoutPanel1.Controls.Add(this.run_stop_button, 0, 1);
			this.tableLayoutPanel1.Controls.Add(this.tcp_label, 0, 3);
			this.tableLayoutPanel1.Controls.Add(this.tcp_error_count_label, 10, 3);
			this.tableLayoutPanel1.Controls.Add(this.ethernet_cfg_button, 0, 4);
			this.tableLayoutPanel1.Controls.Add(this.rtu_error_count_label, 10, 6);
			this.tableLayoutPanel1.Controls.Add(this.comport_cfg_button, 0, 7);
			this.tableLayoutPanel1.Controls.Add(this.seperator_line_label1, 0, 5);
			this.tableLayoutPanel1.Controls.Add(this.keypress_cnt_label, 4, 1);
			this.tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.tableLayoutPanel1.Location = new System.Drawing.Point(2, 5);
			this.tableLayoutPanel1.Margin = new System.Windows.Forms.Padding(0);
			this.tableLayoutPanel1.Name = "tableLayoutPanel1";
			this.tableLayoutPanel1.RowCount = 16;
			this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 15F));
			this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 30F));
			this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 15F));
			this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 30F));
			this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 30F));
			this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 15F));
			this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 30F));
			this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 30F));
			this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 30F));
			this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 30F));
			this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 30F));
			this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 30F));
			this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 30F));
			this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 30F));
			this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 30F));
			this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 30F));
			this.tableLayoutPanel1.Size = new System.Drawing.Size(420, 194);
			this.tableLayoutPanel1.TabIndex = 0;
			// 
			// label1
			// 
			this.label1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.tableLayoutPanel1.SetColumnSpan(this.label1, 14);
			this.label1.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.label1.Location = new System.Drawing.Point(3, 59);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(414, 1);
			this.label1.TabIndex = 78;
			// 
			// rtu_status_log_button
			// 
			this.tableLayoutPanel1.SetColumnSpan(this.rtu_status_log_button, 4);
			this.rtu_status_log_button.Dock = System.Windows.Forms.DockStyle.Fill;
			this.rtu_status_log_button.Location = new System.Drawing.Point(303, 168);
			this.rtu_status_log_button.Name = "rtu_status_log_button";
			this.rtu_status_log_button.Size = new System.Drawing.Size(114, 24);
			this.rtu_status_log_button.TabIndex = 76;
			this.rtu_status_log_button.Text = "RTU Status Log";
			this.rtu_status_log_button.UseVisualStyleBackColor = true;
			this.rtu_status_log_button.Visible = false;
			this.rtu_status_log_button.Click += new System.EventHandler(this.rtu_status_log_button_Click);
			// 
			// tcp_status_log_button
			// 
			this.tableLayoutPanel1.SetColumnSpan(this.tcp_status_log_button, 4);
			this.tcp_status_log_button.Dock = System.Windows.Forms.DockStyle.Fill;
			this.tcp_status_log_button.Location = new System.Drawing.Point(303, 93);
			this.tcp_status_log_button.Name = "tcp_status_log_button";
			this.tcp_status_log_button.Size = new System.Drawing.Size(114, 24);
			this.tcp_status_log_button.TabIndex = 75;
			this.tcp_status_log_button.Text = "TCP Status Log";
			this.tcp_status_log_button.UseVisualStyleBackColor = true;
			this.tcp_status_log_button.Visible = false;
			this.tcp_status_log_button.Click += new System.EventHandler(this.tcp_status_log_button_Click);
			// 
			// rtu_label
			// 
			this.rtu_label.AutoSize = true;
			this.tableLayoutPanel1.SetColumnSpan(this.rtu_label, 10);
			this.rtu_label.Dock = System.Windows.Forms.DockStyle.Fill;
			this.rtu_label.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
			this.rtu_label.Location = new System.Drawing.Point(3, 138);
			this.rtu_label.Margin = new System.Windows.Forms.Padding(3);
			this.rtu_label.Name = "rtu_label";
			this.rtu_label.Size = new System.Drawing.Size(294, 24);
			this.rtu_label.TabIndex = 74;
			this.rtu_label.Text = "Modbus RTU Serial Interface --> iMAC 2";
			this.rtu_label.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// help_pictureBox
			// 
			this.help_pictureBox.Dock = System.Windows.Forms.DockStyle.Fill;
			this.help_pictureBox.Location = new System.Drawing.Point(243, 18);
			this.help_pictureBox.Name = "help_pictureBox";
			this.help_pictureBox.Size = new System.Drawing.Size(24, 24);
			this.help_pictureBox.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
			this.help_pictureBox.TabIndex = 70;
			this.help_pictureBox.TabStop = false;
			this.help_pictureBox.Tag = "";
			this.toolTip.SetToolTip(this.help_pictureBox, "Click here to view the Help");
			// 
			// status_light_button
			// 
			this.status_light_button.AutoSize = true;
			this.status_light_button.BackColor = System.Drawing.Color.Transparent;
			this.status_light_button.Dock = System.Windows.Forms.DockStyle.Fill;
			this.status_light_button.Enabled = false;
			this.status_light_button.Location = new System.Drawing.Point(93, 18);
			this.status_light_button.Name = "status_light_button";
			this.status_light_button.Size = new System.Drawing.Size(24, 24);
			this.status_light_button.TabIndex = 67;
			this.status_light_button.UseVisualStyleBackColor = false;
			// 
			// status_log_button
			// 
			this.tableLayoutPanel1.SetColumnSpan(this.status_log_button, 4);
			this.status_log_button.Dock = System.Windows.Forms.DockStyle.Fill;
			this.status_log_button.Location = new System.Drawing.Point(303, 18);
			this.status_log_button.Name = "status_log_button";
			this.status_log_button.Size = new System.Drawing.Size(114, 24);
			this.status_log_button.TabIndex = 3;
			this.status_log_button.Text = "Status Log";
			this.status_log_button.UseVisualStyleBackColor = true;
			this.status_log_button.Click += new System.EventHandler(this.status_log_button_Click);
			// 
			// run_stop_button
			// 
			this.tableLayoutPanel1.SetColumnSpan(this.run_stop_button, 3);
			this.run_stop_button.Dock = System.Windows.Forms.DockStyle.Fill;
			this.run_stop_button.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
			this.run_stop_button.Location = new System.Drawing.Point(3, 18);
			this.run_stop_button.Name = "run_stop_button";
			this.run_stop_button.Size = new System.Drawing.Size(84, 24);
			this.run_stop_button.TabIndex = 0;
			this.run_stop_button.Text = "RUN";
			this.run_stop_button.UseVisualStyleBackColor = true;
			this.run_stop_button.Click += new System.EventHandler(this.run_stop_button_Click);
			// 
			// tcp_label
			// 
			this.tcp_label.AutoSize = true;
			this.tableLayoutPanel1.SetColumnSpan(this.tcp_label, 10);
			this.tcp_label.Dock = System.Windows.Forms.DockStyle.Fill;
			this.tcp_label.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
			this.tcp_label.Location = new System.Drawing.Point(3, 63);
			this.tcp_label.Margin = new System.Windows.Forms.Padding(3);
			this.tcp_label.Name = "tcp_label";
			this.tcp_label.Size = new System.Drawing.Size(294, 24);
			this.tcp_label.TabIndex = 73;
			this.tcp_label.Text = "Modbus TCP Ethernet Interface <-- iMAC 2";
			this.tcp_label.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// tcp_error_count_label
			// 
			this.tcp_error_count_label.AutoSize = true;
			this.tableLayoutPanel1.SetColumnSpan(this.tcp_error_count_label, 4);
			this.tcp_error_count_label.Dock = System.Windows.Forms.DockStyle.Fill;
			this.tcp_error_count_label.Location = new System.Drawing.Point(303, 63);
			this.tcp_error_count_label.Margin = new System.Windows.Forms.Padding(3);
			this.tcp_error_count_label.Name = "tcp_error_count_label";
			this.tcp_error_count_label.Size = new System.Drawing.Size(114, 24);
			this.tcp_error_count_label.TabIndex = 68;
			this.tcp_error_count_label.Text = "TCP Errors : 0";
			this.tcp_error_count_label.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// ethernet_cfg_button
			// 
			this.tableLayoutPanel1.SetColumnSpan(this.ethernet_cfg_button, 4);
			this.ethernet_cfg_button.Location = new System.Drawing.Point(3, 93);
			this.ethernet_cfg_button.Name = "ethernet_cfg_button";
			this.ethernet_cfg_button.Size = new System.Drawing.Size(114, 24);
			this.ethernet_cfg_button.TabIndex = 2;
			this.ethernet_cfg_button.Text = "Ethernet Cfg";
			this.ethernet_cfg_button.UseVisualStyleBackColor = true;
			this.ethernet_cfg_button.Click += new System.EventHandler(this.ethernet_cfg_button_Click);
			// 
			// rtu_error_count_label
			// 
			this.rtu_error_count_label.AutoSize = true;
			this.tableLayoutPanel1.SetColumnSpan(this.rtu_error_count_label, 4);
			this.rtu_error_count_label.Dock = System.Windows.Forms.DockStyle.Fill;
			this.rtu_error_count_label.Location = new System.Drawing.Point(303, 138);
			this.rtu_error_count_label.Margin = new System.Windows.Forms.Padding(3);
			this.rtu_error_count_label.Name = "rtu_error_count_label";
			this.rtu_error_count_label.Size = new System.Drawing.Size(114, 24);
			this.rtu_error_count_label.TabIndex = 69;
			this.rtu_error_count_label.Text = "RTU Errors : 0";
			this.rtu_error_count_label.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// comport_cfg_button
			// 
			this.tableLayoutPanel1.SetColumnSpan(this.comport_cfg_button, 4);
			this.comport_cfg_button.Location = new System.Drawing.Point(3, 168);
			this.comport_cfg_button.Name = "comport_cfg_button";
			this.comport_cfg_button.Size = new System.Drawing.Size(114, 24);
			this.comport_cfg_button.TabIndex = 1;
			this.comport_cfg_button.Text = "Comport Cfg";
			this.comport_cfg_button.UseVisualStyleBackColor = true;
			this.comport_cfg_button.Click += new System.EventHandler(this.comport_cfg_button_Click);
			// 
			// seperator_line_label1
			// 
			this.seperator_line_label1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.tableLayoutPanel1.SetColumnSpan(this.seperator_line_label1, 14);
			this.seperator_line_label1.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.seperator_line_label1.Location = new System.Drawing.Point(3, 134);
			this.seperator_line_label1.Name = "seperator_line_label1";
			this.seperator_line_label1.Size = new System.Drawing.Size(414, 1);
			this.seperator_line_label1.TabIndex = 77;
			// 
			// keypress_cnt_label
			// 
			this.keypress_cnt_label.AutoSize = true;
			this.tableLayoutPanel1.SetColumnSpan(this.keypress_cnt_label, 4);
			this.keypress_cnt_label.Dock = System.Windows.Forms.DockStyle.Fill;
			this.keypress_cnt_label.Location = new System.Drawing.Point(123, 18);
			this.keypress_cnt_label.Margin = new System.Windows.Forms.Padding(3);
			this.keypress_cnt_label.Name = "keypress_cnt_label";
			this.keypress_cnt_label.Size = new System.Drawing.Size(114, 24);
			this.keypress_cnt_label.TabIndex = 79;
			this.keypress_cnt_label.Text = "Keypresses : 99999";
			this.keypress_cnt_label.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// Imac2MimicKeyForm
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 14F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.AutoSize = true;
			this.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
			this.ClientSize = new System.Drawing.Size(424, 201);
			this.Controls.Add(this.tableLayoutPanel1);
			this.DoubleBuffered = true;
			this.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
			this.KeyPreview = true;
			this.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
			this.MaximumSize = new System.Drawing.Size(440, 240);
			this.MinimumSize = new System.Drawing.Size(440, 240);
			this.Name = "Imac2MimicKeyForm";
			this.Padding = new System.Windows.Forms.Padding(2, 5, 2, 2);
			this.ShowIcon = false;
			this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Show;
			this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
			this.Text = "Imac2MimicKeyForm";
			this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.Form_Closing);
			this.tableLayoutPanel1.ResumeLayout(false);
			this.tableLayoutPanel1.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.help_pictureBox)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();

		}

		private void run_stop_button_Click(object sender, EventArgs e)
		{
			// All three buttons are disabled first so repeated clicks cannot start or stop twice.
			// Shuttle_Start or Stopped_Cleanup turns them back on.
			run_stop_button.Enabled = false;
			ethernet_cfg_button.Enabled = false;
			comport_cfg_button.Enabled = false;

			// Check the current state
			switch (state)
			{
				case IMKF_STATE.STOPPED:
					Shuttle_Start();
					break;

				case IMKF_STATE.RUNNING:
					Shuttle_Stop();
					break;
			}
		}

		/// <summary>
		/// Opens the RTU client's own settings window. The button is disabled while a session runs.
		/// </summary>
		private void comport_cfg_button_Click(object sender, EventArgs e)
		{
			easy_modbus_client_rtu.Gui_Show();
		}

		private void ethernet_cfg_button_Click(object sender, EventArgs e)
		{
			easy_modbus_client_tcp.Gui_Show();
		}

		private void status_log_button_Click(object sender, EventArgs e)
		{
			status_log.Gui_Show();
		}

		/// <summary>
		/// These two buttons are created hidden in InitializeComponent.
		/// </summary>
		private void tcp_status_log_button_Click(object sender, EventArgs e)
		{
			easy_modbus_client_tcp.status_log.Gui_Show();
		}

		private void rtu_status_log_button_Click(object sender, EventArgs e)
		{
			easy_modbus_client_rtu.status_log.Gui_Show();
		}

		/// <summary>
		/// Form Closing handler
		/// 
		/// For this tool, we cancel the closing event if the
		/// comms session is in progress,
		/// 
		/// ie. DISABLE the Title bar close button while the comms is busy
		/// </summary>
		private void Form_Closing(object sender, System.Windows.Forms.FormClosingEventArgs e)
		{
			// Check if we are busy
			if (state != IMKF_STATE.STOPPED)
			{
				//
				// If we are busy, cancel the form closing
				//
				e.Cancel = true;
				// Shown for both RUNNING and STOPPING, since only STOPPED allows closing.
				MessageBox.Show("This application cannot be closed while the comms is busy\r\n" + "Please STOP the comms session first", "Comms is Busy", MessageBoxButtons.OK, MessageBoxIcon.Warning);
			}
			else
			{
				e.Cancel = false;
			}
		}

		/// <summary>
		/// Destructor runs only when disposing is true. base.Dispose sits in finally, so it still
		/// runs if Destructor throws.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			try
			{
				if (disposing)
				{
					Destructor();
					if (components != null) components.Dispose();
				}
			}

			finally
			{
				base.Dispose(disposing);
			}
		}
	}
}
