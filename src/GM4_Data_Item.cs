using System.Drawing;

/// <summary>
/// One cell of the GM4 grid: a label, a module parameter or a data register. Parameters carry the
/// placing of GM4_Parm_Rules; registers their address and the type's register rule. value_in_ui is
/// what the grid shows and edits, value_in_module the last value read from or written to the module;
/// the two differ while an edit waits to be written.
/// </summary>
public class GM4_Data_Item
{
	// Placing in the grid
	public MOD_VALUE_TYPE    value_type;
	public int               row;
	public int               col;
	public ContentAlignment  align;

	// Labels
	public string            label;
	public FontBold          bold;

	// Parameters
	public GM4_PARM_REF      parm_ref;
	public int               parm_blk_idx;
	public int               parm_idx;
	public int               size_bits;
	public int               msb_idx;
	public int               lsb_idx;
	public SIGNED            is_signed;

	// Data registers
	public GM4_DATAREG_REF   data_reg_ref;
	public int               data_reg_addr;

	// Both
	public bool              editable;
	public bool              verifiable;
	public ImacData_Type     imacdata_type;
	// Unscaled unless the register rule says otherwise.
	public float             scale_factor = 1.0f;
	public MinMax            minmax;

	// Values and their flags
	public int               value_in_module;
	public int               value_in_ui;
	public bool              value_in_ui_changed;
	public bool              value_needs_reading;
	public bool              value_needs_writing;
	public bool              value_write_verify_failed;
	public bool              has_focus;

	/// <summary>
	/// Predicate for List.FindIndex: the factory password parameter.
	/// </summary>
	public static bool IsFacPassword(GM4_Data_Item item)
	{
		return item.parm_ref == GM4_PARM_REF.FAC_PASSWORD;
	}
}
