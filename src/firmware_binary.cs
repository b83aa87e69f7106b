using System.Linq;
using System.Windows.Forms;


//============================================================================
// This class decodes the GM4_INFO.TXT - used with application binaries
public class IGB_Gm4_Info
{

  public string bootl_ver;
  public string bootl_crc;
  public string bootl_crc_calc;
  public bool bootl_crc_ok;

  public string sn;
  public string gen;

  public string app_core_ver;
  public string app_custom_ver;
  public string app_eng_ver;
  public string app_crc;
  public string app_crc_calc;
  public bool app_crc_ok;

  /// <summary>
  /// Reset leaves this unchanged. It starts false.
  /// </summary>
  public bool app_blank;


  //----------------------------------------------------------------------------
  // Constructor
  public IGB_Gm4_Info()
  {
    Reset();
  }


  //----------------------------------------------------------------------------
  // Reset to init state - default state is blank... default CRCs are failing..
  public void Reset()
  {
    bootl_ver = "";
    bootl_crc = "";
    bootl_crc_calc = "";
    bootl_crc_ok = false;

    sn = "";
    gen = "";
    // "0" is also the value AppCrcStatus_Update writes when the CRC does not match.
    app_core_ver = "0";
    app_custom_ver = "0";
    app_eng_ver = "0";
    app_crc = "";
    app_crc_calc = "";
    app_crc_ok = false;
  }


  //----------------------------------------------------------------------------
  //  AppCrcStatus_Update  - make sure the parser has been executed first
  public void AppCrcStatus_Update()
  {
    // Ordinal, case-sensitive comparison. Example: "1A2B" and "1a2b" do not match.
    if (app_crc == app_crc_calc)
    {
      app_crc_ok = true;
    }
    else
    {
      // Zeroing the versions marks the app as invalid. Both CRC strings are kept as they were.
      app_crc_ok = false;

      // Mark invalid
      app_core_ver = "0";
      app_custom_ver = "0";
      app_eng_ver = "0";
    }
  }


  //----------------------------------------------------------------------------
  //  BootlCrcStatus_Update  - make sure the parser has been executed first
  public void BootlCrcStatus_Update()
  {
    if (bootl_crc == bootl_crc_calc)
    {
      bootl_crc_ok = true;
    }
    else
    {
      // Unlike the app check, bootl_ver is left as it was.
      bootl_crc_ok = false;
    }
  }

}







//============================================================================
// This class is a broken out firmware binary (into core/custom/eng)
// and associated GM4_INFO.TXT file
public class IGB_Gm4_Firmware_Binary_Parsed
{
  public byte[] raw_data;

  public IGB_Gm4_Info gm4_info_file;

  /// <summary>
  /// Starts false.
  /// </summary>
  public bool parse_ok;


  //----------------------------------------------------------------------------
  // Constructor
  public IGB_Gm4_Firmware_Binary_Parsed()
  {
    raw_data = null;
    gm4_info_file = null;

    // Create a new CM4_info struct to parse into
    gm4_info_file = new IGB_Gm4_Info();
    parse_ok = false;

  }
}



//============================================================================
// This class tracks a firmware update to a single target with existing info and binary that was loaded
public class IGB_Gm4_Firmware_Update_Task_Item
{
  public string binary_path_and_filename;

  public IGB_Gm4_Firmware_Binary_Parsed binary_parsed;

  public IGB_Gm4_Info gm4_info_device;

  //----------------------------------------------------------------------------
  // Constructor
  public IGB_Gm4_Firmware_Update_Task_Item(
    IGB_Gm4_Firmware_Binary_Parsed _binary_parsed)
  {
    binary_path_and_filename = "";
    binary_parsed = null;
    gm4_info_device = null;

    // Must exist
    binary_parsed = _binary_parsed;

    // Make up a new one from scratch
    gm4_info_device = new IGB_Gm4_Info();

  }
}





//============================================================================
// This class is a user dialog that performs a cycle
public class IGB_Dialog_User_GM4Cycle
{
  //----------------------------------------------------------------------------
  // Constructor
  public IGB_Dialog_User_GM4Cycle()
  {
  }
}





//============================================================================
// This class is a user dialog that performs an update
class IGB_Dialog_User_QueryUpdate
{
  public IGB_Gm4_Info gm4_info_device;
  public IGB_Gm4_Info gm4_info_file;

  public bool user_chose_yes;

  
  //----------------------------------------------------------------------------
  // Constructor
  public IGB_Dialog_User_QueryUpdate(
    IGB_Gm4_Info _gm4_info_device,
    IGB_Gm4_Info _gm4_info_file)
  {
    gm4_info_device = _gm4_info_device;
    gm4_info_file = _gm4_info_file;
    // Starts false, so a dialog the user never answered reads as no. Both info objects are held by
    // reference, not copied.
    user_chose_yes = false;
  }


  //----------------------------------------------------------------------------
  // Compare_From_To_Version - the file's versions (From) against the device's (To)
  // Core, then Custom, then Engineering decide: UPGRADE when the file's is higher
  public SW_UPDATE_VERSION_OUTCOMES Compare_From_To_Version()
  {
    // A device App that failed its CRC has its versions zeroed, so there is nothing to compare
    if (gm4_info_device.app_crc_ok == false)
    {
      return SW_UPDATE_VERSION_OUTCOMES.NO_EXISTING_APP;
    }

    string[] from_vers = { gm4_info_file.app_core_ver, gm4_info_file.app_custom_ver, gm4_info_file.app_eng_ver };
    string[] to_vers = { gm4_info_device.app_core_ver, gm4_info_device.app_custom_ver, gm4_info_device.app_eng_ver };

    for (int idx = 0; idx < from_vers.Length; idx++)
    {
      int from_ver, to_ver;
      if ((int.TryParse(from_vers[idx], out from_ver) == false) || (int.TryParse(to_vers[idx], out to_ver) == false))
      {
        return SW_UPDATE_VERSION_OUTCOMES.VERSION_ERROR;
      }
      if (from_ver > to_ver) { return SW_UPDATE_VERSION_OUTCOMES.UPGRADE; }
      if (from_ver < to_ver) { return SW_UPDATE_VERSION_OUTCOMES.DOWNGRADE; }
    }
    return SW_UPDATE_VERSION_OUTCOMES.NO_CHANGE;
  }
}
