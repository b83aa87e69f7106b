using System.Collections.Generic;

/// <summary>
/// Reads the GM4 hard fault flags word (HARD_FAULT_FLAGS). The meaning of each bit is not
/// recorded here, so every set bit is reported by its number.
/// </summary>
public class ImacGm4HardFaultBits
{
	const int FLAG_BITS = 16;

	/// <summary>
	/// One line per set bit, lowest bit first; an empty list when no bit is set.
	/// </summary>
	public List<string> Fault_Strings_Get(int flags)
	{
		List<string> fault_strings = new List<string>();
		for (int bit = 0; bit < FLAG_BITS; bit++)
		{
			if ((flags & (1 << bit)) != 0)
			{
				fault_strings.Add("Hard fault bit " + bit);
			}
		}
		return fault_strings;
	}
}
