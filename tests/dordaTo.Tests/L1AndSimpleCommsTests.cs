// L1 Communications (tool 1805, ImacDiagsL1CommsForm) and Simple Comms (tool 8200, SimpleCommsForm)
// against the serial stand-in stubs/SerialPeer on the pty pair /dev/ttyUSB17 <-> /tmp/ttyUSB17_dev
// (L1 packets for the capture, answers for the terminal); then ImacL1CommsData's decode.
using System;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Windows.Forms;

public class L1AndSimpleCommsTests
{
    /// <summary>
    /// The application side of the pty pair: every form under test opens this path, because
    /// Port_Set saves it as the chosen port.
    /// </summary>
    const string APP = "/dev/ttyUSB17";
    const string DEV = "/tmp/ttyUSB17_dev";
    static string This_File([CallerFilePath] string path = "") => path;
    static readonly string repo = Path.GetFullPath(Path.Combine(Path.GetDirectoryName(This_File()), "../.."));

    // socat and the stand-in, stopped with SIGTERM so socat removes its links
    sealed class Peer : IDisposable
    {
        /// <summary>
        /// Both processes stay alive for the whole using block of a test and are stopped together
        /// in Dispose.
        /// </summary>
        readonly Process socat, peer;

        public Peer(string mode, string options)
        {
            // Removes links a previous run may have left, so that the wait below only sees the new
            // DEV link; File.Delete does nothing when the file is missing.
            File.Delete(APP);
            File.Delete(DEV);
            socat = Process.Start(new ProcessStartInfo("socat", "pty,raw,echo=0,link=" + APP + " pty,raw,echo=0,link=" + DEV) { UseShellExecute = false });
            for (int i = 0; i < 50 && !File.Exists(DEV); i++) Thread.Sleep(100);
            // The repository path is quoted so that a space in it does not split the script
            // argument.
            peer = Process.Start(new ProcessStartInfo("python3", "\"" + repo + "/stubs/SerialPeer/serial_peer.py\" --mode " + mode + " --port " + DEV + " " + options)
                                 { UseShellExecute = false, RedirectStandardOutput = true });
            if (peer.StandardOutput.ReadLine() != "ready")
            {
                Dispose();
                Assert.Fail("the stand-in did not start");
            }
        }

        public void Dispose()
        {
            // kill with no signal option sends SIGTERM to both processes at once; only socat is
            // then waited for, up to 2 seconds.
            Process.Start("kill", peer.Id + " " + socat.Id).WaitForExit();
            socat.WaitForExit(2000);
        }
    }

    // The port the user picked last time (Port Settings), kept in the serial driver's config
    static void Port_Set(string tool)
    {
        using (var cfg = new ConfigFile(tool + " - SerDrv"))
        {
            // Writing this key before the form is built means the form opens APP without any Port
            // Settings step.
            cfg.WriteKeyStr("cfg_comport", APP);
            cfg.SaveToFile();
        }
    }

    /// <summary>
    /// Reads a private instance field by name; a wrong name makes GetField return null and the call
    /// throw.
    /// </summary>
    static T Field<T>(object obj, string name) => (T)obj.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(obj);

    static void Ui_Wait(Func<bool> done, int timeout_ms)
    {
        var watch = Stopwatch.StartNew();
        while (!done())
        {
            // Fails the test as soon as the bound passes; waiting alone would let a hung form go
            // unnoticed.
            Assert.True(watch.ElapsedMilliseconds < timeout_ms, "timed out");
            // Runs pending messages, so work the form posts to this thread can finish while the
            // loop waits.
            Application.DoEvents();
            Thread.Sleep(10);
        }
    }

    // The form shown on an STA thread with a WinForms context, as the program's UI thread
    static void Form_Run<T>(string tool, Func<GlobalStruct, T> create, Action<T> test) where T : Form
    {
        Exception error = null;
        var thread = new Thread(() =>
        {
            try
            {
                // A WinForms context on this thread sends the form's posted work back here, where
                // Ui_Wait pumps it.
                SynchronizationContext.SetSynchronizationContext(new WindowsFormsSynchronizationContext());
                using (var global_struct = new GlobalStruct { tool_name_full = tool, admin_mode = true })
                using (var form = create(global_struct))
                {
                    form.Show();
                    // Assertions run on this thread; the catch keeps the exception so it can be
                    // thrown again on the test thread.
                    test(form);
                }
            }
            catch (Exception ex) { error = ex; }
        });
        thread.SetApartmentState(ApartmentState.STA);
        thread.Start();
        // An exception left uncaught on this thread would not fail the test, so it is rethrown
        // below with the original as its inner exception.
        Assert.True(thread.Join(60000), "UI thread timed out");
        if (error != null) throw new Exception("UI thread failed", error);
    }

    /// <summary>
    /// Uses column Names, not header text; the asserts below look cells up by these names.
    /// </summary>
    static string[] Headings(DataGridView grid) => grid.Columns.Cast<DataGridViewColumn>().Select(c => c.Name).ToArray();
    static DataGridViewRow[] Rows(DataGridView grid) => grid.Rows.Cast<DataGridViewRow>().ToArray();

    // ---- L1 Communications ---------------------------------------------------------------------------

    [Fact]
    public void Job_L1Capture_ShowsThePackets_ViewChangesTheColumns_SummaryCounts()
    {
        const string TOOL = "L1AndSimpleCommsTests L1";
        using (new Peer("l1", "--interval 20 --bad-every 2"))
        {
            Port_Set(TOOL);
            Form_Run(TOOL, gs => new ImacDiagsL1CommsForm(gs), form =>
            {
                var summary = Field<DataGridView>(form, "summary_dgv");
                Func<string, int> count = label => (int)Rows(summary).First(r => (string)r.Cells[0].Value == label).Cells[1].Value;
                var view = Field<ComboBox>(form, "raw_view_comboBox");
                var grid = Field<DataGridView>(form, "l1_dgv");
                var run_stop = Field<Button>(form, "run_stop_button");

                view.SelectedIndex = (int)RawView.Header;
                run_stop.PerformClick();
                Assert.Equal("Stop", run_stop.Text);
                // Waits until the capture holds at least two errors and three Write S/N packets,
                // so every view checked below has rows.
                Ui_Wait(() => count("Errors") >= 2 && count("Write S/N") >= 3, 20000);
                run_stop.PerformClick();
                Assert.Equal("Start", run_stop.Text);

                // The stand-in's bus: 4 modules roll called and online, the one at address 5 in clash
                Assert.Equal(new[] { 4, 4, 1 }, new[] { count("Roll Called"), count("Online"), count("Clash") });
                int total = count("Total");
                // Every captured packet falls into exactly one packet kind or counts as an error,
                // so these rows add up to Total.
                Assert.Equal(total, count("Data Poll") + count("Roll Call") + count("Read S/N") + count("Write S/N") + count("Errors"));

                Assert.Equal(new[] { "Ref", "ms", "Packet", "Sync", "CR", "Cmd", "RSeq", "Seq", "SCCT", "Chx Err", "Chx OK", "End" }, Headings(grid));
                // The Header view lists every captured packet, one row each.
                Assert.Equal(total, grid.RowCount);
                // Takes a Data Poll packet that ends in 0x55, the good end byte.
                DataGridViewRow poll = Rows(grid).First(r => (string)r.Cells["Packet"].Value == "Data Poll" && (string)r.Cells["End"].Value == "0101 0101");
                Assert.Equal(new[] { "1010 1010", "0000 0011", "0000 0100" }, new[] { "Sync", "CR", "Cmd" }.Select(c => (string)poll.Cells[c].Value));
                // Each error packet is tinted LightPink and no other row is, so the tinted rows
                // match the Errors count.
                Assert.Equal(count("Errors"), Rows(grid).Count(r => r.DefaultCellStyle.BackColor == Color.LightPink));

                view.SelectedIndex = (int)RawView.RollCall;
                Assert.Equal(new[] { "Ref", "ms", "Packet", "Addr", "S/N", "HW Ver", "SW Ver", "Type", "Parm Blks", "Gen" }, Headings(grid));
                // Changing the view rebuilds the columns and keeps only the packets of that kind.
                Assert.Equal(count("Roll Call"), grid.RowCount);
                DataGridViewRow pim = Rows(grid).First(r => (string)r.Cells["Addr"].Value == "0000 0010");
                Assert.Equal("0110 0001 1110 1100", pim.Cells["S/N"].Value);     // 25068
                Assert.Equal("0001 1001", pim.Cells["Type"].Value);              // 25, PIM

                view.SelectedIndex = (int)RawView.DataPoll;
                DataGridViewRow block1 = Rows(grid).First(r => (string)r.Cells["Block"].Value == "0000 0001");
                Assert.Equal(new[] { "0110", "0100" }, new[] { (string)block1.Cells["Online"].Value, (string)block1.Cells["Clash"].Value });  // addresses 4..7

                view.SelectedIndex = (int)RawView.WriteSn;
                Assert.Equal(count("Write S/N"), grid.RowCount);
                Assert.Equal(new[] { "Write S/N" }, Rows(grid).Select(r => (string)r.Cells["Packet"].Value).Distinct());
                Assert.Contains("Parm 1", Headings(grid));
            });
        }
    }

    /// <summary>
    /// L1_Decode is private and static, so it is found by reflection and called with a null target;
    /// it fills the given object in place.
    /// </summary>
    static readonly MethodInfo decode = typeof(ImacDiagsL1CommsForm).GetMethod("L1_Decode", BindingFlags.NonPublic | BindingFlags.Static);

    /// <summary>
    /// Gives value in binary, left-padded with zeros to count digits; every value used here fits
    /// its width.
    /// </summary>
    static string Bits(int value, int count) => Convert.ToString(value, 2).PadLeft(count, '0');

    // A roll call of S/N 25068 (PIM, GEN2) at address 2, as the maintenance capture records it
    static string Record(int cr, int eol, int symbols, int line_errors)
    {
        // Header of 56 bits (sync 0xAA, cr, cmd 2, rseq 4, seq 5, two zero bytes, chxok 7), then a
        // 64-bit roll call padded to 96, then the eol byte: 160 symbols in all.
        string frame = Bits(0xAA, 8) + Bits(cr, 8) + Bits(2, 8) + Bits(4, 4) + Bits(5, 4) + Bits(0, 8) + Bits(0, 8) + Bits(7, 8)
                     + (Bits(2, 8) + Bits(25068, 16) + Bits(3, 8) + Bits(7, 8) + Bits(25, 8) + Bits(8, 8) + Bits(1, 8)).PadRight(96, '0')
                     + Bits(eol, 8);
        // The leading 12 becomes the record's ref; symbols keeps only the first part of the frame,
        // and line_errors is the last field.
        return "12,638000000000000000,_" + frame.Substring(0, symbols) + ",1," + line_errors;
    }

    static ImacL1CommsData Decoded(string record)
    {
        var l1 = new ImacL1CommsData(record);
        decode.Invoke(null, new object[] { l1 });
        return l1;
    }

    [Fact]
    public void L1Decode_GoodPacket_GivesHeaderAndRollCallFields()
    {
        ImacL1CommsData l1 = Decoded(Record(3, 0x55, 160, 0));

        Assert.True(l1.payload_processing_complete);
        Assert.False(l1.data_invalid);
        Assert.Equal(12, l1.@ref);
        // Fields are read as signed bytes: 0xAA becomes -86 and 0x55 becomes 85.
        Assert.Equal(new sbyte[] { -86, 3, 2, 4, 5, 7, 85 }, new[] { l1.l1_sync, l1.cr, l1.l1_cmd, l1.l1_rseq, l1.l1_seq, l1.l1_chxok, l1.l1_eol });
        Assert.False(l1.rollcall.reset);
        Assert.Equal(new[] { 2, 25068, 3, 7, 25, 8 }, new[] { l1.rollcall.addr, l1.rollcall.sn, l1.rollcall.hwver, l1.rollcall.swver, l1.rollcall.modtype, l1.rollcall.parm_blks });
        // The roll call's last byte, 1, is shown as GEN2.
        Assert.Equal("GEN2", l1.rollcall.gen_str);
        Assert.Null(l1.datapoll);
    }

    [Fact]
    public void L1Decode_BadPackets_AreInvalid()
    {
        // End byte 0x54 in place of 0x55.
        ImacL1CommsData bad_end = Decoded(Record(3, 0x54, 160, 0));
        Assert.True(bad_end.data_invalid);
        Assert.Equal(25068, bad_end.rollcall.sn);                   // a whole frame is still decoded

        Assert.True(Decoded(Record(0x13, 0x55, 160, 0)).data_invalid);   // CR's upper nibble not zero
        Assert.True(Decoded(Record(3, 0x55, 160, 2)).data_invalid);      // line errors while it came

        // 100 symbols stop inside the roll call payload, which runs from symbol 56 to 151, so no
        // roll call is decoded.
        ImacL1CommsData cut = Decoded(Record(3, 0x55, 100, 0));
        Assert.True(cut.data_invalid);
        Assert.Null(cut.rollcall);
    }

    // ---- Simple Comms --------------------------------------------------------------------------------

    static void Send(SimpleCommsForm form, int row)
    {
        // Calls the grid's click handler directly, with a cell in column 3, just as a click on the
        // send column would.
        typeof(SimpleCommsForm).GetMethod("lines_dgv_CellContentClick", BindingFlags.NonPublic | BindingFlags.Instance)
                               .Invoke(form, new object[] { form, new DataGridViewCellEventArgs(3, row) });
    }

    static string Reply(SimpleCommsForm form, int row)
    {
        var grid = Field<DataGridView>(form, "lines_dgv");
        // The form shows "..." in the reply cell until an answer or an error replaces it.
        Ui_Wait(() => (string)grid["Reply", row].Value != "...", 5000);
        return (string)grid["Reply", row].Value;
    }

    [Fact]
    public void Job_Terminal_SendsAKeptOrTypedLine_ShowsTheAnswer()
    {
        const string TOOL = "L1AndSimpleCommsTests Terminal";
        using (new Peer("terminal", ""))
        {
            Port_Set(TOOL);
            using (var cfg = new ConfigFile(TOOL))
            {
                // Each kept line is "ending,command,arguments"; everything after the second comma
                // is the argument, so "hello, world" keeps its comma.
                cfg.WriteTextLines("Command Lines", new[] { "CR+LF,ECHO,hello, world", "CR,SET,a 5" });
            }

            Form_Run(TOOL, gs => new SimpleCommsForm(gs), form =>
            {
                var grid = Field<DataGridView>(form, "lines_dgv");

                Send(form, 0);
                Assert.Equal("hello, world", Reply(form, 0));
                Send(form, 1);
                Assert.Equal("OK", Reply(form, 1));

                // Grid columns come in the order command, arguments, ending; Add returns the index
                // of the new row.
                int typed = grid.Rows.Add("GET", "a", "LF");
                Send(form, typed);
                Assert.Equal("5", Reply(form, typed));

                // No line end: the answer is what comes before the pause
                int bare = grid.Rows.Add("VER", "", "None");
                Send(form, bare);
                Assert.Equal("SerialPeer 1.0", Reply(form, bare));
                Assert.Equal(Color.Black, grid["Reply", bare].Style.ForeColor);
            });

            using (var cfg = new ConfigFile(TOOL))
            {
                // After the form closes, the typed rows are kept after the saved ones in the same
                // line form, and empty arguments leave a trailing comma.
                Assert.Equal(new[] { "CR+LF,ECHO,hello, world", "CR,SET,a 5", "LF,GET,a", "None,VER," }, cfg.ReadTextLines("Command Lines"));
            }
        }
    }

    [Fact]
    public void Job_Terminal_SendWithThePortGone_SaysItDidNotOpen()
    {
        const string TOOL = "L1AndSimpleCommsTests NoPort";
        // The port is still listed but its device is gone, as an unplugged adapter leaves it
        File.Delete(APP);
        // A link to a path that does not exist: APP is still listed, but opening it fails.
        Process.Start("ln", "-s /tmp/ttyUSB17_gone " + APP).WaitForExit();
        try
        {
            Port_Set(TOOL);
            Form_Run(TOOL, gs => new SimpleCommsForm(gs), form =>
            {
                var grid = Field<DataGridView>(form, "lines_dgv");
                int row = grid.Rows.Add("VER", "", "CR+LF");

                Send(form, row);

                // The reply cell holds the port, " (Open Error)" and the error text.
                Assert.StartsWith(APP + " (Open Error), ", (string)grid["Reply", row].Value);
                Assert.Equal(Color.Red, grid["Reply", row].Style.ForeColor);
                // After a failed open, tx_item is left null.
                Assert.Null(Field<SimpleCommsData_Item>(form, "tx_item"));   // a next line may be sent
            });
        }
        finally { File.Delete(APP); }
    }
}
