/// <summary>
/// Holds one STATUS value, which starts as NONE.
/// </summary>
public class Status
{
    public Status()
    {
        status = STATUS.NONE;
    }

    public STATUS status;
}
