/*
 * Builds a hidden WinForms settings window for a chart with three parts: four Y reference-line
 * rows, six Y-scale rows and a moving-average option. The constructor creates the controls, sizes
 * a CCF_Config from the two grids' row counts, then loads saved keys into both the grid cells and
 * cfg. Grid and textbox handlers keep edits parseable and consistent while the user types. The
 * Save button copies the grid contents into cfg, hides the form and raises callback_parent_event.
 * Values reach the config file only when the object is disposed, through Config_Save.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using System.ComponentModel;

internal class ChartConfigForm : IDisposable
{
  /// <summary>
  /// The caller's name plus "-ChartConfig"; it is the window title, the status log name and the
  /// config file name.
  /// </summary>
  private string name;

  /// <summary>
  /// Persistent key store; read once in Config_Load and written in Config_Save during disposal.
  /// </summary>
  private ConfigFile cfg_file;
  /// <summary>
  /// Live settings object handed to the parent; its yref_lines and yscale entries are indexed by
  /// grid row number.
  /// </summary>
  private CCF_Config cfg;
  private StatusLog status_log;
  private Utils utils;

  private TableLayoutPanel main_tableLayoutPanel;

  private Label   y_ref_line_label;
  private Panel   y_ref_line_dgv_panel;
  private DataGridView y_ref_line_dgv;
  private DataGridViewCheckBoxColumn  y_ref_line_enabled;
  private DataGridViewTextBoxColumn   y_ref_line_name;
  private DataGridViewTextBoxColumn   y_ref_line_position;
  private DataGridViewComboBoxColumn  y_ref_line_colour;

  private Label   y_scale_label;
  private Panel   y_scale_dgv_panel;
  private DataGridView y_scale_dgv;
  private DataGridViewComboBoxColumn y_scale_type;
  private DataGridViewTextBoxColumn  y_scale_min;
  private DataGridViewTextBoxColumn  y_scale_max;
  private DataGridViewTextBoxColumn  y_scale_samples;

  private CheckBox ave_enable_checkbox;
  private TextBox ave_samples_textbox;
  private Label ave_samples_label;

  private Button cfg_save_button;

  /// <summary>
  /// Public so the owner can reach the window directly; the Gui_Show and Gui_Hide calls act on it.
  /// </summary>
  public Form form;
  /// <summary>
  /// Raised with cfg after each Save click; the owner subscribes to it to receive new settings.
  /// </summary>
  public CallBackEvent1 callback_parent_event;

  //-----------------------------------------
  // Gui and other funcs
  //-----------------------------------------

  private void Gui_Create(string name)
  {
    // Every control is created before any layout or property code runs, because the Gui_Create_*
    // helpers reference all of them.
    form = new Form();
    main_tableLayoutPanel = new TableLayoutPanel();

    y_ref_line_label        = new Label();
    y_ref_line_dgv_panel    = new Panel();
    y_ref_line_dgv          = new DataGridView();
    y_ref_line_enabled      = new DataGridViewCheckBoxColumn();
    y_ref_line_name         = new DataGridViewTextBoxColumn();
    y_ref_line_position     = new DataGridViewTextBoxColumn();
    y_ref_line_colour       = new DataGridViewComboBoxColumn();
    ((System.ComponentModel.ISupportInitialize)(this.y_ref_line_dgv)).BeginInit();

    y_scale_label           = new Label();
    y_scale_dgv_panel       = new Panel();
    y_scale_dgv             = new DataGridView();
    y_scale_type            = new DataGridViewComboBoxColumn();
    y_scale_min             = new DataGridViewTextBoxColumn();
    y_scale_max             = new DataGridViewTextBoxColumn();
    y_scale_samples         = new DataGridViewTextBoxColumn();
    ((System.ComponentModel.ISupportInitialize)(this.y_scale_dgv)).BeginInit();

    ave_enable_checkbox     = new CheckBox();
    ave_samples_label       = new Label();
    ave_samples_textbox     = new TextBox();

    cfg_save_button         = new Button();

    // Layout is suspended so the many property changes below cause one layout pass at ResumeLayout
    // instead of one per change.
    main_tableLayoutPanel.SuspendLayout();
    form.SuspendLayout();

    //
    // tableLayoutPanel
    //

    // 20 rows
    main_tableLayoutPanel.ColumnCount = 23;
    // Builds a fixed grid of 30 px cells; column 0 is then narrowed to 6 px as a left gutter, so
    // column 1 is the first content column.
    for(int i=0; i<main_tableLayoutPanel.ColumnCount; i++)
      main_tableLayoutPanel.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute,30f));
    main_tableLayoutPanel.ColumnStyles[0].Width = 6f;
    // Rows 0 to 19 at 30 px each; the controls below sit at fixed rows, e.g. the reference-line
    // grid at row 1 spanning 5 rows ends before the scale label at row 6.
    main_tableLayoutPanel.RowCount = 20;
    for(int i=0; i<main_tableLayoutPanel.RowCount; i++)
      main_tableLayoutPanel.RowStyles.Add(new RowStyle(SizeType.Absolute,30f));

    // Yref label
    main_tableLayoutPanel.Controls.Add(y_ref_line_label,      1, 0);
    main_tableLayoutPanel.Controls.Add(y_ref_line_dgv_panel,  1, 1);

    // Yscale label
    main_tableLayoutPanel.Controls.Add(y_scale_label,         1, 6);
    // The scale grid starts at row 7 and spans 6 rows (rows 7 to 12), which leaves row 13 free for
    // the moving-average controls.
    main_tableLayoutPanel.Controls.Add(y_scale_dgv_panel,     1, 7);

    // Moving average
    main_tableLayoutPanel.Controls.Add(ave_enable_checkbox,   1, 13);
    main_tableLayoutPanel.Controls.Add(ave_samples_textbox,   6, 13);
    main_tableLayoutPanel.Controls.Add(ave_samples_label,     8, 13);

    // Save button
    main_tableLayoutPanel.Controls.Add(cfg_save_button,       5, 15);

    // 
    // tableLayoutPanel
    //
    main_tableLayoutPanel.Dock = DockStyle.Fill;
    main_tableLayoutPanel.Margin = new Padding(10,0,0,0);
    main_tableLayoutPanel.Name = "main_tableLayoutPanel";

    //////////////////////////////
    // Panels and things
    //////////////////////////////
    Gui_Create_YRef_Config();
    // These helpers set spans through main_tableLayoutPanel, so they must run after the controls
    // were added to it above.
    Gui_Create_YScaling_Config();
    Gui_Create_Ave_Config();

    ////////////////////
    // cfg_save_button
    ////////////////////
    main_tableLayoutPanel.SetColumnSpan(cfg_save_button, 3);
    cfg_save_button.Dock = DockStyle.Fill;
    cfg_save_button.Name = "cfg_save_button";
    cfg_save_button.Text = "Save";
    cfg_save_button.UseVisualStyleBackColor = true;

    // Add button click handler
    cfg_save_button.Click += new EventHandler(Cfg_Save_Button_Click);
    
    /////////////////////////////////////////
    // form stuff
    /////////////////////////////////////////
    form.AutoScaleDimensions = new System.Drawing.SizeF(7F, 14F);
    form.AutoScaleMode = AutoScaleMode.Font;
    form.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
    form.CausesValidation = false;
    form.ClientSize = new Size(595, 469);
    form.Controls.Add(main_tableLayoutPanel);
    form.Font = new Font("Tahoma", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
    form.Margin = new Padding(3, 4, 3, 4);
    form.MaximizeBox = false;
    form.MinimizeBox = true;
    // Equal minimum and maximum sizes fix the window at 360 by 540, so the size grip shown below
    // cannot change it.
    form.MinimumSize = new Size(360, 540);
    form.MaximumSize = new Size(360, 540);
    form.Name = "ChartConfigForm";
    form.Text = name;
    form.RightToLeft = RightToLeft.No;
    form.ShowIcon = false;
    form.SizeGripStyle = SizeGripStyle.Show;
    form.TopMost = false;
    // Form_Closing turns a user close into a hide, which keeps this object and its controls usable
    // for later Gui_Show calls.
    form.FormClosing += new FormClosingEventHandler(Form_Closing);

    ////////////////////////////
    // resume layouts
    ////////////////////////////
    ((System.ComponentModel.ISupportInitialize)(this.y_scale_dgv)).EndInit();
    ((System.ComponentModel.ISupportInitialize)(this.y_ref_line_dgv)).EndInit();
    // Resuming without an immediate layout and then calling PerformLayout lays out the table once,
    // with all children in place.
    main_tableLayoutPanel.ResumeLayout(false);
    main_tableLayoutPanel.PerformLayout();
    form.ResumeLayout(false);

    // make invisible
    form.Visible = false;
}

  /// <summary>
  /// Sets up the reference-line label, its bordered panel and a grid with exactly four fixed rows
  /// of enabled, name, position and colour cells.
  /// </summary>
  private void Gui_Create_YRef_Config()
  {
    //
    // y_ref_line_label
    //
    y_ref_line_label.AutoSize = true;
    main_tableLayoutPanel.SetColumnSpan(this.y_ref_line_label, 6);
    y_ref_line_label.Dock = DockStyle.Fill;
    y_ref_line_label.Location = new System.Drawing.Point(289, 3);
    y_ref_line_label.Margin = new Padding(3);
    y_ref_line_label.Name = "y_ref_line_label";
    y_ref_line_label.Size = new System.Drawing.Size(150, 20);
    y_ref_line_label.TabIndex = 7;
    y_ref_line_label.Text = "Y-Reference Lines";
    y_ref_line_label.TextAlign = System.Drawing.ContentAlignment.BottomLeft;

    //
    // y_ref_line_dgv_panel
    //
    main_tableLayoutPanel.SetColumnSpan(this.y_ref_line_dgv_panel, 11);
    main_tableLayoutPanel.SetRowSpan(this.y_ref_line_dgv_panel, 5);
    y_ref_line_dgv_panel.Controls.Add(this.y_ref_line_dgv);
    y_ref_line_dgv_panel.Dock = DockStyle.Top;
    y_ref_line_dgv_panel.BackColor = System.Drawing.Color.Gray;
    y_ref_line_dgv_panel.Padding = new Padding(1);
    y_ref_line_dgv_panel.Margin = new Padding(3,3,3,1);

    //
    // y_ref_line_dgv
    //
    y_ref_line_dgv.AllowUserToAddRows = false;
    y_ref_line_dgv.AllowUserToDeleteRows = false;
    y_ref_line_dgv.AllowUserToResizeRows = false;
    y_ref_line_dgv.AllowUserToResizeColumns = false;
    y_ref_line_dgv.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
    y_ref_line_dgv.Columns.AddRange(new DataGridViewColumn[] {
        this.y_ref_line_enabled,
        this.y_ref_line_name,
        this.y_ref_line_position,
        this.y_ref_line_colour});
    y_ref_line_dgv.Dock = System.Windows.Forms.DockStyle.Fill;
    y_ref_line_dgv.Name = "y_ref_line_dgv";
    y_ref_line_dgv.RowHeadersVisible = false;
    y_ref_line_dgv.RowTemplate.Height = 24;
    // The row count is set in code rather than bound to data; this count is also what the
    // constructor passes to CCF_Config.
    y_ref_line_dgv.RowCount = 4;
    y_ref_line_dgv.ScrollBars       = ScrollBars.None;
    y_ref_line_dgv.BorderStyle      = BorderStyle.None;
    y_ref_line_dgv.ColumnHeadersBorderStyle = DataGridViewHeaderBorderStyle.Single;
    y_ref_line_dgv.SelectionMode  = DataGridViewSelectionMode.CellSelect;
    // The scale grid uses the same handlers, so each shared handler checks the column type or the
    // grid name to choose what it does.
    y_ref_line_dgv.CellBeginEdit  += new DataGridViewCellCancelEventHandler(Dgv_CellBeginEdit);
    y_ref_line_dgv.CellEndEdit    += new DataGridViewCellEventHandler(Dgv_CellEndEdit);
    y_ref_line_dgv.CellValidating += new DataGridViewCellValidatingEventHandler(Dgv_CellValidating);
    y_ref_line_dgv.CellValueChanged += new DataGridViewCellEventHandler(Dgv_CellValueChanged);
    y_ref_line_dgv.CellFormatting += new DataGridViewCellFormattingEventHandler(Dgv_CellFormatting);
    y_ref_line_dgv.DataError      += new DataGridViewDataErrorEventHandler(Dgv_DataError);
    y_ref_line_dgv.CellMouseUp    += new DataGridViewCellMouseEventHandler(Dgv_CellMouseUp);
    y_ref_line_dgv.LostFocus      += new EventHandler(this.Dgv_LostFocus);

    //
    // y_ref_line_dgv y_ref_line_enabled
    //
    this.y_ref_line_enabled.HeaderText = "Enabled";
    this.y_ref_line_enabled.Name = "y_ref_line_enabled";
    this.y_ref_line_enabled.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
    this.y_ref_line_enabled.Width = 60;

    //
    // y_ref_line_dgv y_ref_line_name
    //
    this.y_ref_line_name.HeaderText = "Name";
    this.y_ref_line_name.Name = "y_ref_line_name";
    this.y_ref_line_name.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
    this.y_ref_line_name.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
    // A string ValueType is what makes Dgv_CellEndEdit replace a blanked name with an empty
    // string.
    this.y_ref_line_name.ValueType = typeof(string);
    
    //
    // y_ref_line_dgv y_ref_line_position
    //
    this.y_ref_line_position.HeaderText = "Y-Position";
    this.y_ref_line_position.MaxInputLength = 10;
    this.y_ref_line_position.Name = "y_ref_line_position";
    this.y_ref_line_position.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
    this.y_ref_line_position.Width = 70;
    // A float ValueType makes Dgv_CellValidating revert any entry that float.TryParse rejects,
    // such as "abc" or an empty cell.
    this.y_ref_line_position.ValueType = typeof(float);
    
    //
    // y_ref_line_dgv y_ref_line_colour
    //
    this.y_ref_line_colour.DisplayStyle = System.Windows.Forms.DataGridViewComboBoxDisplayStyle.ComboBox;
    this.y_ref_line_colour.HeaderText = "Colour";
    this.y_ref_line_colour.Name = "y_ref_line_colour";
    // The colour is stored and loaded as one of these display strings; a saved value not in this
    // list can't be shown by the combo cell.
    this.y_ref_line_colour.Items.AddRange(new object[] {
        "Red",
        "Green",
        "Blue",
        "Yellow",
        "Orange",
        "Purple",
        "Pink",
        "Brown",
        "Black",
        "Gray"
    });
    this.y_ref_line_colour.Width = 70;


    // resize panel for child
    using (DGV dgv = new DGV())
    {
      // The panel height is computed last, after columns, header sizing and RowCount are set,
      // because with scrollbars off the panel must fit the whole grid.
      y_ref_line_dgv_panel.Height = dgv.Height_Total_Get(y_ref_line_dgv);
    }
  }

  /// <summary>
  /// Sets up the Y-scale label, panel and a six-row grid of type, min or band, max and sample-count
  /// cells.
  /// </summary>
  private void Gui_Create_YScaling_Config()
  {
    //
    // y_scale_label
    //
    main_tableLayoutPanel.SetColumnSpan(this.y_scale_label, 6);
    y_scale_label.Dock = DockStyle.Fill;
    y_scale_label.Location = new System.Drawing.Point(289, 3);
    y_scale_label.Margin = new Padding(3);
    y_scale_label.Name = "y_scale_label";
    y_scale_label.Size = new System.Drawing.Size(150, 20);
    y_scale_label.Text = "Y-Scale options";
    y_scale_label.TextAlign = System.Drawing.ContentAlignment.BottomLeft;

    //
    // y_scale_dgv_panel
    //
    main_tableLayoutPanel.SetColumnSpan(this.y_scale_dgv_panel, 11);
    main_tableLayoutPanel.SetRowSpan(this.y_scale_dgv_panel, 6);
    y_scale_dgv_panel.Controls.Add(this.y_scale_dgv);
    y_scale_dgv_panel.Dock = DockStyle.Top;
    y_scale_dgv_panel.BackColor = System.Drawing.Color.Gray;
    y_scale_dgv_panel.Padding = new Padding(1);
    y_scale_dgv_panel.Margin = new Padding(3,3,3,1);

    //
    // y_scale_dgv
    //
    y_scale_dgv.AllowUserToAddRows = false;
    y_scale_dgv.AllowUserToDeleteRows = false;
    y_scale_dgv.AllowUserToResizeRows = false;
    y_scale_dgv.AllowUserToResizeColumns = false;
    y_scale_dgv.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
    y_scale_dgv.Columns.AddRange(new DataGridViewColumn[] {
        this.y_scale_type,
        this.y_scale_min,
        this.y_scale_max,
        this.y_scale_samples});

    y_scale_dgv.Dock = System.Windows.Forms.DockStyle.Fill;
    y_scale_dgv.Name = "y_scale_dgv";
    y_scale_dgv.RowHeadersVisible = false;
    y_scale_dgv.RowTemplate.Height = 24;
    y_scale_dgv.RowCount = 6;
    y_scale_dgv.ScrollBars       = ScrollBars.None;
    y_scale_dgv.BorderStyle      = BorderStyle.None;
    y_scale_dgv.ColumnHeadersBorderStyle = DataGridViewHeaderBorderStyle.Single;
    y_scale_dgv.SelectionMode  = DataGridViewSelectionMode.CellSelect;
    y_scale_dgv.CellBeginEdit  += new DataGridViewCellCancelEventHandler(Dgv_CellBeginEdit);
    y_scale_dgv.CellEndEdit    += new DataGridViewCellEventHandler(Dgv_CellEndEdit);
    y_scale_dgv.CellValidating += new DataGridViewCellValidatingEventHandler(Dgv_CellValidating);
    y_scale_dgv.CellValueChanged += new DataGridViewCellEventHandler(Dgv_CellValueChanged);
    y_scale_dgv.CellFormatting += new DataGridViewCellFormattingEventHandler(Dgv_CellFormatting);
    y_scale_dgv.DataError      += new DataGridViewDataErrorEventHandler(Dgv_DataError);
    y_scale_dgv.CellMouseUp    += new DataGridViewCellMouseEventHandler(Dgv_CellMouseUp);
    // Only the scale grid wires CellMouseDown.
    y_scale_dgv.CellMouseDown    += new DataGridViewCellMouseEventHandler(Dgv_CellMouseDown);
    y_scale_dgv.LostFocus    += new EventHandler(this.Dgv_LostFocus);

    //
    // y_scale_dgv y_scale_type
    //
    this.y_scale_type.DisplayStyle = System.Windows.Forms.DataGridViewComboBoxDisplayStyle.ComboBox;
    this.y_scale_type.HeaderText = "Type";
    this.y_scale_type.Name = "y_scale_type";
    // Dgv_CellValueChanged compares the selected item in lower case with "manual" and "auto" to
    // lock cells, so these texts must keep those spellings.
    this.y_scale_type.Items.AddRange(new object[] {
        "Manual",
        "Auto"
    });
    this.y_scale_type.Width = 100;

    //
    // y_scale_dgv y_scale_min
    //
    this.y_scale_min.HeaderText = "Y-Min/Band";
    this.y_scale_min.MaxInputLength = 10;
    this.y_scale_min.Name = "y_scale_min";
    this.y_scale_min.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
    this.y_scale_min.Width = 80;
    this.y_scale_min.ValueType = typeof(float);

    //
    // y_scale_dgv y_scale_max
    //
    this.y_scale_max.HeaderText = "Y-Max";
    this.y_scale_max.MaxInputLength = 10;
    this.y_scale_max.Name = "y_scale_max";
    this.y_scale_max.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
    this.y_scale_max.Width = 70;
    this.y_scale_max.ValueType = typeof(float);

    //
    // y_scale_dgv y_scale_samples
    //
    this.y_scale_samples.HeaderText = "Samples";
    // At most three digits can be typed; Dgv_CellValueChanged further clamps the parsed number to
    // the range 5 to 99.
    this.y_scale_samples.MaxInputLength = 3;
    this.y_scale_samples.Name = "y_scale_samples";
    this.y_scale_samples.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
    this.y_scale_samples.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
    this.y_scale_max.FillWeight = 100f;
    this.y_scale_samples.ValueType = typeof(int);

    // resize panel for child
    using (DGV dgv = new DGV())
    {
      y_scale_dgv_panel.Height = dgv.Height_Total_Get(y_scale_dgv);
    }
  }

  /// <summary>
  /// Lays out the moving-average checkbox, its sample-count textbox and a "(samples)" caption on
  /// row 13.
  /// </summary>
  private void Gui_Create_Ave_Config()
  {
    //
    // ave_enable_checkbox
    //
    this.main_tableLayoutPanel.SetColumnSpan(this.ave_enable_checkbox, 5);
    this.ave_enable_checkbox.Dock = System.Windows.Forms.DockStyle.Fill;
    this.ave_enable_checkbox.Name = "ave_enable_checkbox";
    this.ave_enable_checkbox.Text = "Display Ave Graph";
    this.ave_enable_checkbox.UseVisualStyleBackColor = true;
    // Checkbox_CheckedChanged keeps the textbox enabled only while this box is checked.
    this.ave_enable_checkbox.CheckedChanged += new EventHandler(Checkbox_CheckedChanged);

    //
    // ave_samples_textbox
    //
    this.main_tableLayoutPanel.SetColumnSpan(this.ave_samples_textbox, 2);
    this.ave_samples_textbox.Dock = System.Windows.Forms.DockStyle.Fill;
    this.ave_samples_textbox.Margin = new System.Windows.Forms.Padding(3,4,3,3);
    this.ave_samples_textbox.Name = "ave_samples_textbox";
    // Placeholder only; Config_Load overwrites it with the saved value, or with "8" when no key
    // exists.
    this.ave_samples_textbox.Text = "999";
    // Disabled to match the checkbox's initial unchecked state; if the loaded value checks the
    // box, CheckedChanged enables the textbox.
    this.ave_samples_textbox.Enabled = false;
    this.ave_samples_textbox.Leave += new EventHandler(Textbox_Leave);
    // Textbox_Validating replaces text that is not an integer with "10" when focus leaves.
    this.ave_samples_textbox.Validating += new CancelEventHandler(Textbox_Validating);

    //
    // ave_samples_label
    //
    this.main_tableLayoutPanel.SetColumnSpan(this.ave_samples_label, 3);
    this.ave_samples_label.Dock = System.Windows.Forms.DockStyle.Fill;
    this.ave_samples_label.Margin = new System.Windows.Forms.Padding(0,3,3,3);
    this.ave_samples_label.Name = "ave_samples_label";
    this.ave_samples_label.Text = "(samples)";
    this.ave_samples_label.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
  }

  /////////////////////////////////////////
  // Config Load/Save
  /////////////////////////////////////////
  private void Config_Load()
  {
    // Form-level keys are read first; the per-row keys follow, with the row index appended to each
    // key name, e.g. cfg_y_ref_line_name_2 for the third row.
    cfg_file.ReadKeysForm(form);

    // Yref 
    int row = 0;
    foreach(DataGridViewRow dgv_row in y_ref_line_dgv.Rows)
    {
      // A missing key yields "" in each cell, so each Value below is non-null when ToString is
      // called on it.
      dgv_row.Cells["y_ref_line_enabled"].Value = cfg_file.ReadKeyStr("cfg_y_ref_line_enabled_"  + row, "");
      dgv_row.Cells["y_ref_line_name"].Value     = cfg_file.ReadKeyStr("cfg_y_ref_line_name_"    + row, "");
      dgv_row.Cells["y_ref_line_position"].Value = cfg_file.ReadKeyStr("cfg_y_ref_line_position_" + row, "");
      dgv_row.Cells["y_ref_line_colour"].Value   = cfg_file.ReadKeyStr("cfg_y_ref_line_colour_"  + row, "");

      // load this into config...
      CCF_Yref_Line_Item item = cfg.yref_lines[row];
      item.Values_LoadFromStrings(
          dgv_row.Cells["y_ref_line_enabled"].Value.ToString(),
          dgv_row.Cells["y_ref_line_name"].Value.ToString(),
          dgv_row.Cells["y_ref_line_position"].Value.ToString(),
          dgv_row.Cells["y_ref_line_colour"].Value.ToString());

      row++;
    }

    // scales
    row = 0;
    foreach(DataGridViewRow dgv_row in y_scale_dgv.Rows)
    {
      // This key has no underscore before the row index (e.g. cfg_y_scale_type0), and Config_Save
      // writes it in the same form; both must change together.
      String type = cfg_file.ReadKeyStr("cfg_y_scale_type" + row,    "");
      using (DGV dgv = new DGV())
      {
        // Setting the type fires Dgv_CellValueChanged, which locks and clears cells for Manual or
        // Auto; the min, max and samples reads below then refill those cells from the file.
        if(dgv.Cell_Combobox_SelectItem_ByValue(
              dgv_row.Cells["y_scale_type"] as DataGridViewComboBoxCell,
              type, StringComparison.OrdinalIgnoreCase)==false)
        {
          (dgv_row.Cells["y_scale_type"] as DataGridViewComboBoxCell).Value = "";
        }
        dgv_row.Cells["y_scale_min"].Value     = cfg_file.ReadKeyStr("cfg_y_scale_min_" + row,"");
        dgv_row.Cells["y_scale_max"].Value     = cfg_file.ReadKeyStr("cfg_y_scale_max_" + row,"");
        dgv_row.Cells["y_scale_samples"].Value = cfg_file.ReadKeyStr("cfg_y_scale_samples" + row,"");

        // load this into config...
        CCF_YScale_Item item = cfg.yscale[row];
        item.Values_LoadFromStrings(
            dgv_row.Cells["y_scale_type"].Value.ToString(),
            dgv_row.Cells["y_scale_min"].Value.ToString(),
            dgv_row.Cells["y_scale_max"].Value.ToString(),
            dgv_row.Cells["y_scale_samples"].Value.ToString());

        row++;
      }
    }
    
    // Moving Ave
    ave_enable_checkbox.Checked = cfg_file.ReadKeyBool  ("cfg_ave_enable_checkbox",false);
    ave_samples_textbox.Text    = cfg_file.ReadKeyStr   ("cfg_ave_samples_textbox","8");
    
    // load this into config...
    CCF_AveGraph ap = cfg.ave_graph;
    // The sample count is kept as the raw textbox string; it is not parsed here.
    string samples  = ave_samples_textbox.Text;
    ap.enabled      = ave_enable_checkbox.Checked;
    ap.samples      = samples;
  }

  /// <summary>
  /// Writes the values held in cfg, not the current grid cells, so grid edits made without pressing
  /// Save are not written; the moving-average values are read from the controls instead.
  /// </summary>
  private void Config_Save()
  {
    cfg_file.WriteKeysForm(form);
    
    // Yref 
    int row = 0;
    foreach(CCF_Yref_Line_Item item in cfg.yref_lines)
    {
      // Key names and row numbering mirror Config_Load exactly, so a value written here for row 3
      // is read back into grid row 3.
      cfg_file.WriteKeyStr("cfg_y_ref_line_enabled_"  + row,Convert.ToString(item.enabled));
      cfg_file.WriteKeyStr("cfg_y_ref_line_name_"     + row,item.name);
      cfg_file.WriteKeyStr("cfg_y_ref_line_position_" + row,item.position);
      cfg_file.WriteKeyStr("cfg_y_ref_line_colour_"   + row,item.colour);

      row++;
    }

    // scales
    row = 0;
    foreach(CCF_YScale_Item item in cfg.yscale)
    {
      cfg_file.WriteKeyStr("cfg_y_scale_type" + row,  Convert.ToString(item.type));
      cfg_file.WriteKeyStr("cfg_y_scale_min_" + row,  item.min);
      cfg_file.WriteKeyStr("cfg_y_scale_max_" + row,  item.max);
      cfg_file.WriteKeyStr("cfg_y_scale_samples"+ row,item.samples);
      row++;
    }

    // Moving Ave
    cfg_file.WriteKeyBool("cfg_ave_enable_checkbox", ave_enable_checkbox.Checked);
    cfg_file.WriteKeyStr ("cfg_ave_samples_textbox", ave_samples_textbox.Text);

    // Nothing is persisted until this call; the Write calls above only stage keys in cfg_file.
    cfg_file.SaveToFile();
  }

  private void Dgv_DataError(object sender, DataGridViewDataErrorEventArgs e)
  {
    // Grid data errors, for example a saved value that the combo cell or a typed column cannot
    // show, are swallowed rather than thrown.
    e.ThrowException = false;
  }

  /// <summary>
  /// Runs for both grids; only columns whose ValueType is string are affected, so the numeric
  /// columns stay under Dgv_CellValidating.
  /// </summary>
  private void Dgv_CellEndEdit(object sender, DataGridViewCellEventArgs e)
  {
    DataGridView   dgv = sender as DataGridView;

    // A blanked out string cell does not commit its blank, so commit
    // an empty string on purpose to replace the null value
    DataGridViewColumn col = dgv.Columns[e.ColumnIndex];

    // If the cell is left null, the later Value.ToString() calls in Config_Load and
    // Cfg_Save_Button_Click would fail on it, so "" is stored instead.
    DataGridViewCell c     = dgv.Rows[e.RowIndex].Cells[e.ColumnIndex];
    if(col.ValueType==typeof(string))
    {
      // check if event arg is a blank cell
      if(c.Value==null)
      {
        c.Value = "";
        // Marks the cell dirty so the grid treats the stored empty string as a committed change.
        dgv.NotifyCurrentCellDirty(true);
      }
    }

  }

  /// <summary>
  /// e.Cancel is never set, so focus can still leave the cell; a bad entry is dropped instead of
  /// being held for correction.
  /// </summary>
  private void Dgv_CellValidating(object sender, DataGridViewCellValidatingEventArgs e)
  {
    DataGridView dgv = sender as DataGridView;
    DataGridViewColumn col = dgv.Columns[e.ColumnIndex];

    if(col.ValueType==typeof(float))
    {
      float value;
      // Example: typing "1.5x" into Y-Max fails the parse, CancelEdit restores the previous value
      // and EndEdit leaves edit mode.
      if(float.TryParse(e.FormattedValue.ToString(), out value)==false)
      {
        // cancel edit - revert back to last valid value
        dgv.CancelEdit();
        dgv.EndEdit();
      }
    }
    // The samples column is the int column here; "7.5" fails int.TryParse and is reverted the same
    // way.
    if(col.ValueType==typeof(int))
    {
      int value;
      if(int.TryParse(e.FormattedValue.ToString(), out value)==false)
      {
        // cancel edit - revert back to last valid value
        dgv.CancelEdit();
        dgv.EndEdit();
      }
    }
  }
  
  private void Dgv_CellMouseDown(object sender, DataGridViewCellMouseEventArgs e)
  {
  }  

  private void Dgv_CellMouseUp(object sender, DataGridViewCellMouseEventArgs e)
  {
    // An index of -1 means a header was clicked, which has no cell to commit.
    if(e.ColumnIndex == -1 || e.RowIndex == -1)
      return;

    // Enable checkbox update forces update to cell and grid as they lag
    DataGridView del = sender as DataGridView;

    // A checkbox click stays pending until edit ends, so ending the edit at once commits the new
    // tick state to the cell value.
    if(del.Columns[e.ColumnIndex].GetType()==typeof(DataGridViewCheckBoxColumn))
    {
      // This always targets the reference-line grid, which holds the only checkbox column among
      // the two grids.
      y_ref_line_dgv.EndEdit();
    }
  }

  private void Dgv_CellBeginEdit(object sender, DataGridViewCellCancelEventArgs e)
  {
  }
  

  private void Dgv_CellValueChanged(object sender, DataGridViewCellEventArgs e)
  {
    // A row index of -1 is a header change, which has no row to update.
    if(e.RowIndex == -1)
      return;

    // Manual/Auto combobox magic
    DataGridView dgv = sender as DataGridView;
    DataGridViewRow row = dgv.Rows[e.RowIndex];
    DataGridViewColumn col = dgv.Columns[e.ColumnIndex];
    // The reference-line grid shares this handler but has no dependent cells, so only the scale
    // grid is handled.
    if(dgv.Name=="y_scale_dgv")
    {
      if(col.Name=="y_scale_type")
      {
        // Every cell in the row is first made editable with a normal background, so switching
        // between Manual and Auto never leaves an old lock behind.
        foreach(DataGridViewCell cell in row.Cells)
        {
          cell.ReadOnly = false;
          cell.Style.BackColor = System.Drawing.SystemColors.Window;
        }

        // Manual locks and clears the sample count, leaving min and max editable.
        if( row.Cells["y_scale_type"].Value.ToString().ToLower() == "manual")
        {
          DataGridViewCell min = row.Cells["y_scale_samples"];
          min.ReadOnly = true;
          // Setting this value fires this handler again for the samples column, where "" fails
          // int.TryParse and nothing changes.
          min.Value    = "";
          min.Style.BackColor = System.Drawing.SystemColors.Control;
        }

        // Auto locks and clears Y-Max and clears the sample count but leaves it editable; min,
        // whose header reads Y-Min/Band, stays editable too.
        if( row.Cells["y_scale_type"].Value.ToString().ToLower() == "auto")
        {
          DataGridViewCell max = row.Cells["y_scale_max"];
          max.ReadOnly = true;
          max.Value    = "";
          max.Style.BackColor = System.Drawing.SystemColors.Control;
          row.Cells["y_scale_samples"].Value    = "";
        }
      }
      // Clamps the sample count: a 3 becomes "5", a 150 becomes "99", and each new value re-enters
      // this handler once and passes unchanged.
      if(col.Name=="y_scale_samples")
      {
        int value;
        if(int.TryParse(row.Cells["y_scale_samples"].Value.ToString(),out value)==true)
        {
          DataGridViewCell samples = row.Cells["y_scale_samples"];
        
          if(value < 5)
            samples.Value = "5";
        
          if(value > 99)
            samples.Value = "99";
        }
      }
    }
  }

  private void Dgv_CellFormatting(object sender, DataGridViewCellFormattingEventArgs e)
  {
  }
  
  private void Dgv_LostFocus(object sender, EventArgs e)
  {
    // Both grids are cleared whichever one lost focus, so no highlighted cell remains while the
    // user works elsewhere.
    y_ref_line_dgv.ClearSelection();
    y_scale_dgv.ClearSelection();
  }



  /////////////////////////////////////////
  // Do things
  /////////////////////////////////////////
  
  // Generic Notifier to Parent Window that changes have occured (with new config parms)
  private void Config_Changed_NotifyParent()
  {
    // Passes cfg as the event data, so subscribers read the settings from the argument and do not
    // need to call Config_Get.
    callback_parent_event.raise_EventHandler(cfg);
  }

  private void Checkbox_CheckedChanged(object sender, EventArgs e)
  {
    // The sender is checked so the handler can be shared by other checkboxes without affecting
    // this textbox.
    if(sender == ave_enable_checkbox)
    {
      if (ave_enable_checkbox.Checked == true)
      {
        // Enable countrol
        ave_samples_textbox.Enabled = true;
      }
      else
      {
        // Disable control
        ave_samples_textbox.Enabled = false;
      }
    }
  }
  
  private void Textbox_Leave(object sender, EventArgs e)
  {
  }

  private void Textbox_Validating(object sender, CancelEventArgs e)
  {
    if(sender == ave_samples_textbox)
    {
      // check its an int
      int dummy;
      // Example: an entry of "abc" or "" fails the parse and becomes "10"; e.Cancel is not set, so
      // focus still moves on.
      if(int.TryParse(ave_samples_textbox.Text,out dummy)==false)
      {
        // replace with a valid default
        ave_samples_textbox.Text = "10";        
      }
    }
  }

  /// <summary>
  /// Copies the visible grid and control values into cfg row by row, hides the form, then tells the
  /// parent; the file is not written here.
  /// </summary>
  private void Cfg_Save_Button_Click(object sender, EventArgs e)
  {
    // Yref 
    int row = 0;
    foreach(DataGridViewRow dgv_row in y_ref_line_dgv.Rows)
    {
      CCF_Yref_Line_Item item = cfg.yref_lines[row];
      // Each cell must hold a non-null value here; Config_Load and Dgv_CellEndEdit keep them
      // filled with at least "".
      item.Values_LoadFromStrings(
          dgv_row.Cells["y_ref_line_enabled"].Value.ToString(),
          dgv_row.Cells["y_ref_line_name"].Value.ToString(),
          dgv_row.Cells["y_ref_line_position"].Value.ToString(),
          dgv_row.Cells["y_ref_line_colour"].Value.ToString());
      row++;
    }

    // scales
    row = 0;
    foreach(DataGridViewRow dgv_row in y_scale_dgv.Rows)
    {
      CCF_YScale_Item item = cfg.yscale[row];
      item.Values_LoadFromStrings(
          dgv_row.Cells["y_scale_type"].Value.ToString(),
          dgv_row.Cells["y_scale_min"].Value.ToString(),
          dgv_row.Cells["y_scale_max"].Value.ToString(),
          dgv_row.Cells["y_scale_samples"].Value.ToString());
      row++;
    }
    
    // Moving Ave
    CCF_AveGraph ac = cfg.ave_graph;
    string ave_samples  = ave_samples_textbox.Text;
    ac.enabled          = ave_enable_checkbox.Checked;
    ac.samples          = ave_samples;

    // The form is hidden before notifying, so it is already out of view when the parent reacts to
    // the new settings.
    form.Hide();
    Config_Changed_NotifyParent();
  
  }
  
 
  /////////////////////////////////////////
  // Form Stuff
  /////////////////////////////////////////
  
  private void Form_Closing(object sender, FormClosingEventArgs e)
  {
    // Cancelling a user's close keeps the form object alive; it is only destroyed in CleanObjects.
    e.Cancel = e.CloseReason == CloseReason.UserClosing;
    // For other close reasons e.Cancel stays false and the close goes ahead after this hide.
    form.Hide();
  }


////////////////////////////////////
  // Constructor/Destructor for this class
  public ChartConfigForm(string _name)
  {
    // A local copy shadows the field here; both hold the same suffixed name.
    string name = _name + "-ChartConfig";
    this.name   = name;

    status_log  = new StatusLog(name,200);
    utils       = new Utils();

    // The GUI must exist first, since the next line sizes cfg from the grids' row counts.
    Gui_Create(this.name);
    // Build generic config to be used by graph, loaded from config
    cfg = new CCF_Config(y_ref_line_dgv.RowCount, y_scale_dgv.RowCount);
    callback_parent_event = new CallBackEvent1();

    // cfg_file and cfg must both exist before Config_Load, which reads keys and writes into cfg.
    cfg_file = new ConfigFile(this.name);

    Config_Load();

    // Double buffering is turned on after loading, once the controls hold their first values.
    utils.Control_DoubleBuffering_Enable(form);
    utils.Control_DoubleBuffering_Enable(main_tableLayoutPanel);
    utils.Control_DoubleBuffering_Enable(y_ref_line_dgv);
    utils.Control_DoubleBuffering_Enable(y_scale_dgv);
    

  }

  // Destructor
  private void CleanObjects()
  {
    // Saving comes first, while the moving-average controls still exist, because Config_Save reads
    // their Checked and Text values.
    Config_Save();

    if(cfg_file!=null)        cfg_file.Dispose();
    if(utils!=null)           utils.Dispose();
    if(form!=null)            form.Dispose();
    if(status_log!=null)      status_log.Dispose();
    if(ave_enable_checkbox!=null) ave_enable_checkbox.Dispose();
    if(ave_samples_label!=null) ave_samples_label.Dispose();
    if(ave_samples_textbox!=null) ave_samples_textbox.Dispose();
    if(cfg_save_button!=null) cfg_save_button.Dispose();
    if(main_tableLayoutPanel!=null) main_tableLayoutPanel.Dispose();
    if(y_ref_line_colour!=null)   y_ref_line_colour.Dispose();
    if(y_ref_line_dgv!=null)      y_ref_line_dgv.Dispose();
    if(y_ref_line_dgv_panel!=null) y_ref_line_dgv_panel.Dispose();
    if(y_ref_line_enabled!=null)  y_ref_line_enabled.Dispose();
    if(y_ref_line_label!=null)    y_ref_line_label.Dispose();
    if(y_ref_line_name!=null)     y_ref_line_name.Dispose();
    if(y_ref_line_position!=null) y_ref_line_position.Dispose();
    if(y_scale_dgv!=null)         y_scale_dgv.Dispose();
    if(y_scale_dgv_panel!=null)   y_scale_dgv_panel.Dispose();
    if(y_scale_label!=null)       y_scale_label.Dispose();
    if(y_scale_max!=null)         y_scale_max.Dispose();
    if(y_scale_min!=null)         y_scale_min.Dispose();
    if(y_scale_samples!=null)     y_scale_samples.Dispose();
    if(y_scale_type!=null)        y_scale_type.Dispose();
  }


  /////////////////////////////////////////
  // External API functions
  /////////////////////////////////////////
  public void Gui_Show()
  {
    form.Show();
    form.BringToFront();
  }
  public void Gui_Hide()
  {
    form.Hide();
  }

  public CCF_Config Config_Get()
  {
    return cfg;
  }

  // Destructor
  protected virtual void Dispose(bool force)
  {
    // Only a call with force set to true saves and releases the controls; false does nothing.
    if( force )
      CleanObjects();
  }

  // Deallocate 
  public void Dispose()
  {
    Dispose(true);
    // Finalization is suppressed because CleanObjects has already saved the config and disposed
    // every control.
    GC.SuppressFinalize(this);
  }
}
