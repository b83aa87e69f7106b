using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

internal partial class TableForm : IDisposable
{
    // default base name is set at creation
    private string name;

    private IContainer components;
    private Form form;
    private TextBox textBox_Header;
    private Button button1;
    private Button button2;
    private Button button3;
    private Button button4;
    private ConfigFile cfg_file;
    private Point cfg_form_location;
    private Size cfg_form_size;
    private Utils utils;

    private int max_visible_rows;
    private int max_visible_cols;

    private bool selection_enabled;

    // scaling factor takes display scaling settings into account
    private float autoscale_factor;

    public DataGridView table;
    private Icon icon;
    private string[] buttons_text;
    private int min_width_if_no_table;
    private TF_BUTTON_PRESSED button_pressed;
    private bool hide_table;

    private void form_FormClosing(Object sender, FormClosingEventArgs e)
    {
        // A close by the user is cancelled and the form only hidden, so it is not disposed here
        // and can be shown again. Gui_Hide goes through form.Close, so it ends up here too.
        e.Cancel = e.CloseReason == CloseReason.UserClosing;

        // With no buttons, any close request hides the form. With buttons, a close request does
        // nothing until a button handler has set button_pressed.
        if (buttons_text.Length == 0)
        {
            form.Hide();
        }
        else
        {
            if (button_pressed != TF_BUTTON_PRESSED.NONE)
            {
                form.Hide();
            }
        }
        // Keeps this instance reachable until the handler has finished. The same call ends most
        // methods here.
        GC.KeepAlive(this);
    }

    private void form_FormClosed(Object sender, FormClosedEventArgs e)
    {
    }

    //Mono's ShowDialog disables every open form, the dialog too once Dialog's sizing pass has shown
    //it, which leaves its buttons dead: a modal form is enabled again as it is shown
    private void form_VisibleChanged(Object sender, EventArgs e)
    {
        if (form.Visible && form.Modal && (form.Enabled == false))
        {
            form.Enabled = true;
        }
    }

    //don't allow user selection unless selection is enabled
    //cell selection can still be set from code
    private void table_SelectionChanged(Object sender, EventArgs e)
    {
        if (selection_enabled == false)
        {
            table.ClearSelection();
        }
        GC.KeepAlive(this);
    }

    //draw the icon onto the form
    private void Form_Paint(Object sender, PaintEventArgs e)
    {
        var local_icon = icon;
        if (local_icon != null)
        {
            // The icon is scaled to 30 by 30 and drawn again on every paint.
            Bitmap bitmap = new Bitmap(new Icon(local_icon, 30, 30).ToBitmap(), 30, 30);

            Size form_client_size = form.ClientSize;
            // Centres the 30-pixel image horizontally. For example, a client width of 300 gives x
            // = 135.
            int x = (form_client_size.Width / 2) - 15;
            e.Graphics.DrawImage(bitmap, new Point(x, 3));
        }
        GC.KeepAlive(this);
    }

    //the "table" needs focus for the mouse scroll wheel to work
    private void table_MouseEnter(Object sender, EventArgs e)
    {
        table.Focus();
        GC.KeepAlive(this);
    }

    private void Button1_Click(Object sender, EventArgs e)
    {
        // button_pressed must be set before Gui_Hide, or form_FormClosing cancels the close and
        // the form stays up.
        button_pressed = TF_BUTTON_PRESSED.BUTTON_1;
        Gui_Hide();
    }

    private void Button2_Click(Object sender, EventArgs e)
    {
        button_pressed = TF_BUTTON_PRESSED.BUTTON_2;
        Gui_Hide();
    }

    private void Button3_Click(Object sender, EventArgs e)
    {
        button_pressed = TF_BUTTON_PRESSED.BUTTON_3;
        Gui_Hide();
    }

    private void Button4_Click(Object sender, EventArgs e)
    {
        button_pressed = TF_BUTTON_PRESSED.BUTTON_4;
        Gui_Hide();
    }

    private void Gui_Create()
    {
        form = new Form();

        components = new System.ComponentModel.Container();
        table = new DataGridView();
        textBox_Header = new TextBox();
        ((ISupportInitialize)(table)).BeginInit();

        //
        // form
        //
        form.Name = "table_form";
        // Form and control state set here is later overwritten by Dialog, Gui_Show and the
        // auto-size methods.
        form.Text = name;
        form.Visible = false;
        form.TopMost = false;
        form.AutoScaleDimensions = new SizeF(96F, 96F);
        form.AutoScaleMode = AutoScaleMode.Font;
        form.AutoScale = true;
        form.Font = new Font("Tahoma", 12F, FontStyle.Regular, GraphicsUnit.Pixel, ((byte)(0)));
        // cfg_form_size and cfg_form_location come from Config_Load, so the constructor must call
        // Config_Load first.
        form.Size = cfg_form_size;
        form.ShowIcon = false;

        form.StartPosition = FormStartPosition.CenterScreen;
        form.ControlBox = true;
        form.FormClosing += new FormClosingEventHandler(form_FormClosing);
        form.FormClosed += new FormClosedEventHandler(form_FormClosed);
        form.VisibleChanged += new EventHandler(form_VisibleChanged);
        form.Paint += new PaintEventHandler(Form_Paint);  //to handle the icon
        form.Controls.Add(textBox_Header);
        form.Controls.Add(table);
        // The buttons are created in the constructor before Gui_Create runs, so they are never
        // null here.
        form.Controls.Add(button1);
        form.Controls.Add(button2);
        form.Controls.Add(button3);
        form.Controls.Add(button4);

        //
        // table
        //
        table.Name = "table_table";
        table.Location = new Point(-3, 0);
        table.ReadOnly = true;
        table.ColumnHeadersVisible = true;
        table.RowHeadersVisible = false;
        table.RowTemplate.Resizable = DataGridViewTriState.False;
        table.RowTemplate.ReadOnly = true;
        table.AllowUserToAddRows = false;
        table.AllowUserToResizeRows = false;
        table.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.DisableResizing;
        table.ColumnHeadersVisible = true;
        table.ClipboardCopyMode = DataGridViewClipboardCopyMode.EnableAlwaysIncludeHeaderText;
        table.ScrollBars = ScrollBars.Both;
        table.Dock = DockStyle.None;
        table.MouseEnter += new EventHandler(table_MouseEnter);

        //Set the default font and font size
        //(on the grid's default colours: Mono paints a style's empty colours as they are)
        DataGridViewCellStyle cell_style = new DataGridViewCellStyle(table.DefaultCellStyle);
        cell_style.Font = new Font("Tahoma", 12F, FontStyle.Regular, GraphicsUnit.Pixel, ((byte)(0)));
        table.DefaultCellStyle = cell_style;

        //Allow text to wrap so that integers in row heading are fully shows for large data sets
        table.DefaultCellStyle.WrapMode = DataGridViewTriState.True;

        ((ISupportInitialize)(table)).EndInit();
        table.SelectionChanged += new EventHandler(table_SelectionChanged);

        //
        // label header
        //
        textBox_Header.Font = new Font("Tahoma", 12F, FontStyle.Regular, GraphicsUnit.Pixel, ((byte)(0)));
        textBox_Header.Location = new Point(0, 0);
        textBox_Header.Multiline = true;
        textBox_Header.Name = "textBox_Top";
        textBox_Header.ReadOnly = true;
        textBox_Header.Size = new Size(0, 0);
        textBox_Header.TabIndex = 0;
        textBox_Header.Dock = DockStyle.None;
        textBox_Header.HideSelection = true;
        textBox_Header.BackColor = Color.White;
        //can't directly change the form icon needs GUI thread
        icon = null;

        button1.TextAlign = ContentAlignment.MiddleCenter;
        button1.UseVisualStyleBackColor = true;
        button1.Click += new EventHandler(Button1_Click);
        button1.Visible = false;

        button2.TextAlign = ContentAlignment.MiddleCenter;
        button2.UseVisualStyleBackColor = true;
        button2.Click += new EventHandler(Button2_Click);
        button2.Visible = false;

        button3.TextAlign = ContentAlignment.MiddleCenter;
        button3.UseVisualStyleBackColor = true;
        button3.Click += new EventHandler(Button3_Click);
        button3.Visible = false;

        button4.TextAlign = ContentAlignment.MiddleCenter;
        button4.UseVisualStyleBackColor = true;
        button4.Click += new EventHandler(Button4_Click);
        button4.Visible = false;

        // Manual overrides the CenterScreen set above, so the saved location is used. Gui_Show
        // centres only after Gui_CentreOnScreen or Dialog(null) sets CenterScreen again.
        form.StartPosition = FormStartPosition.Manual;
        form.Location = cfg_form_location;

        // A saved location from another monitor layout could leave the form off screen.
        utils.Form_EnsureLocationIsOnScreen(form);

        form.WindowState = FormWindowState.Normal;
        GC.KeepAlive(this);
    }

    private void Config_Load()
    {
        // These are the defaults when no keys are saved: 300 by 27 at the screen origin.
        cfg_form_size = cfg_file.ReadKeysFormSize(new Size(300, 27));
        cfg_form_location = cfg_file.ReadKeysFormLocation(new Point(0, 0));
        GC.KeepAlive(this);
    }

    private void Config_Save()
    {
        // Reads live form state, so it must run before the form is disposed.
        cfg_file.WriteKeysForm(form);
        // The constructor reads this key back and reopens the form if it was visible when saved.
        cfg_file.WriteKeyBool("TableFormWindowVisible", form.Visible ? true : false);
        cfg_file.SaveToFile();
        GC.KeepAlive(this);
    }

    //the column width fits the total width of contents
    private void Form_Width_Auto()
    {
        // Widths are summed unscaled, and autoscale_factor is applied once at the end. For
        // example, columns 200+100+100 with more rows than max_visible_rows and a factor of 1.25
        // give 400+21=421. The table width is then (421+3)*1.25=530 and the form width
        // (421+15)*1.25=545.
        int width = 0;
        Size form_client_size = new System.Drawing.Size();

        // Starts from the current outer size, so only the width changes here. The height is left
        // to Form_Height_Auto.
        form_client_size = form.Size;

        //the columns are resized to fit the widest item (width of the confent)
        if (table.ColumnCount == 0)
        {
            // With no columns, the width comes from the header text caller or defaults to 300.
            if (min_width_if_no_table != 0)
            {
                //+20 for the margins
                width = min_width_if_no_table + 20;
            }
            else
            {
                //default width for messages
                width = 300;
            }
        }
        else
        {
            table.AutoResizeColumns(DataGridViewAutoSizeColumnsMode.AllCells);

            //total width of the columns
            for (int i = 0; i < table.Columns.Count; i++)
            {
                // Columns past max_visible_cols do not count toward the width, so they are reached
                // by scrolling.
                if (i >= max_visible_cols)
                {
                    break;
                }
                width += table.Columns[i].Width;
            }

            //was missing from total width of the columns
            //don't know why it works, but it does!
            if (max_visible_rows < table.RowCount)
            {
                //17 pixels for scroll bar
                width += (int)(autoscale_factor * 17);
            }

            //add extra 3 pixels that is missing from total width of the columns
            //don't know why it works, but it does!
            table.Width = width + 3;
            float table_width = table.Width;
            table.Width = (int)(autoscale_factor * table_width);
        }

        //+15 for margins
        form_client_size.Width = width + 15;

        float form_client_width = (float)form_client_size.Width;
        form_client_size.Width = (int)(autoscale_factor * form_client_width);

        form.Size = form_client_size;

        // Pinning the minimum and maximum to the same size stops the user from resizing the form.
        form.MaximumSize = form_client_size;
        form.MinimumSize = form_client_size;
        // The client area is set to the outer size less 8 in width and 27 in height.
        form_client_size.Width = form_client_size.Width - 8;
        form_client_size.Height = form_client_size.Height - 27;
        form.ClientSize = form_client_size;

        //set the header width to match the form
        // Text, not Lines: Mono's Lines throws for a word-wrapped box still 0 wide.
        if (textBox_Header.Text.Length != 0)
        {
            form_client_size = textBox_Header.Size;
            form_client_size.Width = form.ClientSize.Width;
            textBox_Header.Size = form_client_size;
        }
        GC.KeepAlive(this);
    }

    //stacks icon, header, table and buttons from the top, and the form height follows them
    private void Form_Height_Auto()
    {
        // Runs after Form_Width_Auto, so the client width is already final. For example, an icon,
        // two header lines of 19 px, a 25 px column header with 3 rows of 22 px and one row of
        // buttons give 36 + (38+6) + (25+66+3) + (6+23+6) = 209 px of client height at a factor
        // of 1.0.
        int y = 0;
        int client_width = form.ClientSize.Width;

        // Form_Paint draws the icon 30 px high at y = 3.
        if (icon != null)
        {
            y = 36;
        }

        //header grows with its text lines, wrapped at the client width
        if (textBox_Header.Text.Length != 0)
        {
            Size text_size = TextRenderer.MeasureText(textBox_Header.Text, textBox_Header.Font, new Size(client_width, 0), TextFormatFlags.WordBreak | TextFormatFlags.TextBoxControl);
            textBox_Header.Location = new Point(0, y);
            textBox_Header.Size = new Size(client_width, text_size.Height + 6);
            textBox_Header.Visible = true;
            y += textBox_Header.Height;
        }
        else
        {
            textBox_Header.Visible = false;
        }

        //table shows up to max_visible_rows rows, the rest are reached by scrolling
        if (hide_table == false && table.ColumnCount != 0)
        {
            int table_height = table.ColumnHeadersVisible ? table.ColumnHeadersHeight : 0;
            for (int i = 0; i < table.RowCount && i < max_visible_rows; i++)
            {
                table_height += table.Rows[i].Height;
            }

            // Columns past max_visible_cols bring a horizontal scroll bar, 17 pixels like the
            // vertical one in Form_Width_Auto.
            if (max_visible_cols < table.ColumnCount)
            {
                table_height += (int)(autoscale_factor * 17);
            }

            table.Location = new Point(table.Location.X, y);
            table.Height = table_height + 3;
            table.Visible = true;
            y += table.Height;
        }
        else
        {
            table.Visible = false;
        }

        //one row of buttons centred under the table, as many as Buttons_Set gave (up to 4)
        Button[] buttons = { button1, button2, button3, button4 };
        int qty = Math.Min(buttons_text.Length, buttons.Length);
        int gap = (int)(autoscale_factor * 6);
        int button_height = (int)(autoscale_factor * 23);
        int button_width = (int)(autoscale_factor * 75);
        for (int i = 0; i < qty; i++)
        {
            button_width = Math.Max(button_width, TextRenderer.MeasureText(buttons_text[i], form.Font).Width + (2 * gap));
        }
        // Narrower buttons rather than a row wider than the form.
        if (qty != 0 && (qty * button_width) + ((qty + 1) * gap) > client_width)
        {
            button_width = (client_width - ((qty + 1) * gap)) / qty;
        }

        if (qty != 0)
        {
            y += gap;
        }
        int x = (client_width - (qty * button_width) - ((qty - 1) * gap)) / 2;
        for (int i = 0; i < buttons.Length; i++)
        {
            if (i < qty)
            {
                buttons[i].Text = buttons_text[i];
                buttons[i].Size = new Size(button_width, button_height);
                buttons[i].Location = new Point(x + (i * (button_width + gap)), y);
                buttons[i].Visible = true;
            }
            else
            {
                buttons[i].Visible = false;
            }
        }
        if (qty != 0)
        {
            y += button_height + gap;
        }

        // Form_Width_Auto pinned the minimum and maximum to its size, so they are pinned again to
        // the new height, keeping the user from resizing the form.
        Size form_size = form.Size;
        form_size.Height = y + (form.Size.Height - form.ClientSize.Height);
        form.MinimumSize = new Size(0, 0);
        form.MaximumSize = new Size(0, 0);
        form.Size = form_size;
        form.MinimumSize = form_size;
        form.MaximumSize = form_size;
        GC.KeepAlive(this);
    }

    private void Form_CentreOnScreen()
    {
        Rectangle box;
        // Centres on the primary screen's working area. For example, a width of 1920 and a form of
        // 545 give x = 687.
        box = Screen.PrimaryScreen.WorkingArea;
        int xpos = (box.Width - this.form.Width) / 2;
        int ypos = (box.Height - form.Height) / 2;

        form.SetDesktopLocation(xpos, ypos);
        GC.KeepAlive(this);
    }

    public TableForm(string _name)
    {
        bool true_ = true;

        name = _name;
        // Starting with no buttons means any close hides the form until Buttons_Set is called.
        buttons_text = new string[] { };

        // The buttons must exist before Gui_Create, which adds them to the form and wires their
        // events.
        button1 = new Button();
        button2 = new Button();
        button3 = new Button();
        button4 = new Button();

        // Gui_Create uses utils, so it is created first.
        utils = new Utils();

        UserInfo info = new UserInfo();
        // Needed before Gui_Show below, which sizes the form with this factor.
        autoscale_factor = info.Get_AutoScale_Factor();

        // The config file is keyed by the name, so each instance name keeps its own size, position
        // and visibility.
        cfg_file = new ConfigFile(name);
        Config_Load();
        Gui_Create();

        if (cfg_file.ReadKeyBool("TableFormWindowVisible", false) == true_)
        {
            Gui_Show();
        }

        max_visible_rows = 65535;
        max_visible_cols = 65535;

        selection_enabled = false;

        hide_table = false;

        // make the visible elements double-buffered to avoid flicker!
        utils.Control_DoubleBuffering_Enable(form);
        utils.Control_DoubleBuffering_Enable(table);
        utils.Control_DoubleBuffering_Enable(textBox_Header);

        utils.AutoScale_Form(form);
        GC.KeepAlive(this);
    }

    private void Release_Resources()
    {
        // Saves before anything is disposed, because Config_Save reads the form.
        Config_Save();
        cfg_file?.Dispose();
        utils?.Dispose();
        button1?.Dispose();
        button2?.Dispose();
        button3?.Dispose();
        button4?.Dispose();
        table?.Dispose();
        textBox_Header?.Dispose();
        components?.Dispose();
        form?.Dispose();
        GC.KeepAlive(this);
    }

    public void Columns_Add_TextBox(TF_NAME_WIDTH[] column_name_and_width)
    {
        for (int i = 0; i < column_name_and_width.Length; i++)
        {
            // Each column's AutoSizeMode is always AllCells here.
            Columns_Add_TextBox(column_name_and_width[i].name, column_name_and_width[i].width, DataGridViewAutoSizeColumnMode.AllCells);
        }
    }

    public void Columns_Add_TextBox(string column_name, DataGridViewContentAlignment alignment)
    {
        // Starts at a width of 2, so after auto-sizing the column width comes from its contents.
        table.Columns.AddRange(new DataGridViewColumn[1] { new DataGridViewTextBoxColumn() });

        //Name is not displayed
        table.Columns[table.Columns.Count - 1].Name = column_name;

        //set the column minimum width for the column width before auto resizing
        table.Columns[table.Columns.Count - 1].Width = 2;

        //default is automatic, but set anyway
        table.Columns[table.Columns.Count - 1].MinimumWidth = 2;

        //set the text alignment
        table.Columns[table.Columns.Count - 1].DefaultCellStyle.Alignment = alignment;

        //don't allow interactive resizing of columns
        table.AllowUserToResizeColumns = false;

        //set the autosizing, only do once after all the rows and columns are loaded
        table.Columns[table.Columns.Count - 1].AutoSizeMode = DataGridViewAutoSizeColumnMode.AllCells;
        // Sets the mode for the whole table, so every column is affected, not just the new one.
        table.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.AllCells;

        //disable interactive sorting, allow only source code sorting
        table.Columns[table.Columns.Count - 1].SortMode = DataGridViewColumnSortMode.Programmatic;
        GC.KeepAlive(this);
    }

    //width must be at least the width of the column description.
    public void Columns_Add_TextBox(string column_name, int width, DataGridViewAutoSizeColumnMode mode)
    {
        table.Columns.AddRange(new DataGridViewColumn[1] { new DataGridViewTextBoxColumn() });

        //set the column name
        table.Columns[table.Columns.Count - 1].Name = column_name;

        //set the column minimum width for the column width before auto resizing
        table.Columns[table.Columns.Count - 1].MinimumWidth = width;

        //set the column minimum width for the column width before auto resizing
        table.Columns[table.Columns.Count - 1].Width = width;

        //don't allow interactive resizing of columns
        table.AllowUserToResizeColumns = false;

        //set the autosizing, only do once after all the rows are loaded, before rows are added
        //AllCells includes the column name too
        table.Columns[table.Columns.Count - 1].AutoSizeMode = mode;
        table.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.AllCells;

        //disable interactive sorting, allow only source code sorting
        table.Columns[table.Columns.Count - 1].SortMode = DataGridViewColumnSortMode.Programmatic;
        GC.KeepAlive(this);
    }

    public void Columns_Add_TextBox(string column_name, int width)
    {
        Columns_Add_TextBox(column_name, width, DataGridViewAutoSizeColumnMode.AllCells);
    }

    public void Columns_RemoveAll()
    {
        // Rows are cleared before columns.
        table.RowCount = 0;
        table.ColumnCount = 0;
        GC.KeepAlive(this);
    }

    public void Columns_HeaderVisible(bool header_visible)
    {
        table.ColumnHeadersVisible = header_visible;
        GC.KeepAlive(this);
    }

    //the default is 65535, unless specifically changed by this function
    public void Columns_MaxVisible_Set(int _max_visible_cols)
    {
        // This takes effect on the next auto-size. Only the first max_visible_cols columns count
        // toward the form width.
        max_visible_cols = _max_visible_cols;
    }

    //Apply a specific font and size to an existing column
    public void Column_Font(int col, string font, float font_size)
    {
        table.Columns[col].DefaultCellStyle.Font = new Font(font, font_size, FontStyle.Regular, GraphicsUnit.Pixel, ((byte)(0)));
        GC.KeepAlive(this);
    }

    public void Column_Sort(int column, ListSortDirection direction)
    {
        DataGridView d_g_v = this.table;
        d_g_v.Sort(d_g_v.Columns[column], direction);
        GC.KeepAlive(this);
    }

    public void Form_SuspendLayout()
    {
        form.SuspendLayout();
        GC.KeepAlive(this);
    }

    public void Form_ResumeLayout()
    {
        form.ResumeLayout();
        GC.KeepAlive(this);
    }

    //used for windows that should be always on top
    public void Form_TopMost(bool topmost)
    {
        form.TopMost = topmost;
        GC.KeepAlive(this);
    }

    public void Form_DisplayName_Update(string _name)
    {
        form.Text = _name;
        GC.KeepAlive(this);
    }

    public void Form_Size_Auto()
    {
        // Lets pending layout and paint messages run, so the sizes measured below are current.
        Application.DoEvents();
        Form_Width_Auto();
        Form_Height_Auto();
    }

    //not implemented
    public void Form_Size_UserCanResizeHeight()
    {
    }

    public void Rows_Add(int row_qty)
    {
        // row_qty is added to the existing count.
        table.RowCount = table.RowCount + row_qty;
        GC.KeepAlive(this);
    }

    //the default is 65535, unless specifically changed by this function
    public void Rows_MaxVisible_Set(int max_visible_rows)
    {
        this.max_visible_rows = max_visible_rows;
    }

    public void Rows_RemoveAll()
    {
        table.RowCount = 0;
        GC.KeepAlive(this);
    }

    public int Rows_Get_Qty()
    {
        int qty = table.RowCount;
        GC.KeepAlive(this);
        return qty;
    }

    public void SelectionMode(DataGridViewSelectionMode selection_mode) //cell or row
    {
        table.SelectionMode = selection_mode;

        // Only FullRowSelect lets the user select. Any other mode makes table_SelectionChanged
        // clear each user selection.
        if (selection_mode != DataGridViewSelectionMode.FullRowSelect)
        {
            selection_enabled = false;
        }
        else
        {
            selection_enabled = true;
        }
    }

    public void Cell_Set(int value, int row, int col)
    {
        // A column index past the end is ignored silently. A row index past the end grows the
        // table instead.
        if (col >= table.ColumnCount)
        {
            GC.KeepAlive(this);
            return;
        }

        // add new rows if needed
        if (row >= table.RowCount)
        {
            // For example, RowCount 3 and row 5 add 3 rows, giving RowCount 6.
            Rows_Add(row - table.RowCount + 1);
        }

        table.Rows[row].Cells[col].Value = value;
        GC.KeepAlive(this);
    }

    //for generic type, some may be native integer types or crc32 values
    public void Cell_Set(object value, int row, int col)
    {
        if (col >= table.ColumnCount)
        {
            GC.KeepAlive(this);
            return;
        }

        // add new rows if needed
        if (row >= table.RowCount)
        {
            Rows_Add(row - table.RowCount + 1);
        }

        if (value != null)
        {
            table.Rows[row].Cells[col].Value = value;
        }
        else
        {
            // A null value is stored as an empty string, so Cell_Get returns "" for it.
            table.Rows[row].Cells[col].Value = "";
        }
        GC.KeepAlive(this);
    }

    public void Cell_Set_MultipleRows(int[] values, int start_row, int col)
    {
        for (int i = 0; i < values.Length; i++)
        {
            Cell_Set(values[i], i + start_row, col);
        }
    }

    public void Cell_Set_MultipleRows(object[] values, int start_row, int col)
    {
        for (int i = 0; i < values.Length; i++)
        {
            Cell_Set(values[i], i + start_row, col);
        }
    }

    public void Cell_Set_MultipleColumns(object[] values, int row, int start_col)
    {
        for (int i = 0; i < values.Length; i++)
        {
            Cell_Set(values[i], row, i + start_col);
        }
    }

    public string Cell_Get(int row, int col)
    {
        // A row of -1 returns the column Name rather than a cell value.
        if (row == -1)
        {
            //get column header
            string ret = table.Columns[col].Name;
            GC.KeepAlive(this);
            return ret;
        }

        // An index past the end, or an empty cell, gives "" instead of throwing.
        if ((row < table.RowCount) &&
            (col < table.ColumnCount) &&
            (table.Rows[row].Cells[col].Value != null))
        {
            string ret = table.Rows[row].Cells[col].Value.ToString();
            GC.KeepAlive(this);
            return ret;
        }
        GC.KeepAlive(this);
        return "";
    }

    public int Cell_Get_Int(int row, int col)
    {
        // Header and empty cells both read as 0, so 0 does not tell them apart from a stored zero.
        if (row == -1)
        {
            return 0;
        }

        if ((row < table.RowCount) &&
            (col < table.ColumnCount) &&
            (table.Rows[row].Cells[col].Value != null))
        {
            // Convert.ToInt32 parses string values, so a non-numeric string throws.
            int ret = Convert.ToInt32(table.Rows[row].Cells[col].Value);
            GC.KeepAlive(this);
            return ret;
        }
        GC.KeepAlive(this);
        return 0;
    }

    public void Cell_Select(int row, int col)
    {
        // Must come before Selected is set, or table_SelectionChanged clears the selection
        // straight away.
        selection_enabled = true;

        if ((row >= 0) &&
            (table.RowCount >= row + 1) &&
            (table.ColumnCount >= col + 1))
        {
            table.Rows[row].Cells[col].Selected = true;
        }
        GC.KeepAlive(this);
    }

    public void ClearSelection()
    {
        // Turns user selection off again until Cell_Select or FullRowSelect turns it on.
        selection_enabled = false;
        table.ClearSelection();
        GC.KeepAlive(this);
    }

    public void Textbox_Header_Set(ArrayList lines)
    {
        // Every element must be a string, or ToArray throws.
        string[] temp = (string[])lines.ToArray(typeof(string));
        Textbox_Header_Set(temp, null, 0);
    }

    public void Textbox_Header_Set(string str)
    {
        Textbox_Header_Set(new string[] { str }, null, 0);
    }

    public void Textbox_Header_Set(string str, int _min_width_if_no_table)
    {
        Textbox_Header_Set(new string[] { str }, null, _min_width_if_no_table);
    }

    public void Textbox_Header_Set(string str, Icon _icon)
    {
        Textbox_Header_Set(new string[] { str }, _icon, 0);
    }

    public void Textbox_Header_Set(string[] lines)
    {
        Textbox_Header_Set(lines, null, 0);
    }

    public void Textbox_Header_Set(string[] lines, Icon _icon)
    {
        Textbox_Header_Set(lines, _icon, 0);
    }

    public void Textbox_Header_Set(string[] lines, Icon _icon, int _min_width_if_no_table)
    {
        // Null, an empty array or a single empty string all count as no header and clear the text.
        if ((lines != null) &&
            (lines.Length != 0) &&
            ((lines.Length != 1) || (lines[0].Length != 0)))
        {
            textBox_Header.Lines = lines;
        }
        else
        {
            textBox_Header.Text = "";
        }

        //can't directly change the form icon needs GUI thread
        icon = _icon;
        // Used only while the table has no columns.
        min_width_if_no_table = _min_width_if_no_table;
    }

    public void Textbox_Header_Set(string text, Icon _icon, int _min_width_if_no_table)
    {
        Textbox_Header_Set(new string[] { text }, _icon, _min_width_if_no_table);
    }

    public void Textbox_Header_ForeColour_Set(Color forecolour)
    {
        textBox_Header.ForeColor = forecolour;
        GC.KeepAlive(this);
    }

    //hide table, but keep the form visble and with buttons
    public void Table_Hide(bool hide_table)
    {
        this.hide_table = hide_table;
    }

    //buttons pass okay to string
    public void Buttons_Set(string[] _buttons_text)
    {
        // Null, an empty array or a single empty string leave the form with no buttons, so closing
        // it then always hides it.
        if ((_buttons_text != null) &&
            (_buttons_text.Length != 0) &&
            ((_buttons_text.Length != 1) || (_buttons_text[0].Length != 0)))
        {
            buttons_text = _buttons_text;
        }
        else
        {
            Array.Resize(ref buttons_text, 0);
        }
    }

    public void Gui_Show()
    {
        // Show is skipped when the form is already visible, but it is still resized and brought to
        // the front.
        if (form.Visible == false)
        {
            form.Show();
        }
        Gui_Update();
        // Gui_Create leaves the mode Manual, so this centres only after Gui_CentreOnScreen or
        // Dialog(null).
        if (form.StartPosition == FormStartPosition.CenterScreen)
        {
            Form_CentreOnScreen();
        }
    }

    //this will close the form, needs closing for reopening of the form
    public void Gui_Hide()
    {
        bool true_ = true;

        if (this != null)
        {
            if (form.Visible == true_)
            {
                // Close goes to form_FormClosing, which hides instead of closing. With buttons set
                // and none pressed, this does nothing.
                form.Close();
            }
        }
        GC.KeepAlive(this);
    }

    public void Gui_Update()
    {
        form.WindowState = FormWindowState.Normal;
        form.BringToFront();
        Application.DoEvents();
        Form_Width_Auto();
        Form_Height_Auto();
        form.Refresh();
        // Clears any highlighted header text left after the refresh.
        textBox_Header.SelectionLength = 0;
        utils.Form_EnsureLocationIsOnScreen(form);
        GC.KeepAlive(this);
    }

    //if not using a line of text as a form display
    //set the form to centre on the parent form
    //form needs to have already been sized or it will not centre the form correctly
    public void Gui_CentreOnOwnerForm(Form owner_form)
    {
        Point owner_form_location;
        owner_form_location = new Point();
        Size owner_form_size;
        owner_form_size = new Size();
        int bottom, left, right;

        owner_form_location = (owner_form.Location);
        owner_form_size = (owner_form.Size);

        left = form.Size.Width / 2;
        // For example, an owner at (100,100) sized 800x600 with a form of 400x200 gives (300,300).
        left = (owner_form_size.Width / 2) - left;
        owner_form_location.X = owner_form_location.X + left;

        right = form.Size.Height / 2;
        bottom = (owner_form_size.Height / 2) - right;
        owner_form_location.Y = owner_form_location.Y + bottom;

        form.Location = owner_form_location;
        GC.KeepAlive(this);
    }

    public void Gui_CentreOnScreen()
    {
        form.StartPosition = FormStartPosition.CenterScreen;
        GC.KeepAlive(this);
    }

    public void Gui_Enabled(bool enabled)
    {
        form.Enabled = enabled;
        GC.KeepAlive(this);
    }

    public TF_BUTTON_PRESSED Dialog()
    {
        return Dialog(null);
    }

    public TF_BUTTON_PRESSED Dialog(Form owner_form)
    {
        // Resets the last result, so a previous press cannot let a close through.
        button_pressed = TF_BUTTON_PRESSED.NONE;

        Point owner_form_location;
        owner_form_location = new Point();
        Size owner_form_size;
        owner_form_size = new Size();
        int bottom, left, right;

        ClearSelection();

        form.TopMost = true;
        GC.KeepAlive(this);

        form.Visible = false;

        //set form size
        form.ShowIcon = false;
        form.MaximizeBox = false;
        form.MinimizeBox = false;
        // With no control box, the dialog can only be left through a button.
        form.ControlBox = false;
        // The form is shown briefly so the sizing below measures laid-out controls.
        form.Visible = true;
        Application.DoEvents();
        Form_Width_Auto();
        Form_Height_Auto();

        // ShowDialog throws if the form is already visible, so it is hidden again first.
        form.Visible = false;

        //centre form on an owner form or onscreen
        if (owner_form != null)
        {
            //centre the small dialogs on the owner form
            owner_form_location = owner_form.Location;
            owner_form_size = owner_form.Size;

            left = form.Size.Width / 2;
            left = (owner_form_size.Width / 2) - left;
            owner_form_location.X = owner_form_location.X + left;

            right = form.Size.Height / 2;
            bottom = (owner_form_size.Height / 2) - right;
            owner_form_location.Y = owner_form_location.Y + bottom;

            form.Location = owner_form_location;
        }
        else
        {
            //no owner form, so just centre it on screen
            form.StartPosition = FormStartPosition.CenterScreen;
        }

        //show the modal dialog here
        // Mono's ShowDialog disables every open form and enables them again only on a close, which
        // this dialog never has (it hides): the forms enabled now are enabled again after it
        ArrayList forms_enabled = new ArrayList();
        foreach (Form open_form in Application.OpenForms) { if (open_form.Enabled) forms_enabled.Add(open_form); }
        form.ShowDialog();
        foreach (Form open_form in forms_enabled) { open_form.Enabled = true; }
        GC.KeepAlive(this);
        // Holds whichever button ended the dialog.
        return button_pressed;
    }

    //test the style of dialogs by displaying a bunch of examples
    public void Test_Dialogs()
    {
        //heading
        form.Text = "Test Heading";
        GC.KeepAlive(this);

        //filenames etc
        Textbox_Header_Set(new string[] { "" });

        //labels
        string[] buttons = { "Yes", "No", "Cancel", "Last" };
        Buttons_Set(buttons);
        table.ColumnHeadersVisible = true;
        GC.KeepAlive(this);

        //tables
        Columns_Add_TextBox("Col1", 200, DataGridViewAutoSizeColumnMode.AllCells);
        Columns_Add_TextBox("Col2", 100, DataGridViewAutoSizeColumnMode.AllCells);
        Columns_Add_TextBox("Col3", 100, DataGridViewAutoSizeColumnMode.AllCells);

        int i;
        int k;
        for (i = 0; i < 10; i++)
        {
            k = i + 20;
            // Fills 10 rows with 10 to 19, 20 to 29 and 30 to 39 in the three columns.
            Cell_Set(k - 10, i, 0);
            Cell_Set(k, i, 1);
            Cell_Set(k + 10, i, 2);
        }

        Dialog(null);
    }

    public void Form_WindowState_Set(FormWindowState new_state)
    {
        //hack to ensure the new window state is applied to the form
        if (form != null)
        {
            // Going through Minimized first forces a real state change, even when new_state
            // matches the current state.
            form.WindowState = FormWindowState.Minimized;
            form.WindowState = new_state;
            form.BringToFront();
        }
        GC.KeepAlive(this);
    }

    protected virtual void Dispose(bool disposing)
    {
        // Resources are released only from Dispose(), not from a finalizer call with false.
        if (disposing)
            Release_Resources();
    }

    public void Dispose()
    {
        Dispose(true);
        GC.SuppressFinalize(this);
        GC.KeepAlive(this);
    }
}
