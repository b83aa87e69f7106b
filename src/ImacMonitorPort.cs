/*
 * Runs a serial monitor session on a device to read, write and verify code images, using a
 * background worker and two nested step machines. A public start call sets task_A and its data,
 * then starts the worker. Each worker pass waits for the last exchange to finish, and
 * Thread1_RunWorkerCompleted hands that status to Task_B, which runs one sub-step per pass. When a
 * Task_B sub-job ends, task_A advances and chooses the next sub-job. Codes 3, 6, 7 and 8 act as
 * idle, running, pass and fail throughout, and the data_blocks arrays, data_blocks_idx and both
 * step counters are shared state.
 */
using System;
using System.ComponentModel;
using System.Threading;
using System.Windows.Forms;

public class ImacMonitorPort : IDisposable
{
	private string name;

	/// <summary>
	/// Last reply read by Task_B. The XRAM read steps strip and trim it in place before saving it.
	/// </summary>
	private string rx_data;

	/// <summary>
	/// Top-level job: 10 for SLP read, 20 for SLP write, 40 for OS write, or an end code.
	/// task_A_step counts its steps from 1.
	/// </summary>
	private int task_A;

	private int task_A_step;

	/// <summary>
	/// Current sub-job: 10 is prompt sync, 20/21 is an XRAM read, and 30/40/50/60 send a file for
	/// RAM link, RAM verify, ROM link or ROM verify. It may also hold an end code.
	/// </summary>
	private int task_B;

	private int task_B_step;

	/// <summary>
	/// Set by Tx_Data so the next worker pass waits for a reply and Task_B reads it. Cleared once
	/// the reply is read.
	/// </summary>
	private bool expect_rx;

	/// <summary>
	/// Working rows: either 16-byte XRAM rows read back (2048 for a full read) or hex file lines
	/// being sent. Entries are replaced in place by their stripped or converted forms.
	/// </summary>
	private string[] data_blocks_1;

	/// <summary>
	/// Reference copy compared with data_blocks_1: the first read during an SLP read, or the
	/// original file during SLP write verification.
	/// </summary>
	private string[] data_blocks_2;

	/// <summary>
	/// Start address as hex text, used in the read command and in each expected row header.
	/// </summary>
	private string data_start_addr;

	private int data_blocks_idx;

	private bool verify_enabled;

	private bool restart_imac_on_pass;

	/// <summary>
	/// progress is bumped once per Task_B call on an active sub-job. Progress() scales it between
	/// progress_min and progress_max.
	/// </summary>
	private int progress;

	private int progress_min;

	private int progress_max;

	private Utils utils;

	private SerialDriver serial_driver;

	private StatusLog status_log;

	private BackgroundWorker Thread1;

	public string slp_code_version_string;

	public CallBackEvent1 callback_to_parent;

	/// <summary>
	/// Runs one step of the sub-job in task_B, given the driver status of the last exchange. It
	/// returns 6 while the sub-job continues, or else its end code. Steps that repeat once per row
	/// decrement task_B_step, so the same step runs again on the next call.
	/// </summary>
	private int Task_B(int comms_status)
	{
		if (comms_status == 6)
		{
			return 6;
		}
		// Any status other than idle or done fails the sub-job. The one exception is the reply to
		// the first short prompt, which step 2 answers by retrying with the long prompt.
		if (comms_status != 3 && comms_status != 7)
		{
			if (task_B != 10 || task_B_step != 1)
			{
				task_B = 8;
				serial_driver.Reset();
				status_log.Add("Rx Error");
			}
		}
		// An empty reply is only logged as a timeout here. The step logic decides what it means.
		if ((comms_status != 3) && (expect_rx == true))
		{
			rx_data = serial_driver.Rx_GetDataAs_SysStr();
			if (rx_data == "")
			{
				status_log.Add("Rx Timeout");
			}
			else
			{
				string str = "Rx = " + rx_data;
				status_log.Add_AsAsciiComms(str);
			}
			expect_rx = false;
		}
		int step = task_B_step + 1;
		task_B_step = step;
		int task = task_B;
		switch (task)
		{
		case 3:
		case 7:
		case 8:
			break;
		case 10:
			progress++;
			// Step 1 sends one escape. If that exchange ended as done, step 2 finishes. Otherwise
			// step 2 sends the long escape burst and step 3 finishes.
			switch (step)
			{
			case 2:
				if (comms_status == 7)
				{
					task_B = 7;
					serial_driver.Txchardelay_Write(0);
					GC.KeepAlive(this);
				}
				else
				{
					Prompt_Request(1);
				}
				break;
			case 3:
				serial_driver.Txchardelay_Write(0);
				GC.KeepAlive(this);
				task_B = 7;
				break;
			default:
				Prompt_Request(0);
				break;
			}
			break;
		case 20:
		case 21:
			progress++;
			switch (step)
			{
			case 1:
				data_blocks_idx = 0;
				XramRead_RequestHeader();
				break;
			case 2:
				// The reply to the read command must begin with the command echo and the column
				// header. That header is removed so the first row can be saved.
				if (rx_data.StartsWith("X" + data_start_addr + "      0  1  2  3  4  5  6  7  8  9  A  B  C  D  E  F  \n\r"))
				{
					rx_data = rx_data.Replace("X" + data_start_addr + "      0  1  2  3  4  5  6  7  8  9  A  B  C  D  E  F  \n\r", "");
					XramRead_SaveBlockToArray();
					XramRead_RequestNext16bytes();
					data_blocks_idx++;
				}
				else
				{
					task_B = 8;
				}
				break;
			case 3:
			{
				// Saves the row answering the previous '+' request and asks for another until
				// every data_blocks_1 slot is filled. After that, the rows are checked and
				// stripped.
				XramRead_SaveBlockToArray();
				int next_idx = data_blocks_idx + 1;
				data_blocks_idx = next_idx;
				if (next_idx < data_blocks_1.Length)
				{
					XramRead_RequestNext16bytes();
					task_B_step--;
				}
				else if (XramRead_VerifyAndStrip())
				{
					// Read 20 keeps its rows in data_blocks_2 so the second read (21) can be
					// compared with them.
					if (task_B == 20)
					{
						string[] array = data_blocks_1;
						Array.Copy(array, data_blocks_2, array.Length);
					}
					task_B = 7;
				}
				else
				{
					task_B = 8;
				}
				break;
			}
			default:
				task_B = 8;
				break;
			}
			break;
		case 30:
		case 40:
		case 50:
		case 60:
			progress++;
			// Step 1 sends Link for 30/50 and Verify for 40/60. Step 2 picks RAM or ROM, step 3
			// repeats once per line, and step 4 ends.
			switch (step - 1)
			{
			case 0:
				switch (task)
				{
				default:
					Verify_OptionRequest();
					break;
				case 30:
				case 50:
					Link_OptionRequest();
					break;
				}
				break;
			case 1:
				RamOrRom_OptionRequest();
				break;
			case 2:
				// The final line goes through XramSend_LastBlock so the wait ends on the
				// completion message instead of a single '.'. For example, with 1025 lines,
				// indexes 0 to 1023 use NextBlock and index 1024 uses LastBlock.
				if (data_blocks_idx >= data_blocks_1.Length - 1)
				{
					XramSend_LastBlock();
				}
				else
				{
					XramSend_NextBlock();
					data_blocks_idx++;
					task_B_step--;
				}
				break;
			case 3:
				task_B = 7;
				break;
			default:
				task_B = 8;
				break;
			}
			break;
		default:
			task_B = 8;
			break;
		}
		int result = task_B;
		// Only end codes pass through; any other value tells the caller the sub-job is still
		// running.
		if (result == 3 || result == 7 || result == 8)
		{
			return result;
		}
		return 6;
	}

	/// <summary>
	/// Sends escape characters to bring the monitor back to its main prompt, with the monitor
	/// banner as the receive terminator. Type 0 sends one escape and any other type sends 27. Each
	/// 'e' is replaced by ESC (0x1B) before sending.
	/// </summary>
	private void Prompt_Request(int prompt_type)
	{
		// Per-character transmit delay while prompting; Task_B and Sleep set it back to 0.
		serial_driver.Txchardelay_Write(100);
		GC.KeepAlive(this);
		serial_driver.Rx_Terminator("\n\n\rPriledor DNET_SL Monitor\n\rEnvironment Code Register Data Xdata Link Verify Go < > + - CR ESC\n\r>", 100);
		string data;
		if (prompt_type == 0)
		{
			serial_driver.Rx_Timeouts(1000, 1000);
			data = "e";
			status_log.Add("Request prompt (short)");
		}
		else
		{
			serial_driver.Rx_Timeouts(1000, 1000);
			data = "eeeeeeeeeeeeeeeeeeeeeeeeeee";
			status_log.Add("Request prompt (long)");
		}
		data = data.Replace('e', '\u001b');
		Tx_Data(data);
	}

	/// <summary>
	/// Sends 'X' plus the start address to begin a memory dump. The reply is expected to end at an
	/// '='.
	/// </summary>
	private void XramRead_RequestHeader()
	{
		serial_driver.Rx_Terminator("=", 132);
		serial_driver.Rx_Timeouts(1000, 1000);
		string data = "X" + data_start_addr;
		Tx_Data(data);
	}

	/// <summary>
	/// '+' asks for the next row. Its reply is expected to end at ')='.
	/// </summary>
	private void XramRead_RequestNext16bytes()
	{
		serial_driver.Rx_Terminator(")=", 73);
		serial_driver.Rx_Timeouts(1000, 1000);
		Tx_Data("+");
	}

	/// <summary>
	/// Turns 2048 stripped 16-byte rows into 1024 Intel HEX data records of 32 bytes plus an end
	/// record, replacing data_blocks_1. It also sets slp_code_version_string. Returns 7, or 8 if
	/// the row count is not 2048.
	/// </summary>
	private int SlpCodeRead_ProcessData()
	{
		status_log.Add("SlpCodeRead_ProcessData - Start");
		string[] read_blocks = data_blocks_1;
		if (read_blocks.Length != 2048)
		{
			status_log.Add("Error - slp_read_data size");
			GC.KeepAlive(this);
			return 8;
		}
		// Row 771 plus the first 8 hex digits of row 772 make 40 hex digits, which are passed to
		// the converter with a count of 20.
		string line = read_blocks[771];
		string part = read_blocks[772];
		line += part.Substring(0, 8);
		line = utils.String_ConvertHexAsciiToAscii(line, 0, 20);
		slp_code_version_string = line.Trim();
		// 2048 / 2 + 1 = 1025 slots: 1024 records, plus the end record at index 1024.
		string[] hex_lines = new string[data_blocks_1.Length / 2 + 1];
		int line_idx = 0;
		int address = 32768;
		while (true)
		{
			// Record layout: ':', byte count 20, a 4-digit address, type 00, then two rows (64 hex
			// digits) of data.
			line = ":20";
			line += string.Format("{0:X4}", address);
			line += "00";
			line += data_blocks_1[line_idx * 2];
			line += data_blocks_1[line_idx * 2 + 1];
			int checksum = 0;
			// Sums the 36 bytes from the count through the data, which are characters 1 to 72.
			int i = 1;
			while (i < 73)
			{
				string byte_str = line.Substring(i, 2);
				checksum = Convert.ToInt32(byte_str, 16) + checksum;
				i += 2;
			}
			// Two's-complement checksum: formatting the negative sum gives eight hex digits, and
			// only the last two are kept. For example, a sum of 0x1A3 gives FFFFFE5D, so the
			// checksum is 5D.
			part = string.Format("{0:X2}", -checksum);
			part = part.Substring(part.Length - 2, 2);
			line += part;
			hex_lines.SetValue(line, line_idx);
			line_idx++;
			address += 32;
			// Addresses run from 0x8000 to 0xFFE0 in steps of 0x20, giving 1024 records.
			if (address >= 65536)
			{
				break;
			}
		}
		hex_lines.SetValue(":00000001FF", 1024);
		data_blocks_1 = hex_lines;
		status_log.Add("SlpCodeRead_ProcessData - End");
		GC.KeepAlive(this);
		return 7;
	}

	/// <summary>
	/// Compares the first length entries of both arrays as strings and logs each mismatch without
	/// stopping. Returns false if any pair differed; a length of zero returns true.
	/// </summary>
	private bool DataBlocks1and2_Compare(int length)
	{
		bool result = true;
		status_log.Add("DataBlocks1and2_Compare - Start");
		int line_idx = 0;
		if (0 < length)
		{
			do
			{
				if (!Convert.ToString(data_blocks_1.GetValue(line_idx)).Equals(Convert.ToString(data_blocks_2.GetValue(line_idx))))
				{
					status_log.Add("Error - Verify failure at line " + line_idx + " of " + length);
					status_log.Add("Data 1 = " + Convert.ToString(data_blocks_1.GetValue(line_idx)));
					status_log.Add("Data 2 = " + Convert.ToString(data_blocks_2.GetValue(line_idx)));
					result = false;
				}
				line_idx++;
			}
			while (line_idx < length);
		}
		GC.KeepAlive(this);
		return result;
	}

	private void Link_OptionRequest()
	{
		status_log.Add("Requesting 'L'ink");
		// Sends 'L'. The echoed question about ROM or RAM ends the reply.
		serial_driver.Rx_Terminator("L\n\r    ---- Download Program to ROM (C) or RAM (X) Flash memory ? ", 66);
		serial_driver.Rx_Timeouts(1000, 1000);
		Tx_Data("L");
	}

	private void Verify_OptionRequest()
	{
		status_log.Add("Requesting 'V'erify");
		serial_driver.Rx_Terminator("V\n\r    ---- Verify Program in ROM (C) or RAM (X) Flash memory ?", 63);
		// The first timeout is longer than for other requests, and a 200 ms pause follows the
		// send.
		serial_driver.Rx_Timeouts(4000, 1000);
		Tx_Data("V");
		Thread.Sleep(200);
		Thread.Yield();
		GC.KeepAlive(this);
	}

	private void RamOrRom_OptionRequest()
	{
		// Sets the terminator to the current job's memory-ready message. Then it sends 'X' (RAM)
		// for tasks 30 and 40, and 'C' (ROM) for any other task.
		switch (task_B)
		{
		case 30:
		case 50:
			serial_driver.Rx_Terminator("\n\r    ---- Clearing Memory ----\n\r    ---- Ready to dowload program.  Send File Now ----", 88);
			break;
		}
		if (task_B == 40)
		{
			serial_driver.Rx_Terminator("\n\r    ---- Ready to verify RAM Flash memory. Send File Now ----", 62);
		}
		if (task_B == 60)
		{
			serial_driver.Rx_Terminator("\n\r    ---- Ready to verify ROM Flash memory. Send File Now ----", 62);
		}
		serial_driver.Rx_Timeouts(1000, 1000);
		switch (task_B)
		{
		default:
			status_log.Add("Requesting ROM option");
			Tx_Data("C");
			break;
		case 30:
		case 40:
			status_log.Add("Requesting RAM option");
			Tx_Data("X");
			break;
		}
		Thread.Sleep(200);
		Thread.Yield();
		GC.KeepAlive(this);
	}

	/// <summary>
	/// Sends the line at data_blocks_idx and expects a reply ending in a single '.'.
	/// </summary>
	private void XramSend_NextBlock()
	{
		serial_driver.Rx_Terminator(".", 1);
		serial_driver.Rx_Timeouts(1000, 1000);
		Tx_Data(data_blocks_1[data_blocks_idx]);
	}

	/// <summary>
	/// Sends the final line and waits, with a longer second timeout, for the copying or verified
	/// message followed by the main prompt. A task_B not listed leaves the terminator empty.
	/// </summary>
	private void XramSend_LastBlock()
	{
		string text = "";
		serial_driver.Rx_Timeouts(1000, 4000);
		if (task_B == 30)
		{
			text = "\n\r    ---- Copying Program to Flash RAM memory ----\n" + "\n\n\rPriledor DNET_SL Monitor\n\rEnvironment Code Register Data Xdata Link Verify Go < > + - CR ESC\n\r>";
		}
		if (task_B == 50)
		{
			text = "\n\r    ---- Copying Program to Flash ROM memory ----\n" + "\n\n\rPriledor DNET_SL Monitor\n\rEnvironment Code Register Data Xdata Link Verify Go < > + - CR ESC\n\r>";
		}
		if (task_B == 40)
		{
			text = "\n\r    ---- Program Verified OK ----\n" + "\n\n\rPriledor DNET_SL Monitor\n\rEnvironment Code Register Data Xdata Link Verify Go < > + - CR ESC\n\r>";
		}
		if (task_B == 60)
		{
			text = "\n\r    ---- Program Verified OK ----\n" + "\n\n\rPriledor DNET_SL Monitor\n\rEnvironment Code Register Data Xdata Link Verify Go < > + - CR ESC\n\r>";
		}
		serial_driver.Rx_Terminator(text, text.Length);
		Tx_Data(data_blocks_1[data_blocks_idx]);
	}

	/// <summary>
	/// Strips non-ASCII characters and keeps the first 58 characters, the length of one row, as
	/// entry data_blocks_idx. The reply must therefore hold at least 58 characters.
	/// </summary>
	private void XramRead_SaveBlockToArray()
	{
		string text = utils.String_StripNonAscii(rx_data);
		rx_data = text;
		text = text.Substring(0, 58);
		rx_data = text;
		data_blocks_1.SetValue(text, data_blocks_idx);
		GC.KeepAlive(this);
	}

	/// <summary>
	/// Checks that each row starts with 'XRAM(addr)=' for its expected address, is 58 characters
	/// long and has 15 spaces. It then cuts the 11-character header and the spaces, leaving 32 hex
	/// digits. Every row is stripped even if a check fails. For example, row 2 of a read from 8000
	/// must start 'XRAM(8020)='.
	/// </summary>
	private bool XramRead_VerifyAndStrip()
	{
		bool result = true;
		status_log.Add("Verifying and strip data blocks structure...");
		int block_idx = 0;
		string[] array = data_blocks_1;
		if (0 < array.Length)
		{
			int offset = 0;
			do
			{
				bool row_ok = true;
				string text = Convert.ToString(array[block_idx]);
				string header = "XRAM(" + string.Format("{0:X4}", offset + Convert.ToInt32(data_start_addr, 16)) + ")=";
				row_ok = (text.StartsWith(header) ? row_ok : false);
				// 11 header characters + 32 hex digits + 15 separating spaces = 58.
				row_ok = ((text.Length == 58) ? row_ok : false);
				int spaces = 0;
				for (int i = 0; i < text.Length; i++)
				{
					if (text[i] == ' ')
					{
						spaces++;
					}
				}
				if (spaces != 15)
				{
					row_ok = false;
				}
				text = text.Substring(11);
				text = text.Replace(" ", "");
				data_blocks_1.SetValue(text, block_idx);
				if (!row_ok)
				{
					result = false;
					status_log.Add("Error - Data verify error starting at address " + header);
					status_log.Add("Data = " + text);
				}
				block_idx++;
				offset += 16;
				array = data_blocks_1;
			}
			while (block_idx < array.Length);
		}
		status_log.Add("Verify complete");
		GC.KeepAlive(this);
		return result;
	}

	private void Go_OptionRequest()
	{
		// Sends 'G' with no terminator and zero timeouts. It is only sent as a job's last action,
		// so no reply is processed.
		serial_driver.Rx_Terminator("", 0);
		serial_driver.Rx_Timeouts(0, 0);
		Tx_Data("G\r\n");
	}

	/// <summary>
	/// Every send goes through here. It triggers the data, pauses 40 ms at lower thread priority,
	/// logs the data and sets expect_rx so the next worker pass waits for the reply.
	/// </summary>
	private void Tx_Data(string data)
	{
		serial_driver.Tx_Mode();
		serial_driver.Tx_Load(data);
		serial_driver.Tx_Trigger();
		Thread.CurrentThread.Priority = ThreadPriority.BelowNormal;
		Thread.Sleep(40);
		Thread.Yield();
		status_log.Add_AsAsciiComms("Tx = " + data);
		expect_rx = true;
	}

	private void Baudrate_Write(int baudrate)
	{
		// Baud rate and bit protocol are written with SD_LOCK.ON.
		serial_driver.Baudrate_Write(baudrate, SD_LOCK.ON);
		GC.KeepAlive(this);
	}

	private void Bitprotocol_Write(string bitprotocol)
	{
		serial_driver.Bitprotocol_Write(bitprotocol, SD_LOCK.ON);
		GC.KeepAlive(this);
	}

	private void Txstartdelay_Write(int txstartdelay)
	{
		serial_driver.Txstartdelay_Write(txstartdelay);
		GC.KeepAlive(this);
	}

	private void Txchardelay_Write(int txchardelay)
	{
		serial_driver.Txchardelay_Write(txchardelay);
		GC.KeepAlive(this);
	}

	private void Settings_Unlock_All()
	{
		serial_driver.Settings_Unlock_All();
		GC.KeepAlive(this);
	}

	/// <summary>
	/// Polls the driver status until it stops reporting 6 when a reply is expected; otherwise it
	/// reports 7 at once. The value becomes e.Result for the completed handler.
	/// </summary>
	private void Thread1_DoWork(object sender, DoWorkEventArgs e)
	{
		Thread.CurrentThread.Priority = ThreadPriority.BelowNormal;
		int result;
		if (expect_rx == true)
		{
			do
			{
				result = serial_driver.Status();
			}
			while (result == 6);
		}
		else
		{
			result = 7;
		}
		e.Result = result;
		GC.KeepAlive(this);
	}

	private void Thread1_ProgressChanged(object sender, ProgressChangedEventArgs e)
	{
	}

	/// <summary>
	/// Runs after each worker pass. While task_A is active, it hands the status to Task_B and
	/// restarts the worker until the sub-job ends. It then advances task_A, clears the sub-step and
	/// row index, and picks the next sub-job.
	/// </summary>
	private void Thread1_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
	{
		Thread.CurrentThread.Priority = ThreadPriority.AboveNormal;
		switch (task_A)
		{
		case 3:
		case 7:
		case 8:
			break;
		default:
			// 6 means the sub-job needs another exchange. An idle or done result lets task_A move
			// on; anything else fails the job.
			switch (Task_B((int)e.Result))
			{
			case 3:
			case 7:
				break;
			case 6:
				Thread1.RunWorkerAsync();
				return;
			default:
				task_A = 8;
				break;
			}
			break;
		}
		int step = task_A_step + 1;
		task_A_step = step;
		task_B_step = 0;
		data_blocks_idx = 0;
		switch (task_A)
		{
		case 3:
			Sleep();
			break;
		case 7:
			status_log.Add("Complete - Pass");
			Sleep();
			break;
		case 10:
			// SLP read steps: sync, first read (copied to data_blocks_2), sync, second read, then
			// both reads must match before the rows become hex records.
			switch (step)
			{
			default:
				task_A = 8;
				break;
			case 1:
				task_B = 10;
				break;
			case 2:
				task_B = 20;
				break;
			case 3:
				task_B = 10;
				break;
			case 4:
				task_B = 21;
				break;
			case 5:
				if (!DataBlocks1and2_Compare(data_blocks_1.Length))
				{
					task_A = 8;
					break;
				}
				task_A = SlpCodeRead_ProcessData();
				break;
			}
			break;
		case 20:
			// SLP write steps: sync, then link the file to RAM. If verify is on: sync, read memory
			// back, convert it, and compare the first 1016 records with the file. Then sync again,
			// optionally send Go, and pass.
			switch (step)
			{
			default:
				task_A = 8;
				break;
			case 1:
				task_B = 10;
				break;
			case 2:
				task_B = 30;
				break;
			case 3:
				if (verify_enabled == true)
				{
					task_B = 10;
					break;
				}
				if (restart_imac_on_pass == true)
				{
					Go_OptionRequest();
				}
				task_A = 7;
				break;
			case 4:
				// The read-back needs 2048 row slots. data_blocks_2 still holds the file for the
				// comparison.
				Array.Resize(ref data_blocks_1, 2048);
				task_B = 21;
				break;
			case 5:
				if (SlpCodeRead_ProcessData() != 7)
				{
					task_A = 8;
					break;
				}
				if (DataBlocks1and2_Compare(1016))
				{
					task_B = 10;
					break;
				}
				task_A = 8;
				break;
			case 6:
				if (restart_imac_on_pass == true)
				{
					Go_OptionRequest();
				}
				task_A = 7;
				break;
			}
			break;
		case 40:
			// OS write steps: sync, send to ROM, sync, send again as a ROM verify, pass.
			switch (step)
			{
			default:
				task_A = 8;
				break;
			case 1:
				task_B = 10;
				break;
			case 2:
				task_B = 50;
				break;
			case 3:
				task_B = 10;
				break;
			case 4:
				task_B = 60;
				break;
			case 5:
				task_A = 7;
				break;
			}
			break;
		default:
			status_log.Add("Incomplete - Fail");
			Sleep();
			break;
		}
		// Pass and fail stop the worker; any other state starts the next pass.
		if (task_A != 7 && task_A != 8)
		{
			Thread1.RunWorkerAsync();
		}
		GC.KeepAlive(this);
	}

	/// <summary>
	/// Opens logging and the serial driver at 9600 baud, 8E2 and zero delays. It forwards driver
	/// change events and wires the worker handlers, then goes idle.
	/// </summary>
	public ImacMonitorPort(GlobalStruct global_struct)
	{
		name = global_struct.tool_name_full + " - ImacMonitorPort";
		callback_to_parent = new CallBackEvent1();
		utils = new Utils();
		expect_rx = false;
		rx_data = "";
		task_A = 3;
		task_A_step = 0;
		task_B = 3;
		task_B_step = 0;
		progress = 0;
		progress_min = 0;
		progress_max = 0;
		status_log = new StatusLog((string)name, 200);
		status_log.Add("...Idle...");
		serial_driver = new SerialDriver((string)name);
		serial_driver.Baudrate_Write(9600, SD_LOCK.ON);
		serial_driver.Bitprotocol_Write("8E2", SD_LOCK.ON);
		serial_driver.Txstartdelay_Write(0);
		serial_driver.Txchardelay_Write(0);
		CallBackEvent1 serial_callback = serial_driver.callback_to_parent;
		serial_callback.add_EventHandler(new CallBackEvent1.delegate1(CallBacks_From_Children));
		Thread1 = new BackgroundWorker();
		Thread1.DoWork += Thread1_DoWork;
		Thread1.RunWorkerCompleted += Thread1_RunWorkerCompleted;
		Thread1.ProgressChanged += Thread1_ProgressChanged;
		Reset();
		Sleep();
	}

	/// <summary>
	/// Disposes the log, utils, driver (after closing its port) and worker. An access error while
	/// closing is shown in a message box instead of propagating.
	/// </summary>
	private void Release_Resources()
	{
		if (status_log != null)
		{
			((IDisposable)status_log).Dispose();
		}
		if (utils != null)
		{
			((IDisposable)utils).Dispose();
		}
		try
		{
			serial_driver.Port_Close();
			if (serial_driver != null)
			{
				((IDisposable)serial_driver).Dispose();
			}
		}
		catch (UnauthorizedAccessException ex)
		{
			MessageBox.Show(ex.Message, "Unexpected error closing port", MessageBoxButtons.OK, MessageBoxIcon.Hand);
		}
		if (Thread1 != null)
		{
			((IDisposable)Thread1).Dispose();
		}
		GC.KeepAlive(this);
	}

	public void Gui_Show_SerialPort()
	{
		serial_driver.Gui_Show();
		GC.KeepAlive(this);
	}

	public void Gui_Show_Log()
	{
		status_log.Gui_Show();
		GC.KeepAlive(this);
	}

	/// <summary>
	/// Starts an SLP read of 2048 rows from address 8000. progress_max covers both reads plus 7,
	/// giving 2048*2+7 = 4103.
	/// </summary>
	public void SlpCodeRead()
	{
		status_log.Add("SLP Code - Read");
		task_A = 10;
		task_A_step = 0;
		data_start_addr = "8000";
		data_blocks_1 = null;
		data_blocks_2 = null;
		string[] array = (data_blocks_1 = new string[2048]);
		data_blocks_2 = new string[2048];
		progress_min = 0;
		progress_max = 7;
		progress_max = array.Length * 2 + 7;
		Thread1.RunWorkerAsync();
		GC.KeepAlive(this);
	}

	/// <summary>
	/// Returns data_blocks_1 as it stands: hex records after a passed read, or raw rows otherwise.
	/// </summary>
	public string[] SlpRead_GetDataBlocks()
	{
		return data_blocks_1;
	}

	/// <summary>
	/// Starts an SLP write, keeping one copy of the lines to send and one to check against. A line
	/// count other than 1025 sets task_A to 8 before the worker starts, so the first completed pass
	/// logs a failure. With verify on, progress_max adds twice the line count.
	/// </summary>
	public void SlpCodeWrite(string[] hex_file_strings, bool _verify_enabled, bool _restart_imac_on_pass)
	{
		status_log.Add("SLP Code - Write");
		verify_enabled = _verify_enabled;
		restart_imac_on_pass = _restart_imac_on_pass;
		task_A = 20;
		task_A_step = 0;
		data_start_addr = "8000";
		if (hex_file_strings.Length != 1025)
		{
			status_log.Add("Error - File size");
			task_A = 8;
		}
		data_blocks_1 = null;
		string[] write_blocks = (data_blocks_1 = new string[hex_file_strings.Length]);
		Array.Copy(hex_file_strings, write_blocks, hex_file_strings.Length);
		data_blocks_2 = null;
		string[] compare_blocks = (data_blocks_2 = new string[hex_file_strings.Length]);
		Array.Copy(hex_file_strings, compare_blocks, hex_file_strings.Length);
		progress_min = 0;
		progress_max = 7;
		int write_max = (progress_max = write_blocks.Length + 7);
		if (verify_enabled == true)
		{
			progress_max = write_blocks.Length * 2 + write_max;
		}
		Thread1.RunWorkerAsync();
		GC.KeepAlive(this);
	}

	/// <summary>
	/// Starts an OS write that sends hex_file_strings to ROM and then verifies it. progress_max is
	/// twice the line count plus 7.
	/// </summary>
	public void OsCodeWrite(string[] hex_file_strings)
	{
		status_log.Add("OS Code - Write");
		task_A = 40;
		task_A_step = 0;
		data_blocks_1 = hex_file_strings;
		progress_min = 0;
		progress_max = 7;
		int write_max = hex_file_strings.Length + 7;
		progress_max = write_max;
		progress_max = hex_file_strings.Length + write_max;
		Thread1.RunWorkerAsync();
		GC.KeepAlive(this);
	}

	/// <summary>
	/// Returns 3, 7 or 8 as they are, and 6 for any running job.
	/// </summary>
	public int Status()
	{
		switch (task_A)
		{
		case 3:
			return 3;
		case 7:
			return 7;
		default:
			if (task_A == 8)
			{
				return 8;
			}
			return 6;
		}
	}

	/// <summary>
	/// Clears only the progress counters; Sleep clears the job state.
	/// </summary>
	public void Reset()
	{
		progress = 0;
		progress_min = 0;
		progress_max = 0;
	}

	/// <summary>
	/// Resets and idles the driver, clears both step counters, sets task_B to idle and drops any
	/// expected reply. task_A is left unchanged, so an end result stays readable.
	/// </summary>
	public void Sleep()
	{
		serial_driver.Reset();
		serial_driver.Sleep();
		serial_driver.Txchardelay_Write(0);
		GC.KeepAlive(this);
		task_A_step = 0;
		task_B_step = 0;
		task_B = 3;
		expect_rx = false;
	}

	/// <summary>
	/// A worker pass already running still completes, sees task_A as 8, logs the failure and does
	/// not restart.
	/// </summary>
	public void Abort()
	{
		task_A = 8;
		Sleep();
	}

	/// <summary>
	/// Returns progress in thousandths, capped at 1000. While progress is at most 1 and the ratio
	/// is not positive, it returns 2. For example, progress 2052 in a range of 0 to 4103 gives 500.
	/// </summary>
	public int Progress()
	{
		int min;
		int range;
		int permille;
		if ((range = progress_max - (min = progress_min)) != 0)
		{
			permille = ((progress - min) * 1000) / range;
		}
		else
		{
			permille = 0;
		}
		if (progress > 1 || permille > 0)
		{
			permille = ((permille <= 1000) ? permille : 1000);
		}
		else
		{
			permille = 2;
		}
		return permille;
	}

	public string Basic_Port_Info()
	{
		string text = serial_driver.Basic_Port_Info() + ", iMAC Monitor Port";
		GC.KeepAlive(this);
		return text;
	}

	/// <summary>
	/// Forwards only CONFIG_OR_STATUS_CHANGED from the serial driver to this object's parent.
	/// </summary>
	public void CallBacks_From_Children(object obj)
	{
		if (obj.GetType() == typeof(SD_CALLBACK_CMD) && (SD_CALLBACK_CMD)obj == SD_CALLBACK_CMD.CONFIG_OR_STATUS_CHANGED)
		{
			callback_to_parent.raise_EventHandler(SD_CALLBACK_CMD.CONFIG_OR_STATUS_CHANGED);
		}
		GC.KeepAlive(this);
	}

	protected virtual void Dispose(bool disposing)
	{
		if (disposing)
		{
			Release_Resources();
		}
	}

	public void Dispose()
	{
		Dispose(disposing: true);
		GC.SuppressFinalize(this);
		GC.KeepAlive(this);
	}
}
