//////////////////////////////////////////////////
//  SortRange Class
//  ===============
//
//  Simple class for use in Sorting.
//  Tells the sort where to start and finish its
//  elements.
//


public class SortRange
{
    /// <summary>
    /// Both indexes stay 0 until the caller sets them.
    /// </summary>
    public int  start_idx;
    public int  end_idx;

    public SortRange()
    {
    }
}
