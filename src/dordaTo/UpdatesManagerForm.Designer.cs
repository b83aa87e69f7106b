namespace dordaTo
{
	using System;
	using System.ComponentModel;
	using System.Drawing;
	using System.Runtime.ExceptionServices;
	using System.Runtime.InteropServices;
	using System.Windows.Forms;

	public partial class UpdatesManagerForm : Form
	{
		// Form overrides dispose to clean up the component list.
		[HandleProcessCorruptedStateExceptions]
		protected override void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
		{
			if (disposing)
			{
				try
				{
					Destructor();

					if (components != null)
						components.Dispose();

					GC.KeepAlive(this);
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

		// Required by the Windows Form Designer
		private IContainer components;
		public Updates_Manager updates_mgr;
		public string name;
		public GlobalStruct global_struct;
		public ConfigFile cfg_file;
		public Utils utils;
		public StatusLog status_log;
		public Utils_Progress utils_progress;
		public HttpUtils http_utils;
		private Button status_log_button;
		private Label status_label;
		private Button action_button;
		private TableLayoutPanel main_tlp;
		private Label label;
		private ProgressBar progress_bar;
		public Custom_BackgroundWorker main_thread;
		private TabControl tabControl;
		private TabPage manager_tab;

		private static UM_MGR_TASK last_task;
		private volatile bool main_thread_exit;

		public UpdatesManagerForm(GlobalStruct _global_struct)
		{
			InitializeComponent();
			Constructor(_global_struct);
		}

		private void Constructor(GlobalStruct _global_struct)
		{
			global_struct = _global_struct;
			name = "UpdatesManager";

			updates_mgr = new Updates_Manager();
			updates_mgr.dordato.current_version = global_struct.dordato_version;

			status_log = new StatusLog(name, 100, null, null, null);
			status_log.Add("Idle", STATUSLOG_LABEL_TYPE.GENERAL);

			utils_progress = new Utils_Progress(progress_bar);
			http_utils = new HttpUtils(name, global_struct.http_client, status_log, utils_progress);

			cfg_file = new ConfigFile(name);
			Config_Load();

			utils = new Utils();

			main_thread = new Custom_BackgroundWorker(this,
				new Custom_BackgroundWorker.func_ptr(MainThread_DoWork),
				new Custom_BackgroundWorker.func_ptr(MainThread_ProgressChanged),
				new Custom_BackgroundWorker.func_ptr(MainThread_RunWorkerCompleted)
			);
			main_thread.RunWorkerAsync();
			GC.KeepAlive(this);
		}

		private void Destructor()
		{
			main_thread_exit = true;
			Config_Save();

			if (cfg_file != null) cfg_file.Dispose();
			if (status_log != null) status_log.Dispose();
			if (utils != null) utils.Dispose();
			if (main_thread != null) main_thread.Dispose();

			if (utils_progress != null) utils_progress.Dispose();

			GC.KeepAlive(this);
		}

		private void Config_Load()
		{
			cfg_file.ReadKeysForm(this);
			string s = cfg_file.ReadKeyStr("prod_docs_current_version", "1");
			updates_mgr.prod_docs.current_version = s;
			// The update server's address, eg. "http://server:port/": the folder that holds
			// dordato_updates_meta.csv and the zips it lists. Not set until the user sets it.
			updates_mgr.server_url = cfg_file.ReadKeyStr("updates_server_url", "");
			GC.KeepAlive(this);
		}

		private void Config_Save()
		{
			cfg_file.WriteKeysForm(this);
			cfg_file.WriteKeyStr("prod_docs_current_version", updates_mgr.prod_docs.current_version);
			cfg_file.WriteKeyStr("updates_server_url", updates_mgr.server_url);
			cfg_file.SaveToFile();
			GC.KeepAlive(this);
		}

		public void MainThread_DoWork()
		{
			status_log.Add("Thread1_DoWork()");

			while (!main_thread_exit)
			{
				UM_MGR_TASK task = updates_mgr.task;
				if (last_task != task)
				{
					// The task goes with the report: by the time the GUI thread gets it, GO_IDLE
					// has already become IDLE
					main_thread.ReportProgress((int)task);
					task = updates_mgr.task;
					last_task = task;
				}

				switch (task)
				{
					case UM_MGR_TASK.GO_IDLE:
					{
						updates_mgr.task = UM_MGR_TASK.IDLE;
					}
					break;

					case UM_MGR_TASK.IDLE:
					{
						// Waiting for a button: no need to spin
						System.Threading.Thread.Sleep(100);
					}
					break;

					case UM_MGR_TASK.INIT:
					{
						updates_mgr.task = UM_MGR_TASK.META_DOWNLOAD;
					}
					break;

					case UM_MGR_TASK.META_DOWNLOAD:
					{
						MetaFile_Download();
						updates_mgr.task = UM_MGR_TASK.GO_IDLE;
					}
					break;

					case UM_MGR_TASK.DORDATO_DOWNLOAD:
					{
						Dordato_Download();
						updates_mgr.task = UM_MGR_TASK.GO_IDLE;
					}
					break;

					default:
					{
						status_log.Add("ERROR - Thread1_DoWork() - Unhandled Task");
						updates_mgr.task = UM_MGR_TASK.GO_IDLE;
					}
					break;
				}
			}
		}

		public void MainThread_ProgressChanged()
		{
			status_label.ForeColor = Color.Black;
			switch ((UM_MGR_TASK)main_thread.custom_progress_percent)
			{
				case UM_MGR_TASK.IDLE:
				{
					if ((!updates_mgr.server_ok))
					{
						status_label.ForeColor = Color.Red;
						status_label.Text = "Failed to connect to Server / Download Meta Data at " + Utils.DateTime_GetCurrent("h:mm:ss tt");
						action_button.Text = "Check for Updates";
					}
					else
					{
						// What the server has against what is here
						UM_Update_Item dordato = updates_mgr.dordato;
						switch (dordato.download_state)
						{
							case UM_DOWNLOAD_STATE.AVAILABLE:
							{
								status_label.Text = "dordaTo v" + dordato.latest_version + " is available (this is " + dordato.current_version + ")";
								action_button.Text = "Download v" + dordato.latest_version;
							}
							break;

							case UM_DOWNLOAD_STATE.COMPLETE:
							{
								status_label.ForeColor = Color.Green;
								status_label.Text = "dordaTo v" + dordato.latest_version + " downloaded to " + Dordato_Download_Path_Get() + dordato.Download_Filename_Get();
								action_button.Text = "Check for Updates";
							}
							break;

							default:
							{
								status_label.Text = "dordaTo is up to date (" + dordato.current_version + ")";
								action_button.Text = "Check for Updates";
							}
							break;
						}
					}
				}
				break;

				case UM_MGR_TASK.GO_IDLE:
				{
					utils_progress.Reset();
					action_button.Enabled = true;
				}
				break;
			}
			GC.KeepAlive(this);
		}

		public void MainThread_RunWorkerCompleted()
		{
		}

		// ---------------------------------------------------------------------------------------------
		// Downloads (on main_thread)
		// ---------------------------------------------------------------------------------------------

		// Gets the meta file from the update server and keeps it as the master copy, which also holds
		// the product docs rules ProductDocsForm reads. Its HEADER section gives the latest version of
		// each item: "dordato_ver" and "prod_docs_ver" (and "meta_ver", "meta_date").
		public void MetaFile_Download()
		{
			status_log.Add("MetaFile_Download()");
			updates_mgr.server_ok = false;

			Uri server_uri;
			if (Uri.TryCreate(updates_mgr.server_url, UriKind.Absolute, out server_uri) == false)
			{
				status_log.Add("ERROR - No update server set (updates_server_url in the " + name + " config file)");
				return;
			}

			string meta_data = "";
			string meta_file = "dordato_updates_meta.csv";
			if (http_utils.WebPage_Scrape(new Uri(server_uri, meta_file), 5000, HU_ADD_CACHE_BUSTING.YES, ref meta_data) == false)
			{
				return;
			}

			string data_path = @"\Priledor\dordaTo\";
			string master_path = @"Updates\Master\";
			string master_and_path = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData) + data_path + master_path;
			using (System.IO.StreamWriter writer = utils.File_Text_CreateStreamWriter(master_and_path + meta_file, "csv", false))
			{
				if (writer == null)
				{
					status_log.Add("ERROR - Could not write " + master_and_path + meta_file);
					return;
				}
				writer.Write(meta_data);
			}

			using (CSV csv_file = new CSV())
			{
				csv_file.Data_LoadFromFile(master_and_path + meta_file);
				updates_mgr.meta_ver = csv_file.HeaderValueKeySet_GetValue("meta_ver", EXCLUDE_FIRST_ROW.NO) ?? "";
				updates_mgr.meta_date = csv_file.HeaderValueKeySet_GetValue("meta_date", EXCLUDE_FIRST_ROW.NO) ?? "";
				updates_mgr.dordato.latest_version = csv_file.HeaderValueKeySet_GetValue("dordato_ver", EXCLUDE_FIRST_ROW.NO) ?? "";
				updates_mgr.prod_docs.latest_version = csv_file.HeaderValueKeySet_GetValue("prod_docs_ver", EXCLUDE_FIRST_ROW.NO) ?? "";
			}
			status_log.Add("Meta Data v" + updates_mgr.meta_ver + " of " + updates_mgr.meta_date);

			updates_mgr.Cleanup_AfterMetaProcess();
			foreach (UM_Update_Item item in updates_mgr.update_item)
			{
				item.Check_IsDownloadAvailable();
				item.download_state = (item.download_available == true) ? UM_DOWNLOAD_STATE.AVAILABLE : UM_DOWNLOAD_STATE.NONE;
				status_log.Add(item.Download_Filename_Get() + " - here " + item.current_version + " - " + item.download_state.ToString());
			}

			updates_mgr.server_ok = true;
			GC.KeepAlive(this);
		}

		// Gets the latest dordaTo zip the meta file names into the downloads folder
		public void Dordato_Download()
		{
			status_log.Add("Dordato_Download()");
			UM_Update_Item dordato = updates_mgr.dordato;
			dordato.download_state = UM_DOWNLOAD_STATE.BUSY;

			string filename = dordato.Download_Filename_Get();
			string downld_path = Dordato_Download_Path_Get();
			Utils_File.Directory_Create(downld_path);

			Uri server_uri;
			if ((Uri.TryCreate(updates_mgr.server_url, UriKind.Absolute, out server_uri) == false) ||
				(http_utils.Http_File_Download(new Uri(server_uri, filename), downld_path + filename, 60000) == false))
			{
				// Shown as a failed connection: the next click checks the server again
				dordato.download_state = UM_DOWNLOAD_STATE.AVAILABLE;
				updates_mgr.server_ok = false;
				return;
			}

			dordato.download_state = UM_DOWNLOAD_STATE.COMPLETE;
			GC.KeepAlive(this);
		}

		private string Dordato_Download_Path_Get()
		{
			string data_path = @"\Priledor\dordaTo\";
			string downld_path = @"Updates\Downloaded\";
			return Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData) + data_path + downld_path;
		}

		private void InitializeComponent()
		{
			this.tabControl = new System.Windows.Forms.TabControl();
			this.manager_tab = new System.Windows.Forms.TabPage();
			this.main_tlp = new System.Windows.Forms.TableLayoutPanel();
			this.action_button = new System.Windows.Forms.Button();
			this.status_log_button = new System.Windows.Forms.Button();
			this.status_label = new System.Windows.Forms.Label();
			this.label = new System.Windows.Forms.Label();
			this.progress_bar = new System.Windows.Forms.ProgressBar();
			this.tabControl.SuspendLayout();
			this.manager_tab.SuspendLayout();
			this.main_tlp.SuspendLayout();
			this.SuspendLayout();
			// 
			// tabControl
			// 
			this.tabControl.Controls.Add(this.manager_tab);
			this.tabControl.Dock = System.Windows.Forms.DockStyle.Fill;
			this.tabControl.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
			this.tabControl.Location = new System.Drawing.Point(0, 0);
			this.tabControl.Margin = new System.Windows.Forms.Padding(2);
			this.tabControl.Name = "tabControl";
			this.tabControl.SelectedIndex = 0;
			this.tabControl.Size = new System.Drawing.Size(514, 161);
			this.tabControl.TabIndex = 2;
			// 
			// manager_tab
			// 
			this.manager_tab.Controls.Add(this.main_tlp);
			this.manager_tab.Location = new System.Drawing.Point(4, 23);
			this.manager_tab.Margin = new System.Windows.Forms.Padding(1);
			this.manager_tab.Name = "manager_tab";
			this.manager_tab.Padding = new System.Windows.Forms.Padding(2, 10, 2, 2);
			this.manager_tab.Size = new System.Drawing.Size(506, 134);
			this.manager_tab.TabIndex = 0;
			this.manager_tab.Text = "Manager";
			this.manager_tab.UseVisualStyleBackColor = true;
			// 
			// main_tlp
			// 
			this.main_tlp.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
			this.main_tlp.ColumnCount = 50;
			this.main_tlp.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 25F));
			this.main_tlp.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 25F));
			this.main_tlp.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 25F));
			this.main_tlp.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 25F));
			this.main_tlp.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 25F));
			this.main_tlp.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 25F));
			this.main_tlp.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 25F));
			this.main_tlp.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 25F));
			this.main_tlp.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 25F));
			this.main_tlp.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 25F));
			this.main_tlp.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 25F));
			this.main_tlp.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 25F));
			this.main_tlp.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 25F));
			this.main_tlp.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 25F));
			this.main_tlp.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 25F));
			this.main_tlp.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 25F));
			this.main_tlp.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 25F));
			this.main_tlp.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 25F));
			this.main_tlp.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 25F));
			this.main_tlp.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 25F));
			this.main_tlp.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 25F));
			this.main_tlp.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 25F));
			this.main_tlp.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 25F));
			this.main_tlp.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 25F));
			this.main_tlp.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 25F));
			this.main_tlp.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 25F));
			this.main_tlp.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 25F));
			this.main_tlp.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 25F));
			this.main_tlp.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 25F));
			this.main_tlp.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 25F));
			this.main_tlp.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 25F));
			this.main_tlp.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 25F));
			this.main_tlp.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 25F));
			this.main_tlp.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 25F));
			this.main_tlp.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 25F));
			this.main_tlp.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 25F));
			this.main_tlp.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 25F));
			this.main_tlp.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 25F));
			this.main_tlp.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 25F));
			this.main_tlp.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 25F));
			this.main_tlp.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 25F));
			this.main_tlp.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 25F));
			this.main_tlp.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 25F));
			this.main_tlp.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 25F));
			this.main_tlp.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 25F));
			this.main_tlp.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 25F));
			this.main_tlp.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 25F));
			this.main_tlp.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 25F));
			this.main_tlp.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 25F));
			this.main_tlp.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 25F));
			this.main_tlp.Controls.Add(this.label, 0, 0);
			this.main_tlp.Controls.Add(this.action_button, 0, 3);
			this.main_tlp.Controls.Add(this.status_log_button, 16, 3);
			this.main_tlp.Controls.Add(this.status_label, 0, 1);
			this.main_tlp.Controls.Add(this.progress_bar, 10, 3);
			this.main_tlp.Dock = System.Windows.Forms.DockStyle.Fill;
			this.main_tlp.GrowStyle = System.Windows.Forms.TableLayoutPanelGrowStyle.FixedSize;
			this.main_tlp.Location = new System.Drawing.Point(2, 10);
			this.main_tlp.Margin = new System.Windows.Forms.Padding(2);
			this.main_tlp.Name = "main_tlp";
			this.main_tlp.RowCount = 18;
			this.main_tlp.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 30F));
			this.main_tlp.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 30F));
			this.main_tlp.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 30F));
			this.main_tlp.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 30F));
			this.main_tlp.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 30F));
			this.main_tlp.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 30F));
			this.main_tlp.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 30F));
			this.main_tlp.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 30F));
			this.main_tlp.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 30F));
			this.main_tlp.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 30F));
			this.main_tlp.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 30F));
			this.main_tlp.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 30F));
			this.main_tlp.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 30F));
			this.main_tlp.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 30F));
			this.main_tlp.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 30F));
			this.main_tlp.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 30F));
			this.main_tlp.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 30F));
			this.main_tlp.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 30F));
			this.main_tlp.Size = new System.Drawing.Size(502, 122);
			this.main_tlp.TabIndex = 1;
			// 
			// action_button
			// 
			this.main_tlp.SetColumnSpan(this.action_button, 10);
			this.action_button.Dock = System.Windows.Forms.DockStyle.Fill;
			this.action_button.Location = new System.Drawing.Point(3, 93);
			this.action_button.Name = "action_button";
			this.action_button.Size = new System.Drawing.Size(244, 24);
			this.action_button.TabIndex = 80;
			this.action_button.Text = "Action";
			this.action_button.UseVisualStyleBackColor = true;
			this.action_button.Click += new System.EventHandler(this.Any_Button_Click);
			// 
			// status_log_button
			// 
			this.main_tlp.SetColumnSpan(this.status_log_button, 4);
			this.status_log_button.Dock = System.Windows.Forms.DockStyle.Fill;
			this.status_log_button.Location = new System.Drawing.Point(403, 93);
			this.status_log_button.Name = "status_log_button";
			this.status_log_button.Size = new System.Drawing.Size(94, 24);
			this.status_log_button.TabIndex = 10;
			this.status_log_button.TabStop = false;
			this.status_log_button.Text = "Details...";
			this.status_log_button.UseVisualStyleBackColor = true;
			this.status_log_button.Click += new System.EventHandler(this.Any_Button_Click);
			// 
			// status_label
			// 
			this.status_label.AutoSize = true;
			this.status_label.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.main_tlp.SetColumnSpan(this.status_label, 20);
			this.status_label.Dock = System.Windows.Forms.DockStyle.Fill;
			this.status_label.Location = new System.Drawing.Point(3, 33);
			this.status_label.Margin = new System.Windows.Forms.Padding(3);
			this.status_label.Name = "status_label";
			this.main_tlp.SetRowSpan(this.status_label, 2);
			this.status_label.Size = new System.Drawing.Size(494, 54);
			this.status_label.TabIndex = 74;
			this.status_label.Text = "Status";
			this.status_label.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// label
			// 
			this.label.AutoSize = true;
			this.main_tlp.SetColumnSpan(this.label, 3);
			this.label.Dock = System.Windows.Forms.DockStyle.Fill;
			this.label.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
			this.label.Location = new System.Drawing.Point(3, 3);
			this.label.Margin = new System.Windows.Forms.Padding(3);
			this.label.Name = "label";
			this.label.Size = new System.Drawing.Size(69, 24);
			this.label.TabIndex = 81;
			this.label.Text = "Status";
			this.label.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// progress_bar
			// 
			this.main_tlp.SetColumnSpan(this.progress_bar, 6);
			this.progress_bar.Dock = System.Windows.Forms.DockStyle.Fill;
			this.progress_bar.Location = new System.Drawing.Point(253, 94);
			this.progress_bar.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
			this.progress_bar.Name = "progress_bar";
			this.progress_bar.Size = new System.Drawing.Size(144, 22);
			this.progress_bar.TabIndex = 82;
			// 
			// UpdatesManagerForm
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 14F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(514, 161);
			this.Controls.Add(this.tabControl);
			this.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, 0);
			this.MaximumSize = new System.Drawing.Size(530, 200);
			this.MinimumSize = new System.Drawing.Size(530, 200);
			this.Name = "UpdatesManagerForm";
			this.ShowIcon = false;
			this.ShowInTaskbar = false;
			this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
			this.Text = "Updates";
			this.tabControl.ResumeLayout(false);
			this.manager_tab.ResumeLayout(false);
			this.main_tlp.ResumeLayout(false);
			this.main_tlp.PerformLayout();
			this.ResumeLayout(false);
		}

		private void Any_Button_Click(object sender, EventArgs e)
		{
			if (object.ReferenceEquals(sender, action_button))
			{
				action_button.Enabled = false;

				// Download Metadata
				if ((!updates_mgr.server_ok))
				{
					updates_mgr.task = UM_MGR_TASK.META_DOWNLOAD;
				}
				// Download what the metadata shows is newer, else look again
				else if (updates_mgr.dordato.download_state == UM_DOWNLOAD_STATE.AVAILABLE)
				{
					updates_mgr.task = UM_MGR_TASK.DORDATO_DOWNLOAD;
				}
				else
				{
					updates_mgr.task = UM_MGR_TASK.META_DOWNLOAD;
				}
			}
			if (object.ReferenceEquals(sender, status_log_button))
			{
				status_log.Gui_Show();
			}
			GC.KeepAlive(this);
		}
	}
}
