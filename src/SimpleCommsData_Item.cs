/// <summary>
/// Plain data holder with two integer and three string fields, without behavior.
/// </summary>
public class SimpleCommsData_Item
{
    public int control_type;

    public int row_index;

    public string line;

    public string cmd;

    public string cmd_parm;
}
