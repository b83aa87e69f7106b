using System;
using System.Windows.Forms;


namespace dordaTo
{
  using System.Drawing;


  /// <summary>
  /// One long-lived window. Closing by the user only hides it. Settings are restored at construction and saved
  /// at disposal.
  /// </summary>
  public class ImageCaptureForm : Form
  {

    StatusLog status_log;
    ConfigFile cfg_file;
    System.ComponentModel.Container components;


    //----------------------------------------------------------------------------
    // Constructor
    public ImageCaptureForm()
    {
      try
      {
        // Controls must exist before Constructor restores form settings onto them.
        InitializeComponent();

        Constructor();
      }
      catch
      {
        base.Dispose(true);
        throw;
      }
    }



    //----------------------------------------------------------------------------
    // Dispose handler
    // Class is complete, free everything in here
    [System.Runtime.ExceptionServices.HandleProcessCorruptedStateExceptions]
    protected override void Dispose(bool disposing)
    {
      if (disposing)
      {
        try
        {
          // Saves settings before the config file and log are released. base.Dispose still runs if
          // saving throws.
          Destructor();

          if (components != null)
          {
            components.Dispose();
          }

          GC.KeepAlive(this);
        }
        finally
        {
          base.Dispose(true);
        }
      }
      else
      {
        base.Dispose(false);
      }
    }


    //----------------------------------------------------------------------------
    // Constructor
    private void Constructor()
    {
      StatusLog temp = new StatusLog("ImageCaptureForm", 100);
      status_log = temp;
      temp.Add("Log Started");

      // Create and load config file
      cfg_file = new ConfigFile("ImageCaptureForm");
      // Reads settings only after cfg_file exists. Destructor writes them back.
      Config_Load();

    }



    //----------------------------------------------------------------------------
    // Destructor
    private void Destructor()
    {
      // Must run before cfg_file is disposed.
      Config_Save();

      if (cfg_file != null)
        cfg_file.Dispose();

      if (status_log != null)
        status_log.Dispose();

      GC.KeepAlive(this);
    }



    //----------------------------------------------------------------------------
    // Config_Load - restore form settings
    private void Config_Load()
    {
      cfg_file.ReadKeysForm(this);
    }



    //----------------------------------------------------------------------------
    // Config_Save - store form settings
    private void Config_Save()
    {
      cfg_file.WriteKeysForm(this);
      cfg_file.SaveToFile();

      GC.KeepAlive(this);
    }




    //----------------------------------------------------------------------------
    // DESIGNER ETC
    private void InitializeComponent()
    {

      this.SuspendLayout();
      // 
      // ImageCaptureForm
      // 
      this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.ClientSize = new System.Drawing.Size(531, 393);
      this.Name = "ImageCaptureForm";
      this.Text = "ImageCaptureForm";
      this.FormClosing += Form_Closing;

      this.ResumeLayout(false);
    }


    //----------------------------------------------------------------------------
    // Form Events
    private void Form_Closing(object sender, FormClosingEventArgs e)
    {
      // Keep the form alive, just hide it
      if (e.CloseReason != CloseReason.UserClosing)
        return;
      e.Cancel = true;
      // Cancel applies only to user closes, so the next Show reuses this instance.
      this.Hide();
    }





  }
}
