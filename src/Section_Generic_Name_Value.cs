using System;
using System.Collections;

public class Section_Generic_Name_Value
{
	public ArrayList name;

	public ArrayList value;

	public string tmp_str1;

	public int line_error;

	public int Count;

	/// <summary>
	/// Each line is "name=value", split at the first '=', both parts trimmed, so name[i] pairs with
	/// value[i]. Blank lines are skipped and any other line without a name and '=' counts in
	/// line_error. Count is the number of raw lines, like the other sections.
	/// </summary>
	public Section_Generic_Name_Value(ArrayList array_list)
	{
		Count = 0;
		// A null list leaves name and value null and Count at 0.
		if (array_list == null)
		{
			return;
		}
		line_error = 0;
		name = new ArrayList();
		value = new ArrayList();
		Count = array_list.Count;
		int num = 0;
		if (0 < array_list.Count)
		{
			do
			{
				tmp_str1 = array_list[num].ToString().Trim();
				int separator = tmp_str1.IndexOf('=');
				if (separator > 0)
				{
					name.Add(tmp_str1.Substring(0, separator).Trim());
					value.Add(tmp_str1.Substring(separator + 1).Trim());
				}
				else if (tmp_str1.Length != 0)
				{
					line_error++;
				}
				num++;
			}
			while (num < array_list.Count);
		}
	}
}
