/// <summary>
/// Where one GM4 parameter lives and how it is handled: parameter block, word index within the
/// block's four words, and its bit range msb_idx..lsb_idx (size_bits wide; a 32-bit field takes
/// word parm_idx as its low half and parm_idx + 1 as its high half). minmax is null for values that
/// are only read.
/// </summary>
public class GM4_Parm_Rules
{
	public GM4_PARM_REF  parm_ref;
	public int           parm_blk_idx;
	public int           parm_idx;
	public int           size_bits;
	public int           msb_idx;
	public int           lsb_idx;
	public bool          editable;
	public bool          verifiable;
	public SIGNED        is_signed;
	public ImacData_Type imacdata_type;
	public MinMax        minmax;

	public GM4_Parm_Rules(GM4_PARM_REF _parm_ref, int _parm_blk_idx, int _parm_idx, int _size_bits, int _msb_idx, int _lsb_idx,
						  bool _editable, bool _verifiable, SIGNED _is_signed, ImacData_Type _imacdata_type, MinMax _minmax)
	{
		parm_ref      = _parm_ref;
		parm_blk_idx  = _parm_blk_idx;
		parm_idx      = _parm_idx;
		size_bits     = _size_bits;
		msb_idx       = _msb_idx;
		lsb_idx       = _lsb_idx;
		editable      = _editable;
		verifiable    = _verifiable;
		is_signed     = _is_signed;
		imacdata_type = _imacdata_type;
		minmax        = _minmax;
	}
}
