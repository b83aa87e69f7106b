/*
 * Copies the raw recipe list lines into list; Count is left at 0, and list stays null for a null
 * input.
 */
using System.Collections;

public class Section_Recipe_List
{
	public ArrayList list;

	public int line_error;

	public int Count;

	public Section_Recipe_List(ArrayList array_list)
	{
		Count = 0;
		if (array_list != null)
		{
			line_error = 0;
			ArrayList arrayList = new ArrayList();
			list = arrayList;
			arrayList.AddRange(array_list);
		}
	}
}
