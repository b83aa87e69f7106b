/*
 * Runs Modbus RTU master requests over a SerialDriver. Public request methods build a frame of
 * slave address, function code and fields, and pass it to Tx_Request. Tx_Request splits large
 * requests into chunks, records the expected reply size, appends the CRC, transmits and starts a
 * BackgroundWorker. The worker spins until the driver leaves the pending state, and its completion
 * handler calls Rx_Complete, which checks CRC and framing, stores registers, then finishes, sends
 * the next chunk, retries or re-polls. The status field is shared by the caller, the worker and
 * the receive path, and callers collect results through Register_Data_Read or Data_Read.
 */
using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Drawing.Drawing2D;
    using System.Windows.Forms;
    using System.IO.Ports;
    using System.Threading;
    

/// <summary>
/// One request is in flight at a time: tx_func_code, tx_slave_addr, tx_reg_addr, reg_qty_left and
/// mode describe it and are read again by the receive path. A request started while the worker is
/// still busy ends as STATUS_ERROR with a counted error.
/// </summary>
public class ModbusMasterPort : IDisposable
    {
        //---------------------------------------------------------------------
        // Constants
        //---------------------------------------------------------------------
        private const int STATUS_IDLE = 3;
        /// <summary>
        /// These status values are compared directly with the values returned by
        /// serial_driver.Status() in Thread1_DoWork, so both classes must use the same numbers for
        /// pending, pass and error.
        /// </summary>
        private const int STATUS_REQUEST_PENDING = 6;
        private const int STATUS_PASS = 7;
        private const int STATUS_ERROR = 8;

        /// <summary>
        /// Number of resends after the first send; Tx_Request reloads it for every frame, so one
        /// frame goes out at most four times before Rx_EndedWithStatus reports an error.
        /// </summary>
        private const int MAX_TX_RETRIES = 3;

        /// <summary>
        /// NORMAL_REQ finishes after the last chunk; UNTIL_BITS_CLEAR re-sends a one-register read
        /// until the masked bits read as zero or the timeout passes. Sleep always resets the mode
        /// to NORMAL_REQ.
        /// </summary>
        private const int NORMAL_REQ = 0;
        private const int UNTIL_BITS_CLEAR = 1;

        /// <summary>
        /// Modbus function codes as placed in byte 1 of each frame; Tx_Request and the receive path
        /// branch on them to size, split and decode packets.
        /// </summary>
        private const int M_CMD_READ_HOLDING_REGISTERS = 0x03;
        private const int M_CMD_READ_INPUT_REGISTERS = 0x04;
        private const int M_CMD_WRITE_SINGLE_COIL = 0x05;
        private const int M_CMD_WRITE_SINGLE_REGISTER = 0x06;
        private const int M_CMD_WRITE_MULT_REGISTERS = 0x10;
        private const int M_CMD_REPORT_ID = 0x11;

        /// <summary>
        /// Modbus exception codes read from byte 2 of a reply whose function code has the 0x80 bit
        /// set; any other value is logged as unknown.
        /// </summary>
        private const int M_CEx_ILLEGAL_FUNCTION = 1;
        private const int M_CEx_ILLEGAL_DATA_ADDR = 2;
        private const int M_CEx_ILLEGAL_DATA_VALUE = 3;

        //---------------------------------------------------------------------
        // Properties
        //---------------------------------------------------------------------

        private string name = null;
        /// <summary>
        /// Written by the request methods, by Thread1_DoWork on the worker thread and by the
        /// receive path; the worker keeps spinning only while this stays STATUS_REQUEST_PENDING, so
        /// setting any other value (as Sleep does) ends the wait.
        /// </summary>
        private int status;
        /// <summary>
        /// Counts logged CRC, framing, port and state errors until ErrorCounter_Get_and_Clear reads
        /// and zeroes it; one failed exchange can add several counts.
        /// </summary>
        private int error_count;

        /// <summary>
        /// Raw reply from the driver, including slave address, function code and the two CRC bytes;
        /// emptied by Rx_EndedWithStatus.
        /// </summary>
        private byte[] rx_data = null;
        /// <summary>
        /// Read replies are appended here, so chunked reads build one array; Register_Data_Read
        /// hands it out and leaves an empty array in its place.
        /// </summary>
        private ushort[] rx_registers = null;
        private ushort[] rx_registers_read = null;
        /// <summary>
        /// Whole reply of the last report ID request, kept for Data_Read.
        /// </summary>
        private byte[] rx_data_last;

        private int mode;
        /// <summary>
        /// Expected reply length in bytes, set by Tx_Request; Rx_DataOk compares it with the reply
        /// size for every function code except report ID.
        /// </summary>
        private int rx_pkt_size;

        private int tx_retry_cnt;
        private int tx_func_code;
        private int tx_slave_addr;
        private int tx_reg_addr;

        /// <summary>
        /// Registers, or single-write groups, still to send after the current chunk; while it is
        /// non-zero in NORMAL_REQ mode, Rx_Complete sends the next chunk instead of finishing.
        /// </summary>
        private int reg_qty_left;
        /// <summary>
        /// Payload bytes of writes not yet sent, handed back to the write methods by
        /// Tx_HandleAdditionalRequests.
        /// </summary>
        private byte[] uc_data_left = null;

        /// <summary>
        /// Bit mask and time limit in milliseconds for UNTIL_BITS_CLEAR polling, set by
        /// Read_HoldingRegister_UntilBitsClear.
        /// </summary>
        private int untilbitsclear_mask;
        private int untilbitsclear_timeout;
        
        private Utils utils;
        private StatusLog status_log;
        private SerialDriver serial_driver;
        /// <summary>
        /// Waits on the serial driver away from the caller's thread; it can run only one wait at a
        /// time.
        /// </summary>
        private BackgroundWorker Thread1;

        //
        private int[] code_seq_track;
        private int code_seq_track_idx;


        //_____________________________________________________________________  
        //
        public CallBackEvent1 callback_to_parent;           //call back function
        //
        private void Tx_Request(byte[] uc_tx_data)
        {
            // Takes a frame without CRC and records slave, function and register address for
            // checking the reply. It trims the frame to the first chunk, sets the expected reply
            // size, appends the CRC, transmits and starts the worker. The caller's array is
            // changed in place (quantity, byte count, coil value) before any resize.
            int qty; //local
            if (Thread1.IsBusy){ status = STATUS_ERROR; }//means Busy
            CodeSequenceTracker(10);
            status = STATUS_REQUEST_PENDING;

            // Byte 0 is the slave address and byte 1 the function code in every frame the public
            // request methods build; Rx_DataOk later checks the reply against both.
            tx_slave_addr = (int)uc_tx_data[0];
            tx_func_code = (int)uc_tx_data[1];

            // A report ID frame is only two bytes long and carries no register address, so
            // tx_reg_addr keeps its earlier value.
            if (tx_func_code != M_CMD_REPORT_ID)
            { tx_reg_addr = (int)uc_tx_data[2] * 256 + (int)uc_tx_data[3];}//Reg addr high, low

            CodeSequenceTracker(11);
            // "qty" is how many registers to read next Rx request back from the slave
            switch (tx_func_code)
            {
                case M_CMD_READ_INPUT_REGISTERS:
                case M_CMD_READ_HOLDING_REGISTERS:
                case M_CMD_WRITE_MULT_REGISTERS:
                    // For reads and multi-register writes, bytes 4 and 5 hold the register count,
                    // high byte first.
                    qty = ((int)uc_tx_data[4])*256 + (int)uc_tx_data[5];
                    reg_qty_left = qty;

                    // Caps each chunk at 120 registers, below the Modbus limits of 125 per read
                    // and 123 per multi-register write. For 300 registers the first frame asks for
                    // 120 and reg_qty_left becomes 180; the follow-up frames then ask for 120 and
                    // 60.
                    if (qty > 120)
                    {
                        reg_qty_left = qty - 120;
                        uc_tx_data[4] = 0;      //reg qty high
                        uc_tx_data[5] = 120;    //reg qty low
                        qty = 120;
                    }
                    else
                    {        
                        qty = qty; //keep original
                        reg_qty_left = 0;
                    }

                        // The byte count must match the chunk and not the full request: 120
                        // registers give 240 bytes, which still fits in one byte.
                        if (tx_func_code == M_CMD_WRITE_MULT_REGISTERS)
                        {
                            uc_tx_data[6] = (byte)(qty << 1);//Byte count of the write request
                        }
                    
                    break;

                case M_CMD_WRITE_SINGLE_COIL:
                    // Single writes carry 4-byte address/value groups after the two header bytes.
                    // With n groups the frame is 2+4n long, so (Length-6)/4 is n-1, the groups
                    // left after this one: three groups give a 14-byte frame and reg_qty_left 2.
                    qty = ((int)uc_tx_data.Length - 6)/4;
                    reg_qty_left = qty;
                    qty = 1; //its always 1 for write single coil
                    break;

                case M_CMD_WRITE_SINGLE_REGISTER:
                    qty = ((int)uc_tx_data.Length - 6)/4;
                    reg_qty_left = qty;
                    qty = 1; //its always 1 for write single register
                    break;

                case M_CMD_REPORT_ID:
                    qty = 0;
                    reg_qty_left = 0;
                    break;

                default:
                    qty = ((int)uc_tx_data.Length - 6)/4;
                    reg_qty_left = qty;
                    qty = 1;
                    break;
            }//end switch

            // Calculate the number of chars expected back in next Rx
            CodeSequenceTracker(12);
            switch (tx_func_code)
            {
                case M_CMD_READ_INPUT_REGISTERS:
                case M_CMD_READ_HOLDING_REGISTERS:
                    // Read reply is address, function code, byte count, two bytes per register and
                    // two CRC bytes; 120 registers give 245 bytes.
                    rx_pkt_size = (((int)uc_tx_data[4]*256 + (int)uc_tx_data[5]) * 2) + 5;
                    break;

                case M_CMD_WRITE_SINGLE_COIL:
                case M_CMD_WRITE_SINGLE_REGISTER:
                case M_CMD_WRITE_MULT_REGISTERS:
                    // Write replies are address, function code, two address bytes, two value or
                    // count bytes and two CRC bytes: 8 in all.
                    rx_pkt_size = 8;
                    break;

                case M_CMD_REPORT_ID:
                default:
                    // Report ID replies vary in length; Rx_DataOk skips the size check for them.
                    rx_pkt_size = 0;
                    break;
            }
            
            // Save data section of uc_tx_data for next packet
            byte[] uc_next_data= null;

            CodeSequenceTracker(13);
            switch (tx_func_code)
            {
                case M_CMD_WRITE_SINGLE_COIL:
                case M_CMD_WRITE_SINGLE_REGISTER:
                    {
                        if (tx_func_code == M_CMD_WRITE_SINGLE_COIL)
                        {
                            // Any non-zero coil value is sent as 0xFF00 and zero as 0x0000, the
                            // two values a Modbus single-coil write accepts.
                            int uc_indicator = (int)uc_tx_data[4] * 256 + (int)uc_tx_data[5];
                            uc_tx_data[5] = 0;

                            if (uc_indicator == 0)
                                uc_tx_data[4] = 0;
                            else
                                uc_tx_data[4] = 255;
                        }

                        // uc_next_data keeps only the value bytes for the log. The groups after
                        // byte 6 move to uc_data_left, and the frame is cut to 6 bytes: one
                        // address and one value.
                        int byte_cnt = qty*2;
                        Array.Resize(ref uc_next_data, byte_cnt);
                        Array.Copy(uc_tx_data, 4, uc_next_data, 0, byte_cnt);

                        Array.Resize(ref uc_data_left, reg_qty_left *4);
                        int packet_sz = (qty*4)+2;
                            Array.Copy(uc_tx_data, packet_sz, uc_data_left, 0, reg_qty_left*4);
                            Array.Resize(ref uc_tx_data, packet_sz);
                    }
                    break;

                case M_CMD_WRITE_MULT_REGISTERS:
                    {
                        // Data starts at byte 7. A 150-register request sends 7+240 bytes now and
                        // keeps the remaining 30 registers (60 bytes) in uc_data_left.
                        int byte_cnt = qty * 2;
                        Array.Resize(ref uc_next_data, byte_cnt);
                        Array.Copy(uc_tx_data, 7, uc_next_data, 0, byte_cnt);
                        
                        Array.Resize(ref uc_data_left, reg_qty_left*2);
                        int packet_sz = byte_cnt + 7;
                        Array.Copy(uc_tx_data, packet_sz, uc_data_left, 0, reg_qty_left*2);
                        Array.Resize(ref uc_tx_data, packet_sz);
                    }
                    break;

                default:
                    break;
            }

            // Set transmition parameters
            CodeSequenceTracker(14);
            // Reset for every frame, including each follow-up chunk, so each chunk gets its own
            // set of retries.
            status = STATUS_REQUEST_PENDING;
            tx_retry_cnt = MAX_TX_RETRIES;

            // Driver receive settings are set again for every request; the 300-character limit is
            // above the 245-byte reply of a full 120-register read.
            serial_driver.Tx_Mode();
            serial_driver.Rx_Terminator("", 5);
            serial_driver.Rx_Timeouts(500, 50);
            serial_driver.Rx_Max_Chars(300);

            // Transfer of data ...
            CodeSequenceTracker(15);
            // The CRC is computed over the frame as loaded, then byte-swapped and appended as two
            // bytes; Modbus RTU sends the CRC low byte first.
            serial_driver.Tx_Load(uc_tx_data);
            {
                Utils u = utils;
                int crc = u.Crc16(uc_tx_data, uc_tx_data.Length);
                serial_driver.Tx_Load(u.UnsignedShort_ByteSwap(crc), 2);
            }

            // Transmit
            serial_driver.Tx_Trigger();
            // slow down sender thread
           System.Threading.Thread.CurrentThread.Priority = ThreadPriority.BelowNormal;
            
            // Pauses the calling thread for about 20 ms around a yield before logging and starting
            // the worker; the calling thread stays at below-normal priority afterwards.
            System.Threading.Thread.Sleep(10);
            System.Threading.Thread.Yield();
            System.Threading.Thread.Sleep(10);
            // Housekeeping ...
            switch (tx_func_code)
            {
                case M_CMD_READ_INPUT_REGISTERS:
                case M_CMD_READ_HOLDING_REGISTERS:
                case M_CMD_WRITE_SINGLE_COIL:
                case M_CMD_WRITE_SINGLE_REGISTER:
                case M_CMD_WRITE_MULT_REGISTERS:
                    // In until-bits-clear mode the log shows mask and timeout; otherwise it shows
                    // the first and last register of the chunk, so address 100 with qty 10 logs
                    // 100 to 109.
                    if (mode == UNTIL_BITS_CLEAR)
                    {
                        //.....................................................
                        // untilbitsclear polling
                        status_log.Add("Tx:" + String.Format(" SlaveAddr({0}), FuncCode({1}), RegAddr(0x{2:X4}/{2}d), BitMask(0x{3:X4}), Timeout({4})",
                            tx_slave_addr, tx_func_code, tx_reg_addr, untilbitsclear_mask, untilbitsclear_timeout));
                    }
                    else
                    {
                        //.....................................................
                        // normal request
                        status_log.Add("Tx:" + String.Format(" SlaveAddr({0}), FuncCode({1}), RegAddr(0x{2:X4}/{2}d to 0x{4:X4}/{4}d), RegQty({3})",
                            tx_slave_addr, tx_func_code, tx_reg_addr, qty, tx_reg_addr + qty - 1));
                    }
                    break;

                case M_CMD_REPORT_ID:
                    status_log.Add("Tx:" + String.Format(" SlaveAddr({0}), FuncCode({1})", tx_slave_addr, tx_func_code));
                    break;

                default:
                    status_log.Add("Tx: Function Code Error ??");
                    break;
            }

            // Dump of packet
            CodeSequenceTracker(16);
            // Only single and multi-register writes set uc_next_data, so reads log no data here.
            if (uc_next_data != null)
            {
                status_log.Add(RegDataFormatAsString("Tx: ", uc_next_data));
            }
            
            // Thread's Go ...
            if (!Thread1.IsBusy)
            {
                CodeSequenceTracker(17);
                Thread_Start();
            }
            else
            {           
                // When the worker is still running, this request is marked STATUS_ERROR and
                // counted instead of starting a new wait.
                CodeSequenceTracker(18);
                status = STATUS_ERROR;
                error_count++;
            }
        }

        //_____________________________________________________________________      
        //
        private Boolean Tx_AttemptRetry()
        {
            // No retry once the count is used up or the status has been forced to idle; Sleep sets
            // the count to zero, so a request cut short by Sleep is not retried.
            if (tx_retry_cnt == 0 || status == 3)
                return false;

            CodeSequenceTracker(19);
            status_log.Add("Retry....");
            // The count drops before the worker restarts, so after three retries the next failure
            // ends the exchange.
            serial_driver.Tx_Retry();
            tx_retry_cnt--;
            Thread_Start();
            return true;
        }
        //_____________________________________________________________________      
        //
        private void Poll_Until_Bits_Clear()
        {
            // Resends through Tx_Retry like a retry but does not touch tx_retry_cnt, so polling is
            // bounded only by the until-bits-clear timeout.
            CodeSequenceTracker(23);
            status_log.Add("Polling until bits clear...");
            serial_driver.Tx_Retry();
            Thread_Start();
        }
        //_____________________________________________________________________  
        //
        private Boolean Rx_CrcOk()
        {
            byte[] uc;
            int rx_len = rx_data.Length;
            // A reply of two bytes or fewer has no payload in front of its CRC.
            if (rx_len <= 2) return false;

            Utils u = utils;
            // The CRC covers everything but the last two bytes; the local value is byte-swapped so
            // it can be compared with those two bytes read high byte first.
            int crc_local = u.UnsignedShort_ByteSwap(u.Crc16(rx_data, rx_len - 2));
            
            uc = rx_data;
            int len = uc.Length;
            int crc_remote = (uc[len - 2] * 256) + uc[len - 1];
            if (crc_local != crc_remote) 
            {
                // A mismatch counts one error here, and Rx_Complete adds another when it retries.
                error_count++; 
                return false; 
            }

            CodeSequenceTracker(31);
            return true;
        }
        //____________________________________________________________________ 
        //
        private Boolean Rx_DataOk()
        {
            // Every check runs even after one fails, so each problem is logged and counted.
            bool b1 = true;
            Boolean ok = b1;

            // Report ID replies are not size checked; every other reply must be exactly
            // rx_pkt_size bytes.
            if (tx_func_code != M_CMD_REPORT_ID && rx_data.Length != rx_pkt_size)
            {
                status_log.Add("ERROR - Rx packet size");
                error_count++;
                ok = false;
            }

            if (rx_data[0] != tx_slave_addr)
            {
                status_log.Add("ERROR - Rx slave address");
                error_count++;
                ok = false;
            }

            int uc = (int)rx_data[1];
            if (uc != tx_func_code)
            {
                // A slave signals an exception by echoing the function code with bit 0x80 set
                // (0x83 for a failed holding-register read) and puts the exception code in byte 2.
                if ((uc & 0x80) != 0x00)
                {
                    status_log.Add("ERROR - Rx exception flagged");
                    uc = (int)rx_data[2];
                    switch (uc)
                    {
                        case M_CEx_ILLEGAL_FUNCTION:
                            status_log.Add("...Illegal function code");
                            break;

                        case M_CEx_ILLEGAL_DATA_ADDR:
                            status_log.Add("...Illegal data address");
                            break;

                        case M_CEx_ILLEGAL_DATA_VALUE:
                            status_log.Add("...Illegal data value");
                            break;

                        default:
                            status_log.Add("...Unknown");
                            break;
                    }
                }
                else
                {
                    status_log.Add("ERROR - Rx function code mismatch");
                }

                error_count++;
                ok = false;
            }
            else if (ok == b1)
            { CodeSequenceTracker(32);}

            return ok;
        }

        //_____________________________________________________________________  
        //
        private void Rx_EndedWithStatus(int _status)
        {
            // The final status is set before Sleep, so Sleep does not find STATUS_REQUEST_PENDING
            // and turn it into STATUS_ERROR.
            status = _status;

            CodeSequenceTracker(34);
            Array.Resize(ref rx_data, 0);

            if (status == STATUS_PASS)
            {
                status_log.Add("Complete");
                status_log.Add("");
            }
            else
            {
                // On failure, registers gathered from earlier chunks are dropped, so a partial
                // read is not left for Register_Data_Read.
                Array.Resize(ref rx_registers, 0); //clear size of registers
                status_log.Add("ERROR - Rx_EndedWithStatus() != STATUS_PASS");
                status_log.Add("");
                error_count++;
            }

            // Sleep resets the mode to NORMAL_REQ and the transmit start delay to zero after each
            // finished exchange.
            Sleep();
        }
        //_____________________________________________________________________  
        //
        private void Rx_SaveRegisters()
        {
            int idx;
            byte[] uc_data;

            CodeSequenceTracker(33);
            byte[] uc = rx_data;
            // Bytes between the 3-byte header and the 2-byte CRC; for reads these are the register
            // data.
            int holding_reg_cnt = uc.Length - 5;
            byte[] uc_single = new byte[holding_reg_cnt];

            switch(tx_func_code)
            {
                case M_CMD_READ_INPUT_REGISTERS:
                case M_CMD_READ_HOLDING_REGISTERS:
                    {
                        int x = rx_registers.Length;
                        // Appends to registers from earlier chunks: x is the count already stored.
                        Array.Resize(ref rx_registers, (holding_reg_cnt /2) + x);

                        // Each register is read high byte first, and uc_data[idx-3+4] is the byte
                        // after idx. A reply 01 03 04 00 0A 01 02 plus CRC stores 10 and 258.
                        idx = 3;
                        while (idx < rx_data.Length - 2)
                        {
                            uc_data = rx_data;
                            rx_registers[((idx-3)/2) + x] = (ushort)(uc_data[idx -3 + 4] + (uc_data[ idx  ] * 256));

                            idx += 2;
                        }

                        Array.Copy(rx_data, 3, uc_single, 0, uc_single.Length);
                        status_log.Add(RegDataFormatAsString("Rx: ", uc_single));
                        break;
                    }
                case M_CMD_WRITE_SINGLE_COIL:
                case M_CMD_WRITE_SINGLE_REGISTER:
                case M_CMD_WRITE_MULT_REGISTERS:
                    // Writes leave a single zero register in place of read data, replacing
                    // anything stored before.
                    Array.Resize(ref rx_registers, 1);
                    rx_registers[0] = 0;
                    break;

                case M_CMD_REPORT_ID:
                    // The whole reply is kept, CRC included; Data_Read strips the header and CRC
                    // later.
                    rx_data_last = uc;
                    break;

                default:
                    status_log.Add("Rx_SaveRegisters - Unexpected error");
                    error_count++;
                    break;
            }
        }
        //_____________________________________________________________________  
        //  
        private String RegDataFormatAsString(String prefix, byte[] data)
        {
            int index;
            String s;
            // Null or empty data gives an error text instead of a list.
            if (data != null && data.Length > 0)
            {
                s = prefix + "Regs in Dec - ";

                for (index=0; index < data.Length; index += 2)
                {
                    if (index != 0) 
                    { s += ","; }

                    // Each byte pair is read high byte first, so 01 02 00 0A becomes "258,10".
                    int i1 = Convert.ToInt16(data[index  ]) * 256 + Convert.ToInt16(data[index  +1]);

                    s += String.Format("{0}", i1);
                }
            }
            else
            {
                s = prefix + "No Data - Unexpected Error";
            }

            GC.KeepAlive(this);
            return s;
        }
        //_____________________________________________________________________  
        //
        private void Tx_HandleAdditionalRequests()
        {
            // Sends the next chunk of the request just completed. Holding-register reads and
            // multi-register writes continue at tx_reg_addr+120 with the remaining count, and
            // single writes resend the remaining address/value groups. Other function codes send
            // nothing here.
            switch (tx_func_code)
            {
                case M_CMD_READ_HOLDING_REGISTERS:
                    Read_HoldingRegisters(tx_slave_addr, tx_reg_addr + 120, reg_qty_left);
                    break;

                case M_CMD_WRITE_SINGLE_COIL:
                    {
                    byte[] uc = uc_data_left;
                    ushort[] _data = utils.Convert_ucArray_To_usArray(uc,0,uc.Length);
                    Write_SingleCoils(tx_slave_addr,_data);
                    }
                    break;

                case M_CMD_WRITE_SINGLE_REGISTER:
                    {
                    byte[] uc = uc_data_left;
                    ushort[] _data = utils.Convert_ucArray_To_usArray(uc, 0, uc.Length);
                    Write_SingleRegisters(tx_slave_addr, _data);
                    }
                    break;

                case M_CMD_WRITE_MULT_REGISTERS:
                    {
                    byte[] uc = uc_data_left;
                    ushort[] _data = utils.Convert_ucArray_To_usArray(uc, 0, uc.Length);
                    Write_MultipleRegisters(tx_slave_addr, tx_reg_addr + 120, _data);
                    }
                    break;
            }

            GC.KeepAlive(this);
        }
        //_____________________________________________________________________  
        //
        private void Thread1_DoWork(object sender, DoWorkEventArgs e)
        {
            // Runs on the worker thread at raised priority and spins on the driver status, without
            // sleeping, while both the driver and this class report pending.
            Thread.CurrentThread.Priority = ThreadPriority.AboveNormal;
            CodeSequenceTracker(2);

            int i1 = serial_driver.Status();
            
            if (i1 == STATUS_REQUEST_PENDING)
            {
                while (status == STATUS_REQUEST_PENDING)
                {
                    i1 = serial_driver.Status();
                    if (i1 != STATUS_REQUEST_PENDING)
                    { break; }
                }
            }

            // Sleep and a busy-worker request can set STATUS_ERROR from outside, and that
            // overrides whatever the driver reports.
            if (status == STATUS_ERROR)
            { i1 = STATUS_ERROR; }
            
            if (i1 == STATUS_ERROR)
            { status = STATUS_ERROR; }

            CodeSequenceTracker(3);
            // The result is the driver's status value, which Rx_Complete interprets.
            e.Result = i1;
            GC.KeepAlive(this);
        }
        //_____________________________________________________________________  
        //
        private void Thread1_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
        }
        //_____________________________________________________________________  
        //
        private void Thread1_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            int result;
            // BackgroundWorker raises this on the synchronization context captured when the worker
            // started, which is the UI thread in a Windows Forms app. An exception or cancellation
            // only shows a message box; Rx_Complete is not called, so status keeps whatever value
            // it had.
            if (e.Error != null)
            {
                CodeSequenceTracker(4);
                MessageBox.Show("An exception occured in ModbusMasterPort::Thread1_DoWork", "ERROR", MessageBoxButtons.OK, MessageBoxIcon.Error);
                result = 1;
                error_count++;
            }
            else if (e.Cancelled)
            {
                MessageBox.Show("ModbusMasterPort::Thread1_DoWork was unexpectadly cancelled", "CANCELLED", MessageBoxButtons.OK, MessageBoxIcon.Error);
                result = 2;
                error_count++;
            }
            else
            {
                result = 3;
                // The switch only records a trace tag; every result that is neither an error nor a
                // cancellation goes to Rx_Complete.
                switch ((int)e.Result)
                {
                    case STATUS_REQUEST_PENDING:
                        CodeSequenceTracker(7);
                        break;

                    case STATUS_PASS:
                        CodeSequenceTracker(5);
                        break;
    
                    case STATUS_ERROR:
                        CodeSequenceTracker(6);
                        break;

                    default:
                        CodeSequenceTracker(8);
                        break;
                }

                this.Rx_Complete((int)e.Result);
            }
                GC.KeepAlive(this);
            return;
        }
        //_____________________________________________________________________  
        //
        private void Thread_Start()
        {
            // Marking the request pending before the worker starts keeps its loop waiting;
            // RunWorkerAsync throws InvalidOperationException if the worker is already running.
            CodeSequenceTracker(1);
            status = STATUS_REQUEST_PENDING;
            Thread1.RunWorkerAsync();
            GC.KeepAlive(this);
        }
        //_____________________________________________________________________  
        //
        private void CodeSequenceTracker(int tag)
        {
            // Writes the tag and advances the index, wrapping to 0 at the array length so the
            // oldest entries are overwritten.
            code_seq_track[code_seq_track_idx] = tag;
            if (++code_seq_track_idx >= code_seq_track.Length)
            {
                code_seq_track_idx = 0;
            }
        }
        //_____________________________________________________________________
        // Constructor
        //_____________________________________________________________________
        //
        public ModbusMasterPort(string _name)
        {
            // Starts idle with no errors counted.
            status = STATUS_IDLE;
            error_count = 0;
            name = _name + "- Modbus Master Port";

            // The trace buffer and serial_driver must exist before the Sleep call below, which
            // records a tag and writes the driver's start delay.
            code_seq_track = new int[2000];
            code_seq_track_idx = 0;
            // Empty arrays instead of null, so Rx_SaveRegisters can take rx_registers.Length
            // before the first read.
            rx_registers = new ushort[0];
            rx_data_last = new byte[0];

            callback_to_parent = new CallBackEvent1();
            
            utils = new Utils();
            status_log = new StatusLog(name,200);
            status_log.Add("...Idle...");

            serial_driver = new SerialDriver(name,false);
            
            // Driver notifications reach this class's parent through CallBacks_From_Children.
            serial_driver.callback_to_parent.EventHandler += new CallBackEvent1.delegate1(this.CallBacks_From_Children);
            Thread1 = new BackgroundWorker();
            Thread1.DoWork += new DoWorkEventHandler(this.Thread1_DoWork);
            Thread1.ProgressChanged += new ProgressChangedEventHandler(this.Thread1_ProgressChanged);
            Thread1.RunWorkerCompleted += new RunWorkerCompletedEventHandler(this.Thread1_RunWorkerCompleted);

            // Allow the background worker to be cancelled
            Thread1.WorkerSupportsCancellation = true;

            // Starts in normal mode with zero transmit start delay.
            this.Sleep();
        }
        //_____________________________________________________________________  
        //
        private void Dispose_Managed()
        {
            // Dispose managed resources
            if (status_log != null)
            {
                // Releases the log, the helpers and the worker first, then the driver; an
                // UnauthorizedAccessException from closing the port is shown in a message box
                // instead of escaping Dispose.
                status_log.Dispose();
            }

            if (utils != null)
            {
                utils.Dispose();
            }

            if (Thread1 != null)
            {
                Thread1.Dispose();
            }

            // Close serial port driver
            try
            {
                if (serial_driver != null)
                {
                    serial_driver.Dispose();
                }
            }
            catch(System.UnauthorizedAccessException exc)
            {
                var caption = "Unexpected error closing port";
                MessageBox.Show(exc.Message, caption, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            GC.KeepAlive(this);
        }
        //_____________________________________________________________________  
        //
        public Boolean Com_Write(int com_number)
        {
            // This and the following settings and GUI methods pass straight through to the serial
            // driver or the status log.
            Boolean ret_status = serial_driver.Com_Write(com_number);
            GC.KeepAlive(this);
            return ret_status;
            
        }
        //_____________________________________________________________________  
        //
        public void Baudrate_Write(int baudrate,SD_LOCK @lock)
        {
            serial_driver.Baudrate_Write(baudrate,@lock);
            GC.KeepAlive(this);
        }

        //_____________________________________________________________________  
        //
        public void Bitprotocol_Write(String bitprotocol,SD_LOCK @lock)
        {
            serial_driver.Bitprotocol_Write(bitprotocol,@lock);
            GC.KeepAlive(this);
        }

        //_____________________________________________________________________  
        //
        public void Txstartdelay_Write(int txstartdelay)
        {
            serial_driver.Txstartdelay_Write(txstartdelay);
            GC.KeepAlive(this);
        }


        //_____________________________________________________________________  
        //
        public void Txchardelay_Write(int txchardelay)
        {
            serial_driver.Txchardelay_Write(txchardelay);
            GC.KeepAlive(this);
        }
        //_____________________________________________________________________  
        //
        public void Settings_Unlock_All()
        {
            serial_driver.Settings_Unlock_All();
            GC.KeepAlive(this);
        }
        //_____________________________________________________________________
        //
        public void Gui_Show_SerialPort()
        {
            serial_driver.Gui_Show();
            GC.KeepAlive(this);
        }
        //_____________________________________________________________________
        //
        public Boolean Gui_IsVisible_SerialPort()
        {
            Boolean retStatus = serial_driver.Gui_IsVisible();
            GC.KeepAlive(this);
            return retStatus;
        }
        //_____________________________________________________________________
        //
        public void Gui_Show_SerialPort_Log()
        {
            serial_driver.Gui_Show_Log();
            GC.KeepAlive(this);
        }
        //_____________________________________________________________________
        //
        public void Gui_Show_Log()
        {
            status_log.Gui_Show();
            GC.KeepAlive(this);
        }
        //_______________________________________________________
        // Modbus Requests
        //_______________________________________________________
        public void Read_HoldingRegisters(int slave_addr, int reg_addr, int reg_qty)
        {
            // Bytes 2 to 5 are register address and quantity, high byte first, so only the low 16
            // bits of each value are sent; quantities above 120 are split by Tx_Request.
            CodeSequenceTracker(21);
            status_log.Add("Read Holding Registers");
            byte[] uc = new byte[6];

            uc[0] = (byte)slave_addr;
            uc[1] = (byte)M_CMD_READ_HOLDING_REGISTERS;
            uc[2] = (byte)(reg_addr/256);
            uc[3] = (byte)(reg_addr);
            uc[4] = (byte)(reg_qty/256);
            uc[5] = (byte)reg_qty;

            Tx_Request(uc);
        }
        //_____________________________________________________________________
        //
        public void Read_HoldingRegister_UntilBitsClear(int slave_addr, int reg_addr, int bits_tobezero, int timeout_ms)
        {
            //..................................................................
            untilbitsclear_mask = bits_tobezero;
            // Reads one register repeatedly until (value & bits_tobezero) is zero or timeout_ms
            // passes; with mask 0x0001, polling goes on while bit 0 is set.
            untilbitsclear_timeout = timeout_ms;
            mode = UNTIL_BITS_CLEAR;

            CodeSequenceTracker(22);
            // Emptied so that rx_registers[0] in Rx_Complete holds this poll's value.
            Array.Resize(ref rx_registers, 0);
            status_log.Add("Read Holding Register - Until Bits Clear");

            byte[] uc = new byte[6];
            
            uc[0] = (byte)slave_addr;
            uc[1] = (byte)M_CMD_READ_HOLDING_REGISTERS;
            uc[2] = (byte)(reg_addr/256);
            uc[3] = (byte)(reg_addr);
            uc[4] = 0;
            uc[5] = 1;

            //..................................................................
            utils.Time_Elapsed_Start(TimerID._9);

            // Timer 9 is started before the first send, so the timeout Rx_Complete checks counts
            // from this call.
            Tx_Request(uc);
        }
        //_____________________________________________________________________
        //
        public void Read_ReportId_17(int slave_addr)
        {
            // A report ID frame is just slave address and function code; the reply is kept whole
            // in rx_data_last for Data_Read.
            status_log.Add("Read Report ID 17");
            byte[] uc = new byte[2];

            uc[0] = (byte)slave_addr;
            uc[1] = (byte)M_CMD_REPORT_ID;

            Tx_Request(uc);
        }
        //_____________________________________________________________________
        //
        public void Write_MultipleRegisters(int slave_addr, int reg_addr ,ushort value, int qty)
        {
            // Fills qty registers with the same value: value 5 and qty 3 write {5,5,5}.
            ushort[] uc = new ushort[qty];
            int i;
            for (i = 0; i < qty; i++)
            {
                uc[i] = value;
            }

            Write_MultipleRegisters(slave_addr, reg_addr , uc);
        }
        //_____________________________________________________________________
        //
        public void Write_MultipleRegisters(int slave_addr, int reg_addr, ushort[] registers)
        {
            byte[] uc = null;

            CodeSequenceTracker(20);
            status_log.Add("Write Multiple Registers");

            byte[] uc_data = utils.Convert_usArray_To_ucArray(registers);

            // Byte 6, the byte count, is left zero here and set by Tx_Request from the chunk size.
            uc = new byte[7];
            uc[0] = (byte)slave_addr;
            uc[1] = (byte)M_CMD_WRITE_MULT_REGISTERS;
            uc[2] = (byte)(reg_addr/256);
            uc[3] = (byte)(reg_addr);
            // The quantity field holds the full count; Tx_Request trims it to 120 when it is
            // larger and sends the rest later.
            uc[4] = (byte)(registers.Length/256);
            uc[5] = (byte)(registers.Length);
            uc[6] = 0x00;

            Array.Resize(ref uc, uc_data.Length + 7);
            uc_data.CopyTo(uc,7);

            Tx_Request(uc);
        }
        //_____________________________________________________________________
        //
        public void Write_SingleCoils(int slave_addr, ushort[] addr_plus_data)
        {
            byte[] uc = null;

            status_log.Add("Write Single Coil");

            // Tx_Request reads everything after the two header bytes as 4-byte address/value
            // groups and sends one frame per group, so addr_plus_data holds address and value
            // pairs.
            byte[] uc_data = utils.Convert_usArray_To_ucArray(addr_plus_data);

            uc = new byte[2];
            uc[0] = (byte)slave_addr;
            uc[1] = (byte)M_CMD_WRITE_SINGLE_COIL;

            Array.Resize(ref uc, uc_data.Length + 2);
            uc_data.CopyTo(uc, 2);

            Tx_Request(uc);
        }
        //_____________________________________________________________________
        //
        public void Write_SingleRegisters(int slave_addr, ushort[] addr_plus_data)
        {
            byte[] uc = null;

            status_log.Add("Write Single Register");

            // Same layout and splitting as Write_SingleCoils, but values are sent unchanged
            // instead of being mapped to 0xFF00 or 0x0000.
            byte[] uc_data = utils.Convert_usArray_To_ucArray(addr_plus_data);

            uc = new byte[2];
            uc[0] = (byte)slave_addr;
            uc[1] = (byte)M_CMD_WRITE_SINGLE_REGISTER;

            Array.Resize(ref uc, uc_data.Length + 2);
            uc_data.CopyTo(uc, 2);

            Tx_Request(uc);
        }
        //_______________________________________________________
        // Data Reading
        //_______________________________________________________
        //
        public ushort[] Register_Data_Read()
        {
            // Array.Resize to zero puts a new empty array in rx_registers, so the returned array
            // keeps its contents while the next read starts from an empty array.
            ushort[] ret_regs = rx_registers;
            ushort[] x = ret_regs;

            rx_registers_read = ret_regs;
            Array.Resize(ref rx_registers, 0);

            GC.KeepAlive(this);
            return x;
        }
        //_____________________________________________________________________
        //
        public ushort Register_Data_Read_One()
        {
            ushort[] _registers=Register_Data_Read();
            // An empty result, such as after a failed exchange, makes this index throw
            // IndexOutOfRangeException.
            ushort r = _registers[0];
            
            return r;
        }
        //_____________________________________________________________________
        //
        public byte[] Data_Read()
        {
            byte[] uc;


            byte[] uc_ret;
            int len;
            
            // Drops the two header bytes and two CRC bytes of the last report ID reply, so a
            // 10-byte reply yields 6 bytes. The saved reply is then emptied; with fewer than 4
            // saved bytes the length is negative and the allocation throws OverflowException.
            uc_ret = rx_data_last;

            len = uc_ret.Length - 4;
            uc = new byte[len];

            Array.Copy(uc_ret, 2, uc, 0, len);
            Array.Resize(ref rx_data_last, 0);

            GC.KeepAlive(this);
            return uc;
        }
        //_______________________________________________________
        //
        // Status & Diagnostics
        //_______________________________________________________
        //
        public int Status()
        {
            return status;
        }
        //_____________________________________________________________________
        //
        public void Status_Force_Idle()
        {
            // Any value other than STATUS_REQUEST_PENDING ends the worker's wait loop, and idle
            // also makes Tx_AttemptRetry refuse.
            status = STATUS_IDLE;
        }
        //_____________________________________________________________________
        //
        public void Sleep()
        {
            CodeSequenceTracker(40);
            // A request still pending becomes an error with no retries left, which ends the
            // worker's wait loop and stops Tx_AttemptRetry from resending.
            if (status == STATUS_REQUEST_PENDING)
            {
                CodeSequenceTracker(41);
                status = STATUS_ERROR;
                tx_retry_cnt = 0;
            }

            mode = NORMAL_REQ;

            serial_driver.Txstartdelay_Write(0);

            GC.KeepAlive(this);
        }
        //_____________________________________________________________________
        //
        public void Abort()
        {
            // Stops the wait first, then drops any registers already gathered.
            this.Sleep();                                               // Set status to wait for cancellation
            this.Register_Data_Read();         // Dump the registered data
        }
        //_____________________________________________________________________
        //
        public void Close()
        {
            // Setting idle before closing ends any worker wait and blocks retries.
            status = STATUS_IDLE;
            serial_driver.Port_Close();
            GC.KeepAlive(this);
        }
        //_____________________________________________________________________
        //
        public void Reset()
        {
            serial_driver.Reset();
            serial_driver.Sleep();
            GC.KeepAlive(this);
        }
        //_____________________________________________________________________
        //
        public Boolean Port_Open_Test()
        {
            Boolean retStatus;

            retStatus = serial_driver.Port_Open();

            GC.KeepAlive(this);
            return retStatus;
        }
        //_____________________________________________________________________
        //
        public int ErrorCounter_Get_and_Clear()
        {
            int _error_count;

            // Returns the count and restarts it from zero.
            _error_count = error_count;
            error_count = 0;

            return _error_count;
        }
        //_____________________________________________________________________
        //
        public string Basic_Port_Info()
        {
            String _port_info;
            String _outstr;
            _outstr = ", Modbus RTU";

            _port_info = serial_driver.Basic_Port_Info() + _outstr;

            GC.KeepAlive(this);
            return _port_info;
        }

        //_____________________________________________________________________
        //
        public void CallBacks_From_Children(Object obj)
        {
            // Only the config-or-status-changed command is passed on to the parent; any other
            // object is ignored.
            if ((obj.GetType() == typeof(SD_CALLBACK_CMD)) && ((SD_CALLBACK_CMD)obj == SD_CALLBACK_CMD.CONFIG_OR_STATUS_CHANGED))
            {
                callback_to_parent.raise_EventHandler(SD_CALLBACK_CMD.CONFIG_OR_STATUS_CHANGED);
            }
            GC.KeepAlive(this);
        }

        //_____________________________________________________________________
        //
        public void Rx_Complete(int _status)
        {
            // Called from the worker's completion handler with the driver's status. A good reply
            // is saved, and then the exchange ends, continues with the next chunk or re-polls. A
            // bad reply or port failure is retried while tx_retry_cnt allows and otherwise ends as
            // STATUS_ERROR.
            bool b1 = true;
            CodeSequenceTracker(30);

            if (_status == STATUS_PASS)
            {
                rx_data = serial_driver.Rx_GetDataAs_ucArray();

                // The && chain stops at the first failure: CRC is checked before contents, so a
                // corrupted packet is not also logged as a wrong address or size.
                if (rx_data.Length > 2 && this.Rx_CrcOk() == b1 && this.Rx_DataOk() == b1)
                {
                    status_log.Add("Rx_Complete() - ok");
                    Rx_SaveRegisters();

                    switch (mode)
                    {
                        case NORMAL_REQ:
                            // A non-zero reg_qty_left means the request was split; the next chunk
                            // goes out and status stays pending.
                            if (reg_qty_left == 0)
                            {
                                Rx_EndedWithStatus(STATUS_PASS);
                            }
                            else
                            {
                                Tx_HandleAdditionalRequests();
                            }
                            break;

                        case UNTIL_BITS_CLEAR:
                            // With mask 0x0004 and register value 0x0006, bit 2 is still set, so
                            // another poll goes out if timer 9 has not yet reached
                            // untilbitsclear_timeout.
                            if ((rx_registers[0] & untilbitsclear_mask) != 0x0000)
                            {
                                Utils u = utils;
                                int x = untilbitsclear_timeout;
                                if (u.Time_Elapsed_Check(TimerID._9) < x)    // time has not expired yet
                                {
                                    serial_driver.Txstartdelay_Write(0);
                                    Poll_Until_Bits_Clear();
                                    // Emptied after starting the poll, so the next reply's
                                    // register lands at index 0.
                                    Array.Resize(ref rx_registers, 0);
                                }
                                else
                                {
                                    // On timeout the exchange ends in error and adds two counts,
                                    // one in Rx_EndedWithStatus and one here.
                                    Rx_EndedWithStatus(STATUS_ERROR);
                                    error_count++;
                                }
                            }
                            else
                            {
                                // The polled value is not kept; the caller learns the outcome from
                                // Status().
                                Array.Resize(ref rx_registers, 0);
                                Rx_EndedWithStatus(STATUS_PASS);
                            }
                            break;

                        default:
                            Rx_EndedWithStatus(STATUS_ERROR);
                            error_count++;
                            break;
                    }
                }
                else
                {
                    // rx_data here is the reply just fetched, so an empty array means the slave
                    // sent nothing.
                    if (rx_data == null || rx_data.Length == 0)
                    {
                        status_log.Add("Slave device was silent - No response at all");
                    }
                    status_log.Add("Retry - Protocol Error");

                    if (!Tx_AttemptRetry())
                    {
                        Rx_EndedWithStatus(STATUS_ERROR);
                    }

                    error_count++;
                }
            }
            else
            {
                if (rx_data == null || rx_data.Length == 0)
                {
                    status_log.Add("Slave device was silent - No response at all");
                }
                // With no pass status, no reply is fetched; the request is resent or ends as
                // STATUS_ERROR.
                status_log.Add("Retry - Port Error");

                if (!Tx_AttemptRetry())
                {
                    Rx_EndedWithStatus(STATUS_ERROR);
                }

                error_count++;
            }
        }
        //_____________________________________________________________________
        //
        public void CloseLogFile()
        {
            // Closes both the status log file and the driver's log file.
            status_log.CloseLogFile();
            serial_driver.CloseLogFile();
            GC.KeepAlive(this);
        }
        //_____________________________________________________________________
        //
        protected virtual void Dispose(Boolean disposing)
        {
            // With disposing false, nothing is released.
            if (disposing)
            {
                this.Dispose_Managed();
            }
        }
        //_____________________________________________________________________
        //
        public void Dispose()
        {
            Dispose(true);

            GC.SuppressFinalize(this);
            GC.KeepAlive(this);
        }

    }
