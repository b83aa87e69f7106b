/*
 * Groups raw message pool lines into parallel name and message lists. Each line starting with msg-
 * opens a new name, and the following lines are joined with CRLF into that name's message. For
 * example, lines "msg-a", "x", "y", "msg-b", "z" give names msg-a and msg-b with messages "x\r\ny"
 * and "z".
 */
using System;
using System.Collections;

public class Section_Msg_Pool
{
	public ArrayList name;

	public ArrayList message;

	public string tmp_str1;

	public string tmp_str2;

	public int line_error;

	public int Count;

	public Section_Msg_Pool(ArrayList array_list)
	{
		Count = 0;
		if (array_list == null)
		{
			return;
		}
		line_error = 0;
		name = new ArrayList();
		message = new ArrayList();
		Count = array_list.Count;
		int num = 0;
		if (0 < array_list.Count)
		{
			do
			{
				tmp_str1 = array_list[num].ToString().Trim();
				if (tmp_str1.StartsWith("msg-"))
				{
					name.Add(tmp_str1);
					// The message collected so far belongs to the previous name, so it is added
					// only from the second name on; text before the first name is dropped.
					if (name.Count != 1)
					{
						message.Add(tmp_str2);
					}
					tmp_str2 = "";
				}
				else if (string.IsNullOrEmpty(tmp_str2))
				{
					tmp_str2 += tmp_str1;
				}
				else
				{
					tmp_str2 += "\r\n" + tmp_str1;
				}
				num++;
			}
			while (num < array_list.Count);
		}
		// Stores the text collected after the last name, which the loop never reaches.
		message.Add(tmp_str2);
	}
}
