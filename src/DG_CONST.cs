/// <summary>
/// Holds constants shared across the application: the size of the status log (200), a folder for
/// saved screen captures, a marker string for appending to the previous row, and a day-first
/// date-time format with 24-hour time and an AM/PM designator. It also defines text colours for
/// pass, fail, alert and disabled states, where fail and major alert share red.
/// </summary>
public class DG_CONST
{
    public const string FACTORY_PW              = "<FACTORY_PASSWORD>";
    public const int    STATUS_LOG_SIZE         = 200;
    public const string FILESAVE_PATH           = "C:\\Priledor\\dordaTo\\Dieselguard Manager\\ScreenCaptures\\";
    public const string ROW_APPEND              = "APPEND_TO_PREVIOUS_ROW";
    public const string DT_FMT                  = "dd/MM/yyyy HH:mm:ss tt";



    public static readonly System.Drawing.Color PASS_TXT_COLOUR         = System.Drawing.Color.Green;
    public static readonly System.Drawing.Color FAIL_TXT_COLOUR         = System.Drawing.Color.Red;
    public static readonly System.Drawing.Color DEFAULT_TXT_COLOUR      = System.Drawing.Color.Black;
    public static readonly System.Drawing.Color ALERT_MINOR_TXT_COLOUR  = System.Drawing.Color.Orange;
    public static readonly System.Drawing.Color ALERT_MAJOR_TXT_COLOUR  = System.Drawing.Color.Red;
    public static readonly System.Drawing.Color DISABLED_TXT_COLOUR     = System.Drawing.Color.Gray;
}
