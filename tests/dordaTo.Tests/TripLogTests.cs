/*
 * Builds synthetic iMAC2 trip-log binaries, feeds them to a real Imac2TripLogForm and checks the
 * change list, filtering, bit view and CSV export. Bin_Make writes the snap-shots to a temp file,
 * and Form_Run hosts the form on its own STA thread while a timer clicks OK on modal dialogs. The
 * tests reach the form's private fields and handlers by reflection through Field and Call. Each
 * test deletes its temp files in a finally block, including the CSV that the save step writes.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;

// The iMAC2 trip log analyser (tool 2100): a binary trip log of register snap-shots, each 8 header words
// (year, month, day, hour, minute, second, ms, data error flag) and the 1536 registers $000-$5FF, all
// big-endian words.
public class TripLogTests
{
    /// <summary>
    /// Fixed base time for every snap-shot, so the form's date and time boxes are expected to read
    /// 2024-05-06 and 07:08:09.100.
    /// </summary>
    static readonly DateTime start = new DateTime(2024, 5, 6, 7, 8, 9, 100);

    // One snap-shot per entry of regs_set: ms after start and the registers that are not 0
    static string Bin_Make(params (int ms, Dictionary<int, ushort> regs)[] blocks)
    {
        // A GUID name keeps parallel or repeated runs from sharing a file.
        string path = Path.Combine(Path.GetTempPath(), "TripLogTests_" + Guid.NewGuid().ToString("N") + ".bin");
        using (var file = new BinaryWriter(File.Create(path)))
        {
            foreach (var block in blocks)
            {
                DateTime t = start.AddMilliseconds(block.ms);
                // The ms offset moves the time stamp of each block, and the eighth header word,
                // the data error flag, is always written as 0.
                var words = new List<int> { t.Year, t.Month, t.Day, t.Hour, t.Minute, t.Second, t.Millisecond, 0 };
                // Registers 0..1535 are taken from the dictionary, and any address not given is
                // written as 0.
                words.AddRange(Enumerable.Range(0, 1536).Select(a => block.regs.TryGetValue(a, out ushort v) ? (int)v : 0));
                // High byte first, so 2024 (0x07E8) is written as 07 E8; each block is 8 + 1536 =
                // 1544 words, or 3088 bytes.
                foreach (int w in words) { file.Write((byte)(w >> 8)); file.Write((byte)w); }
            }
        }
        return path;
    }

    /// <summary>
    /// Reads a private instance field; a wrong name makes GetField return null, so the call throws
    /// and the test fails.
    /// </summary>
    static T Field<T>(object obj, string name) => (T)obj.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(obj);

    /// <summary>
    /// Invokes a private instance method; reflection wraps anything the method throws in a
    /// TargetInvocationException.
    /// </summary>
    static object Call(object obj, string name, params object[] args) =>
        obj.GetType().GetMethod(name, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(obj, args);

    // Runs on an STA thread with a WinForms context, as the program's UI thread, the form shown; message
    // boxes are answered OK and their captions kept
    static void Form_Run(Action<Imac2TripLogForm, List<string>> test)
    {
        // An exception on the UI thread would not fail the test by itself, so it is kept here and
        // rethrown on the test thread after Join.
        Exception error = null;
        var thread = new Thread(() =>
        {
            var boxes = new List<string>();
            // A WinForms timer ticks through this thread's message loop, which a modal dialog's
            // own loop keeps pumping, so it still fires while a dialog waits.
            var ok_timer = new System.Windows.Forms.Timer { Interval = 100 };
            try
            {
                SynchronizationContext.SetSynchronizationContext(new WindowsFormsSynchronizationContext());
                ok_timer.Tick += (s, e) =>
                {
                    // The list is copied first because clicking OK closes the dialog and changes
                    // Application.OpenForms during the loop.
                    foreach (Form box in Application.OpenForms.Cast<Form>().Where(f => f.Visible && f.Modal).ToList())
                    {
                        Button ok = box.Controls.OfType<Button>().FirstOrDefault(b => b.Text == "OK");
                        // The caption is recorded before the click so that tests can assert
                        // messages such as "Import Complete".
                        if (ok != null) { boxes.Add(box.Text); ok.PerformClick(); }
                    }
                };
                ok_timer.Start();
                // The usings dispose the form before the GlobalStruct it was built with.
                using (var global_struct = new GlobalStruct { tool_name_full = "TripLogTests" })
                using (var form = new Imac2TripLogForm(global_struct))
                {
                    form.Show();
                    test(form, boxes);
                }
            }
            catch (Exception ex) { error = ex; }
            finally { ok_timer.Dispose(); }
        });
        // A background thread cannot keep the test process alive if the form hangs past the
        // timeout.
        thread.IsBackground = true;
        thread.SetApartmentState(ApartmentState.STA);
        thread.Start();
        Assert.True(thread.Join(60000), "UI thread timed out");
        if (error != null) throw new Exception("UI thread failed", error);
    }

    [Fact]
    public void Job_DropBinary_ListFilterBitsAndSaveCsv()
    {
        // Expected diffs: from 0 to 10 ms, $005 goes 0 to 100 and $105 goes 1 to 3; from 10 to 20
        // ms, $410 goes 0 to 7. $105 stays the same between 10 and 20 ms, so it gives no row
        // there.
        string bin = Bin_Make((0,  new Dictionary<int, ushort> { [0x105] = 0x0001 }),
                              (10, new Dictionary<int, ushort> { [0x005] = 100, [0x105] = 0x0003 }),
                              (20, new Dictionary<int, ushort> { [0x005] = 100, [0x105] = 0x0003, [0x410] = 7 }));
        try
        {
            Form_Run((form, boxes) =>
            {
                var grid = Field<DataGridView>(form, "register_changes_dgv");
                var show = Field<CheckedListBox>(form, "registers_to_show_checkedListBox");
                Field<CheckBox>(form, "hex_mode_checkBox").Checked = true;

                // Drop the file on the form
                var drop = new DragEventArgs(new DataObject(DataFormats.FileDrop, new[] { bin }), 0, 0, 0, DragDropEffects.Copy, DragDropEffects.Copy);
                // Calls the drop handler directly, with the form as the sender, instead of running
                // a real drag.
                Call(form, "file_drop_DragDrop", form, drop);
                Assert.Contains("Import Complete", boxes);
                Assert.Equal(bin, Field<TextBox>(form, "bin_filename_textBox").Text);
                Assert.Equal("2024-05-06", Field<TextBox>(form, "date_textBox").Text);
                Assert.Equal("07:08:09.100", Field<TextBox>(form, "time_textBox").Text);

                // Index, Block, Addr_Dec, Addr, Time Offset, Register, prev, new (dec), Prev Value, New Value
                var rows = grid.Rows.Cast<DataGridViewRow>().Select(r => string.Join("|", Enumerable.Range(0, 10).Select(c => r.Cells[c].Value))).ToList();
                // Block is the index of the later snap-shot in each pair, and Time Offset is ms
                // from the first snap-shot; decimal and $-hex forms of each value sit side by
                // side.
                Assert.Equal(new[] { "1|1|5|$005|10|DATA 5|0|100|$0000|$0064",
                                     "2|1|261|$105|10|STATUS 5|1|3|$0001|$0003",
                                     "3|2|1040|$410|20|SYSTEM 16|0|7|$0000|$0007" }, rows);

                // Show STATUS [$101-$1FF] only
                show.SetItemChecked(0, false);
                // Only $105 lies in $101-$1FF, so only the second row stays visible.
                show.SetItemChecked(3, true);
                Field<Button>(form, "apply_registers_to_show_button").PerformClick();
                Assert.Equal(new[] { false, true, false }, grid.Rows.Cast<DataGridViewRow>().Select(r => r.Visible));
                Assert.Equal("(Total records = 3 | Shown = 1)", Field<Label>(form, "import_summary_label").Text);

                // The row's bits: bit 1 (row 14) went 0 -> 1 and is marked
                grid.CurrentCell = grid.Rows[1].Cells[1];
                // The selected row went from 0x0001 to 0x0003; bit rows run from bit 15 at row 0,
                // so bit 1 is row 14 (cells: bit number, prev, new).
                var bits = Field<DataGridView>(form, "register_bits_dgv");
                Assert.Equal("1|0|1", string.Join("|", bits.Rows[14].Cells[0].Value, bits.Rows[14].Cells[2].Value, bits.Rows[14].Cells[3].Value));
                Assert.Equal(System.Drawing.Color.Orange, bits.Rows[14].Cells[3].Style.ForeColor);
                // Bit 0 is 1 both before and after, so its row is not marked.
                Assert.NotEqual(System.Drawing.Color.Orange, bits.Rows[15].Cells[3].Style.ForeColor);
                // Each 16-bit value is split into MSB and LSB, so 0x0001 shows as $00 and $01.
                Assert.Equal("$00 $01 $00 $03", string.Join(" ", new[] { "prev_msb_textBox", "prev_lsb_textBox", "new_msb_textBox", "new_lsb_textBox" }
                                                                   .Select(n => Field<TextBox>(form, n).Text)));
                Assert.StartsWith("$105 (261)  STATUS 5", Field<TextBox>(form, "reg_info_textBox").Text);

                // Save beside the binary
                Field<Button>(form, "file_save_button").PerformClick();
                Assert.Contains("Save Complete", boxes);
            });

            // The CSV is saved next to the binary under the binary's full name plus ".csv".
            string[] csv = File.ReadAllLines(bin + ".csv");
            // The CSV drops the decimal address and value columns and adds an empty Comment
            // column.
            Assert.Equal("Index,Block,Addr,Time Offset (ms),Register,Prev Value,New Value,Comment", csv[0]);
            Assert.Equal("2,1,$105,10,STATUS 5,$0001,$0003,", csv[2]);
            // A header plus all three records: rows hidden by the filter are still saved.
            Assert.Equal(4, csv.Length);
        }
        finally
        {
            File.Delete(bin);
            File.Delete(bin + ".csv");
        }
    }

    [Fact]
    public void ChangeList_BetweenTwoSnapshots_OnlyChangedRegistersWithLaterBlockAndOffset()
    {
        // $000 stays 5 and gives no change; $5FF is absent from the second block, so it drops to
        // 0.
        string two = Bin_Make((0,  new Dictionary<int, ushort> { [0x000] = 5, [0x200] = 0xFFFF, [0x5FF] = 1 }),
                              (12, new Dictionary<int, ushort> { [0x000] = 5, [0x200] = 0x1234, [0x300] = 9 }));
        // One empty snap-shot leaves no pair of blocks to compare.
        string one = Bin_Make((0, new Dictionary<int, ushort>()));
        try
        {
            Form_Run((form, boxes) =>
            {
                // Processes a path directly and reports success as a bool.
                Assert.True((bool)Call(form, "FileDrop_Process_Binary", two));
                var changes = Field<Imac2_Trip_Log>(form, "imac2_trip_log").registers_which_changed.Cast<Imac2_Trip_Log_Register>()
                              .Select(c => $"{c.addr:X3} {c.block_number} {c.value_prev}>{c.value_new} {c.time_offset}");
                // Changes come in address order, each with block 1 and the later offset of 12 ms.
                Assert.Equal(new[] { "200 1 65535>4660 12", "300 1 0>9 12", "5FF 1 1>0 12" }, changes);

                // A single snap-shot has nothing to compare with: refused
                Assert.False((bool)Call(form, "FileDrop_Process_Binary", one));
            });
        }
        finally
        {
            File.Delete(two);
            File.Delete(one);
        }
    }
}
