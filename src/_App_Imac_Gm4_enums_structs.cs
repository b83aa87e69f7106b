//*******************************************************************************************************************
// STRUCS THAT CAN BE SHARED
//*******************************************************************************************************************
#region ### STRUCTS ###

public class IHP_CONTROLLER_INFO
{
    /// <summary>
    /// Each field is set to an empty string by IHP_GET_CONTROLLER_INFO_TASK_ITEM.Reset; an instance
    /// built on its own starts with every field null.
    /// </summary>
    public string unit_name;
    public string log_ver;
    public string web_ver;
    public string os_ver;
    public string slp_ver;
    public string mac_addr;
    public string ip_addr;
    public string sn;
}
#endregion


//*******************************************************************************************************************
// TASK TYPES
//*******************************************************************************************************************
#region ### TASK SPECIFIC ENUMS/STRUCTS ###

//-------------------------------------------------------------------------------------------------------------------
// Get all the iMAC2 information
//-------------------------------------------------------------------------------------------------------------------
public class IHP_GET_CONTROLLER_INFO_TASK_ITEM : Isuccess
{
    /// <summary>
    /// Both flags start false through Reset and must each be set true before success reports true.
    /// </summary>
    public bool log_ver_success;
    public bool web_ver_success;
    public IHP_CONTROLLER_INFO ctrlr_info;

    /// <summary>
    /// The getter is the AND of the two flags, so one failed read makes the whole task fail; the
    /// setter drops its value, so writing success changes nothing and callers must set
    /// log_ver_success and web_ver_success instead.
    /// </summary>
    public virtual bool success
    {
        get { return log_ver_success && web_ver_success; }
        set { }
    }

    //---------------------------------------------------------------------------------------------
    public IHP_GET_CONTROLLER_INFO_TASK_ITEM()
    {
        // ctrlr_info has to exist before Reset runs, because Reset writes its fields; calling
        // Reset first would throw a NullReferenceException.
        ctrlr_info = new IHP_CONTROLLER_INFO();
        Reset();
    } // End of IHP_GET_CONTROLLER_INFO_TASK_ITEM()

    //---------------------------------------------------------------------------------------------
    public void Reset()
    {
        // Reset clears the fields of the existing ctrlr_info rather than creating a new one, so
        // anything holding that same object sees the emptied values.
        log_ver_success = false;
        web_ver_success = false;
        ctrlr_info.unit_name = "";
        ctrlr_info.log_ver = "";
        ctrlr_info.web_ver = "";
        ctrlr_info.os_ver = "";
        ctrlr_info.slp_ver = "";
        ctrlr_info.mac_addr = "";
        ctrlr_info.ip_addr = "";
        ctrlr_info.sn = "";
    } // void Reset()
}


//-------------------------------------------------------------------------------------------------------------------
// Write the iMAC2 Web Code
//-------------------------------------------------------------------------------------------------------------------
public class IHP_IMAC2_WEB_CODE_WRITE_TASK_ITEM : Isuccess
{
    /// <summary>
    /// Backing store for success; unlike the controller info task, this value is stored and read
    /// back as written.
    /// </summary>
    bool _success;

    /// <summary>
    /// Stored exactly as passed to the constructor, with no check that the file exists.
    /// </summary>
    public string zip_path_and_filename;
    public string zip_web_version;
    public string target_web_version;

    /// <summary>
    /// Virtual, so a derived task item can compute success differently, as
    /// IHP_GET_CONTROLLER_INFO_TASK_ITEM does with its own flags.
    /// </summary>
    public virtual bool success
    {
        get
        {
            return _success;
        }
        set
        {
            _success = value;
        }
    }

    public IHP_IMAC2_WEB_CODE_WRITE_TASK_ITEM(string _zip_path_and_filename)
    {
        // success starts false and the version strings start empty, so a task that never runs
        // reads as failed with no versions.
        success = false;
        zip_path_and_filename = _zip_path_and_filename;
        zip_web_version = "";
        target_web_version = "";
    }
}


//-------------------------------------------------------------------------------------------------------------------
// Write the iMAC2 Log FPGA Code
//-------------------------------------------------------------------------------------------------------------------
public class IHP_IMAC2_LOG_CODE_WRITE_TASK_ITEM : Isuccess
{
    /// <summary>
    /// Backing store for success; stored and read back as written, the same as the web code task
    /// item.
    /// </summary>
    bool _success;

    public string zip_path_and_filename;
    public string zip_log_version;
    public string target_log_version;

    public virtual bool success
    {
        get
        {
            return _success;
        }
        set
        {
            _success = value;
        }
    }

    /// <summary>
    /// Mirrors the web code task item field for field, with log version strings in place of the web
    /// ones.
    /// </summary>
    public IHP_IMAC2_LOG_CODE_WRITE_TASK_ITEM(string _zip_path_and_filename)
    {
        success = false;
        zip_path_and_filename = _zip_path_and_filename;
        zip_log_version = "";
        target_log_version = "";
    }
}
#endregion


//*******************************************************************************************************************
// SHARED STRUCTS: OTHER
//*******************************************************************************************************************
#region ### SHARED STRUCTS ###
//-------------------------------------------------------------------------------------------------------------------
// Keep track of raw device results from 'Controller Info'
//-------------------------------------------------------------------------------------------------------------------
class IHP_Controller_Info_Raw
{
    /// <summary>
    /// These fields have no initializers, so each stays null until something assigns it.
    /// </summary>
    public string P_Unit_Name;
    public string P_FirmW_Ver;
    public string P_iMAC_Software_Ver;
    public string P_iMAC_SLP_Ver;
    public string P_Serial_Num;
    public string P_MAC_Address;
    public string P_IP_Address;
}

//-------------------------------------------------------------------------------------------------------------------
// Used for dialog confirm
//-------------------------------------------------------------------------------------------------------------------
class IHP_TableFormDialog_Data
{
    /// <summary>
    /// Chooses which kind of confirm dialog the rest of this data belongs to.
    /// </summary>
    public IHP_TF_DIALOG_TYPE dialog_type;

    // Dialog Details
    public IHP_CONTROLLER_INFO ctrlr_info;
    public string from_ver;
    public string to_ver;

    /// <summary>
    /// An output: it stays TF_BUTTON_PRESSED.NONE until the code that shows the dialog records the
    /// button pressed.
    /// </summary>
    public TF_BUTTON_PRESSED dialog_button_press;

    // Constructor
    public IHP_TableFormDialog_Data(IHP_TF_DIALOG_TYPE _dialog_type,
                                    IHP_CONTROLLER_INFO _ctrlr_info,
                                    string _from_ver,
                                    string _to_ver)
    {
        // Input Variables
        dialog_type = _dialog_type;
        // This keeps a reference to the caller's object, not a copy, so later changes made through
        // either reference show up in both.
        ctrlr_info = _ctrlr_info;
        from_ver = _from_ver;
        to_ver = _to_ver;

        // Output Variables
        dialog_button_press = TF_BUTTON_PRESSED.NONE;
    }
}
#endregion
