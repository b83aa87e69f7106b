/*
 * Drives firmware updates and information reads for a networked controller over HTTP, using a
 * BackgroundWorker that runs a list of task items one after another. Each task scrapes the
 * controller's pages, reads version text from a zip file, and, for updates, asks the user to
 * confirm, uploads the zip and re-reads the controller to verify. The worker thread asks for
 * confirmation by passing dialog data through ReportProgress. It then blocks on worker_wait until
 * the ProgressChanged handler has shown the dialog, stored the button press in that same object
 * and signalled. The shared status field goes BUSY when a run starts and PASS or FAIL when the
 * worker completes, and Abort can stop the run between tasks.
 */
using System;
using System.ComponentModel;
using System.Collections;
using System.Windows.Forms;
using System.Threading;
using System.IO;
using System.Collections.Generic;
using System.Text.RegularExpressions;

public partial class ImacHttpPort : System.IDisposable
{
  /// <summary>
  /// Label passed to the log, table form and HTTP helper; built as the tool's full name plus " -
  /// Imac Http Port".
  /// </summary>
  private string name; 
  private Utils utils;
  private Utils_Progress utils_progress;
  /// <summary>
  /// Task items for the current run. Each item must implement Isuccess, because the completion
  /// handler casts every entry to it.
  /// </summary>
  private ArrayList tasks_list;
  private HttpUtils http_utils;
  private StatusLog status_log;
  private EthernetConfigForm eth_cfg_form;
  /// <summary>
  /// True only when the constructor created eth_cfg_form itself, so Dispose_Members disposes it. A
  /// form passed in by the caller is left for the caller to dispose.
  /// </summary>
  private bool eth_cfg_is_local;
  private TableForm table_form;
  /// <summary>
  /// Written by the UI-facing calls and by the worker's completion handler, and read by the worker
  /// between tasks to notice ABORT.
  /// </summary>
  private STATUS status;
  private BackgroundWorker Thread1;
  /// <summary>
  /// Created unsignalled. The worker waits on it after asking for a dialog, and the progress
  /// handler sets it once the dialog is closed, so each ReportProgress is matched by exactly one
  /// Set.
  /// </summary>
  private AutoResetEvent worker_wait;

  
  /// <summary>
  /// Raised toward the owner to pause or resume its progress display around user dialogs, and to
  /// forward configuration-change notices.
  /// </summary>
  public CallBackEvent1 callback_to_parent;

  /// <summary>
  /// Shared by both constructors and needs eth_cfg_form already assigned, since it subscribes to
  /// that form's callback. It wires the worker's three events. Cancellation stays off, so stopping
  /// is done through the ABORT status checked between tasks. Progress reporting is on because it is
  /// the channel for the confirmation dialog.
  /// </summary>
  private void Constructor_Common_Init(GlobalStruct global_struct)
  {
    status_log = new StatusLog (name, 200);
    utils = new Utils();
    utils_progress = new Utils_Progress();
    table_form = new TableForm(name);
    http_utils = new HttpUtils (name, global_struct.http_client, status_log, utils_progress);
    eth_cfg_form.callback_to_parent.add_EventHandler (new CallBackEvent1.delegate1 (CallBacks_From_Children));

    callback_to_parent = new CallBackEvent1();
    
    status_log.Add ("Create Thread");
    Thread1 = new BackgroundWorker();
    Thread1.DoWork += new DoWorkEventHandler (Thread1_DoWork);
    Thread1.RunWorkerCompleted += new RunWorkerCompletedEventHandler (Thread1_RunWorkerCompleted);
    Thread1.ProgressChanged += new ProgressChangedEventHandler (Thread1_Show_TableForm_Dialog);
    Thread1.WorkerSupportsCancellation = false;
    Thread1.WorkerReportsProgress = true;

    worker_wait = new AutoResetEvent (false);
    utils_progress.Reset (0);
    GC.KeepAlive (this);
  }

  /// <summary>
  /// Disposes each owned member once, checking for null first. The Ethernet configuration form is
  /// disposed only when this instance created it.
  /// </summary>
  private void Dispose_Members() {
      StatusLog a = status_log;
      if (a != null) ((System.IDisposable)a).Dispose();
      Utils b = utils;
      if (b != null) ((System.IDisposable)b).Dispose();
      HttpUtils c = http_utils;
      if (c != null) ((System.IDisposable)c).Dispose();
      TableForm d = table_form;
      if (d != null) ((System.IDisposable)d).Dispose();
      Utils_Progress e = utils_progress;
      if (e != null) ((System.IDisposable)e).Dispose();
      AutoResetEvent f = worker_wait;
      if (f != null) ((System.IDisposable)f).Dispose();
      if (eth_cfg_is_local == true) {
        EthernetConfigForm g = eth_cfg_form;
        if (g != null) ((System.IDisposable)g).Dispose();
      }
      BackgroundWorker h = Thread1;
      if (h != null) ((System.IDisposable)h).Dispose();
      GC.KeepAlive (this);
  }

  /// <summary>
  /// The home page shows its version after the words "Web Interface Version", e.g.
  /// "Web Interface Version: 1.05" or "Web Interface Version&lt;/td&gt;&lt;td&gt;v1.05" gives "1.05".
  /// Spaces, ':' and tags between the words and the number are passed over. "" when there is none.
  /// </summary>
  public string Imac2_WebPageData_WebInterfaceVersion_Extract(string data)
  {
      // The pattern is case-insensitive and tolerates an optional 'v'. For "web interface version:
      // <b>v2.3.1</b>" it passes the spaces, the ':' and the "<b>" tag, and group 1 captures
      // "2.3.1".
      Match match = Regex.Match (data, @"Web\s*Interface\s*Version(?:\s|:|<[^>]*>)*v?(\d+(?:\.\d+)*)", RegexOptions.IgnoreCase);
      if (match.Success == false)
      {
        status_log.Add ("ERROR - No Web Interface Version found");
        return "";
      }

      GC.KeepAlive (this);
      return match.Groups[1].Value;
  }

  /// <summary>
  /// deviceinfo.cgi answers in plain text, one field a line as NAME=value, e.g. "P_FirmW_Ver=2.10".
  /// Lines without '=' are skipped, and a field the page does not carry is left "".
  /// </summary>
  internal IHP_Controller_Info_Raw Imac2_WebPageData_ControllerInfo_Extract(string data)
  {
      IHP_Controller_Info_Raw raw_info = new IHP_Controller_Info_Raw();
      Dictionary<string, string> fields = new Dictionary<string, string>();

      // The split breaks on both CR and LF and drops empty entries, so CRLF, LF and blank lines
      // all work. Each remaining line is split at its first '=' only, so a value may itself
      // contain '='.
      foreach (string line in data.Split (new char[] { '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries))
      {
        int idx = line.IndexOf ('=');
        // idx > 0 also skips a line that starts with '=', since its name would be empty. When a
        // name repeats, the later line overwrites the earlier one.
        if (idx > 0)
          fields[line.Substring (0, idx).Trim()] = line.Substring (idx + 1).Trim();
      }

      // A local function so it can read the fields dictionary and log each missing name on its
      // own.
      string Field_Get(string field_name)
      {
        string value;
        if (fields.TryGetValue (field_name, out value) == false)
        {
          status_log.Add ("ERROR - " + field_name + " missing");
          return "";
        }
        return value;
      }

      raw_info.P_Unit_Name = Field_Get ("P_Unit_Name");
      raw_info.P_FirmW_Ver = Field_Get ("P_FirmW_Ver");
      raw_info.P_iMAC_Software_Ver = Field_Get ("P_iMAC_Software_Ver");
      raw_info.P_iMAC_SLP_Ver = Field_Get ("P_iMAC_SLP_Ver");
      raw_info.P_Serial_Num = Field_Get ("P_Serial_Num");
      raw_info.P_MAC_Address = Field_Get ("P_MAC_Address");
      raw_info.P_IP_Address = Field_Get ("P_IP_Address");

      GC.KeepAlive (this);
      return raw_info;
  }

  /// <summary>
  /// A website zip holds the pages the controller serves. Its version is the one its home page
  /// (the first "index.html" or "index.htm", in any folder) shows, read the way the controller's
  /// own home page is read. "" when the file is missing, is not a zip, or has no such version.
  /// </summary>
  public string Imac2_Fw_ZipFile_WebsiteVersion_Extract(string zip_path_and_filename)
  {
      string version = "";

      status_log.Add ("Imac2_Fw_ZipFile_WebsiteVersion_Extract() " + zip_path_and_filename);
      try
      {
        // ZipFile.Read throws for a missing or non-zip file. The catch below turns that into an
        // empty version and a log entry.
        using (Ionic.Zip.ZipFile zip_file = Ionic.Zip.ZipFile.Read (zip_path_and_filename))
        {
          foreach (Ionic.Zip.ZipEntry entry in zip_file)
          {
            // Only the file-name part is compared, and in lower case, so "site/Index.HTML" matches
            // while folders are ignored.
            string entry_name = Path.GetFileName (entry.FileName).ToLower();
            if (entry.IsDirectory || (entry_name != "index.html" && entry_name != "index.htm"))
              continue;

            using (StreamReader reader = new StreamReader (entry.OpenReader()))
              version = Imac2_WebPageData_WebInterfaceVersion_Extract (reader.ReadToEnd());
            // Stops at the first index page in the zip's entry order, even if that page yields "".
            // A later index page is never tried.
            break;
          }
        }
      }
      catch (Exception ex)
      {
        status_log.Add ("ERROR - " + ex.Message);
        version = "";
      }

      GC.KeepAlive (this);
      return version;
  }

  /// <summary>
  /// A logger zip carries its version in a text entry "version.txt" (the first, in any folder)
  /// holding the number alone, e.g. "2.10": the text the controller then reports as P_FirmW_Ver.
  /// "" when the file is missing, is not a zip, or has no such entry.
  /// </summary>
  public string Imac2_Fw_ZipFile_LoggerVersion_Extract(string zip_path_and_filename)
  {
      string version = "";

      status_log.Add ("Imac2_Fw_ZipFile_LoggerVersion_Extract() " + zip_path_and_filename);
      try
      {
        using (Ionic.Zip.ZipFile zip_file = Ionic.Zip.ZipFile.Read (zip_path_and_filename))
        {
          foreach (Ionic.Zip.ZipEntry entry in zip_file)
          {
            if (entry.IsDirectory || Path.GetFileName (entry.FileName).ToLower() != "version.txt")
              continue;

            using (StreamReader reader = new StreamReader (entry.OpenReader()))
              version = reader.ReadToEnd().Trim();
            // Only the first version.txt is read. Trim strips the trailing newline, so "2.10\r\n"
            // becomes "2.10".
            break;
          }
        }
      }
      catch (Exception ex)
      {
        status_log.Add ("ERROR - " + ex.Message);
        version = "";
      }

      // Accepts only dot-separated digits. "2.10" passes, while "v2.10" or "2.10 beta" becomes "".
      // This check also runs after a caught exception, so that case logs both errors.
      if (Regex.IsMatch (version, @"^\d+(\.\d+)*$") == false)
      {
        status_log.Add ("ERROR - No Logger version found");
        version = "";
      }

      GC.KeepAlive (this);
      return version;
  }

  /// <summary>
  /// Compares the version numbers at the end of two labels such as "Website v1.05" and
  /// "Website v1.10", part by part as whole numbers (1.10 is above 1.9, a missing part counts as 0).
  /// Returns 1 when to_ver is newer (update), 0 when they are equal, -1 when to_ver is older
  /// (downgrade), and 2 when either label ends in no version number.
  /// </summary>
  public int WebLogVersion_Compare(string from_ver, string to_ver)
  {
      // Each label's trailing number is taken. "Website v1.05" gives "1.05", and "Website v" (an
      // empty version) fails to match, which returns 2.
      Match from_match = Regex.Match (from_ver, @"(\d+(?:\.\d+)*)\s*$");
      Match to_match = Regex.Match (to_ver, @"(\d+(?:\.\d+)*)\s*$");
      if (from_match.Success == false || to_match.Success == false)
        return 2;

      string[] from_parts = from_match.Groups[1].Value.Split ('.');
      string[] to_parts = to_match.Groups[1].Value.Split ('.');
      int parts_qty = Math.Max (from_parts.Length, to_parts.Length);

      // Parts are compared left to right as numbers. For "1.05" vs "1.10", part 0 is 1 vs 1 and
      // part 1 is 5 vs 10, so the result is 1. For "1.2" vs "1.2.0", the missing third part of
      // from counts as 0, giving 0.
      for (int i = 0; i < parts_qty; i++)
      {
        long from_num = 0;
        long to_num = 0;
        // TryParse fails only when a digit run is too large for a long; such a version is treated
        // as unreadable and gives 2.
        if (i < from_parts.Length && long.TryParse (from_parts[i], out from_num) == false)
          return 2;
        if (i < to_parts.Length && long.TryParse (to_parts[i], out to_num) == false)
          return 2;

        if (to_num > from_num)
          return 1;
        if (to_num < from_num)
          return -1;
      }

      GC.KeepAlive (this);
      return 0;
  }

  /// <summary>
  /// Reads the controller in up to 3 attempts, waiting 1 s before each retry. Each attempt scrapes
  /// the home page for the web interface version and deviceinfo.cgi for the logger version and unit
  /// details, with cache busting so a page cached before an update is not reused. The loop ends
  /// early once task_item.success is true. The fields are copied into task_item.ctrlr_info, which
  /// callers read afterwards.
  /// </summary>
  [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
  private bool Task_ControllerInfo_Get(IHP_GET_CONTROLLER_INFO_TASK_ITEM task_item)
  {
      string data = "";
      Ethernet_Config eth_cfg;
      IHP_CONTROLLER_INFO ctrlr_info;
      IHP_Controller_Info_Raw raw_info;
      int repeat_cnt;

      status_log.Add ("");
      status_log.Add("Task_ControllerInfo_Get()");
      status_log.Add("-------------------------");
      ctrlr_info = (task_item.ctrlr_info);
      eth_cfg = eth_cfg_form.Config_Get();

      repeat_cnt = 3;
      do
      {
        // Each attempt begins from a reset item, so its success flags reflect only this attempt's
        // scrapes.
        task_item.Reset();
        if (repeat_cnt != 3)
        {
          Thread.Sleep(1000);
          status_log.Add("RETRYING");
        }

        System.Uri uri1 = new System.Uri("http://" + eth_cfg.ip_addr);
        data = "";
        // The home page sits at the root of the configured address. A failed scrape is only
        // logged, so the deviceinfo.cgi read below still runs in the same attempt.
        if (http_utils.WebPage_Scrape(uri1, eth_cfg.timeout_ms, HU_ADD_CACHE_BUSTING.YES, ref data) == true)
        {
            ctrlr_info.web_ver = Imac2_WebPageData_WebInterfaceVersion_Extract(data);
            task_item.web_ver_success = true;
        }
        else
        {
            status_log.Add("ERROR - Scrape Web Version");
        }

        string page_name1 = "/cgi-bin/deviceinfo.cgi";
        System.Uri uri2 = new System.Uri("http://" + eth_cfg.ip_addr + page_name1);
        data = "";
        if (http_utils.WebPage_Scrape(uri2, eth_cfg.timeout_ms, HU_ADD_CACHE_BUSTING.YES, ref data) == true)
        {
            raw_info = Imac2_WebPageData_ControllerInfo_Extract(data);
            ctrlr_info.unit_name = raw_info.P_Unit_Name;
            ctrlr_info.log_ver = raw_info.P_FirmW_Ver;
            ctrlr_info.os_ver = raw_info.P_iMAC_Software_Ver;
            ctrlr_info.slp_ver = raw_info.P_iMAC_SLP_Ver;
            ctrlr_info.sn = raw_info.P_Serial_Num;
            ctrlr_info.mac_addr = raw_info.P_MAC_Address;
            ctrlr_info.ip_addr = raw_info.P_IP_Address;
            task_item.log_ver_success = true;
        }
        else
        {
            status_log.Add("ERROR - Scrape Log Version");
        }

        if (task_item.success)
            break;

        repeat_cnt--;
      }
      while (repeat_cnt != 0);

      return task_item.success;
  }

  /// <summary>
  /// Website update sequence: read the zip's version, read the controller, ask the user, upload,
  /// then re-read and compare. A false result at any step returns false and leaves
  /// task_item.success false. The zip version is stored on the item before it is checked, so the
  /// caller can see "" when the zip has none.
  /// </summary>
  [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
  private bool Task_Imac2WebCodeWrite(IHP_IMAC2_WEB_CODE_WRITE_TASK_ITEM task_item)
  {
      string zip_web_version;

      task_item.success = false;

      status_log.Add ("");
      status_log.Add("Task_Imac2WebCodeWrite()");
      status_log.Add("------------------------");

      // Sets up the progress helper for this task and makes a first step before any network work.
      utils_progress.Reset(90);           //percentage
      utils_progress.Increment();   //10% 

      zip_web_version = Imac2_Fw_ZipFile_WebsiteVersion_Extract(task_item.zip_path_and_filename);
      task_item.zip_web_version = zip_web_version;
      if (zip_web_version == "")
      {
          return false;
      }

      IHP_GET_CONTROLLER_INFO_TASK_ITEM ctrlr_info_task_item = new IHP_GET_CONTROLLER_INFO_TASK_ITEM();
      if (!Task_ControllerInfo_Get(ctrlr_info_task_item))
      {
          return false;
      }

      //1. ask user
      string from_ver = "Website v" + ctrlr_info_task_item.ctrlr_info.web_ver;
      string to_ver = "Website v" + task_item.zip_web_version;
      if (WebLogUpdate_AskUserToConfirm (ctrlr_info_task_item, from_ver, to_ver) == false)
        return false;

      //2. upload firmware
      Ethernet_Config eth_cfg = eth_cfg_form.Config_Get();
      status_log.Add ("IP Addr: " + eth_cfg.ip_addr);
      string page_name = "/update_firmware/website_upload.cgi";
      System.Uri uri = new System.Uri ("http://" + eth_cfg.ip_addr + page_name);
      // Failures are not ignored here, so any upload error ends the task. The timeout is the
      // configured one plus 9 s to allow for the transfer.
      if (http_utils.Http_File_UploadAsync(uri, task_item.zip_path_and_filename, "production:Update", eth_cfg.timeout_ms + 9000, HU_IGNORE_FAILURE.NONE) == false)
        return false;

      utils_progress.Increment();   //10% 

      status_log.Add ("Verify.....");
      ctrlr_info_task_item.Reset();
      // Verifies through a fresh read of the controller. Success needs the web version shown after
      // the upload to equal the zip's version exactly as text, so "1.05" against "1.5" counts as a
      // failure.
      if (Task_ControllerInfo_Get (ctrlr_info_task_item) == true)
      {
        task_item.target_web_version = ctrlr_info_task_item.ctrlr_info.web_ver;

        status_log.Add ("Zip    v" + task_item.zip_web_version);
        status_log.Add ("Target v" + task_item.target_web_version);

        if (task_item.target_web_version == task_item.zip_web_version)
        {
          task_item.success = true;
          utils_progress.ForceComplete();
        }
      }

      return task_item.success;
  }

  /// <summary>
  /// Logger update, following the same sequence as the website update. It differs in the version
  /// source (version.txt), the upload page, a longer upload timeout, and a fixed wait for the
  /// controller to restart before verifying.
  /// </summary>
  [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
  private bool Task_Imac2LogCodeWrite(IHP_IMAC2_LOG_CODE_WRITE_TASK_ITEM task_item)
  {
      int i = 0;
      string zip_log_version;

      task_item.success = false;

      status_log.Add ("");
      status_log.Add("Task_Imac2LogCodeWrite()");
      status_log.Add("------------------------");

      utils_progress.Reset(250);
      utils_progress.Increment();   //10% 

      zip_log_version = Imac2_Fw_ZipFile_LoggerVersion_Extract(task_item.zip_path_and_filename);
      task_item.zip_log_version = zip_log_version;
      if (zip_log_version == "")
      {
          return false;
      }

      IHP_GET_CONTROLLER_INFO_TASK_ITEM ctrlr_info_task_item = new IHP_GET_CONTROLLER_INFO_TASK_ITEM();
      if (!Task_ControllerInfo_Get(ctrlr_info_task_item))
      {
          return false;
      }

      //1.1 ask user
      string from_ver = "Logger v" + ctrlr_info_task_item.ctrlr_info.log_ver;
      string to_ver = "Logger v" + task_item.zip_log_version;
      if (WebLogUpdate_AskUserToConfirm (ctrlr_info_task_item, from_ver, to_ver) == false)
        return false;

      //2. upload firmware
      Ethernet_Config eth_cfg = eth_cfg_form.Config_Get();

      status_log.Add ("IP Addr: " + eth_cfg.ip_addr);
      string page_name = "/update_firmware/upload.cgi";
      System.Uri uri = new System.Uri ("http://" + eth_cfg.ip_addr + page_name);
      // A request timeout is tolerated here, so a connection that stops answering during the
      // upload does not by itself fail the task. The verification after the restart wait decides
      // the result.
      if (http_utils.Http_File_UploadAsync(uri, task_item.zip_path_and_filename, "production:Update", eth_cfg.timeout_ms + 15000, HU_IGNORE_FAILURE.REQUEST_TIMEOUT) == false)
        return false;

      status_log.Add ("Wait for Device Reboot");
      // 100 passes of 100 ms give about 10 s of waiting, stepping the progress display once per
      // pass.
      i = 100;
      do
      {
        Thread.Sleep(100);
        utils_progress.Increment();
        i--;
      }
      while (i > 0);

      status_log.Add ("Verify.....");
      ctrlr_info_task_item.Reset();
      if (Task_ControllerInfo_Get (ctrlr_info_task_item) == true)
      {
        task_item.target_log_version = ctrlr_info_task_item.ctrlr_info.log_ver;

        status_log.Add ("Zip    v" + task_item.zip_log_version);
        status_log.Add ("Target v" + task_item.target_log_version);

        // Success needs the restarted controller's P_FirmW_Ver to equal the version.txt text
        // exactly.
        if (task_item.target_log_version == task_item.zip_log_version)
        {
          task_item.success = true;
          utils_progress.ForceComplete();
        }
      }

      return task_item.success;
  }

  /// <summary>
  /// Runs on the worker thread. It pauses the owner's progress display, hands the dialog data to
  /// the ProgressChanged handler through ReportProgress, and blocks until that handler signals
  /// worker_wait. It then reads the button the handler stored in the same dialog_data object. Only
  /// the first button ("Yes (Continue)") gives true.
  /// </summary>
  [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
  private bool WebLogUpdate_AskUserToConfirm(IHP_GET_CONTROLLER_INFO_TASK_ITEM task_item, string from_ver, string to_ver)
  {
      status_log.Add("Query User...", STATUSLOG_LABEL_TYPE.GENERAL);
      callback_to_parent.raise_EventHandler(GENERAL_CALLBACK_CMD.PROGRESS_INDICATION_PAUSE);

      IHP_TableFormDialog_Data dialog_data = new IHP_TableFormDialog_Data (IHP_TF_DIALOG_TYPE.IMAC2_WEBLOG_UPDATE_USER_QUERY,
                                                                          task_item.ctrlr_info, from_ver, to_ver);
      Thread1.ReportProgress (0, dialog_data);
      worker_wait.WaitOne();
      callback_to_parent.raise_EventHandler(GENERAL_CALLBACK_CMD.PROGRESS_INDICATION_CONTINUE);

      if (dialog_data.dialog_button_press == TF_BUTTON_PRESSED.BUTTON_1)
        return true;

      return false;

  }

  /// <summary>
  /// Builds a two-column, eight-row confirmation table and shows it modally. The header wording
  /// comes from the version comparison, and the default branch covers the result 2. The pressed
  /// button is written back into tf_dialog_data for the waiting worker.
  /// </summary>
  private void WebLogUpdate_AskUserToConfirm_Dialog(IHP_TableFormDialog_Data tf_dialog_data)
  {
    string[] controller_params = new string[8];
    string[] grid_headings = new string[2] { "Yes (Continue)", "NO (Abort)" };

    table_form.Form_DisplayName_Update ("Are you sure you wish to continue?");
    table_form.Buttons_Set (grid_headings);

    //header
    int ver_comparison_rslt = WebLogVersion_Compare (tf_dialog_data.from_ver, tf_dialog_data.to_ver);

    switch (ver_comparison_rslt)
    {
      case -1:
        table_form.Textbox_Header_Set ("DOWNGRADE the Controller below......");
        break;

      case 0:
        table_form.Textbox_Header_Set ("The Controller below ALREADY contains this version...");
        break;

      case 1:
        table_form.Textbox_Header_Set ("UPDATE the Controller below......");
        break;

      default:
        table_form.Textbox_Header_Set ("ERROR evaluating versions......");
        break;
    }

    table_form.Columns_HeaderVisible (false);
    table_form.Columns_RemoveAll();
    table_form.Columns_Add_TextBox ("Parameter", 100);
    table_form.Columns_Add_TextBox ("Value", 250);

    IHP_CONTROLLER_INFO ctrlr_info = tf_dialog_data.ctrlr_info;
    string ip_addr = ctrlr_info.ip_addr;
    Ethernet_Config cfg_port = eth_cfg_form.Config_Get();
    if (ctrlr_info.ip_addr != cfg_port.ip_addr)
      ip_addr += " (via " + cfg_port.ip_addr + ")";

    grid_headings = new string[8];
    grid_headings[0] = "Unit Name";
    grid_headings[1] = "IP Address";
    grid_headings[2] = "S/N";
    grid_headings[3] = "MAC Addr";
    grid_headings[4] = "SLP Code";
    // Row 5 is left empty in both columns as a spacer before the two version rows.
    grid_headings[5] = "";
    grid_headings[6] = "FROM version";
    grid_headings[7] = "TO version";
    table_form.Cell_Set_MultipleRows (grid_headings, 0, 0);   //  (0,0) = Row 0, Col 0

    controller_params[0] = ctrlr_info.unit_name;
    controller_params[1] = ip_addr;
    controller_params[2] = ctrlr_info.sn;
    controller_params[3] = ctrlr_info.mac_addr;
    controller_params[4] = ctrlr_info.slp_ver;
    controller_params[5] = "";
    controller_params[6] = tf_dialog_data.from_ver;
    controller_params[7] = tf_dialog_data.to_ver;
    table_form.Cell_Set_MultipleRows (controller_params, 0, 1);   //  (0,1) = Row 0, Col 1

    tf_dialog_data.dialog_button_press = table_form.Dialog();
    GC.KeepAlive (this);
  }

  /// <summary>
  /// Runs the tasks in list order. Each item is dispatched by its exact runtime type, so a subclass
  /// or an unknown type is skipped without error. The loop stops at the first task that returns
  /// false, or after a task once status is ABORT. A task that is already running is never
  /// interrupted. Each task records its own success on its item for the completion handler.
  /// </summary>
  private void Thread1_DoWork(object sender, DoWorkEventArgs e)
  {
    status_log.Add("..Thread1_DoWork()");

    try
    {
      foreach (object ListObj in tasks_list)
      {
        {
          status_log.Add("");
          if ((ListObj.GetType() == typeof(IHP_GET_CONTROLLER_INFO_TASK_ITEM)))
          {        
              IHP_GET_CONTROLLER_INFO_TASK_ITEM task_item;
              task_item = (ListObj as IHP_GET_CONTROLLER_INFO_TASK_ITEM);
              if (Task_ControllerInfo_Get(task_item) == false)
              {
                GC.KeepAlive(this);
                break;
              }
          }
            
          if ((ListObj.GetType() == typeof(IHP_IMAC2_WEB_CODE_WRITE_TASK_ITEM)))
          {
              IHP_IMAC2_WEB_CODE_WRITE_TASK_ITEM task_item;
              task_item = (ListObj as IHP_IMAC2_WEB_CODE_WRITE_TASK_ITEM);
              if (Task_Imac2WebCodeWrite(task_item) == false)
              {
                GC.KeepAlive(this);
                break;
              }
          }
            
          if ((ListObj.GetType() == typeof(IHP_IMAC2_LOG_CODE_WRITE_TASK_ITEM)))
          {        
              IHP_IMAC2_LOG_CODE_WRITE_TASK_ITEM task_item;
              task_item = (ListObj as IHP_IMAC2_LOG_CODE_WRITE_TASK_ITEM);
              if (Task_Imac2LogCodeWrite(task_item) == false)
              {
                GC.KeepAlive(this);
                break;
              }
          }

          if (status == STATUS.ABORT)
          {
            GC.KeepAlive(this);
            break;
          }
        }
      }
    }
    finally
    {
      status_log.Add("");
    }

    GC.KeepAlive(this);
  }

  /// <summary>
  /// Raised through ReportProgress, and the worker blocks until worker_wait is set here. Set is
  /// called whatever the dialog type, so a request of another type still releases the worker.
  /// </summary>
  private void Thread1_Show_TableForm_Dialog(object sender, System.ComponentModel.ProgressChangedEventArgs e)
  {
      IHP_TableFormDialog_Data tf_dialog_data = e.UserState as IHP_TableFormDialog_Data;
      if ((tf_dialog_data.dialog_type == IHP_TF_DIALOG_TYPE.IMAC2_WEBLOG_UPDATE_USER_QUERY))
        WebLogUpdate_AskUserToConfirm_Dialog (tf_dialog_data);

      worker_wait.Set();

      GC.KeepAlive (this);
  }

  /// <summary>
  /// A non-null e.Error means DoWork threw, and the run fails. Otherwise the run passes only if
  /// every item in tasks_list, including any left unrun after an early stop, reports success. The
  /// result replaces whatever status held before, ABORT included.
  /// </summary>
  private void Thread1_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
  {
      status_log.Add("..Thread1_RunWorkerCompleted()");

      if (e.Error != null)
      {
          MessageBox.Show("An exception occured in ImacHttpPort::Thread1_DoWork", "Exception", MessageBoxButtons.OK, MessageBoxIcon.Error);
          status = STATUS.FAIL;
      }
      else
      {
        foreach (Isuccess task_item in tasks_list)
        {
          if (task_item.success == false)
          {
            status = STATUS.FAIL;
            GC.KeepAlive(this);
            return;
          }
        }
        status = STATUS.PASS;
      }
  }

  /// <summary>
  /// Marks the port busy and starts the worker with whatever tasks_list already holds.
  /// </summary>
  private void Thread_Start()
  {
    status_log.Add("..Thread_Start()");

    status = STATUS.BUSY;
    Thread1.RunWorkerAsync();
    GC.KeepAlive(this);
  }

  /// <summary>
  /// Uses a configuration form owned by the caller; this instance subscribes to it but does not
  /// dispose it.
  /// </summary>
  public ImacHttpPort (GlobalStruct global_struct, EthernetConfigForm _eth_cfg_form)
  {
    name = global_struct.tool_name_full + " - Imac Http Port";
    eth_cfg_is_local = false;
    eth_cfg_form = _eth_cfg_form;
    Constructor_Common_Init (global_struct);
  }

  public ImacHttpPort(GlobalStruct global_struct)
  {
    name = global_struct.tool_name_full + " - Imac Http Port";
    eth_cfg_is_local = true;

    string name2 = name;
    eth_cfg_form = new EthernetConfigForm(name2, new Ethernet_Config("10.1.1.10", 80, 1, 1000), ETHERNET_CFG_LOCKS.IP_ADDRESS | ETHERNET_CFG_LOCKS.PORT);

    Constructor_Common_Init(global_struct);
  }

  public void Gui_Show_Log()
  {
    this.status_log.Gui_Show();
    GC.KeepAlive(this);
  }

  public void Gui_Show_Port()
  {
    this.eth_cfg_form.Gui_Show();
    GC.KeepAlive(this);
  }

  /// <summary>
  /// Wraps one task item in a new list. RunWorkerAsync throws InvalidOperationException if a
  /// previous run is still in progress.
  /// </summary>
  public void Tasks_Execute (object single_task)
  {
    this.status_log.Add("..Tasks_Execute(single_task)");

    utils_progress.Reset(0);
    GC.KeepAlive(this);
    tasks_list = new ArrayList();
    tasks_list.Add(single_task);
    status = STATUS.BUSY;
    Thread1.RunWorkerAsync();
    GC.KeepAlive(this);
  }

  /// <summary>
  /// Keeps a reference to the caller's list, so the success flags and versions each task writes can
  /// be read from the caller's own items afterwards.
  /// </summary>
  public void Tasks_Execute(ArrayList _tasks_list)
  {
    this.status_log.Add("..Tasks_Execute(_tasks_list)");

    utils_progress.Reset(0);
    GC.KeepAlive(this);
    
    tasks_list = _tasks_list;
    status = STATUS.BUSY;
    Thread1.RunWorkerAsync();
    GC.KeepAlive(this);
  }

  /// <summary>
  /// ABORT and BUSY, and any other value, are both reported as BUSY. Callers therefore see BUSY
  /// until the completion handler sets PASS or FAIL.
  /// </summary>
  public STATUS Status()
  {
    switch (status)
    {
      case STATUS.IDLE:
          return STATUS.IDLE;
      case STATUS.PASS:
          return STATUS.PASS;
      case STATUS.FAIL:
          return STATUS.FAIL;
      default:
          return STATUS.BUSY;
    }
  }

  public void Reset()
  {
    utils_progress.Reset(0);
    GC.KeepAlive(this);
  }

  /// <summary>
  /// Only sets the flag. The worker checks it after each task, so the current upload or read
  /// finishes first.
  /// </summary>
  public void Abort()
  {
    status = STATUS.ABORT;
  }

  public int Progress()
  {
    int retval = utils_progress.Progress_Get();
    GC.KeepAlive(this);
    return retval;
  }

  public string Basic_Port_Info()
  {
      string port_text = ", iMAC Http Port";
      string string_ret = (eth_cfg_form.Basic_Port_Info() + port_text);
      GC.KeepAlive(this);
      return string_ret;
  }

  /// <summary>
  /// Forwards only the CONFIG_OR_STATUS_CHANGED command from the configuration form. Every other
  /// object it receives is ignored.
  /// </summary>
  public void CallBacks_From_Children(object obj)  //call back from eth_cfg_form
  {
    if(obj.GetType() == typeof(ETH_CFG_CALLBACK_CMD) && (ETH_CFG_CALLBACK_CMD)obj == ETH_CFG_CALLBACK_CMD.CONFIG_OR_STATUS_CHANGED)
      callback_to_parent.raise_EventHandler (ETH_CFG_CALLBACK_CMD.CONFIG_OR_STATUS_CHANGED);

    GC.KeepAlive (this);
  }

  /// <summary>
  /// Releases members only when disposing is true. There is no finalizer, so nothing is released on
  /// the false path.
  /// </summary>
  protected virtual void Dispose(bool disposing)
  {
    if (disposing)
      Dispose_Members();
  }

  public void Dispose()
  {
    Dispose (true);
    GC.SuppressFinalize (this);
    GC.KeepAlive (this);
  }

}
