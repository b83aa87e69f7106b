using System;
using System.Collections;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Windows.Forms;

// The GM4 jobs' Modbus side: ImacSlimModbusMaster -> EasyModbusClient -> ModbusClient against the Modbus
// device stand-in (stubs/ModbusDevice), on RTU over the pty pair /dev/ttyUSB13 <-> /tmp/ttyUSB13_dev and on
// TCP 127.0.0.1:15020.
public class ModbusTests : IClassFixture<ModbusTests.Device>
{
    public class Device : IDisposable
    {
        readonly Process socat, device;

        // The runner works in the test assembly's folder: the stand-in is found from this file's path
        static string This_File([CallerFilePath] string path = "") => path;
        static readonly string script = Path.Combine(Path.GetDirectoryName(This_File()), "../../stubs/ModbusDevice/modbus_device.py");

        public Device()
        {
            // Stale links are removed first, so the wait below ends only on links made by this
            // socat.
            File.Delete("/dev/ttyUSB13");
            File.Delete("/tmp/ttyUSB13_dev");
            socat = Process.Start(new ProcessStartInfo("socat", "pty,raw,echo=0,link=/dev/ttyUSB13 pty,raw,echo=0,link=/tmp/ttyUSB13_dev") { UseShellExecute = false });
            // Polls up to 50 times, 100 ms apart (about 5 s), then goes on whether or not the link
            // appeared.
            for (int i = 0; i < 50 && !File.Exists("/tmp/ttyUSB13_dev"); i++) Thread.Sleep(100);
            device = Process.Start(new ProcessStartInfo("python3", "\"" + script + "\" --tcp 15020 --rtu /tmp/ttyUSB13_dev")
                                   { UseShellExecute = false, RedirectStandardOutput = true });
            Assert.Equal("ready", device.StandardOutput.ReadLine());
        }

        public void Dispose()
        {
            // SIGTERM, so socat removes its links
            Process.Start("kill", device.Id + " " + socat.Id).WaitForExit();
            // Only socat is waited for, up to 2 s, so its pty links are gone before the fixture
            // returns.
            socat.WaitForExit(2000);
        }
    }

    static ImacSlimModbusMaster Tcp_Master()
    {
        return new ImacSlimModbusMaster("ModbusTests", null, new Ethernet_Config("127.0.0.1", 15020, 1, 1000),
            ETHERNET_CFG_LOCKS.IP_ADDR | ETHERNET_CFG_LOCKS.PORT_NUM | ETHERNET_CFG_LOCKS.SLAVE_ADDR | ETHERNET_CFG_LOCKS.TIMEOUT);
    }

    static STATUS Run(ImacSlimModbusMaster master, params object[] tasks)
    {
        master.Tasks_Execute(new ArrayList(tasks));
        // Up to 3000 polls 10 ms apart (about 30 s), pumping messages between polls; a master
        // still BUSY after that returns BUSY, which fails the callers' PASS or FAIL asserts.
        for (int i = 0; i < 3000 && master.Status() == STATUS.BUSY; i++)
        {
            Application.DoEvents();
            Thread.Sleep(10);
        }
        return master.Status();
    }

    [Fact]
    public void Rollcall_OverRtu_FindsTheBusModules()
    {
        var sd_cfg_form = new SerialDriverConfigForm("ModbusTests", new SerialDrv_Config(9600, "8N1", 1000, 0), SD_CFG_LOCKS.ALL_LOCKS);
        // Points the serial config at the application end of the pty pair before the master is
        // built from this form.
        sd_cfg_form.Config_Get().comport = "/dev/ttyUSB13";
        var rollcall = new ISMM_ROLLCALL_TASK_ITEM();

        using (var master = new ImacSlimModbusMaster("ModbusTests", sd_cfg_form, null, SD_CFG_LOCKS.NONE))
        {
            Assert.Equal(STATUS.PASS, Run(master, rollcall));
        }
        // The form is disposed only after the master that used it.
        sd_cfg_form.Dispose();

        Assert.True(rollcall.modbus_success && rollcall.rc_success);
        Assert.Equal(new[] { 1200, 25068, 25071, 31002 }, rollcall.rc_items.Select(m => m.sn));
        Assert.Equal(new[] { IMAC_MOD_TYPE.DI4, IMAC_MOD_TYPE.PIM, IMAC_MOD_TYPE.PIM, IMAC_MOD_TYPE.TELLTALE }, rollcall.rc_items.Select(m => m.type_num).ToArray());
        Assert.All(rollcall.rc_items, m => Assert.Equal(IMAC_GEN.GEN2, m.gen));
        Assert.Equal(IMAC_SUB_TYPE.PIM_DP_100_KPA, rollcall.rc_items[1].sub_type_num);     // PIM sub-type from its hw version
    }

    [Fact]
    public void ParmBlock_WrittenWithVerifyMask_ReadsBack()
    {
        // Block 9 is stored as written; block 31 belongs to the module (faults), so its masked word fails
        var write_9 = new ISMM_WRITE_PARMBLK_TASK_ITEM(25068, IMAC_GEN.GEN2, 9, new[] { 7, 0x1234, 0, 2100 }, new[] { 0x00FF, 0, 0, 0xFFFF });
        var write_31 = new ISMM_WRITE_PARMBLK_TASK_ITEM(25068, IMAC_GEN.GEN2, 31, new[] { 0x0001, 0, 0, 0 }, new[] { 0xFFFF, 0, 0, 0 });
        var read_9 = new ISMM_READ_PARMBLK_TASK_ITEM(25068, IMAC_GEN.GEN2, 9);

        using (var master = Tcp_Master())
        {
            Assert.Equal(STATUS.PASS, Run(master, write_9, write_31, read_9));
        }

        Assert.True(write_9.wr_sn_success && write_31.wr_sn_success);
        // Block 9's masks cover word 0's low byte and all of word 3; words with a zero mask still
        // count as verified.
        Assert.Equal(new[] { true, true, true, true }, write_9.verify_success);
        // Only word 0 is masked for block 31, so only its verify can fail.
        Assert.Equal(new[] { false, true, true, true }, write_31.verify_success);
        Assert.Equal(new[] { 7, 0x1234, 0, 2100 }, read_9.parms);
    }

    [Fact]
    public void DataRegisters_ReadPast120_LandByAddress()
    {
        // One group of 300 registers goes as reads of 120, 120 and 60
        var read = new ISMM_READ_DATAREGS_TASK_ITEM(Enumerable.Range(0, 300).ToList());

        using (var master = Tcp_Master())
        {
            Assert.Equal(STATUS.PASS, Run(master, read));
        }

        Assert.Equal(110, read.reg_data[10]);       // module 10's data
        Assert.Equal(3, read.reg_data[254]);        // master bus number
        Assert.Equal(1, read.reg_data[266]);        // module 10's status
    }

    [Fact]
    public void ParmBlockReads_ThatFail_StopTheRunAfterSix()
    {
        // No module has S/N 999: each read is answered with the failed bit
        var reads = Enumerable.Range(21, 8).Select(blk => new ISMM_READ_PARMBLK_TASK_ITEM(999, IMAC_GEN.GEN2, blk)).ToArray();

        // Eight reads (blocks 21 to 28) are queued; the run ends with FAIL after the sixth failed
        // read.
        using (var master = Tcp_Master())
        {
            Assert.Equal(STATUS.FAIL, Run(master, reads));
        }

        Assert.All(reads.Take(6), r => Assert.True(r.modbus_success && !r.rd_sn_success));
        Assert.All(reads.Skip(6), r => Assert.False(r.modbus_success));     // never sent
    }
}
