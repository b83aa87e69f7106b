/*
 * Runs one transfer tool, picked by the tool_type code given at construction; that code sets the
 * header text, file filter, labels and checkboxes, and creates at most one child object that does
 * the port or file work. A WinForms timer drives a status state machine. The go button sets status
 * to TPS_WAITING_FOR_SETTLE, the next tick calls the tool's start method, and later ticks poll the
 * child until it reports complete or error, after which the idle state calls Sleep and stops the
 * timer. Settings come from a per-tool config file at construction and are written back when the
 * form is disposed. Children report back through CallBacks_From_Children, which refreshes the port
 * info label or pauses and resumes the stopwatch.
 */
using System;
using System.IO;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;
using System.Windows.Forms.DataVisualization.Charting;
using System.Runtime.Remoting.Messaging;
using System.Text.RegularExpressions;

namespace dordaTo
{
	public partial class MemTransferForm : System.Windows.Forms.Form
	{
		//-------------
		const int TOOL_ACTION_MASK = 3;
		/// <summary>
		/// A tool code's action is code &amp; TOOL_ACTION_MASK, its low two bits. Every multiple of
		/// 100 is divisible by 4, so for these codes the result equals the last two decimal digits.
		/// For example 1101 &amp; 3 = 1 (read) and 10102 &amp; 3 = 2 (write).
		/// </summary>
		const int TOOL_ACTION_READ = 1;
		const int TOOL_ACTION_WRITE = 2;
		//-------------
		const int TOOL_IMAC_SLP_CODE_READ = 1101;
		/// <summary>
		/// Every tool code here ends in 01 or 02, so the mask test in Config_Save, Browse_Click,
		/// Dir_UpdateField and ValidateFieldsBeforeStart sorts them into read and write tools.
		/// TOOL_ISUPS_V1 (5101) therefore counts as a read tool and TOOL_DCS_V1 (4102) as a write
		/// tool.
		/// </summary>
		const int TOOL_IMAC_SLP_CODE_WRITE = 1102;
		const int TOOL_IMAC_OS_CODE_READ = 1201;
		const int TOOL_IMAC_OS_CODE_WRITE = 1202;
		const int TOOL_IMAC_GM4_BOOTLOADER = 1402;
		const int TOOL_IMAC_2_WEBSITE_CODE_WRITE = 2302;
		const int TOOL_IMAC_2_LOGGER_CODE_WRITE = 2402;
		const int TOOL_DCS_V1 = 4102;
		const int TOOL_ISUPS_V1 = 5101;
		const int TOOL_REMOTE_TRIPPING_STATION = 10102;
		//-------------
		const int TPS_INIT = 2;
		/// <summary>
		/// These status codes form the state machine in EventManager_Timer. The monitor, ISUPS and
		/// RTS children return Status() in these same int values. The HTTP and GM4 children return
		/// STATUS values, which are cast to int and then treated as these codes.
		/// </summary>
		const int TPS_IDLE = 3;
		const int TPS_WAITING_FOR_SETTLE = 5;
		const int TPS_BUSY_SSWC = 6;
		const int TPS_COMPLETE = 7;
		const int TPS_ERROR = 8;

		//-------------
		private string dordato_version_from_mainform;
		/// <summary>
		/// Per-tool settings store, created with the full tool name; Config_Load reads it and
		/// Config_Save writes it.
		/// </summary>
		private ConfigFile cfg_file;
		/// <summary>
		/// Receives every UpdateLog message and hands back its latest entry as a label, which
		/// status_label copies.
		/// </summary>
		private StatusLog status_log;
		/// <summary>
		/// At most one of these four child fields and imac_rts_config is created, picked by
		/// tool_type in the constructor, and the rest stay null. That is why Destructor null-checks
		/// each of them and most methods reach a child only inside the switch case for its own tool
		/// type.
		/// </summary>
		private ImacMonitorPort imac_monitor_port;
		private ISUPS_V1 isups_v1_port;
		private ImacHttpPort imac_http_port;
		private ImacGm4Bootloader imac_gm4_bootl;
		private Utils utils;
		/// <summary>
		/// Current TPS_* state. The constructor sets it to TPS_INIT, and it is then moved on by
		/// timer ticks, by Process_StartOrAbort and by the results of the start and process
		/// methods.
		/// </summary>
		private int status;
		/// <summary>
		/// Set once in the constructor; it picks every per-tool branch in this form.
		/// </summary>
		private int tool_type;
		private string name;
		private bool admin_mode;
		private bool debug_mode;
		/// <summary>
		/// Created stopped in the constructor, restarted from zero for each run in
		/// Process_StartOrAbort, and paused or resumed by children through GENERAL_CALLBACK_CMD
		/// callbacks.
		/// </summary>
		private System.Diagnostics.Stopwatch stop_watch;
		/// <summary>
		/// The last port description fetched from the child; null until PortInfoLabel_GetData runs.
		/// It may carry a "+f" marker, which PortInfoLabel_UpdateField turns into red text.
		/// </summary>
		private string portinfo;
		/// <summary>
		/// O.S. version from the selected file in tenths, e.g. 42 for a file reporting 4.2, and 0
		/// when no version was found. FileContent_PreProcess sets it and OsCodeWrite checks it.
		/// </summary>
		private int file_version_number;
		/// <summary>
		/// Help pages built once in HelpWizard_Init, opened from the help picture box and disposed
		/// in Destructor.
		/// </summary>
		private HelpWizardForm help_wizard_form;
		/// <summary>
		/// RTS child, created only for TOOL_REMOTE_TRIPPING_STATION and null for every other tool.
		/// </summary>
		public ImacRtsConfig imac_rts_config;

		//-------------
		public MemTransferForm(GlobalStruct global_struct)
		{
			// The controls must exist before Constructor runs, because it reads and sets their
			// properties throughout.
			InitializeComponent();
			Constructor(global_struct);
		}

		/// <summary>
		/// When restoring to normal, the form is activated first and then the new state is applied;
		/// other states are applied without activating.
		/// </summary>
		public void Form_WindowState_Set(FormWindowState new_state)
		{
			//-------------------------
			if (new_state == FormWindowState.Normal)
			{
				//-----------------
				this.Activate();
			}
			//-----------
			WindowState = new_state;
		}

		/// <summary>
		/// Called from Dispose(true). Sleep runs first, so the timer stops and no tick can reach a
		/// child while it is being disposed. Config_Save runs next because it reads the controls
		/// and needs cfg_file, which is disposed after it. GC.KeepAlive keeps the form reachable
		/// until all the disposals have finished.
		/// </summary>
		void Destructor()
		{
			//--------------
			Sleep();
			Config_Save();
			//-----------
			if (cfg_file != null) cfg_file.Dispose();
			if (utils != null) utils.Dispose();
			if (status_log != null) status_log.Dispose();
			if (imac_monitor_port != null) imac_monitor_port.Dispose();
			if (isups_v1_port != null) isups_v1_port.Dispose();
			if (help_wizard_form != null) help_wizard_form.Dispose();
			if (imac_rts_config != null) imac_rts_config.Dispose();
			if (imac_http_port != null) imac_http_port.Dispose();
			if (imac_gm4_bootl != null) imac_gm4_bootl.Dispose();
			// components owns the timer and tooltip created in InitializeComponent.
			if (this.components != null) this.components.Dispose();
			//--------------
			GC.KeepAlive(this);
		}

		//SUB-FUNCTIONS**********************************************
		//SUB-FUNCTIONS**********************************************
		//SUB-FUNCTIONS**********************************************
		//SUB-FUNCTIONS**********************************************
		//SUB-FUNCTIONS**********************************************
		//SUB-FUNCTIONS**********************************************
		//SUB-FUNCTIONS**********************************************
		//SUB-FUNCTIONS**********************************************
		//SUB-FUNCTIONS**********************************************

		void Constructor(GlobalStruct global_struct)
		{
			//--------------
			this.dordato_version_from_mainform = global_struct.dordato_version;
			// Tool identity and modes are copied first because every later step here switches on
			// tool_type, and the children take the same global_struct or flags.
			this.tool_type = global_struct.tool_type;
			this.name = global_struct.tool_name_full;
			this.admin_mode = global_struct.admin_mode;
			this.debug_mode = global_struct.debug_mode;
			//-------------
			this.SuspendLayout();
			//-------------
			this.Text = name;
			// The header stays empty for tools with no case below, such as TOOL_DCS_V1. The
			// version label is filled later by FileContent_PreProcess.
			this.header_msg_label.Text = "";
			this.version_string_label.Text = "";
			//-------------
			this.ForeColor_DefaultSet(header_msg_label);
			// ForeColor_DefaultSet has already coloured the header for this tool, so this switch
			// only picks the text; the ISUPS case also swaps the font.
			switch (tool_type)
			{
				//-------
				case TOOL_IMAC_2_WEBSITE_CODE_WRITE:
					//-------
					this.header_msg_label.Text = ("WARNING - iMAC2 Website Code Change/Update" + "\r\n");
					this.header_msg_label.Text = (this.header_msg_label.Text + "\r\n" + "A Website.zip file will be used for this process");
					break;
				//-------
				case TOOL_IMAC_SLP_CODE_READ:
					//-------
					this.header_msg_label.Text = ("NOTE" + "\r\n" + " Be sure to double check the Serial Number when you fill it in below");
					break;
				//-------
				case TOOL_IMAC_SLP_CODE_WRITE:
					//-------
					this.header_msg_label.Text = ("CAUTION - SLP Code Change" + "\r\n" + " Are you SURE you are using the correct SLP Hex file for this controller ?");
					break;
				//-------
				case TOOL_IMAC_OS_CODE_WRITE:
					//-------
					this.header_msg_label.Text = ("WARNING - Operating System Change" + "\r\n" + "ONLY authorised Priledor personnel should use this feature !");
					this.header_msg_label.Text = (this.header_msg_label.Text + "\r\n" + "Do you have the correct Operating System Hex file ?");
					break;
				//-------
				case TOOL_IMAC_GM4_BOOTLOADER:
					//-------
					this.header_msg_label.Text = ("WARNING - PIM Firmware Change" + "\r\n" + "ONLY authorised Priledor personnel should use this feature !");
					this.header_msg_label.Text = (this.header_msg_label.Text + "\r\n" + "Do you have the correct PIM Firmware Binary file ?");
					break;
				//-------
				case TOOL_IMAC_2_LOGGER_CODE_WRITE:
					//-------
					this.header_msg_label.Text = ("WARNING - iMAC2 Logger Code Change/Update" + "\r\n");
					this.header_msg_label.Text = (this.header_msg_label.Text + "\r\n" + "A iMAC_Logger.zip file will be used for this process");
					break;
				//-------
				case TOOL_ISUPS_V1:
					//-------
					this.header_msg_label.Font = new System.Drawing.Font("Arial", 12, FontStyle.Regular, GraphicsUnit.Pixel);
					this.header_msg_label.Text = ("Read Periodic and Event logs and Save to CSV files");
					break;
				//-------
				case TOOL_REMOTE_TRIPPING_STATION:
					//-------
					this.header_msg_label.Text = ("WARNING - Remote Tripping Station Config Change" + "\r\n" + "ONLY authorised Site personnel should use this feature !");
					this.header_msg_label.Text = (this.header_msg_label.Text + "\r\n" + "Do you have the correct RTS file ?");
					break;
			}
			//-----------------
			this.cfg_file = new ConfigFile(this.name);
			this.Config_Load();
			//-------
			this.status_log = new StatusLog(this.name, 100);
			//-------
			//-------
			this.utils = new Utils();
			//-------
			this.Dir_UpdateField();
			// These refreshes run after Config_Load so they act on the loaded values.
			// Dir_UpdateField, just above, goes first because it adds the trailing backslash that
			// File_DateTime_UpdateField joins the filename onto.
			this.Filename_UpdateField();
			this.File_DateTime_UpdateField();
			this.GoButton_UpdateField();
			this.GeneralCheckBox1_UpdateField();
			this.GeneralCheckBox2_UpdateField();
			this.ResultLabel_UpdateField();
			this.ReloadFileButton_Update();
			this.ViewFileButton_Update();
			this.PortCfgButton_Update();
			//-------
			switch (tool_type)
			{
				// Children are created after the field refreshes but before PortInfoLabel_GetData
				// and FileContent_PreProcess, because both call into the child for these tool
				// types. TOOL_IMAC_OS_CODE_READ and TOOL_DCS_V1 get no child.
				case TOOL_IMAC_2_WEBSITE_CODE_WRITE:
				case TOOL_IMAC_2_LOGGER_CODE_WRITE:
					//--------------------------
					this.imac_http_port = new ImacHttpPort(global_struct);
					//-------
					this.imac_http_port.callback_to_parent.add_EventHandler(CallBacks_From_Children);
					break;
				//---------
				case TOOL_IMAC_SLP_CODE_READ:
				case TOOL_IMAC_SLP_CODE_WRITE:
				case TOOL_IMAC_OS_CODE_WRITE:
					//--------------------------
					this.imac_monitor_port = new ImacMonitorPort(global_struct);
					//-------
					this.imac_monitor_port.callback_to_parent.add_EventHandler(CallBacks_From_Children);
					break;
				//---------
				case TOOL_IMAC_GM4_BOOTLOADER:
					//--------------------------
					this.imac_gm4_bootl = new ImacGm4Bootloader(global_struct);
					//-------
					this.imac_gm4_bootl.callback_to_parent.add_EventHandler(CallBacks_From_Children);
					break;
				//-------
				case TOOL_ISUPS_V1:
					//--------------
					this.isups_v1_port = new ISUPS_V1(this.dordato_version_from_mainform);
					//-------
					this.isups_v1_port.callback_to_parent.add_EventHandler(CallBacks_From_Children);
					break;
				//---------
				case TOOL_REMOTE_TRIPPING_STATION:
					//--------------------------
					this.imac_rts_config = new ImacRtsConfig(name, debug_mode);
					//-------
					this.imac_rts_config.callback_to_parent.add_EventHandler(CallBacks_From_Children);
					break;
			}
			//-----------------------
			this.PortInfoLabel_GetData();
			//--------------
			this.HelpWizard_Init();
			//-------------
			//----------------------
			this.stop_watch = Stopwatch.StartNew();
			// StartNew followed by Stop leaves a stopped stopwatch at zero, so the Reset/Start in
			// Process_StartOrAbort and the Start/Stop in the callbacks never meet a null field.
			this.stop_watch.Stop();
			//--------------
			this.status = TPS_INIT;
			// A 1 ms interval asks for the first tick as soon as possible. With status at
			// TPS_INIT, that tick paints the port info label, takes the default branch of
			// EventManager_Timer and calls Sleep, which stops the timer again.
			this.timer.Interval = 1;
			this.timer.Start();
			//----------------
			this.FileContent_PreProcess();
			//--------------
			this.MessageBefore();
			//--------------
			utils.Control_DoubleBuffering_Enable(this);
			utils.AutoScale_Form(this);
			//-------------
			this.ResumeLayout();
		}

		//--------------
		void Config_Load()
		{
			//-----------
			this.cfg_file.ReadKeysForm(this);
			//--------------
			this.dir_textBox.Text = this.cfg_file.ReadKeyStr("Directory", @"C:\");
			//---------
			if (tool_type == TOOL_IMAC_OS_CODE_WRITE)
			{
				//-------------
				this.dir_textBox.Text = System.IO.Path.GetFullPath(System.IO.Path.Combine(System.IO.Path.GetDirectoryName(System.Windows.Forms.Application.ExecutablePath) + @"\", @"iMAC Default OS\"));
			}
			//----------------
			switch (tool_type)
			{
				//---------
				case TOOL_IMAC_2_WEBSITE_CODE_WRITE:
					//-------
					this.openFileDialog.Filter = ("iMAC Web Code file |*Web*.zip");
					// The directory was read above with C:\ as its default, and
					// TOOL_IMAC_OS_CODE_WRITE replaces the saved value with a fixed subfolder
					// beside the executable. The filter here is chosen per tool: write tools see
					// only files matching their pattern. Read tools fall to the All files default,
					// since Browse_Click gives them a folder dialog instead.
					break;
				//------------------
				case TOOL_IMAC_SLP_CODE_WRITE:
					//-------
					this.openFileDialog.Filter = ("iMAC SLP Code hex files |*.hex");
					break;
				//------------------
				case TOOL_IMAC_OS_CODE_WRITE:
					//-------
					this.openFileDialog.Filter = ("iMAC OS Code hex files |*OS*.hex");
					break;
				//------------------
				case TOOL_IMAC_GM4_BOOTLOADER:
					//-------
					this.openFileDialog.Filter = ("iMAC PIM FW Bin files |*pim*.bin");
					break;
				//---------
				case TOOL_IMAC_2_LOGGER_CODE_WRITE:
					//-------
					this.openFileDialog.Filter = ("iMAC Log Code file |*Log*.zip");
					break;
				//--------
				case TOOL_DCS_V1:
					//-----------
					this.openFileDialog.Filter = ("DCS Config files |*.csv");
					break;
				//-----
				case TOOL_REMOTE_TRIPPING_STATION:
					//-----------
					this.openFileDialog.Filter = ("iMAC RTS Config files |*.rts");
					break;
				//-----
				default:
					//----------
					this.openFileDialog.Filter = ("All files|*.*");
					break;
			}
			//-------
			this.openFileDialog.FilterIndex = 1;
			//-----------
			this.desc_textBox.Visible = true;
			// All inputs start visible, and each case below hides what its tool does not use.
			this.desc_label.Visible = true;
			//-------
			this.sn_maskedTextBox.Visible = true;
			this.sn_label.Visible = true;
			//-------
			switch (tool_type)
			{
				//---------
				case TOOL_IMAC_2_WEBSITE_CODE_WRITE:
				// These file-based write tools restore the last filename and hide the serial
				// number and description, which are only used to build the read tools' output
				// names.
				case TOOL_IMAC_GM4_BOOTLOADER:
				case TOOL_IMAC_2_LOGGER_CODE_WRITE:
					//--------
					this.filename_textBox.Text = this.cfg_file.ReadKeyStr("Filename", "");
					this.sn_maskedTextBox.Visible = false;
					this.sn_label.Visible = false;
					this.desc_textBox.Visible = false;
					this.desc_label.Visible = false;
					break;
				//--------
				case TOOL_REMOTE_TRIPPING_STATION:
					//--------
					this.filename_textBox.Text = "";
					// RTS always starts with an empty filename, so FileContent_PreProcess returns
					// early and the go button stays disabled until a file is browsed.
					this.sn_maskedTextBox.Visible = false;
					this.sn_label.Visible = false;
					this.desc_textBox.Visible = false;
					this.desc_label.Visible = false;
					break;
				//--------
				case TOOL_IMAC_SLP_CODE_READ:
					//--------
					this.sn_maskedTextBox.Text = this.cfg_file.ReadKeyStr("SerialNumber", "");
					this.desc_textBox.Text = this.cfg_file.ReadKeyStr("Description", "");
					break;
				//--------
				case TOOL_IMAC_SLP_CODE_WRITE:
					//--------
					this.filename_textBox.Text = this.cfg_file.ReadKeyStr("Filename", "");
					this.sn_maskedTextBox.Visible = false;
					this.sn_label.Visible = false;
					this.desc_textBox.Visible = false;
					this.desc_label.Visible = false;
					break;
				//--------
				case TOOL_IMAC_OS_CODE_WRITE:
					//--------
					this.filename_textBox.Text = "iMAC Controller OS v4_2.hex";
					this.sn_maskedTextBox.Visible = false;
					this.sn_label.Visible = false;
					this.desc_textBox.Visible = false;
					this.desc_label.Visible = false;
					break;
				//--------
				case TOOL_ISUPS_V1:
					//--------
					this.filename_textBox.Text = this.cfg_file.ReadKeyStr("Filename", "");
					this.desc_textBox.Text = this.cfg_file.ReadKeyStr("Description", "");
					break;
				//--------
				case TOOL_DCS_V1:
					//--------
					this.filename_textBox.Text = this.cfg_file.ReadKeyStr("Filename", "");
					this.desc_textBox.Visible = false;
					this.desc_label.Visible = false;
					break;
				//--------
				default:
					//-------------
					this.desc_textBox.Text = "";
					break;
			}
			//----------------
			this.folderBrowserDialog.SelectedPath = this.dir_textBox.Text;
			//-------
			this.openFileDialog.InitialDirectory = this.dir_textBox.Text;
			// Both dialogs start at the loaded directory and filename.
			this.openFileDialog.FileName = this.filename_textBox.Text;
			//-------
			this.general_checkBox1.Checked = this.cfg_file.ReadKeyBool("GeneralCheckbox1", false);
			//--------
			switch (tool_type)
			{
				//--------
				case TOOL_IMAC_SLP_CODE_WRITE:
				case TOOL_ISUPS_V1:
					//----------
					this.general_checkBox2.Checked = this.cfg_file.ReadKeyBool("GeneralCheckbox2", false);
					break;
				// Other tools have checkbox 2 forced on and disabled; GeneralCheckBox2_UpdateField
				// later sets Enabled again from the tool type and admin_mode.
				default:
					//--------
					this.general_checkBox2.Checked = true;
					this.general_checkBox2.Enabled = false;
					break;
			}
		}

		//--------------
		void Config_Save()
		{
			//----------
			this.cfg_file.WriteKeysForm(this);
			//---------------
			this.cfg_file.WriteKeyStr("SerialNumber", this.sn_maskedTextBox.Text);
			// Serial number, description and directory are saved for every tool, even those that
			// hide or override them; Config_Load reads each back only for the tools that use it.
			this.cfg_file.WriteKeyStr("Description", this.desc_textBox.Text);
			this.cfg_file.WriteKeyStr("Directory", dir_textBox.Text);
			//-------
			if ((tool_type & TOOL_ACTION_MASK) == TOOL_ACTION_WRITE)
			{
				// Only tools whose code masks to TOOL_ACTION_WRITE save the filename here.
				this.cfg_file.WriteKeyStr("Filename", this.filename_textBox.Text);
			}
			//-------
			this.cfg_file.WriteKeyBool("GeneralCheckbox1", this.general_checkBox1.Checked);
			this.cfg_file.WriteKeyBool("GeneralCheckbox2", this.general_checkBox2.Checked);
			//------------------
			this.cfg_file.SaveToFile();
		}

		//--------------
		void Browse_Click()
		{
			//--------------
			int action = tool_type & TOOL_ACTION_MASK;
			//----------
			switch (action)
			{
				//--------
				case TOOL_ACTION_READ:
					//-------
					this.folderBrowserDialog.ShowDialog();
					// Read tools pick a folder. SelectedPath is copied whatever the dialog result,
					// so a cancelled dialog leaves the previous path, which Config_Load set from
					// the directory field.
					this.dir_textBox.Text = this.folderBrowserDialog.SelectedPath;
					break;
				//--------
				case TOOL_ACTION_WRITE:
					//-------
					this.openFileDialog.ShowDialog();
					//-------
					if (this.openFileDialog.FileName != "")
					{
						//-------
						if (Path.GetDirectoryName(this.openFileDialog.FileName) != "")
						{
							// Only a FileName that has a folder part replaces the directory. For
							// example C:\Hex\a.hex gives C:\Hex here and a.hex below, and
							// Dir_UpdateField then appends the backslash; a bare name leaves the
							// directory unchanged.
							this.dir_textBox.Text = Path.GetDirectoryName(this.openFileDialog.FileName);
						}
					}
					//-------
					this.filename_textBox.Text = Path.GetFileName(this.openFileDialog.FileName);
					// The next open dialog starts in the chosen folder.
					this.openFileDialog.InitialDirectory = this.dir_textBox.Text;
					break;
				//--------
				default:
					//---------
					this.dir_textBox.Text = "Error";
					// A code whose low bits are 0 or 3 marks both fields as errors.
					this.filename_textBox.Text = "Error";
					break;
			}
			//-------
			this.Dir_UpdateField();
			// Order matters: Dir_UpdateField, just above, adds the trailing backslash before
			// File_DateTime_UpdateField and FileContent_PreProcess join directory and filename
			// into a path.
			this.Filename_UpdateField();
			this.File_DateTime_UpdateField();
			this.FileContent_PreProcess();
			//--------
			UpdateLog("...Idle...+s+c");
			// With status back at TPS_IDLE after any earlier run, this blanks the old result and
			// time, and the bar is reset below, because both belonged to the previous file.
			this.ResultLabel_UpdateField();
			//---------
			this.progressBar.Value = 0;
			//--------
			this.ViewFileButton_Update();
		}

		//--------------
		void Dir_UpdateField()
		{
			//-------
			if (this.dir_textBox.Text == "")
			{
				// An empty field becomes placeholder text naming what to browse for. Every
				// placeholder contains "Browse", and the test below uses that word to tell
				// placeholders from real paths.
				switch (tool_type & TOOL_ACTION_MASK)
				{
					case TOOL_ACTION_READ:
						//-----------------
						this.dir_textBox.Text = "Browse for a directory...";
						break;
					//--------
					case TOOL_ACTION_WRITE:
						//-----------
						this.dir_textBox.Text = ("Browse for a directory and file...");
						break;
					//--------
					default:
						//-----------------
						this.dir_textBox.Text = "Error";
						break;
				}
			}
			//--- Append '\' at the end
			if (!this.dir_textBox.Text.Contains("Browse"))
			{
				// Any text without "Browse" gets a trailing backslash, e.g. C:\Data becomes
				// C:\Data\, so other methods can build paths as directory + filename. The test is
				// a substring match, so any text containing "Browse" is treated as a placeholder.
				if (!dir_textBox.Text.EndsWith(@"\"))
				{
					dir_textBox.Text = (dir_textBox.Text + @"\");
				}
			}
			//-------
			switch (tool_type & TOOL_ACTION_MASK)
			{
				// The label names the folder's role: output for read tools, source for write
				// tools.
				case TOOL_ACTION_READ:
					//-----------------
					this.dir_label.Text = "Output directory";
					break;
				//--------
				case TOOL_ACTION_WRITE:
					//-----------------
					this.dir_label.Text = "Source directory";
					break;
				//--------
				default:
					//-------------
					this.dir_label.Text = "Error";
					break;
			}
		}

		//--------------
		void Filename_UpdateField()
		{
			//--------
			switch (this.tool_type)
			{
				// For the SLP read, the field shows a name template while it is empty and again
				// when a run starts. A run is starting when status is TPS_WAITING_FOR_SETTLE,
				// which Process_StartOrAbort sets just before calling this.
				// SlpCodeRead_ProcessData later writes the real name.
				case TOOL_IMAC_SLP_CODE_READ:
					//-------
					if ((filename_textBox.Text == "") || (this.status == TPS_WAITING_FOR_SETTLE))
					{
						this.filename_textBox.Text = "SN(SerialNumber)-SLP(VersionString)-(Description).hex";
					}
					this.filename_label.Text = "Output filename (auto)";
					break;
				//--------
				case TOOL_IMAC_2_WEBSITE_CODE_WRITE:
				// Write tools keep the filename the user chose and only relabel the field.
				case TOOL_IMAC_SLP_CODE_WRITE:
				case TOOL_IMAC_OS_CODE_WRITE:
				case TOOL_IMAC_GM4_BOOTLOADER:
				case TOOL_IMAC_2_LOGGER_CODE_WRITE:
				case TOOL_DCS_V1:
				case TOOL_REMOTE_TRIPPING_STATION:
					//-----------------
					this.filename_label.Text = "Source filename";
					break;
				//--------
				case TOOL_ISUPS_V1:
					//-------
					if ((filename_textBox.Text == "") || (this.status == TPS_WAITING_FOR_SETTLE))
					{
						// ISUPS writes two output files whose names are built in
						// ISUPS_V1_Read_All_ProcessData; the field shows this template when it is
						// empty or a run starts.
						this.filename_textBox.Text = "ISUPSV1-SN(SerialNumber)-(EventLog/PeriodicLog)-(Date)-(Description).csv";
					}
					this.filename_label.Text = "Output filenames (auto)";
					break;

				//--------
				default:
					//-------
					this.filename_textBox.Text = "Error";
					// Codes with no case here, such as TOOL_IMAC_OS_CODE_READ, show Error in the
					// filename field.
					break;
			}
		}

		//--------
		void File_DateTime_UpdateField()
		{
			//--------
			String file_path = (this.dir_textBox.Text + this.filename_textBox.Text);
			//-------
			switch (this.tool_type)
			{
				// Only these two write tools show the file's last write time beside the filename
				// label.
				case TOOL_IMAC_SLP_CODE_WRITE:
				case TOOL_REMOTE_TRIPPING_STATION:
					//-------
					if (file_path.EndsWith("\\"))
					{
						// A path ending in a backslash means the filename is empty, so no time is
						// shown.
						this.file_datetime_label.Text = "";
					}
					else
					{
						String time = this.utils.File_GetLastWriteTime(file_path, "(dd/MMM/yyyy - HH:mm:ss)");
						this.file_datetime_label.Text = time;
					}
					break;
				//--------
				default:
					//----------
					this.file_datetime_label.Text = "";
					break;
			}
		}

		//--------------
		void GoButton_UpdateField()
		{
			//-------
			switch (this.tool_type)
			{
				// The first switch picks each tool's idle caption and the second overrides it by
				// status. So when Sleep calls this after a run, with status at TPS_IDLE, the
				// caption is restored and the button enabled.
				case TOOL_IMAC_2_WEBSITE_CODE_WRITE:
					//-------
					this.go_button.Text = ("iMAC2 - Website Code" + "\r\n" + "Write (Zip file -" + "›" + " iMAC2)");
					break;
				//--------
				case TOOL_IMAC_SLP_CODE_READ:
					//-------
					this.go_button.Text = ("iMAC - SLP Code" + "\r\n" + "Read (iMAC -" + "›" + " Hex file)");
					break;
				//--------
				case TOOL_IMAC_SLP_CODE_WRITE:
					//-------
					this.go_button.Text = ("iMAC - SLP Code" + "\r\n" + "Write (Hex file -" + "›" + " iMAC)");
					break;
				//--------
				case TOOL_IMAC_OS_CODE_WRITE:
					//-------
					this.go_button.Text = ("iMAC - Operating System" + "\r\n" + "Write (Hex file -" + "›" + " iMAC)");
					break;
				//--------
				case TOOL_IMAC_GM4_BOOTLOADER:
					//-------
					this.go_button.Text = ("iMAC - PIM Firmare" + "\r\n" + "Write (Binary file -" + "›" + " PIM)");
					break;
				//--------
				case TOOL_IMAC_2_LOGGER_CODE_WRITE:
					//-------
					this.go_button.Text = ("iMAC2 - Logger Code" + "\r\n" + "Write (Zip file -" + "›" + " iMAC2)");
					break;
				//--------
				case TOOL_ISUPS_V1:
					//-------
					this.go_button.Text = ("ISUPS - V1" + "\r\n" + "Read All Log Data");
					break;
				//--------
				case TOOL_DCS_V1:
					//-------
					this.go_button.Text = ("To Be Defined");
					break;
				//--------
				case TOOL_REMOTE_TRIPPING_STATION:
					//-------
					this.go_button.Text = ("Remote Tripping Station" + "\r\n" + "Write (Config file -" + "›" + " iMAC)");
					break;
				//--------
				default:
					//-------
					this.go_button.Text = this.name;
					break;
			}
			//-------
			switch (this.status)
			{
				// Only TPS_IDLE enables the button here. At TPS_INIT, TPS_COMPLETE and TPS_ERROR,
				// Enabled is left as FileContent_PreProcess or an earlier call set it.
				case TPS_IDLE:
					//------
					this.go_button.Enabled = true;
					break;
				// While a run is starting or busy, the button reads Abort, and go_button_Click
				// then reaches the abort branch of Process_StartOrAbort. The GM4 tool instead
				// shows Busy and disables the button.
				case TPS_WAITING_FOR_SETTLE:
				case TPS_BUSY_SSWC:
					//--------------
					if (this.tool_type == TOOL_IMAC_GM4_BOOTLOADER)
					{
						this.go_button.Text = "Busy...";
						this.go_button.Enabled = false;
					}
					else
					{
						this.go_button.Text = "Abort";
					}
					break;
			}
		}

		//--------------
		void GeneralCheckBox1_UpdateField()
		{
			//--------
			switch (this.tool_type)
			{
				// Checkbox 1 is the restart option for the SLP write, read in SlpCodeWrite, and is
				// labelled as the periodic-log option for ISUPS; it is hidden for every other
				// tool.
				case TOOL_IMAC_SLP_CODE_WRITE:
					//-------
					this.general_checkBox1.Visible = true;
					this.general_checkBox1.Text = ("Restart iMAC once Complete");
					break;
				case TOOL_ISUPS_V1:
					//-------
					this.general_checkBox1.Visible = true;
					this.general_checkBox1.Text = ("Read Periodic Log");
					break;
				default:
					//-------
					this.general_checkBox1.Visible = false;
					break;
			}
			//-------
			switch (this.status)
			{
				// Disabled while a run is starting or busy, so the option cannot change mid-run.
				case TPS_WAITING_FOR_SETTLE:
				case TPS_BUSY_SSWC:
					//--------
					this.general_checkBox1.Enabled = false;
					break;
				default:
					//-------
					this.general_checkBox1.Enabled = true;
					break;
			}
		}

		//--------------
		void GeneralCheckBox2_UpdateField()
		{
			//------------
			switch (this.tool_type)
			{
				// With admin_mode the SLP write label adds "(recommended)", and only in that mode
				// can the box be changed, as the status switch below shows.
				case TOOL_IMAC_SLP_CODE_WRITE:
					//--------
					if (admin_mode)
					{
						//--------
						this.general_checkBox2.Text = ("Verify after writing (recommended)");
					}
					else
					{
						this.general_checkBox2.Text = ("Verify after writing");
					}
					break;
				case TOOL_IMAC_OS_CODE_WRITE:
				case TOOL_IMAC_GM4_BOOTLOADER:
				case TOOL_IMAC_2_WEBSITE_CODE_WRITE:
				case TOOL_IMAC_2_LOGGER_CODE_WRITE:
				case TOOL_REMOTE_TRIPPING_STATION:
					//--------
					this.general_checkBox2.Text = ("Verify after writing");
					break;
				case TOOL_IMAC_SLP_CODE_READ:
				case TOOL_IMAC_OS_CODE_READ:
					//--------
					this.general_checkBox2.Text = ("Verify after reading");
					break;
				case TOOL_ISUPS_V1:
					//--------
					this.general_checkBox2.Text = ("Read Event Log");
					break;

				default:
					//--------------
					this.general_checkBox2.Text = "Error";
					break;
			}
			//-------
			switch (this.status)
			{
				case TPS_WAITING_FOR_SETTLE:
				case TPS_BUSY_SSWC:
					//--------
					this.general_checkBox2.Enabled = false;
					break;
				// Outside a run the box is disabled unless the tool is the SLP write in admin mode
				// or ISUPS. For every other tool it therefore stays as Config_Load left it, which
				// for most tools is checked.
				default:
					//-------
					this.general_checkBox2.Enabled = false;
					//--------
					if (tool_type == TOOL_IMAC_SLP_CODE_WRITE)
					{
						//----------
						if (admin_mode)
						{
							this.general_checkBox2.Enabled = true;
						}
					}
					else if (tool_type == TOOL_ISUPS_V1)
					{
						//----------
						this.general_checkBox2.Enabled = true;
					}
					break;
			}
		}

		//-------------
		void ResultLabel_UpdateField()
		{
			//----------
			DateTime time = DateTime.Now;
			//-------
			this.timestamp_label.Text = "";
			// Both fields are blanked first, so any status other than TPS_COMPLETE or TPS_ERROR
			// clears the previous result; TPS_WAITING_FOR_SETTLE at the start of a run is one such
			// case.
			this.result_label.Text = "";
			//-------
			switch (this.status)
			{
				case TPS_COMPLETE:
					//-----------
					this.result_label.ForeColor = Color.Green;
					this.result_label.Text = "COMPLETE";
					// Only completion stamps the time, in 12-hour form, for example (02:15 PM).
					this.timestamp_label.Text = time.ToString("(hh:mm tt)");
					break;
				case TPS_ERROR:
					//-----------
					this.result_label.ForeColor = Color.Red;
					this.result_label.Text = "!!ERROR!!";
					break;
			}
		}

		//------------
		void ReloadFileButton_Update()
		{
			//------
			if (this.tool_type != TOOL_IMAC_SLP_CODE_WRITE)
			{
				// Hides the reload button for every tool except the SLP write; for that tool its
				// visibility is left as it was.
				this.reload_file_button.Visible = false;
			}
		}

		//------------
		void PortCfgButton_Update()
		{
			//--------
			//--------
			switch (this.tool_type)
			{
				// The two tools served by imac_http_port relabel the button;
				// port_config_button_Click sends both to Gui_Show_Port.
				case TOOL_IMAC_2_WEBSITE_CODE_WRITE:
				case TOOL_IMAC_2_LOGGER_CODE_WRITE:
					//-------
					this.comport_cfg_button.Text = ("Ethernet Cfg");
					break;
				default:
					//-------
					this.comport_cfg_button.Text = ("Comport Cfg");
					break;
			}
		}

		//------------
		void ViewFileButton_Update()
		{
			//------
			if (this.tool_type != TOOL_REMOTE_TRIPPING_STATION)
			{
				// Only the RTS tool shows the view button, and only while a filename is present.
				// FileContent_PreProcess clears the filename when File_Load fails, so calling this
				// after it, as Browse_Click does, hides the button for a rejected file.
				this.view_file_button.Visible = false;
			}
			else
			{
				if (this.filename_textBox.Text.Length > 0)
				{
					this.view_file_button.Visible = true;
				}
				else
				{
					this.view_file_button.Visible = false;
				}
			}
		}


		//--------------
		void FileContent_PreProcess()
		{
			// Reads the selected file to show its version and decides whether the go button may be
			// enabled. The button is disabled first and re-enabled only by a successful check
			// below, so an early return on an empty directory or filename leaves it disabled.
			this.go_button.Enabled = false;
			//-------
			if (this.dir_textBox.Text.Length == 0) return;
			//---------
			if (this.filename_textBox.Text.Length == 0) return;
			//---------
			string file_path = (this.dir_textBox.Text + this.filename_textBox.Text);
			//--
			this.ForeColor_DefaultSet(this.version_string_label);
			// The version label is reset to the tool colour and blanked before each check, so
			// after a failed check only its red message remains.
			this.version_string_label.Text = "";
			//-------
			switch (this.tool_type)
			{
				//----------
				case TOOL_IMAC_2_WEBSITE_CODE_WRITE:
					//-------
					string version_str1 = this.imac_http_port.Imac2_Fw_ZipFile_WebsiteVersion_Extract(file_path);
					// An empty version string from the zip means the file was not accepted.
					if (version_str1 != "")
					{
						this.version_string_label.Text = ("Web Code : v" + version_str1);
						this.go_button.Enabled = true;
					}
					else
					{
						this.version_string_label.ForeColor = Color.Red;
						this.version_string_label.Text = "!! Version/File Error !!";
					}
					break;
				//----------
				case TOOL_IMAC_SLP_CODE_WRITE:
					//-------
					string version_str2 = this.utils.IntelHexFile_GetAsciiBlock(file_path, 0xB030, 20, false);
					version_str2 = version_str2.Trim();
					// The pattern needs a run of 5 to 20 printable ASCII characters, from space to
					// tilde, anywhere in the text, and the length test also requires the trimmed
					// text to be at least 5 long. For example "V2.13 ABC" (9 characters) passes,
					// while a block that trims to "" fails both tests.
					String pattern = "[ -~]{5,20}";
					bool result = Regex.IsMatch(version_str2, pattern);
					if ((version_str2.Length >= 5) && (result == true))
					{
						this.version_string_label.Text = ("SLP : " + version_str2);
						this.go_button.Enabled = true;
					}
					else
					{
						this.version_string_label.ForeColor = Color.Red;
						this.version_string_label.Text = "!! Version/File Error !!";
					}
					break;
				//----------
				case TOOL_IMAC_OS_CODE_WRITE:
					//-------
					this.file_version_number = 0;
					string file_text = this.utils.IntelHexFile_GetAsciiBlock(file_path, 0xFB00, 768, true);
					//-------
					MatchCollection matches = System.Text.RegularExpressions.Regex.Matches(file_text, @".*(S/W O.S. V(\d\.\d) [A-Z]{3} \d\d).*");
					// The dot does not match a newline, so each match lies within one line of the
					// block. A line gives at most one match because the leading and trailing .*
					// take the rest of it, and the file is accepted only when exactly one line
					// matches. Group 1 is the full "S/W O.S. V…" text shown in the label; group 2
					// is the d.d version.
					if (matches.Count == 1)
					{
						//--------
						version_str2 = matches[0].Groups[1].Value;
						this.version_string_label.Text = ("O.S. : " + version_str2);
						GroupCollection groups = matches[0].Groups;
						// Parsed with the invariant culture, so the decimal point is always a dot,
						// then scaled to tenths. For example "4.2" parses to about 4.1999998 as a
						// float, times 10 gives about 41.999998, and rounding yields 42.
						this.file_version_number = Convert.ToInt32( Math.Round(Convert.ToSingle(groups[2].Value, System.Globalization.CultureInfo.InvariantCulture) * 10d, 1));
						this.go_button.Enabled = true;
					}
					else
					{
						this.version_string_label.ForeColor = Color.Red;
						this.version_string_label.Text = "!! Version/File Error !!";
					}
					break;
				//----------
				case TOOL_IMAC_GM4_BOOTLOADER:
					//-------
					IGB_Gm4_Firmware_Binary_Parsed file_details = this.imac_gm4_bootl.BinaryFile_CheckAndParse(file_path);
					// On a failed parse the filename is cleared too, so a later
					// FileContent_PreProcess returns early and the button stays disabled until
					// another file is chosen.
					if (file_details.parse_ok == true)
					{
						version_str1 = ("PIM v" + file_details.gm4_info_file.app_custom_ver);
						version_str1 = version_str1 + (" (Core v" + file_details.gm4_info_file.app_core_ver);
						version_str1 = version_str1 + (", Eng v" + file_details.gm4_info_file.app_eng_ver + ")");
						this.version_string_label.Text = version_str1;
						this.go_button.Enabled = true;
					}
					else
					{
						this.filename_textBox.Text = "";
						this.version_string_label.ForeColor = Color.Red;
						this.version_string_label.Text = "!! Version/File Error !!";
					}
					break;
				//----------
				case TOOL_IMAC_2_LOGGER_CODE_WRITE:
					//-------
					version_str1 = this.imac_http_port.Imac2_Fw_ZipFile_LoggerVersion_Extract(file_path);
					if (version_str1 != "")
					{
						this.version_string_label.Text = ("Log Code : v" + version_str1);
						this.go_button.Enabled = true;
					}
					else
					{
						this.version_string_label.ForeColor = Color.Red;
						this.version_string_label.Text = "!! Version/File Error !!";
					}
					break;
				//----------
				case TOOL_REMOTE_TRIPPING_STATION:
					//--------
					if (false == this.imac_rts_config.File_Load(file_path))
					{
						// A file that File_Load rejects clears the filename, yet the RTS go button
						// is enabled either way. ValidateFieldsBeforeStart then fails the run,
						// because directory plus an empty filename is not an existing file.
						this.filename_textBox.Text = "";
					}
					this.go_button.Enabled = true;
					break;
				//----------
				default:
					//-------
					this.go_button.Enabled = true;
					break;
			}
			//----------
			switch (this.tool_type)
			{
				//---------
				case TOOL_IMAC_2_WEBSITE_CODE_WRITE:
				// Write tools that show a file version also get a tooltip on the version label,
				// giving the file's last write time and asking the user to confirm the file.
				case TOOL_IMAC_SLP_CODE_WRITE:
				case TOOL_IMAC_OS_CODE_WRITE:
				case TOOL_IMAC_2_LOGGER_CODE_WRITE:
				case TOOL_REMOTE_TRIPPING_STATION:
					//----------
					string last_write_time = this.utils.File_GetLastWriteTime(file_path, "dd/MM/yyyy HH:mm");
					this.toolTip.Active = true;
					//----
					this.toolTip.SetToolTip(this.version_string_label, "File Date, Time = " + last_write_time + "\r\n" + "Are you SURE this is the correct File / Version?");
					break;
				//--------
				case TOOL_IMAC_SLP_CODE_READ:
				// Setting Active to false turns off every tooltip of this component, including
				// those on the view, reload and help controls; ISUPS and GM4 leave it as it was.
				case TOOL_DCS_V1:
					//--------
					this.toolTip.Active = false;
					break;
			}

		}

		//--------------
		void PortInfoLabel_UpdateField()
		{
			//---------
			if (this.portinfo == null)
			{
				// There is nothing to show until PortInfoLabel_GetData has fetched text from a
				// child; tools with no child keep the designer text.
				return;
			}
			//------
			string port_info = this.portinfo;
			//------
			if (port_info.Contains("+f"))
			{
				// A "+f" marker anywhere in the text is removed and turns the label red. For
				// example "COM3 closed+f" shows as "COM3 closed" in red; text without the marker
				// is black.
				port_info = port_info.Replace("+f", "");
				this.port_info_label.ForeColor = Color.Red;
			}
			else
			{
				this.port_info_label.ForeColor = Color.Black;
			}
			//---------
			this.port_info_label.Text = port_info;
		}

		//-------------
		void EventManager_Timer()
		{
			//---------
			PortInfoLabel_UpdateField();
			//--------
			if (this.status == TPS_BUSY_SSWC)
			{
				// While busy, each tick moves the progress bar and then returns early if the
				// tool's child still reports busy. The status switch below therefore runs only
				// once the child has finished, or when status is not busy.
				this.GuiUpdatesWhenBusy();
				//-------
				switch (this.tool_type)
				{
					//---------
					case TOOL_IMAC_2_WEBSITE_CODE_WRITE:
					// The HTTP and GM4 children report a STATUS value, while the monitor, ISUPS
					// and RTS children report TPS codes that are compared directly with
					// TPS_BUSY_SSWC.
					case TOOL_IMAC_2_LOGGER_CODE_WRITE:
						//--------
						if (this.imac_http_port.Status() == STATUS.BUSY) return;
						break;
					//---------
					case TOOL_IMAC_SLP_CODE_READ:
					case TOOL_IMAC_SLP_CODE_WRITE:
					case TOOL_IMAC_OS_CODE_WRITE:
						//--------
						if (this.imac_monitor_port.Status() == TPS_BUSY_SSWC) return;
						break;
					//---------
					case TOOL_IMAC_GM4_BOOTLOADER:
						//-------
						if (this.imac_gm4_bootl.Status() == STATUS.BUSY) return;
						break;
					//---------
					case TOOL_ISUPS_V1:
						//--------
						if (this.isups_v1_port.Status() == TPS_BUSY_SSWC) return;
						break;
					//---------
					case TOOL_DCS_V1:
						//--------
						break;
					//---------
					case TOOL_REMOTE_TRIPPING_STATION:
						//--------
						if (this.imac_rts_config.Status() == TPS_BUSY_SSWC) return;
						break;
					// A tool code with no case here fails at once; status TPS_ERROR then takes the
					// error branch of the switch below in the same tick.
					default:
						//------
						this.status = TPS_ERROR;
						break;
				}
			}

			//-------
			switch (this.status)
			{
				//--------
				case TPS_WAITING_FOR_SETTLE:
					//-------
					switch (this.tool_type)
					{
						// At TPS_WAITING_FOR_SETTLE the tool's start method runs once. The start
						// methods in this form return TPS_BUSY_SSWC after handing work to the
						// child, or TPS_ERROR when their file check fails; RTS returns whatever
						// File_WriteToRTS gives.
						case TOOL_IMAC_2_WEBSITE_CODE_WRITE:
							//----
							this.status = this.Imac2WebCodeWrite();
							break;
						case TOOL_IMAC_SLP_CODE_READ:
							//----
							this.status = this.SlpCodeRead();
							break;
						case TOOL_IMAC_SLP_CODE_WRITE:
							this.status = this.SlpCodeWrite();
							break;
						case TOOL_IMAC_OS_CODE_WRITE:
							this.status = this.OsCodeWrite();
							break;
						case TOOL_IMAC_GM4_BOOTLOADER:
							this.status = this.Gm4FirmwareWrite();
							break;
						case TOOL_IMAC_2_LOGGER_CODE_WRITE:
							this.status = this.Imac2LogCodeWrite();
							break;
						case TOOL_ISUPS_V1:
							this.status = this.ISUPS_V1_Read_All();
							break;
						//----
						case TOOL_DCS_V1:
							//----
							break;
						//----
						case TOOL_REMOTE_TRIPPING_STATION:
							this.status = this.imac_rts_config.File_WriteToRTS();
							break;
						//----
						default:
							this.UpdateLog("Error - Section or mode selection NOT supported" + "+s+f");
							this.status = TPS_ERROR;
							break;
					}
					//-------
					if (this.status == TPS_BUSY_SSWC)
					{
						// Logged only when the start succeeded; a failed start is reported by the
						// TPS_ERROR branch on the next tick.
						this.UpdateLog("Busy..." + "+s+c");
					}
					break;
				//---------
				//--------
				case TPS_BUSY_SSWC:
					//------------
					switch (this.tool_type)
					{
						// The cast stores the child's STATUS number in status, so its finished and
						// failed values must equal TPS_COMPLETE and TPS_ERROR for the next tick to
						// report the result. Any other value that is not busy or waiting reaches
						// the default branch, which calls Sleep.
						case TOOL_IMAC_2_WEBSITE_CODE_WRITE:
						case TOOL_IMAC_2_LOGGER_CODE_WRITE:
							//----
							this.status = (int)this.imac_http_port.Status();
							break;
						case TOOL_IMAC_SLP_CODE_READ:
							// For the SLP read, a completed transfer is not the end:
							// SlpCodeRead_ProcessData writes and verifies the hex file, and its
							// result replaces status. Any other child state is copied as it is.
							status = this.imac_monitor_port.Status();
							if (status == TPS_COMPLETE)
							{
								this.status = this.SlpCodeRead_ProcessData();
							}
							break;
						case TOOL_IMAC_SLP_CODE_WRITE:
						case TOOL_IMAC_OS_CODE_WRITE:
							this.status = this.imac_monitor_port.Status();
							break;
						case TOOL_IMAC_GM4_BOOTLOADER:
							this.status = (int)this.imac_gm4_bootl.Status();
							break;
						case TOOL_ISUPS_V1:
							// ISUPS likewise finishes by saving its logs in
							// ISUPS_V1_Read_All_ProcessData before reporting completion.
							status = this.isups_v1_port.Status();
							if (status == TPS_COMPLETE)
							{
								this.status = this.ISUPS_V1_Read_All_ProcessData();
							}
							break;

						//----
						case TOOL_DCS_V1:
							//----
							break;
						//----
						case TOOL_REMOTE_TRIPPING_STATION:
							this.status = this.imac_rts_config.Status();
							break;
						//----
						default:
							//------
							this.status = TPS_ERROR;
							break;
					}
					break;
				//--------
				case TPS_COMPLETE:
					//--------
					this.ResultLabel_UpdateField();
					UpdateLog("Process Completed Successfully" + "+s+p");
					//--------
					this.status = TPS_IDLE;
					// Status was set to TPS_IDLE before MessageAfter opens its dialogs, so a tick
					// delivered while a dialog is open takes the default branch and calls Sleep
					// instead of repeating this branch.
					this.MessageAfter();
					break;
				//--------
				case TPS_ERROR:
					//--------
					this.ResultLabel_UpdateField();
					// The red error result stays on screen; status moves to TPS_IDLE, and the next
					// tick calls Sleep.
					UpdateLog("Error - Process Failed/Aborted (click 'log' buttons for more info)" + "+s+f");
					//--------
					this.status = TPS_IDLE;
					break;
				//---------
				default:
					//-------------------------------------------
					this.Sleep();
					// TPS_INIT and TPS_IDLE land here. Sleep stops the timer, so the timer runs
					// only during a run and for the single ticks that PortInfoLabel_GetData
					// requests.
					break;
			}
		}

		//--------------
		void GuiUpdatesWhenBusy()
		{
			//-------
			int progress;
			// Each child reports its progress as 0 to 1000, the range of the bar. ISUPS and DCS
			// report none, so their bar stays as it is.
			switch (this.tool_type)
			{
				// ProgressBar.Value throws for a value outside 0 to its Maximum of 1000, so a
				// child's Progress() must stay inside that range.
				case TOOL_IMAC_2_WEBSITE_CODE_WRITE:
				case TOOL_IMAC_2_LOGGER_CODE_WRITE:
					//----
					progress = this.imac_http_port.Progress();
					break;
				case TOOL_IMAC_SLP_CODE_READ:
				case TOOL_IMAC_SLP_CODE_WRITE:
				case TOOL_IMAC_OS_CODE_WRITE:
					//----
					progress = this.imac_monitor_port.Progress();
					break;
				case TOOL_IMAC_GM4_BOOTLOADER:
					//----
					progress = this.imac_gm4_bootl.Progress();
					break;
				case TOOL_REMOTE_TRIPPING_STATION:
					//----
					progress = this.imac_rts_config.Progress();
					break;
				default:
					//----
					return;
			}
			//-------
			this.progressBar.Value = progress;
		}

		//--------------
		void Process_StartOrAbort()
		{
			//-------
			switch (this.status)
			{
				// Called from the go button and from FormClosing: while a run is starting or busy
				// it aborts, otherwise it starts a new run.
				case TPS_WAITING_FOR_SETTLE:
				case TPS_BUSY_SSWC:
					//--------
					switch (this.tool_type)
					{
						case TOOL_IMAC_2_WEBSITE_CODE_WRITE:
						case TOOL_IMAC_2_LOGGER_CODE_WRITE:
							//----
							this.imac_http_port.Abort();
							break;
						case TOOL_IMAC_SLP_CODE_READ:
						case TOOL_IMAC_SLP_CODE_WRITE:
						case TOOL_IMAC_OS_CODE_WRITE:
							//---
							this.imac_monitor_port.Abort();
							break;
						case TOOL_IMAC_GM4_BOOTLOADER:
							//---
							this.imac_gm4_bootl.Abort();
							break;
						case TOOL_ISUPS_V1:
							//---
							this.isups_v1_port.Abort();
							break;
						//----
						case TOOL_REMOTE_TRIPPING_STATION:
							//---
							this.imac_rts_config.Abort();
							break;
						//----
					}
					//----
					UpdateLog("User abort");
					// The timer is still running, so setting TPS_ERROR lets the next ticks report
					// the failure and then return to idle.
					this.status = TPS_ERROR;
					break;
				//--------
				default:
					//---------
					UpdateLog(name);
					UpdateLog("Busy..." + "+s+c");
					//------
					if (this.ValidateFieldsBeforeStart() == TPS_COMPLETE)
					{
						// A failed check still goes through the rest of the set-up and starts the
						// timer, so the next tick's TPS_ERROR branch reports the failure and then
						// idles.
						this.status = TPS_WAITING_FOR_SETTLE;
					}
					else
					{
						this.status = TPS_ERROR;
					}
					//--------
					switch (this.tool_type)
					{
						// The tool's child is reset before the timer starts, so the start method
						// on the next tick runs against a freshly reset child.
						case TOOL_IMAC_2_WEBSITE_CODE_WRITE:
						case TOOL_IMAC_2_LOGGER_CODE_WRITE:
							//---
							this.imac_http_port.Reset();
							break;
						case TOOL_IMAC_SLP_CODE_READ:
						case TOOL_IMAC_SLP_CODE_WRITE:
						case TOOL_IMAC_OS_CODE_WRITE:
							//---
							this.imac_monitor_port.Reset();
							break;
						case TOOL_IMAC_GM4_BOOTLOADER:
							//---
							this.imac_gm4_bootl.Reset();
							break;
						case TOOL_ISUPS_V1:
							//---
							this.isups_v1_port.Reset();
							break;
						//----
						case TOOL_REMOTE_TRIPPING_STATION:
							//---
							this.imac_rts_config.Reset();
							break;
					}
					//--------
					this.progressBar.Value = 0;
					//--------
					this.sn_maskedTextBox.Enabled = false;
					// Inputs that feed the run are locked here and stay locked until Sleep unlocks
					// them.
					this.desc_textBox.Enabled = false;
					this.browse_button.Enabled = false;
					this.reload_file_button.Enabled = false;
					this.ResultLabel_UpdateField();
					// These refreshes rely on status having been set above: at
					// TPS_WAITING_FOR_SETTLE, Filename_UpdateField shows the template for read
					// tools and the checkbox updates disable the options.
					this.Filename_UpdateField();
					this.GeneralCheckBox1_UpdateField();
					this.GeneralCheckBox2_UpdateField();
					// FileContent_PreProcess re-reads the file, so the version and
					// file_version_number used by the start method match the file as it is now.
					// GoButton_UpdateField runs after it and, at TPS_WAITING_FOR_SETTLE, changes
					// the caption to Abort, or to Busy for GM4, without touching the enabled state
					// set here.
					this.FileContent_PreProcess();
					this.GoButton_UpdateField();
					//--------
					this.stop_watch.Reset();
					this.stop_watch.Start();
					//----
					//----
					this.timer.Interval = 200;
					// 200 ms polling drives the run from here on; the first tick calls the tool's
					// start method.
					this.timer.Start();
					//-------
					break;
			}
		}

		//--------------
		int ValidateFieldsBeforeStart()
		{
			//-----
			if (!System.IO.Directory.Exists(this.dir_textBox.Text))
			{
				// The field holds either a path ending in a backslash or placeholder text. A
				// placeholder is not a directory, so a field that was never browsed fails here.
				UpdateLog("Error - Directory field is incomplete or invalid" + "+s+f");
				return TPS_ERROR;
			}
			//----------
			if ((tool_type & TOOL_ACTION_MASK) == TOOL_ACTION_READ)
			{
				//---------
				StreamWriter myStream = null;
				// Read tools write into the directory, so it is shown to be writable by creating
				// and then deleting a probe file; any exception from the create is logged and
				// fails the check.
				string file_to_check = ("dordato_dir_access_test.txt");
				string full_path_file_to_check = (this.dir_textBox.Text + file_to_check);
				try
				{
					myStream = File.CreateText(full_path_file_to_check);
				}
				catch (Exception ex)
				{
					UpdateLog("Error - Unable to create file (is output directory valid?)" + "+s+f");
					UpdateLog(ex.Message);
					return TPS_ERROR;
				}
				myStream.Close();
				File.Delete(full_path_file_to_check);
			}
			//-----
			if ((tool_type & TOOL_ACTION_MASK) == TOOL_ACTION_WRITE)
			{
				string file_to_check = this.filename_textBox.Text;
				// Write tools need the source file to exist. With an empty filename the path is
				// the directory itself, which File.Exists reports as false.
				if (!System.IO.File.Exists(this.dir_textBox.Text + file_to_check))
				{
					UpdateLog("Error - Unable to open file" + "+s+f");
					return TPS_ERROR;
				}
			}
			//-------
			return TPS_COMPLETE;
		}

		//--------------
		bool ActionTypeIs(int list_of_types)
		{
			//------
			if ((this.tool_type & list_of_types) == 0) return false;
			//-------
			return true;
		}

		//--------------
		void Sleep()
		{
			// Stops the timer and the stopwatch and calls Sleep on the monitor, ISUPS and RTS
			// children; the HTTP and GM4 children have no Sleep call here. It then unlocks the
			// inputs that Process_StartOrAbort locked and refreshes the button and checkboxes for
			// the current status.
			timer.Stop();
			// The null check lets Sleep run even if no stopwatch has been created.
			if (stop_watch != null) stop_watch.Stop();
			//--------
			switch (tool_type)
			{
				//--------
				case TOOL_IMAC_SLP_CODE_READ:
				case TOOL_IMAC_SLP_CODE_WRITE:
				case TOOL_IMAC_OS_CODE_WRITE:
					//-------
					this.imac_monitor_port.Sleep();
					break;
				//--------
				case TOOL_ISUPS_V1:
					//-------
					this.isups_v1_port.Sleep();
					break;
				//--------
				case TOOL_REMOTE_TRIPPING_STATION:
					//-------
					this.imac_rts_config.Sleep();
					break;
			}
			//-------
			this.sn_maskedTextBox.Enabled = true;
			this.desc_textBox.Enabled = true;
			this.browse_button.Enabled = true;
			this.reload_file_button.Enabled = true;
			// With status at TPS_IDLE after a run, this re-enables the go button whatever the last
			// file check decided; at TPS_INIT it leaves that decision in place.
			this.GoButton_UpdateField();
			this.GeneralCheckBox1_UpdateField();
			this.GeneralCheckBox2_UpdateField();
			this.PortInfoLabel_UpdateField();
			//--------
		}

		//--------------
		int SlpCodeRead()
		{
			//-------
			UpdateLog("SLP Code - Read...( followed by a verify )...");
			//-----
			this.imac_monitor_port.SlpCodeRead();
			//------
			return TPS_BUSY_SSWC;
		}

		//--------------
		int SlpCodeRead_ProcessData()
		{
			//-------
			StreamWriter myWriter = null;
			//---------
			this.filename_textBox.Text = ("SN(" + sn_maskedTextBox.Text + ")");
			// Builds the output name from the serial number, the version string reported by the
			// monitor port and the optional description. For example, serial 1234-567890, version
			// "V1 A" and description "site b" give SN(1234-567890)-SLP(V1_A)-(site_b).hex once
			// spaces are replaced below.
			this.filename_textBox.Text = this.filename_textBox.Text + ("-SLP(" + this.imac_monitor_port.slp_code_version_string + ")");
			//-------
			this.desc_textBox.Text = desc_textBox.Text.Trim();
			//---
			if (this.desc_textBox.Text != "")
			{
				this.filename_textBox.Text = this.filename_textBox.Text + ("-(" + this.desc_textBox.Text + ")");
			}
			//--------
			this.filename_textBox.Text = this.filename_textBox.Text + ".hex";
			// Spaces, forward slashes and backslashes become underscores, so none of them can
			// split the name into folders.
			this.filename_textBox.Text = filename_textBox.Text.Replace(' ', '_');
			this.filename_textBox.Text = filename_textBox.Text.Replace('/', '_');
			this.filename_textBox.Text = filename_textBox.Text.Replace('\\', '_');
			//---------
			UpdateLog("Creating SLP Hex File - " + this.filename_textBox.Text + " ...");
			//--------
			String[] lines = this.imac_monitor_port.SlpRead_GetDataBlocks();
			// The monitor port must supply exactly 1025 lines; any other count fails the run
			// before a file is written.
			if (lines.Length != 1025) return TPS_ERROR;
			//------
			String path = dir_textBox.Text + this.filename_textBox.Text;
			//------
			if (System.IO.File.Exists(path) == true)
			{
				// The timer stops while the overwrite prompt is open. Status is still
				// TPS_BUSY_SSWC, so a tick during the dialog would call this method again.
				this.timer.Stop();
				//----------
				String msg_caption = "Warning ! File already exists !";
				DialogResult result = MessageBox.Show("Are you SURE you want to overwrite it ?" + "\r\n" + "Note - Data which has just been read will be lost if you select No", msg_caption, MessageBoxButtons.YesNo, MessageBoxIcon.Warning);
				if (result == DialogResult.No)
				{
					this.timer.Start();
					// Declining restarts polling and returns TPS_ERROR without writing the file.
					return TPS_ERROR;
				}
				this.timer.Start();
			}
			//------
			try
			{
				// Creating the file first lets an unwritable path be logged as an error instead of
				// escaping as an exception. The writer is closed at once, and WriteAllLines then
				// overwrites the empty file.
				myWriter = System.IO.File.CreateText(path);
			}
			catch (Exception ex)
			{
				UpdateLog("Error - Unable to create file (is output directory valid?)" + "+s+f");
				UpdateLog(ex.Message);
				return TPS_ERROR;
			}
			myWriter.Close();
			//----
			UpdateLog("Saving file...");
			System.IO.File.WriteAllLines(path, lines);
			//-----
			UpdateLog("Verifying file...");
			if (System.IO.File.Exists(path) == false)
			{
				UpdateLog("Error - Unable to create file (is output directory valid?)" + "+s+f");
				return TPS_ERROR;
			}
			// The file is read back and each line compared with what was written; the first
			// mismatch fails the run.
			String[] lines_readback = System.IO.File.ReadAllLines(path);
			for (int line = 0; line < lines.Length; line++)
			{
				String line_written = System.Convert.ToString(lines.GetValue(line));
				String line_read = System.Convert.ToString(lines_readback.GetValue(line));
				if (line_read != line_written)
				{
					UpdateLog("Error - File verify failed" + "+s+f");
					return TPS_ERROR;
				}
			}
			UpdateLog("Verify is complete");
			//-----
			return TPS_COMPLETE;
		}

		//--------------
		int SlpCodeWrite()
		{
			//-------
			UpdateLog("SLP Code - Write...( followed by an optional verify )...");
			//----- Check the file (checksum etc.)
			String file_to_check = this.filename_textBox.Text;
			// The hex file is read again when the run starts and checked by IntelHexFile_Verify
			// before anything is handed to the monitor port, so a damaged file fails here with
			// nothing sent.
			String[] lines;
			lines = System.IO.File.ReadAllLines(this.dir_textBox.Text + file_to_check);
			if (this.utils.IntelHexFile_Verify(lines, 0, 1024, 32) == false)
			{
				UpdateLog("Error - File integrity failed" + "+s+f");
				return TPS_ERROR;
			}
			else
			{
				UpdateLog("File verify OK" + "+s+p");
			}
			//----------
			bool restart;
			//----------
			if (this.general_checkBox1.Checked)
			{
				// Checkbox 1 gives the restart flag and checkbox 2 the verify flag; both go to the
				// monitor port with the lines.
				restart = true;
			}
			else
			{
				restart = false;
			}
			//----------
			bool verify;
			//----------
			if (this.general_checkBox2.Checked)
			{
				verify = true;
			}
			else
			{
				verify = false;
			}
			//----
			this.imac_monitor_port.SlpCodeWrite(lines, verify, restart);
			//------
			return TPS_BUSY_SSWC;
		}

		//--------------
		int OsCodeWrite()
		{
			//-------
			UpdateLog("OS Code - Write...( followed by a verify )...");
			//----- Check the file (checksum etc.)
			String file_to_check = this.filename_textBox.Text;
			// The same read and integrity check as SlpCodeWrite, with different arguments to
			// IntelHexFile_Verify.
			String[] lines;
			lines = System.IO.File.ReadAllLines(this.dir_textBox.Text + file_to_check);
			if (this.utils.IntelHexFile_Verify(lines, 0x0000, 0, 0) == false)
			{
				UpdateLog("Error - File integrity failed" + "+s+f");
				return TPS_ERROR;
			}
			//------------
			//----
			if (this.file_version_number < 42)
			{
				// file_version_number comes from FileContent_PreProcess during
				// Process_StartOrAbort. Below 42, meaning 4.2, only admin_mode may continue; for
				// example a file reporting 4.1 gives 41 and is refused.
				if (this.admin_mode == false)
				{
					UpdateLog("Error - O.S. File version incorrect. Should be v4.2 or greater" + "+s+f");
					return TPS_ERROR;
				}
			}
			//------
			this.imac_monitor_port.OsCodeWrite(lines);
			//------
			return TPS_BUSY_SSWC;
		}

		//--------------
		int Gm4FirmwareWrite()
		{
			//-------
			UpdateLog("GM4 Code - Write...(with verify )...s");
			//-----
			String file_path = this.filename_textBox.Text;
			// The directory field ends in a backslash, so this join gives a full path. The file is
			// parsed again here and the result handed to the bootloader as one task. This method
			// always reports busy and leaves any failure to the child's status.
			file_path = this.dir_textBox.Text + file_path;
			//----- Check the file (checksum etc.) and Get components
			IGB_Gm4_Firmware_Binary_Parsed file_details = this.imac_gm4_bootl.BinaryFile_CheckAndParse(file_path);
			//----
			this.imac_gm4_bootl.Tasks_Execute(new IGB_Gm4_Firmware_Update_Task_Item(file_details));
			//------

			//------------
			return TPS_BUSY_SSWC;
		}

		//--------------
		int Imac2WebCodeWrite()
		{
			//---------
			UpdateLog("Imac2WebCodeWrite()");
			//---
			string file_path = this.filename_textBox.Text;
			// The zip structure is checked before any task reaches imac_http_port, so a failed
			// check ends the run right here.
			file_path = this.dir_textBox.Text + file_path;
			//--- Check zip file structure - must have expected files present etc.
			if (Utils_File.Zip_CheckIntegrity(file_path) == false)
			{
				UpdateLog("Error - File integrity failed" + "+s+f");
				return TPS_ERROR;
			}
			//---
			this.imac_http_port.Tasks_Execute(new IHP_IMAC2_WEB_CODE_WRITE_TASK_ITEM(file_path));
			//------
			return TPS_BUSY_SSWC;
		}

		//--------------
		int Imac2LogCodeWrite()
		{
			//---------
			UpdateLog("Imac2LogCodeWrite()");
			//---
			string file_path = this.filename_textBox.Text;
			// Same flow as Imac2WebCodeWrite, but with the logger task item.
			file_path = this.dir_textBox.Text + file_path;
			//--- Check zip file structure - must have expected files present etc.
			if (Utils_File.Zip_CheckIntegrity(file_path) == false)
			{
				UpdateLog("Error - File integrity failed" + "+s+f");
				return TPS_ERROR;
			}
			//---
			this.imac_http_port.Tasks_Execute(new IHP_IMAC2_LOG_CODE_WRITE_TASK_ITEM(file_path));
			//------
			return TPS_BUSY_SSWC;
		}

		//--------------
		int ISUPS_V1_Read_All()
		{
			//---
			UpdateLog("ISUPS - Read All Data...");
			//-------
			this.isups_v1_port.Read_All_Data();
			//-----
			return TPS_BUSY_SSWC;
		}

		//--------------
		int ISUPS_V1_Read_All_ProcessData()
		{
			//-------
			string data_str;
			//----
			desc_textBox.Text = desc_textBox.Text.Trim();
			// The trimmed description is written back to the field. It then appears in brackets at
			// the end of both base names, after the serial number and today's date in dd/MM/yyyy
			// form, e.g. ISUPSV1-SN(1234-567890)-(EventLog)-(date)-(site). Save_Logs_To_File
			// receives the directory and both names.
			string desc_str = "";
			//----
			if (this.desc_textBox.Text != "")
			{
				desc_str = "(" + this.desc_textBox.Text + ")";
			}
			//----
			string date_str = (Utils.DateTime_GetCurrent("dd/MM/yyyy"));
			//---
			data_str = ("ISUPSV1" + "-SN(" + sn_maskedTextBox.Text + ")-" + "(PeriodicLog)-" + "(" + date_str + ")");
			if (desc_str != "")
			{
				data_str = data_str + ("-" + desc_str);
			}
			//----
			string event_str = ("ISUPSV1" + "-SN(" + sn_maskedTextBox.Text + ")-" + "(EventLog)-" + "(" + date_str + ")");
			if (desc_str != "")
			{
				event_str = event_str + ("-" + desc_str);
			}
			//-----
			if (true == this.isups_v1_port.Save_Logs_To_File(this.dir_textBox.Text, data_str, event_str))
			{
				UpdateLog("ISUPSV1 Logs Saving to File complete");
				return TPS_COMPLETE;
			}
			// A false return from Save_Logs_To_File fails the run, with no log line added here.
			return TPS_ERROR;
		}

		//--------------
		void MessageBefore()
		{
			//--------
			switch (this.tool_type)
			{
				// Called from the constructor, so this appears before the form is first shown. The
				// HTTP tools warn the user to wait after an update, and the SLP write asks the
				// user to note the listed settings before writing.
				case TOOL_IMAC_2_WEBSITE_CODE_WRITE:
				case TOOL_IMAC_2_LOGGER_CODE_WRITE:
					//--------
					String msg_caption = "Wait after Update";
					String msg_text;
					msg_text = "The Controller can take a bit of time to come fully online after an update." + "\r\n";
					msg_text = msg_text + "Please wait at least 30s before attempting any other actions";
					MessageBox.Show(msg_text, msg_caption, MessageBoxButtons.OK, MessageBoxIcon.Warning);
					break;
				// The SLP write shows a throwaway help form with one Add call, then disposes it as
				// soon as the dialog closes.
				case TOOL_IMAC_SLP_CODE_WRITE:
					//------------
					HelpWizardForm help_form = new HelpWizardForm("help_wizard_general_message");
					//-----
					help_form.Header("", false);
					//-----
					string[] pages;
					//-------
					help_form.Gui_Width_Set(550);
					//------
					pages = new string[] {"BEFORE Writing SLP code, NOTE the following (where applicable):-",
                            "#Controller Serial Communication Settings." + "\r\n" + "(Protocol, Baudrate, Parity, Stop bits, Mode, Slave address)",
                            "#Expected Modules Online.",
                            "#PSW Configuration.",
                            "#Any other relevant Controller Configuration not listed above.",
							"",
							"In Addition, be sure to follow the site relevant procedure for a Controller update/exchange."
                            };
					help_form.Add("imac_slp_write_warning_before", pages);
					help_form.Dialog("I Agree");
					help_form.Dispose();
					break;
			}
		}

		//--------------
		void MessageAfter()
		{
			//--------
			switch (this.tool_type)
			{
				// Called from the TPS_COMPLETE branch of EventManager_Timer, after a successful
				// run; the SLP write case asks for the noted settings to be set again.
				case TOOL_IMAC_2_WEBSITE_CODE_WRITE:
				case TOOL_IMAC_2_LOGGER_CODE_WRITE:
					//--------
					String msg_caption = "Wait after Update";
					String msg_text;
					msg_text = "The Controller can take a bit of time to come fully online after an update." + "\r\n";
					msg_text = msg_text + "Please wait at least 30s before attempting any other actions";
					MessageBox.Show(msg_text, msg_caption, MessageBoxButtons.OK, MessageBoxIcon.Warning);
					break;
				case TOOL_IMAC_SLP_CODE_WRITE:
					//------------
					HelpWizardForm help_form = new HelpWizardForm("help_wizard_general_message");
					//-----
					help_form.Header("", false);
					//-----
					string[] pages;
					//-------
					help_form.Gui_Width_Set(550);
					//------
					pages = new string[] {"AFTER Writing SLP code, SET the following (where applicable):-",
                            "#Controller Serial Communication Settings." + "\r\n" + "(Protocol, Baudrate, Parity, Stop bits, Mode, Slave address)",
                            "#Expected Modules Online.",
                            "#PSW Configuration.",
                            "#Any other relevant Controller Configuration not listed above.",
							"",
							"In Addition, be sure to follow the site relevant procedure for a Controller update/exchange."
                            };
					help_form.Add("imac_slp_write_warning_after", pages);
					help_form.Dialog("I Agree");
					help_form.Dispose();
					break;
			}
			//--------
		}

		//--------------
		void UpdateLog(string message)
		{
			//-------
			status_log.Add(message);
			//---
			new System.Windows.Forms.Label();
			// The status log keeps the message, and status_label copies the text and colour of its
			// latest entry. So whatever StatusLog makes of the markers appended to messages in
			// this form is what the label shows.
			System.Windows.Forms.Label latest_log_label = status_log.SpecialStatusLabel_GetLatest();
			//-------
			this.status_label.Text = latest_log_label.Text;
			this.status_label.ForeColor = latest_log_label.ForeColor;
		}

		//--------------
		void HelpWizard_Init()
		{
			//--------
			HelpWizardForm local_help_form;
			// Builds the help wizard once per form: a Help header and a width of 600. Then, for
			// four tools, Header and Add are called in turn, each Add taking a key and an array of
			// lines.
			local_help_form = new HelpWizardForm("HelpWizardForm");
			// Stored so HelpWizard_Show can open it later and Destructor can dispose it.
			this.help_wizard_form = local_help_form;
			//-----
			local_help_form.Header("Help");
			local_help_form.Gui_Width_Set(600);
			//-------
			switch (this.tool_type)
			{
				//-------
				case TOOL_IMAC_SLP_CODE_WRITE:
					//--------
					String[] pages;
					//--------
					local_help_form.Header("");
					pages = new string[] {"You will need the following:-",
                            "#The SLP Code Hex file (Sometimes unique per iMAC1/iMAC2 Controller)",
                            "#Access to the Controller power source",
                            "#Access to the back/rear of the Controller",
                            "#A suitable USB/RS232 to RS232 cable (Priledor P/N 180109)",
                            "#Internet connection to download the FTDI driver for the above cable",
							"OR",
                            "Install the driver from the Utilities section in dordaTo main menu"
                            };
					local_help_form.Add("imac_slp_write_intro", pages);
					//---
					local_help_form.Header("SLP Code Version - Current");
					pages = new string[] { "#On the iMAC1/iMAC2 Controller, navigate to the VERSION PAGE.",
					"#Make a careful Note of the \"SLP Code Version String\".\r\nThis is needed later to validate the SLP Hex File used."};
					local_help_form.Add("imac_slp_write_version_page", pages);
					//---
					local_help_form.Header("USB to RS232 Communications Cable");
					pages = new string[] { "#Switch the iMAC1/iMAC2 Controller OFF.",
					"#Gain access to the rear of the iMAC Controller.",
					"#Install the iMAC USB to RS232 Cable into the RS232 Interface.\r\nRefer to image.",
					"#Plug the USB end into your PC, and wait for Windows to install the driver.\r\nThis may take several minutes."};
					local_help_form.Add("imac_usb_to_rs232_adaptor_interfacing", pages);
					//---
					local_help_form.Header("Bootloader Mode");
					pages = new string[] { "#Press and HOLD the Controllers SHIFT+ENTER buttons.\r\nRefer to image.",
					"#Switch the Controller ON.",
					"#Wait at least 5 seconds.",
					"#Release the SHIFT+ENTER buttons.",
					"#The Controller display should be lit, BUT blank.\r\nRefer to image.\r\nBootloader Mode is now active."};
					local_help_form.Add("imac_shift_plus_enter_with_screen", pages);
					//---
					local_help_form.Header("USB Port Selection");
					pages = new string[] { "#In dordaTo, Click the Comport cfg button.",
					"#UNplug the USB cable from your PC.",
					"#Drop down the ComPort list of available Ports and note entries.\r\nOpening this list, triggers an automatic refresh.",
					"#Plug the iMAC USB to RS232 Cable into your PC, and wait 10 seconds.",
					"#Drop down the ComPort list again, and find the new entry.\r\nThis will be the iMAC cable.",
					"#Close the Comport config dialog, and verify the correct Comport is displayed."};
					local_help_form.Add("imac_monitorport_comport_change", pages);
					//---
					local_help_form.Header("Select SLP Hex File and Verify Version");
					pages = new string[] { "#In dordaTo, Click the Browse (...) button.\r\nFind the select the correct SLP Hex file.",
					"#Check that the filename is correct for your system.",
					"#Check that the file version is correct for your system."};
					local_help_form.Add("imac_slphexfile_select", pages);
					//---
					local_help_form.Header("Write SLP Hex File to the Controller");
					pages = new string[] { "#In dordaTo, Click the large \"iMAC - SLP Code Write\" button.",
					"#Wait until the green progress bar is Full...",
					"#...and COMPLETE is displayed in green"};
					local_help_form.Add("imac_slphexfile_write", pages);
					break;
				//-------
				case TOOL_IMAC_OS_CODE_WRITE:
					//--------
					//--------
					local_help_form.Header("");
					pages = new string[] {"You will need the following:-",
                            "#The O.S. Hex file (Same for all iMAC1/iMAC2 Controllers)",
                            "#Access to the Controller power source",
                            "#Access to the back/rear of the Controller",
                            "#A suitable USB/RS232 to RS232 cable (Priledor P/N 180109)",
                            "#Internet connection to download the FTDI driver for the above cable",
							"OR",
                            "Install the driver from the Utilities section in dordaTo main menu"
                            };
					local_help_form.Add("imac_os_write_intro", pages);
					//---
					local_help_form.Header("USB to RS232 Communications Cable");
					pages = new string[] { "#Switch the iMAC1/iMAC2 Controller OFF.",
					"#Gain access to the rear of the iMAC Controller.",
					"#Install the iMAC USB to RS232 Cable into the RS232 Interface.\r\nRefer to image.",
					"#Plug the USB end into your PC, and wait for Windows to install the driver.\r\nThis may take several minutes."};
					local_help_form.Add("imac_usb_to_rs232_adaptor_interfacing", pages);
					//---
					local_help_form.Header("Bootloader Mode");
					pages = new string[] { "#Press and HOLD the Controllers SHIFT+ENTER buttons.\r\nRefer to image.",
					"#Switch the Controller ON.",
					"#Wait at least 5 seconds.",
					"#Release the SHIFT+ENTER buttons.",
					"#The Controller display should be lit, BUT blank.\r\nRefer to image.\r\nBootloader Mode is now active."};
					local_help_form.Add("imac_shift_plus_enter_with_screen", pages);
					//---
					local_help_form.Header("USB Port Selection");
					pages = new string[] { "#In dordaTo, Click the Comport cfg button.",
					"#UNplug the USB cable from your PC.",
					"#Drop down the ComPort list of available Ports and note entries.\r\nOpening this list, triggers an automatic refresh.",
					"#Plug the iMAC USB to RS232 Cable into your PC, and wait 10 seconds.",
					"#Drop down the ComPort list again, and find the new entry.\r\nThis will be the iMAC cable.",
					"#Close the Comport config dialog, and verify the correct Comport is displayed."};
					local_help_form.Add("imac_monitorport_comport_change", pages);
					//---
					local_help_form.Header("Select Operating System Hex File and Verify Version");
					pages = new string[] { "#In dordaTo, Click the Browse (...) button.\r\nFind and select the correct O.S. Hex file.",
					"#Check that the filename is correct for your system.",
					"#Check that the file version is correct for your system."};
					local_help_form.Add("imac_oshexfile_select", pages);
					//---
					local_help_form.Header("Write Operating System Hex File to the Controller");
					pages = new string[] { "#In dordaTo, Click the large \"iMAC - Operating System Write\" button.",
					"#Wait until the green progress bar is Full...",
					"#...and COMPLETE is displayed in green"};
					local_help_form.Add("imac_oshexfile_write", pages);
					break;
				//-------
				case TOOL_REMOTE_TRIPPING_STATION:
					//--------
					//--------
					local_help_form.Header("");
					pages = new string[] {"You will need the following:-",
                            "#The RTS Config file for the RTS you wish to configure",
                            "#Access to the back/rear of the RTS Controller",
                            "#A suitable USB/RS232 to RS232 cable (Priledor P/N 180109)",
                            "#Internet connection to download the FTDI driver for the above cable",
							"OR",
                            "Install the driver from the Utilities section in dordaTo main menu"
                            };
					local_help_form.Add("imac_rtsconfig_write_intro", pages);
					//---
					local_help_form.Header("USB to RS232 Communications Cable");
					pages = new string[] { "#Switch the iMAC1/iMAC2 Controller OFF.",
					"#Gain access to the rear of the iMAC Controller.",
					"#Install the iMAC USB to RS232 Cable into the RS232 Interface.\r\nRefer to image.",
					"#Plug the USB end into your PC, and wait for Windows to install the driver.\r\nThis may take several minutes."};
					local_help_form.Add("imac_usb_to_rs232_adaptor_interfacing", pages);
					//---
					local_help_form.Header("USB Port Selection");
					pages = new string[] { "#In dordaTo, Click the Comport cfg button.",
					"#UNplug the USB cable from your PC.",
					"#Drop down the ComPort list of available Ports and note entries.\r\nOpening this list, triggers an automatic refresh.",
					"#Plug the iMAC USB to RS232 Cable into your PC, and wait at least 10 seconds.",
					"#Drop down the ComPort list again, and find the new entry.\r\nThis will be the iMAC cable.",
					"#Close the Comport config dialog, and verify the correct Comport is displayed."};
					local_help_form.Add("imac_monitorport_comport_change", pages);
					//---
					local_help_form.Header("Select RTS Config File and Verify ");
					pages = new string[] { "#In dordaTo, Click the Browse (...) button.\r\nFind and select the correct RTS Config file.",
					"#Check that the file is correct for your System/RTS."};
					local_help_form.Add("imac_rtsconfigfile_select.jpg", pages);
					//---
					local_help_form.Header("Write RTS Config File to the Controller");
					pages = new string[] { "#In dordaTo, Click the large \"Remote Tripping Station\r\nWrite (Config file >> iMAC)\" button.",
					"#Wait until the green progress bar is Full...",
					"#...and COMPLETE is displayed in green"};
					local_help_form.Add("imac_rtsconfigfile_write", pages);
					break;
				//-------
				case TOOL_IMAC_GM4_BOOTLOADER:
					//--------
					local_help_form.Header("");
					pages = new string[] {"(This tool is used for various GM4 based modules. E.g. PIM-SP, PIM-DP)",
							"You will need the following:-",
							"#The Firmware Binary file",
							"#A suitable USB to TTL UART Cable (3.3V). E.g. TTL-232R-3V3-WE or Similar",
							"",
							"The bootloader interface on these modules is:-",
							"#iMAC -L1 (black wire) -> PC Uart 0V",
							"#iMAC GM4 bootloader Tx (blue wire) -> PC Uart Rx",
							"#iMAC GM4 bootloader Rx (orange wire) <- PC Uart Tx"
							};
					local_help_form.Add("imac_gm4_fw_update_intro", pages);
					break;
			}
			//---------------------
			if ((this.tool_type == TOOL_IMAC_OS_CODE_WRITE) || (this.tool_type == TOOL_IMAC_SLP_CODE_WRITE) || (this.tool_type == TOOL_IMAC_GM4_BOOTLOADER) || (this.tool_type == TOOL_REMOTE_TRIPPING_STATION))
			{
				//-------
				Utils_Graphics.PictureBox_LoadFromResx("CSM_MSVS_Library", "question_mark_blue_circle_100x100", help_pictureBox, UG_RESIZE_TO_FIT_CONTAINER.YES);
				// Only these four tools load the help image and set the box visible;
				// help_pictureBox_MouseClick opens the wizard only when Visible is true.
				this.help_pictureBox.Visible = true;
			}
		}

		//--------------
		void HelpWizard_Show()
		{
			//-------
			help_wizard_form.Gui_Show();
			//--------
		}

		//--------------
		void HelpWizard_Hide()
		{
			//-------
			help_wizard_form.Gui_Hide();
			//--------
		}

		//--------------
		void Reload_File_Button_Clicked()
		{
			//-------
			timestamp_label.Text = "";
			// Clears the completion time and re-checks the file, so a file changed on disk gets a
			// fresh version label and go-button state.
			this.FileContent_PreProcess();
		}

		//--------------
		//--------------
		void View_File_Button_Clicked()
		{
			//-------
			this.imac_rts_config.ConfigView_UpdateAndShow(this);
		}

		//--------------
		public void PortInfoLabel_GetData()
		{
			//--------
			switch (this.tool_type)
			{
				//---------
				case TOOL_IMAC_2_WEBSITE_CODE_WRITE:
				// Fetches the port description from this tool's child; tools without a case leave
				// portinfo unchanged. The timer is started if it has stopped, so the next tick
				// paints the label; with the form idle, that tick then calls Sleep, which stops it
				// again.
				case TOOL_IMAC_2_LOGGER_CODE_WRITE:
					//--------
					this.portinfo = this.imac_http_port.Basic_Port_Info();
					break;
				//---------
				case TOOL_IMAC_SLP_CODE_READ:
				case TOOL_IMAC_SLP_CODE_WRITE:
				case TOOL_IMAC_OS_CODE_WRITE:
					//--------
					this.portinfo = this.imac_monitor_port.Basic_Port_Info();
					break;
				//---------
				case TOOL_IMAC_GM4_BOOTLOADER:
					//--------
					this.portinfo = this.imac_gm4_bootl.Basic_Port_Info();
					break;
				//---------
				case TOOL_ISUPS_V1:
					//--------
					this.portinfo = this.isups_v1_port.Basic_Port_Info();
					break;
				//--------
				case TOOL_REMOTE_TRIPPING_STATION:
					//---
					this.portinfo = this.imac_rts_config.Basic_Port_Info();
					break;

			}
			//-------
			if (this.timer.Enabled == false) this.timer.Start();
		}

		//--------------
		public void CallBacks_From_Children(object obj)
		{
			//---------
			if ((obj.GetType() == typeof(SD_CALLBACK_CMD)) && ((SD_CALLBACK_CMD)obj == SD_CALLBACK_CMD.UPDATE_INFO_LABEL))
			{
				//--------
				this.PortInfoLabel_GetData();
			}
			//---------
			if ((obj.GetType() == typeof(IGB_CALLBACK_CMD)) && ((IGB_CALLBACK_CMD)obj == IGB_CALLBACK_CMD.UPDATE_INFO_LABEL))
			{
				//--------
				this.PortInfoLabel_GetData();
			}
			//---------
			if (obj.GetType() == typeof(GENERAL_CALLBACK_CMD))
			{
				// Children signal with enum values. Both UPDATE_INFO_LABEL kinds refetch the port
				// info, the general commands pause or resume the run stopwatch, and other values
				// are ignored.
				switch ((GENERAL_CALLBACK_CMD)obj)
				{
					case GENERAL_CALLBACK_CMD.PERIODIC_TIMER_OFF:
						//-----
						this.stop_watch.Stop();
						break;
					case GENERAL_CALLBACK_CMD.PERIODIC_TIMER_ON:
						//-----
						this.stop_watch.Start();
						break;
				}
			}
		}

		//--------------
		public void ForeColor_DefaultSet(System.Windows.Forms.Control ctrl)
		{
			//----------
			ctrl.ForeColor = Color.Black;
			//-------
			switch (this.tool_type)
			{
				// Black is the base colour and six tools override it; this is applied to the
				// header and to the version label.
				case TOOL_IMAC_2_WEBSITE_CODE_WRITE:
					//---------
					ctrl.ForeColor = Color.DarkBlue;
					break;
				case TOOL_IMAC_SLP_CODE_READ:
					//---------
					ctrl.ForeColor = Color.Coral;
					break;
				case TOOL_IMAC_SLP_CODE_WRITE:
					//---------
					ctrl.ForeColor = Color.DarkOrange;
					break;
				case TOOL_IMAC_OS_CODE_WRITE:
					//---------
					ctrl.ForeColor = Color.DarkViolet;
					break;
				case TOOL_IMAC_2_LOGGER_CODE_WRITE:
					//---------
					ctrl.ForeColor = Color.DarkBlue;
					break;
				case TOOL_REMOTE_TRIPPING_STATION:
					//---------
					ctrl.ForeColor = Color.DarkViolet;
					break;
			}
		}

		//--------------
		private void dir_browse_button_Click(object sender, EventArgs e)
		{
			Browse_Click();
		}

		//--------------
		private void go_button_Click(object sender, EventArgs e)
		{
			Process_StartOrAbort();
		}

		//--------------
		private void status_log_button_Click(object sender, EventArgs e)
		{
			//--------
			switch (this.tool_type)
			{
				// The first five tools share this form's status_log, while GM4, ISUPS and RTS show
				// their child's own log window.
				case TOOL_IMAC_2_WEBSITE_CODE_WRITE:
				case TOOL_IMAC_2_LOGGER_CODE_WRITE:
				case TOOL_IMAC_SLP_CODE_READ:
				case TOOL_IMAC_SLP_CODE_WRITE:
				case TOOL_IMAC_OS_CODE_WRITE:
					//------
					this.status_log.Gui_Show();
					break;
				case TOOL_IMAC_GM4_BOOTLOADER:
					//------
					this.imac_gm4_bootl.Gui_Show_Log();
					break;
				case TOOL_ISUPS_V1:
					//------
					this.isups_v1_port.Gui_Show_Log();
					break;
				case TOOL_REMOTE_TRIPPING_STATION:
					//------
					this.imac_rts_config.Gui_Show_Log();
					break;
			}
		}

		//--------------
		private void comms_log_button_Click(object sender, EventArgs e)
		{
			//--------
			switch (this.tool_type)
			{
				// The comms log belongs to the tool's child, and each child type opens it through
				// its own method.
				case TOOL_IMAC_2_WEBSITE_CODE_WRITE:
				case TOOL_IMAC_2_LOGGER_CODE_WRITE:
					//------
					this.imac_http_port.Gui_Show_Log();
					break;
				case TOOL_IMAC_SLP_CODE_READ:
				case TOOL_IMAC_SLP_CODE_WRITE:
				case TOOL_IMAC_OS_CODE_WRITE:
					//------
					this.imac_monitor_port.Gui_Show_Log();
					break;
				case TOOL_IMAC_GM4_BOOTLOADER:
					//------
					this.imac_gm4_bootl.Gui_Show_Port_Log();
					break;
				case TOOL_ISUPS_V1:
					//------
					this.isups_v1_port.Gui_Show_ModbusPort();
					break;
				case TOOL_REMOTE_TRIPPING_STATION:
					//------
					this.imac_rts_config.Gui_Show_ProtocolPort();
					break;
			}
		}

		//--------------
		private void port_config_button_Click(object sender, EventArgs e)
		{
			//--------
			switch (this.tool_type)
			{
				// Port settings are opened on the tool's child; tool types without a case, such as
				// TOOL_DCS_V1, do nothing on click.
				case TOOL_IMAC_2_WEBSITE_CODE_WRITE:
				case TOOL_IMAC_2_LOGGER_CODE_WRITE:
					//------
					this.imac_http_port.Gui_Show_Port();
					break;
				case TOOL_IMAC_SLP_CODE_READ:
				case TOOL_IMAC_SLP_CODE_WRITE:
				case TOOL_IMAC_OS_CODE_WRITE:
					//------
					this.imac_monitor_port.Gui_Show_SerialPort();
					break;
				case TOOL_IMAC_GM4_BOOTLOADER:
					//------
					this.imac_gm4_bootl.Gui_Show_Port_Cfg();
					break;
				case TOOL_ISUPS_V1:
					//------
					this.isups_v1_port.Gui_Show_SerialPort();
					break;
				case TOOL_REMOTE_TRIPPING_STATION:
					//------
					this.imac_rts_config.Gui_Show_SerialPort();
					break;
			}
		}

		//--------------
		private void timer_Tick(object sender, EventArgs e)
		{
			// Every tick goes through the state machine in EventManager_Timer.
			EventManager_Timer();
		}

		//--------------
		private void MemTransferForm_FormClosing(object sender, FormClosingEventArgs e)
		{
			//--------
			if ((this.status == TPS_BUSY_SSWC) || (this.status == TPS_WAITING_FOR_SETTLE))
			{
				// Closing during a run aborts it and cancels this close. The form stays open while
				// the timer reports the abort and returns to idle, and a second close then goes
				// through.
				this.Process_StartOrAbort();
				e.Cancel = true;
			}
		}

		//--------------
		private void help_pictureBox_MouseClick(object sender, MouseEventArgs e)
		{
			//--------
			if (this.help_pictureBox.Visible == true)
			{
				this.HelpWizard_Show();
			}
		}

		//--------------
		private void reload_file_button_Click(object sender, EventArgs e)
		{
			Reload_File_Button_Clicked();
		}

		//--------------
		private void view_file_button_Click(object sender, EventArgs e)
		{
			View_File_Button_Clicked();
		}

	}
}
