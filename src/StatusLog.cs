/*
 * Shows a text log in its own window and writes every entry to a debug log file as well. Add
 * queues each line in added_data under a lock. A background worker ticks about every 250 ms and
 * raises ProgressChanged through the context captured when it starts. That runs Table_Update,
 * which moves queued lines into table_data, where a virtual-mode grid reads them on demand.
 * Markers such as +s inside a line also set a separate status label, which is copied to the
 * parent's label, and a STATUS pointer drives a coloured indicator. Dispose cancels the worker,
 * saves window placement and visibility, then releases the controls.
 */
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System;
using System.Collections.Generic;
using System.Threading;

public unsafe partial class StatusLog : IDisposable
{
	/// <summary>
	/// Parent name plus a fixed suffix. It also names the config entry and the log file.
	/// </summary>
	private string name;

	private System.ComponentModel.IContainer components;

	private System.Windows.Forms.Form form;

	private System.Windows.Forms.DataGridView table;

	private System.Windows.Forms.DataGridViewTextBoxColumn column1;

	private System.Windows.Forms.Button pause_button;

	private System.Windows.Forms.Button clear_button;

	private System.Windows.Forms.Button c2c_button;

	private System.Array log_strings;

	/// <summary>
	/// The grid's row count and the cap on queued lines. It therefore also caps table_data.
	/// </summary>
	private int log_size;

	/// <summary>
	/// While set, Table_Update moves nothing, so lines collect in added_data up to log_size.
	/// </summary>
	private bool paused;

	private DebugLogFile debug_log_file;

	/// <summary>
	/// Lines added by Add and not yet shown. Code guards it by locking the list itself.
	/// </summary>
	private System.Collections.ArrayList added_data;

	/// <summary>
	/// Lines shown in the grid, oldest first, never more than the grid's row count.
	/// </summary>
	private System.Collections.ArrayList table_data;

	/// <summary>
	/// Set whenever status_msg changes, so ParentStatus_Update copies the label once per change.
	/// </summary>
	private bool status_msg_changed;

	private System.Windows.Forms.Label status_msg;

	/// <summary>
	/// Once a pass or fail message sets the status label, later status messages leave it alone
	/// until one carries +c.
	/// </summary>
	private bool is_latched;

	private ConfigFile cfg_file;

	private System.Drawing.Point cfg_form_location;

	private System.Drawing.Size cfg_form_size;

	private System.ComponentModel.BackgroundWorker Thread1;

	private System.Windows.Forms.Button parent_status_indicator;

	private System.Windows.Forms.Label parent_status_msg;

	private Utils utils;

	/// <summary>
	/// Read on each step of the indicator cycle. The STATUS it points to must stay valid while the
	/// worker runs.
	/// </summary>
	public STATUS* parent_status;

	/// <summary>
	/// Static, so this re-entry guard is shared by every StatusLog instance.
	/// </summary>
	private static int table_update_busy;

	/// <summary>
	/// Static step counter for the indicator cycle. Every instance that has an indicator advances
	/// it.
	/// </summary>
	private static int parent_status_update_step;

	/// <summary>
	/// The form is created before Config_Load, so saved placement can be applied to it. The lists
	/// and the log file exist before the two Add calls at the end.
	/// </summary>
	private void Init(string _parent_name, int _log_size, Status _parent_status, System.Windows.Forms.Button _parent_status_indicator, System.Windows.Forms.Label _parent_status_msg)
	{
		this.parent_status_indicator = _parent_status_indicator;
		this.parent_status_msg = _parent_status_msg;
		this.name = _parent_name + " - Status Log";
		this.log_size = _log_size;
		this.is_latched = false;
		this.status_msg = new System.Windows.Forms.Label();
		this.status_msg.Visible = false;
		this.Thread1 = new System.ComponentModel.BackgroundWorker();
		this.Thread1.DoWork += new System.ComponentModel.DoWorkEventHandler(this.Thread1_DoWork);
		this.Thread1.ProgressChanged += new System.ComponentModel.ProgressChangedEventHandler(this.Thread1_ProgressChanged);
		this.Thread1.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.Thread1_RunWorkerCompleted);
		this.Thread1.WorkerSupportsCancellation = true;
		this.Thread1.WorkerReportsProgress = true;
		this.utils = new Utils();
		this.Gui_Create_FormOnly();
		this.cfg_file = new ConfigFile(this.name);
		this.Config_Load();
		this.table_data = new System.Collections.ArrayList();
		this.added_data = new System.Collections.ArrayList();
		this.paused = false;
		this.debug_log_file = new DebugLogFile(this.name, true);
		this.Gui_Create_Remaining();
		// Reopens the window if it was visible at the last save. Without a saved value it stays
		// hidden.
		if (this.cfg_file.ReadKeyBool("StatusLogWindowVisible", false))
		{
			this.Gui_Show();
		}

		this.utils.Control_DoubleBuffering_Enable(this.form);
		this.utils.Control_DoubleBuffering_Enable(this.table);
		// Started only after the grid and both lists exist, because every tick reads them.
		this.Thread1.RunWorkerAsync();
		string path = this.debug_log_file.Logs_Path_Get();
		string log_path_str = "Log path = " + path;
		// These first entries record where the log file is written. Like every Add, they also go
		// into the file.
		this.Add(log_path_str);
		string text = this.debug_log_file.Logs_Filename_Get();
		string log_name_str = "Log filename = " + "\"" + text + ".log" + "\"";
		this.Add(log_name_str);
	}

	/// <summary>
	/// A close by the user only hides the form so it can be shown again. Gui_Hide goes through here too.
	/// </summary>
	private void form_FormClosing(object sender, FormClosingEventArgs e)
	{
		// Only a user close is cancelled. Other reasons, such as application exit, let the form
		// close.
		e.Cancel = e.CloseReason == CloseReason.UserClosing;
		this.form.Hide();
	}

	private void form_FormClosed(object sender, FormClosedEventArgs e)
	{
	}

	/// <summary>
	/// Toggles pausing. While paused the grid stops updating, but new lines still queue and still
	/// reach the log file.
	/// </summary>
	private void pause_button_Click(object sender, System.EventArgs e)
	{
		if (this.paused)
		{
			this.paused = false;
			this.pause_button.Text = "Pause";
		}
		else
		{
			this.paused = true;
			this.pause_button.Text = "Run";
		}

		this.pause_button.Refresh();
	}

	private void clear_button_Click(object sender, System.EventArgs e)
	{
		// Empties both the shown and the queued lines, so nothing queued reappears on the next
		// tick.
		lock (this.table_data)
		{
			lock (this.added_data)
			{
				this.table_data.Clear();
				this.added_data.Clear();
				this.table.Invalidate();
				this.table.FirstDisplayedScrollingRowIndex = 0;
			}
		}
	}

	/// <summary>
	/// Builds a header of the window name between two 50-dash lines, then appends every shown line,
	/// one per row. Lines still queued are left out.
	/// </summary>
	private void c2c_button_Click(object sender, System.EventArgs e)
	{
		string copy_str = null;
		string enter = System.Environment.NewLine;
		string separator = new string('-', 50);
		copy_str += separator + enter;
		enter = System.Environment.NewLine;
		string dialog_name = this.name;
		copy_str += dialog_name + enter;
		enter = System.Environment.NewLine;
		separator = new string('-', 50);
		copy_str += separator + enter;
		IEnumerator enumerator = this.table_data.GetEnumerator();
		try
		{
			while (enumerator.MoveNext())
			{
				string info = (string)enumerator.Current;
				copy_str += info + System.Environment.NewLine;
			}
		}
		finally
		{
			IDisposable disposable = enumerator as System.IDisposable;
			if (disposable != null)
			{
				disposable.Dispose();
			}
		}

		// Clipboard.SetText throws on an empty string, but the header guarantees the text is never
		// empty.
		Clipboard.SetText(copy_str);
	}

	/// <summary>
	/// Lines without +s pass through unchanged. With +s, all four markers are stripped, and unless
	/// latched the text becomes the status label: +f turns it red, +p green, each latching, and +c
	/// first clears a latch. For example, "Done+s+p" shows "Done" in green. A later "Busy+s" is
	/// then only logged, until a message with "+s+c" arrives.
	/// </summary>
	private string StatusMsg_SaveAny(string @string)
	{
		if (@string.Contains("+s"))
		{
			if (@string.Contains("+c"))
			{
				this.status_msg.ForeColor = System.Drawing.Color.Black;
				this.is_latched = false;
			}

			if (this.is_latched == false)
			{
				this.status_msg.ForeColor = System.Drawing.Color.Black;
				if (@string.Contains("+f"))
				{
					this.status_msg.ForeColor = System.Drawing.Color.Red;
					this.is_latched = true;
				}

				if (@string.Contains("+p"))
				{
					this.status_msg.ForeColor = System.Drawing.Color.Green;
					this.is_latched = true;
				}

				@string = @string.Replace("+s", "");
				@string = @string.Replace("+c", "");
				@string = @string.Replace("+f", "");
				@string = @string.Replace("+p", "");
				this.status_msg.Text = @string;
				this.status_msg_changed = true;
			}
			else
			{
				@string = @string.Replace("+s", "");
				@string = @string.Replace("+c", "");
				@string = @string.Replace("+f", "");
				@string = @string.Replace("+p", "");
			}
		}

		return @string;
	}

	/// <summary>
	/// Runs on each worker tick. It does nothing while paused or hidden, so lines wait in
	/// added_data, which Add caps at log_size.
	/// </summary>
	private void Table_Update()
	{
		if (!this.paused && this.form.Visible)
		{
			if (table_update_busy == 0)
			{
				// Skips this tick if an earlier call is still inside the loop.
				table_update_busy++;
				lock (this.added_data)
				{
					lock (this.table_data)
					{
						if (this.added_data.Count != 0)
						{
							// Moves queued lines oldest first. Whenever the count would exceed the
							// grid's row count, the oldest shown line is dropped. With 100 rows
							// full and 3 lines queued, the 3 oldest shown lines go.
							do
							{
								this.table_data.Add(this.added_data[0]);
								if (this.table_data.Count > this.table.RowCount)
								{
									this.table_data.RemoveAt(0);
								}

								this.added_data.RemoveAt(0);
							}
							while (this.added_data.Count != 0);

							// Scrolls and redraws once per batch rather than once per line.
							this.Table_AutoScrollToLatest();
							this.table.Invalidate();
						}
					}
				}

				table_update_busy = 0;
			}
		}
	}

	/// <summary>
	/// Builds the form and blank controls only. Their layout waits for Gui_Create_Remaining, which
	/// sizes them from the form's client area after Config_Load has applied saved placement.
	/// </summary>
	private void Gui_Create_FormOnly()
	{
		this.form = new System.Windows.Forms.Form();
		this.components = new System.ComponentModel.Container();
		this.table = new System.Windows.Forms.DataGridView();
		this.column1 = new System.Windows.Forms.DataGridViewTextBoxColumn();
		this.pause_button = new System.Windows.Forms.Button();
		this.clear_button = new System.Windows.Forms.Button();
		this.c2c_button = new System.Windows.Forms.Button();
		this.form.Name = "log_form";
		this.form.Text = this.utils.ToolName_ReturnLast_X_Parts(this.name, 2);
		this.form.Visible = false;
		this.form.AutoScaleDimensions = new System.Drawing.SizeF(96f, 96f);
		this.form.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
		this.form.MinimumSize = new System.Drawing.Size(350, 190);
		this.form.MaximumSize = new System.Drawing.Size(1000, 900);
		this.form.Size = new System.Drawing.Size(this.cfg_form_size.Width, this.cfg_form_size.Height);
		this.form.Font = new System.Drawing.Font("Consolas", 12f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
		this.form.ShowIcon = false;
		this.form.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
		this.form.ControlBox = true;
		this.form.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.form_FormClosing);
		this.form.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.form_FormClosed);
		this.form.Shown += new System.EventHandler(this.StatusLog_Shown);
		this.form.Controls.Add(this.table);
		this.form.Controls.Add(this.pause_button);
		this.form.Controls.Add(this.clear_button);
		this.form.Controls.Add(this.c2c_button);
	}

	/// <summary>
	/// Lays out the grid and buttons from the form's current client size. It must therefore run
	/// after saved placement is loaded.
	/// </summary>
	private void Gui_Create_Remaining()
	{
		((System.ComponentModel.ISupportInitialize)(this.table)).BeginInit();
		this.table.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] { this.column1 });
		this.table.Name = "log_table";
		this.table.Location = new System.Drawing.Point(0, 0);
		// The bottom 40 pixels are left for the button row, which sits 30 pixels above the lower
		// edge.
		this.table.Size = new System.Drawing.Size(this.form.ClientSize.Width, this.form.ClientSize.Height - 40);
		this.table.ReadOnly = true;
		this.table.BorderStyle = System.Windows.Forms.BorderStyle.None;
		this.table.GridColor = System.Drawing.Color.Gainsboro;
		this.table.ColumnHeadersVisible = false;
		// The grid always has log_size rows. table_data fills them from the top, and rows past its
		// count stay blank.
		this.table.RowCount = this.log_size;
		this.table.RowHeadersVisible = false;
		this.table.RowTemplate.Resizable = System.Windows.Forms.DataGridViewTriState.False;
		this.table.RowTemplate.ReadOnly = true;
		this.table.AllowUserToAddRows = false;
		this.table.AllowUserToResizeRows = false;
		this.table.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
		this.table.AutoSizeRowsMode = System.Windows.Forms.DataGridViewAutoSizeRowsMode.AllCells;
		// In virtual mode the grid stores no values. It asks table_CellValueNeeded for each cell
		// as it paints.
		this.table.VirtualMode = true;
		this.table.CellValueNeeded += new System.Windows.Forms.DataGridViewCellValueEventHandler(this.table_CellValueNeeded);
		this.table.CellFormatting += new System.Windows.Forms.DataGridViewCellFormattingEventHandler(this.table_CellFormatting);
		this.table.MouseEnter += new System.EventHandler(this.table_MouseEnter);
		this.table.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
		this.column1.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
		this.column1.DefaultCellStyle.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
		this.column1.ReadOnly = true;
		this.column1.Resizable = System.Windows.Forms.DataGridViewTriState.True;
		this.pause_button.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left;
		this.pause_button.Location = new System.Drawing.Point(3, this.form.ClientSize.Height - 30);
		this.pause_button.Name = "log_pause_button";
		this.pause_button.Size = new System.Drawing.Size(75, 23);
		this.pause_button.Text = "Pause";
		this.pause_button.UseVisualStyleBackColor = true;
		this.pause_button.Click += new System.EventHandler(this.pause_button_Click);
		this.clear_button.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left;
		this.clear_button.Location = new System.Drawing.Point(84, this.form.ClientSize.Height - 30);
		this.clear_button.Name = "log_clear_button";
		this.clear_button.Size = new System.Drawing.Size(75, 23);
		this.clear_button.Text = "Clear";
		this.clear_button.UseVisualStyleBackColor = true;
		this.clear_button.Click += new System.EventHandler(this.clear_button_Click);
		this.c2c_button.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left;
		this.c2c_button.Location = new System.Drawing.Point(165, this.form.ClientSize.Height - 30);
		this.c2c_button.Name = "copy_to_clipboard_button";
		this.c2c_button.Size = new System.Drawing.Size(120, 23);
		this.c2c_button.Text = "Copy->Clipboard";
		this.c2c_button.UseVisualStyleBackColor = true;
		this.c2c_button.Click += new System.EventHandler(this.c2c_button_Click);
		((System.ComponentModel.ISupportInitialize)(this.table)).EndInit();
	}

	private void Config_Load()
	{
		this.cfg_file.ReadKeysForm(this.form);
	}

	/// <summary>
	/// Stores placement and whether the window is open. Init reads the flag back to reopen the
	/// window.
	/// </summary>
	private void Config_Save()
	{
		this.cfg_file.WriteKeysForm(this.form);
		this.cfg_file.WriteKeyBool("StatusLogWindowVisible", this.form.Visible);
		this.cfg_file.SaveToFile();
	}

	/// <summary>
	/// Loops until cancelled. Each pass requests a UI update, then sleeps 25 times for 10 ms, about
	/// 250 ms in all. It checks for cancellation between sleeps, so a cancel is noticed within
	/// about 10 ms.
	/// </summary>
	private void Thread1_DoWork(object sender, System.ComponentModel.DoWorkEventArgs e)
	{
		System.Threading.Thread.CurrentThread.Priority = System.Threading.ThreadPriority.BelowNormal;
		for (
; ; )
		{
			this.Thread1.ReportProgress(0);
			int delay = 25;
			do
			{
				delay--;
				if (this.Thread1.CancellationPending)
				{
					break;
				}

				System.Threading.Thread.Sleep(10);
			}
			while (delay != 0);
			if (this.Thread1.CancellationPending)
			{
				break;
			}
		}

		// Marks the run as cancelled, the only way this loop ends without an exception.
		e.Cancel = true;
	}

	/// <summary>
	/// Runs on the context captured by RunWorkerAsync, so the grid and labels are changed there and
	/// not on the worker thread.
	/// </summary>
	private void Thread1_ProgressChanged(object sender, System.ComponentModel.ProgressChangedEventArgs e)
	{
		this.Table_Update();
		this.ParentStatus_Update();
	}

	/// <summary>
	/// Shows a message only for an exception that escaped DoWork. A normal cancel shows nothing.
	/// </summary>
	private void Thread1_RunWorkerCompleted(object sender, System.ComponentModel.RunWorkerCompletedEventArgs e)
	{
		if (e.Error != null)
		{
			System.Windows.Forms.MessageBoxButtons button = System.Windows.Forms.MessageBoxButtons.OK;
			string msgbox_title = "Exception";
			string msgbox_message = "An exception occured in StatusLog::Thread1_DoWork";
			System.Windows.Forms.MessageBoxIcon icon = System.Windows.Forms.MessageBoxIcon.Hand;
			System.Windows.Forms.MessageBox.Show(msgbox_message, msgbox_title, button, icon);
		}
	}

	/// <summary>
	/// Rows past the number of shown lines get no value and stay empty. Column 0 is the only
	/// column.
	/// </summary>
	private void table_CellValueNeeded(object sender, System.Windows.Forms.DataGridViewCellValueEventArgs e)
	{
		int visible_row_count = this.table_data.Count;
		if (e.RowIndex >= visible_row_count)
		{
			return;
		}

		switch (e.ColumnIndex)
		{
			case 0:
			{
				ArrayList table_data1 = this.table_data;
				int index = e.RowIndex;
				e.Value = table_data1[index];
				break;
			}

		}
	}

	private void table_CellFormatting(object sender, System.Windows.Forms.DataGridViewCellFormattingEventArgs e)
	{
		int visible_row_count = this.table_data.Count;
		if (e.RowIndex >= visible_row_count)
		{
			return;
		}
	}

	/// <summary>
	/// Estimates how many rows fit from the grid height and the template row height, padded by 10
	/// percent plus one, then scrolls so the newest line sits near the bottom. For a 300 px grid
	/// with 22 px rows: integer 300/23 = 13, and 13 * 1.1 + 1 = 15.3, so 15 rows fit. With 40 lines
	/// shown, row 25 becomes the first displayed.
	/// </summary>
	private void Table_AutoScrollToLatest()
	{
		int visible_rows = (int)((double)(this.table.Size.Height / (this.table.RowTemplate.Height + 1)) * (double)1.1f + 1.0);
		visible_rows = (visible_rows >= 1) ? visible_rows : 1;
		if (this.table_data.Count > 0)
		{
			if (this.table_data.Count < visible_rows)
			{
				this.table.FirstDisplayedScrollingRowIndex = 0;
			}
			else
			{
				// Any exception from setting the index is shown in a message box instead of
				// propagating.
				try
				{
					this.table.FirstDisplayedScrollingRowIndex = this.table_data.Count - visible_rows;
				}
				catch (System.Exception e)
				{
					System.Windows.Forms.MessageBoxButtons msgbox_button = System.Windows.Forms.MessageBoxButtons.OK;
					string msgbox_message = e.Message;
					string msgbox_title = "this->table->FirstDisplayedScrollingRowIndex = this->table->RowCount - visible_rows";
					System.Windows.Forms.MessageBoxIcon icon = System.Windows.Forms.MessageBoxIcon.Hand;
					System.Windows.Forms.MessageBox.Show(msgbox_message, msgbox_title, msgbox_button, icon);
					IDisposable disposable = e as System.IDisposable;
					if (disposable != null)
					{
						disposable.Dispose();
					}
				}
			}
		}
	}

	/// <summary>
	/// Takes focus when the pointer enters, so the grid receives keyboard input without a click.
	/// </summary>
	private void table_MouseEnter(object sender, System.EventArgs e)
	{
		this.table.Focus();
	}

	private void StatusLog_Shown(object sender, System.EventArgs e)
	{
		this.utils.AutoScale_Form(this.form);
	}

	/// <summary>
	/// Copies a changed status label to the parent's label once per change. It then drives the
	/// indicator on a four-tick cycle. Step 0 paints green for PASSED, red for FAILED and light
	/// green otherwise. Steps 1 and 2 make it transparent while RUNNING, giving a blink. Step 3
	/// only resets the counter. The counter advances only when both an indicator and a pointer are
	/// set.
	/// </summary>
	private void ParentStatus_Update()
	{
		if (this.parent_status_msg != null && this.status_msg_changed)
		{
			this.parent_status_msg.Text = this.status_msg.Text;
			this.parent_status_msg.ForeColor = this.status_msg.ForeColor;
			this.status_msg_changed = false;
		}

		if (this.parent_status_indicator != null && this.parent_status != null)
		{
			int step = parent_status_update_step;
			parent_status_update_step++;
			switch (step)
			{
				case 0:
				{
					switch (*this.parent_status)
					{
						case STATUS.PASSED:
						{
							this.parent_status_indicator.BackColor = System.Drawing.Color.Green;
							break;
						}

						case STATUS.FAILED:
						{
							this.parent_status_indicator.BackColor = System.Drawing.Color.Red;
							break;
						}

						default:
						{
							this.parent_status_indicator.BackColor = System.Drawing.Color.LightGreen;
							break;
						}

					}

					break;
				}

				case 1:
				case 2:
				{
					if (*this.parent_status == STATUS.RUNNING)
					{
						this.parent_status_indicator.BackColor = System.Drawing.Color.Transparent;
					}

					break;
				}

				default:
				{
					parent_status_update_step = 0;
					break;
				}

			}
		}
	}

	/// <summary>
	/// Uses a fixed name and 100 rows with no parent controls. The pointer is stored after Init has
	/// started the worker, and ParentStatus_Update skips the indicator while it is still null.
	/// </summary>
	public StatusLog(STATUS* _parent_status)
	{
		this.status_msg_changed = false;
		this.Init("Dummy", 100, null, null, null);
		this.parent_status = _parent_status;
	}

	/// <summary>
	/// Connects the parent's indicator button and status label. parent_status stays null unless the
	/// public field is set.
	/// </summary>
	public StatusLog(string _parent_name, int _log_size, Status _parent_status, System.Windows.Forms.Button _parent_status_indicator, System.Windows.Forms.Label _parent_status_msg)
	{
		this.status_msg_changed = false;
		this.Init(_parent_name, _log_size, _parent_status, _parent_status_indicator, _parent_status_msg);
	}

	/// <summary>
	/// Has no parent controls, but status markers still update the label returned by
	/// SpecialStatusLabel_GetLatest.
	/// </summary>
	public StatusLog(string _parent_name, int _log_size)
	{
		this.status_msg_changed = false;
		this.Init(_parent_name, _log_size, null, null, null);
	}

	/// <summary>
	/// Restores a minimized window and raises it, whether or not it was already showing.
	/// </summary>
	public void Gui_Show()
	{
		if (!this.form.Visible)
		{
			this.form.Show();
		}

		this.form.WindowState = System.Windows.Forms.FormWindowState.Normal;
		this.form.BringToFront();
	}

	/// <summary>
	/// Form.Close reports UserClosing, so form_FormClosing cancels it and the form is only hidden.
	/// </summary>
	public void Gui_Hide()
	{
		this.form.Close();
	}

	/// <summary>
	/// Returns the live label, so its text and colour keep following later status messages.
	/// </summary>
	public System.Windows.Forms.Label SpecialStatusLabel_GetLatest()
	{
		return this.status_msg;
	}

	/// <summary>
	/// Appends the markers that StatusMsg_SaveAny reads. Every listed type sets the status label.
	/// PASS and FAIL latch it in green or red, and CLEAR unlatches first. A type not listed adds
	/// nothing, so the line is only logged.
	/// </summary>
	public void Add(string @string, STATUSLOG_LABEL_TYPE type)
	{
		switch (type)
		{
			case STATUSLOG_LABEL_TYPE.GENERAL:
			{
				@string += "+s";
				break;
			}

			case STATUSLOG_LABEL_TYPE.PASS:
			{
				@string += "+s+p";
				break;
			}

			case STATUSLOG_LABEL_TYPE.FAIL:
			{
				@string += "+s+f";
				break;
			}

			case STATUSLOG_LABEL_TYPE.CLEAR:
			{
				@string += "+s+c";
				break;
			}

		}
		this.Add(@string);
	}

	public void Add(string @string)
	{
		// Strips status markers first, so the grid and the log file both get the plain text.
		@string = this.StatusMsg_SaveAny(@string);
		// Line breaks become visible tags: "\r\n" turns into [0D][0A], which keeps each entry on
		// one row.
		@string = @string.Replace("\r", "[0D]");
		@string = @string.Replace("\n", "[0A]");
		lock (this.added_data)
		{
			this.added_data.Add(@string);
			int size = this.log_size;
			// The queue is capped at log_size by dropping its oldest line. While paused with 100
			// rows, only the newest 100 lines wait.
			if (this.added_data.Count > size)
			{
				this.added_data.RemoveAt(0);
			}
		}

		// The file gets every line, including any later dropped from the queue.
		this.debug_log_file.Add(@string);
	}

	/// <summary>
	/// Printable characters pass through, and control characters become a bracketed name from
	/// Utils. Any other character becomes its hex code, so code 200 with no name would become
	/// [0xC8]. Null or empty input logs No Data. The result goes through Add, so a +s inside the
	/// data is still read as a status marker.
	/// </summary>
	public void Add_AsAsciiComms(string @string)
	{
		string converted = "";
		if (@string == null || @string.Length == 0)
		{
			@string = "No Data";
		}

		for (int index = 0; index < @string.Length; index++)
		{
			char asciiChar = @string[index];
			if (Utils.Ascii_IsCharPrintable(asciiChar))
			{
				converted += asciiChar;
			}
			else
			{
				string name = Utils.Ascii_ControlChar_To_Name(asciiChar);
				if (!name.Equals(""))
				{
					converted += "[" + name + "]";
				}
				else
				{
					int character_index = System.Convert.ToInt32(asciiChar);
					string hex = $"{character_index:X2}";
					converted += "[0x" + hex + "]";
				}
			}
		}

		this.Add(converted);
	}

	/// <summary>
	/// Writes each byte as two uppercase hex digits with no separator, so {0x0A, 0xFF} gives 0AFF.
	/// Null or empty data logs No Data.
	/// </summary>
	public void Add_AsHex(byte[] data)
	{
		string converted;
		if (data != null && data.Length != 0)
		{
			converted = "";
			int index = 0;
			int data_count = data.Length;
			while (index < data_count)
			{
				int hex_value = System.Convert.ToInt32(data[index]);
				converted += $"{hex_value:X2}";
				index++;
			}
		}
		else
		{
			converted = "No Data";
		}

		this.Add(converted);
	}

	public void CloseLogFile()
	{
		this.debug_log_file.CloseLogFile();
	}

	public void DeleteAllFiles()
	{
		this.debug_log_file.DeleteAllFiles();
	}

	public string Logs_Path_Get()
	{
		string pathname = this.debug_log_file.Logs_Path_Get();
		return pathname;
	}

	private void ReleaseResources()
	{
		// The worker is stopped first, because its ticks touch the table and the form.
		this.Thread1?.CancelAsync();
		// Saved before the form is disposed, because it reads the form's placement and visibility.
		this.Config_Save();
		this.cfg_file?.Dispose();
		this.debug_log_file?.Dispose();
		this.utils?.Dispose();
		this.pause_button?.Dispose();
		this.clear_button?.Dispose();
		this.c2c_button?.Dispose();
		this.status_msg?.Dispose();
		this.table?.Dispose();
		this.components?.Dispose();
		this.form?.Dispose();
		this.Thread1?.Dispose();
	}

	/// <summary>
	/// Only managed cleanup is done here, so a call with false releases nothing.
	/// </summary>
	protected virtual void Dispose(bool disposing)
	{
		if (disposing)
		{
			this.ReleaseResources();
		}
	}

	public void Dispose()
	{
		this.Dispose(true);
		GC.SuppressFinalize(this);
	}
}
