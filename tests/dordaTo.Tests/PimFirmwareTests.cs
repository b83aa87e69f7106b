// PIM module firmware write (MemTransferForm tool 1402): the form's child ImacGm4Bootloader against
// the GM4 bootloader stand-in (stubs/Gm4Bootloader) on a socat pty; XModem packets; version compare.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;

public class PimFirmwareTests
{
    const string APP_PORT = "/dev/ttyUSB12";
    const string DEV_PORT = "/tmp/ttyUSB12_dev";
    const string TOOL_NAME = "PimFirmwareTests";

    [Fact]
    public void FirmwareWrite_RefusesBadFile_ThenSendsImageAndVerifies()
    {
        string dir = Path.Combine(Path.GetTempPath(), TOOL_NAME) + "/";
        Directory.CreateDirectory(dir);
        File.Delete(dir + "device_image.bin");
        byte[] image = Firmware_Build(0x0102, 0x0203, 0x0005, 300);
        byte[] bad = (byte[])image.Clone();
        bad[100] ^= 0xFF;
        File.WriteAllBytes(dir + "test_pim_fw.bin", image);
        File.WriteAllBytes(dir + "bad_pim_fw.bin", bad);

        var device_lines = new List<string>();
        Process socat = null, stand_in = null;
        try
        {
            socat = Process.Start(new ProcessStartInfo("socat", "pty,raw,echo=0,link=" + APP_PORT + " pty,raw,echo=0,link=" + DEV_PORT) { UseShellExecute = false });
            for (int i = 0; i < 50 && !File.Exists(DEV_PORT); i++) Thread.Sleep(100);
            stand_in = Process.Start(new ProcessStartInfo("python3", Repo_Dir() + "stubs/Gm4Bootloader/gm4_bootloader.py --port " + DEV_PORT + " --image " + dir + "device_image.bin")
                                     { UseShellExecute = false, RedirectStandardOutput = true });
            stand_in.OutputDataReceived += (s, e) => { if (e.Data != null) lock (device_lines) device_lines.Add(e.Data); };
            stand_in.BeginOutputReadLine();

            var dialogs = new List<string>();
            STATUS bad_status = STATUS.NONE, good_status = STATUS.NONE;
            IGB_Gm4_Firmware_Binary_Parsed parsed = null;
            int device_lines_after_bad = -1;
            Ui_Thread_Run(() =>
            {
                // The port the user picked last time, as the serial config form saves it
                using (var cfg = new ConfigFile(TOOL_NAME + " - Imac GM4 Bootloader-Serial Config"))
                {
                    cfg.WriteKeyStr("cfg_comport", APP_PORT);
                    cfg.SaveToFile();
                }
                var global_struct = new GlobalStruct();
                global_struct.tool_name_full = TOOL_NAME;
                using (var bootl = new ImacGm4Bootloader(global_struct))
                {
                    bad_status = Job_Run(bootl, dir + "bad_pim_fw.bin", dialogs);
                    lock (device_lines) device_lines_after_bad = device_lines.Count;
                    parsed = bootl.BinaryFile_CheckAndParse(dir + "test_pim_fw.bin");
                    good_status = Job_Run(bootl, dir + "test_pim_fw.bin", dialogs);
                }
            });

            // The bad file is refused before the device hears anything or the user is asked
            Assert.Equal(STATUS.FAIL, bad_status);
            Assert.Equal(0, device_lines_after_bad);
            // The good one: header read, both dialogs agreed, image sent, then AI shows it
            Assert.True(parsed.parse_ok);
            Assert.Equal(new[] { "258", "515", "5" }, new[] { parsed.gm4_info_file.app_core_ver, parsed.gm4_info_file.app_custom_ver, parsed.gm4_info_file.app_eng_ver });
            Assert.Equal(2, dialogs.Count);
            Assert.Equal(STATUS.PASS, good_status);
            Assert.Equal(image, File.ReadAllBytes(dir + "device_image.bin"));
        }
        finally
        {
            if (stand_in != null && !stand_in.HasExited) stand_in.Kill();
            if (socat != null && !socat.HasExited) socat.Kill();
        }
    }

    [Fact]
    public void XModemPackets_NumberedPaddedWithCrc()
    {
        byte[] data = Enumerable.Range(0, 300).Select(i => (byte)i).ToArray();
        List<byte[]> packets = XModemMaster.Packets_BuildFromRawData(data);

        Assert.Equal(3, packets.Count);
        Assert.All(packets, packet => Assert.Equal(133, packet.Length));
        Assert.Equal(new byte[] { 0x01, 0x02, 0xFD }, packets[1].Take(3));
        // CRC-16/XMODEM of bytes 0..127 is 0xE80A, sent high byte first
        Assert.Equal(new byte[] { 0xE8, 0x0A }, packets[0].Skip(131));
        // The last 44 bytes, then 84 bytes of 0x1A, with the CRC over the padded block
        Assert.Equal(data.Skip(256), packets[2].Skip(3).Take(44));
        Assert.All(packets[2].Skip(47).Take(84), b => Assert.Equal(0x1A, b));
        Assert.Equal(new byte[] { 0x3E, 0x4A }, packets[2].Skip(131));
    }

    [Fact]
    public void VersionCompare_FileAgainstDevice()
    {
        Assert.Equal(SW_UPDATE_VERSION_OUTCOMES.UPGRADE, Compare("1", "3", "0", "1", "2", "9"));       // custom higher
        Assert.Equal(SW_UPDATE_VERSION_OUTCOMES.NO_CHANGE, Compare("1", "2", "9", "1", "2", "9"));
        Assert.Equal(SW_UPDATE_VERSION_OUTCOMES.DOWNGRADE, Compare("1", "9", "9", "2", "0", "0"));     // core decides first
        // A device App that fails its CRC has nothing to compare with
        Assert.Equal(SW_UPDATE_VERSION_OUTCOMES.NO_EXISTING_APP, Compare("1", "2", "9", "1", "2", "9", "0x1111"));
    }

    static SW_UPDATE_VERSION_OUTCOMES Compare(string file_core, string file_custom, string file_eng,
                                              string dev_core, string dev_custom, string dev_eng, string dev_crc_calc = "0x1234")
    {
        var file = new IGB_Gm4_Info { app_core_ver = file_core, app_custom_ver = file_custom, app_eng_ver = file_eng };
        var device = new IGB_Gm4_Info { app_core_ver = dev_core, app_custom_ver = dev_custom, app_eng_ver = dev_eng,
                                        app_crc = "0x1234", app_crc_calc = dev_crc_calc };
        device.AppCrcStatus_Update();
        return new IGB_Dialog_User_QueryUpdate(device, file).Compare_From_To_Version();
    }

    // The PIM binary: 16-bit big-endian core, custom, eng versions and the XModem CRC of the rest
    static byte[] Firmware_Build(int core, int custom, int eng, int body_len)
    {
        byte[] image = new byte[8 + body_len];
        for (int i = 8; i < image.Length; i++) image[i] = (byte)(i * 7 + 1);
        int crc = XModemMaster.Crc16_Calculate(image, 8, body_len);
        int[] header = { core, custom, eng, crc };
        for (int i = 0; i < 4; i++) { image[2 * i] = (byte)(header[i] >> 8); image[2 * i + 1] = (byte)header[i]; }
        return image;
    }

    // As MemTransferForm does: parse the file, hand the task to the child, poll Status() (its
    // dialogs come up through the worker's ProgressChanged, answered here as a user would)
    static STATUS Job_Run(ImacGm4Bootloader bootl, string file_path, List<string> dialogs)
    {
        bootl.Tasks_Execute(new IGB_Gm4_Firmware_Update_Task_Item(bootl.BinaryFile_CheckAndParse(file_path)));
        var answer_timer = new System.Windows.Forms.Timer { Interval = 100 };
        answer_timer.Tick += (s, e) => Dialog_Agree(dialogs);
        answer_timer.Start();
        var stop_watch = Stopwatch.StartNew();
        while (bootl.Status() == STATUS.BUSY && stop_watch.ElapsedMilliseconds < 60000)
        {
            Application.DoEvents();
            Thread.Sleep(10);
        }
        // Mono's worker is still busy for a moment after its completion handler set the status
        for (int i = 0; i < 20; i++) { Application.DoEvents(); Thread.Sleep(10); }
        answer_timer.Dispose();
        return bootl.Status();
    }

    // Clicks "OK" (cycle the GM4) or "Yes (Update)" on whichever dialog is up
    static void Dialog_Agree(List<string> dialogs)
    {
        foreach (Form form in Application.OpenForms.Cast<Form>().Where(f => f.Visible).ToList())
        {
            var controls = new List<Control> { form };
            for (int i = 0; i < controls.Count; i++) controls.AddRange(controls[i].Controls.Cast<Control>());
            Button button = controls.OfType<Button>().FirstOrDefault(b => b.Visible && (b.Text == "OK" || b.Text == "Yes (Update)"));
            if (button != null)
            {
                dialogs.Add(form.Text);
                button.PerformClick();
                return;
            }
        }
    }

    // The repository, from where this file was compiled (xunit runs from the test assembly's folder)
    static string Repo_Dir([System.Runtime.CompilerServices.CallerFilePath] string this_file = "")
    {
        return Path.GetFullPath(Path.Combine(Path.GetDirectoryName(this_file), "../../"));
    }

    // Runs on an STA thread with a WinForms synchronization context, as the program's UI thread
    static void Ui_Thread_Run(Action action)
    {
        Exception error = null;
        var thread = new Thread(() =>
        {
            try
            {
                SynchronizationContext.SetSynchronizationContext(new WindowsFormsSynchronizationContext());
                action();
            }
            catch (Exception ex) { error = ex; }
        });
        thread.SetApartmentState(ApartmentState.STA);
        thread.Start();
        Assert.True(thread.Join(150000), "UI thread timed out");
        if (error != null) throw new Exception("UI thread failed", error);
    }
}
