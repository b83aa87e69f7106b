/*
 * Shows a list of help steps in one reusable window with Back and Next buttons, where each step is
 * a heading, an optional picture and lines of text. Callers add steps with Add, after setting the
 * default heading with Header, since each step copies that heading when it is added. Gui_Show or
 * Dialog then draws steps[current_step] through Gui_Update, and the button handlers move
 * current_step and redraw. Gui_Create builds the controls once in the constructor, and the text
 * grid's row-height events resize the table row that holds it. Closing only hides the window, and
 * its size and position are read from the config file at construction and written back in Dispose.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;

/// <summary>
/// One wizard page. heading is copied from the wizard's default heading at Add time, a null
/// image_name means the page has no picture, and each entry of text_lines becomes one grid row,
/// where a leading '#' marks a numbered item.
/// </summary>
public class HelpWizardStep {
    public string heading = null;
    public string image_name = null;
    public string[] text_lines = null;

    /// <summary>
    /// The array is stored by reference, so changes the caller makes to it later appear at the next
    /// Gui_Update of this step.
    /// </summary>
    public HelpWizardStep(string _heading, string _image_name, string[] _text_lines){
        heading = _heading;
        image_name = _image_name;
        text_lines = _text_lines;
    }
}

/// <summary>
/// Mono's text cell measures and draws each line of its text unwrapped and draws only its first
/// line: under Mono, HelpWizardForm's text column uses this cell, which wraps its text to the
/// column's width in both.
/// </summary>
class HelpWizardTextCell : DataGridViewTextBoxCell {
    /// <summary>
    /// The same flags are used to measure and to draw, so the row height computed in
    /// GetPreferredSize matches the wrapped text that Paint draws.
    /// </summary>
    const TextFormatFlags FLAGS = TextFormatFlags.WordBreak | TextFormatFlags.TextBoxControl;

    protected override Size GetPreferredSize(Graphics graphics, DataGridViewCellStyle cellStyle, int rowIndex, Size constraintSize){
        // The width is fixed to the column's width and the height is 0, meaning unbounded, so the
        // returned height grows with the number of wrapped lines. AllCells row autosizing takes
        // each row's height from this. Concatenating with "" turns a null Value into an empty
        // string.
        return TextRenderer.MeasureText(graphics, "" + Value, cellStyle.Font, new Size(OwningColumn.Width, 0), FLAGS);
    }

    protected override void Paint(Graphics graphics, Rectangle clipBounds, Rectangle cellBounds, int rowIndex, DataGridViewElementStates cellState, object value, object formattedValue, string errorText, DataGridViewCellStyle cellStyle, DataGridViewAdvancedBorderStyle advancedBorderStyle, DataGridViewPaintParts paintParts){
        // the base paints the background only, the text is drawn here
        base.Paint(graphics, clipBounds, cellBounds, rowIndex, cellState, value, null, errorText, cellStyle, advancedBorderStyle, paintParts);
        // Drawing uses the whole cellBounds with no padding, which matches the padding-free
        // measurement above. Passing null as formattedValue to the base keeps the base from
        // drawing the text a second time.
        TextRenderer.DrawText(graphics, "" + formattedValue, cellStyle.Font, cellBounds, cellStyle.ForeColor, FLAGS);
    }
}

/// <summary>
/// Wraps a Form rather than deriving from one. It is disposable because it owns the form, the
/// config file and the helper objects, and Dispose is also where the window's settings are saved.
/// </summary>
class HelpWizardForm : IDisposable {
        // CONSTRUCTOR PARAMETERS
            string name;           

        // GENERAL VARIABLES 
            ArrayList steps;          // HelpWizardStep object list
            /// <summary>
            /// Index into steps. Hiding Back on the first step and wrapping Next on the last keep
            /// it between 0 and steps.Count - 1 while steps is not empty.
            /// </summary>
            int current_step;         // index of currently displayed step

            // GENERAL HEADING
            string default_header_text;       // always displayed (unless visibility = false)
            /// <summary>
            /// Read at every Gui_Update, so unlike the heading text it applies to all steps,
            /// including those added before Header was called.
            /// </summary>
            bool default_header_visibility;     

            // own objects
            ConfigFile cfg_file;
            /// <summary>
            /// Must exist before Gui_Create runs, because Gui_Create passes the form to it.
            /// </summary>
            Utils utils;
            /// <summary>
            /// Used only by the row-height handler to add up the grid's row heights.
            /// </summary>
            DGV dgv;

        #region GUI Controls

            System.Windows.Forms.Label step_label;
            System.Windows.Forms.Button next_button;
            System.Windows.Forms.Button back_button;
            System.Windows.Forms.PictureBox picture_box;
            System.Windows.Forms.DataGridView textbox_dgv;
            System.Windows.Forms.DataGridViewTextBoxColumn Column1;
            System.Windows.Forms.DataGridViewTextBoxColumn Column2;
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle_Col1;
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle_Col2;

            System.Windows.Forms.TableLayoutPanel tableLayoutPanel;

                System.Windows.Forms.Panel line_panel;
                System.Windows.Forms.Panel horizontal_line_panel;

                System.Windows.Forms.Label header_label;

        #endregion
        
        /// <summary>
        /// The window itself. Because closing is cancelled into hiding, it lives until Dispose and
        /// is shown again on each Gui_Show.
        /// </summary>
        System.Windows.Forms.Form form;
        

        /// <summary>
        /// Builds every control and places them in a 3-column, 7-row table: header in row 0,
        /// picture in row 1, text grid in row 3, separator line in row 5 and buttons in row 6. Rows
        /// 2 and 4 are spacers. Gui_Update later changes the heights of rows 0, 1 and 4, and the
        /// row-height handler sets row 3.
        /// </summary>
        void Gui_Create () {
            this.form = new System.Windows.Forms.Form();                          

            this.step_label = new System.Windows.Forms.Label();                   
            this.next_button = new System.Windows.Forms.Button();                  
            this.back_button = new System.Windows.Forms.Button();                  
            this.picture_box = new System.Windows.Forms.PictureBox();              
            this.textbox_dgv = new System.Windows.Forms.DataGridView();            
            this.Column1 = new System.Windows.Forms.DataGridViewTextBoxColumn();               
            this.Column2 = new System.Windows.Forms.DataGridViewTextBoxColumn();               
            this.dataGridViewCellStyle_Col1 = new System.Windows.Forms.DataGridViewCellStyle();
            this.dataGridViewCellStyle_Col2 = new System.Windows.Forms.DataGridViewCellStyle();
            this.tableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();   
            this.line_panel = new System.Windows.Forms.Panel();                    
            this.horizontal_line_panel = new System.Windows.Forms.Panel();         
            this.header_label = new System.Windows.Forms.Label();                  
            ((System.ComponentModel.ISupportInitialize)(this.picture_box)).BeginInit();
            this.tableLayoutPanel.SuspendLayout();
            this.line_panel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.textbox_dgv)).BeginInit();
            this.form.SuspendLayout();
            // 
            // step_label
            // 
            this.step_label.AutoSize = false;                                          
            // With AutoSize off and Dock Fill, the label fills the middle cell of the button row
            // and centres the step counter between Back and Next.
            this.step_label.Dock = DockStyle.Fill;                                       
            this.step_label.Margin = new Padding(10);
            this.step_label.Name = "step_label";
            this.step_label.TabIndex = 2;                                               
            this.step_label.Text = "Step X of Y";                                        
            this.step_label.TextAlign = ContentAlignment.MiddleCenter;                  
            // 
            // next_button
            // 
            this.next_button.Dock = DockStyle.Right;                                      
            this.next_button.Margin = new Padding(0, 7, 30, 7);
            this.next_button.Name = "next_button";
            this.next_button.TabIndex = 1;                                                        
            this.next_button.Text = "Next";
            this.next_button.UseVisualStyleBackColor = true;
            this.next_button.Click += new System.EventHandler(this.Next_button_Click);

            // 
            // back_button
            // 
            this.back_button.Dock = DockStyle.Left;                                       
            this.back_button.Margin = new Padding(30, 7, 0, 7);
            this.back_button.Name = "back_button";
            this.back_button.TabIndex = 0;                                                       
            this.back_button.Text = "Back";
            this.back_button.UseVisualStyleBackColor = true;
            this.back_button.Click += new System.EventHandler(this.Back_button_Click);

            // 
            // picture_box
            // 
            this.tableLayoutPanel.SetColumnSpan(this.picture_box, 3);
            this.picture_box.BorderStyle = BorderStyle.None;    
            this.picture_box.Dock = DockStyle.Fill;                                      
            this.picture_box.Location = new Point(0, 25);
            this.picture_box.Margin = new Padding(5, 0, 5, 0);
            this.picture_box.Name = "picture_box";
            // Zoom scales the image to fit the row while keeping its aspect ratio, so an image of
            // any size fits the percent-sized picture row.
            this.picture_box.SizeMode = PictureBoxSizeMode.Zoom;
            this.picture_box.TabIndex = 2;                                                      
            this.picture_box.TabStop = false;

            // 
            // Column1
            // 
            this.dataGridViewCellStyle_Col1.Alignment = DataGridViewContentAlignment.TopLeft;
            this.dataGridViewCellStyle_Col1.BackColor = System.Drawing.SystemColors.Control;
            this.dataGridViewCellStyle_Col1.Font = new System.Drawing.Font("Swis721 Lt BT", 13F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.dataGridViewCellStyle_Col1.ForeColor = System.Drawing.SystemColors.ControlText;
            this.dataGridViewCellStyle_Col1.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            this.dataGridViewCellStyle_Col1.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            // Lets the standard cell wrap long lines. Together with AllCells row autosizing, a row
            // grows to the height of its wrapped text.
            this.dataGridViewCellStyle_Col1.WrapMode = DataGridViewTriState.True;
            this.dataGridViewCellStyle_Col1.Padding = new Padding(0,2,0,2);

            // 
            // Column2
            // 
            this.dataGridViewCellStyle_Col2.Alignment = DataGridViewContentAlignment.MiddleLeft;
            this.dataGridViewCellStyle_Col2.BackColor = System.Drawing.SystemColors.Control;
            this.dataGridViewCellStyle_Col2.Font = new System.Drawing.Font("Swis721 Lt BT", 13F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.dataGridViewCellStyle_Col2.ForeColor = System.Drawing.SystemColors.ControlText;
            this.dataGridViewCellStyle_Col2.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            this.dataGridViewCellStyle_Col2.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            this.dataGridViewCellStyle_Col2.WrapMode = DataGridViewTriState.True;
            this.dataGridViewCellStyle_Col2.Padding = new Padding(0,2,0,2);

            // 
            // textbox_dgv
            // 
            this.tableLayoutPanel.SetColumnSpan(this.textbox_dgv, 3);
            this.textbox_dgv.BorderStyle = BorderStyle.None;
            this.textbox_dgv.CellBorderStyle = DataGridViewCellBorderStyle.None;
            this.textbox_dgv.AllowUserToAddRows = false;
            this.textbox_dgv.AllowUserToDeleteRows = false;
            this.textbox_dgv.AllowUserToResizeColumns = false;
            this.textbox_dgv.AllowUserToResizeRows = false;
            // With Column1 fixed at 20 pixels and not autosized, Fill gives the text column all
            // the remaining width, so the wrapping follows the window's width.
            this.textbox_dgv.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill;
            // Each row's height comes from its content. Every height change raises
            // RowHeightChanged, which resizes table row 3 to fit the grid.
            this.textbox_dgv.AutoSizeRowsMode = DataGridViewAutoSizeRowsMode.AllCells;
            this.textbox_dgv.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.DisableResizing;
            this.textbox_dgv.ColumnHeadersVisible = false;
            this.textbox_dgv.Columns.AddRange(new DataGridViewColumn[] { Column1, Column2 });
            this.textbox_dgv.Dock = DockStyle.Fill;                                            
            // Together with ReadOnly and the SelectionChanged handler, this makes the grid a
            // static text display that the user cannot edit or highlight.
            this.textbox_dgv.EditMode = DataGridViewEditMode.EditProgrammatically;
            this.textbox_dgv.Location = new Point(3, 309);
            this.textbox_dgv.MultiSelect = false;
            this.textbox_dgv.Margin = new Padding(10, 0, 10, 0);
            this.textbox_dgv.Name = "textbox_dgv";
            this.textbox_dgv.ReadOnly = true;
            this.textbox_dgv.RowHeadersVisible = false;
            this.textbox_dgv.RowHeadersWidthSizeMode = DataGridViewRowHeadersWidthSizeMode.DisableResizing;
            // There is no scrolling, so all of the text must fit. The row-height handler makes the
            // table row as tall as the sum of the rows instead.
            this.textbox_dgv.ScrollBars = ScrollBars.None;
            this.textbox_dgv.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            this.textbox_dgv.ShowCellErrors = false;
            this.textbox_dgv.ShowCellToolTips = false;
            this.textbox_dgv.ShowEditingIcon = false;
            this.textbox_dgv.ShowRowErrors = false;
            this.textbox_dgv.TabIndex = 6;
            // Rows start as small as allowed, and AllCells autosizing then gives each row its
            // height from its text.
            this.textbox_dgv.RowTemplate.Height = 0;                                                
            this.textbox_dgv.SelectionChanged += new System.EventHandler(this.textbox_dgv_SelectionChanged);
            // This is the only path that changes table row 3 after construction, so the grid area
            // follows its content.
            this.textbox_dgv.RowHeightChanged += new DataGridViewRowEventHandler(this.textbox_dgv_RowHeightChanged);
            this.Column1.AutoSizeMode = DataGridViewAutoSizeColumnMode.None;
            this.Column1.DefaultCellStyle = this.dataGridViewCellStyle_Col1;
            this.Column1.HeaderText = "";
            this.Column1.Name = "Column1";
            this.Column1.ReadOnly = true;
            // The width of the number column. The text column fills whatever is left.
            this.Column1.Width = 20;
            this.Column2.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
            this.Column2.DefaultCellStyle = this.dataGridViewCellStyle_Col2;          
            this.Column2.HeaderText = "";                                        
            this.Column2.Name = "Column2";
            this.Column2.ReadOnly = true;
            this.Column2.Resizable = DataGridViewTriState.False;
            this.Column2.SortMode = DataGridViewColumnSortMode.NotSortable;

            // 
            // tableLayoutPanel
            // 
            this.tableLayoutPanel.AutoSize = false;
            // The fixed 120-pixel side columns hold the Back and Next buttons, and the 100-percent
            // middle column holds the step label. The picture, grid, line and header span all
            // three columns.
            this.tableLayoutPanel.AutoSizeMode = AutoSizeMode.GrowAndShrink;           
            this.tableLayoutPanel.ColumnCount = 3;
            this.tableLayoutPanel.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 120F));      
            this.tableLayoutPanel.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));       
            this.tableLayoutPanel.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 120F));      
            // Positions are (column, row). The row indexes must match the RowStyles below and the
            // indexes Gui_Update writes, so moving a control to another row means changing all
            // three.
            this.tableLayoutPanel.Controls.Add(this.picture_box, 0, 1);
            this.tableLayoutPanel.Controls.Add(this.back_button, 0, 6);
            this.tableLayoutPanel.Controls.Add(this.next_button, 2, 6);
            this.tableLayoutPanel.Controls.Add(this.textbox_dgv, 0, 3);
            this.tableLayoutPanel.Controls.Add(this.step_label, 1, 6);
            this.tableLayoutPanel.Controls.Add(this.line_panel, 0, 5);
            this.tableLayoutPanel.Controls.Add(this.header_label, 0, 0);
            this.tableLayoutPanel.Dock = DockStyle.Fill;
            // Keeps the grid at 3 by 7 cells. With FixedSize, adding a control beyond those cells
            // throws instead of growing the table.
            this.tableLayoutPanel.GrowStyle = TableLayoutPanelGrowStyle.FixedSize;
            this.tableLayoutPanel.Location = new Point(0, 0);
            this.tableLayoutPanel.Name = "tableLayoutPanel";
            this.tableLayoutPanel.RowCount = 7;
            this.tableLayoutPanel.RowStyles.Add(new RowStyle(SizeType.Absolute, 35F));      // HEADER
            this.tableLayoutPanel.RowStyles.Add(new RowStyle(SizeType.Percent, 60F));       // PICTURE
            this.tableLayoutPanel.RowStyles.Add(new RowStyle(SizeType.Absolute, 20F));      // SEPARATION BETWEEN PICTURE AND TEXTBOX
            this.tableLayoutPanel.RowStyles.Add(new RowStyle(SizeType.Absolute, 100F));     // TEXTBOX (height follows the rows' height)
            this.tableLayoutPanel.RowStyles.Add(new RowStyle(SizeType.Percent, 5F));        // SEPARATION BETWEEN TEXTBOX AND LINE
            this.tableLayoutPanel.RowStyles.Add(new RowStyle(SizeType.Absolute, 5F));       // SEPARATION LINE
            this.tableLayoutPanel.RowStyles.Add(new RowStyle(SizeType.Absolute, 40F));      // BACK & NEXT BUTTONS
            this.tableLayoutPanel.TabIndex = 4;
            // 
            // line_panel
            // 
            this.tableLayoutPanel.SetColumnSpan(this.line_panel, 3);
            this.line_panel.Controls.Add(this.horizontal_line_panel);
            // The side padding insets the 1-pixel grey line docked at the top of this panel by 10
            // pixels at each end.
            this.line_panel.Padding = new Padding(10,0,10,0);
            this.line_panel.Dock = DockStyle.Fill;          
            this.line_panel.Location = new Point(3, 327);
            this.line_panel.Name = "line_panel";
            this.line_panel.Size = new Size(388, 1);
            this.line_panel.TabIndex = 4;
            // 
            // horizontal_line_panel
            // 
            this.horizontal_line_panel.BorderStyle = BorderStyle.None;
            this.horizontal_line_panel.Dock = DockStyle.Top;  // scales horizontally whenever the width of the container control is changed
            this.horizontal_line_panel.Size = new Size(200, 1);
            this.horizontal_line_panel.BackColor = Color.LightGray;
            
            // 
            // header_label
            // 
            this.header_label.AutoSize = false;
            this.tableLayoutPanel.SetColumnSpan(this.header_label, 3);
            this.header_label.Dock = DockStyle.Fill;                                      
            this.header_label.Font = new System.Drawing.Font("Swis721 Lt BT", 13F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.header_label.ImageAlign = ContentAlignment.MiddleLeft;                  
            this.header_label.Location = new Point(3, 0);
            this.header_label.Name = "header_label";
            this.header_label.TabIndex = 5;                                             
            this.header_label.Text = "Heading";
            this.header_label.TextAlign = ContentAlignment.MiddleLeft;                   
            // 
            // TestForm
            // 
            this.form.Text = "Help";
            // AutoScaleMode Font with a 96x96 base rescales the layout when the form's font
            // differs from the font it was designed with.
            this.form.AutoScaleDimensions = new SizeF(96F, 96F);
            this.form.AutoScaleMode = AutoScaleMode.Font;
            this.form.AutoSizeMode = AutoSizeMode.GrowOnly;
            this.form.BackgroundImageLayout = ImageLayout.None;                         
            // This client size is smaller than the MinimumSize set below, and setting MinimumSize
            // enlarges the form to at least 500x500.
            this.form.ClientSize = new Size(394, 371);
            this.form.Controls.Add(this.tableLayoutPanel);
            this.form.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.form.FormBorderStyle = FormBorderStyle.Sizable;
            this.form.ShowIcon = false;                                                 
            this.form.Margin = new Padding(3, 4, 3, 4);
            this.form.MaximizeBox = false;                                              // hide maximize button in the form title bar
            this.form.MinimizeBox = false;                                              // hide minimize button in the form title bar
            this.form.MinimumSize = new Size(500, 500);
            this.form.Name = "TestForm";
            this.form.RightToLeft = RightToLeft.No;                                     // this is for form language support
            // Keeps the help window above the application's other windows while the user follows
            // the steps.
            this.form.TopMost = true;
            this.form.SizeGripStyle = SizeGripStyle.Show;                               // shows a square resize handle in bottom right corner (even when FormBorderStyle = None)
            // Turns a user's close into hiding, so the same form can be shown again.
            this.form.FormClosing += new FormClosingEventHandler(this.Form_Closing);

            ((System.ComponentModel.ISupportInitialize)(this.picture_box)).EndInit();
            this.tableLayoutPanel.ResumeLayout(false);
            this.tableLayoutPanel.PerformLayout();
            this.line_panel.ResumeLayout(false);
            this.form.ResumeLayout(false);
            this.form.PerformLayout();

        #region MODIFICATIONS

            // I made it after everything else

            this.form.StartPosition = FormStartPosition.Manual;
            // This runs in the constructor before Config_Load applies the saved settings. Gui_Show
            // calls it again after showing.
            utils.Form_EnsureLocationIsOnScreen(form);

            this.form.WindowState = FormWindowState.Normal;

            // Mono sizes the rows without the cells' padding and then draws no text that does not
            // fit: the numbers go without padding there (HelpWizardTextCell ignores it).
            // Mono also scales the buttons' width by the form's font against AutoScaleDimensions
            // 96x96, leaving a few pixels: they get a button's default width (75) back. Its text
            // cells draw unwrapped (see HelpWizardTextCell).
            if (Type.GetType("Mono.Runtime") != null) {
                dataGridViewCellStyle_Col1.Padding = Padding.Empty;
                back_button.Width = next_button.Width = 75;
                // This is set before any rows exist, so every row Gui_Update adds uses the
                // wrapping cell.
                Column2.CellTemplate = new HelpWizardTextCell();
            }
        
        #endregion   
        }


        /// <summary>
        /// Redraws everything that depends on the current step: header, picture, text rows, step
        /// counter and button state. It is called by Gui_Show, Dialog, and the Back and Next
        /// handlers, and it requires current_step to index an existing step.
        /// </summary>
        void Gui_Update () {
            // Used only as the value that the flags and StartsWith results are compared against.
            bool yes = true;
            string line = null;
            int number = 0;

            // 1 ..... HANDLE THE CASE OF NO DEFINED STEPS
            if (steps == null || steps.Count < 1){
                // Returns before touching the other controls, so the heading, image and text shown
                // earlier stay on screen under this title.
                form.Text = "FATAL ERROR - NOT STEPS DEFINED";
                return;
            }


            // The cast holds because Add is the only code that puts entries into steps, and it
            // only adds HelpWizardStep objects.
            HelpWizardStep step = (HelpWizardStep) steps[current_step];


            // 1 ..... UPDATE HEADER

            // HEADER LABEL TEXT
            header_label.Text = step.heading;


            // HEADER LABEL VISIBILITY
            if (default_header_visibility == yes){             
                // The header row is 35 pixels when it has text, 20 when the heading is empty, and
                // 10 with the text cleared when the header is turned off.
                if (header_label.Text.Length != 0){     tableLayoutPanel.RowStyles[0].Height = 35F;    }
                else{                                   tableLayoutPanel.RowStyles[0].Height = 20F;    }
            }else{
                header_label.Text = "";
                tableLayoutPanel.RowStyles[0].Height = 10F;
            }

            // 2 ..... UPDATE IMAGE
            if (step.image_name != null){
                // Percent rows share the height left after the absolute rows in proportion. With
                // 100 to 10, the picture gets about 91% of that height and spacer row 4 gets the
                // rest.
                tableLayoutPanel.RowStyles[1].Height = 100F;
                tableLayoutPanel.RowStyles[4].Height = 10F;
                Utils_Graphics.PictureBox_LoadFromResx("CSM_MSVS_Library", step.image_name, picture_box, UG_RESIZE_TO_FIT_CONTAINER.NO);
            }
            else{
                // The picture row ends at 0 percent, so spacer row 4 takes all of the free height.
                // The text then sits just under the header and the buttons stay at the bottom.
                tableLayoutPanel.RowStyles[1].Height = 50F;
                tableLayoutPanel.RowStyles[4].Height = 50F;
                tableLayoutPanel.RowStyles[1].Height = 0F;
                // Clears the previous step's image, which would otherwise be kept in the collapsed
                // row.
                picture_box.Image = null;
            }
                

            // 3 ..... UPDATE TEXT
            textbox_dgv.RowCount = 0;
            number = 1;                         // reset Step number

            // Numbering trace for lines "Intro", "#Open", "#Save", "Note", "#Again": the number
            // column shows empty, "1.", "2.", empty, "1.". Any run of '#' lines is numbered from
            // 1, and a plain line restarts the count.
            foreach (string element in step.text_lines) {
                line = element;
                // Rows are added one at a time, and each new row can raise RowHeightChanged.
                textbox_dgv.RowCount += 1;
                if (line.StartsWith("#") == yes){       
                    // TrimStart removes every leading '#', so "##Open" shows as "Open".
                    line = line.TrimStart(new char[]{'#'});
                    // The post-increment writes the current number and then increases it for the
                    // next '#' line.
                    textbox_dgv.Rows[textbox_dgv.RowCount-1].Cells[0].Value = number++ + ".";
                }else{                          // (remark that if it doesn't start with # you did not increment "number")
                    number = 1;                 // (= this automatically resets Step Number to 1)
                }
                textbox_dgv.Rows[textbox_dgv.RowCount-1].Cells[1].Value = line;
            }
            // Mono does not size a row again when its values are set after it was added
            textbox_dgv.AutoResizeRows(DataGridViewAutoSizeRowsMode.AllCells);
           

            // 4 ..... UPDATE STEP LABEL
            step_label.Text = "Step " + (current_step + 1) + " of " + steps.Count;

            // 5 ..... UPDATE BUTTON CONDITION

            // BUTTON VISIBILITY
            if (current_step == 0){
                back_button.Visible = false;
            }else{
                back_button.Visible = true;
            }
            
             // BUTTON TEXT
            if (current_step < (steps.Count - 1)){
                next_button.Text = "Next";
            }else{
                next_button.Text = "End";
            }
        }


        /// <summary>
        /// Needs both the form and cfg_file to exist, so the constructor calls it after Gui_Create.
        /// </summary>
        void Config_Load () {
            cfg_file.ReadKeysForm(form);
        }

        /// <summary>
        /// Writes the form's keys, then persists them. It is called only from Dispose, which must
        /// run while the form is not yet disposed.
        /// </summary>
        void Config_Save () {
            cfg_file.WriteKeysForm(form);
            cfg_file.SaveToFile();
        }


        /// <summary>
        /// There is no lower-bound check here. The Back button being hidden on step 0 keeps the
        /// index valid.
        /// </summary>
        void Back_button_Click(object sender, EventArgs e){
            current_step -= 1;
            Gui_Update();
        }


        /// <summary>
        /// Trace with 3 steps: last_step is 2, clicks move 0 to 1 and 1 to 2, and a click on step 2
        /// resets the index to 0 and ends the showing. With no steps, last_step is -1, so the first
        /// click goes straight to the closing branch.
        /// </summary>
        void Next_button_Click (object sender, EventArgs e){
            int last_step = steps.Count - 1;
            int next_step = current_step;


            // last step will actually be used to close the form
            if (next_step < last_step){
                current_step = next_step + 1;
                Gui_Update();
            }else{
                // Reset so the next showing starts from the first step. Gui_Show and Dialog both
                // call Gui_Update before showing, which redraws from here.
                current_step = 0;
                // A modal showing ends through its DialogResult: hiding it leaves the other forms
                // disabled under Mono.
                if (form.Modal) { form.DialogResult = DialogResult.OK; }
                else { form.Visible = false; }
            }
        }



        /// <summary>
        /// For a non-modal showing, only a user's close is cancelled. Other close reasons go ahead
        /// while the form is hidden.
        /// </summary>
        void Form_Closing (object sender, FormClosingEventArgs e){
             // A modal showing closes by its DialogResult, which only hides a dialog (see above).
             if (form.Modal) { return; }
             // Because a user's close is cancelled, the form and its controls live until Dispose, so
             // the same window can be shown again and again. The saved size and position are
             // written only in Dispose.
             e.Cancel = e.CloseReason == CloseReason.UserClosing;
             form.Visible = false;      
        }
        

        /// <summary>
        /// Runs on every selection change, so no row stays highlighted, including the row the grid
        /// selects by itself when rows are added.
        /// </summary>
        void textbox_dgv_SelectionChanged(object sender, EventArgs e){
            // ESTE TEXTBOX NO PERMITE INTERACCION NI NAVEGACION CON EL RATON !!!
            textbox_dgv.ClearSelection();
        }

        /// <summary>
        /// Sets table row 3, an absolute row, to the summed height of all grid rows. The grid,
        /// which has no scrollbars, then shows every line, and the table row grows or shrinks with
        /// each step's text.
        /// </summary>
        void textbox_dgv_RowHeightChanged(object sender, DataGridViewRowEventArgs e){
            int h = dgv.Rows_CalculateTotalHeight(textbox_dgv, 0, textbox_dgv.RowCount - 1);
            tableLayoutPanel.RowStyles[3].Height = h;
        }


        // CONSTRUCTOR

        public HelpWizardForm(string _name){
            // A missing name falls back to a shared default, so all unnamed wizards use the same
            // saved window settings.
            if (_name == null || _name.Length == 0){
                _name = "help_wizard_general_form";
            }

            this.name = _name;


            // construct common objects
            utils = new Utils();
            // Both helpers are created before Gui_Create, which uses utils, and before any
            // row-height event, which uses dgv.
            dgv = new DGV();


            // create controls
            Gui_Create();


            // read config file
            cfg_file = new ConfigFile(name);
            // Applies the saved settings after Gui_Create has built the form and set its defaults,
            // so the saved values take effect.
            Config_Load();


            // init variables
            this.steps = new ArrayList();
            // The list starts empty, so showing before any Add produces the error title instead of
            // a step.
            this.current_step = 0;

            // Defaults: empty heading text, header visible. Header changes them, but the text
            // reaches only steps added afterwards.
            this.default_header_text = "";
            this.default_header_visibility = true;
    

            // configure gui
            utils.Control_DoubleBuffering_Enable(form);
            utils.Control_DoubleBuffering_Enable(textbox_dgv);
            utils.AutoScale_Form(form);
        }



        // DESTRUCTOR            
        protected virtual void Dispose(bool disposing){
            // Config_Save comes first because it reads the form's current keys, which must happen
            // before form.Dispose below.
            if(disposing){
                // SAVE CONFIGURATION TO DISK
                Config_Save();
                
                        
                // DISPOSE OWN OBJECTS
                if (form != null)           { form.Dispose(); }
                // Disposed only after Config_Save has written the file.
                if (cfg_file != null)       { cfg_file.Dispose(); }
                if (utils != null)          { utils.Dispose(); }

                if (Column1 != null)        { Column1.Dispose(); }
                if (Column2 != null)        { Column2.Dispose(); }

                if (back_button != null)    { back_button.Dispose(); }
                if (dgv != null)            { dgv.Dispose(); }

                if (header_label != null)           { header_label.Dispose(); }
                if (horizontal_line_panel != null)  { horizontal_line_panel.Dispose(); }
                if (line_panel != null)             { line_panel.Dispose(); }
                if (next_button != null)            { next_button.Dispose(); }

                if (picture_box != null)    { picture_box.Dispose(); }
                if (step_label != null)     { step_label.Dispose(); }
                

                if (tableLayoutPanel != null){ tableLayoutPanel.Dispose(); }
                if (textbox_dgv != null)    { textbox_dgv.Dispose(); }

                
            }
        }
        
        
        // PUBLIC METHODS  

        public void Gui_Show(){
            // Gui_Update runs before showing, so the window opens on the current step, which is
            // the first one after an End click.
            Gui_Update();            

            // Show is called only when the form is hidden, so calling Gui_Show while it is already
            // visible just redraws the step.
            if (form.Visible == false){
                form.Show();
            }

            utils.Form_EnsureLocationIsOnScreen(form);  // the form_closing event actually only hides the form, so it will be configuring it before actually reshowing it
        }

        /// <summary>
        /// Only hides the window, so current_step and the controls stay as they were for the next
        /// Gui_Show.
        /// </summary>
        public void Gui_Hide(){
            form.Visible = false;
        }
        
        /// <summary>
        /// Keeps the current height. The form's 500x500 MinimumSize keeps smaller widths from
        /// taking effect.
        /// </summary>
        public void Gui_Width_Set(int width){
            form.Size = new System.Drawing.Size(width, form.Size.Height);
        }

        /// <summary>
        /// Keeps the current width. Heights below the 500-pixel minimum are raised to the minimum.
        /// </summary>
        public void Gui_Height_Set(int height){
            form.Size = new System.Drawing.Size(form.Size.Width, height);
        }

        /// <summary>
        /// Shows the steps modally with a blank title and step counter, and button_text on the Next
        /// button. With a single step, that button ends the dialog on the first click through
        /// DialogResult OK. Later steps are drawn by Gui_Update, which resets the Next text to
        /// "Next" or "End" and refills the step counter.
        /// </summary>
        public void Dialog(string button_text){
            
            Gui_Update();
            
            
            // this configurations will not be changed when dialog is called repeated times (yet they are forgotten if ".Show()" is called)
            form.Text = "";
            step_label.Text = "";
            next_button.Text = button_text;

            // Centres the dialog instead of using the Manual position set in Gui_Create.
            form.StartPosition = FormStartPosition.CenterScreen;
            // Blocks until Next on the last step sets DialogResult or the user closes the dialog.
            form.ShowDialog();
        }



        // ADD - PUBLIC METHODS FOR CHAINING STEPS
        public void Add(string[] text_lines){
            // Copies default_header_text as it is now, so Header must be called before Add for the
            // heading to reach this step. No image is set, so the picture row collapses.
            steps.Add(new HelpWizardStep(default_header_text, null, text_lines));
        }

        /// <summary>
        /// image_name is passed to Utils_Graphics.PictureBox_LoadFromResx when the step is drawn.
        /// </summary>
        public void Add(string image_name, string[] text_lines){
            steps.Add(new HelpWizardStep(default_header_text, image_name, text_lines));
        }

        /// <summary>
        /// Wraps the single string as a one-line step. A leading '#' still makes it a numbered item
        /// "1.".
        /// </summary>
        public void Add(string image_name, string text){

            // CONVERT STR INTO STR[]
            string[] text_lines_array = new string[]{text};
            Add(image_name, text_lines_array);
        }




        // HEADER CONFIGURATION - DEFAULT HEADER CONFIGURATION

        public void Header(string text, bool visible){
            // The text affects only steps added after this call. The visibility flag is read at
            // every redraw and so applies to all steps.
            this.default_header_text = text;
            this.default_header_visibility = visible;             
        }

        public void Header(string text){
            // Same as the overload above, with the header always turned on.
            this.default_header_text = text;
            this.default_header_visibility = true;
        }

        
        /// <summary>
        /// Runs the cleanup path that saves the window's size and position and then disposes the
        /// form and helpers. The settings are written only here, so a wizard that is never disposed
        /// keeps none of them.
        /// </summary>
        public void Dispose(){
            this.Dispose(true);
            GC.SuppressFinalize(this);
        }
    }
