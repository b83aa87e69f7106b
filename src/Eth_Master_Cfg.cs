/*
 * Shows a small fixed-size Windows Forms dialog for editing four Ethernet connection settings and
 * keeps an Ethernet_Config that mirrors them. The constructor builds the controls, then fills them
 * from the saved config file, and locked fields are then forced back to the supplied defaults and
 * disabled. Whenever the window is hidden, by its Close button or its title-bar close, the control
 * values are copied into that one shared Ethernet_Config instance and the parent is notified
 * through callback_to_parent. Nothing is written back to the file until Dispose, which saves the
 * current control state before tearing the controls down.
 */
using System;
using System.Collections.Generic;

using System.Linq;
using System.Windows.Forms;

using System.Drawing;

#region ETH MASTER CONFIG
/// <summary>
/// Plain holder for the four settings with public mutable fields; EthernetConfigForm keeps one
/// instance and overwrites its fields in place, so any reference to it sees later edits.
/// </summary>
public class Ethernet_Config
{
    public string ip_addr;
    public int port_num;

    public int slave_addr;
    public int timeout_ms;

    public Ethernet_Config(string _ip_addr, int _port_num, int _slave_addr, int _timeout_ms)
    {
        ip_addr = _ip_addr;
        port_num = _port_num;
        slave_addr = _slave_addr;
        timeout_ms = _timeout_ms;
    }
    /// <summary>
    /// These defaults match the fallback the form constructor uses when it receives null defaults;
    /// 1 is the first slave-address item and 1000 is in the timeout list, so both map to valid
    /// combo indexes.
    /// </summary>
    public Ethernet_Config()
    {
        ip_addr = "1.1.1.1";
        port_num = 502;
        slave_addr = 1;
        timeout_ms = 1000;
    }
}

public class EthernetConfigForm : IDisposable
{
    /// <summary>
    /// Parent of tableLayoutPanel, which in turn holds every other control, so the controls live
    /// exactly as long as this form.
    /// </summary>
    Form form;
    TableLayoutPanel tableLayoutPanel;

    Label label1, label2, label3, label4;
    PictureBox ip_addr_lock_image, port_num_lock_image, slave_addr_lock_image, timeout_lock_image;
    TextBox ip_addr_textBox, port_num_textBox;
    ComboBox slave_addr_comboBox, timeout_comboBox;

    Button future_button1, future_button2, future_button3, close_button;

    Utils utils;
    ConfigFile cfg_file;
    StatusLog status_log;

    /// <summary>
    /// The values callers read; the controls are the source and this copy is refreshed only by
    /// Config_UpdateLocalVariables.
    /// </summary>
    Ethernet_Config cfg;

    /// <summary>
    /// The given name plus " - Ethernet Config"; it names both the status log and the config file,
    /// so two forms built with the same name share one settings file.
    /// </summary>
    string name;
    /// <summary>
    /// Raised with CONFIG_OR_STATUS_CHANGED each time cfg is refreshed: at the end of loading, on
    /// the Close button and on the window's close.
    /// </summary>
    public CallBackEvent1 callback_to_parent;

    #region CLOSING, SAVE AND LOAD
    private void Form_Closing(object sender, FormClosingEventArgs e)
    {
        // Cancelling a user's close keeps the form and its controls alive, so Gui_Show can show it
        // again and cfg stays readable after the user closes the window.
        e.Cancel = e.CloseReason == CloseReason.UserClosing;
        form.Hide();
        // Typed values reach cfg only here and in Close_Button_Click, not on each keystroke. For a
        // close that is not the user's, Cancel stays false, so the form really closes, but cfg is
        // still refreshed from the controls first.
        Config_UpdateLocalVariables();
    }
    /// <summary>
    /// Same path as the title-bar close, minus the cancel, because hiding never starts a form
    /// close.
    /// </summary>
    private void Close_Button_Click(object sender, EventArgs e)
    {
        form.Hide();
        Config_UpdateLocalVariables();
    }
    #endregion

    #region TEXTBOX EVENTS
    private void IpAddress_OnKeyDown(object sender, KeyEventArgs e)
    {    
        // Lets through only keys that Utils treats as paste or as part of an IP address and
        // swallows the rest; pasted text bypasses this filter, which is why IpAddress_Changed
        // cleans the text afterwards.
        if (!utils.KeyEventArgs_IsKeyPaste(e) && !Utils.KeyEventArgs_IsKeyIpAddress(e))
            e.SuppressKeyPress = true;
    }
    private void IpAddress_Changed(object sender, EventArgs e)
    {
        TextBox textBox = sender as TextBox;
        textBox.Text = System.Text.RegularExpressions.Regex.Replace(
            textBox.Text, @"[^0-9.]", "");
    }
    #endregion

    #region GUI
    /// <summary>
    /// Must run before Config_Load, which reads the combo item lists and writes into these
    /// controls; the constructor keeps that order.
    /// </summary>
    private void Gui_Create()
    {
        form = new Form();
        tableLayoutPanel = new TableLayoutPanel();

        label1 = new Label();
        label2 = new Label();
        label3 = new Label();
        label4 = new Label();

        ip_addr_textBox = new TextBox();
        port_num_textBox = new TextBox();
        
        slave_addr_comboBox = new ComboBox();
        timeout_comboBox = new ComboBox();

        ip_addr_lock_image = new PictureBox();
        port_num_lock_image = new PictureBox();
        slave_addr_lock_image = new PictureBox();
        timeout_lock_image = new PictureBox();

        close_button = new Button();
        future_button1 = new Button();
        future_button2 = new Button();
        future_button3 = new Button();

        // Layout is held off while the controls are configured and resumed together at the end of
        // this method.
        tableLayoutPanel.SuspendLayout();
        form.SuspendLayout();              

        // 
        // tableLayoutPanel
        // 
        tableLayoutPanel.AutoSize = true;
        tableLayoutPanel.AutoSizeMode = AutoSizeMode.GrowAndShrink;
        // A fixed 6 x 6 grid: column widths 100+70+30+30+70+10 = 310 and six 30-pixel rows. With
        // GrowStyle FixedSize, adding a control outside these cells throws rather than growing the
        // grid.
        tableLayoutPanel.ColumnCount = 6;
        tableLayoutPanel.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 100F));
        tableLayoutPanel.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 70F));
        tableLayoutPanel.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 30F));
        tableLayoutPanel.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 30F));
        tableLayoutPanel.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 70F));
        tableLayoutPanel.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 10F));
        tableLayoutPanel.Controls.Add(label1, 0, 0);
        tableLayoutPanel.Controls.Add(label2, 0, 1);
        tableLayoutPanel.Controls.Add(label3, 0, 2);
        tableLayoutPanel.Controls.Add(label4, 0, 3);
        tableLayoutPanel.Controls.Add(ip_addr_textBox, 1, 0);
        tableLayoutPanel.Controls.Add(port_num_textBox, 1, 1);
        tableLayoutPanel.Controls.Add(slave_addr_comboBox, 1, 2);
        tableLayoutPanel.Controls.Add(timeout_comboBox, 1, 3);
        // The IP lock sits in column 3 because the IP box spans columns 1 and 2 (see SetColumnSpan
        // below); the other three locks use column 2.
        tableLayoutPanel.Controls.Add(ip_addr_lock_image, 3, 0);
        tableLayoutPanel.Controls.Add(port_num_lock_image, 2, 1);
        tableLayoutPanel.Controls.Add(slave_addr_lock_image, 2, 2);
        tableLayoutPanel.Controls.Add(timeout_lock_image, 2, 3);
        tableLayoutPanel.Controls.Add(future_button3, 4, 2);
        tableLayoutPanel.Controls.Add(future_button2, 4, 1);
        tableLayoutPanel.Controls.Add(future_button1, 4, 0);
        // Row 4, spanning columns 1 and 2 via the SetColumnSpan call further down.
        tableLayoutPanel.Controls.Add(close_button, 1, 4);
        tableLayoutPanel.Dock = DockStyle.Fill;
        tableLayoutPanel.GrowStyle = TableLayoutPanelGrowStyle.FixedSize;
        tableLayoutPanel.Location = new Point(0, 0);
        tableLayoutPanel.Name = "tableLayoutPanel";
        tableLayoutPanel.RowCount = 6;
        tableLayoutPanel.RowStyles.Add(new RowStyle(SizeType.Absolute, 30F));
        tableLayoutPanel.RowStyles.Add(new RowStyle(SizeType.Absolute, 30F));
        tableLayoutPanel.RowStyles.Add(new RowStyle(SizeType.Absolute, 30F));
        tableLayoutPanel.RowStyles.Add(new RowStyle(SizeType.Absolute, 30F));
        tableLayoutPanel.RowStyles.Add(new RowStyle(SizeType.Absolute, 30F));
        tableLayoutPanel.RowStyles.Add(new RowStyle(SizeType.Absolute, 30F));
        tableLayoutPanel.Size = new Size(324, 151);
        tableLayoutPanel.TabIndex = 0;
        // 
        // labels
        // 
        label1.Dock = DockStyle.Right;
        label1.Margin = new Padding(4);
        label1.Name = "label1";
        label1.TabIndex = 0;
        label1.Text = "IP-Address";
        label1.TextAlign = ContentAlignment.MiddleRight;

        label2.Dock = DockStyle.Right;
        label2.Margin = new Padding(4);
        label2.Name = "label2";
        label2.TabIndex = 1;
        label2.Text = "Port number";
        label2.TextAlign = ContentAlignment.MiddleRight;

        label3.Dock = DockStyle.Right;
        label3.Margin = new Padding(4);
        label3.Name = "label3";
        label3.TabIndex = 4;
        label3.Text = "Slave address";
        label3.TextAlign = ContentAlignment.MiddleRight;

        label4.Dock = DockStyle.Right;
        label4.Margin = new Padding(4);
        label4.Name = "label4";
        label4.TabIndex = 4;
        label4.Text = "Timeout (ms)";
        label4.TextAlign = ContentAlignment.MiddleRight;
        // 
        // textbox
        // 
        tableLayoutPanel.SetColumnSpan(ip_addr_textBox, 2);
        ip_addr_textBox.Dock = DockStyle.Fill;
        ip_addr_textBox.Margin = new Padding(4);
        ip_addr_textBox.Name = "ip_addr_textBox";
        ip_addr_textBox.TabIndex = 1;
        ip_addr_textBox.TextAlign = HorizontalAlignment.Center;
        ip_addr_textBox.WordWrap = false;
        ip_addr_textBox.KeyDown += new KeyEventHandler(IpAddress_OnKeyDown);
        ip_addr_textBox.TextChanged += new EventHandler(IpAddress_Changed);

        port_num_textBox.Dock = DockStyle.Fill;
        port_num_textBox.Margin = new Padding(4);
        port_num_textBox.Name = "port_num_textBox";
        port_num_textBox.TabIndex = 2;
        port_num_textBox.Text = "502";
        port_num_textBox.TextAlign = HorizontalAlignment.Center;
        port_num_textBox.WordWrap = false;
        // 
        // combo
        // 
        slave_addr_comboBox.Dock = DockStyle.Fill;
        slave_addr_comboBox.DropDownStyle = ComboBoxStyle.DropDownList;
        slave_addr_comboBox.FormattingEnabled = true;
        // Items are boxed ints 1..255, so an item's index is its value minus one, e.g. address 1
        // is index 0 and 247 is index 246. Config_Load finds the default with IndexOf on an int,
        // which matches these boxed ints by value.
        for (int i = 1; i <= 255; i++)
            slave_addr_comboBox.Items.Add((int)(i));
        slave_addr_comboBox.Margin = new Padding(4);
        slave_addr_comboBox.MaxDropDownItems = 5;
        slave_addr_comboBox.Name = "slave_addr_comboBox";
        slave_addr_comboBox.TabIndex = 3;

        timeout_comboBox.Dock = DockStyle.Fill;
        timeout_comboBox.DropDownStyle = ComboBoxStyle.DropDownList;
        timeout_comboBox.FormattingEnabled = true;
        // The saved setting is an index into this list, so changing its order or contents changes
        // what previously saved indexes mean. A default not in the list, e.g. 750, is not found
        // and Config_Load falls back to index 0, i.e. 100 ms.
        timeout_comboBox.Items.AddRange(new object[]
        { 100, 200, 300, 400, 500, 1000, 2000, 5000, 10000, 15000, 20000 });
        timeout_comboBox.Margin = new Padding(4);
        timeout_comboBox.MaxDropDownItems = 6;
        timeout_comboBox.Name = "timeout_comboBox";
        timeout_comboBox.TabIndex = 3;
        // 
        // locks
        // 
        ip_addr_lock_image.Dock = DockStyle.Fill;
        ip_addr_lock_image.Margin = new Padding(4);
        ip_addr_lock_image.SizeMode = PictureBoxSizeMode.CenterImage;
        ip_addr_lock_image.Image = Utils_Graphics.Image_LoadFromResx("VELMERIX_MSVS_Library", "lock_locked_256x256_1", new Size(18, 18));
        // Each lock image stays hidden until Config_Load finds the matching bit set in locks.
        ip_addr_lock_image.Visible = false;

        port_num_lock_image.Dock = DockStyle.Fill;
        port_num_lock_image.Margin = new Padding(4);
        port_num_lock_image.SizeMode = PictureBoxSizeMode.CenterImage;
        port_num_lock_image.Image = Utils_Graphics.Image_LoadFromResx("VELMERIX_MSVS_Library", "lock_locked_256x256_1", new Size(18, 18));
        port_num_lock_image.Visible = false;

        slave_addr_lock_image.Dock = DockStyle.Fill;
        slave_addr_lock_image.Margin = new Padding(4);
        slave_addr_lock_image.SizeMode = PictureBoxSizeMode.CenterImage;
        slave_addr_lock_image.Image = Utils_Graphics.Image_LoadFromResx("VELMERIX_MSVS_Library", "lock_locked_256x256_1", new Size(18, 18));
        slave_addr_lock_image.Visible = false;

        timeout_lock_image.Dock = DockStyle.Fill;
        timeout_lock_image.Margin = new Padding(4);
        timeout_lock_image.SizeMode = PictureBoxSizeMode.CenterImage;
        timeout_lock_image.Image = Utils_Graphics.Image_LoadFromResx("VELMERIX_MSVS_Library", "lock_locked_256x256_1", new Size(18, 18));
        timeout_lock_image.Visible = false;
        // 
        // other buttons
        // 
        future_button1.AutoSize = true;
        future_button1.Dock = DockStyle.Fill;
        future_button1.Margin = new Padding(4);
        future_button1.Name = "future_button1";
        future_button1.TabIndex = 7;
        future_button1.Text = "button";
        future_button1.UseVisualStyleBackColor = true;
        // The three spare buttons are placed in the grid but stay hidden and have no click
        // handlers.
        future_button1.Visible = false;

        future_button2.Dock = DockStyle.Fill;
        future_button2.Margin = new Padding(4);
        future_button2.Name = "future_button2";
        future_button2.TabIndex = 8;
        future_button2.Text = "button";
        future_button2.UseVisualStyleBackColor = true;
        future_button2.Visible = false;
        
        future_button3.Dock = DockStyle.Fill;
        future_button3.Margin = new Padding(4);
        future_button3.Name = "future_button3";
        future_button3.TabIndex = 9;
        future_button3.Text = "button";
        future_button3.UseVisualStyleBackColor = true;
        future_button3.Visible = false;


        tableLayoutPanel.SetColumnSpan(close_button, 2);
        close_button.Dock = DockStyle.Fill;
        close_button.Name = "close_button";
        close_button.TabIndex = 5;
        close_button.Text = "Close";
        close_button.UseVisualStyleBackColor = true;
        close_button.Click += new EventHandler(Close_Button_Click);



        // 
        // form
        // 
        form.SuspendLayout();
        form.Visible = false;
        form.AutoScaleDimensions = new SizeF(96F, 96F);
        form.AutoScaleMode = AutoScaleMode.Font;
        form.Font = new Font("Tahoma", 12, FontStyle.Regular, GraphicsUnit.Pixel, 0);
        form.ClientSize = new Size(332, 163);
        // Equal minimum and maximum sizes keep the dialog at a fixed 340 x 190.
        form.MinimumSize = new Size(340, 190);
        form.MaximumSize = new Size(340, 190);
        form.Name = "Ethernet Config";
        form.ShowIcon = false;
        form.StartPosition = FormStartPosition.CenterScreen;
        form.Text = "Ethernet Config";
        form.ControlBox = true;
        form.FormClosing += new FormClosingEventHandler(Form_Closing);

        form.Controls.Add(tableLayoutPanel);



        tableLayoutPanel.ResumeLayout(false);
        tableLayoutPanel.PerformLayout();
        form.ResumeLayout(false);
        form.PerformLayout();

        form.StartPosition = FormStartPosition.Manual;
    }
    #endregion

    #region USER FUNCTIONS
    /// <summary>
    /// Saved values are read first, and a locked field is then forced back to its default. A lock
    /// beats the field's saved value; a locked address comes from the key "cfg_locked_ip_addr"
    /// (the default when missing), so a config file can point the address at another controller.
    /// </summary>
    private void Config_Load(Ethernet_Config cfg_defaults, ETHERNET_CFG_LOCKS locks)
    {
        //Load saved variables
        cfg_file.ReadKeysForm(form);

        //IP Address
        ip_addr_textBox.Text = cfg_file.ReadKeyStr("cfg_ip_addr", cfg_defaults.ip_addr);
        // locks is a bit set, so any combination of fields can be locked; each test masks out one
        // flag.
        if ((locks & ETHERNET_CFG_LOCKS.IP_ADDR) != 0)
        {
            // A locked address ignores the cfg_ip_addr value read just above and is disabled so
            // the user can't edit it.
            ip_addr_textBox.Text = cfg_file.ReadKeyStr("cfg_locked_ip_addr", cfg_defaults.ip_addr);
            ip_addr_textBox.Enabled = false;
            ip_addr_lock_image.Visible = true;
        }

        //Port Number
        port_num_textBox.Text =
            cfg_file.ReadKeyStr("cfg_port_num", Convert.ToString(cfg_defaults.port_num));
        if ((locks & ETHERNET_CFG_LOCKS.PORT_NUM) != 0)
        {
            // Unlike the address, a locked port has no separate key and always takes the supplied
            // default.
            port_num_textBox.Text = Convert.ToString(cfg_defaults.port_num);
            port_num_textBox.Enabled = false;
            port_num_lock_image.Visible = true;
        }

        //Slave Address
        int slave_addr_idx = slave_addr_comboBox.Items.IndexOf(cfg_defaults.slave_addr);
        if (slave_addr_idx == (-1))
            slave_addr_idx = 0;
        slave_addr_comboBox.SelectedIndex =
            cfg_file.ReadKeyInt("cfg_slave_addr_idx", slave_addr_idx);
        if ((locks & ETHERNET_CFG_LOCKS.SLAVE_ADDR) != 0)
        {
            slave_addr_comboBox.SelectedIndex = slave_addr_idx;
            slave_addr_comboBox.Enabled = false;
            slave_addr_lock_image.Visible = true;
        }

        //Timeout
        int timeout_idx = timeout_comboBox.Items.IndexOf(cfg_defaults.timeout_ms);
        if (timeout_idx == (-1))
            timeout_idx = 0;
        timeout_comboBox.SelectedIndex =
            cfg_file.ReadKeyInt("cfg_timeout_idx", timeout_idx);
        if ((locks & ETHERNET_CFG_LOCKS.TIMEOUT) != 0)
        {
            timeout_comboBox.SelectedIndex = timeout_idx;
            timeout_comboBox.Enabled = false;
            timeout_lock_image.Visible = true;
        }
        
        // Copies the loaded values into cfg. The raised callback can have no subscribers yet,
        // because this runs inside the constructor before any caller holds the object.
        Config_UpdateLocalVariables();
    }
    /// <summary>
    /// Called only from Dispose, so edits persist only when the owner disposes this object. Locked
    /// fields are written too, so a locked address ends up stored under cfg_ip_addr as well.
    /// </summary>
    private void Config_Save()
    {
        cfg_file.WriteKeysForm(form);

        //IP Address
        cfg_file.WriteKeyStr("cfg_ip_addr", ip_addr_textBox.Text);

        //Port Number
        cfg_file.WriteKeyStr("cfg_port_num", port_num_textBox.Text);

        //Slave Address
        int slave_addr_idx = slave_addr_comboBox.SelectedIndex;
        cfg_file.WriteKeyInt("cfg_slave_addr_idx", slave_addr_idx);

        //Timeout
        int timeout_idx = timeout_comboBox.SelectedIndex;
        cfg_file.WriteKeyInt("cfg_timeout_idx", timeout_idx);

        // Written last, after every key has been set.
        cfg_file.SaveToFile();
    }
    private void Config_UpdateLocalVariables()
    {
        // The address is copied as typed, with no parsing.
        cfg.ip_addr  = ip_addr_textBox.Text;

        int port_num;
        // A port that does not parse, e.g. "50x" or an empty box, leaves the previous cfg.port_num
        // in place (502 on a fresh instance).
        if (int.TryParse(port_num_textBox.Text, out port_num))
            cfg.port_num = port_num;

        // Converts the selected item's display text back to an int, e.g. "17" to 17. This needs an
        // item to be selected; Config_Load always sets one, and DropDownList style stops the user
        // from clearing it.
        cfg.slave_addr =  Convert.ToInt32(slave_addr_comboBox.GetItemText(
            slave_addr_comboBox.SelectedItem));
        cfg.timeout_ms = Convert.ToInt32(timeout_comboBox.GetItemText(
            timeout_comboBox.SelectedItem));

        callback_to_parent.raise_EventHandler(ETH_CFG_CALLBACK_CMD.CONFIG_OR_STATUS_CHANGED);
    }
    public EthernetConfigForm(string _name, Ethernet_Config cfg_defaults, ETHERNET_CFG_LOCKS locks)
    {
        // e.g. "Pump" becomes "Pump - Ethernet Config", the name used for the log and for the
        // config file.
        this.name = _name + " - Ethernet Config";

        this.utils = new Utils();
        this.cfg = new Ethernet_Config();

        this.status_log = new StatusLog(name, 100);
        status_log.Add("Log Started");

        this.callback_to_parent = new CallBackEvent1();
        Gui_Create();
        // Created after Gui_Create and before Config_Load, which needs both the controls and this
        // file.
        this.cfg_file = new ConfigFile(this.name);

        if (cfg_defaults == null)
            cfg_defaults = new Ethernet_Config("1.1.1.1", 502, 1, 1000);
        Config_Load(cfg_defaults, locks);
        utils.AutoScale_Form(form);
    }
    #endregion

    #region PUBLIC METHODS
    /// <summary>
    /// Returns the live instance rather than a copy; its fields change each time the window is
    /// hidden.
    /// </summary>
    public Ethernet_Config Config_Get()
    {
        return cfg;
    }
    public void Gui_Show()
    {
        // A hidden form is shown; one that is already visible is instead moved to the screen's
        // top-left corner. Either way it is restored from minimized and raised.
        if (form.Visible == false)
            form.Show();
        else
            form.Location = new Point(0, 0);
        form.WindowState = FormWindowState.Normal;
        form.BringToFront();
    }
    public void Gui_Show_Log()
    {
        status_log.Gui_Show();
    }
    public string Basic_Port_Info()
    {
        Ethernet_Config cfg = this.cfg;
        string s = "IP " + cfg.ip_addr + ", Timeout " +
            cfg.timeout_ms + "ms";
        return s;
    }
    #endregion

    #region [DESTRUCTOR]
    protected virtual void Dispose(bool disposing)
    {
        if (disposing)
        {
            // Must run first, while the controls and cfg_file still exist, since it reads control
            // values and writes through cfg_file, which is disposed a few lines below.
            Config_Save();

            // The form's Dispose also disposes its child controls, the same controls the calls
            // below dispose individually.
            if (form != null)
                form.Dispose();
            if (status_log != null)
                status_log.Dispose();
            if (cfg_file != null)
                cfg_file.Dispose();
            if (utils != null)
                utils.Dispose();

            if (close_button != null)
                close_button.Dispose();
            if (future_button1 != null)
                future_button1.Dispose();
            if (future_button2 != null)
                future_button2.Dispose();
            if (future_button3 != null)
                future_button3.Dispose();

            if (ip_addr_lock_image != null)
                ip_addr_lock_image.Dispose();
            if (ip_addr_textBox != null)
                ip_addr_textBox.Dispose();

            if (label1 != null)
                label1.Dispose();
            if (label2 != null)
                label2.Dispose();
            if (label3 != null)
                label3.Dispose();
            if (label4 != null)
                label4.Dispose();

            if (port_num_lock_image != null)
                port_num_lock_image.Dispose();
            if (port_num_textBox != null)
                port_num_textBox.Dispose();

            if (slave_addr_comboBox != null)
                slave_addr_comboBox.Dispose();
            if (slave_addr_lock_image != null)
                slave_addr_lock_image.Dispose();

            if (tableLayoutPanel != null)
                tableLayoutPanel.Dispose();

            if (timeout_comboBox != null)
                timeout_comboBox.Dispose();
            if (timeout_lock_image != null)
                timeout_lock_image.Dispose();
        }
    }
    /// <summary>
    /// This is the only public way to reach Config_Save, so settings are written to the file only
    /// if the owner calls it.
    /// </summary>
    public void Dispose()
    {
        Dispose(true);
        // This object will be cleaned up by the Dispose method.
        // Therefore, you should call GC.SupressFinalize to
        // take this object off the finalization queue
        // and prevent finalization code for this object
        // from executing a second time.
        GC.SuppressFinalize(this);
    }
    #endregion
}
#endregion
