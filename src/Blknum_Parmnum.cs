/// <summary>
/// Pairs a block number with a parameter number in public fields.
/// </summary>
public class Blknum_Parmnum
{
	public int blk_num;

	public int parm_num;

	public Blknum_Parmnum(int _blk_num, int _parm_num)
	{
		blk_num = _blk_num;
		parm_num = _parm_num;
	}
}
