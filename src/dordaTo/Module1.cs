namespace dordaTo
{
    /// <summary>
    /// Program-wide flags shared by MainForm and TestForm. The other part of this class (the ESI
    /// gauge calls) is in stubs/Esi/Module1.cs.
    /// </summary>
    public static partial class Module1
    {
        // While set, MainForm activates itself on each 500 ms worker tick; it clears the flag
        // once fg_counter_for_ciraa_msg passes 4.
        public static bool ff_ciraa_mouse_double_click_handler;
        public static int  fg_counter_for_ciraa_msg;

        // TestForm's running number for its test log entries.
        public static int  fh;
    }
}
