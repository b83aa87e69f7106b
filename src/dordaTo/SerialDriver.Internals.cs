/*
 * Holds the settings window, the saved configuration and the per-pass work that the background
 * loop in SerialDriver.cs calls. Tx_Manager and Rx_Manager are state machines advanced once per 10
 * ms pass of that loop. The first counts down a start delay, then sends the buffer at once or one
 * byte per character delay. The second gathers incoming bytes, checks for the terminator, splits
 * chunks and counts down a timeout in milliseconds. Settings reach the port only through the cfg_
 * fields, which the combo boxes write and Port_Open applies, while a one-shot UI timer carries
 * changes back to the controls on the UI thread. Init loads the configuration before building the
 * window, and Dispose saves it.
 */
using System;
using System.Collections;
using System.IO.Ports;
using System.Runtime.InteropServices;
using System.Threading;
using System.Windows.Forms;
using System.ComponentModel;
using System.Drawing;
using System.Collections.Generic;
using Ionic.Zip;

namespace dordaTo
{
  //==============================================================================================================//
  // Methods
  //==============================================================================================================//
  internal partial class SerialDriver
  {
    //---------------------------------------------------------//
    private void UI_Update_TimerOneShot(object sender, EventArgs e)
    {
      // Each flag is cleared only after its control has been updated, so a request set during this
      // tick is handled on a later start.
      if (this.ui_update_triggers.baudrate == true)
      {
        this.BaudSelect_Update();
        this.ui_update_triggers.baudrate = false;
      }

      if (this.ui_update_triggers.bitprotocol == true)
      {
        this.BitprotocolSelect_Update();
        this.ui_update_triggers.bitprotocol = false;
      }

      if (this.ui_update_triggers.comport == true)
      {
        this.ComSelect_Update();
        this.ui_update_triggers.comport = false;
      }

      // An open port locks the port choice and hides the settings window; the title shows the open
      // state.
      if (this.serial_port.IsOpen == true)
      {
        this.open_close_button.Text = "Close Port";
        this.form.Text = this.utils.ToolName_ReturnLast_X_Parts(this.name, 2) + " (OPEN)";
        this.com_select.Enabled = false;
        this.form.Hide();
      }
      else
      {
        this.open_close_button.Text = "Open Port";
      }

      // Stopping here makes the 1 ms timer fire once for each Start call.
      this.ui_update_timer.Stop();
    }//end of func

    //---------------------------------------------------------//
    private void UI_Update_OnShot_Start()
    {
      this.ui_update_timer.Start();
    }//end of func

    //---------------------------------------------------------//
    private void form_FormClosing(object sender, FormClosingEventArgs e)
    {
      // A close by the user only hides the window, so the same form and controls remain in use for
      // the life of the driver.
      e.Cancel = e.CloseReason == CloseReason.UserClosing;
      this.form.Hide();
      this.callback_to_parent.raise_EventHandler(SD_CALLBACK_CMD.CONFIG_OR_STATUS_CHANGED);
    }//end of func

    //---------------------------------------------------------//
    private void form_FormClosed(object sender, FormClosedEventArgs e)
    {
    }//end of func

    //---------------------------------------------------------//
    private void com_select_SelectedIndexChanged(object sender, EventArgs e)
    {
      // Only the stored setting changes; an open port keeps its name until it is closed and opened
      // again.
      this.cfg_comport = (this.com_select.Items[this.com_select.SelectedIndex].ToString());
      this.callback_to_parent.raise_EventHandler(SD_CALLBACK_CMD.CONFIG_OR_STATUS_CHANGED);
    }//end of func

    //---------------------------------------------------------//
    private void com_select_comboBox_DropDown(object sender, EventArgs e)
    {
      this.ComSelect_Update();
    }//end of func

    //---------------------------------------------------------//
    private void refresh_button_Click(object sender, EventArgs e)
    {
      this.ComSelect_Update();
    }//end of func

    //---------------------------------------------------------//
    private void open_close_button_Click(object sender, EventArgs e)
    {
      if (this.serial_port.IsOpen == false)
      {
        this.open_close_button.Enabled = false;
        this.Port_Open();
        this.open_close_button.Enabled = true;
      }
      else
      {
        this.Port_Close();
      }
    }//end of func

    //---------------------------------------------------------//
    private void baud_select_SelectedIndexChanged(object sender, EventArgs e)
    {
      // Stores the chosen rate without touching the port; Port_Open applies it through
      // Baudrate_Write.
      this.cfg_baudrate = Convert.ToInt32(this.baud_select.Items[this.baud_select.SelectedIndex].ToString());
      this.callback_to_parent.raise_EventHandler(SD_CALLBACK_CMD.CONFIG_OR_STATUS_CHANGED);
    }//end of func

    //---------------------------------------------------------//
    private void show_log_button_Click(object sender, EventArgs e)
    {
      this.status_log.Gui_Show();
    }//end of func

    //---------------------------------------------------------//
    private void bitprotocol_select_SelectedIndexChanged(object sender, EventArgs e)
    {
      // Stores the choice as text; Port_Open passes it to Bitprotocol_Write to set up the port.
      this.cfg_bitprotocol = this.bitprotocol_select.Items[this.bitprotocol_select.SelectedIndex].ToString();
      this.callback_to_parent.raise_EventHandler(SD_CALLBACK_CMD.CONFIG_OR_STATUS_CHANGED);
    }//end of func

    //---------------------------------------------------------//
    private void ok_button_Click(object sender, EventArgs e)
    {
      this.form.Visible = false;
    }//end of func

    //---------------------------------------------------------//
    private void ImacL1Maintenance_PacketsProcess()
    {
      int i;

      try
      {
        // Reads everything already waiting, in groups of four symbols, and returns when the input
        // is empty; the worker calls again after its 10 ms pause.
        while (this.serial_port.BytesToRead != 0)
        {
          string[] imac_buf = this.ImacL1Maintenance_GetNext4Symbol();
          for (i = 0; i < 4; i++)
          {
            // A "_" symbol marks a packet boundary. The first one after the capture starts only
            // arms recording, and every later one closes the current record and opens the next.
            if (imac_buf[i] == "_")
            {
              if (this.imac_l1_maintenance_first_packet == false)
              {
                DateTime timenow = DateTime.Now;

                this.imac_l1_maintenance_sync_cnt += 1;

                // Appends 1 when CTS is not asserted and 0 when it is, so each record carries the
                // line state at the moment it closed.
                if (this.serial_port.CtsHolding == false)
                {
                  this.imac_l1_rx_buf += ",1";
                }
                else
                {
                  this.imac_l1_rx_buf += ",0";
                }

                // A closed record reads number, start ticks, symbols, CTS flag, error count, e.g.
                // "2,<ticks>,_abc,1,0"; the error count is then reset so each record counts only
                // its own errors.
                string temp2 = "," + Convert.ToString(this.rx_errors);
                string temp = this.imac_l1_rx_buf + temp2;
                this.imac_l1_rx_buf = temp;
                this.rx_errors = 0;

                this.imac_l1_maintenance_data.Add(temp);

                // The next record gets a new number and the time of this boundary, and the "_"
                // itself is appended after the header by the check below.
                this.imac_l1_rx_buf = this.imac_l1_maintenance_sync_cnt + "," + timenow.Ticks + ",";
              }
              this.imac_l1_maintenance_first_packet = false;
            }

            // Symbols before the first boundary are dropped; from then on every symbol, boundary
            // marks included, goes into the current record.
            if (this.imac_l1_maintenance_first_packet == false)
            {
              this.imac_l1_rx_buf += imac_buf[i];
            }
          }//end of for
        }//end of while
      }

      catch (Exception ex)
      {
        this.status_log.Add("serial_port_DataReceived = exception");
      }

      // The parent is notified after every pass while records are waiting, not only when a new one
      // arrives.
      if (this.imac_l1_maintenance_data.Count > 0)
      {
        this.callback_to_parent.raise_EventHandler(SD_CALLBACK_CMD.L1_DATA_READY);
      }
    }//end of func

    //---------------------------------------------------------//
    private string[] ImacL1Maintenance_GetNext4Symbol()
    {
      // Takes the next four received bytes as one-character symbols, e.g. "_", "a", "b", "c". A
      // byte that has not arrived yet gives an empty symbol, which adds nothing to the record, so
      // the caller's loop ends once the input is drained.
      string[] symbols = new string[4];

      for (int i = 0; i < 4; i++)
      {
        if (this.serial_port.BytesToRead != 0)
        {
          symbols[i] = Convert.ToString((char)this.serial_port.ReadByte());
        }
        else
        {
          symbols[i] = "";
        }
      }//end of for

      return symbols;
    }//end of func

    //---------------------------------------------------------//
    private void Gui_Create()
    {
      this.form = new System.Windows.Forms.Form();
      this.components = new System.ComponentModel.Container();
      this.label_com_select = new System.Windows.Forms.Label();
      this.com_select = new System.Windows.Forms.ComboBox();
      this.refresh_button = new System.Windows.Forms.Button();
      this.open_close_button = new System.Windows.Forms.Button();
      this.label_baud_select = new System.Windows.Forms.Label();
      this.baud_select = new System.Windows.Forms.ComboBox();
      this.label_bitprotocol_select = new System.Windows.Forms.Label();
      this.bitprotocol_select = new System.Windows.Forms.ComboBox();
      this.show_log_button = new System.Windows.Forms.Button();
      this.ok_button = new System.Windows.Forms.Button();
      this.tableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
      this.tableLayoutPanel.SuspendLayout();
      //
      // tableLayoutPanel
      //
      this.tableLayoutPanel.ColumnCount = 5;
      this.tableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 25F));
      this.tableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 25F));
      this.tableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 25F));
      this.tableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 25F));
      this.tableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 10F));
      this.tableLayoutPanel.Controls.Add(this.label_com_select, 0, 1);
      this.tableLayoutPanel.Controls.Add(this.com_select, 1, 1);
      this.tableLayoutPanel.Controls.Add(this.refresh_button, 2, 1);
      this.tableLayoutPanel.Controls.Add(this.open_close_button, 3, 1);
      this.tableLayoutPanel.Controls.Add(this.label_baud_select, 0, 2);
      this.tableLayoutPanel.Controls.Add(this.baud_select, 1, 2);
      this.tableLayoutPanel.Controls.Add(this.show_log_button, 3, 2);
      this.tableLayoutPanel.Controls.Add(this.ok_button, 3, 3);
      this.tableLayoutPanel.Controls.Add(this.label_bitprotocol_select, 0, 3);
      this.tableLayoutPanel.Controls.Add(this.bitprotocol_select, 1, 3);
      this.tableLayoutPanel.Dock = System.Windows.Forms.DockStyle.Fill;
      this.tableLayoutPanel.Location = new System.Drawing.Point(0, 0);
      this.tableLayoutPanel.Name = "tableLayoutPanel";
      this.tableLayoutPanel.RowCount = 4;
      this.tableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 10F));
      this.tableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 30F));
      this.tableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 30F));
      this.tableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 30F));
      this.tableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 30F));
      //
      // form
      //
      this.form.SuspendLayout();
      this.form.Visible = false;
      this.form.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
      this.form.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      // Mono scales the layout by the font against AutoScaleDimensions 96x96, which leaves the
      // window and its controls a third of their size: there it is not scaled, and the port list
      // is wide enough for the ports' device paths (/dev/ttyUSB11).
      if (Type.GetType("Mono.Runtime") != null)
      {
        this.form.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
        this.com_select.DropDownWidth = 160;
      }
      this.form.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
      this.form.ClientSize = new System.Drawing.Size(362, 123);
      this.form.MinimumSize = new System.Drawing.Size(370, 150);
      this.form.MaximumSize = new System.Drawing.Size(370, 150);
      this.form.Name = "SerialDriver";
      this.form.ShowIcon = false;
      this.form.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
      this.form.Text = this.utils.ToolName_ReturnLast_X_Parts(this.name, 2) + " (CLOSED)";
      this.form.ControlBox = true;
      this.form.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.form_FormClosing);
      this.form.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.form_FormClosed);
      this.form.Controls.Add(this.tableLayoutPanel);
      //
      // label_com_select
      //
      this.label_com_select.Name = "label_baud_select";
      this.label_com_select.Text = "ComPort";
      this.label_com_select.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
      this.label_com_select.AutoSize = true;
      this.label_com_select.Dock = System.Windows.Forms.DockStyle.Fill;
      //
      // com_select
      //
      this.com_select.Name = "com_select";
      this.com_select.Anchor = ((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right));
      this.com_select.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
      this.com_select.FormattingEnabled = true;
      this.com_select.SelectedIndexChanged += new System.EventHandler(this.com_select_SelectedIndexChanged);
      this.com_select.DropDown += new System.EventHandler(this.com_select_comboBox_DropDown);
      //
      // refresh_button
      //
      this.refresh_button.Name = "refresh_button";
      this.refresh_button.Text = "Refresh List";
      this.refresh_button.Anchor = ((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right));
      this.refresh_button.UseVisualStyleBackColor = true;
      this.refresh_button.Click += new System.EventHandler(this.refresh_button_Click);
      this.refresh_button.Visible = true;
      //
      // open_close_button
      //
      this.open_close_button.Name = "open_close_button";
      this.open_close_button.Text = "Open Port";
      this.open_close_button.Anchor = ((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right));
      this.open_close_button.UseVisualStyleBackColor = true;
      this.open_close_button.Click += new System.EventHandler(this.open_close_button_Click);
      // In GUI-only mode the window edits settings but cannot open or close the port.
      if (this.gui_only == SD_GUI_ONLY.YES)
      {
        this.open_close_button.Visible = false;
      }
      else
      {
        this.open_close_button.Visible = true;
      }
      //
      // label_baud_select
      //
      this.label_baud_select.Name = "label_baud_select";
      this.label_baud_select.Text = "Baudrate";
      this.label_baud_select.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
      this.label_baud_select.AutoSize = true;
      this.label_baud_select.Dock = System.Windows.Forms.DockStyle.Fill;
      //
      // baud_select
      //
      this.baud_select.Name = "baud_select";
      this.baud_select.Anchor = ((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right));
      this.baud_select.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
      this.baud_select.FormattingEnabled = true;
      this.baud_select.Items.AddRange(new object[] {
      "9600",
      "19200",
      "38400",
      "57600",
      "115200",
      "230400",
      "460800"});
      this.baud_select.SelectedIndexChanged += new System.EventHandler(this.baud_select_SelectedIndexChanged);
      //
      // label_bitprotocol_select
      //
      this.label_bitprotocol_select.Name = "label_bitprotocol_select";
      this.label_bitprotocol_select.Text = "Bit protocol";
      this.label_bitprotocol_select.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
      this.label_bitprotocol_select.AutoSize = true;
      this.label_bitprotocol_select.Dock = System.Windows.Forms.DockStyle.Fill;
      //
      // bitprotocol_select
      //
      this.bitprotocol_select.Name = "bitprotocol_select";
      this.bitprotocol_select.Anchor = ((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right));
      this.bitprotocol_select.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
      this.bitprotocol_select.FormattingEnabled = true;
      this.bitprotocol_select.Items.AddRange(new object[] {
                "7E1",
                "8N1",
                "8N2",
                "8E1",
                "8E2",
                "8O2"});
      this.bitprotocol_select.SelectedIndexChanged += new System.EventHandler(this.bitprotocol_select_SelectedIndexChanged);
      //
      // show_log_button
      //
      this.show_log_button.Name = "show_log_button";
      this.show_log_button.Text = "Show log";
      this.show_log_button.Anchor = ((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right));
      this.show_log_button.UseVisualStyleBackColor = true;
      this.show_log_button.Click += new System.EventHandler(this.show_log_button_Click);
      //
      // ok_button
      //
      this.ok_button.Name = "ok_button";
      this.ok_button.Text = "OK";
      this.ok_button.Anchor = ((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right));
      this.ok_button.UseVisualStyleBackColor = true;
      this.ok_button.Click += new System.EventHandler(this.ok_button_Click);

      this.tableLayoutPanel.ResumeLayout(false);
      this.form.ResumeLayout(true);

      // Allow the manual positioning of the form, otherwise it will auto adjust to the middle of the screen
      this.form.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
      // Places the window at the saved location instead of centering it.
      this.form.Location = this.cfg_form_location;

      // Moves the window back onto a visible screen if the saved position is off-screen.
      this.utils.Form_EnsureLocationIsOnScreen(form);
    }//end of func

    //---------------------------------------------------------//
    private void Config_Load()
    {
      // Defaults used when no value is saved: COM1, 9600, 8N1, unlocked, 100 ms start delay and 20
      // ms character delay.
      this.cfg_form_location = this.cfg_file.ReadKeysFormLocation(new Point(0, 0));
      this.cfg_comport = this.cfg_file.ReadKeyStr("cfg_comport", "COM1");
      this.cfg_baudrate = this.cfg_file.ReadKeyInt("cfg_baudrate", 9600);
      this.cfg_baudrate_locked = this.cfg_file.ReadKeyBool("cfg_baudrate_locked", false);
      this.cfg_bitprotocol = this.cfg_file.ReadKeyStr("cfg_bitprotocol", "8N1");
      this.cfg_bitprotocol_locked = this.cfg_file.ReadKeyBool("cfg_bitprotocol_locked", false);
      this.cfg_tx_startdelay = this.cfg_file.ReadKeyInt("cfg_tx_startdelay", 100);
      this.cfg_tx_chardelay = this.cfg_file.ReadKeyInt("cfg_tx_chardelay", 20);
    }//end of func

    //---------------------------------------------------------//
    private void Config_Save()
    {
      // Saves the window position from the live form, so this must run before the form is
      // disposed.
      this.cfg_file.WriteKeysForm(this.form);
      this.cfg_file.WriteKeyStr("cfg_comport", this.cfg_comport);
      this.cfg_file.WriteKeyInt("cfg_baudrate", this.cfg_baudrate);
      this.cfg_file.WriteKeyBool("cfg_baudrate_locked", this.cfg_baudrate_locked);
      this.cfg_file.WriteKeyStr("cfg_bitprotocol", this.cfg_bitprotocol);
      this.cfg_file.WriteKeyBool("cfg_bitprotocol_locked", this.cfg_bitprotocol_locked);
      this.cfg_file.WriteKeyInt("cfg_tx_startdelay", this.cfg_tx_startdelay);
      this.cfg_file.WriteKeyInt("cfg_tx_chardelay", this.cfg_tx_chardelay);
      this.cfg_file.SaveToFile();
      this.status_log.Add("Port configuration - Saved");
    }//end of func

    //---------------------------------------------------------//
    private void ComSelect_Update()
    {
      string[] names = null;
      int idx;
      int comports;

      this.status_log.Add("Searching for Comports on this system.....");

      try
      {
        names = SerialPort.GetPortNames();
      }
      catch (Win32Exception ex)
      {
        MessageBox.Show(ex.Message, "Unexpected Error", MessageBoxButtons.OK,
                            MessageBoxIcon.Asterisk);
        this.status_log.Add("Search result - an unexpected exception occured");
        names = new string[0];
        this.status_log.Gui_Show();
      }

      this.com_select.Items.Clear();

      // Sorted so the list order does not depend on the order the system reports the ports.
      Array.Sort(names);

      // The names of all the ports are displayed even if they share the same base name,
      // i.e. a device which makes use of 2 concurrent serial ports shows both of them
      comports = names.Length;
      if (comports != 0)
      {
        this.status_log.Add("Search result - Comports found = " + Convert.ToString(comports));
        this.status_log.Add("Available ports ->");

        for (int i = 0; i != names.Length; ++i)
        {
          this.status_log.Add(names[i]);
        }
        this.com_select.Items.AddRange(names);
      }
      else
      {
        this.status_log.Add("Search result - Comports found = 0");
        // The "None" placeholder keeps the list from being empty and is what Port_Open refuses to
        // open.
        this.com_select.Items.Add("None");
      }

      // Keeps the saved port selected when it still exists; otherwise the first entry is chosen,
      // and the change handler then overwrites cfg_comport with it.
      idx = this.com_select.Items.IndexOf(this.cfg_comport);
      if (idx != -1)
      {
        this.com_select.SelectedIndex = idx;
      }
      else
      {
        if (this.com_select.Items.Count != 0)
        {
          this.com_select.SelectedIndex = 0;
        }
      }

      this.com_select.Refresh();

      // With no ports present the open button is disabled.
      if (this.com_select.Text == "None")
      {
        this.open_close_button.Enabled = false;
      }
      else
      {
        this.open_close_button.Enabled = true;
      }
    }//end of func

    //---------------------------------------------------------//
    private void BaudSelect_Update()
    {
      int idx;

      idx = this.baud_select.Items.IndexOf(Convert.ToString(this.cfg_baudrate));
      if (idx == -1)
      {
        // A rate that is not in the list shows as the first entry, 9600.
        idx = 0;
      }

      if (this.baud_select.SelectedIndex != idx)
      {
        this.baud_select.SelectedIndex = idx;
      }

      if (this.cfg_baudrate_locked == true)
      {
        this.baud_select.Enabled = false;
      }
      else
      {
        this.baud_select.Enabled = true;
      }

      this.baud_select.Refresh();
    }//end of func

    //---------------------------------------------------------//
    private void BitprotocolSelect_Update()
    {
      int idx;

      idx = this.bitprotocol_select.Items.IndexOf(Convert.ToString(this.cfg_bitprotocol));
      if (idx == -1)
      {
        // A protocol that is not in the list shows as the first entry, "7E1", and the change
        // handler then stores that as cfg_bitprotocol, e.g. a saved "8O1" becomes "7E1".
        idx = 0;
      }

      this.bitprotocol_select.SelectedIndex = idx;

      if (this.cfg_bitprotocol_locked == true)
      {
        this.bitprotocol_select.Enabled = false;
      }
      else
      {
        this.bitprotocol_select.Enabled = true;
      }

      this.bitprotocol_select.Refresh();
    }//end of func

    //---------------------------------------------------------//
    private bool IsAvailable()
    {
      if (this.serial_port.IsOpen == true)
      {
        return true;
      }
      else
      {
        this.status_log.Add("Failure - Attempting to use a port which is NOT open");

        return false;
      }
    }//end of func

    //---------------------------------------------------------//
    private bool IsAvailable_NoErrorLogging()
    {
      if (this.serial_port.IsOpen == true)
      {
        return true;
      }
      else
      {
        return false;
      }
    }//end of func

    //---------------------------------------------------------//
    private void Rx_String_Timeout_Start()
    {
      // Reloads the countdown with the timeout for the whole reply.
      this.rx_timeout_cnt = this.rx_str_timeout;
    }//end of func

    //---------------------------------------------------------//
    private void Rx_Char_Timeout_Start()
    {
      // Reloads the countdown with the timeout between characters and logs the first character
      // only once per receive.
      this.rx_timeout_cnt = this.rx_char_timeout;
      if (this.rx_got_first_char == false)
      {
        this.status_log.Add("Rx - Got first char...");
      }
      this.rx_got_first_char = true;
    }//end of func

    //---------------------------------------------------------//
    private void Rx_Flush()
    {
      if (this.serial_port.IsOpen == true)
      {
        // Same draining loop as in Reset: reads until the driver reports no waiting bytes or the
        // port closes.
        while (this.serial_port.IsOpen == true)
        {
          SerialPort port = this.serial_port;
          if ((port == null) || (port.BytesToRead == 0)) // save when a serial port is prematurely closed
            break;

          this.serial_port.ReadExisting();
        } // end of while
      } // end of closed
    }//end of func

    //---------------------------------------------------------//
    private void WriteDataToPort(byte[] data, int offset, int count)
    {
      // Runs on the worker. A write that fails, e.g. on a port that was closed or after the
      // 500 ms write timeout, is logged and ends the transfer as FAILURE, so the worker loop stops
      // on its next pass.
      try
      {
        this.serial_port.Write(data, offset, count);
      }
      catch (Exception ex)
      {
        this.status_log.Add("WriteDataToPort() - Exception");
        this.status_log.Add(ex.Message);
        this.status = SD_STATUS.FAILURE;
      }
    }//end of func

    //---------------------------------------------------------//
    private void Tx_Manager()
    {
      // Called once per worker pass, roughly every 10 ms, so every delay below is counted in
      // passes.
      switch (this.tx_mode)
      {
        case SD_TX_MODE.INIT: break;
        case SD_TX_MODE.START:

          // With a start delay of 10 passes the send starts on the tenth call, about 100 ms after
          // Tx_Trigger.
          this.tx_startdelay -= 1;

          if (this.tx_startdelay == 0)
          {
            // A character delay of 0 sends the whole buffer in one write and ends transmission on
            // the same pass.
            if (this.cfg_tx_chardelay == 0)
            {
              this.WriteDataToPort(this.tx_buf, /*offset*/0, /*bytes*/this.tx_head);
              this.tx_mode = SD_TX_MODE.INACTIVE;
            }
            else
            {
              // Paced sending starts on the next pass with the byte at tx_tail, which Tx_Trigger
              // set to 0.
              this.tx_mode = SD_TX_MODE.CHAR_TX1;
            }
          }

          break;

        case SD_TX_MODE.CHAR_TX1:

          this.WriteDataToPort(this.tx_buf, this.tx_tail, 1);
          this.tx_tail += 1;

          // The last byte ends transmission here, so the worker starts receiving on its next pass.
          if (this.tx_tail >= this.tx_head)
          {
            this.tx_mode = SD_TX_MODE.INACTIVE;
            break;
          }

          // Converts the millisecond delay into passes, at least 1. With 20 ms this gives 2; after
          // the decrement below and the pass through CHAR_TX2, the next byte goes out two passes
          // later, about 20 ms.
          this.tx_chardelay = (ushort)(this.cfg_tx_chardelay / 10);
          if (this.tx_chardelay == 0)
          {
            this.tx_chardelay = 1;
          }

          this.tx_chardelay -= 1;
          this.tx_mode = SD_TX_MODE.CHAR_TX2;

          // Runs CHAR_TX2 on this same pass, so its first countdown step is not lost.
          goto case SD_TX_MODE.CHAR_TX2; //drop-through this one time for low latency

        case SD_TX_MODE.CHAR_TX2:
          ushort temp = this.tx_chardelay;

          // When the counter reaches zero, the next pass sends a byte; otherwise it counts down
          // one more pass.
          if (temp == 0)
          {
            this.tx_mode = SD_TX_MODE.CHAR_TX1;
          }
          else
          {
            this.tx_chardelay = (ushort)(temp - 1);
          }

          break;

        case SD_TX_MODE.INACTIVE: break;

        default:
          this.tx_mode = SD_TX_MODE.INACTIVE;
          break;
      } //end of switch
    }//end of func

    //---------------------------------------------------------//
    private int Rx_Manager()
    {
      bool success;

      // When bytes are waiting, the batch is read and checked. Otherwise the pass only advances
      // the timeout.
      if (this.serial_port.BytesToRead != 0)
      {
        byte[] incoming = new byte[10000];
        int incoming_index = 0;
        int incoming_chars = this.serial_port.BytesToRead;
        // A single pass reads at most 10000 bytes; the rest is read on later passes.
        if (incoming_chars > incoming.Length)
        {
          incoming_chars = incoming.Length;
        }

        // In single-reply mode, a batch that would push rx_buf past rx_max_chars ends the receive
        // before reading, e.g. 990 held plus 20 waiting with the default 1000.
        if (this.rx_buf.Length + incoming_chars > this.rx_max_chars)
        {
          if (this.rx_multiple_chunks == false)
          {
            return SD_STATUS.FAILURE;
          }
        }

        // Any arrival reloads the countdown with the character timeout, so the string timeout only
        // covers the wait for the first batch.
        this.rx_timeout_cnt = this.rx_char_timeout;

        try
        {
          while (true)
          {
            incoming_chars -= 1;
            if (incoming_chars < 0)
            {
              break;
            }
            // The count was taken before reading, so every ReadByte call has a byte already
            // waiting.
            byte data = (byte)this.serial_port.ReadByte();
            incoming[incoming_index] = data;
            incoming_index += 1;
          }//end of while 
        }
        catch (Exception ex)
        {
          this.status_log.Add("Rx_Manager() - Exception");
          return SD_STATUS.FAILURE;
        }

        // Appends the new batch to the end of rx_buf, which grows by exactly the number of bytes
        // read.
        Array.Resize(ref this.rx_buf, this.rx_buf.Length + incoming_index);
        byte[] arr3 = this.rx_buf;
        Array.Copy(incoming, 0, arr3, arr3.Length - incoming_index, incoming_index);

        // delimiter condition...
        // terminator length OR min length condition...
        byte[] arr4 = this.rx_buf;
        int count = arr4.Length;

        // The terminator is compared only against the end of the buffer: with "\r\n" and 10 bytes
        // held, bytes 8 and 9 are compared, so a terminator in the middle of a batch does not
        // match.
        if (count >= this.rx_min_len)
        {
          byte[] rx_term = this.rx_term;
          int length = rx_term.Length;
          if (length != 0)
          {
            success = this.utils.Compare_ucArrays(arr4, count - length, rx_term, 0, length);
            if (success == true)
            {
              if (this.rx_multiple_chunks == true)
              {
                lock (this.rx_chunks)
                {
                  this.rx_chunks.Add(this.rx_buf);
                }
                // The new empty array replaces rx_buf, so the chunk already queued keeps its
                // bytes.
                Array.Resize(ref this.rx_buf, 0);
              }
              else
              {
                return SD_STATUS.SUCCESS;
              }
            }
          }
          else if (this.rx_multiple_chunks == true)
          {
            // Without a terminator, in chunked mode every buffer that has reached rx_min_len is
            // queued as one chunk.
            lock (this.rx_chunks)
            {
              this.rx_chunks.Add(this.rx_buf);
            }

            Array.Resize(ref this.rx_buf, 0);
          }
        }

      }

      else if ((this.rx_str_timeout == 0) && (this.rx_char_timeout == 0))
      {
        // With both timeouts set to 0, the first pass that finds no bytes ends the receive as a
        // success with whatever has been collected.
        return SD_STATUS.SUCCESS;
      }
      else
      {
        // Each empty pass takes 10 ms off the countdown, e.g. a 500 ms string timeout allows 50
        // empty passes before the decision below.
        int timeout_cnt = this.rx_timeout_cnt;
        if (timeout_cnt >= 10)
        {
          this.rx_timeout_cnt = (timeout_cnt - 10);
        }
        else
        {
          // Without a terminator, running out of time is the normal end: the data so far is the
          // result, and in chunked mode it is also queued as the last chunk.
          if (this.rx_term.Length == 0)
          {
            if (this.rx_multiple_chunks == true)
            {
              lock (this.rx_chunks)
              {
                this.rx_chunks.Add(this.rx_buf);
              }
            }
            return SD_STATUS.SUCCESS;
          }
          else
          {
            // With a terminator, chunked reception keeps waiting, and the countdown stays below 10
            // until new bytes reload it; a single reply without its terminator fails.
            if (this.rx_multiple_chunks == true)
            {
              return SD_STATUS.BUSY;
            }

            return SD_STATUS.FAILURE;
          }
        }
      }

      return SD_STATUS.BUSY;
    }//end of func

    //---------------------------------------------------------//
    private void Init(string _name, bool _status_log_in_ascii, SD_GUI_ONLY _gui_only)
    {
      // Raises the priority of the constructing thread, normally the UI thread, which also runs
      // the timer ticks and completion callbacks.
      Thread.CurrentThread.Priority = System.Threading.ThreadPriority.AboveNormal;

      this.ui_update_triggers = new UI_Update_Triggers();
      // One-shot timer: each Start makes it tick about 1 ms later on the UI thread, and the tick
      // handler stops it again.
      this.ui_update_timer = new System.Windows.Forms.Timer { Interval = 1 };
      this.ui_update_timer.Tick += new EventHandler(this.UI_Update_TimerOneShot);
      this.ui_update_timer.Stop();

      this.gui_only = _gui_only;

      this.diags_cnt = 0;
      this.port_open_error = false;

      this.rx_chunks = new ArrayList();
      this.rx_multiple_chunks = false;

      this.callback_to_parent = new CallBackEvent1();

      this.utils = new Utils();

      this.name = _name + " - SerDrv";
      this.serial_port = new SerialPort();
      // A write that cannot finish within 500 ms throws a timeout exception.
      this.serial_port.WriteTimeout = 500;// milliseconds

      this.status_log = new StatusLog(this.name, 100);
      this.status_log_in_ascii = _status_log_in_ascii;

      this.cfg_file = new ConfigFile(this.name);
      // The configuration must be loaded before Gui_Create, which places the form at the saved
      // location, and before ComSelect_Update, which selects the saved port.
      this.Config_Load();

      this.tx_buf = new byte[4096];
      this.tx_head = 0;
      this.tx_tail = 0;
      this.tx_mode = SD_TX_MODE.INACTIVE;

      this.imac_l1_maintenance_mode = false;
      this.imac_l1_maintenance_data = new ArrayList();
      this.imac_l1_maintenance_sync_cnt = 0;

      this.rx_buf = new byte[0];

      this.status = SD_STATUS.INIT;

      this.Gui_Create();

      this.ComSelect_Update();

      // Sends the saved values through the write methods, so the port fields, the lock flags and,
      // through the UI timer, the combo boxes all match the saved configuration.
      if (this.cfg_baudrate_locked == true)
      {
        this.Baudrate_Write(this.cfg_baudrate, SD_LOCK.ON);
      }
      else
      {
        this.Baudrate_Write(this.cfg_baudrate, SD_LOCK.OFF);
      }

      if (this.cfg_bitprotocol_locked == true)
      {
        this.Bitprotocol_Write(this.cfg_bitprotocol, SD_LOCK.ON);
      }
      else
      {
        this.Bitprotocol_Write(this.cfg_bitprotocol, SD_LOCK.OFF);
      }

      this.serial_port.WriteBufferSize = 4096;
      this.serial_port.ReadBufferSize = 4096;

      // Default reply limit for single-reply reception; Rx_Max_Chars changes it.
      this.rx_max_chars = 1000;
      this.rx_errors = 0;

      this.debug_thread1_dowork_one_shot = false;
      this.Thread1 = new BackgroundWorker();
      this.Thread1.DoWork +=
        new DoWorkEventHandler(this.Thread1_DoWork);
      this.Thread1.ProgressChanged +=
        new ProgressChangedEventHandler(this.Thread1_ProgressChanged);
      this.Thread1.RunWorkerCompleted +=
        new RunWorkerCompletedEventHandler(this.Thread1_RunWorkerCompleted);
      // Cancellation is what Sleep and Port_Close use to stop the loop.
      this.Thread1.WorkerSupportsCancellation = true;
      this.Thread1.WorkerReportsProgress = false;

      this.utils.AutoScale_Form(this.form);
    }//end of func

    //---------------------------------------------------------//
    protected virtual void Dispose(bool disposing)
    {
      if (disposing)
      {
        if (this.Thread1 != null)
        {
          this.Thread1.Dispose();
        }

        // Saved before Port_Close and before the controls are disposed, because the form's
        // position is read from the live window.
        this.Config_Save();

        try
        {
          if (this.serial_port.IsOpen == true)
          {
            // Port_Close also waits for the worker and touches com_select, so it has to run before
            // those controls are disposed.
            this.Port_Close();
          }
        }
        catch (UnauthorizedAccessException ex)
        {
          string caption = "Unable to find port to close it";
          MessageBox.Show(ex.Message, caption, MessageBoxButtons.OK, MessageBoxIcon.Hand);
        }

        if (this.status_log != null)
        {
          this.status_log.Dispose();
        }

        if (this.cfg_file != null)
        {
          this.cfg_file.Dispose();
        }

        if (this.utils != null)
        {
          this.utils.Dispose();
        }

        if (this.baud_select != null)
        {
          this.baud_select.Dispose();
        }

        if (this.bitprotocol_select != null)
        {
          this.bitprotocol_select.Dispose();
        }

        if (this.com_select != null)
        {
          this.com_select.Dispose();
        }

        if (this.label_baud_select != null)
        {
          this.label_baud_select.Dispose();
        }

        if (this.label_bitprotocol_select != null)
        {
          this.label_bitprotocol_select.Dispose();
        }

        if (this.label_com_select != null)
        {
          this.label_com_select.Dispose();
        }

        if (this.ok_button != null)
        {
          this.ok_button.Dispose();
        }

        if (this.open_close_button != null)
        {
          this.open_close_button.Dispose();
        }

        if (this.refresh_button != null)
        {
          this.refresh_button.Dispose();
        }

        if (this.show_log_button != null)
        {
          this.show_log_button.Dispose();
        }

        if (this.ui_update_timer != null)
        {
          this.ui_update_timer.Dispose();
        }

        if (this.tableLayoutPanel != null)
        {
          this.tableLayoutPanel.Dispose();
        }

        if (this.components != null)
        {
          this.components.Dispose();
        }

        if (this.form != null)
        {
          this.form.Dispose();
        }

        this.tx_buf = null;
        if (this.serial_port != null)
        {
          this.serial_port.Dispose();
        }
      }//end of closed
    }//end of func

    //---------------------------------------------------------//
    public void Dispose()
    {
      this.Dispose(true);
      GC.SuppressFinalize(this);
    }//end of func

    //---------------------------------------------------------//
    private void Rx_Prepare()
    {
      this.status_log.Add("Rx_Prepare");
      this.rx_errors = 0;
      this.rx_got_first_char = false;
      this.rx_timeout_cnt = this.rx_str_timeout;
      this.status = SD_STATUS.BUSY;
    }//end of func

    //---------------------------------------------------------//
    private void CodeSequenceTracker(int tag)
    {
      // Ring buffer of tags: the index wraps to 0 at the end of the array, so the newest entries
      // overwrite the oldest.
      this.code_seq_track[this.code_seq_track_idx] = tag;
      this.code_seq_track_idx += 1;
      if (this.code_seq_track_idx >= this.code_seq_track.Length)
      {
        this.code_seq_track_idx = 0;
      }
    }//end of func
  }//end of class
}//end of namespace
