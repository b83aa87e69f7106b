/**************************************************************************************************

SerialDriverConfigForm.cs

Serial Driver Config Form Class

***************************************************************************************************/
/**************************************
Namespaces (external)
 **************************************/

using System;
using System.Drawing;
using System.IO.Ports;
using System.Management;
using System.Windows.Forms;
/**************************************
Namespaces (local) - !!! Add libraries in solution explorer by right click on 'References'
 **************************************/


/**************************************
Class- SerialDriverConfigForm
 **************************************/

public partial class SerialDriverConfigForm : IDisposable
{
    // Class members- GUI
    private Custom_Form            form;
    private Custom_TableLayoutPanel      tlp;

    private Custom_Label        label1;
    private Custom_Label        label2;
    private Custom_Label        label3;
    private Custom_Label        label4;
    private Custom_Label        label5;
    private Custom_Label        label6;

    private Custom_PictureBox   baudrate_lock_image;
    private Custom_PictureBox   bit_protocol_lock_image;
    private Custom_PictureBox   slave_addr_lock_image;
    private Custom_PictureBox   timeout_lock_image;
    private Custom_PictureBox   retries_lock_image;
    private Custom_ComboBox     comport_comboBox;
    private Custom_ComboBox     baudrate_comboBox;
    private Custom_ComboBox     bit_protocol_comboBox;
    private Custom_ComboBox     slave_addr_comboBox;
    private Custom_ComboBox     timeout_comboBox;
    private Custom_ComboBox     retries_comboBox;

    private Custom_Button       future_button1;
    private Custom_Button       future_button2;
    private Custom_Button       future_button3;
    private Custom_Button       future_button4;
    private Custom_Button       future_button5;
    private Custom_Button       future_button6;
    private Custom_Button       close_button;
    private Custom_Button       details_button;


    // Class members
    private Utils               utils;
    private ConfigFile          cfg_file;
    private StatusLog    status_log;
    private SerialDrv_Config         cfg;
    private string              name;

    private Custom_BackgroundWorker main_thread;

    public CallBackEvent1       callback_to_parent;

    /**********************************************************************************************
    Window - Form_Closing
    ***********************************************************************************************/

    private void Form_Closing(object sender, FormClosingEventArgs e)
    {
        // Cancelling a user's close keeps the form and its controls alive so Gui_Show can show it
        // again. Only Dispose destroys it.
        e.Cancel = e.CloseReason == CloseReason.UserClosing;
        form.Hide();
        Config_UpdateLocalVariables();
    }

    /**********************************************************************************************
    Button - Any_Button_Click
    ***********************************************************************************************/

    private void Any_Button_Click(object sender, EventArgs e)
    {
        // Close button
        if (sender == close_button)
        {
            form.Hide();
            Config_UpdateLocalVariables();
        }
        // Details
        else if (sender == details_button)
        {
            status_log.Gui_Show();
        }
    }
    /**********************************************************************************************
    ComboBox - Any_ComboBox_DropDown (Click Event)
    ***********************************************************************************************/

    private void Any_ComboBox_DropDown(object sender, EventArgs e)
    {
        // Comport dropdown
        if (sender == comport_comboBox)
        {
            // Rebuilding the list clears the items and the selection, so the current port text is
            // read first and reselected by exact text afterwards. Opening the list each time picks
            // up ports that appeared or vanished since it was last built.
            var current_selection = comport_comboBox.GetItemText(comport_comboBox.SelectedItem);
            Comports_UpdateList();
            comport_comboBox.Custom_SelectItem_ByExactString(current_selection);
        }
    }

    /**********************************************************************************************
    ComboBox - Comport_Changed (Selection Committed Event)
    ***********************************************************************************************/

    private void Comport_Changed(object sender, EventArgs e)
    {
        // SelectionChangeCommitted fires only when the user commits a choice, not when code sets
        // SelectedIndex, so only user choices queue a driver lookup from here.
        Comport_DriverDetails_Get();
    }

    /*********************************************************************************************
    Gui_Create
    **********************************************************************************************/
    
    private void Gui_Create()
    {
        // Form
        form = new Custom_Form(new Size(300, 240), new Size(300, 240));
        form.Name = "Serial Port Config";
        form.Text = "Serial Port Config";
        form.FormClosing += new FormClosingEventHandler(Form_Closing);

        // Form TableLayout
        tlp = new Custom_TableLayoutPanel(form, 10, 5);             
        // Rows 0, 7 and 9 are 5-pixel spacers. Rows 1 to 6 hold one setting each, and row 8 holds
        // the Close and Details buttons.
        tlp.Custom_Row_AdjustSizes(new Custom_Tlp_Size_Item(0, SizeType.Absolute, 5),
                                   new Custom_Tlp_Size_Item(7, SizeType.Absolute, 5),
                                   new Custom_Tlp_Size_Item(9, SizeType.Absolute, 5));
        // Column 0 holds the labels, column 1 the combo boxes, column 2 the lock icons, and column
        // 4 the hidden future buttons.
        tlp.Custom_Col_AdjustSizes(new Custom_Tlp_Size_Item(0, SizeType.Absolute, 100),
                                   new Custom_Tlp_Size_Item(1, SizeType.Absolute, 80),
                                   new Custom_Tlp_Size_Item(2, SizeType.Absolute, 30),
                                   new Custom_Tlp_Size_Item(3, SizeType.Absolute, 30),
                                   new Custom_Tlp_Size_Item(4, SizeType.Absolute, 70));
        
        // Controls
        label1                   = new Custom_Label("Comport",        tlp, 1, 0, 1, 1, ContentAlignment.MiddleRight);                               
        label2                   = new Custom_Label("Baudrate",       tlp, 2, 0, 1, 1, ContentAlignment.MiddleRight);
        label3                   = new Custom_Label("Bit protocol",   tlp, 3, 0, 1, 1, ContentAlignment.MiddleRight);
        label4                   = new Custom_Label("Slave address",  tlp, 4, 0, 1, 1, ContentAlignment.MiddleRight);
        label5                   = new Custom_Label("Timeout (ms)",   tlp, 5, 0, 1, 1, ContentAlignment.MiddleRight);
        label6                   = new Custom_Label("Retries",        tlp, 6, 0, 1, 1, ContentAlignment.MiddleRight);

        comport_comboBox         = new Custom_ComboBox("comport",     tlp, 1, 1, 1, 1);
        baudrate_comboBox        = new Custom_ComboBox("baudrate",    tlp, 2, 1, 1, 1);
        bit_protocol_comboBox    = new Custom_ComboBox("bit_protocol", tlp, 3, 1, 1, 1);
        slave_addr_comboBox      = new Custom_ComboBox("slave_addr",  tlp, 4, 1, 1, 1);
        timeout_comboBox         = new Custom_ComboBox("timeout",     tlp, 5, 1, 1, 1);
        retries_comboBox         = new Custom_ComboBox("retries",     tlp, 6, 1, 1, 1);

        // The config file stores positions in these lists, not values, so reordering or inserting
        // entries changes what an existing saved index selects.
        baudrate_comboBox.Items.AddRange(new object[] { 9600, 19200, 38400, 57600, 115200, 230400, 460800 });
        bit_protocol_comboBox.Items.AddRange(new object[] { "7E1", "8N1", "8N2", "8E1", "8E2", "8O2" });
        // The index is the address minus one, so index 0 is address 1 and index 254 is address
        // 255.
        for (int i = 1; i <= 255; i++) slave_addr_comboBox.Items.Add(i);
        timeout_comboBox.Items.AddRange(new object[] { 100, 200, 300, 400, 500, 1000, 2000, 3000, 5000, 8000, 10000, 15000, 20000 });
        // The index equals the retry count, from 0 to 3.
        for (int i = 0; i <= 3; i++) retries_comboBox.Items.Add(i);

        comport_comboBox.DropDown                   += new EventHandler(Any_ComboBox_DropDown);
        comport_comboBox.SelectionChangeCommitted   += new EventHandler(Comport_Changed);

        // Locked Controls
        baudrate_lock_image     = new Custom_PictureBox("VELMERIX_MSVS_Library", @"lock_locked_256x256_1", tlp, 2, 2, 1, 1, 6);
        bit_protocol_lock_image = new Custom_PictureBox("VELMERIX_MSVS_Library", @"lock_locked_256x256_1", tlp, 3, 2, 1, 1, 6);
        slave_addr_lock_image   = new Custom_PictureBox("VELMERIX_MSVS_Library", @"lock_locked_256x256_1", tlp, 4, 2, 1, 1, 6);
        timeout_lock_image      = new Custom_PictureBox("VELMERIX_MSVS_Library", @"lock_locked_256x256_1", tlp, 5, 2, 1, 1, 6);
        retries_lock_image      = new Custom_PictureBox("VELMERIX_MSVS_Library", @"lock_locked_256x256_1", tlp, 6, 2, 1, 1, 6);
        baudrate_lock_image.Visible     = false;
        bit_protocol_lock_image.Visible = false;
        slave_addr_lock_image.Visible   = false;
        timeout_lock_image.Visible      = false;
        retries_lock_image.Visible      = false;

        // Future Buttons
        future_button1           = new Custom_Button("future1", tlp, 1, 4, 1, 1);
        future_button2           = new Custom_Button("future2", tlp, 2, 4, 1, 1);
        future_button3           = new Custom_Button("future3", tlp, 3, 4, 1, 1);
        future_button4           = new Custom_Button("future4", tlp, 4, 4, 1, 1);
        future_button5           = new Custom_Button("future5", tlp, 5, 4, 1, 1);
        future_button6           = new Custom_Button("future6", tlp, 6, 4, 1, 1);

        // Close Button
        close_button             = new Custom_Button("Close", tlp, 8, 1, 1, 1);
        close_button            .Click += new EventHandler(Any_Button_Click);

        // Details button 
        details_button           = new Custom_Button("Details", tlp, 8, 2, 1, 2);
        details_button          .Click += new EventHandler(Any_Button_Click);

        // Invisible
        future_button1          .Visible    = false;
        future_button2          .Visible    = false;
        future_button3          .Visible    = false;
        future_button4          .Visible    = false;
        future_button5          .Visible    = false;
        future_button6          .Visible    = false;
        
        // Form Size fixed to layout size
        form.Custom_ClientSize_Set(tlp.Custom_Size_GetOverall(), CF_SIZE_TYPE.FIXED);

        // Resume Layouts
        tlp.Custom_ResumeLayout();
        form.Custom_ResumeLayout();
    }
    /**********************************************************************************************
    Config_Load
    ***********************************************************************************************/
    private void Config_Load(SerialDrv_Config cfg_defaults, SD_CFG_LOCKS cfg_locks)
    {
        // Reads back the form-level keys that Config_Save writes with WriteKeysForm.
        cfg_file.ReadKeysForm(form);

        // Default Settings
        string cfg_comport_default = cfg_file.ReadKeyStr("cfg_comport", "None");

        // comport
        Comports_UpdateList();
        // If the saved port is not present now, the first item is selected instead: the first
        // detected port, or "None" when there are no ports.
        if (!comport_comboBox.Custom_SelectItem_ByExactString(cfg_comport_default))
        {
            comport_comboBox.SelectedIndex = 0;
        }
        
        // Queues a driver lookup for the starting port. The worker is started later in the
        // constructor, so it handles this request on its first pass.
        Comport_DriverDetails_Get();

        // Baudrate Settings
        int baudrate_default = baudrate_comboBox.Items.IndexOf(cfg_defaults.baudrate);
        if (baudrate_default == -1) baudrate_default = 0;

        // A saved index wins over the default, because the default index is used only when the key
        // is absent.
        baudrate_comboBox.SelectedIndex = cfg_file.ReadKeyInt("cfg_baudrate", baudrate_default);
        // The locks are bit flags, so several can be combined. A locked setting is forced to the
        // default even if the file holds another index, and the box is disabled. Config_Save later
        // writes that default index back to the file.
        if ((cfg_locks & SD_CFG_LOCKS.BAUDRATE) != 0) {
            baudrate_comboBox.SelectedIndex = baudrate_default;
            baudrate_comboBox.Enabled = false;
            baudrate_lock_image.Visible = true;
        }

        // Bit Protocol Settings
        int bit_protocol_default = bit_protocol_comboBox.Items.IndexOf(cfg_defaults.bit_protocol);
        if (bit_protocol_default == -1) bit_protocol_default = 0;

        bit_protocol_comboBox.SelectedIndex = cfg_file.ReadKeyInt("cfg_bit_protocol", bit_protocol_default);
        if ((cfg_locks & SD_CFG_LOCKS.BIT_PROTOCOL) != 0) {
            bit_protocol_comboBox.SelectedIndex = bit_protocol_default;
            bit_protocol_comboBox.Enabled       = false;
            bit_protocol_lock_image.Visible     = true;
        }

        // Slave Addr Settings
        int slave_default = slave_addr_comboBox.Items.IndexOf(cfg_defaults.slave_addr);
        if (slave_default == -1) slave_default = 0;

        slave_addr_comboBox.SelectedIndex = cfg_file.ReadKeyInt("cfg_slave_addr", slave_default);
        if ((cfg_locks & SD_CFG_LOCKS.SLAVE_ADDR) != 0) {
            slave_addr_comboBox.SelectedIndex = slave_default;
            slave_addr_comboBox.Enabled = false;
            slave_addr_lock_image.Visible = true;
        }

        // Timeout Settings
        int timeout_default = timeout_comboBox.Items.IndexOf(cfg_defaults.timeout_ms);
        if (timeout_default == -1) timeout_default = 0;

        timeout_comboBox.SelectedIndex = cfg_file.ReadKeyInt("cfg_timeout", timeout_default);
        if ((cfg_locks & SD_CFG_LOCKS.TIMEOUT) != 0) {
            timeout_comboBox.SelectedIndex = timeout_default;
            timeout_comboBox.Enabled       = false;
            timeout_lock_image.Visible     = true;
        }

        // Retries Settings
        int retries_default = retries_comboBox.Items.IndexOf(cfg_defaults.retries);
        if (retries_default == -1) retries_default = 0;

        retries_comboBox.SelectedIndex = cfg_file.ReadKeyInt("cfg_retries", retries_default);
        if ((cfg_locks & SD_CFG_LOCKS.RETRIES) != 0) {
            retries_comboBox.SelectedIndex = retries_default;
            retries_comboBox.Enabled       = false;
            retries_lock_image.Visible     = true;
        }

        // Commits the loaded selections into cfg, so Config_Get returns filled values as soon as
        // the constructor returns.
        Config_UpdateLocalVariables();
    }
    /**********************************************************************************************
    Config_Save
    ***********************************************************************************************/

    private void Config_Save()
    {
        cfg_file.WriteKeysForm(form);

        // The comport is saved as its text so it can be matched by name on load. Every other
        // setting is saved as its list index.
        cfg_file.WriteKeyStr("cfg_comport",        comport_comboBox.GetItemText(comport_comboBox.SelectedItem));                   
        cfg_file.WriteKeyInt("cfg_baudrate",       baudrate_comboBox.SelectedIndex);
        cfg_file.WriteKeyInt("cfg_bit_protocol",   bit_protocol_comboBox.SelectedIndex);
        cfg_file.WriteKeyInt("cfg_slave_addr",     slave_addr_comboBox.SelectedIndex);
        cfg_file.WriteKeyInt("cfg_timeout",        timeout_comboBox.SelectedIndex);
        cfg_file.WriteKeyInt("cfg_retries",        retries_comboBox.SelectedIndex);

        // The file is written to disk only here, and in the shown code that happens from Dispose.
        cfg_file.SaveToFile();
    }
    /**********************************************************************************************
    Config_UpdateLocalVariables
    ***********************************************************************************************/

    private void Config_UpdateLocalVariables()
    {
        // Copies the current selections into cfg, the object Config_Get hands out, so holders of
        // that object see the change; the parent is then told the configuration has changed.
        cfg.comport      = comport_comboBox.GetItemText(comport_comboBox.SelectedItem);
        // These casts depend on the items being boxed ints, and strings for the bit protocol, as
        // added in Gui_Create.
        cfg.baudrate     = (int)baudrate_comboBox.SelectedItem;
        cfg.bit_protocol = (string)bit_protocol_comboBox.SelectedItem;
        cfg.slave_addr   = (int)slave_addr_comboBox.SelectedItem;
        cfg.timeout_ms   = (int)timeout_comboBox.SelectedItem;
        cfg.retries      = (int)retries_comboBox.SelectedItem;

        // Parity and stop bits follow the protocol text, e.g. "8E2" gives Even and Two.
        switch (cfg.bit_protocol[1])
        {
            case 'E': cfg.parity = Parity.Even; break;
            case 'O': cfg.parity = Parity.Odd;  break;
            default:  cfg.parity = Parity.None; break;
        }
        // The third character gives the stop bits: only '2' gives Two, and anything else gives
        // One.
        switch (cfg.bit_protocol[2])
        {
            case '2': cfg.stop_bits = StopBits.Two; break;
            default:  cfg.stop_bits = StopBits.One; break;
        }

        // Each commit is logged, for example "Config = COM3, 9600, 8N1, Slave 1, Timeout 1000ms,
        // Retries 0".
        status_log.Add("Config = " + cfg.comport + ", " + cfg.baudrate + ", " + cfg.bit_protocol
                       + ", Slave " + cfg.slave_addr + ", Timeout " + cfg.timeout_ms + "ms, Retries " + cfg.retries);
        // The parent is notified on every commit, whether or not any value changed.
        callback_to_parent.raise_EventHandler(SD_CFG_CALLBACK_CMD.CONFIG_OR_STATUS_CHANGED);
    }
    /**********************************************************************************************
    Comports_UpdateList
    ***********************************************************************************************/

    private void Comports_UpdateList()
    {
        // Clearing the items also drops the selection, so each caller reselects an item
        // afterwards.
        comport_comboBox.Items.Clear();
        string[] ports = Utils.Comports_GetCurrent();
        if (ports != null && ports.Length > 0)
        {
            comport_comboBox.Items.AddRange(ports);
        }
        else
        {
            // The placeholder keeps the list non-empty, so SelectedIndex = 0 in Config_Load always
            // has an item to select.
            comport_comboBox.Items.Add("None");
        }                          
    }
    /**********************************************************************************************
    Comport_DriverDetails_Get - Flags the selected comport's driver info for update
    ***********************************************************************************************/
    private bool port_driver_details_update;
    /// <summary>
    /// The flag and this name pass a request from the UI thread to the worker. The name is set
    /// before the flag so the worker reads a name that matches the request.
    /// </summary>
    private string port_name_to_update;
    private void Comport_DriverDetails_Get()
    {
        port_name_to_update = comport_comboBox.GetItemText(comport_comboBox.SelectedItem);
        port_driver_details_update = true;
    }
    /**********************************************************************************************
    MainThread_DoWork - Looks up the flagged comport's driver details (own thread)
    ***********************************************************************************************/

    private void MainThread_DoWork()
    {
        // Runs until Dispose requests an abort. A port flagged by Comport_DriverDetails_Get has the
        // details Windows holds for its device logged here, where the Details button shows them.
        while (main_thread.Custom_WasAbortRequested() == false)
        {
            if (port_driver_details_update == true)
            {
                // The flag is cleared before the name is read, so a request arriving during the
                // query is handled on the next pass. Several quick changes collapse into a lookup
                // of the latest port only.
                port_driver_details_update = false;
                string port_name = port_name_to_update;
                status_log.Add("Driver details - " + port_name);
                try
                {
                    // Plug and play devices carry their port in brackets, e.g. "USB Serial Port (COM5)".
                    string query = "SELECT * FROM Win32_PnPEntity WHERE Name LIKE '%(" + port_name + ")%'";
                    using (ManagementObjectSearcher searcher = new ManagementObjectSearcher(query))
                    {
                        // Each matching device logs four properties. When nothing matches, only
                        // the header line above appears.
                        foreach (ManagementBaseObject device in searcher.Get())
                        {
                            status_log.Add("Name = " + device["Name"]);
                            status_log.Add("Manufacturer = " + device["Manufacturer"]);
                            status_log.Add("Service = " + device["Service"]);
                            status_log.Add("DeviceID = " + device["DeviceID"]);
                        }
                    }
                }
                catch (Exception ex)
                {
                    // A query failure is logged and the loop continues, so later requests still
                    // run.
                    status_log.Add("Driver details not available - " + ex.Message);
                }
            }
            // This 100 ms pause sets how quickly a queued lookup or an abort request is noticed.
            System.Threading.Thread.Sleep(100);
        }
    }
    /***********************************************************************************************
    Constructor(parent name, config defaults and locks)
    ***********************************************************************************************/

    public SerialDriverConfigForm(string parent_name, SerialDrv_Config cfg_defaults, SD_CFG_LOCKS cfg_locks)
    {
        // The same name is passed to both StatusLog and ConfigFile.
        name = parent_name + "-Serial Config";

        utils    = new Utils();
        cfg      = new SerialDrv_Config();

        status_log   = new StatusLog(name, 100);
        status_log.Add("Log Started");

        // This is created before Gui_Create and Config_Load because Config_UpdateLocalVariables
        // raises it. Handlers the parent adds after the constructor returns do not see the raise
        // made during loading.
        callback_to_parent = new CallBackEvent1();
        
        // The controls must exist before cfg_file is used and before Config_Load fills them.
        Gui_Create();
        cfg_file = new ConfigFile(name);

        if (cfg_defaults == null) {
            // These fallback defaults are used when the caller passes null.
            cfg_defaults = new SerialDrv_Config(9600, "8N1", 1, 1000, 0);
        }
        Config_Load(cfg_defaults, cfg_locks);

        // Scaling runs after loading, once every control exists and holds its value.
        utils.AutoScale_Form(form);

        status_log.Add("Create Thread");
        // The worker starts last, so every field MainThread_DoWork reads is already set.
        main_thread                     = new Custom_BackgroundWorker(this, MainThread_DoWork, null, null);
        main_thread.WorkerReportsProgress = false;
        main_thread.RunWorkerAsync();
    }
    /**********************************************************************************************
    Dispose()
    ***********************************************************************************************/

    protected virtual void Dispose(bool disposing)
    {
        if (disposing)
        {
            // Stop background thread
            main_thread.Custom_AbortRequest();
            // Update config file
            Config_Save();
            form          ?.Dispose();
            cfg_file      ?.Dispose();
            utils         ?.Dispose();
            main_thread   ?.Dispose();
            status_log    ?.Dispose();
        }
    }   

    public void Dispose()
    {
        Dispose(true);
        GC.SuppressFinalize(this);
    }
    /**********************************************************************************************
    Config - Get()
    ***********************************************************************************************/
     
    public SerialDrv_Config    Config_Get()
    {
        // The same object is returned on every call, and each later commit changes it in place.
        return cfg;
    }
    /**********************************************************************************************
    Gui - Gui_Show()
    ***********************************************************************************************/
    
    public void Gui_Show()
    {
        if (form.Visible == false) {
            form.Show();
        }
        else {
            // A form that is already visible is moved to the screen's top-left corner.
            form.Location = new Point(0, 0);
        }
        // This restores a minimised window before it is brought to the front.
        form.WindowState = FormWindowState.Normal;
        form.BringToFront();
    }
    /**********************************************************************************************
    Gui - Gui_Show_Log()
    ***********************************************************************************************/
    
    public void Gui_Show_Log()
    {
        status_log.Gui_Show();
    }
}
