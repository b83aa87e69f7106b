/**************************************************************************************************

SerialDriverMk2.2.cs

Serial Driver Mk2.1 Class - Port, Tx and Rx half

***************************************************************************************************/

/**************************************
Namespaces (external)
 **************************************/
using System;
using System.Diagnostics;
using System.Threading;

/**************************************
Class- SerialDriverMk2
 **************************************/
public partial class SerialDriverMk2 : IDisposable
{
    /**********************************************************************************************
    Port_Open - Opens the port with the config form's settings, if it isn't already open
    ***********************************************************************************************/
    public bool Port_Open()
    {
        if (serial_port.IsOpen == false) {
            // Settings are applied only while the port is closed, so a change made in the config
            // form takes effect on the next open.
            SerialDrv_Config cfg = sd_cfg_form.Config_Get();
            try {
                port_open_error = false;
                serial_port.PortName = cfg.comport;
                serial_port.BaudRate = cfg.baudrate;
                Port_Bitprotocol_Set(cfg.bit_protocol);
                serial_port.Open();
                serial_port.DiscardInBuffer();
                status_log.Add(cfg.comport + " is OPEN");
            }
            catch (Exception ex) {
                status_log.Add(cfg.comport + " - Exception on Open");
                status_log.Add(ex.Message);
                port_open_error = true;
            }
            // The parent is told after every open attempt, whether it worked or not.
            callback_to_parent.raise_EventHandler(SD_MK2_CALLBACK_CMD.CONFIG_OR_STATUS_CHANGED);
        }
        return serial_port.IsOpen;
    }
    /**********************************************************************************************
    Port_Close
    ***********************************************************************************************/
    public void Port_Close()
    {
        if (serial_port.IsOpen == true) {
            try {
                serial_port.Close();
                status_log.Add(serial_port.PortName + " is CLOSED");
            }
            catch (System.IO.IOException ex) {
                status_log.Add(serial_port.PortName + " - Exception on Close");
                status_log.Add(ex.Message);
            }
        }
    }
    /**********************************************************************************************
    Tx_Data - Single byte version (eg XModem EOT)
    ***********************************************************************************************/
    public void Tx_Data(byte tx_byte)
    {
        Tx_Data(new byte[] { tx_byte });
    }
    /**********************************************************************************************
    Tx_Data
    ***********************************************************************************************/
    public void Tx_Data(byte[] tx_data)
    {
        // Log in the format the rules ask for
        status_log.Add("Tx:");
        if (rules.tx_status_log_format == SD_MK2_LOG_FORMAT.HEX) {
            status_log.Add_AsHex(tx_data);
        }
        else {
            status_log.Add_AsAsciiComms(System.Text.Encoding.UTF8.GetString(tx_data));
        }
        try {
            // Anything left over from an earlier exchange is dropped, so the next Rx_Data only
            // sees the reply to this data.
            serial_port.DiscardInBuffer();
            serial_port.Write(tx_data, 0, tx_data.Length);
        }
        catch (Exception ex) {
            status_log.Add("..ERROR - Tx failed");
            status_log.Add(ex.Message);
        }
    }
    /**********************************************************************************************
    Rx_Data - Waits for the reply the rules describe (terminator characters or a byte count)
    - rx_timeout_ms of 0 uses the config form's timeout
    - The port is read from this (the caller's) thread: DataReceived is not used
    ***********************************************************************************************/
    public bool Rx_Data(int rx_timeout_ms)
    {
        bool rx_complete = false;

        if (rx_timeout_ms == 0) {
            rx_timeout_ms = sd_cfg_form.Config_Get().timeout_ms;
        }
        rx_data.Clear();
        Stopwatch stop_watch = Stopwatch.StartNew();
        try {
            while ((rx_complete == false) && (stop_watch.ElapsedMilliseconds < rx_timeout_ms)) {
                if (serial_port.BytesToRead > 0) {
                    rx_data.Add((byte)serial_port.ReadByte());
                    rx_complete = Rx_Terminator_Found();
                }
                else {
                    Thread.Sleep(1);
                }
            }
        }
        catch (Exception ex) {
            status_log.Add("..ERROR - Rx failed");
            status_log.Add(ex.Message);
        }
        // Log in the format the rules ask for
        status_log.Add("Rx:");
        if (rules.rx_status_log_format == SD_MK2_LOG_FORMAT.HEX) {
            status_log.Add_AsHex(rx_data.ToArray());
        }
        else {
            status_log.Add_AsAsciiComms(Rx_GetData_AsString());
        }
        if (rx_complete == false) {
            status_log.Add("..ERROR - Rx timeout (" + Convert.ToString(rx_timeout_ms) + "ms)");
        }
        return rx_complete;
    }
    /**********************************************************************************************
    Rx_Terminator_Found - True once rx_data holds the byte count or ends with the terminator
    ***********************************************************************************************/
    private bool Rx_Terminator_Found()
    {
        if (rules.rx_term_type == SD_MK2_RX_TERM_TYPE.BYTE_CNT) {
            return (rx_data.Count >= rules.rx_term_byte_cnt);
        }
        int term_len = rules.rx_term_chars.Length;
        if (term_len == 0 || rx_data.Count < term_len) {
            return false;
        }
        for (int idx = 0; idx < term_len; idx++) {
            if (rx_data[rx_data.Count - term_len + idx] != rules.rx_term_chars[idx]) {
                return false;
            }
        }
        return true;
    }
}
