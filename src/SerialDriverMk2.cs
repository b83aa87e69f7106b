/**************************************************************************************************

SerialDriverMk2.cs

Serial Driver Mk2.1 Class

***************************************************************************************************/

/**************************************
Namespaces (external)
 **************************************/
using System;
using System.Collections.Generic;
using System.IO.Ports;
using System.Text;
using System.Windows.Forms;

/**************************************
Namespaces (local) - !!! Add libraries in solution explorer by right click on 'References'
 **************************************/

/**************************************
Class- Sd_Driver_Details
 **************************************/
public class Sd_Driver_Details
{
    public string  pnp_device_id;
    public string  display_name;
    public string  manufacturer;
    public string  inf_name;
    public string  drv_provider;
    public string  drv_date;
    public string  drv_version;
    public string  problem_code;
    public string  service;
    public string  exception_msg;

    public Sd_Driver_Details()
    {
        Defaults();
    }
    /// <summary>
    /// Defaults puts every field back to "Unknown" and the exception message to "None", and the
    /// constructor calls it, so no field starts null.
    /// </summary>
    public void Defaults()
    {
        exception_msg = "None";
        pnp_device_id = "Unknown";
        display_name  = "Unknown";
        manufacturer  = "Unknown";
        inf_name      = "Unknown";
        drv_provider  = "Unknown";
        drv_date      = "Unknown";
        drv_version   = "Unknown";
        problem_code  = "Unknown";
        service       = "Unknown";
    }
}
/**************************************
Class- Sd_Mk2_Rules
 **************************************/
public class     Sd_Mk2_Rules
{
    /// <summary>
    /// rx_term_type chooses between ending a receive after rx_term_byte_cnt bytes or after the
    /// rx_term_chars sequence.
    /// </summary>
    public SD_MK2_RX_TERM_TYPE  rx_term_type;
    public int                  rx_term_byte_cnt;
    public byte[]               rx_term_chars;
    public string               rx_term_as_string;
    public SD_MK2_LOG_FORMAT    rx_status_log_format;
    public SD_MK2_LOG_FORMAT    tx_status_log_format;
    public bool                 rx_errors_report;

    /// <summary>
    /// Switching to byte-count mode empties the terminator bytes and text, so only the count
    /// applies.
    /// </summary>
    public void Rx_Terminator(int _rx_term_byte_cnt)
    {
        rx_term_type = SD_MK2_RX_TERM_TYPE.BYTE_CNT;
        rx_term_byte_cnt = _rx_term_byte_cnt;
        rx_term_chars = new byte[0];
        rx_term_as_string = "";
    }
    /// <summary>
    /// The terminator is stored as UTF-8 bytes, for example "\r\n" becomes 0x0D 0x0A. The byte
    /// count is zeroed and the text is kept alongside.
    /// </summary>
    public void Rx_Terminator(string _rx_term_str)
    {
        rx_term_type = SD_MK2_RX_TERM_TYPE.CHARS;
        Encoding utf8 = Encoding.UTF8;
        rx_term_chars = utf8.GetBytes(_rx_term_str);
        rx_term_as_string = _rx_term_str;
        rx_term_byte_cnt = 0;
    }
    public void Rx_Errors_Report(bool _rx_errors_report)
    {
        rx_errors_report = _rx_errors_report;
    }
    public void LogFormats( SD_MK2_LOG_FORMAT _tx_status_log_format,
                            SD_MK2_LOG_FORMAT _rx_status_log_format)
    {
        tx_status_log_format = _tx_status_log_format;
        rx_status_log_format = _rx_status_log_format;
    }
    /// <summary>
    /// A new object is in character mode with an empty terminator, logs in ASCII_COMMS format both
    /// ways and does not report receive errors.
    /// </summary>
    public Sd_Mk2_Rules()
    {
        rx_term_type          = SD_MK2_RX_TERM_TYPE.CHARS;
        rx_term_byte_cnt      = 0;
        rx_term_chars         = new byte[0];
        rx_term_as_string     = "";
        rx_status_log_format  = SD_MK2_LOG_FORMAT.ASCII_COMMS;
        tx_status_log_format  = SD_MK2_LOG_FORMAT.ASCII_COMMS;
        rx_errors_report      = false;
    }
}

/**************************************
Class- SerialDriverMk2
 **************************************/
public partial class SerialDriverMk2 : IDisposable
{
    // Class members
    string              name;
    /// <summary>
    /// This is true only when this driver created the form itself, and Dispose uses it to decide
    /// who disposes the form.
    /// </summary>
    bool                sd_cfg_form_is_local;
    List<byte>          rx_data;
    SerialPort          serial_port;
    bool                port_open_error;
    /// <summary>
    /// This counts ErrorReceived events since construction or the last Reset.
    /// </summary>
    int                 rx_errors;
    
    // Public members
    public StatusLog    status_log;
    public SerialDriverConfigForm sd_cfg_form;
    public Sd_Mk2_Rules rules;
    public CallBackEvent1             callback_to_parent;

    /**********************************************************************************************
    Constructor_Common_Init
    ***********************************************************************************************/
    void Constructor_Common_Init(string parent_name)
    {
        name       = parent_name + "-SerialDrvMk2";
        rules      = new Sd_Mk2_Rules();
        rx_data    = new List<byte>(0);

        status_log = new StatusLog(name, 200);
        // sd_cfg_form must already be assigned before this runs, and both constructors assign it
        // first.
        sd_cfg_form.callback_to_parent.EventHandler += new CallBackEvent1.delegate1(CallBacks_From_Children); 
        serial_port = new SerialPort(); 
        // The write timeout is in milliseconds, and both buffer sizes are in bytes.
        serial_port.WriteTimeout        = 500;
        serial_port.WriteBufferSize     = 1000;
        serial_port.ReadBufferSize      = 1000;
        serial_port.ErrorReceived      += new SerialErrorReceivedEventHandler(Port_ErrorReceived);
                                          
        port_open_error                 = false;
        callback_to_parent              = new CallBackEvent1();
    }
    /**********************************************************************************************
    Port_Bitprotocol_Set
    ***********************************************************************************************/
    private void Port_Bitprotocol_Set(string bit_protocol)
    {
        bool bit_protocol_error = false;

        // Only the first three characters are read, so "8N1" gives 8 data bits, no parity and one
        // stop bit. A shorter or null string leaves the port unchanged and logs an error.
        if (bit_protocol != null && bit_protocol.Length >= 3) {
            // Data Bits
            switch (bit_protocol[0]) {
                case '7': serial_port.DataBits              = 7; break;
                case '8': serial_port.DataBits              = 8; break;
                // An invalid character falls back to a fixed value and the parse continues. For
                // example, "9X3" sets 7 bits, Even parity and one stop bit, and logs the error
                // once.
                default:  bit_protocol_error                = true; serial_port.DataBits = 7; break;
            }
            // Parity
            switch (bit_protocol[1]) {
                case 'N': serial_port.Parity                = Parity.None; break;
                case 'E': serial_port.Parity                = Parity.Even; break;
                case 'O': serial_port.Parity                = Parity.Odd; break;
                default:  bit_protocol_error                = true; serial_port.Parity = Parity.Even; break;
            }
            // Stop Bit
            switch (bit_protocol[2]) {
                case '1': serial_port.StopBits              = StopBits.One; break;;
                case '2': serial_port.StopBits              = StopBits.Two; break;
                default:  bit_protocol_error                = true; serial_port.StopBits = StopBits.One; break;
            }
            if (bit_protocol_error == true) {
                status_log.Add("..ERROR - Failed to set Bit Protocol");
            }
        }
        else {
            status_log.Add("..ERROR - Bit Protocol string error");
        }
    }
    /**********************************************************************************************
    Port_ErrorReceived
    ***********************************************************************************************/
    void Port_ErrorReceived(object sender, SerialErrorReceivedEventArgs e)
    {
        rx_errors += 1;
        status_log.Add("serial_port_ErrorReceived()-Parity or Overrun");
        // The parent is told on the first error and then each time the low byte reaches 0xFF, for
        // example at counts 1, 255, 511 and 767, which throttles notices during bursts.
        if(rx_errors == 1 || (rx_errors & 0xFF) == 0xFF)
            callback_to_parent.raise_EventHandler(SD_MK2_CALLBACK_CMD.CONFIG_OR_STATUS_CHANGED);
    }
    /**********************************************************************************************
    Constructor - Share Existing Sd_Cfg_Form
    ***********************************************************************************************/
    public SerialDriverMk2(string parent_name, SerialDriverConfigForm _sd_cfg_form)
    {
        name                  = parent_name + "-SerialDrvMk2";
        sd_cfg_form_is_local  = false;
        // A shared form stays owned by its creator, so this driver subscribes to it but never
        // disposes it.
        sd_cfg_form           = _sd_cfg_form;
        Constructor_Common_Init(parent_name);
    }
   /**********************************************************************************************
    Constructor - Make new local Sd_Cfg_Form
    ***********************************************************************************************/
    public SerialDriverMk2(string parent_name, SerialDrv_Config cfg_defaults, SD_CFG_LOCKS cfg_locks)
    {
        sd_cfg_form_is_local    = true;
        if (cfg_defaults == null) {
            cfg_defaults = new SerialDrv_Config(9600,"8N1", 1000, 1); 
        }
        // The form created here is owned by this driver and disposed with it.
        sd_cfg_form = new SerialDriverConfigForm(parent_name, cfg_defaults, cfg_locks); 
        Constructor_Common_Init(parent_name);
    }
    /**********************************************************************************************
    Dispose
    ***********************************************************************************************/
    protected virtual void Dispose(bool disposing)
    {
        if (disposing)
        {
            bool force_dispose = true;
            // The handler is removed before the port closes, so closing adds no error counts or
            // notices.
            serial_port.ErrorReceived -= Port_ErrorReceived;
            Port_Close();
            serial_port          ?.Dispose();
            // Only a form this driver created is disposed here.
            if (sd_cfg_form_is_local == force_dispose) {
                sd_cfg_form      ?.Dispose();
            }
            status_log           ?.Dispose();
        }
    }

    public void Dispose()
    {
        Dispose(true);
        GC.SuppressFinalize(this);
    }
    /**********************************************************************************************
    Reset()
    ***********************************************************************************************/
    public void Reset()
    {
        // Clearing the count removes the "(Rx Error)" mark from Basic_Port_Info, and the next
        // error counts as the first one again.
        rx_errors  = 0;  
    }
    /**********************************************************************************************
    Tx_Data - Strings version- For convenience
    ***********************************************************************************************/
    public void Tx_Data(string tx_string)
    {              
        // The string is converted by Utils and sent through the byte overload.
        Tx_Data(Utils.Convert_SysStr_ucArray(tx_string));
    }
    /**********************************************************************************************
    Rx_Data
    ***********************************************************************************************/
    public bool Rx_Data()
    {
        return Rx_Data(0);
    }
    /**********************************************************************************************
    Rx_GetData_AsString
    ***********************************************************************************************/
    public string Rx_GetData_AsString()
    {
        Encoding utf8 = Encoding.UTF8;
        // All bytes received so far are decoded as UTF-8. ToArray takes a copy, so rx_data itself
        // is left as it is.
        string rx_data_str = utf8.GetString(rx_data.ToArray()); 
        return rx_data_str;
    }
    /**********************************************************************************************
    Rx_GetData_AsChars
    ***********************************************************************************************/
    public byte[] Rx_GetData_AsChars()
    {
        // The caller gets a new array, so changing it does not touch rx_data.
        byte[] rx_data_str = rx_data.ToArray(); 
        return rx_data_str;
    }
    /**********************************************************************************************
    Basic_Port_Info
    ***********************************************************************************************/
    public string Basic_Port_Info()
    {
        bool force_show = true;
        string rv;
        // The settings are read live from the form, so the text follows the latest committed
        // choices.
        SerialDrv_Config cfg = sd_cfg_form.Config_Get();
        rv = cfg.comport;
        // An open error adds its mark after the port name, for example "COM3 (Open Error)+f, 9600,
        // 8N1".
        if (port_open_error == force_show) {
            rv += " (Open Error)+f";
        }
        rv += ", " + Convert.ToString(cfg.baudrate);
        rv += ", " + cfg.bit_protocol;
        // The receive-error mark is added only when reporting is enabled through Rx_Errors_Report
        // and at least one error has been counted.
        if (rules.rx_errors_report == force_show && rx_errors != 0) {
            rv += " (Rx Error)+f";
        }
        return rv;
    }    
    public void Gui_Show_Log()
    {
        status_log.Gui_Show();
    }
    public void Gui_Show_Cfg()
    {
        sd_cfg_form.Gui_Show();
    }
    /**********************************************************************************************
    CallBacks_From_Children
    ***********************************************************************************************/
    public void CallBacks_From_Children(object obj)
    {
        // The type is checked first, so a payload of any other type is ignored before the cast.
        if (obj.GetType() == typeof(SD_CFG_CALLBACK_CMD)) {
            if ((SD_CFG_CALLBACK_CMD)obj == SD_CFG_CALLBACK_CMD.CONFIG_CHANGED ) {
                callback_to_parent.raise_EventHandler(SD_MK2_CALLBACK_CMD.CONFIG_OR_STATUS_CHANGED); 
            }
        }
    }
}
