using System;
using System.Linq;
using System.Runtime.InteropServices; // for the CPP-CLI Runtime code 

//
// This class is a data structure for comms data. Everything is a public access
// field for rapid access. This class is used by the comms L1 parsing, so 
// the primary task of this class is to provide an efficient data store for the
// decoded L1 protocol data. This class is also used by UI methods. Some classes
// are used for each specific protocol type.
//

public class ImacL1CommsData
{
    public string payload_raw_str;
    public bool payload_processing_complete;
    /// <summary>
    /// The @ lets the keyword ref serve as a field name.
    /// </summary>
    public Int32 @ref;
    public Int32 duration;
    public long ticks;
    public Int16 l1_offset;
    public Int16 l1_length;
    public long comport_errors;  // error counter, read from serial port layer

    public Int16 data_warning;   // 0 = no warning, 1 = data does not match tx
    public bool data_invalid;    // If packet rx errors, this is set to true.

    // General FCC L1 Protocol decode values
    //
    public SByte cr;             // Calendar Revision, upper nibble must be zero
    /// <summary>
    /// As SByte, hex AA reads as -86 and 55h as 85, so comparing l1_sync with the int 0xAA (170)
    /// never matches.
    /// </summary>
    public SByte l1_sync;        // Layer 1 Sync, must be hex AA
    public SByte l1_scct;        // Sensor Current Changed Flag (SCCT)
    public SByte l1_chxerr;      // Channel data error counter
    public SByte l1_chxok;       // Channel data valid counter
    public SByte l1_seq;         // Layer 1 Sequence Number (Low nibble)
    public SByte l1_rseq;        // Layer 1 Last Recieve sequence Number (Hi Nibble)
    public SByte l1_eol;         // End of Layer 1 Packet, must be 55h
    public SByte l1_cmd;         // Layer 1 Command

    public DataPoll datapoll;
    public RollCall rollcall;
    public ReadWriteSn rwsn;

    public bool highlighted;     // used by the UI to highlight this packet
    
    // constructor
    public ImacL1CommsData(string payload_raw_value)
    {
        this.payload_raw_str = payload_raw_value;
        // Only the raw payload is set; datapoll, rollcall and rwsn stay null and numeric fields
        // zero until assigned elsewhere.
        payload_processing_complete = false;
    }
}  // END ImacL1CommsData
