namespace dordaTo {
    partial class EngGraphForm {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        private System.Windows.Forms.Button status_log_button;
        private System.Windows.Forms.TableLayoutPanel tab1_tlp;
        private System.Windows.Forms.TabControl main_tabControl;
        private System.Windows.Forms.TabPage tabPage1;
        private System.Windows.Forms.SplitContainer main_splitContainer;
        private System.Windows.Forms.DataGridView src_files_dgv;
        private System.Windows.Forms.Button graph_update_button;
        private System.Windows.Forms.PictureBox help_picturebox;
        private System.Windows.Forms.DataGridViewTextBoxColumn file;
        private System.Windows.Forms.DataGridViewButtonColumn Details;
        private System.Windows.Forms.DataGridViewButtonColumn reload;
        private System.Windows.Forms.DataGridViewButtonColumn remove;
        private System.Windows.Forms.Label status_label;
        private System.Windows.Forms.Button button1;

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent() {
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
            this.tab1_tlp = new System.Windows.Forms.TableLayoutPanel();
            this.src_files_dgv = new System.Windows.Forms.DataGridView();
            this.file = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Details = new System.Windows.Forms.DataGridViewButtonColumn();
            this.reload = new System.Windows.Forms.DataGridViewButtonColumn();
            this.remove = new System.Windows.Forms.DataGridViewButtonColumn();
            this.main_tabControl = new System.Windows.Forms.TabControl();
            this.tabPage1 = new System.Windows.Forms.TabPage();
            this.main_splitContainer = new System.Windows.Forms.SplitContainer();
            this.status_label = new System.Windows.Forms.Label();
            this.button1 = new System.Windows.Forms.Button();
            this.help_picturebox = new System.Windows.Forms.PictureBox();
            this.graph_update_button = new System.Windows.Forms.Button();
            this.status_log_button = new System.Windows.Forms.Button();
            this.tab1_tlp.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.src_files_dgv)).BeginInit();
            this.main_tabControl.SuspendLayout();
            this.tabPage1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.main_splitContainer)).BeginInit();
            this.main_splitContainer.Panel1.SuspendLayout();
            this.main_splitContainer.Panel2.SuspendLayout();
            this.main_splitContainer.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.help_picturebox)).BeginInit();
            this.SuspendLayout();
            // 
            // tab1_tlp
            // 
            this.tab1_tlp.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.tab1_tlp.ColumnCount = 13;
            this.tab1_tlp.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 10F));
            this.tab1_tlp.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 30F));
            this.tab1_tlp.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 30F));
            this.tab1_tlp.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 30F));
            this.tab1_tlp.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 30F));
            this.tab1_tlp.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 30F));
            this.tab1_tlp.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 30F));
            this.tab1_tlp.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 30F));
            this.tab1_tlp.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 30F));
            this.tab1_tlp.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 30F));
            this.tab1_tlp.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 30F));
            this.tab1_tlp.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 30F));
            this.tab1_tlp.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 124F));
            this.tab1_tlp.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tab1_tlp.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tab1_tlp.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tab1_tlp.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tab1_tlp.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tab1_tlp.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tab1_tlp.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tab1_tlp.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tab1_tlp.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tab1_tlp.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tab1_tlp.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tab1_tlp.Controls.Add(this.src_files_dgv, 1, 1);
            this.tab1_tlp.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tab1_tlp.Location = new System.Drawing.Point(4, 2);
            this.tab1_tlp.Margin = new System.Windows.Forms.Padding(4, 2, 4, 2);
            this.tab1_tlp.Name = "tab1_tlp";
            this.tab1_tlp.RowCount = 30;
            this.tab1_tlp.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 10F));
            this.tab1_tlp.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 30F));
            this.tab1_tlp.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 30F));
            this.tab1_tlp.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 30F));
            this.tab1_tlp.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 30F));
            this.tab1_tlp.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 30F));
            this.tab1_tlp.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 30F));
            this.tab1_tlp.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 30F));
            this.tab1_tlp.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 30F));
            this.tab1_tlp.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 30F));
            this.tab1_tlp.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 30F));
            this.tab1_tlp.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 30F));
            this.tab1_tlp.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 30F));
            this.tab1_tlp.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 30F));
            this.tab1_tlp.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 30F));
            this.tab1_tlp.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 30F));
            this.tab1_tlp.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 30F));
            this.tab1_tlp.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 30F));
            this.tab1_tlp.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 30F));
            this.tab1_tlp.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 30F));
            this.tab1_tlp.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 30F));
            this.tab1_tlp.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 30F));
            this.tab1_tlp.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 30F));
            this.tab1_tlp.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 30F));
            this.tab1_tlp.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 30F));
            this.tab1_tlp.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 30F));
            this.tab1_tlp.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 30F));
            this.tab1_tlp.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 30F));
            this.tab1_tlp.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 30F));
            this.tab1_tlp.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 30F));
            this.tab1_tlp.Size = new System.Drawing.Size(789, 496);
            this.tab1_tlp.TabIndex = 0;
            // 
            // src_files_dgv
            // 
            this.src_files_dgv.AllowDrop = true;
            this.src_files_dgv.AllowUserToAddRows = false;
            this.src_files_dgv.AllowUserToDeleteRows = false;
            this.src_files_dgv.AllowUserToResizeColumns = false;
            this.src_files_dgv.AllowUserToResizeRows = false;
            this.src_files_dgv.BackgroundColor = System.Drawing.SystemColors.Control;
            this.src_files_dgv.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.src_files_dgv.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.src_files_dgv.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.file,
            this.Details,
            this.reload,
            this.remove});
            this.tab1_tlp.SetColumnSpan(this.src_files_dgv, 12);
            dataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle1.BackColor = System.Drawing.SystemColors.Window;
            dataGridViewCellStyle1.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            dataGridViewCellStyle1.ForeColor = System.Drawing.SystemColors.ControlText;
            dataGridViewCellStyle1.SelectionBackColor = System.Drawing.SystemColors.Window;
            dataGridViewCellStyle1.SelectionForeColor = System.Drawing.SystemColors.ControlText;
            dataGridViewCellStyle1.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.src_files_dgv.DefaultCellStyle = dataGridViewCellStyle1;
            this.src_files_dgv.Dock = System.Windows.Forms.DockStyle.Fill;
            this.src_files_dgv.Location = new System.Drawing.Point(14, 12);
            this.src_files_dgv.Margin = new System.Windows.Forms.Padding(4, 2, 4, 2);
            this.src_files_dgv.MultiSelect = false;
            this.src_files_dgv.Name = "src_files_dgv";
            this.src_files_dgv.ReadOnly = true;
            this.src_files_dgv.RowHeadersVisible = false;
            this.src_files_dgv.RowHeadersWidthSizeMode = System.Windows.Forms.DataGridViewRowHeadersWidthSizeMode.DisableResizing;
            dataGridViewCellStyle2.Padding = new System.Windows.Forms.Padding(3);
            this.src_files_dgv.RowsDefaultCellStyle = dataGridViewCellStyle2;
            this.tab1_tlp.SetRowSpan(this.src_files_dgv, 4);
            this.src_files_dgv.RowTemplate.Height = 31;
            this.src_files_dgv.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.src_files_dgv.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.CellSelect;
            this.src_files_dgv.Size = new System.Drawing.Size(771, 116);
            this.src_files_dgv.TabIndex = 0;
            this.src_files_dgv.VirtualMode = true;
            this.src_files_dgv.CellContentClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.src_files_dgv_CellContentClick);
            this.src_files_dgv.CellMouseClick += new System.Windows.Forms.DataGridViewCellMouseEventHandler(this.src_files_dgv_CellMouseClick);
            this.src_files_dgv.CellToolTipTextNeeded += new System.Windows.Forms.DataGridViewCellToolTipTextNeededEventHandler(this.src_files_dgv_CellToolTipTextNeeded);
            this.src_files_dgv.CellValueNeeded += new System.Windows.Forms.DataGridViewCellValueEventHandler(this.src_files_dgv_CellValueNeeded);
            this.src_files_dgv.DragDrop += new System.Windows.Forms.DragEventHandler(this.src_files_dgv_DragDrop);
            this.src_files_dgv.DragEnter += new System.Windows.Forms.DragEventHandler(this.src_files_dgv_DragEnter);
            // 
            // file
            // 
            this.file.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.file.HeaderText = "File (drop files here)";
            this.file.MinimumWidth = 100;
            this.file.Name = "file";
            this.file.ReadOnly = true;
            this.file.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.file.ToolTipText = "Drop CSV Files here";
            // 
            // Details
            // 
            this.Details.HeaderText = "";
            this.Details.MinimumWidth = 70;
            this.Details.Name = "Details";
            this.Details.ReadOnly = true;
            this.Details.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            this.Details.Text = "Details";
            this.Details.UseColumnTextForButtonValue = true;
            this.Details.Width = 70;
            // 
            // reload
            // 
            this.reload.HeaderText = "";
            this.reload.MinimumWidth = 70;
            this.reload.Name = "reload";
            this.reload.ReadOnly = true;
            this.reload.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            this.reload.Text = "Reload";
            this.reload.UseColumnTextForButtonValue = true;
            this.reload.Width = 70;
            // 
            // remove
            // 
            this.remove.HeaderText = "";
            this.remove.MinimumWidth = 70;
            this.remove.Name = "remove";
            this.remove.ReadOnly = true;
            this.remove.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            this.remove.Text = "Remove";
            this.remove.UseColumnTextForButtonValue = true;
            this.remove.Width = 70;
            // 
            // main_tabControl
            // 
            this.main_tabControl.Controls.Add(this.tabPage1);
            this.main_tabControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.main_tabControl.Location = new System.Drawing.Point(3, 5);
            this.main_tabControl.Margin = new System.Windows.Forms.Padding(4, 2, 4, 0);
            this.main_tabControl.Name = "main_tabControl";
            this.main_tabControl.SelectedIndex = 0;
            this.main_tabControl.Size = new System.Drawing.Size(805, 525);
            this.main_tabControl.TabIndex = 1;
            // 
            // tabPage1
            // 
            this.tabPage1.Controls.Add(this.tab1_tlp);
            this.tabPage1.Location = new System.Drawing.Point(4, 23);
            this.tabPage1.Margin = new System.Windows.Forms.Padding(4, 2, 4, 2);
            this.tabPage1.Name = "tabPage1";
            this.tabPage1.Padding = new System.Windows.Forms.Padding(4, 2, 4, 0);
            this.tabPage1.Size = new System.Drawing.Size(797, 498);
            this.tabPage1.TabIndex = 0;
            this.tabPage1.Text = "Main";
            this.tabPage1.UseVisualStyleBackColor = true;
            // 
            // main_splitContainer
            // 
            this.main_splitContainer.Dock = System.Windows.Forms.DockStyle.Fill;
            this.main_splitContainer.FixedPanel = System.Windows.Forms.FixedPanel.Panel2;
            this.main_splitContainer.IsSplitterFixed = true;
            this.main_splitContainer.Location = new System.Drawing.Point(0, 0);
            this.main_splitContainer.Margin = new System.Windows.Forms.Padding(4, 2, 4, 2);
            this.main_splitContainer.Name = "main_splitContainer";
            this.main_splitContainer.Orientation = System.Windows.Forms.Orientation.Horizontal;
            // 
            // main_splitContainer.Panel1
            // 
            this.main_splitContainer.Panel1.Controls.Add(this.main_tabControl);
            this.main_splitContainer.Panel1.Padding = new System.Windows.Forms.Padding(3, 5, 1, 0);
            // 
            // main_splitContainer.Panel2
            // 
            this.main_splitContainer.Panel2.Controls.Add(this.status_label);
            this.main_splitContainer.Panel2.Controls.Add(this.button1);
            this.main_splitContainer.Panel2.Controls.Add(this.help_picturebox);
            this.main_splitContainer.Panel2.Controls.Add(this.graph_update_button);
            this.main_splitContainer.Panel2.Controls.Add(this.status_log_button);
            this.main_splitContainer.Size = new System.Drawing.Size(809, 581);
            this.main_splitContainer.SplitterDistance = 530;
            this.main_splitContainer.SplitterWidth = 1;
            this.main_splitContainer.TabIndex = 2;
            // 
            // status_label
            // 
            this.status_label.BackColor = System.Drawing.Color.White;
            this.status_label.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.status_label.Location = new System.Drawing.Point(54, 12);
            this.status_label.Name = "status_label";
            this.status_label.Size = new System.Drawing.Size(207, 21);
            this.status_label.TabIndex = 39;
            this.status_label.Text = "status_label";
            this.status_label.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // button1
            // 
            this.button1.BackColor = System.Drawing.SystemColors.Window;
            this.button1.Enabled = false;
            this.button1.Location = new System.Drawing.Point(50, 7);
            this.button1.Name = "button1";
            this.button1.Size = new System.Drawing.Size(213, 28);
            this.button1.TabIndex = 40;
            this.button1.UseVisualStyleBackColor = false;
            // 
            // help_picturebox
            // 
            this.help_picturebox.Location = new System.Drawing.Point(9, 8);
            this.help_picturebox.Margin = new System.Windows.Forms.Padding(0, 6, 3, 6);
            this.help_picturebox.Name = "help_picturebox";
            this.help_picturebox.Size = new System.Drawing.Size(35, 30);
            this.help_picturebox.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.help_picturebox.TabIndex = 38;
            this.help_picturebox.TabStop = false;
            this.help_picturebox.MouseClick += new System.Windows.Forms.MouseEventHandler(this.help_picturebox_MouseClick);
            // 
            // graph_update_button
            // 
            this.graph_update_button.Location = new System.Drawing.Point(277, 9);
            this.graph_update_button.Name = "graph_update_button";
            this.graph_update_button.Size = new System.Drawing.Size(105, 24);
            this.graph_update_button.TabIndex = 1;
            this.graph_update_button.Text = "Update Graphs";
            this.graph_update_button.UseVisualStyleBackColor = true;
            this.graph_update_button.Click += new System.EventHandler(this.graph_update_button_Click);
            // 
            // status_log_button
            // 
            this.status_log_button.Location = new System.Drawing.Point(398, 9);
            this.status_log_button.Name = "status_log_button";
            this.status_log_button.Size = new System.Drawing.Size(83, 24);
            this.status_log_button.TabIndex = 0;
            this.status_log_button.Text = "Status Log";
            this.status_log_button.UseVisualStyleBackColor = true;
            this.status_log_button.Click += new System.EventHandler(this.status_log_button_Click);
            // 
            // EngGraphForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 14F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(809, 587);
            this.Controls.Add(this.main_splitContainer);
            this.DoubleBuffered = true;
            this.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.Margin = new System.Windows.Forms.Padding(4, 2, 4, 2);
            this.MinimumSize = new System.Drawing.Size(500, 300);
            this.Name = "EngGraphForm";
            this.Padding = new System.Windows.Forms.Padding(0, 0, 0, 6);
            this.Text = "EngGraphForm";
            this.tab1_tlp.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.src_files_dgv)).EndInit();
            this.main_tabControl.ResumeLayout(false);
            this.tabPage1.ResumeLayout(false);
            this.main_splitContainer.Panel1.ResumeLayout(false);
            this.main_splitContainer.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.main_splitContainer)).EndInit();
            this.main_splitContainer.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.help_picturebox)).EndInit();
            this.ResumeLayout(false);

        }
}

    #endregion
}
