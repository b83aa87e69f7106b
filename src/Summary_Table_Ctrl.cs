using System.Runtime.InteropServices; // for the CPP-CLI Runtime code 

//
// Summary Table Control Class
//

public class Summary_Table_Ctrl
{
    public string row_label;
    public int row;
    public int reset_value;
    public bool heading; // TRUE indicates a heading row

    // constructors
    public Summary_Table_Ctrl(string _row_label, int _row, int _reset_value, 
                              [MarshalAs(UnmanagedType.U1)] bool _heading)
    {
        // Values are kept as passed; the U1 attribute reads _heading as a one-byte bool.
        row_label = _row_label;
        row = _row;
        reset_value = _reset_value;
        heading = _heading;

    }  // END Summary_Table_Ctrl()
}
