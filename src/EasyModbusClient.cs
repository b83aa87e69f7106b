using System;
using System.IO.Ports;
using System.Windows.Forms;
using static EasyModbus.ModbusClient;


partial class EasyModbusClient : IDisposable
{
    /// <summary>
    /// Wraps EasyModbus.ModbusClient for either TCP or RTU. The constructor used decides which
    /// config form exists, so the other form field stays null.
    /// </summary>
    string name;    

    Utils utils;

    EasyModbus.ModbusClient modbus_client;

    SerialDriverConfigForm sd_cfg_form;
    /// <summary>
    /// The _is_local flags record whether this instance created the form or the log itself, or
    /// borrowed the caller's.
    /// </summary>
    bool sd_cfg_form_is_local;

    EthernetConfigForm eth_cfg_form;
    bool eth_cfg_form_is_local;

    // Protocol type
    EMC_TYPE emc_type;
    string emc_type_str;
    public StatusLog status_log;
    public bool status_log_is_local;


    public EasyModbusClient(string _name, EthernetConfigForm _eth_cfg_form, Ethernet_Config eth_cfg_defaults, 
        ETHERNET_CFG_LOCKS eth_cfg_locks, StatusLog _status_log)
    {
        string str = _name + " - EMC_TCP";
        name = str;

        emc_type = EMC_TYPE.MODBUS_TCP;

        // if a local form given then use that (e.g use instead of creating a new one)
        if (_eth_cfg_form == null)
        {
            eth_cfg_form = new EthernetConfigForm(str, eth_cfg_defaults, eth_cfg_locks);
            eth_cfg_form_is_local = true; //create new
        }
        else
        {
            // A borrowed form leaves eth_cfg_form_is_local false.
            eth_cfg_form = _eth_cfg_form;
        }

        Constructor_Common_Init(_status_log);
    }



    public EasyModbusClient(string _name, SerialDriverConfigForm _sd_cfg_form, SerialDrv_Config sd_cfg_defaults,
        SD_CFG_LOCKS sd_cfg_locks, StatusLog _status_log)
    {

        string str = _name + " - EMC_RTU";
        name = str;

        emc_type = EMC_TYPE.MODBUS_RTU;

        // if a local form given then use that (e.g use instead of creating a new one)
        if (_sd_cfg_form == null)
        {
            sd_cfg_form = new SerialDriverConfigForm(str, sd_cfg_defaults, sd_cfg_locks);
            sd_cfg_form_is_local = true; //create new
        }
        else
        {
            sd_cfg_form = _sd_cfg_form;
        }

        Constructor_Common_Init(_status_log);
    }





    /// <summary>
    /// Must run after emc_type is set, or the log text reads "Unknown".
    /// </summary>
    public void Constructor_Common_Init(StatusLog _status_log)
    {
        utils = new Utils();

        emc_type_str = "Unknown";
        switch (emc_type)
        {
            case EMC_TYPE.MODBUS_TCP:
                emc_type_str = "TCP";
                break;

            case EMC_TYPE.MODBUS_RTU:
                emc_type_str = "RTU";
                break;
        }

        // A shared log is written to but marked as not owned.
        if (_status_log != null)
        {
            status_log = _status_log;
            status_log_is_local = false;
            _status_log.Add("ModbusClient-" + emc_type_str + "->LogStarted->InheritedFromParent");
        }
        else
        {
            status_log = new StatusLog(name, 100);
            status_log_is_local = true;
            status_log.Add("Log Started " + emc_type_str);
        }


        modbus_client = new EasyModbus.ModbusClient();
    }






    public int SlaveAddr_Cfg_Get()
    {
        switch (emc_type)
        {
            case EMC_TYPE.MODBUS_TCP:
                return eth_cfg_form.Config_Get().slave_addr;
            case EMC_TYPE.MODBUS_RTU:
                return sd_cfg_form.Config_Get().slave_addr;
            default:
                // Reached only if emc_type is neither TCP nor RTU.
                return 1;
        }
    }



    public bool Connect(int test_reg_addr)
    {

        return Connect(0, test_reg_addr);
    }


    /// <summary>
    /// Opens the link with the settings of the config form and reads test_reg_addr once to check
    /// that the slave answers. Slave address 0 means the one in the config form. An open link is
    /// closed and opened again, so changed settings take effect. Returns false and logs the
    /// message on any failure.
    /// </summary>
    public bool Connect(int slave_addr, int test_reg_addr)
    {
        if (slave_addr == 0)
        {
            slave_addr = SlaveAddr_Cfg_Get();
        }

        try
        {
            switch (emc_type)
            {
                case EMC_TYPE.MODBUS_TCP:
                    Ethernet_Config eth_cfg = eth_cfg_form.Config_Get();
                    modbus_client.IPAddress = eth_cfg.ip_addr;
                    modbus_client.Port = eth_cfg.port_num;
                    modbus_client.ConnectionTimeout = eth_cfg.timeout_ms;
                    status_log.Add("ModbusClient-" + emc_type_str + " Connect " + eth_cfg.ip_addr + ":" + eth_cfg.port_num + ", Slave " + slave_addr);
                    break;

                case EMC_TYPE.MODBUS_RTU:
                    SerialDrv_Config sd_cfg = sd_cfg_form.Config_Get();
                    modbus_client.SerialPort = sd_cfg.comport;
                    modbus_client.Baudrate = sd_cfg.baudrate;
                    modbus_client.Parity = sd_cfg.parity;
                    modbus_client.StopBits = sd_cfg.stop_bits;
                    modbus_client.ConnectionTimeout = sd_cfg.timeout_ms;
                    status_log.Add("ModbusClient-" + emc_type_str + " Connect " + sd_cfg.comport + ", " + sd_cfg.baudrate + " " + sd_cfg.bit_protocol + ", Slave " + slave_addr);
                    break;
            }
            modbus_client.UnitIdentifier = (byte)slave_addr;

            modbus_client.Connect();

            // The test read proves the slave is there, not only the port
            modbus_client.ReadHoldingRegisters(test_reg_addr, 1);
        }
        catch (Exception ex)
        {
            status_log.Add("ModbusClient-" + emc_type_str + " " + ex.Message);
            Disconnect();
            return false;
        }
        return true;
    }


    public void Disconnect()
    {
        try
        {
            modbus_client.Disconnect();
        }
        catch (Exception ex)
        {
            status_log.Add("ModbusClient-" + emc_type_str + " " + ex.Message);
        }
    }


    /// <summary>
    /// Reads in chunks of at most 120 registers. Example: qty 250 reads 120, 120 and 10 into
    /// offsets 0, 120 and 240. registers must hold at least qty entries. On an exception, chunks
    /// already copied stay in registers and the call returns false unmasked.
    /// </summary>
    public bool ReadHoldingRegisters(int start_addr, int qty, ref int[] registers)
    {

        // this function ensures that modbus can be used with read commands greater than the 
        // 120 register limit, by reading in chunks of at most 120 registers

        try
        {
            int j = 0;
            int k;
            do
            {
                if (qty > 120)
                {
                    k = 120;
                    qty -= 120;
                }
                else
                {
                    k = qty;
                    qty = 0;
                }

                Array.Copy(modbus_client.ReadHoldingRegisters(start_addr + j, k), 0, registers, j, k);
                j += k;
            }
            while (qty > 0);
        }
        catch (Exception ex)
        {
            status_log.Add("ModbusClient-" + emc_type_str + " " + ex.Message);
            return false;
        }


        // EasyModbus returns the registers as signed 16 bit values, mask them back to unsigned 16 bit
        for (int i = 0; i < registers.Length; i++)
        {
            // Masks the whole array, not just qty entries, e.g. -1 becomes 65535.
            registers[i] = registers[i] & 0xFFFF;
        }


        return true;

    }


    public bool WriteHoldingRegisters(int start_addr, int[] values)
    {

        // mask values to 16 bit before feeding them in
        for (int i = 0; i < values.Length; i++)
        {
            // Masks the caller's array in place, e.g. 70000 becomes 4464.
            values[i] = values[i] & 0xFFFF;
        }

        try
        {
            modbus_client.WriteMultipleRegisters(start_addr, values);
            
        }
        catch (Exception ex)
        {
            status_log.Add("ModbusClient-" + emc_type_str + " " + ex.Message);
            return false;
        }
        return true;
    }


    /// <summary>
    /// Returns false and logs the message on any EasyModbus exception.
    /// </summary>
    public bool WriteSingleRegister(int addr, int value)
    {

        // mask value to 16 bit before feeding it in
        value = value & 0xFFFF;

        try
        {
            modbus_client.WriteSingleRegister(addr, value);

        }
        catch (Exception ex)
        {
            status_log.Add("ModbusClient-" + emc_type_str + " " + ex.Message);
            return false;
        }
        return true;
    }





    // Gui
    public void Gui_Show()
    {
        switch (emc_type)
        {
            case EMC_TYPE.MODBUS_TCP:
                eth_cfg_form.Gui_Show();
                break;
            // Any type other than TCP shows the serial form.
            default:
                sd_cfg_form.Gui_Show();
                break;
        }
    }



    public void Gui_Show_Log()
    {
        status_log.Gui_Show();
    }

    // Class Destructor stuffs
    /// <summary>
    /// Frees the port, then only what this instance created itself; a borrowed form or log
    /// belongs to the caller.
    /// </summary>
    private void Dispose_Local()
    {
        Disconnect();

        if (sd_cfg_form_is_local && sd_cfg_form != null) sd_cfg_form.Dispose();
        if (eth_cfg_form_is_local && eth_cfg_form != null) eth_cfg_form.Dispose();
        if (status_log_is_local && status_log != null) status_log.Dispose();
        if (utils != null) utils.Dispose();
    }

    protected virtual void Dispose(bool disposing)
    {
        if (disposing)
        {
            Dispose_Local();
        }
    }



    // Interface IDisposable
    public void Dispose()
    {
        this.Dispose(true);
        GC.SuppressFinalize(this);
    }
}
