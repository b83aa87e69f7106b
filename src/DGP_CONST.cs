/// <summary>
/// Groups shared compile-time constants; C# copies const values into every caller at build time, so
/// changing one requires rebuilding its users.
/// </summary>
public class DGP_CONST
{
    //io
    public const int STATUS_LOG_SIZE = 200;
    public const int BAUDRATE = 115200;
    public const string BIT_PROTOCOL = "8N1";
    public const int RX_TIMEOUT_MS = 1000;
    public const int RETRIES = 1;
    public const int MIN_RX_CHARS = 100;
    public const int DELAY_BETWEEN_TASKS_MS = 500;

    public const int GAS_UNDER_RANGE_LIMIT = 3000;
    

    public const int UNLOCK_FAILS_FLAG_LIMIT = 4;
}
