namespace dordaTo
{
    partial class ProductDocsForm
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle3 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle4 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle5 = new System.Windows.Forms.DataGridViewCellStyle();
            this.pri_group_groupBox = new System.Windows.Forms.GroupBox();
            this.docs_dgv = new System.Windows.Forms.DataGridView();
            this.doc_idx = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.doc_num = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.doc_name = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.doc_ver = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.toolTip = new System.Windows.Forms.ToolTip(this.components);
            this.filter_comboBox = new System.Windows.Forms.ComboBox();
            this.main_tlp = new System.Windows.Forms.TableLayoutPanel();
            this.top_panel = new System.Windows.Forms.Panel();
            this.label1 = new System.Windows.Forms.Label();
            this.main_tabs = new System.Windows.Forms.TabControl();
            this.products_tab = new System.Windows.Forms.TabPage();
            this.import_tab = new System.Windows.Forms.TabPage();
            this.tableLayoutPanel2 = new System.Windows.Forms.TableLayoutPanel();
            this.import_dgv = new System.Windows.Forms.DataGridView();
            this.import_idx = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.import_src = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.import_num = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.import_ver = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.import_desc = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.import_path = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.import_internal = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.panel1 = new System.Windows.Forms.Panel();
            this.import_save_items_button = new System.Windows.Forms.Button();
            this.import_clear_items_button = new System.Windows.Forms.Button();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.bottom_panel = new System.Windows.Forms.Panel();
            this.product_portal_button = new System.Windows.Forms.Button();
            this.status_log_button = new System.Windows.Forms.Button();
            this.status_label = new System.Windows.Forms.Label();
            this.status_button_outline = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.docs_dgv)).BeginInit();
            this.main_tlp.SuspendLayout();
            this.top_panel.SuspendLayout();
            this.main_tabs.SuspendLayout();
            this.products_tab.SuspendLayout();
            this.import_tab.SuspendLayout();
            this.tableLayoutPanel2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.import_dgv)).BeginInit();
            this.panel1.SuspendLayout();
            this.tableLayoutPanel1.SuspendLayout();
            this.bottom_panel.SuspendLayout();
            this.SuspendLayout();
            // 
            // pri_group_groupBox
            // 
            this.pri_group_groupBox.Location = new System.Drawing.Point(1, 9);
            this.pri_group_groupBox.Name = "pri_group_groupBox";
            this.pri_group_groupBox.Size = new System.Drawing.Size(182, 65);
            this.pri_group_groupBox.TabIndex = 3;
            this.pri_group_groupBox.TabStop = false;
            this.pri_group_groupBox.Text = "Group";
            // 
            // docs_dgv
            // 
            this.docs_dgv.AllowUserToAddRows = false;
            this.docs_dgv.AllowUserToDeleteRows = false;
            this.docs_dgv.AllowUserToResizeRows = false;
            this.docs_dgv.ClipboardCopyMode = System.Windows.Forms.DataGridViewClipboardCopyMode.EnableWithoutHeaderText;
            dataGridViewCellStyle2.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle2.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle2.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            dataGridViewCellStyle2.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle2.Padding = new System.Windows.Forms.Padding(3);
            dataGridViewCellStyle2.SelectionBackColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle2.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle2.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.docs_dgv.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle2;
            this.docs_dgv.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.docs_dgv.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.doc_idx,
            this.doc_num,
            this.doc_name,
            this.doc_ver});
            this.docs_dgv.Dock = System.Windows.Forms.DockStyle.Fill;
            this.docs_dgv.EditMode = System.Windows.Forms.DataGridViewEditMode.EditProgrammatically;
            this.docs_dgv.EnableHeadersVisualStyles = false;
            this.docs_dgv.Location = new System.Drawing.Point(3, 103);
            this.docs_dgv.MultiSelect = false;
            this.docs_dgv.Name = "docs_dgv";
            this.docs_dgv.ReadOnly = true;
            this.docs_dgv.RowHeadersVisible = false;
            this.docs_dgv.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.CellSelect;
            this.docs_dgv.Size = new System.Drawing.Size(958, 266);
            this.docs_dgv.TabIndex = 0;
            this.docs_dgv.VirtualMode = true;
            this.docs_dgv.CellDoubleClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.docs_dgv_CellDoubleClick);
            this.docs_dgv.CellValueNeeded += new System.Windows.Forms.DataGridViewCellValueEventHandler(this.docs_dgv_CellValueNeeded);
            // 
            // doc_idx
            // 
            this.doc_idx.HeaderText = "#";
            this.doc_idx.Name = "doc_idx";
            this.doc_idx.ReadOnly = true;
            this.doc_idx.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.doc_idx.Width = 30;
            // 
            // doc_num
            // 
            this.doc_num.HeaderText = "Document Number";
            this.doc_num.Name = "doc_num";
            this.doc_num.ReadOnly = true;
            this.doc_num.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.doc_num.Width = 140;
            // 
            // doc_name
            // 
            this.doc_name.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.doc_name.HeaderText = "Document (double click an item to open it in your default pdf viewer)";
            this.doc_name.MinimumWidth = 300;
            this.doc_name.Name = "doc_name";
            this.doc_name.ReadOnly = true;
            this.doc_name.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // doc_ver
            // 
            dataGridViewCellStyle3.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            this.doc_ver.DefaultCellStyle = dataGridViewCellStyle3;
            this.doc_ver.HeaderText = "Version";
            this.doc_ver.Name = "doc_ver";
            this.doc_ver.ReadOnly = true;
            this.doc_ver.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.doc_ver.Width = 70;
            // 
            // filter_comboBox
            // 
            this.filter_comboBox.FormattingEnabled = true;
            this.filter_comboBox.Location = new System.Drawing.Point(269, 52);
            this.filter_comboBox.Name = "filter_comboBox";
            this.filter_comboBox.Size = new System.Drawing.Size(356, 22);
            this.filter_comboBox.TabIndex = 4;
            this.toolTip.SetToolTip(this.filter_comboBox, "Type in partial document number or name");
            this.filter_comboBox.TextChanged += new System.EventHandler(this.filter_comboBox_TextChanged);
            // 
            // main_tlp
            // 
            this.main_tlp.ColumnCount = 1;
            this.main_tlp.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.main_tlp.Controls.Add(this.docs_dgv, 0, 1);
            this.main_tlp.Controls.Add(this.top_panel, 0, 0);
            this.main_tlp.Dock = System.Windows.Forms.DockStyle.Fill;
            this.main_tlp.Location = new System.Drawing.Point(3, 3);
            this.main_tlp.Name = "main_tlp";
            this.main_tlp.RowCount = 2;
            this.main_tlp.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 100F));
            this.main_tlp.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.main_tlp.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.main_tlp.Size = new System.Drawing.Size(964, 372);
            this.main_tlp.TabIndex = 1;
            // 
            // top_panel
            // 
            this.top_panel.Controls.Add(this.label1);
            this.top_panel.Controls.Add(this.filter_comboBox);
            this.top_panel.Controls.Add(this.pri_group_groupBox);
            this.top_panel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.top_panel.Location = new System.Drawing.Point(3, 3);
            this.top_panel.Name = "top_panel";
            this.top_panel.Size = new System.Drawing.Size(958, 94);
            this.top_panel.TabIndex = 4;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(266, 35);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(194, 14);
            this.label1.TabIndex = 5;
            this.label1.Text = "Filter (Document number / Name)";
            // 
            // main_tabs
            // 
            this.main_tabs.Controls.Add(this.products_tab);
            this.main_tabs.Controls.Add(this.import_tab);
            this.main_tabs.Dock = System.Windows.Forms.DockStyle.Fill;
            this.main_tabs.Location = new System.Drawing.Point(3, 3);
            this.main_tabs.Name = "main_tabs";
            this.main_tabs.SelectedIndex = 0;
            this.main_tabs.Size = new System.Drawing.Size(978, 405);
            this.main_tabs.TabIndex = 2;
            // 
            // products_tab
            // 
            this.products_tab.Controls.Add(this.main_tlp);
            this.products_tab.Location = new System.Drawing.Point(4, 23);
            this.products_tab.Name = "products_tab";
            this.products_tab.Padding = new System.Windows.Forms.Padding(3);
            this.products_tab.Size = new System.Drawing.Size(970, 378);
            this.products_tab.TabIndex = 0;
            this.products_tab.Text = "Products";
            this.products_tab.UseVisualStyleBackColor = true;
            // 
            // import_tab
            // 
            this.import_tab.Controls.Add(this.tableLayoutPanel2);
            this.import_tab.Location = new System.Drawing.Point(4, 23);
            this.import_tab.Name = "import_tab";
            this.import_tab.Padding = new System.Windows.Forms.Padding(3);
            this.import_tab.Size = new System.Drawing.Size(970, 378);
            this.import_tab.TabIndex = 1;
            this.import_tab.Text = "Import";
            this.import_tab.UseVisualStyleBackColor = true;
            // 
            // tableLayoutPanel2
            // 
            this.tableLayoutPanel2.ColumnCount = 1;
            this.tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel2.Controls.Add(this.import_dgv, 0, 1);
            this.tableLayoutPanel2.Controls.Add(this.panel1, 0, 0);
            this.tableLayoutPanel2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel2.Location = new System.Drawing.Point(3, 3);
            this.tableLayoutPanel2.Name = "tableLayoutPanel2";
            this.tableLayoutPanel2.RowCount = 2;
            this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 100F));
            this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tableLayoutPanel2.Size = new System.Drawing.Size(964, 372);
            this.tableLayoutPanel2.TabIndex = 2;
            // 
            // import_dgv
            // 
            this.import_dgv.AllowDrop = true;
            this.import_dgv.AllowUserToAddRows = false;
            this.import_dgv.AllowUserToDeleteRows = false;
            this.import_dgv.AllowUserToResizeRows = false;
            this.import_dgv.AutoSizeRowsMode = System.Windows.Forms.DataGridViewAutoSizeRowsMode.AllCells;
            this.import_dgv.ClipboardCopyMode = System.Windows.Forms.DataGridViewClipboardCopyMode.EnableWithoutHeaderText;
            dataGridViewCellStyle4.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle4.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle4.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            dataGridViewCellStyle4.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle4.Padding = new System.Windows.Forms.Padding(3);
            dataGridViewCellStyle4.SelectionBackColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle4.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle4.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.import_dgv.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle4;
            this.import_dgv.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.import_dgv.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.import_idx,
            this.import_src,
            this.import_num,
            this.import_ver,
            this.import_desc,
            this.import_path,
            this.import_internal});
            this.import_dgv.Dock = System.Windows.Forms.DockStyle.Fill;
            this.import_dgv.EditMode = System.Windows.Forms.DataGridViewEditMode.EditOnEnter;
            this.import_dgv.EnableHeadersVisualStyles = false;
            this.import_dgv.Location = new System.Drawing.Point(3, 103);
            this.import_dgv.Name = "import_dgv";
            this.import_dgv.RowHeadersVisible = false;
            this.import_dgv.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.CellSelect;
            this.import_dgv.Size = new System.Drawing.Size(958, 266);
            this.import_dgv.TabIndex = 0;
            this.import_dgv.DragDrop += new System.Windows.Forms.DragEventHandler(this.Import_Dgv_DragDrop);
            this.import_dgv.DragEnter += new System.Windows.Forms.DragEventHandler(this.Import_Dgv_DragEnter);
            // 
            // import_idx
            // 
            this.import_idx.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.AllCells;
            this.import_idx.HeaderText = "#";
            this.import_idx.Name = "import_idx";
            this.import_idx.ReadOnly = true;
            this.import_idx.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.import_idx.Width = 28;
            // 
            // import_src
            // 
            this.import_src.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            dataGridViewCellStyle1.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.import_src.DefaultCellStyle = dataGridViewCellStyle1;
            this.import_src.HeaderText = "Source Document (drop files here)";
            this.import_src.Name = "import_src";
            this.import_src.ReadOnly = true;
            this.import_src.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // import_num
            // 
            this.import_num.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.AllCells;
            this.import_num.HeaderText = "Doc Num";
            this.import_num.MinimumWidth = 50;
            this.import_num.Name = "import_num";
            this.import_num.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.import_num.Width = 63;
            // 
            // import_ver
            // 
            this.import_ver.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.AllCells;
            dataGridViewCellStyle5.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            this.import_ver.DefaultCellStyle = dataGridViewCellStyle5;
            this.import_ver.HeaderText = "Ver";
            this.import_ver.MinimumWidth = 40;
            this.import_ver.Name = "import_ver";
            this.import_ver.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.import_ver.Width = 40;
            // 
            // import_desc
            // 
            this.import_desc.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.AllCells;
            this.import_desc.HeaderText = "Description";
            this.import_desc.MinimumWidth = 100;
            this.import_desc.Name = "import_desc";
            this.import_desc.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // import_path
            // 
            this.import_path.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.AllCells;
            this.import_path.HeaderText = "Path";
            this.import_path.Name = "import_path";
            this.import_path.Visible = false;
            // 
            // import_internal
            // 
            this.import_internal.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.AllCells;
            this.import_internal.HeaderText = "Internal";
            this.import_internal.MinimumWidth = 50;
            this.import_internal.Name = "import_internal";
            this.import_internal.ReadOnly = true;
            this.import_internal.Width = 80;
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.import_save_items_button);
            this.panel1.Controls.Add(this.import_clear_items_button);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel1.Location = new System.Drawing.Point(3, 3);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(958, 94);
            this.panel1.TabIndex = 4;
            // 
            // import_save_items_button
            // 
            this.import_save_items_button.Location = new System.Drawing.Point(863, 56);
            this.import_save_items_button.Name = "import_save_items_button";
            this.import_save_items_button.Size = new System.Drawing.Size(83, 24);
            this.import_save_items_button.TabIndex = 73;
            this.import_save_items_button.Text = "Save Items";
            this.import_save_items_button.UseVisualStyleBackColor = true;
            this.import_save_items_button.Click += new System.EventHandler(this.Any_Button_Click);
            // 
            // import_clear_items_button
            // 
            this.import_clear_items_button.Location = new System.Drawing.Point(10, 56);
            this.import_clear_items_button.Name = "import_clear_items_button";
            this.import_clear_items_button.Size = new System.Drawing.Size(83, 24);
            this.import_clear_items_button.TabIndex = 72;
            this.import_clear_items_button.Text = "Clear Items";
            this.import_clear_items_button.UseVisualStyleBackColor = true;
            this.import_clear_items_button.Click += new System.EventHandler(this.Any_Button_Click);
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.ColumnCount = 1;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel1.Controls.Add(this.bottom_panel, 0, 1);
            this.tableLayoutPanel1.Controls.Add(this.main_tabs, 0, 0);
            this.tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel1.Location = new System.Drawing.Point(0, 0);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 2;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 50F));
            this.tableLayoutPanel1.Size = new System.Drawing.Size(984, 461);
            this.tableLayoutPanel1.TabIndex = 2;
            // 
            // bottom_panel
            // 
            this.bottom_panel.Controls.Add(this.product_portal_button);
            this.bottom_panel.Controls.Add(this.status_log_button);
            this.bottom_panel.Controls.Add(this.status_label);
            this.bottom_panel.Controls.Add(this.status_button_outline);
            this.bottom_panel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.bottom_panel.Location = new System.Drawing.Point(3, 414);
            this.bottom_panel.Name = "bottom_panel";
            this.bottom_panel.Size = new System.Drawing.Size(978, 44);
            this.bottom_panel.TabIndex = 6;
            // 
            // product_portal_button
            // 
            this.product_portal_button.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.product_portal_button.Location = new System.Drawing.Point(820, 11);
            this.product_portal_button.Name = "product_portal_button";
            this.product_portal_button.Size = new System.Drawing.Size(148, 24);
            this.product_portal_button.TabIndex = 72;
            this.product_portal_button.Text = "Product Portal";
            this.product_portal_button.UseVisualStyleBackColor = true;
            this.product_portal_button.Click += new System.EventHandler(this.Any_Button_Click);
            // 
            // status_log_button
            // 
            this.status_log_button.Location = new System.Drawing.Point(452, 11);
            this.status_log_button.Name = "status_log_button";
            this.status_log_button.Size = new System.Drawing.Size(83, 24);
            this.status_log_button.TabIndex = 71;
            this.status_log_button.Text = "Status Log";
            this.status_log_button.UseVisualStyleBackColor = true;
            this.status_log_button.Click += new System.EventHandler(this.Any_Button_Click);
            // 
            // status_label
            // 
            this.status_label.BackColor = System.Drawing.Color.White;
            this.status_label.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.status_label.Location = new System.Drawing.Point(17, 14);
            this.status_label.Name = "status_label";
            this.status_label.Size = new System.Drawing.Size(409, 18);
            this.status_label.TabIndex = 69;
            this.status_label.Text = "status_label";
            this.status_label.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // status_button_outline
            // 
            this.status_button_outline.BackColor = System.Drawing.SystemColors.Window;
            this.status_button_outline.Enabled = false;
            this.status_button_outline.Location = new System.Drawing.Point(10, 11);
            this.status_button_outline.Name = "status_button_outline";
            this.status_button_outline.Size = new System.Drawing.Size(422, 24);
            this.status_button_outline.TabIndex = 70;
            this.status_button_outline.UseVisualStyleBackColor = false;
            // 
            // ProductDocsForm
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            this.ClientSize = new System.Drawing.Size(984, 461);
            this.Controls.Add(this.tableLayoutPanel1);
            this.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.MaximumSize = new System.Drawing.Size(1700, 900);
            this.MinimumSize = new System.Drawing.Size(1000, 500);
            this.Name = "ProductDocsForm";
            this.ShowIcon = false;
            this.Text = "Documentation";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.ProductDocsForm_FormClosing);
            ((System.ComponentModel.ISupportInitialize)(this.docs_dgv)).EndInit();
            this.main_tlp.ResumeLayout(false);
            this.top_panel.ResumeLayout(false);
            this.top_panel.PerformLayout();
            this.main_tabs.ResumeLayout(false);
            this.products_tab.ResumeLayout(false);
            this.import_tab.ResumeLayout(false);
            this.tableLayoutPanel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.import_dgv)).EndInit();
            this.panel1.ResumeLayout(false);
            this.tableLayoutPanel1.ResumeLayout(false);
            this.bottom_panel.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        private System.Windows.Forms.GroupBox pri_group_groupBox;
        private System.Windows.Forms.ToolTip toolTip;
        private System.Windows.Forms.TableLayoutPanel main_tlp;
        private System.Windows.Forms.Panel top_panel;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.ComboBox filter_comboBox;
        private System.Windows.Forms.TabControl main_tabs;
        private System.Windows.Forms.TabPage products_tab;
        private System.Windows.Forms.TabPage import_tab;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private System.Windows.Forms.Panel bottom_panel;
        private System.Windows.Forms.Button status_log_button;
        private System.Windows.Forms.Label status_label;
        private System.Windows.Forms.Button status_button_outline;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel2;
        private System.Windows.Forms.DataGridView import_dgv;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.DataGridViewTextBoxColumn doc_idx;
        private System.Windows.Forms.DataGridViewTextBoxColumn doc_num;
        private System.Windows.Forms.DataGridViewTextBoxColumn doc_name;
        private System.Windows.Forms.DataGridViewTextBoxColumn doc_ver;
        private System.Windows.Forms.Button import_clear_items_button;
        private System.Windows.Forms.Button import_save_items_button;
        private System.Windows.Forms.DataGridViewTextBoxColumn import_idx;
        private System.Windows.Forms.DataGridViewTextBoxColumn import_src;
        private System.Windows.Forms.DataGridViewTextBoxColumn import_num;
        private System.Windows.Forms.DataGridViewTextBoxColumn import_ver;
        private System.Windows.Forms.DataGridViewTextBoxColumn import_desc;
        private System.Windows.Forms.DataGridViewTextBoxColumn import_path;
        private System.Windows.Forms.DataGridViewTextBoxColumn import_internal;
        private System.Windows.Forms.Button product_portal_button;
        private System.Windows.Forms.DataGridView docs_dgv;
    }
}
