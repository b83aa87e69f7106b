/*
 * Groups one L1 raw-data item's RawView, table heading, symbol position and count, and Disp in
 * public fields that the constructor copies in unchanged.
 */
using System.Windows.Forms;

public class L1_Item_Ctrl
{
    // controller object to access each L1 raw data
    public RawView rawview;
    public string table_heading;
    /// <summary>
    /// The constructor stores this and symbols_qty without any range check.
    /// </summary>
    public int symbols_position;
    public int symbols_qty;
    public Disp disp;

    // constructor
    public L1_Item_Ctrl(RawView _rawview, string _table_heading, 
                        int _symbols_position, int _symbols_qty, Disp _disp)
    {
        rawview = _rawview;
        table_heading = _table_heading;
        symbols_position = _symbols_position;
        symbols_qty = _symbols_qty;
        disp = _disp;

    }  // END L1_Item_Ctrl()
}
