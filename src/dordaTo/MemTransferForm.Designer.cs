namespace dordaTo
{
	partial class MemTransferForm
	{
		private System.ComponentModel.IContainer components = null;

		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				try
				{
					this.Destructor();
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

		public void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
			this.file_datetime_label = new System.Windows.Forms.Label();
			this.view_file_button = new System.Windows.Forms.Button();
			this.reload_file_button = new System.Windows.Forms.Button();
			this.version_string_label = new System.Windows.Forms.Label();
			this.general_checkBox1 = new System.Windows.Forms.CheckBox();
			this.result_label = new System.Windows.Forms.Label();
			this.desc_label = new System.Windows.Forms.Label();
			this.desc_textBox = new System.Windows.Forms.TextBox();
			this.status_label = new System.Windows.Forms.Label();
			this.go_button = new System.Windows.Forms.Button();
			this.filename_textBox = new System.Windows.Forms.TextBox();
			this.filename_label = new System.Windows.Forms.Label();
			this.dir_label = new System.Windows.Forms.Label();
			this.sn_label = new System.Windows.Forms.Label();
			this.comport_cfg_button = new System.Windows.Forms.Button();
			this.comms_detail_button = new System.Windows.Forms.Button();
			this.port_info_label = new System.Windows.Forms.Label();
			this.progressBar = new System.Windows.Forms.ProgressBar();
			this.status_detail_button = new System.Windows.Forms.Button();
			this.sn_maskedTextBox = new System.Windows.Forms.MaskedTextBox();
			this.dir_textBox = new System.Windows.Forms.TextBox();
			this.general_checkBox2 = new System.Windows.Forms.CheckBox();
			this.browse_button = new System.Windows.Forms.Button();
			this.timestamp_label = new System.Windows.Forms.Label();
			this.header_msg_label = new System.Windows.Forms.Label();
			this.help_pictureBox = new System.Windows.Forms.PictureBox();
			this.folderBrowserDialog = new System.Windows.Forms.FolderBrowserDialog();
			this.openFileDialog = new System.Windows.Forms.OpenFileDialog();
			this.timer = new System.Windows.Forms.Timer(this.components);
			this.toolTip = new System.Windows.Forms.ToolTip(this.components);
			this.tableLayoutPanel1.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.help_pictureBox)).BeginInit();
			this.SuspendLayout();
			//
			// tableLayoutPanel1
			//
			this.tableLayoutPanel1.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
			this.tableLayoutPanel1.ColumnCount = 26;
			this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 20F));
			this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 20F));
			this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 24F));
			this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 16F));
			this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 20F));
			this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 20F));
			this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 20F));
			this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 20F));
			this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 20F));
			this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 20F));
			this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 20F));
			this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 20F));
			this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 20F));
			this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 20F));
			this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 20F));
			this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 20F));
			this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 20F));
			this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 20F));
			this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 20F));
			this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 20F));
			this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 20F));
			this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 20F));
			this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 20F));
			this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 20F));
			this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 20F));
			this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 20F));
			this.tableLayoutPanel1.Controls.Add(this.file_datetime_label, 8, 8);
			this.tableLayoutPanel1.Controls.Add(this.view_file_button, 16, 8);
			this.tableLayoutPanel1.Controls.Add(this.reload_file_button, 10, 5);
			this.tableLayoutPanel1.Controls.Add(this.version_string_label, 0, 14);
			this.tableLayoutPanel1.Controls.Add(this.general_checkBox1, 1, 10);
			this.tableLayoutPanel1.Controls.Add(this.result_label, 12, 12);
			this.tableLayoutPanel1.Controls.Add(this.desc_label, 11, 2);
			this.tableLayoutPanel1.Controls.Add(this.desc_textBox, 11, 3);
			this.tableLayoutPanel1.Controls.Add(this.status_label, 0, 15);
			this.tableLayoutPanel1.Controls.Add(this.go_button, 1, 12);
			this.tableLayoutPanel1.Controls.Add(this.filename_textBox, 0, 9);
			this.tableLayoutPanel1.Controls.Add(this.filename_label, 0, 8);
			this.tableLayoutPanel1.Controls.Add(this.dir_label, 0, 5);
			this.tableLayoutPanel1.Controls.Add(this.sn_label, 0, 2);
			this.tableLayoutPanel1.Controls.Add(this.comport_cfg_button, 20, 17);
			this.tableLayoutPanel1.Controls.Add(this.comms_detail_button, 20, 16);
			this.tableLayoutPanel1.Controls.Add(this.port_info_label, 0, 17);
			this.tableLayoutPanel1.Controls.Add(this.progressBar, 0, 16);
			this.tableLayoutPanel1.Controls.Add(this.status_detail_button, 20, 15);
			this.tableLayoutPanel1.Controls.Add(this.sn_maskedTextBox, 0, 3);
			this.tableLayoutPanel1.Controls.Add(this.dir_textBox, 0, 6);
			this.tableLayoutPanel1.Controls.Add(this.general_checkBox2, 1, 11);
			this.tableLayoutPanel1.Controls.Add(this.browse_button, 23, 7);
			this.tableLayoutPanel1.Controls.Add(this.timestamp_label, 14, 14);
			this.tableLayoutPanel1.Controls.Add(this.header_msg_label, 0, 0);
			this.tableLayoutPanel1.Controls.Add(this.help_pictureBox, 22, 12);
			this.tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.tableLayoutPanel1.GrowStyle = System.Windows.Forms.TableLayoutPanelGrowStyle.FixedSize;
			this.tableLayoutPanel1.Location = new System.Drawing.Point(3, 0);
			this.tableLayoutPanel1.Name = "tableLayoutPanel1";
			this.tableLayoutPanel1.RowCount = 19;
			this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 26F));
			this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 26F));
			this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 26F));
			this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 35F));
			this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 18F));
			this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 26F));
			this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 26F));
			this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 26F));
			this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 26F));
			this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 26F));
			this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 26F));
			this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 26F));
			this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 26F));
			this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 26F));
			this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 26F));
			this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 26F));
			this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 26F));
			this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 26F));
			this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 26F));
			this.tableLayoutPanel1.Size = new System.Drawing.Size(503, 473);
			this.tableLayoutPanel1.TabIndex = 0;
			//
			// file_datetime_label
			//
			this.tableLayoutPanel1.SetColumnSpan(this.file_datetime_label, 8);
			this.file_datetime_label.Dock = System.Windows.Forms.DockStyle.Fill;
			this.file_datetime_label.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
			this.file_datetime_label.ForeColor = System.Drawing.Color.DimGray;
			this.file_datetime_label.Location = new System.Drawing.Point(163, 212);
			this.file_datetime_label.Margin = new System.Windows.Forms.Padding(3);
			this.file_datetime_label.Name = "file_datetime_label";
			this.file_datetime_label.Size = new System.Drawing.Size(154, 20);
			this.file_datetime_label.TabIndex = 40;
			this.file_datetime_label.Text = "(yyyy/mm/dd hh:mm.ss)";
			this.file_datetime_label.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
			//
			// view_file_button
			//
			this.tableLayoutPanel1.SetColumnSpan(this.view_file_button, 6);
			this.view_file_button.Dock = System.Windows.Forms.DockStyle.Fill;
			this.view_file_button.Location = new System.Drawing.Point(321, 210);
			this.view_file_button.Margin = new System.Windows.Forms.Padding(1);
			this.view_file_button.Name = "view_file_button";
			this.view_file_button.Size = new System.Drawing.Size(118, 24);
			this.view_file_button.TabIndex = 39;
			this.view_file_button.Text = "View file Content";
			this.toolTip.SetToolTip(this.view_file_button, "Shows the contents of the config file");
			this.view_file_button.UseVisualStyleBackColor = true;
			this.view_file_button.Visible = false;
			this.view_file_button.Click += new System.EventHandler(this.view_file_button_Click);
			//
			// reload_file_button
			//
			this.tableLayoutPanel1.SetColumnSpan(this.reload_file_button, 4);
			this.reload_file_button.Dock = System.Windows.Forms.DockStyle.Left;
			this.reload_file_button.Location = new System.Drawing.Point(201, 132);
			this.reload_file_button.Margin = new System.Windows.Forms.Padding(1);
			this.reload_file_button.Name = "reload_file_button";
			this.reload_file_button.Size = new System.Drawing.Size(78, 24);
			this.reload_file_button.TabIndex = 38;
			this.reload_file_button.Text = "Reload file";
			this.toolTip.SetToolTip(this.reload_file_button, "Re-Reads the SLP Version String from the file");
			this.reload_file_button.UseVisualStyleBackColor = true;
			this.reload_file_button.Visible = false;
			this.reload_file_button.Click += new System.EventHandler(this.reload_file_button_Click);
			//
			// version_string_label
			//
			this.tableLayoutPanel1.SetColumnSpan(this.version_string_label, 14);
			this.version_string_label.Dock = System.Windows.Forms.DockStyle.Fill;
			this.version_string_label.Font = new System.Drawing.Font("Arial Rounded MT Bold", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.version_string_label.Location = new System.Drawing.Point(1, 365);
			this.version_string_label.Margin = new System.Windows.Forms.Padding(1, 0, 1, 0);
			this.version_string_label.Name = "version_string_label";
			this.version_string_label.Padding = new System.Windows.Forms.Padding(5, 0, 0, 0);
			this.version_string_label.Size = new System.Drawing.Size(278, 26);
			this.version_string_label.TabIndex = 36;
			this.version_string_label.Text = "VERSION STRING";
			this.version_string_label.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			//
			// general_checkBox1
			//
			this.tableLayoutPanel1.SetColumnSpan(this.general_checkBox1, 25);
			this.general_checkBox1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.general_checkBox1.Location = new System.Drawing.Point(23, 264);
			this.general_checkBox1.Name = "general_checkBox1";
			this.general_checkBox1.Size = new System.Drawing.Size(494, 20);
			this.general_checkBox1.TabIndex = 30;
			this.general_checkBox1.Text = "General checkbox 1";
			this.general_checkBox1.UseVisualStyleBackColor = true;
			//
			// result_label
			//
			this.tableLayoutPanel1.SetColumnSpan(this.result_label, 9);
			this.result_label.Dock = System.Windows.Forms.DockStyle.Fill;
			this.result_label.Font = new System.Drawing.Font("Tahoma", 25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
			this.result_label.Location = new System.Drawing.Point(243, 316);
			this.result_label.Margin = new System.Windows.Forms.Padding(3);
			this.result_label.Name = "result_label";
			this.tableLayoutPanel1.SetRowSpan(this.result_label, 2);
			this.result_label.Size = new System.Drawing.Size(174, 46);
			this.result_label.TabIndex = 28;
			this.result_label.Text = "COMPLETE";
			this.result_label.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			//
			// desc_label
			//
			this.tableLayoutPanel1.SetColumnSpan(this.desc_label, 15);
			this.desc_label.Dock = System.Windows.Forms.DockStyle.Fill;
			this.desc_label.Location = new System.Drawing.Point(223, 55);
			this.desc_label.Margin = new System.Windows.Forms.Padding(3);
			this.desc_label.Name = "desc_label";
			this.desc_label.Size = new System.Drawing.Size(294, 20);
			this.desc_label.TabIndex = 27;
			this.desc_label.Text = "Description (optional but recommended)";
			this.desc_label.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
			//
			// desc_textBox
			//
			this.tableLayoutPanel1.SetColumnSpan(this.desc_textBox, 14);
			this.desc_textBox.Dock = System.Windows.Forms.DockStyle.Fill;
			this.desc_textBox.Location = new System.Drawing.Point(223, 81);
			this.desc_textBox.MaxLength = 40;
			this.desc_textBox.Name = "desc_textBox";
			this.desc_textBox.Size = new System.Drawing.Size(274, 22);
			this.desc_textBox.TabIndex = 26;
			this.desc_textBox.WordWrap = false;
			//
			// status_label
			//
			this.status_label.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.tableLayoutPanel1.SetColumnSpan(this.status_label, 20);
			this.status_label.Dock = System.Windows.Forms.DockStyle.Fill;
			this.status_label.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.status_label.Location = new System.Drawing.Point(3, 393);
			this.status_label.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
			this.status_label.Name = "status_label";
			this.status_label.Size = new System.Drawing.Size(394, 22);
			this.status_label.TabIndex = 25;
			this.status_label.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			//
			// go_button
			//
			this.tableLayoutPanel1.SetColumnSpan(this.go_button, 10);
			this.go_button.Dock = System.Windows.Forms.DockStyle.Fill;
			this.go_button.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
			this.go_button.Location = new System.Drawing.Point(20, 314);
			this.go_button.Margin = new System.Windows.Forms.Padding(0, 1, 0, 1);
			this.go_button.Name = "go_button";
			this.tableLayoutPanel1.SetRowSpan(this.go_button, 2);
			this.go_button.Size = new System.Drawing.Size(200, 50);
			this.go_button.TabIndex = 21;
			this.go_button.Text = "Write - Operating System code";
			this.go_button.UseVisualStyleBackColor = true;
			this.go_button.Click += new System.EventHandler(this.go_button_Click);
			//
			// filename_textBox
			//
			this.tableLayoutPanel1.SetColumnSpan(this.filename_textBox, 25);
			this.filename_textBox.Dock = System.Windows.Forms.DockStyle.Fill;
			this.filename_textBox.Enabled = false;
			this.filename_textBox.Location = new System.Drawing.Point(3, 238);
			this.filename_textBox.Name = "filename_textBox";
			this.filename_textBox.Size = new System.Drawing.Size(494, 22);
			this.filename_textBox.TabIndex = 19;
			//
			// filename_label
			//
			this.tableLayoutPanel1.SetColumnSpan(this.filename_label, 8);
			this.filename_label.Dock = System.Windows.Forms.DockStyle.Fill;
			this.filename_label.Location = new System.Drawing.Point(3, 212);
			this.filename_label.Margin = new System.Windows.Forms.Padding(3);
			this.filename_label.Name = "filename_label";
			this.filename_label.Size = new System.Drawing.Size(154, 20);
			this.filename_label.TabIndex = 18;
			this.filename_label.Text = "Output filename (auto)";
			this.filename_label.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
			//
			// dir_label
			//
			this.tableLayoutPanel1.SetColumnSpan(this.dir_label, 9);
			this.dir_label.Dock = System.Windows.Forms.DockStyle.Fill;
			this.dir_label.Location = new System.Drawing.Point(3, 134);
			this.dir_label.Margin = new System.Windows.Forms.Padding(3);
			this.dir_label.Name = "dir_label";
			this.dir_label.Size = new System.Drawing.Size(174, 20);
			this.dir_label.TabIndex = 16;
			this.dir_label.Text = "Output directory";
			this.dir_label.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
			//
			// sn_label
			//
			this.tableLayoutPanel1.SetColumnSpan(this.sn_label, 10);
			this.sn_label.Dock = System.Windows.Forms.DockStyle.Fill;
			this.sn_label.Location = new System.Drawing.Point(3, 55);
			this.sn_label.Margin = new System.Windows.Forms.Padding(3);
			this.sn_label.Name = "sn_label";
			this.sn_label.Size = new System.Drawing.Size(194, 20);
			this.sn_label.TabIndex = 10;
			this.sn_label.Text = "Serial number";
			this.sn_label.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
			//
			// comport_cfg_button
			//
			this.tableLayoutPanel1.SetColumnSpan(this.comport_cfg_button, 6);
			this.comport_cfg_button.Dock = System.Windows.Forms.DockStyle.Left;
			this.comport_cfg_button.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
			this.comport_cfg_button.Location = new System.Drawing.Point(401, 444);
			this.comport_cfg_button.Margin = new System.Windows.Forms.Padding(1, 1, 3, 1);
			this.comport_cfg_button.Name = "comport_cfg_button";
			this.comport_cfg_button.Size = new System.Drawing.Size(98, 24);
			this.comport_cfg_button.TabIndex = 9;
			this.comport_cfg_button.Text = "Comport cfg";
			this.comport_cfg_button.UseVisualStyleBackColor = true;
			this.comport_cfg_button.Click += new System.EventHandler(this.port_config_button_Click);
			//
			// comms_detail_button
			//
			this.tableLayoutPanel1.SetColumnSpan(this.comms_detail_button, 6);
			this.comms_detail_button.Dock = System.Windows.Forms.DockStyle.Left;
			this.comms_detail_button.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
			this.comms_detail_button.Location = new System.Drawing.Point(401, 418);
			this.comms_detail_button.Margin = new System.Windows.Forms.Padding(1, 1, 3, 1);
			this.comms_detail_button.Name = "comms_detail_button";
			this.comms_detail_button.Size = new System.Drawing.Size(98, 24);
			this.comms_detail_button.TabIndex = 8;
			this.comms_detail_button.Text = "Comms log";
			this.comms_detail_button.UseVisualStyleBackColor = true;
			this.comms_detail_button.Click += new System.EventHandler(this.comms_log_button_Click);
			//
			// port_info_label
			//
			this.port_info_label.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.tableLayoutPanel1.SetColumnSpan(this.port_info_label, 20);
			this.port_info_label.Dock = System.Windows.Forms.DockStyle.Fill;
			this.port_info_label.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.port_info_label.Location = new System.Drawing.Point(3, 445);
			this.port_info_label.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
			this.port_info_label.Name = "port_info_label";
			this.port_info_label.Size = new System.Drawing.Size(394, 22);
			this.port_info_label.TabIndex = 6;
			this.port_info_label.Text = "port info here";
			this.port_info_label.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			//
			// progressBar
			//
			this.tableLayoutPanel1.SetColumnSpan(this.progressBar, 20);
			this.progressBar.Dock = System.Windows.Forms.DockStyle.Fill;
			this.progressBar.Location = new System.Drawing.Point(3, 419);
			this.progressBar.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
			this.progressBar.MarqueeAnimationSpeed = 1000;
			this.progressBar.Maximum = 1000;
			this.progressBar.Name = "progressBar";
			this.progressBar.Size = new System.Drawing.Size(394, 22);
			this.progressBar.Step = 1;
			this.progressBar.TabIndex = 0;
			//
			// status_detail_button
			//
			this.tableLayoutPanel1.SetColumnSpan(this.status_detail_button, 6);
			this.status_detail_button.Dock = System.Windows.Forms.DockStyle.Left;
			this.status_detail_button.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
			this.status_detail_button.Location = new System.Drawing.Point(401, 392);
			this.status_detail_button.Margin = new System.Windows.Forms.Padding(1, 1, 3, 1);
			this.status_detail_button.Name = "status_detail_button";
			this.status_detail_button.Size = new System.Drawing.Size(98, 24);
			this.status_detail_button.TabIndex = 7;
			this.status_detail_button.Text = "Status log";
			this.status_detail_button.UseVisualStyleBackColor = true;
			this.status_detail_button.Click += new System.EventHandler(this.status_log_button_Click);
			//
			// sn_maskedTextBox
			//
			this.sn_maskedTextBox.AsciiOnly = true;
			this.tableLayoutPanel1.SetColumnSpan(this.sn_maskedTextBox, 11);
			this.sn_maskedTextBox.Dock = System.Windows.Forms.DockStyle.Fill;
			this.sn_maskedTextBox.Font = new System.Drawing.Font("Courier New", 24F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
			this.sn_maskedTextBox.InsertKeyMode = System.Windows.Forms.InsertKeyMode.Overwrite;
			this.sn_maskedTextBox.Location = new System.Drawing.Point(3, 81);
			this.sn_maskedTextBox.Mask = "0000-000000";
			this.sn_maskedTextBox.Name = "sn_maskedTextBox";
			this.sn_maskedTextBox.PromptChar = '0';
			this.sn_maskedTextBox.ResetOnPrompt = false;
			this.sn_maskedTextBox.ResetOnSpace = false;
			this.tableLayoutPanel1.SetRowSpan(this.sn_maskedTextBox, 2);
			this.sn_maskedTextBox.Size = new System.Drawing.Size(214, 35);
			this.sn_maskedTextBox.SkipLiterals = false;
			this.sn_maskedTextBox.TabIndex = 14;
			this.sn_maskedTextBox.TextMaskFormat = System.Windows.Forms.MaskFormat.IncludePromptAndLiterals;
			//
			// dir_textBox
			//
			this.tableLayoutPanel1.SetColumnSpan(this.dir_textBox, 23);
			this.dir_textBox.Dock = System.Windows.Forms.DockStyle.Fill;
			this.dir_textBox.Enabled = false;
			this.dir_textBox.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
			this.dir_textBox.Location = new System.Drawing.Point(3, 160);
			this.dir_textBox.Multiline = true;
			this.dir_textBox.Name = "dir_textBox";
			this.tableLayoutPanel1.SetRowSpan(this.dir_textBox, 2);
			this.dir_textBox.Size = new System.Drawing.Size(454, 46);
			this.dir_textBox.TabIndex = 15;
			//
			// general_checkBox2
			//
			this.tableLayoutPanel1.SetColumnSpan(this.general_checkBox2, 25);
			this.general_checkBox2.Dock = System.Windows.Forms.DockStyle.Fill;
			this.general_checkBox2.Location = new System.Drawing.Point(23, 288);
			this.general_checkBox2.Margin = new System.Windows.Forms.Padding(3, 1, 3, 3);
			this.general_checkBox2.Name = "general_checkBox2";
			this.general_checkBox2.Size = new System.Drawing.Size(494, 22);
			this.general_checkBox2.TabIndex = 29;
			this.general_checkBox2.Text = "General checkbox 2";
			this.general_checkBox2.UseVisualStyleBackColor = true;
			//
			// browse_button
			//
			this.browse_button.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
			this.tableLayoutPanel1.SetColumnSpan(this.browse_button, 2);
			this.browse_button.Dock = System.Windows.Forms.DockStyle.Fill;
			this.browse_button.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
			this.browse_button.Location = new System.Drawing.Point(461, 184);
			this.browse_button.Margin = new System.Windows.Forms.Padding(1, 1, 3, 3);
			this.browse_button.Name = "browse_button";
			this.browse_button.Size = new System.Drawing.Size(36, 22);
			this.browse_button.TabIndex = 17;
			this.browse_button.Text = "...";
			this.browse_button.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
			this.browse_button.UseVisualStyleBackColor = true;
			this.browse_button.Click += new System.EventHandler(this.dir_browse_button_Click);
			//
			// timestamp_label
			//
			this.tableLayoutPanel1.SetColumnSpan(this.timestamp_label, 12);
			this.timestamp_label.Dock = System.Windows.Forms.DockStyle.Fill;
			this.timestamp_label.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
			this.timestamp_label.ImageAlign = System.Drawing.ContentAlignment.TopCenter;
			this.timestamp_label.Location = new System.Drawing.Point(283, 368);
			this.timestamp_label.Margin = new System.Windows.Forms.Padding(3);
			this.timestamp_label.Name = "timestamp_label";
			this.timestamp_label.Size = new System.Drawing.Size(234, 20);
			this.timestamp_label.TabIndex = 31;
			this.timestamp_label.Text = "TimeStamp";
			//
			// header_msg_label
			//
			this.header_msg_label.AutoEllipsis = true;
			this.header_msg_label.AutoSize = true;
			this.tableLayoutPanel1.SetColumnSpan(this.header_msg_label, 25);
			this.header_msg_label.Dock = System.Windows.Forms.DockStyle.Fill;
			this.header_msg_label.Font = new System.Drawing.Font("Arial Rounded MT Bold", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
			this.header_msg_label.ForeColor = System.Drawing.Color.DarkOrange;
			this.header_msg_label.Location = new System.Drawing.Point(3, 0);
			this.header_msg_label.Name = "header_msg_label";
			this.header_msg_label.Padding = new System.Windows.Forms.Padding(0, 6, 0, 0);
			this.tableLayoutPanel1.SetRowSpan(this.header_msg_label, 2);
			this.header_msg_label.Size = new System.Drawing.Size(494, 52);
			this.header_msg_label.TabIndex = 32;
			this.header_msg_label.Text = "header_msg_label";
			this.header_msg_label.TextAlign = System.Drawing.ContentAlignment.TopCenter;
			//
			// help_pictureBox
			//
			this.tableLayoutPanel1.SetColumnSpan(this.help_pictureBox, 3);
			this.help_pictureBox.Dock = System.Windows.Forms.DockStyle.Fill;
			this.help_pictureBox.Location = new System.Drawing.Point(440, 319);
			this.help_pictureBox.Margin = new System.Windows.Forms.Padding(0, 6, 3, 6);
			this.help_pictureBox.Name = "help_pictureBox";
			this.tableLayoutPanel1.SetRowSpan(this.help_pictureBox, 2);
			this.help_pictureBox.Size = new System.Drawing.Size(57, 40);
			this.help_pictureBox.TabIndex = 37;
			this.help_pictureBox.TabStop = false;
			this.toolTip.SetToolTip(this.help_pictureBox, "Click here to launch Help Wizard");
			this.help_pictureBox.MouseClick += new System.Windows.Forms.MouseEventHandler(this.help_pictureBox_MouseClick);
			//
			// folderBrowserDialog
			//
			this.folderBrowserDialog.RootFolder = System.Environment.SpecialFolder.MyComputer;
			//
			// openFileDialog
			//
			this.openFileDialog.FileName = "openFileDialog";
			//
			// timer
			//
			this.timer.Tick += new System.EventHandler(this.timer_Tick);
			//
			// MemTransferForm
			//
			this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 14F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(506, 473);
			this.Controls.Add(this.tableLayoutPanel1);
			this.DoubleBuffered = true;
			this.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
			this.MaximumSize = new System.Drawing.Size(522, 512);
			this.MinimumSize = new System.Drawing.Size(522, 512);
			this.Name = "MemTransferForm";
			this.Padding = new System.Windows.Forms.Padding(3, 0, 0, 0);
			this.ShowIcon = false;
			this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
			this.Text = "iMAC - SLP Code - Read (save to hex file)";
			this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.MemTransferForm_FormClosing);
			this.tableLayoutPanel1.ResumeLayout(false);
			this.tableLayoutPanel1.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.help_pictureBox)).EndInit();
			this.ResumeLayout(false);
		}

		private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
		private System.Windows.Forms.ProgressBar progressBar;
		private System.Windows.Forms.Label port_info_label;
		private System.Windows.Forms.Button status_detail_button;
		private System.Windows.Forms.Button comms_detail_button;
		private System.Windows.Forms.Button comport_cfg_button;
		private System.Windows.Forms.Label sn_label;
		private System.Windows.Forms.MaskedTextBox sn_maskedTextBox;
		private System.Windows.Forms.Label dir_label;
		private System.Windows.Forms.TextBox dir_textBox;
		private System.Windows.Forms.Button browse_button;
		private System.Windows.Forms.TextBox filename_textBox;
		private System.Windows.Forms.Label filename_label;
		private System.Windows.Forms.Button go_button;
		private System.Windows.Forms.FolderBrowserDialog folderBrowserDialog;
		private System.Windows.Forms.Label status_label;
		private System.Windows.Forms.OpenFileDialog openFileDialog;
		private System.Windows.Forms.Label desc_label;
		private System.Windows.Forms.TextBox desc_textBox;
		private System.Windows.Forms.Label result_label;
		private System.Windows.Forms.CheckBox general_checkBox2;
		private System.Windows.Forms.CheckBox general_checkBox1;
		private System.Windows.Forms.Label timestamp_label;
		private System.Windows.Forms.Label header_msg_label;
		private System.Windows.Forms.Label version_string_label;
		private System.Windows.Forms.PictureBox help_pictureBox;
		private System.Windows.Forms.ToolTip toolTip;
		private System.Windows.Forms.Button reload_file_button;
		private System.Windows.Forms.Button view_file_button;
		private System.Windows.Forms.Label file_datetime_label;
		private System.Windows.Forms.Timer timer;
	}
}
