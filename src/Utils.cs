using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;
using System.Windows.Forms;



/// <summary>
/// General helpers shared by every tool: conversions, CRCs, text and section files, Intel-HEX
/// files, key filters, processes and form placement. Members that hold no state are static; the
/// timers and the section reader's remembered header line belong to one instance.
/// </summary>
public partial class Utils : IDisposable
{
    // One stopwatch per TimerID, all running from construction, so a check before any start
    // counts from when this object was made.
    System.Diagnostics.Stopwatch[] timers;

    // A section read stops on the next "[SECTION-" line, which it has then already taken from the
    // reader. That line is kept here per reader, so the next section read starts with it.
    Dictionary<StreamReader, string> section_header_next;

    // The scale factor each form was scaled by, so the undo divides by the same factor.
    static System.Runtime.CompilerServices.ConditionalWeakTable<Form, object> autoscaled_forms
                                = new System.Runtime.CompilerServices.ConditionalWeakTable<Form, object>();

    static readonly object keyboard_lock = new object();
    static bool keyboard_filter_installed;
    static HashSet<Keys> keyboard_keys_held = new HashSet<Keys>();



    public Utils()
    {
    timers                  = new System.Diagnostics.Stopwatch[Enum.GetValues(typeof(TimerID)).Length];
    int i; for (i = 0; i < timers.Length; i++) { timers[i] = System.Diagnostics.Stopwatch.StartNew(); }

    section_header_next     = new Dictionary<StreamReader, string>();

    // The first Utils is made by MainForm on the GUI thread before its message loop runs, so the
    // key tracking for Keyboard_IsKeyDown sees every key from the start.
    lock (keyboard_lock)
    {
    if (keyboard_filter_installed == false)
    {
    keyboard_filter_installed = true;
    Application.AddMessageFilter(new Keyboard_Filter()); }}
    }



    // ---------------------------------------------------------------------------------------------
    // Access
    // ---------------------------------------------------------------------------------------------

    /// <summary>
    /// Stand-in for the maker's staff directory, a sign-in service that is not part of this
    /// program. Without it no user can be confirmed as staff, so the answer is always false. No
    /// setting, file, variable or start option changes that.
    /// </summary>
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    public bool User_IsPriledorEmployee()
    {
    return false;
    }



    /// <summary>
    /// Whether the key is held down now. Shift, Ctrl and Alt come from Control.ModifierKeys; any
    /// other key from the key down/up messages seen by this program's message loop (the WPF
    /// keyboard is not available here). A key pressed while another program had the focus is not
    /// seen.
    /// </summary>
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    public bool Keyboard_IsKeyDown(System.Windows.Input.Key key)
    {
    switch (key)
    {
    case System.Windows.Input.Key.LeftShift:
    case System.Windows.Input.Key.RightShift:   return (Control.ModifierKeys & Keys.Shift) == Keys.Shift;
    case System.Windows.Input.Key.LeftCtrl:
    case System.Windows.Input.Key.RightCtrl:    return (Control.ModifierKeys & Keys.Control) == Keys.Control;
    case System.Windows.Input.Key.LeftAlt:
    case System.Windows.Input.Key.RightAlt:     return (Control.ModifierKeys & Keys.Alt) == Keys.Alt;
    }

    // The WPF and Forms key names agree for letters, digits (D0..D9), F keys, the number pad and
    // the editing and arrow keys. For example Key.S and Keys.S.
    Keys forms_key;
    if (Enum.TryParse(key.ToString(), out forms_key) == false) { return false; }

    lock (keyboard_lock) { return keyboard_keys_held.Contains(forms_key); }
    }



    /// <summary>
    /// Keeps keyboard_keys_held up to date from the key messages. It never consumes a message.
    /// </summary>
    sealed class Keyboard_Filter : IMessageFilter
    {
        const int WM_KEYDOWN    = 0x0100;
        const int WM_KEYUP      = 0x0101;
        const int WM_SYSKEYDOWN = 0x0104;
        const int WM_SYSKEYUP   = 0x0105;

        public bool PreFilterMessage(ref Message m)
        {
        if (m.Msg == WM_KEYDOWN || m.Msg == WM_SYSKEYDOWN || m.Msg == WM_KEYUP || m.Msg == WM_SYSKEYUP)
        {
        Keys key            = (Keys)((int)m.WParam.ToInt64() & 0xFFFF);
        lock (keyboard_lock)
        {
        if (m.Msg == WM_KEYDOWN || m.Msg == WM_SYSKEYDOWN) { keyboard_keys_held.Add(key); }
        else                                               { keyboard_keys_held.Remove(key); }}}

        return false;
        }
    }



    // ---------------------------------------------------------------------------------------------
    // Key filters for text boxes (KeyDown handlers suppress the key press when these give false)
    // ---------------------------------------------------------------------------------------------

    /// <summary>
    /// True when the key belongs to one of the groups. DIGITS is 0-9 on the top row (without
    /// Shift) or the number pad, PERIOD the full stop or decimal key, NEG the minus keys, NAV the
    /// arrows, Home, End, Tab and Enter, EDIT Backspace, Delete, Insert and Ctrl+A/C/V/X/Z.
    /// </summary>
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    public static bool KeyEventArgs_IsKey(KeyEventArgs e, KEY_GROUPS key_groups)
    {
    Keys code               = e.KeyCode;

    if ((key_groups & KEY_GROUPS.DIGITS) != 0)
    {
    if (code >= Keys.D0 && code <= Keys.D9 && e.Shift == false)   { return true; }
    if (code >= Keys.NumPad0 && code <= Keys.NumPad9)              { return true; }}

    if ((key_groups & KEY_GROUPS.PERIOD) != 0)
    {
    if ((code == Keys.OemPeriod && e.Shift == false) || code == Keys.Decimal) { return true; }}

    if ((key_groups & KEY_GROUPS.NEG) != 0)
    {
    if ((code == Keys.OemMinus && e.Shift == false) || code == Keys.Subtract) { return true; }}

    if ((key_groups & KEY_GROUPS.NAV) != 0)
    {
    switch (code)
    {
    case Keys.Left:  case Keys.Right: case Keys.Up:  case Keys.Down:
    case Keys.Home:  case Keys.End:   case Keys.Tab: case Keys.Enter:
    return true; }}

    if ((key_groups & KEY_GROUPS.EDIT) != 0)
    {
    if (code == Keys.Back || code == Keys.Delete || code == Keys.Insert) { return true; }
    if (e.Control == true && (code == Keys.A || code == Keys.C || code == Keys.V || code == Keys.X || code == Keys.Z)) { return true; }}

    return false;
    }



    /// <summary>
    /// Digits 0-9, with the navigation and editing keys so the entry can still be corrected.
    /// </summary>
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    public static bool KeyEventArgs_IsKey0to9(KeyEventArgs e)
    {
    return KeyEventArgs_IsKey(e, KEY_GROUPS.DIGITS | KEY_GROUPS.NAV | KEY_GROUPS.EDIT);
    }



    /// <summary>
    /// Hex digits 0-9 and A-F (either case), with the navigation and editing keys.
    /// </summary>
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    public static bool KeyEventArgs_IsKey0to9_AtoF(KeyEventArgs e)
    {
    if (e.KeyCode >= Keys.A && e.KeyCode <= Keys.F && e.Control == false && e.Alt == false) { return true; }

    return KeyEventArgs_IsKey0to9(e);
    }



    /// <summary>
    /// Digits and the full stop of a dotted IP address, with the navigation and editing keys.
    /// </summary>
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    public static bool KeyEventArgs_IsKeyIpAddress(KeyEventArgs e)
    {
    return KeyEventArgs_IsKey(e, KEY_GROUPS.DIGITS | KEY_GROUPS.PERIOD | KEY_GROUPS.NAV | KEY_GROUPS.EDIT);
    }



    /// <summary>
    /// Ctrl+V or Shift+Insert.
    /// </summary>
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    public bool KeyEventArgs_IsKeyPaste(KeyEventArgs e)
    {
    return (e.KeyCode == Keys.V && e.Control == true) || (e.KeyCode == Keys.Insert && e.Shift == true);
    }



    // ---------------------------------------------------------------------------------------------
    // CRCs and checksums
    // ---------------------------------------------------------------------------------------------

    /// <summary>
    /// Modbus CRC-16 of the first len bytes: polynomial 0xA001 (reflected 0x8005), start 0xFFFF.
    /// The low byte goes first on the wire. For example 01 03 00 00 00 0A gives 0xCDC5, sent as
    /// C5 CD.
    /// </summary>
    public int Crc16(byte[] data, int len)
    {
    int crc                 = 0xFFFF;

    int i; for (i = 0; i < len; i++)
    {
    crc                     ^= data[i];

    int bit; for (bit = 0; bit < 8; bit++)
    {
    if ((crc & 0x0001) != 0)    { crc = (crc >> 1) ^ 0xA001; }
    else                        { crc = crc >> 1; }}}

    return crc;
    }



    /// <summary>
    /// Plain sum of the first len bytes, kept to 16 bits.
    /// </summary>
    public static int Crc_BasicSum(byte[] data, int len)
    {
    int sum                 = 0;
    int i; for (i = 0; i < len; i++) { sum += data[i]; }
    return sum & 0xFFFF;
    }



    /// <summary>
    /// Swaps the two bytes of the low 16 bits. For example 0xCDC5 gives 0xC5CD.
    /// </summary>
    public int UnsignedShort_ByteSwap(int value)
    {
    return ((value & 0x00FF) << 8) | ((value >> 8) & 0x00FF);
    }



    // ---------------------------------------------------------------------------------------------
    // Conversions
    // ---------------------------------------------------------------------------------------------

    /// <summary>
    /// Two decimal digits per byte. For example 59 gives 0x59.
    /// </summary>
    public static int Convert_Int_To_BCD(int value)
    {
    int bcd                 = 0;
    int shift               = 0;

    do
    {
    bcd                     |= (value % 10) << shift;
    value                   /= 10;
    shift                   += 4; }
    while (value > 0);

    return bcd;
    }



    public static T Convert_Bool_To_Enum<T>(
        [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
        bool value,
        T if_true,
        T if_false)
        {
        return value ? if_true : if_false;
        }



    /// <summary>
    /// Note the order: the false label comes before the true label.
    /// </summary>
    public static string Convert_Bool_To_Label(
        [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
        bool value,
        string if_false,
        string if_true)
        {
        return value ? if_true : if_false;
        }



    /// <summary>
    /// The low 16 bits, high byte first.
    /// </summary>
    public static byte[] Convert_Int16_To_ucArray(int value)
    {
    return new byte[] { (byte)(value >> 8), (byte)value };
    }



    /// <summary>
    /// Unsigned 16-bit value of the two bytes at index, high byte first.
    /// </summary>
    public static ushort Convert_ucArray_To_Int16BE(byte[] data, int index)
    {
    return (ushort)((data[index] << 8) | data[index + 1]);
    }



    /// <summary>
    /// len bytes from start become len / 2 words, high byte first (Modbus order). An odd last
    /// byte is dropped.
    /// </summary>
    public ushort[] Convert_ucArray_To_usArray(byte[] data, int start, int len)
    {
    ushort[] words          = new ushort[len / 2];

    int i; for (i = 0; i < words.Length; i++)
    { words[i]              = (ushort)((data[start + i * 2] << 8) | data[start + i * 2 + 1]); }

    return words;
    }



    /// <summary>
    /// Each word becomes two bytes, high byte first (Modbus order).
    /// </summary>
    public byte[] Convert_usArray_To_ucArray(ushort[] words)
    {
    byte[] data             = new byte[words.Length * 2];

    int i; for (i = 0; i < words.Length; i++)
    {
    data[i * 2]             = (byte)(words[i] >> 8);
    data[i * 2 + 1]         = (byte)words[i]; }

    return data;
    }



    /// <summary>
    /// One byte per char (chars above 0xFF keep their low byte), so binary data passes through
    /// unchanged.
    /// </summary>
    public static byte[] Convert_SysStr_ucArray(string text)
    {
    if (text == null) { return new byte[0]; }

    byte[] data             = new byte[text.Length];
    int i; for (i = 0; i < text.Length; i++) { data[i] = (byte)text[i]; }
    return data;
    }



    /// <summary>
    /// One char per byte, the inverse of Convert_SysStr_ucArray.
    /// </summary>
    public static string Convert_ucArray_SysStr(byte[] data)
    {
    if (data == null) { return ""; }

    StringBuilder text      = new StringBuilder(data.Length);
    int i; for (i = 0; i < data.Length; i++) { text.Append((char)data[i]); }
    return text.ToString();
    }



    /// <summary>
    /// Two chars per register, high byte first. The text ends at the first zero byte. For example
    /// 0x4142, 0x4300 gives "ABC".
    /// </summary>
    public string Convert_Int16ArrayPackedChars_To_SysStr(short[] registers)
    {
    StringBuilder text      = new StringBuilder();

    int i; for (i = 0; i < registers.Length; i++)
    {
    char hi                 = (char)((registers[i] >> 8) & 0xFF);
    char lo                 = (char)(registers[i] & 0xFF);

    if (hi == '\0') { break; }
    text.Append(hi);
    if (lo == '\0') { break; }
    text.Append(lo); }

    return text.ToString();
    }



    /// <summary>
    /// count strings "1" or "0", the first for bit msb_idx and each next one a bit lower, matching
    /// a bit grid whose top row is the highest bit. Bits below 0 are not given.
    /// </summary>
    public string[] Convert_Int32_To_BitStrArray(int value, int msb_idx, int count)
    {
    List<string> bits       = new List<string>();

    int i; for (i = 0; i < count && msb_idx - i >= 0 && msb_idx - i < 32; i++)
    { bits.Add(((value >> (msb_idx - i)) & 1) == 1 ? "1" : "0"); }

    return bits.ToArray();
    }



    /// <summary>
    /// Bits msb_idx down to lsb_idx of value, moved down to bit 0. For example 0xABCD with 11
    /// and 8 gives 0xB.
    /// </summary>
    public static ushort Int16_BitRange_Unpack(ushort value, int msb_idx, int lsb_idx)
    {
    int width               = msb_idx - lsb_idx + 1;
    int mask                = (width >= 16) ? 0xFFFF : ((1 << width) - 1);

    return (ushort)((value >> lsb_idx) & mask);
    }



    /// <summary>
    /// Gas reading to the 4-20 mA analog count, in uA (4000 to 20000) as the analog registers
    /// hold it: 0 gives 4000 and max gives 20000. For example 2.5 of 5 gives 12000. A max of 0
    /// (unknown sensor) gives 4000.
    /// </summary>
    public int PercentOrPpm_To_Analog4to20(float value, float max)
    {
    if (max <= 0f) { return 4000; }

    return (int)Math.Round(4000d + (value / (double)max) * 16000d);
    }



    /// <summary>
    /// Whole string as an integer in the given base (2, 8, 10 or 16). False, with result 0, when
    /// it is not one.
    /// </summary>
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    public static bool StringTo_Int32(string text, int number_base, ref int result)
    {
    try
    {
    result                  = Convert.ToInt32(text.Trim(), number_base);
    return true; }

    catch (Exception) { result = 0; return false; }
    }



    /// <summary>
    /// False, with result 0, when the text is not a number. For example "-150.4" gives -150.4.
    /// </summary>
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    public static bool StringTo_Float(string text, ref float result)
    {
    if (text != null && float.TryParse(text.Trim(), NumberStyles.Float, CultureInfo.CurrentCulture, out result))
    { return true; }

    result                  = 0f;
    return false;
    }



    /// <summary>
    /// Compares the first number in each string, so version texts like "v6.40" and "6.5" compare
    /// as 6.40 and 6.5. ERROR when either holds no number.
    /// </summary>
    public static STR_COMPARE_AS_FLOAT StringCompare_As_Float(string a, string b)
    {
    Regex number            = new Regex(@"[-+]?\d+(\.\d+)?");

    Match match_a           = number.Match(a ?? "");
    Match match_b           = number.Match(b ?? "");
    if (match_a.Success == false || match_b.Success == false) { return STR_COMPARE_AS_FLOAT.ERROR; }

    double value_a          = double.Parse(match_a.Value, CultureInfo.InvariantCulture);
    double value_b          = double.Parse(match_b.Value, CultureInfo.InvariantCulture);

    if (value_a < value_b)  { return STR_COMPARE_AS_FLOAT.A_LESS_THAN_B; }
    if (value_a > value_b)  { return STR_COMPARE_AS_FLOAT.A_GREATER_THAN_B; }
    return STR_COMPARE_AS_FLOAT.A_EQUALS_B;
    }



    // ---------------------------------------------------------------------------------------------
    // Array compares
    // ---------------------------------------------------------------------------------------------

    /// <summary>
    /// True when len bytes of a from a_idx equal len bytes of b from b_idx. A range outside either
    /// array gives false.
    /// </summary>
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    public bool Compare_ucArrays(byte[] a, int a_idx, byte[] b, int b_idx, int len)
    {
    if (a == null || b == null || a_idx < 0 || b_idx < 0 || a_idx + len > a.Length || b_idx + len > b.Length) { return false; }

    int i; for (i = 0; i < len; i++) { if (a[a_idx + i] != b[b_idx + i]) { return false; }}
    return true;
    }



    /// <summary>
    /// As Compare_ucArrays, for 16-bit words.
    /// </summary>
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    public bool Compare_usArrays(ushort[] a, int a_idx, ushort[] b, int b_idx, int len)
    {
    if (a == null || b == null || a_idx < 0 || b_idx < 0 || a_idx + len > a.Length || b_idx + len > b.Length) { return false; }

    int i; for (i = 0; i < len; i++) { if (a[a_idx + i] != b[b_idx + i]) { return false; }}
    return true;
    }



    // ---------------------------------------------------------------------------------------------
    // Strings and ASCII
    // ---------------------------------------------------------------------------------------------

    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    public static bool Ascii_IsCharPrintable(char c)
    {
    return c >= ' ' && c <= '~';
    }



    static readonly string[] ascii_control_names = {
        "NUL", "SOH", "STX", "ETX", "EOT", "ENQ", "ACK", "BEL", "BS",  "HT",  "LF",  "VT",  "FF",  "CR",  "SO",  "SI",
        "DLE", "DC1", "DC2", "DC3", "DC4", "NAK", "SYN", "ETB", "CAN", "EM",  "SUB", "ESC", "FS",  "GS",  "RS",  "US" };

    /// <summary>
    /// The ASCII name of a control char, e.g. "CR" for 13 and "DEL" for 127. "" for any other
    /// char.
    /// </summary>
    public static string Ascii_ControlChar_To_Name(char c)
    {
    if (c < 32)     { return ascii_control_names[c]; }
    if (c == 127)   { return "DEL"; }
    return "";
    }



    /// <summary>
    /// Keeps only printable ASCII (space to '~'), so CR, LF and other control chars are dropped.
    /// </summary>
    public string String_StripNonAscii(string text)
    {
    if (text == null) { return ""; }

    StringBuilder kept      = new StringBuilder(text.Length);
    foreach (char c in text) { if (Ascii_IsCharPrintable(c)) { kept.Append(c); }}
    return kept.ToString();
    }



    /// <summary>
    /// count bytes written as hex pairs, from byte start_byte of the text, as chars. Bytes that are
    /// not printable ASCII become spaces (the result goes into labels and file names). It stops at
    /// the end of the text or at a pair that is not hex. For example "414243" gives "ABC".
    /// </summary>
    public string String_ConvertHexAsciiToAscii(string hex_text, int start_byte, int count)
    {
    StringBuilder text      = new StringBuilder(count);

    int i; for (i = 0; i < count; i++)
    {
    int pos                 = (start_byte + i) * 2;
    if (hex_text == null || pos + 2 > hex_text.Length) { break; }

    int value;
    if (int.TryParse(hex_text.Substring(pos, 2), NumberStyles.HexNumber, CultureInfo.InvariantCulture, out value) == false) { break; }

    text.Append(Ascii_IsCharPrintable((char)value) ? (char)value : ' '); }

    return text.ToString();
    }



    /// <summary>
    /// Index of the first letter, or -1 when there is none. For example "(2)pump" gives 3.
    /// </summary>
    public static int String_FindFirstLetter(string text)
    {
    if (text == null) { return -1; }

    int i; for (i = 0; i < text.Length; i++) { if (char.IsLetter(text[i])) { return i; }}
    return -1;
    }



    /// <summary>
    /// Height in pixels the text takes in a multi-line text box of the given width, with word
    /// wrap.
    /// </summary>
    public int String_CalcTextBoxHeightOccupied(int width, string text, Font font)
    {
    Size size               = TextRenderer.MeasureText(
                              text ?? "",
                              font,
                              new Size(width, int.MaxValue),
                              TextFormatFlags.WordBreak | TextFormatFlags.TextBoxControl);
    return size.Height;
    }



    /// <summary>
    /// The last x parts of a tool name whose parts are joined with "-". For example
    /// "1101 - SLP Read - ImacMonitorPort - Status Log" with 2 gives "ImacMonitorPort - Status
    /// Log". A name with fewer parts is returned whole.
    /// </summary>
    public string ToolName_ReturnLast_X_Parts(string name, int x)
    {
    if (name == null) { return ""; }

    string[] parts          = name.Split('-');
    if (parts.Length <= x) { return name.Trim(); }

    List<string> last       = new List<string>();
    int i; for (i = parts.Length - x; i < parts.Length; i++) { last.Add(parts[i].Trim()); }
    return string.Join(" - ", last);
    }



    // ---------------------------------------------------------------------------------------------
    // Date and time
    // ---------------------------------------------------------------------------------------------

    public static string DateTime_GetCurrent(string format)
    {
    return DateTime.Now.ToString(format);
    }



    /// <summary>
    /// Every date from from_date to to_date, both included, oldest first, in the given format.
    /// For example 3 days ago to today gives 4 strings.
    /// </summary>
    public static List<string> DateTime_GetPast_X_Dates_AsStringList(DateTime from_date, DateTime to_date, string format)
    {
    List<string> dates      = new List<string>();

    DateTime date; for (date = from_date.Date; date <= to_date.Date; date = date.AddDays(1))
    { dates.Add(date.ToString(format)); }

    return dates;
    }



    /// <summary>
    /// Restarts the timer.
    /// </summary>
    public void Time_Elapsed_Start(TimerID timer_id)
    {
    timers[(int)timer_id].Restart();
    }



    /// <summary>
    /// Milliseconds since the timer's last start.
    /// </summary>
    public long Time_Elapsed_Check(TimerID timer_id)
    {
    return timers[(int)timer_id].ElapsedMilliseconds;
    }



    // ---------------------------------------------------------------------------------------------
    // Files and folders
    // ---------------------------------------------------------------------------------------------

    /// <summary>
    /// The file's last write time in the given format, or "" when the file does not exist.
    /// </summary>
    public string File_GetLastWriteTime(string path_and_filename, string format)
    {
    if (File.Exists(path_and_filename) == false) { return ""; }

    return File.GetLastWriteTime(path_and_filename).ToString(format);
    }



    /// <summary>
    /// Deletes the folder and everything in it. A missing folder, or one that cannot be fully
    /// deleted, is left as it is without an error.
    /// </summary>
    public void Directory_RemoveRecursive(string path)
    {
    try
    {
    if (Directory.Exists(path)) { Directory.Delete(path, true); }}

    catch (Exception) { }
    }



    /// <summary>
    /// Null when the file does not exist or cannot be opened.
    /// </summary>
    public StreamReader File_Text_CreateStreamReader(string path, string filename)
    {
    try
    {
    string path_and_filename = Path.Combine(path, filename);
    if (File.Exists(path_and_filename) == false) { return null; }

    return new StreamReader(path_and_filename); }

    catch (Exception) { return null; }
    }



    /// <summary>
    /// Adds "." + extension unless the name already ends with it, and creates the folder when it
    /// is missing. For example "C:\Logs\a" with "csv" writes "C:\Logs\a.csv". Null when the file
    /// cannot be opened.
    /// </summary>
    public StreamWriter File_Text_CreateStreamWriter(
        string path_and_filename,
        string extension,
        [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
        bool append)
        {
        try
        {
        string ending       = "." + extension.TrimStart('.');
        if (path_and_filename.EndsWith(ending, StringComparison.OrdinalIgnoreCase) == false)
        { path_and_filename = path_and_filename + ending; }

        // Paths here use "\" as well as "/", so the folder part is cut at the last of either.
        int folder_end      = Math.Max(path_and_filename.LastIndexOf('\\'), path_and_filename.LastIndexOf('/'));
        if (folder_end > 0)
        {
        // "\" made this system's separator, as in Utils_File.Directory_Create.
        string folder       = path_and_filename.Substring(0, folder_end).Replace('\\', Path.DirectorySeparatorChar);
        if (Directory.Exists(folder) == false) { Directory.CreateDirectory(folder); }}

        // Shared, so a second writer of the same log (a second instance of a tool) can still append.
        FileStream stream   = new FileStream(path_and_filename, append ? FileMode.Append : FileMode.Create, FileAccess.Write, FileShare.ReadWrite);
        return new StreamWriter(stream); }

        catch (Exception) { return null; }
        }



    public StreamWriter File_Text_CreateStreamWriter(
        string path,
        string filename,
        string extension,
        [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
        bool append)
        {
        return File_Text_CreateStreamWriter(Path.Combine(path, filename), extension, append);
        }



    public void File_Text_StreamWriter_AddLines(StreamWriter writer, string[] lines)
    {
    if (writer == null || lines == null) { return; }

    foreach (string line in lines) { writer.WriteLine(line); }
    }



    /// <summary>
    /// Writes the header line "[SECTION-name]" that File_Text_SectionRead looks for.
    /// </summary>
    public void File_Text_StreamWriter_AddSection(StreamWriter writer, string section_name)
    {
    if (writer == null) { return; }

    writer.WriteLine("[SECTION-" + section_name + "]");
    }



    // A section header is a line holding "[SECTION-name]", found the same way CSV finds its
    // section names (the last match on a line gives the name).
    static readonly Regex section_header = new Regex(@"\[SECTION-(.+)\]", RegexOptions.IgnoreCase);

    /// <summary>
    /// The lines after the header "[SECTION-section_name]" up to the next "[SECTION-" header or
    /// the end of the file. Names compare without case. Called once per section on the same
    /// reader: the search starts where the last read stopped, with the header line that ended it,
    /// and goes back to the start of the file once if the name is not found after it. Null when
    /// the section is not in the file.
    /// </summary>
    public ArrayList File_Text_SectionRead(StreamReader reader, string section_name)
    {
    if (reader == null || section_name == null) { return null; }

    string wanted           = section_name.Trim();
    bool rewound            = false;

    // find the header
    while (true)
    {
    string line;
    if (section_header_next.TryGetValue(reader, out line)) { section_header_next.Remove(reader); }
    else                                                  { line = reader.ReadLine(); }

    if (line == null)
    {
    if (rewound == true || reader.BaseStream.CanSeek == false) { return null; }

    reader.BaseStream.Seek(0, SeekOrigin.Begin);
    reader.DiscardBufferedData();
    rewound                 = true;
    continue; }

    string name             = Section_Header_Name(line);
    if (name != null && string.Compare(name.Trim(), wanted, StringComparison.OrdinalIgnoreCase) == 0) { break; }}


    // take the lines up to the next header, and keep that header for the next read
    ArrayList lines         = new ArrayList();
    while (true)
    {
    string line             = reader.ReadLine();
    if (line == null) { break; }

    if (Section_Header_Name(line) != null)
    {
    section_header_next[reader] = line;
    break; }

    lines.Add(line); }

    return lines;
    }



    static string Section_Header_Name(string line)
    {
    string name             = null;
    foreach (Match match in section_header.Matches(line)) { name = match.Groups[1].Value; }
    return name;
    }



    // ---------------------------------------------------------------------------------------------
    // Intel-HEX files
    // ---------------------------------------------------------------------------------------------

    /// <summary>
    /// One record ":LLAAAATT<data>CC" as bytes (length, address high, address low, type, data,
    /// checksum). Null when it is not hex, the length does not match LL, or the bytes do not sum
    /// to 0 (modulo 256).
    /// </summary>
    static byte[] IntelHex_Record_Parse(string line)
    {
    line                    = line.Trim();
    if (line.Length < 11 || line[0] != ':' || (line.Length - 1) % 2 != 0) { return null; }

    byte[] record           = new byte[(line.Length - 1) / 2];
    int sum                 = 0;

    int i; for (i = 0; i < record.Length; i++)
    {
    int value;
    if (int.TryParse(line.Substring(1 + i * 2, 2), NumberStyles.HexNumber, CultureInfo.InvariantCulture, out value) == false) { return null; }
    record[i]               = (byte)value;
    sum                     += value; }

    if (record[0] != record.Length - 5) { return null; }
    if ((sum & 0xFF) != 0)              { return null; }

    return record;
    }



    /// <summary>
    /// Checks an Intel-HEX file from line first_line: every record well formed with a good
    /// checksum, types 00 to 05 only, an end record (type 01) as the last line (the writers send
    /// the last line as the end record). When data_record_count is not 0 there must be exactly
    /// that many data records, and when data_record_length is not 0 each must hold exactly that
    /// many bytes. For example an SLP file is 1024 records of 32 bytes.
    /// </summary>
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    public bool IntelHexFile_Verify(string[] lines, int first_line, int data_record_count, int data_record_length)
    {
    if (lines == null) { return false; }

    int data_records        = 0;
    bool end_found          = false;

    int i; for (i = first_line; i < lines.Length; i++)
    {
    if (end_found == true) { return false; }

    byte[] record           = IntelHex_Record_Parse(lines[i]);
    if (record == null || record[3] > 0x05) { return false; }

    if (record[3] == 0x00)
    {
    data_records++;
    if (data_record_length != 0 && record[0] != data_record_length) { return false; }}

    if (record[3] == 0x01) { end_found = true; }}

    if (end_found == false) { return false; }
    if (data_record_count != 0 && data_records != data_record_count) { return false; }

    return true;
    }



    /// <summary>
    /// length bytes from address of an Intel-HEX file as text (extended address records 02 and 04
    /// are followed). Addresses the file does not fill read as 0xFF. Printable ASCII is kept; any
    /// other byte becomes a line break when split_lines is true (so each string of a text area is
    /// a line of its own) or a space when false. "" when the file cannot be read or holds a bad
    /// record.
    /// </summary>
    public string IntelHexFile_GetAsciiBlock(
        string path_and_filename,
        int address,
        int length,
        [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
        bool split_lines)
        {
        string[] lines;
        try { lines = File.ReadAllLines(path_and_filename); }
        catch (Exception) { return ""; }

        byte[] block        = new byte[length];
        int i; for (i = 0; i < length; i++) { block[i] = 0xFF; }

        int address_base    = 0;
        foreach (string line in lines)
        {
        if (line.Trim().Length == 0) { continue; }

        byte[] record       = IntelHex_Record_Parse(line);
        if (record == null) { return ""; }

        if (record[3] == 0x01) { break; }
        if (record[3] == 0x02) { address_base = ((record[4] << 8) | record[5]) << 4; }
        if (record[3] == 0x04) { address_base = ((record[4] << 8) | record[5]) << 16; }

        if (record[3] == 0x00)
        {
        int record_address  = address_base + ((record[1] << 8) | record[2]);

        int j; for (j = 0; j < record[0]; j++)
        {
        int offset          = record_address + j - address;
        if (offset >= 0 && offset < length) { block[offset] = record[4 + j]; }}}}

        StringBuilder text  = new StringBuilder(length);
        foreach (byte b in block)
        {
        if (Ascii_IsCharPrintable((char)b)) { text.Append((char)b); }
        else                                { text.Append(split_lines ? '\n' : ' '); }}

        return text.ToString();
        }



    // ---------------------------------------------------------------------------------------------
    // Forms, controls and colours
    // ---------------------------------------------------------------------------------------------

    /// <summary>
    /// Turns on double buffering to stop flicker. Objects that are not controls (e.g. a chart
    /// area) have nothing to buffer and are left alone.
    /// </summary>
    public void Control_DoubleBuffering_Enable(object target)
    {
    Control control         = target as Control;
    if (control == null) { return; }

    System.Reflection.PropertyInfo property = typeof(Control).GetProperty(
                              "DoubleBuffered",
                              System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic);
    if (property != null) { property.SetValue(control, true, null); }
    }



    /// <summary>
    /// Scales the form, its controls and its font by the user's display scaling factor
    /// (UserInfo). A form already scaled, or a factor of 1, is left as it is.
    /// </summary>
    public void AutoScale_Form(Form form)
    {
    object applied;
    if (form == null || autoscaled_forms.TryGetValue(form, out applied)) { return; }

    float factor;
    using (UserInfo user_info = new UserInfo()) { factor = user_info.Get_AutoScale_Factor(); }
    if (factor <= 0f || factor == 1f) { return; }

    AutoScale_Form_By(form, factor);
    autoscaled_forms.Add(form, factor);
    }



    /// <summary>
    /// Takes back what AutoScale_Form did, so sizes read afterwards are unscaled. A form that was
    /// not scaled is left as it is.
    /// </summary>
    public void AutoScale_Form_Undo(Form form)
    {
    object applied;
    if (form == null || autoscaled_forms.TryGetValue(form, out applied) == false) { return; }

    autoscaled_forms.Remove(form);
    AutoScale_Form_By(form, 1f / (float)applied);
    }



    static void AutoScale_Form_By(Form form, float factor)
    {
    form.SuspendLayout();
    // Scaling is done here, so the form must not rescale again on the font change.
    form.AutoScaleMode      = AutoScaleMode.None;
    form.Font               = new Font(form.Font.FontFamily, form.Font.Size * factor, form.Font.Style, form.Font.Unit);
    form.Scale(new SizeF(factor, factor));
    form.ResumeLayout(true);
    }



    /// <summary>
    /// Moves a form whose title bar is on no screen (e.g. a screen since removed) to the top left
    /// of the primary screen's working area.
    /// </summary>
    public void Form_EnsureLocationIsOnScreen(Form form)
    {
    Rectangle title_bar     = new Rectangle(form.Left, form.Top, form.Width, SystemInformation.CaptionHeight);

    foreach (Screen screen in Screen.AllScreens)
    { if (screen.WorkingArea.IntersectsWith(title_bar)) { return; }}

    form.Location           = Screen.PrimaryScreen.WorkingArea.Location;
    }



    /// <summary>
    /// The colour with its opacity at percent of what it was. For example 50 halves the alpha.
    /// </summary>
    public static Color Colour_AdjustOpacity(Color colour, int percent)
    {
    int alpha               = colour.A * percent / 100;
    alpha                   = Math.Max(0, Math.Min(255, alpha));
    return Color.FromArgb(alpha, colour);
    }



    public static Color Colour_FromRgb(int red, int green, int blue)
    {
    return Color.FromArgb(red, green, blue);
    }



    public void Message_Error(string caption, string message)
    {
    MessageBox.Show(message, caption, MessageBoxButtons.OK, MessageBoxIcon.Error);
    }



    // ---------------------------------------------------------------------------------------------
    // System, ports and processes
    // ---------------------------------------------------------------------------------------------

    public static string[] Comports_GetCurrent()
    {
    return System.IO.Ports.SerialPort.GetPortNames();
    }



    /// <summary>
    /// Prints the system details to the console and the debug output.
    /// </summary>
    public void System_Information()
    {
    string[] lines          = {
        "OS Version     : " + Environment.OSVersion,
        "64 bit OS      : " + Environment.Is64BitOperatingSystem,
        "64 bit Process : " + Environment.Is64BitProcess,
        "CLR Version    : " + Environment.Version,
        "Machine Name   : " + Environment.MachineName,
        "Processors     : " + Environment.ProcessorCount,
        "Culture        : " + CultureInfo.CurrentCulture.Name,
        "Screens        : " + Screen.AllScreens.Length + ", primary " + Screen.PrimaryScreen.Bounds.Size };

    foreach (string line in lines)
    {
    Console.WriteLine(line);
    System.Diagnostics.Debug.WriteLine(line); }
    }



    /// <summary>
    /// Starts file with arguments. Elevation needs the shell, so it turns the shell on. process is
    /// the started process, or null when the shell handed the file to a program already running.
    /// False when it could not be started.
    /// </summary>
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    public static bool Process_Run(
        string file,
        string arguments,
        ProcessWaitForExit wait_for_exit,
        ProcessCreateWindow create_window,
        ProcessUseShell use_shell,
        ProcessElevateToAdmin elevate_to_admin,
        ref Process process)
        {
        ProcessStartInfo info   = new ProcessStartInfo(file, arguments ?? "");
        info.UseShellExecute    = (use_shell == ProcessUseShell.YES || elevate_to_admin == ProcessElevateToAdmin.YES);
        info.CreateNoWindow     = (create_window == ProcessCreateWindow.NO);
        if (create_window == ProcessCreateWindow.NO) { info.WindowStyle = ProcessWindowStyle.Hidden; }
        if (elevate_to_admin == ProcessElevateToAdmin.YES) { info.Verb = "runas"; }

        try { process = Process.Start(info); }
        catch (Exception) { process = null; return false; }

        if (process != null && wait_for_exit == ProcessWaitForExit.YES) { process.WaitForExit(); }
        return true;
        }



    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    public static bool Process_Run(
        string file,
        string arguments,
        ProcessWaitForExit wait_for_exit,
        ProcessCreateWindow create_window,
        ProcessUseShell use_shell,
        ProcessElevateToAdmin elevate_to_admin)
        {
        Process process = null;
        return Process_Run(file, arguments, wait_for_exit, create_window, use_shell, elevate_to_admin, ref process);
        }



    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    public static bool Process_Run(
        string file,
        ProcessWaitForExit wait_for_exit,
        ProcessCreateWindow create_window,
        ProcessUseShell use_shell,
        ProcessElevateToAdmin elevate_to_admin)
        {
        return Process_Run(file, "", wait_for_exit, create_window, use_shell, elevate_to_admin);
        }



    /// <summary>
    /// Kills every running process of that program name ("x.exe" or "x"). Processes that cannot be
    /// killed are skipped.
    /// </summary>
    public void Process_Kill(string program_name)
    {
    string name             = program_name.EndsWith(".exe", StringComparison.OrdinalIgnoreCase)
                              ? program_name.Substring(0, program_name.Length - 4)
                              : program_name;

    foreach (Process process in Process.GetProcessesByName(name))
    {
    try { process.Kill(); }
    catch (Exception) { }
    process.Dispose(); }
    }



    // ---------------------------------------------------------------------------------------------
    // Modbus maps
    // ---------------------------------------------------------------------------------------------

    // "modbus map for imac v1": the register groups of $000-$5FF, as the trip log analyser's
    // "Registers to Show" list gives them. Register n of a group is named "<group> n", counted from
    // base: the module blocks count from $x00, so n is the module address. A later line wins, so
    // MEOL R ($160) names its slot inside STATUS. $47F is in no group and has no name.
    static readonly (string name, int first, int last, int base_addr)[] modbus_map_imac_v1 =
    {
    ("DATA",        0x000, 0x0FF, 0x000),
    ("SYS STATUS",  0x100, 0x100, 0x100),
    ("STATUS",      0x101, 0x1FF, 0x100),
    ("MEOL R",      0x160, 0x160, 0x160),
    ("EOL R",       0x200, 0x200, 0x200),
    ("RESISTANCE",  0x201, 0x2FF, 0x200),
    ("SHUNT R",     0x300, 0x300, 0x300),
    ("ERROR",       0x301, 0x3FF, 0x300),
    ("SYSTEM",      0x400, 0x416, 0x400),
    ("SLP WORDS",   0x417, 0x47E, 0x417),
    ("GENBUF",      0x480, 0x4FF, 0x480),
    ("NVM SYS",     0x500, 0x51F, 0x500),
    ("NVM SLP",     0x520, 0x57F, 0x520),
    ("GENBUF2",     0x580, 0x5FF, 0x580),
    };

    /// <summary>
    /// The Modbus map of that name (case ignored), 1536 registers ($000-$5FF), one item per
    /// register for every system type. No map data ships with the program, so the names are built
    /// from the register groups; no bit names are known. Another name gives registers without names.
    /// </summary>
    public ModbusMapInfo ModbusMapInfo_Get_All(string map_name)
    {
    string[] names          = new string[1536];
    string[] infos          = new string[1536];
    int addr;
    for (addr = 0; addr < names.Length; addr++) { names[addr] = ""; infos[addr] = ""; }

    if (string.Compare(map_name, "modbus map for imac v1", StringComparison.OrdinalIgnoreCase) == 0)
    {
    foreach (var group in modbus_map_imac_v1)
    {
    string range            = (group.first == group.last) ? String.Format("[${0:X3}]", group.first)
                                                          : String.Format("[${0:X3}-${1:X3}]", group.first, group.last);
    for (addr = group.first; addr <= group.last; addr++)
    {
    names[addr]             = (group.first == group.last) ? group.name : group.name + " " + (addr - group.base_addr);
    infos[addr]             = "Group " + group.name + " " + range; }}}

    ModbusMapInfo_Item[][] item_sets = new ModbusMapInfo_Item[names.Length][];
    for (addr = 0; addr < names.Length; addr++)
    { item_sets[addr]       = new ModbusMapInfo_Item[] { new ModbusMapInfo_Item(addr, "", names[addr], null, infos[addr]) }; }

    return new ModbusMapInfo(map_name, item_sets);
    }



    /// <summary>
    /// The item of register addr for the system type sys_type (a SystemType_GetString string), or
    /// the register's item for every system when that type has none of its own.
    /// </summary>
    public ModbusMapInfo_Item ModbusMapInfo_Get_ItemSet(ModbusMapInfo map, int addr, string sys_type)
    {
    foreach (ModbusMapInfo_Item item in map.item_sets[addr])
    {
    if (item.sys_type == sys_type) { return item; }}

    return map.item_sets[addr][0];
    }



    // ---------------------------------------------------------------------------------------------
    // Debug Unit Tests
    // ---------------------------------------------------------------------------------------------

    /// <summary>
    /// Known-answer checks of the rules the tools rely on: the Modbus CRC, BCD, byte order,
    /// bit ranges, the Intel-HEX checksum and the section reader.
    /// </summary>
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    public static bool Debug_Unit_Tests()
    {
    using (Utils utils = new Utils())
    {
    // Modbus read of 10 registers from 0 at slave 1: CRC C5 CD on the wire.
    if (utils.Crc16(new byte[] { 0x01, 0x03, 0x00, 0x00, 0x00, 0x0A }, 6) != 0xCDC5) { return false; }
    if (utils.UnsignedShort_ByteSwap(0xCDC5) != 0xC5CD)                                { return false; }

    if (Convert_Int_To_BCD(59) != 0x59)                                                 { return false; }
    if (Convert_ucArray_To_Int16BE(new byte[] { 0xE8, 0x0A }, 0) != 59402)              { return false; }
    if (Int16_BitRange_Unpack(0xABCD, 11, 8) != 0xB)                                    { return false; }

    if (utils.IntelHexFile_Verify(new[] { ":0300300002337A1E", ":00000001FF" }, 0, 1, 3) == false) { return false; }
    if (utils.IntelHexFile_Verify(new[] { ":0300300002337A1F", ":00000001FF" }, 0, 0, 0) == true)  { return false; }

    byte[] file             = Encoding.ASCII.GetBytes("[SECTION-A]\r\n1\r\n[SECTION-B]\r\n2\r\n3\r\n");
    using (StreamReader reader = new StreamReader(new MemoryStream(file)))
    {
    ArrayList a             = utils.File_Text_SectionRead(reader, "A");
    ArrayList b             = utils.File_Text_SectionRead(reader, "B");
    if (a == null || a.Count != 1 || b == null || b.Count != 2 || (string)b[1] != "3") { return false; }}}

    return true;
    }




    #region Dispose Pattern




    protected virtual void Dispose(
        [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    bool disposing)
    {if (disposing) { Dispose_NATIVE(); }}



    #pragma warning disable 1591

    void Dispose_NATIVE() { section_header_next.Clear(); }

    /// <summary>
    /// SuppressFinalize runs only after Dispose(true) has completed.
    /// </summary>
    public void Dispose() { Dispose(true);
    //Finializer do not need invoke again
    System.GC.SuppressFinalize(this); }

    #pragma warning restore 1591

    #endregion
}
