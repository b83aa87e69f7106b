/*
 * Runs queued Modbus work against an IMAC controller on a BackgroundWorker. The caller fills an
 * ArrayList with task item objects and passes it to Tasks_Execute, which stores the list and
 * starts the worker. The worker connects, hands each item to its handler by exact runtime type,
 * and the handler writes its results into that item's output fields. Roll call and parm block
 * reads and writes by serial number all go through one command block at RC_RDSN_WRSN_REG_ADDR,
 * handled by Rc_Rdsn_Wrsn_Execute. Data registers are read directly in runs of consecutive
 * addresses. The completion handler sets the status that Status() reports and may release the
 * port.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.ComponentModel;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using System.Windows.Forms.DataVisualization.Charting;

using Ionic.Zip;

using EasyModbus;

/// <summary>
/// Task item for a roll call of the modules. It has no inputs. Rollcall fills rc_items and sets
/// both flags.
/// </summary>
public class ISMM_ROLLCALL_TASK_ITEM {

    /// <summary>
    /// Cleared at the start of every roll call, so results from an earlier run on the same item are
    /// not kept.
    /// </summary>
    public List<Imac_Rollcall_Item> rc_items;
    //--Output--
    public bool modbus_success;
    /// <summary>
    /// True only when the controller ended the roll call with serial number 0 within the 256
    /// requests.
    /// </summary>
    public bool rc_success;

    public ISMM_ROLLCALL_TASK_ITEM() {
        this.rc_items = new List<Imac_Rollcall_Item>();
        this.modbus_success = false;
        this.rc_success = false;
        return;
    }
}
/// <summary>
/// Task item that writes four parms to the parm block parm_blk_idx of the module with serial number
/// sn. It can then check selected bits by reading them back.
/// </summary>
public class ISMM_WRITE_PARMBLK_TASK_ITEM {

    public int sn;
    public IMAC_GEN gen;
    public int parm_blk_idx;
    public int[] parms;
    /// <summary>
    /// One mask per parm. The set bits are compared on read-back, and a mask of 0 skips that parm.
    /// Both parms and this array must have at least four entries, because Write_Parm_Blk indexes 0
    /// to 3.
    /// </summary>
    public int[] parms_verify_mask;
    //--Output--
    public bool modbus_success;
    public bool wr_sn_success;
    /// <summary>
    /// One entry per parm. The entries stay false if the Modbus transfer or the write command
    /// fails, because the verify loop is then never reached.
    /// </summary>
    public bool[] verify_success;

    public ISMM_WRITE_PARMBLK_TASK_ITEM(int _sn, IMAC_GEN _gen, int _parm_blk_idx, int[] _parms, int[] _parms_verify_mask) {
        this.modbus_success = false;
        this.wr_sn_success = false;
        this.verify_success = new bool[4] { false, false, false, false };
        this.sn = _sn;
        this.gen = _gen;
        this.parm_blk_idx = _parm_blk_idx;
        this.parms = _parms;
        this.parms_verify_mask = _parms_verify_mask;
        return;
    }
}
/// <summary>
/// Task item that reads the four parms of one parm block from the module with serial number sn.
/// </summary>
public class ISMM_READ_PARMBLK_TASK_ITEM {

    public int sn;
    public IMAC_GEN gen;
    public int parm_blk_idx;
    //--Output--
    public int[] parms;
    public bool modbus_success;
    public bool rd_sn_success;

    /// <summary>
    /// Takes the serial number, generation and block index of a write item, so that Write_Parm_Blk
    /// can read back the same block it just wrote.
    /// </summary>
    public ISMM_READ_PARMBLK_TASK_ITEM(ISMM_WRITE_PARMBLK_TASK_ITEM verify_task_item) {
        this.modbus_success = false;
        this.rd_sn_success = false;
        this.sn = verify_task_item.sn;
        this.gen = verify_task_item.gen;
        this.parm_blk_idx = verify_task_item.parm_blk_idx;
        // Zero-filled. It stays all zeros unless Read_Parm_Blk succeeds and replaces it with the
        // reply parms.
        this.parms = new int[4];
        return;
    }
    public ISMM_READ_PARMBLK_TASK_ITEM(int _sn, IMAC_GEN _gen, int _parm_blk_idx) {
        this.modbus_success = false;
        this.rd_sn_success = false;
        this.sn = _sn;
        this.gen = _gen;
        this.parm_blk_idx = _parm_blk_idx;
        this.parms = new int[4];
        return;
    }
}
/// <summary>
/// One run of consecutive holding registers, fetched in a single read. modbus_success is set by
/// Read_DataRegisters.
/// </summary>
public class ISMM_Register_Read_Group {

    public int start_addr;
    public int qty;
    //--Output--
    public bool modbus_success;

    public ISMM_Register_Read_Group(int _start_addr, int _qty) {
        this.start_addr = _start_addr;
        this.qty = _qty;
        this.modbus_success = false;
        return;
    }
}
/// <summary>
/// Task item that reads a set of holding register addresses. The constructors turn the addresses
/// into read groups, and the values come back in reg_data.
/// </summary>
public class ISMM_READ_DATAREGS_TASK_ITEM {

    public List<ISMM_Register_Read_Group> reg_read_groups;
    /// <summary>
    /// Keyed by register address. It is filled only for groups read before any failure.
    /// </summary>
    public Dictionary<int, int> reg_data;
    public bool modbus_success;

    /// <summary>
    /// Addresses are grouped in the order given, so an unsorted list gives more, shorter groups.
    /// </summary>
    public ISMM_READ_DATAREGS_TASK_ITEM(List<int> _data_reg_addrs) {
        this.reg_read_groups = new List<ISMM_Register_Read_Group>();
        this.reg_data = new Dictionary<int, int>();
        this.modbus_success = false;

        Generate_ReadGroups(_data_reg_addrs);

        return;
    }
    public ISMM_READ_DATAREGS_TASK_ITEM(int _data_reg_addr) {
        this.reg_read_groups = new List<ISMM_Register_Read_Group>();
        this.reg_data = new Dictionary<int, int>();
        this.modbus_success = false;

        List<int> list_reg_addrs = new List<int> { _data_reg_addr };

        Generate_ReadGroups(list_reg_addrs);

        return;
    }

    /// <summary>
    /// Makes a new group each time an address is not one more than the last address of the open
    /// run. For example, [10, 11, 12, 20, 21] gives (10, 3) and (20, 2). [6, 5] gives two groups of
    /// one, and a duplicate such as [5, 5] also gives two groups of one.
    /// </summary>
    public void Generate_ReadGroups(List<int> _data_reg_addrs) {

        this.reg_read_groups.Clear();

        int qty = 0;
        // -1 marks that no run is open yet.
        int starting_addr = -1;

        foreach (int addr in _data_reg_addrs) {
            if (starting_addr == -1) {
                // init
                starting_addr = addr;
                qty = 1;
            } else if (addr == (starting_addr + qty)) {
                // continue
                qty = qty + 1;
            } else {
                // terminate 
                ISMM_Register_Read_Group rrg = new ISMM_Register_Read_Group(starting_addr, qty);
                this.reg_read_groups.Add(rrg);
                // re-init
                starting_addr = addr;
                qty = 1;
            }
        }
        // terminate if data ready
        if (qty > 0) {
            // Closes the last run. An empty address list leaves qty at 0, so no group is made.
            ISMM_Register_Read_Group rrg_last_addrs = new ISMM_Register_Read_Group(starting_addr, qty);
            this.reg_read_groups.Add(rrg_last_addrs);
        }

        GC.KeepAlive(this);
        return;
    }

    /// <summary>
    /// Returns false for an empty group list or if any group failed. The success flag is set to
    /// true only when all groups passed, and it is never set back to false here.
    /// </summary>
    public bool Aggregate_ModbusSuccess() {

        if (this.reg_read_groups.Count == 0) {
            GC.KeepAlive(this);
            return false;
        }

        foreach (ISMM_Register_Read_Group rrg in this.reg_read_groups) {
            // If any are failed, then abort
            if (rrg.modbus_success == false) {
                GC.KeepAlive(this);
                return false;
            }
        }
        // Else all success
        this.modbus_success = true;
        return true;
    }
}

public partial class ImacSlimModbusMaster : IDisposable {

    private string name;
    private EasyModbusClient easy_modbus_client;
    /// <summary>
    /// When true, the completion handler disconnects after every run. It is set to true in
    /// Constructor_Common_Init.
    /// </summary>
    private bool port_release_after_each_task;

    /// <summary>
    /// Slave address for the run. It is set by Tasks_Execute and read by the worker when it
    /// connects.
    /// </summary>
    private int slave_addr;
    private int progress; // range 0 to 100 (%)
    private int progress_min;
    private int progress_max;

    private Utils utils;
    private ImacUtils imac_utils;
    private StatusLog status_log;
    /// <summary>
    /// Entries are dispatched by exact type, so an object of any other type is skipped without
    /// effect.
    /// </summary>
    private ArrayList tasks_list;  // Compound Datatype

    /// <summary>
    /// Written on the caller's thread by Tasks_Execute and Abort, and by the completion handler.
    /// The worker reads it after each task item to detect ABORT.
    /// </summary>
    private STATUS status;
    private BackgroundWorker Thread1;
    public CallBackEvent1 callback_port_event;

    // Register address of the controller's roll-call / read-by-serial / write-by-serial command
    // block (IMM_Rc_Rdsn_Wrsn_Ctrl, 9 words). See Rc_Rdsn_Wrsn_Execute for the handshake.
    public const int RC_RDSN_WRSN_REG_ADDR = 1100;
    /// <summary>
    /// How long Rc_Rdsn_Wrsn_Execute keeps polling for the controller to clear the operation byte.
    /// </summary>
    public const int RC_RDSN_WRSN_TIMEOUT_MS = 3000;
    /// <summary>
    /// Wait before each read-back. With the 3000 ms timeout this gives about 150 polls at most.
    /// </summary>
    private const int RC_RDSN_WRSN_POLL_MS = 20;

    /// <summary>
    /// Shared by both constructors. It must run after name is set, because the StatusLog takes the
    /// name. It must also run before the Modbus client is created, because status_log is passed
    /// into the client.
    /// </summary>
    private void Constructor_Common_Init() {

        this.port_release_after_each_task = true;

        // Utilities
        this.utils = new Utils();
        this.imac_utils = new ImacUtils();

        status_log = new StatusLog(this.name, 200);
        status_log.Add("Create Thread");
        Thread1 = new BackgroundWorker();
        Thread1.DoWork += new DoWorkEventHandler(this.Thread1_DoWork);
        Thread1.RunWorkerCompleted += new RunWorkerCompletedEventHandler(this.Thread1_RunWorkerCompleted);
        Thread1.ProgressChanged += new ProgressChangedEventHandler(this.Thread1_ProgressChanged);
        // Cancellation is not used. Abort sets status to ABORT, and the worker checks it between
        // task items.
        Thread1.WorkerSupportsCancellation = false;
        return;
    }


    /// <summary>
    /// Runs on the worker thread. Each item sets success, so e.Result reflects the last item
    /// handled. Earlier failures only add to the log and the failure counters.
    /// </summary>
    private void Thread1_DoWork(object sender, DoWorkEventArgs e) {
        bool success = false;
        int read_parm_fail_count = 0;
        int write_parm_fail_count = 0;
        int read_data_fail_count = 0;
        status_log.Add("Thread1_DoWork()");

        try {
            status_log.Add("");
            status_log.Add("RTU slave address " + this.slave_addr);
            // If the connection fails, the method returns with success still false. The finally
            // block still stores that result, so the run ends as FAIL.
            if (easy_modbus_client.Connect(this.slave_addr, 0) == false) {
                status_log.Add("Error - Failed to connect to Modbus Device");
                return;
            }

            // An empty list leaves success false, so the run ends as FAIL.
            foreach (Object task_item in tasks_list) {
                // Rollcall
                status_log.Add("");
                if (task_item.GetType() == typeof(ISMM_ROLLCALL_TASK_ITEM)) {
                    ISMM_ROLLCALL_TASK_ITEM rollcall_task_item;
                    rollcall_task_item = task_item as ISMM_ROLLCALL_TASK_ITEM;

                    success = false;
                    if (Rollcall(rollcall_task_item) == false) {
                        status_log.Add("ERROR");
                        status_log.Add("Modbus   Success : " + ((rollcall_task_item.modbus_success) ? "TRUE" : "FALSE"));
                        status_log.Add("Rollcall Success : " + ((rollcall_task_item.rc_success) ? "TRUE" : "FALSE"));
                    } else {
                        success = true;
                    }
                }

                // Read Parm Block
                if (task_item.GetType() == typeof(ISMM_READ_PARMBLK_TASK_ITEM)) {
                    // The counter is checked before the next item of the same kind. After six
                    // failures, the next read item ends the whole run as a failure.
                    if (read_parm_fail_count > 5) {
                        success = false;
                        return;
                    }
                    ISMM_READ_PARMBLK_TASK_ITEM read_task_item;
                    read_task_item = task_item as ISMM_READ_PARMBLK_TASK_ITEM;

                    success = false;

                    if (Read_Parm_Blk(read_task_item) == false) {
                        read_parm_fail_count = read_parm_fail_count + 1;
                        status_log.Add("ERROR - PARM BLK IDX " + read_task_item.parm_blk_idx + " Read Failed");
                        status_log.Add("Modbus   Success : " + ((read_task_item.modbus_success) ? "TRUE" : "FALSE"));
                        status_log.Add("Read S/N Success : " + ((read_task_item.rd_sn_success) ? "TRUE" : "FALSE"));
                    } else {
                        success = true;
                    }
                }

                // Write Parm Block
                if (task_item.GetType() == typeof(ISMM_WRITE_PARMBLK_TASK_ITEM)) {
                    if (write_parm_fail_count > 5) {
                        success = false;
                        return;
                    }
                    ISMM_WRITE_PARMBLK_TASK_ITEM write_task_item;
                    write_task_item = task_item as ISMM_WRITE_PARMBLK_TASK_ITEM;

                    success = false;
                    if (Write_Parm_Blk(write_task_item) == false) {
                        write_parm_fail_count = write_parm_fail_count + 1;
                        status_log.Add("ERROR - PARM BLK IDX " + write_task_item.parm_blk_idx + " Write Failed");
                        status_log.Add("Modbus    Success : " + ((write_task_item.modbus_success) ? "TRUE" : "FALSE"));
                        status_log.Add("Write S/N Success : " + ((write_task_item.wr_sn_success) ? "TRUE" : "FALSE"));
                    } else {
                        success = true;
                    }
                }

                // Read Data Block
                if (task_item.GetType() == typeof(ISMM_READ_DATAREGS_TASK_ITEM)) {
                    if (read_data_fail_count > 5) {
                        success = false;
                        return;
                    }
                    ISMM_READ_DATAREGS_TASK_ITEM read_task_item;
                    read_task_item = task_item as ISMM_READ_DATAREGS_TASK_ITEM;

                    success = false;
                    if (Read_DataRegisters(read_task_item) == false) {
                        read_data_fail_count = read_data_fail_count + 1;
                        status_log.Add("ERROR - One or more Read Data Registers failed");
                    } else {
                        success = true;
                    }
                }

                // There is no failure limit for this kind of item. Each one is attempted.
                if (task_item.GetType() == typeof(ISMM_READ_IMAC2_CTRLR_INFO_SEGMENT)) {
                    ISMM_READ_IMAC2_CTRLR_INFO_SEGMENT info_task_item;
                    info_task_item = task_item as ISMM_READ_IMAC2_CTRLR_INFO_SEGMENT;

                    if (Read_Imac2_Ctrlr_Info(info_task_item) == false) {
                        status_log.Add("ERROR - Read_Imac2_Ctrlr_Info");
                        success = false;
                    } else {
                        success = true;
                    }
                }

                // permit main-class to abort operations
                if (status == STATUS.ABORT) {
                    // Checked only after an item finishes, so an abort never interrupts a transfer
                    // that is in progress.
                    success = false;
                    return;
                }
            }// Check next task-item
        } finally {
            status_log.Add("");
            // Runs on every exit path, including the early returns, so the completion handler
            // always finds a bool result unless an exception escaped.
            e.Result = success;
        }

        return;
    }

    // Optional function to handle GUI users. 
    private void Thread1_ProgressChanged(object sender, ProgressChangedEventArgs e) {
    }

    /// <summary>
    /// Runs after DoWork and turns its result into PASS or FAIL. An aborted run also ends as FAIL
    /// here, because DoWork returns false.
    /// </summary>
    private void Thread1_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e) {
        bool success = true;
        status_log.Add("Thread1_RunWorkerCompleted()");
        // Error is checked first, because reading e.Result when the worker threw raises an
        // exception.
        if (e.Error != null) {
            MessageBox.Show("An exception occured in ImacSlimModbusMaster::Thread1_DoWork", "Exception",
                            MessageBoxButtons.OK, MessageBoxIcon.Hand);
            status = STATUS.FAIL;
        } else if ((bool)e.Result == success) {
            status = STATUS.PASS;
        } else {
            status = STATUS.FAIL;
        }

        // A failed run always frees the port. A passing run frees it only when
        // port_release_after_each_task is true.
        if (status == STATUS.FAIL || port_release_after_each_task == true) {
            // Free Port
            easy_modbus_client.Disconnect();
        }
    }

    /// <summary>
    /// Writes the command block held in ctrl.regs_raw, then reads it back until the controller has
    /// cleared the operation byte (low byte of word 0), which it does when the command is done. The
    /// reply is left in the block: word 0 = generation << 8, 1 = module address, 2 = serial number
    /// (0 once a roll call has no more modules), 3 = result (bit 0 set if the command failed), 4 =
    /// parm block, 5 to 8 = the four parms (for a roll call: type, hw version, fw version). The
    /// reply is unpacked into ctrl. Returns false only if a Modbus transfer failed; a failed or
    /// timed out command sets the failed bit of its operation instead.
    /// </summary>
    private bool Rc_Rdsn_Wrsn_Execute(IMM_Rc_Rdsn_Wrsn_Ctrl ctrl) {
        // The operation code is saved before the block is overwritten by the read-back, so it can
        // be passed to Reply_Unpack and logged on timeout.
        int op = ctrl.regs_raw[0] & 0xFF;
        // The client takes int arrays, so the ushort block is copied into a working array. The
        // same array is then refilled by every poll.
        int[] regs = new int[ctrl.regs_raw.Length];
        bool failed = true;

        for (int i = 0; i < regs.Length; i++) {
            regs[i] = ctrl.regs_raw[i];
        }
        if (easy_modbus_client.WriteHoldingRegisters(RC_RDSN_WRSN_REG_ADDR, regs) == false) {
            return false;
        }

        // Deadline of 3000 ms from now. The do-while always makes at least one poll, even if the
        // deadline has already passed.
        DateTime timeout = DateTime.Now.AddMilliseconds(RC_RDSN_WRSN_TIMEOUT_MS);
        do {
            // Sleeping before each read gives the controller time to act on the command just
            // written.
            System.Threading.Thread.Sleep(RC_RDSN_WRSN_POLL_MS);
            if (easy_modbus_client.ReadHoldingRegisters(RC_RDSN_WRSN_REG_ADDR, regs.Length, ref regs) == false) {
                return false;
            }
            if ((regs[0] & 0xFF) == 0) {
                // Done
                failed = ((regs[3] & 0x0001) != 0);
                break;
            }
        } while (DateTime.Now < timeout);
        // A nonzero operation byte here means the deadline passed without the controller finishing
        // the command.
        if ((regs[0] & 0xFF) != 0) {
            status_log.Add("Timeout - Command " + op + " not completed by the controller");
        }

        // Unpack
        for (int i = 0; i < regs.Length; i++) {
            // The reply is copied back even after a timeout, so ctrl holds the last block that was
            // read.
            ctrl.regs_raw[i] = (ushort)regs[i];
        }
        ctrl.Reply_Unpack(op, failed);
        return true;
    }

    /// <summary>
    /// Resets the controller's roll call, then asks for the next module until the controller
    /// answers with serial number 0. Every module found goes into rc_items.
    /// </summary>
    private bool Rollcall(ISMM_ROLLCALL_TASK_ITEM rollcall_task_item) {
        // Returns false on any Modbus failure, a failed command, or when 256 modules were listed
        // without an end reply. rc_items keeps the modules found before the stop.
        IMM_Rc_Rdsn_Wrsn_Ctrl ctrl = new IMM_Rc_Rdsn_Wrsn_Ctrl();
        Imac_Rollcall_Item rc_item;

        status_log.Add("Rollcall()");
        rollcall_task_item.rc_items.Clear();

        // A successful reset is needed before the first RollCall_Next, so a failed reset ends the
        // roll call at once.
        ctrl.RollCall_Reset();
        rollcall_task_item.modbus_success = Rc_Rdsn_Wrsn_Execute(ctrl);
        if ((rollcall_task_item.modbus_success == false) || (ctrl.rc_failed_bit == true)) {
            return false;
        }

        // One module per request, 256 addresses at most
        for (int i = 0; i < 256; i++) {
            ctrl.RollCall_Next();
            rollcall_task_item.modbus_success = Rc_Rdsn_Wrsn_Execute(ctrl);
            if ((rollcall_task_item.modbus_success == false) || (ctrl.rc_failed_bit == true)) {
                return false;
            }
            if (ctrl.sn == 0) {
                // End of the roll call
                status_log.Add("Rollcall found " + rollcall_task_item.rc_items.Count + " module(s)");
                rollcall_task_item.rc_success = true;
                return true;
            }

            rc_item = new Imac_Rollcall_Item();
            rc_item.sn = ctrl.sn;
            // The generation and type from the reply are cast straight to the enums, with no range
            // check.
            rc_item.gen = (IMAC_GEN)ctrl.generation;
            rc_item.type_num = (IMAC_MOD_TYPE)ctrl.type_num;
            // PIM modules give their sub-type as their hw version; GM4 types take no other source
            if (imac_utils.ModuleType_GetInfo(rc_item.type_num).sub_type_value_source == ImacSubType_ValueSource.HW_VER) {
                rc_item.sub_type_num = (IMAC_SUB_TYPE)ctrl.hw_ver;
            } else {
                rc_item.sub_type_num = IMAC_SUB_TYPE.ZERO;
            }
            rollcall_task_item.rc_items.Add(rc_item);
            // The generation is logged as one more than the raw value, so raw 0 appears as Gen 1.
            status_log.Add("Addr " + ctrl.addr + " : S/N " + ctrl.sn + ", Gen " + (ctrl.generation + 1) + ", Type " + ctrl.type_num
                           + ", HW " + ctrl.hw_ver + ", FW " + ctrl.fw_ver);
        }
        // Reached only after 256 modules, none with serial number 0. rc_success stays false.
        return false;
    }

    /// <summary>
    /// A command failure reported by the controller returns false with modbus_success true and
    /// rd_sn_success false, so the caller can tell it apart from a transfer failure.
    /// </summary>
    private bool Read_Parm_Blk(ISMM_READ_PARMBLK_TASK_ITEM read_task_item) {
        IMM_Rc_Rdsn_Wrsn_Ctrl ctrl = new IMM_Rc_Rdsn_Wrsn_Ctrl();

        status_log.Add("Read_Parm_Blk() - S/N " + read_task_item.sn + ", Parm Blk Idx " + read_task_item.parm_blk_idx);
        ctrl.SN_Read(read_task_item.sn, read_task_item.parm_blk_idx, (int)read_task_item.gen);
        read_task_item.modbus_success = Rc_Rdsn_Wrsn_Execute(ctrl);
        if (read_task_item.modbus_success == false) {
            return false;
        }
        read_task_item.rd_sn_success = !ctrl.rdsn_failed_bit;
        if (read_task_item.rd_sn_success == false) {
            return false;
        }
        // Replaces the zero-filled array with the four parms from the reply.
        read_task_item.parms = ctrl.Parms_Get();
        return true;
    }

    /// <summary>
    /// Writes the block, then, if the verify mask has any bit set, reads it back: verify_success
    /// of a parm is true when the bits of its mask read back as written (a parm with no mask bits
    /// always passes). A verify failure does not fail the write.
    /// </summary>
    private bool Write_Parm_Blk(ISMM_WRITE_PARMBLK_TASK_ITEM write_task_item) {
        // Fails only on a transfer or write command failure. The verify results are reported
        // separately in verify_success.
        IMM_Rc_Rdsn_Wrsn_Ctrl ctrl = new IMM_Rc_Rdsn_Wrsn_Ctrl();
        int[] parms = write_task_item.parms;
        int[] mask = write_task_item.parms_verify_mask;
        bool verify_needed = false;

        status_log.Add("Write_Parm_Blk() - S/N " + write_task_item.sn + ", Parm Blk Idx " + write_task_item.parm_blk_idx);
        // Each parm is cut to its low 16 bits before sending, which is why the verify step masks
        // with 0xFFFF.
        ctrl.SN_Write(write_task_item.sn, write_task_item.parm_blk_idx, (ushort)parms[0], (ushort)parms[1], (ushort)parms[2],
                      (ushort)parms[3], (int)write_task_item.gen);
        write_task_item.modbus_success = Rc_Rdsn_Wrsn_Execute(ctrl);
        if (write_task_item.modbus_success == false) {
            return false;
        }
        write_task_item.wr_sn_success = !ctrl.wrsn_failed_bit;
        if (write_task_item.wr_sn_success == false) {
            return false;
        }

        // Verify
        for (int i = 0; i < 4; i++) {
            // A parm whose mask has no bits in the low 16 passes without a read-back. If all four
            // masks are like that, no read is made.
            write_task_item.verify_success[i] = ((mask[i] & 0xFFFF) == 0);
            if (write_task_item.verify_success[i] == false) {
                verify_needed = true;
            }
        }
        if (verify_needed == true) {
            // Builds a read item for the same serial number, generation and block, then reads it
            // with Read_Parm_Blk.
            ISMM_READ_PARMBLK_TASK_ITEM verify_task_item = new ISMM_READ_PARMBLK_TASK_ITEM(write_task_item);
            if (Read_Parm_Blk(verify_task_item) == true) {
                for (int i = 0; i < 4; i++) {
                    // Only the masked bits that differ count. For example, writing 0x1234, reading
                    // 0x1235 and using mask 0x00F0 gives XOR 0x0001, which is 0 after masking, so
                    // the parm passes.
                    write_task_item.verify_success[i] = (((verify_task_item.parms[i] ^ parms[i]) & mask[i] & 0xFFFF) == 0);
                    if (write_task_item.verify_success[i] == false) {
                        status_log.Add("Verify Failed - Parm " + i + " : Wrote " + (parms[i] & 0xFFFF) + ", Read " + verify_task_item.parms[i]
                                       + ", Mask 0x" + (mask[i] & 0xFFFF).ToString("X4"));
                    }
                }
            } else {
                // If the read-back fails, every masked parm keeps the false value set above.
                status_log.Add("Verify Failed - Read back of Parm Blk Idx " + write_task_item.parm_blk_idx + " failed");
            }
        }
        // Returns true once the write command succeeded, whatever the verify result.
        return true;
    }

    /// <summary>
    /// Reads each group in one request (more than 120 registers go in several); the values land in
    /// reg_data by address. The first failed group ends the task.
    /// </summary>
    private bool Read_DataRegisters(ISMM_READ_DATAREGS_TASK_ITEM read_task_item) {
        foreach (ISMM_Register_Read_Group rrg in read_task_item.reg_read_groups) {
            int[] registers = new int[rrg.qty];

            status_log.Add("Read_DataRegisters() - Addr " + rrg.start_addr + ", Qty " + rrg.qty);
            // On success the registers array is replaced with the values read for this group.
            rrg.modbus_success = easy_modbus_client.ReadHoldingRegisters(rrg.start_addr, rrg.qty, ref registers);
            if (rrg.modbus_success == false) {
                // The rest would fail the same way
                break;
            }
            for (int i = 0; i < rrg.qty; i++) {
                // The indexer overwrites any earlier value for the same address, so duplicate
                // addresses do not throw.
                read_task_item.reg_data[rrg.start_addr + i] = registers[i];
            }
        }
        return read_task_item.Aggregate_ModbusSuccess();
    }

    /// <summary>
    /// Fills raw_registers in place. The length of that array sets how many registers are read.
    /// </summary>
    private bool Read_Imac2_Ctrlr_Info(ISMM_READ_IMAC2_CTRLR_INFO_SEGMENT info_task_item) {
        status_log.Add("Read_Imac2_Ctrlr_Info()");
        // The segment starts at address 1536
        if (easy_modbus_client.ReadHoldingRegisters(1536, info_task_item.raw_registers.Length, ref info_task_item.raw_registers) == false) {
            return false;
        }
        // Decoded only after a successful read. On failure the item's decoded fields are left as
        // they were.
        info_task_item.Unpack_Raw_Registers(info_task_item.raw_registers);
        return true;
    }

    /// <summary>
    /// Modbus TCP setup. The "-ISMM-TCP" suffix names both the log and the client.
    /// </summary>
    public ImacSlimModbusMaster(string _name, EthernetConfigForm _eth_cfg_form,
                    Ethernet_Config eth_cfg_defaults, ETHERNET_CFG_LOCKS eth_cfg_locks) {
        // TCP Configuration
        this.name = _name + "-ISMM-TCP";
        this.Constructor_Common_Init();
        status_log.Add("Create Modbus TCP Interface");
        easy_modbus_client = new EasyModbusClient(this.name, _eth_cfg_form, eth_cfg_defaults, eth_cfg_locks, status_log);
    }

    /// <summary>
    /// Modbus RTU setup over a serial port. It uses the same shared init and a client built from
    /// the serial config.
    /// </summary>
    public ImacSlimModbusMaster(string _name, SerialDriverConfigForm _sd_cfg_form, SerialDrv_Config sd_cfg_defaults,
                                SD_CFG_LOCKS sd_cfg_locks) {
        // RTU Configuration
        this.name = _name + "-ISMM-RTU";
        this.Constructor_Common_Init();
        status_log.Add("Create Modbus RTU Interface");
        easy_modbus_client = new EasyModbusClient(this.name, _sd_cfg_form, sd_cfg_defaults, sd_cfg_locks, status_log);
    }

    /// <summary>
    /// Read by the completion handler, so the change takes effect at the end of the next run.
    /// </summary>
    public void Port_ReleaseAfterEachTask(bool _port_release_after_each_task) {
        port_release_after_each_task = _port_release_after_each_task;
    }

    /// <summary>
    /// Frees the port now, for use when release after each task is turned off.
    /// </summary>
    public void Port_Release() {
        easy_modbus_client.Disconnect();
        return;
    }

    // Destructor-like cleanup function
    private void ISMM_Cleanup() {
        // Dispose of Objects called in constructor
        if (status_log != null) status_log.Dispose();
        if (utils != null) utils.Dispose();
        if (easy_modbus_client != null) easy_modbus_client.Dispose();
        // Frees what the constructors created. It is reached only through Dispose.
        if (Thread1 != null) Thread1.Dispose();
        return;
    }


    // User GUI Controlled functions
    public void Gui_Show_Log() {
        status_log.Gui_Show();
        return;
    }
    public void Gui_Show_ModbusPort() {
        easy_modbus_client.Gui_Show();
        return;
    }
    public void Gui_Show_ModbusPort_Log() {
        easy_modbus_client.Gui_Show_Log();
        return;
    }
    /// <summary>
    /// Uses the slave address held in the client's configuration.
    /// </summary>
    public void Tasks_Execute(ArrayList _tasks_list) {
        Tasks_Execute(easy_modbus_client.SlaveAddr_Cfg_Get(), _tasks_list);
        return;
    }
    /// <summary>
    /// Returns at once. The caller polls Status() until it reports PASS or FAIL. The list is
    /// enumerated on the worker thread, so changing it during a run makes the enumeration throw.
    /// Starting a second run while the worker is busy makes RunWorkerAsync throw.
    /// </summary>
    public void Tasks_Execute(int _slave_addr, ArrayList _tasks_list) {
        status_log.Add("Tasks_Execute()");
        this.slave_addr = _slave_addr;
        this.tasks_list = _tasks_list;
        status = STATUS.BUSY;
        Thread1.RunWorkerAsync();
        return;
    }
    /// <summary>
    /// Any value not listed, including BUSY, is reported as BUSY.
    /// </summary>
    public STATUS Status() {
        switch (status) {
            case STATUS.IDLE: { return STATUS.IDLE; }
            case STATUS.FAIL: { return STATUS.FAIL; }
            case STATUS.PASS: { return STATUS.PASS; }
            case STATUS.ABORT: { return STATUS.ABORT; }
            default: { return STATUS.BUSY; }
        }
    }

    /// <summary>
    /// Only sets a flag. The worker stops after its current item, and the completion handler then
    /// sets status to FAIL.
    /// </summary>
    public void Abort() {
        status_log.Add("Abort()");
        status = STATUS.ABORT;
        return;
    }
    /// <summary>
    /// Returns progress scaled to 0 to 1000 over the progress_min to progress_max range. For
    /// example, with min 0, max 50 and progress 25 the result is 500. A zero range gives 0.
    /// </summary>
    public int Progress() {
        int r;

        int relative_max = (progress_max - progress_min);
        if (relative_max != 0) {
            r = ((progress - progress_min) * 1000 / relative_max);
        } else {
            r = 0;
        }
        // A result at or below 0 while progress is at most 1 is raised to 2. Anything else is
        // capped at 1000.
        if ((progress <= 1) && (r <= 0)) {
            r = 2;
        } else {
            r = (r <= 1000) ? r : 1000;
        }
        return (r);
    }

    // Summarize configuration
    public string BasicConfigStatus() {
        // The summary is always an empty string.
        string summary;

        summary = "";
        return (summary);
    }
    /// <summary>
    /// Raises callback_port_event with a null argument. The obj parameter is not used.
    /// </summary>
    public void CallBackFromPort(object obj) {
        callback_port_event.raise_EventHandler(null);
        GC.KeepAlive(this);
    }

    #region IDisposable Support
    /// <summary>
    /// Managed cleanup runs only when called from Dispose().
    /// </summary>
    protected virtual void Dispose(bool disposing) {
        if (disposing) {
            // ## Dispose of managed resources here
            ISMM_Cleanup();
        }
    }
    public void Dispose() {
        // Do not change this code.  Put cleanup code in Dispose(bool disposing) above.
        Dispose(true);
        // Suppressing finalization has no effect on cleanup here, because the class defines no
        // finalizer.
        GC.SuppressFinalize(this);
        GC.KeepAlive(this);
    }
    #endregion
}
