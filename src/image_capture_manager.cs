/*
 * Puts a small camera picture box on each registered form and gives every box one shared
 * right-click menu. Client_Add builds the box, attaches the menu and records an ICM_Client. When a
 * menu item is clicked, WhichClientCausedEvent maps the clicked box back to its client. Open
 * Capture Manager shows the single ImageCaptureForm, and Browse opens Explorer at a per-client
 * captures folder under local app data. Dispose frees the form and the log that all clients share.
 */
using System;
using System.Collections.Generic;

using System.Windows.Forms;
using System.Drawing;

using dordaTo;


public class ICD_CONST
{
  public const String CAM_IMAGE_FILE = "camera_framed_black_24x24";
  /// <summary>
  /// Size is a struct, so it can't be const; static readonly gives one shared value instead.
  /// </summary>
  public readonly static Size CAM_IMAGE_TARGET_SIZE = new Size(30, 30);
  public const string CAPTURES_SUB_PATH = "Image Captures";
}





/// <summary>
/// One registered form; cam_ptb is kept so that a menu click can be traced back to this client by
/// reference.
/// </summary>
public class ICM_Client
{
  public string name;
  public Form form;
  public Custom_PictureBox cam_ptb;
  public Custom_Tooltip tooltip;

  public StatusLog status_log;

  //----------------------------------------------------------------------------
  // Constructor
  public ICM_Client(
    string _name,
    Form _form,
    Custom_PictureBox _cam_ptb,
    StatusLog _status_log)
  {
    this.name = _name;
    this.form = _form;
    this.cam_ptb = _cam_ptb;

    this.tooltip = new Custom_Tooltip();
    this.tooltip.SetToolTip(_cam_ptb, "Hello");

    // Transfer status logger
    this.status_log = _status_log;

    // The form must exist here: FindForm gives null for a control that is not yet on a form, and
    // form.Text would then throw.
    _status_log.Add("Client Form = " + form.Text);

    status_log.Add("cam_ptb size W:" + cam_ptb.Width + " H:" + cam_ptb.Height);


    GC.KeepAlive(this);
  }
};





public class ImageCaptureManager : IDisposable
{
  dordaTo.ImageCaptureForm img_cap_form;
  StatusLog status_log;

  public List<ICM_Client> clients;
  /// <summary>
  /// One strip serves every client, so a handler can't tell the client from the item alone and must
  /// look at the strip's SourceControl.
  /// </summary>
  public RightClickMenu menu;



  //----------------------------------------------------------------------------
  // Constructor
  public ImageCaptureManager()
  {
    status_log = new StatusLog("ImageCaptureManager", 200);
    clients = new List<ICM_Client>();

    // Make right click menu
    menu = new RightClickMenu();

    EventHandler Gui_Show_Handler;
    EventHandler Explorer_Show_Handler;
    EventHandler Help_Show_Handler;

    Gui_Show_Handler = new EventHandler(Gui_Show);
    menu.Item_Add("Open Capture Manager", Gui_Show_Handler);

    // Bring up a file browser to the target location
    Explorer_Show_Handler = new EventHandler(Explorer_Show);
    menu.Item_Add("Browse this tools captures", Explorer_Show_Handler);

    Help_Show_Handler = new EventHandler(Help_Show);
    menu.Item_Add("Help", Help_Show_Handler);





    // One instance serves all clients; its closing handler only hides it when the user closes it,
    // so Gui_Show can show it again.
    img_cap_form = new ImageCaptureForm();
  }




  //----------------------------------------------------------------------------
  // Dispose handler
  // Class is complete, free everything in here
  protected virtual void Dispose(bool disposing)
  {
    if (disposing)
    {
      // If disposing equals true, dispose all managed
      // and unmanaged resources.

      // Free Managed Objects Here
      if (img_cap_form != null)
        img_cap_form.Dispose();

      // The form goes first and saves its settings as it is disposed; clients still hold this same
      // log, so they must not log after this.
      if (status_log != null)
        status_log.Dispose();

      GC.KeepAlive(this);
    }
  }


  //----------------------------------------------------------------------------
  // Dispose  (INTERFACE IMPLEMENTATION)
  public void Dispose()
  {
    Dispose(true);
    // This object will be cleaned up by the Dispose method.
    // Therefore, you should call GC.SupressFinalize to
    // take this object off the finalization queue
    // and prevent finalization code for this object
    // from executing a second time.
    GC.SuppressFinalize(this);
    GC.KeepAlive(this);
  }



  //------------------------------------------------------------------------------------
  // ImageCaptureManager::Client_Add()
  //------------------------------------------------------------------------------------
  public void Client_Add(
    string name, 
    TableLayoutPanel tlp,
    int row,
    int col,
    int row_span,
    int col_span)
  {
    Custom_PictureBox cam_ptb;

    // Places the box in a table cell with the given spans; the other overload places it at a point
    // on any canvas.
    cam_ptb = new Custom_PictureBox(
      "CSM_MSVS_Library",
      ICD_CONST.CAM_IMAGE_FILE,
      tlp,
      row,
      col,
      row_span,
      col_span,
      ICD_CONST.CAM_IMAGE_TARGET_SIZE);
    
    this.menu.Control_Attach(cam_ptb);

    Form form = tlp.FindForm();

    clients.Add(new ICM_Client(name, form, cam_ptb, status_log));

    // End
    GC.KeepAlive(this);

  }


  //------------------------------------------------------------------------------------
  // ImageCaptureManager::Client_Add()
  //------------------------------------------------------------------------------------
  public void Client_Add(
    string name,
    object canvas,
    Point location)
  {
    Custom_PictureBox cam_ptb;

    cam_ptb = new Custom_PictureBox(
      "CSM_MSVS_Library",
      ICD_CONST.CAM_IMAGE_FILE,
      canvas,
      location,
      ICD_CONST.CAM_IMAGE_TARGET_SIZE);

    this.menu.Control_Attach(cam_ptb);

    // canvas must be a Control: as gives null otherwise, and FindForm would then throw.
    Form form = (canvas as Control).FindForm();

    clients.Add(new ICM_Client(name, form, cam_ptb, status_log));

    // End
    GC.KeepAlive(this);
  }




  //----------------------------------------------------------------------------
  // Gui_Show() - Open the capture manager window
  //----------------------------------------------------------------------------
  private void Gui_Show(object sender, EventArgs event_args)
  {
    img_cap_form.Show();
    GC.KeepAlive(this);
  }


  private void Explorer_Show(object sender, EventArgs event_args)
  {
    ICM_Client icm_win;
    // This is null when the right-clicked control is not a registered box, and icm_win.name would
    // then throw.
    icm_win = WhichClientCausedEvent(sender);


    String intermediate_folder_name = ICD_CONST.CAPTURES_SUB_PATH;
    string parent_name = icm_win.name;

    string appData = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData);
    string path = appData + "\\" + "Priledor\\dordaTo\\";
    // Example: appData, then dordaTo, then the client name, then Image Captures. A rooted client
    // name would replace the earlier parts.
    string full_path = System.IO.Path.Combine(path, parent_name, intermediate_folder_name);

    // Runs before Explorer starts, so the folder it is asked to open is there on first use.
    Utils_File.Directory_Create(full_path);

    Utils.Process_Run(
      "C:\\Windows\\explorer.exe",
      full_path,
      ProcessWaitForExit.NO,
      ProcessCreateWindow.YES,
      ProcessUseShell.NO,
      ProcessElevateToAdmin.NO);


    GC.KeepAlive(this);
  }

  private void Help_Show(object sender, EventArgs event_args)
  {
  }



  /// <summary>
  /// The sender is the clicked menu item, and its Owner is the shared strip, whose SourceControl is
  /// the control right-clicked to open it. Each client's box is compared by reference, and null is
  /// returned if none match.
  /// </summary>
  private ICM_Client WhichClientCausedEvent(object sender)
  {
    ICM_Client result;
    ICM_Client icm_win;


    ContextMenuStrip owner_cms;
    ToolStripMenuItem item_clicked = (ToolStripMenuItem)sender;
    owner_cms = (ContextMenuStrip)item_clicked.Owner;

    Control source = owner_cms.SourceControl;

    result = null;
    foreach (ICM_Client x in clients)
    {
      // Search clients for a matching WinForm
      if (x.cam_ptb == source)
      {
        icm_win = x;
        result = icm_win;
        break;
      }
    }


    GC.KeepAlive(this);
    return result;
  }


}
