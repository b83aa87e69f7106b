using System;
using System.Collections.Generic; // List<>

/// <summary>
/// Static packet helpers; an instance owns only a Utils.
/// </summary>
public class XModemMaster : IDisposable
{
    #region ### CLASS VARIABLES ###

    // Interal Class Resources
    private Utils utils;
    #endregion



    #region ### CLASS INSTANATIATION / DESTRUCTOR ###

    //***********************************************************************************************
	// ### CALLED WHEN THE CLASS IS INSTANTIATED ###
	//***********************************************************************************************
    public XModemMaster()
    {
        utils = new Utils();
    }

    //-----------------------------------------------------------------------------------------------
	// Destructor - Do not call from outside class
	//-----------------------------------------------------------------------------------------------
    private void Cleanup()
	{
        // Dispose of other class instances
        if (utils != null) { utils.Dispose(); }
    }

    #endregion


    #region ### PUBLIC MEMBERS ###


    //-----------------------------------------------------------------------------------------------
    // Builds an array of XModem packets from raw data
    // - Each packet is an array of bytes
    // - All the packets are returned in a List container
    //-----------------------------------------------------------------------------------------------
    public static List<byte[]> Packets_BuildFromRawData(byte[] raw_data)
    {
        const int PACKET_START_IDX = 0;
        // This is the standard XModem block size. Each packet is 133 bytes: SOH, number, its
        // complement, 128 data bytes, then CRC high and low.
        const int DATA_NUM_BYTES_PER_PACKET = 128;

        // Null or empty input gives null rather than an empty list.
        if((raw_data == null) || (raw_data.Length == 0)) { return null; }

        byte[] xmodem_packet;
        List<byte[]> xmodem_packets_list = new List<byte[]>();

        // A byte counter, so after packet 255 the number wraps to 0, as XModem expects.
        byte packet_num_idx = 1; // start packets at 1, not 0
        int xmodem_byte_idx = PACKET_START_IDX;
        // Holds the data length in bytes, not a packet count.
        int num_packets = raw_data.Length;

        while (xmodem_byte_idx < num_packets)
        {
            // Copy Data (Pad 0 if needed)
            int remaining_data = Math.Min(DATA_NUM_BYTES_PER_PACKET, num_packets - xmodem_byte_idx);
            xmodem_packet = new byte[DATA_NUM_BYTES_PER_PACKET + 5]; // 5 = SOH + 3 + 2 (XMODEM-CRC16)
            xmodem_packet[0] = 0x01; // SOM
            xmodem_packet[1] = packet_num_idx;
            // The ones' complement of the number; e.g. packet 1 carries 0x01 then 0xFE.
            xmodem_packet[2] = (byte)~packet_num_idx;
            packet_num_idx++;
            Array.Copy(raw_data, xmodem_byte_idx, xmodem_packet, 3, remaining_data);

            // Pad remaining data with 0x1A
            if (remaining_data != DATA_NUM_BYTES_PER_PACKET)
            {
                // E.g. 300 bytes give three packets; the last holds 44 data bytes and 84 bytes of
                // 0x1A.
                for (int pad_idx = remaining_data; pad_idx < DATA_NUM_BYTES_PER_PACKET; pad_idx++)
                {
                    xmodem_packet[3 + pad_idx] = 0x1A; // Pad
                }
            }

            // Calculate CRC16
            UInt16 crc_calc = Crc16_Calculate(xmodem_packet, 3, DATA_NUM_BYTES_PER_PACKET);

            // Add CRC16 to data
            xmodem_packet[(DATA_NUM_BYTES_PER_PACKET + 3)] = (byte)((UInt16)(crc_calc >> 8));
            // The CRC is stored high byte first.
            xmodem_packet[(DATA_NUM_BYTES_PER_PACKET + 4)] = (byte)crc_calc;

            // Add to list
            xmodem_packets_list.Add(xmodem_packet);

            // Adjust for next packet
            xmodem_byte_idx += DATA_NUM_BYTES_PER_PACKET;
            num_packets = raw_data.Length;

        } // Packet

        return xmodem_packets_list;
    } // End of Packets_BuildFromRawData()

    //-----------------------------------------------------------------------------------------------
    // Calculated CRV16, not sure where others found this?!
    //-----------------------------------------------------------------------------------------------
    public static UInt16 Crc16_Calculate(byte[] data, int start_idx, int calc_length)
    {
        // Null data, or a range past the end, returns 0, which cannot be told apart from a real
        // CRC of 0.
        if(data != null)
        {
            var total_length = (calc_length + start_idx);

            if(data.Length >= total_length)
            {
                // Initial value 0 with polynomial 4129 (0x1021), the CRC-16 used by XModem-CRC.
                UInt16 crc16 = 0;

                for (int idx = start_idx; idx < total_length; idx++)
                {

                    // ### Copied from M1588 Bootloader ###
                    crc16 = (UInt16)(((UInt16)(data[idx]) << 8) ^ crc16);
                    // Eight identical steps, one per bit, most significant bit first.
                    crc16 = ((UInt16)(crc16 & 0x8000) != 0) ? (UInt16)((UInt16)(crc16 << 1) ^ 4129u) : (UInt16)(crc16 << 1);
                    crc16 = ((UInt16)(crc16 & 0x8000) != 0) ? (UInt16)((UInt16)(crc16 << 1) ^ 4129u) : (UInt16)(crc16 << 1);
                    crc16 = ((UInt16)(crc16 & 0x8000) != 0) ? (UInt16)((UInt16)(crc16 << 1) ^ 4129u) : (UInt16)(crc16 << 1);
                    crc16 = ((UInt16)(crc16 & 0x8000) != 0) ? (UInt16)((UInt16)(crc16 << 1) ^ 4129u) : (UInt16)(crc16 << 1);
                    crc16 = ((UInt16)(crc16 & 0x8000) != 0) ? (UInt16)((UInt16)(crc16 << 1) ^ 4129u) : (UInt16)(crc16 << 1);
                    crc16 = ((UInt16)(crc16 & 0x8000) != 0) ? (UInt16)((UInt16)(crc16 << 1) ^ 4129u) : (UInt16)(crc16 << 1);
                    crc16 = ((UInt16)(crc16 & 0x8000) != 0) ? (UInt16)((UInt16)(crc16 << 1) ^ 4129u) : (UInt16)(crc16 << 1);
                    crc16 = ((UInt16)(crc16 & 0x8000) != 0) ? (UInt16)((UInt16)(crc16 << 1) ^ 4129u) : (UInt16)(crc16 << 1);
                } // for

                return crc16;
            } // if

        } // if
        return 0;
    } // End of Crc16_Calculate()


    //-----------------------------------------------------------------------------------------------
    // Transfers XModem Packets
    //-----------------------------------------------------------------------------------------------
    public static bool Packets_Transfer(List<byte[]> packets,
                                        SerialDriverMk2 ser_drv_mk2,
                                        Utils_Progress utils_progress)
    {
        // Check for 'C' W/CRC from slave
        const int MINUS_1 = 1; // removes terminator from the result
        ser_drv_mk2.rules.Rx_Terminator(MINUS_1);
        if (ser_drv_mk2.Rx_Data() == false) { return false; }
        // The receiver sends 'C' to ask for CRC mode. Any other first byte ends the transfer
        // before a packet is sent.
        if (ser_drv_mk2.Rx_GetData_AsChars()[0] != 'C') { return false; }

        // Setup logging
        ser_drv_mk2.rules.tx_status_log_format = SD_MK2_LOG_FORMAT.HEX;
        ser_drv_mk2.rules.rx_status_log_format = SD_MK2_LOG_FORMAT.ASCII_COMMS;

        // Send Packets
        foreach (byte[] packet in packets)
        {
            // Tx packet to slave
            ser_drv_mk2.Tx_Data(packet);

            // Wait for ACK (0x06) from slave
            if (ser_drv_mk2.Rx_Data() == false) { return false; }     // Instrument did not reply
            // Any reply other than ACK ends the whole transfer; a packet is never resent.
            if (ser_drv_mk2.Rx_GetData_AsChars()[0] != 0x06) { return false; } // Instrument NAK

            utils_progress.Increment();
        } // foreach (byte[] packet in packets)

        // Send EOT
        ser_drv_mk2.Tx_Data((byte)0x04);
        // The transfer counts as done only when the EOT is acknowledged.
        if ((ser_drv_mk2.Rx_Data() == true) &&
            (ser_drv_mk2.Rx_GetData_AsChars()[0] == 0x06))
        {
            return true;
        }
        else
        {
            return false;
        }
    } // End of Packets_Transfer()


    //---------------------------------------------------------------------------------------------
    // Debug Unit Tests
    //---------------------------------------------------------------------------------------------
    public static bool Debug_Unit_Tests()
    {
        int i;
        byte[] my_array = new byte[256];
        for (i = 0; i < 256; i++)
        {
            my_array[i] = (byte)i;
        }
        List<byte[]> list_xmodem_packets = XModemMaster.Packets_BuildFromRawData( my_array );
        // A known-answer check. Bytes 0 to 255 fill exactly two packets with no padding, and their
        // big-endian CRCs at offset 131 must be 59402 and 21480.
        if ( Utils.Convert_ucArray_To_Int16BE(list_xmodem_packets[0], 131) != 59402) { return false; }
        if (Utils.Convert_ucArray_To_Int16BE(list_xmodem_packets[1], 131) != 21480) { return false; }
        return true;
    }

    #endregion


    #region ### ### ### DISPOSE METHOD ### ### ###

    /// Implement IDisposable, do NOT make this method virtual.
    /// A derived class should not be able to override this method.
    /// - Makes sure objects are cleaned up
    /// A derived class should not be able to override this method.
    public void Dispose()
    {
        // Do not change this code, put cleanup code in 'void Cleanup()'
        Dispose(true);

        // Use SupressFinalize in case a Destructor was defined -Prevents later Finalization
        GC.SuppressFinalize(this);
    } // End of 'void Dispose()'

    // This is from the 'interface System.IDisposable{} - Dispose Method if we need it in the future
    protected virtual void Dispose(Boolean disposing)
    {
        if (disposing)
            Cleanup(); // Free managed objects
    }

    #endregion
} // End of 'public class XModemMaster : IDisposable'
