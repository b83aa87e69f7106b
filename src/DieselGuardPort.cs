using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using System.Text.RegularExpressions;



public partial class DieselGuardPort : IDisposable
	{
		string name;
		Utils utils;														// From common
		StatusLog status_log;                                               //		

		SerialDriverMk2 ser_drv_mk2;                                        // From common - driver section		

		// The device objects and their tasks and parameters are initialised in this part of the constructor, 
		// since they are all private and can only be elected here, or in member functions
		Dictionary< DG_JOB_REF, DGP_Job > jobs;                             
		
		public	DGP_Job job;                                                // Currently selected job			

		public  DG_Status_Registers regs;									// The values and flags from report register processing



	/// <summary>
	/// Each job ref may be added only once, since Dictionary.Add throws on a duplicate key. Reply
	/// headers are matched as prefixes of the reply text. This also creates regs, so it must run
	/// before any job is selected or executed.
	/// </summary>
	private void Jobs_Init()
		{
			// Creates a dictionary of named jobs, where each job consists of a set of tasks, and each task
			// has a name, command header, longer description, reply header, parameter type, etc...

			jobs = new Dictionary< DG_JOB_REF, DGP_Job >();

			// Common read and/or control utility tasks/jobs  -------------------------------------------------
			jobs.Add(DG_JOB_REF.FIND, new DGP_Job
				(
					DG_JOB_REF.FIND, new[]
					{
						new DGP_Task(DGP_TASK_REF.TEST_LINK, "TWL", DGP_PARM_TYPE.BASIC, "Wireless Link")
					}
				)
			);

			jobs.Add(DG_JOB_REF.UNLOCK, new DGP_Job
				(
					DG_JOB_REF.UNLOCK, new[]
					{
						new DGP_Task(DGP_TASK_REF.UNLOCK, "UAV", DGP_PARM_TYPE.BASIC, "OK")
					}
				)
			);

			jobs.Add(DG_JOB_REF.LOCK, new DGP_Job
				(
					DG_JOB_REF.LOCK, new[]
					{
						new DGP_Task(DGP_TASK_REF.LOCK, "LUA", DGP_PARM_TYPE.BASIC, "OK")
					}
				)
			);

			// GCS has no reply header because its reply is checked by CRC instead. RFV is sent
			// only when MainFwVer_Read_CheckForSkip allows it.
			jobs.Add(DG_JOB_REF.STATUS_GET, new DGP_Job
				(
					DG_JOB_REF.STATUS_GET, new[]
					{
						new DGP_Task(DGP_TASK_REF.STATUS_GET, "GCS", DGP_PARM_TYPE.BASIC, null),
						new DGP_Task(DGP_TASK_REF.FW_VER_GET, "RFV", DGP_PARM_TYPE.BASIC, "DieselGuard")
					}
				)
			);

			// Configuration tasks/jobs  -------------------------------------------------

			jobs.Add(DG_JOB_REF.GAS_CFG_SET, new DGP_Job
				(
					DG_JOB_REF.GAS_CFG_SET, new[]
					{
						new DGP_Task(DGP_TASK_REF.GAS_AL_LO_SP_SET, "SA1", DGP_PARM_TYPE.SP_LO, "OK"),
						new DGP_Task(DGP_TASK_REF.GAS_AL_HI_SP_SET, "SA2", DGP_PARM_TYPE.SP_HI, "OK")
					}
				)
			);

			jobs.Add(DG_JOB_REF.RTD1_CFG_SET, new DGP_Job
				(
					DG_JOB_REF.RTD1_CFG_SET, new[]
					{
						new DGP_Task(DGP_TASK_REF.RTD1_AL_LO_SP_SET, "T1L", DGP_PARM_TYPE.SP_LO, "OK"),
						new DGP_Task(DGP_TASK_REF.RTD1_AL_HI_SP_SET, "T1H", DGP_PARM_TYPE.SP_HI, "OK"),
						new DGP_Task(DGP_TASK_REF.RTD1_SHDN_SET, "T1E", DGP_PARM_TYPE.SHDN_ENABLE, "OK")
					}
				)
			);

			jobs.Add(DG_JOB_REF.RTD2_CFG_SET, new DGP_Job
				(
					DG_JOB_REF.RTD2_CFG_SET, new[]
					{
						new DGP_Task(DGP_TASK_REF.RTD2_AL_LO_SP_SET, "T2L", DGP_PARM_TYPE.SP_LO, "OK"),
						new DGP_Task(DGP_TASK_REF.RTD2_AL_HI_SP_SET, "T2H", DGP_PARM_TYPE.SP_HI, "OK"),
						new DGP_Task(DGP_TASK_REF.RTD2_SHDN_SET, "T2E", DGP_PARM_TYPE.SHDN_ENABLE, "OK")
					}
				)
			);

			jobs.Add(DG_JOB_REF.RTD3_CFG_SET, new DGP_Job
				(
					DG_JOB_REF.RTD3_CFG_SET, new[]
					{
						new DGP_Task(DGP_TASK_REF.RTD3_AL_LO_SP_SET, "T3L", DGP_PARM_TYPE.SP_LO, "OK"),
						new DGP_Task(DGP_TASK_REF.RTD3_AL_HI_SP_SET, "T3H", DGP_PARM_TYPE.SP_HI, "OK"),
						new DGP_Task(DGP_TASK_REF.RTD3_SHDN_SET, "T3E", DGP_PARM_TYPE.SHDN_ENABLE, "OK")
					}
				)
			);

			jobs.Add(DG_JOB_REF.RPM_CFG_SET, new DGP_Job
				(
					DG_JOB_REF.RPM_CFG_SET, new[]
					{
						new DGP_Task(DGP_TASK_REF.RPM_AL_LO_SP_SET, "RSW", DGP_PARM_TYPE.SP_LO, "OK"),
						new DGP_Task(DGP_TASK_REF.RPM_AL_HI_SP_SET, "RSA", DGP_PARM_TYPE.SP_HI, "OK"),
						new DGP_Task(DGP_TASK_REF.RPM_SHDN_SET, "RSE", DGP_PARM_TYPE.SHDN_ENABLE, "OK")
					}
				)
			);

			jobs.Add(DG_JOB_REF.AUX_CFG_SET, new DGP_Job
				(
					DG_JOB_REF.AUX_CFG_SET, new[]
					{
						new DGP_Task(DGP_TASK_REF.AUX_AL_LO_SP_SET, "AAW", DGP_PARM_TYPE.SP_LO, "OK"),
						new DGP_Task(DGP_TASK_REF.AUX_AL_HI_SP_SET, "AAA", DGP_PARM_TYPE.SP_HI, "OK"),
						new DGP_Task(DGP_TASK_REF.AUX_SHDN_SET, "ASE", DGP_PARM_TYPE.SHDN_ENABLE, "OK")
					}
				)
			);

			// The clock values are followed by three separate SPO tasks, sent in turn. If any of
			// them goes unanswered after its retries, the rest of the job stops.
			jobs.Add(DG_JOB_REF.RTC_CFG_SET, new DGP_Job
				(
					DG_JOB_REF.RTC_CFG_SET, new[]
					{
						new DGP_Task(DGP_TASK_REF.RTC_YEAR_SET, "SYY", DGP_PARM_TYPE.RTC_YEAR, "OK"),
						new DGP_Task(DGP_TASK_REF.RTC_DAY_MTH_SET, "SDM", DGP_PARM_TYPE.RTC_DAY_MTH, "OK"),
						new DGP_Task(DGP_TASK_REF.RTC_HR_DOW_SET, "SHD", DGP_PARM_TYPE.RTC_HR_DOW, "OK"),
						new DGP_Task(DGP_TASK_REF.RTC_SEC_MIN_SET, "SSM", DGP_PARM_TYPE.RTC_SEC_MIN, "OK"),
						new DGP_Task(DGP_TASK_REF.POWER_OFF, "SPO", DGP_PARM_TYPE.BASIC, null),
						new DGP_Task(DGP_TASK_REF.POWER_OFF, "SPO", DGP_PARM_TYPE.BASIC, null),
						new DGP_Task(DGP_TASK_REF.POWER_OFF, "SPO", DGP_PARM_TYPE.BASIC, null)
					}
                )
			);

			jobs.Add(DG_JOB_REF.ID_CFG_SET, new DGP_Job
				(
					DG_JOB_REF.ID_CFG_SET, new[]
					{
						new DGP_Task(DGP_TASK_REF.ID_SET, "SVI", DGP_PARM_TYPE.BASIC, "OK")
					}
				)
			);
			
			jobs.Add(DG_JOB_REF.SHDN_TIME_CFG_SET, new DGP_Job
				(
					DG_JOB_REF.SHDN_TIME_CFG_SET, new[]
					{
						new DGP_Task(DGP_TASK_REF.SHDN_TIME_SET, "SST", DGP_PARM_TYPE.BASIC, "OK")
					}
				)
			);

			jobs.Add(DG_JOB_REF.DISP_CFG_SET, new DGP_Job
				(
					DG_JOB_REF.DISP_CFG_SET, new[]
					{
						new DGP_Task(DGP_TASK_REF.DISP_TYPE_SET, "DMC", DGP_PARM_TYPE.BASIC, "OK")
					}
				)
			);

			jobs.Add(DG_JOB_REF.ALARMS_RST, new DGP_Job
				(
					DG_JOB_REF.ALARMS_RST, new[]
					{
						new DGP_Task(DGP_TASK_REF.ALARMS_RST, "RAS", DGP_PARM_TYPE.BASIC, "OK")
					}
				)
			);

			jobs.Add(DG_JOB_REF.ENGINE_HRS_RST, new DGP_Job
				(
					DG_JOB_REF.ENGINE_HRS_RST, new[]
					{
						new DGP_Task(DGP_TASK_REF.LOG_CLR, "CLD", DGP_PARM_TYPE.BASIC, null)			// Log clear does not respond, so don't wait for the 'OK'
					}
				)
			);

			// Three SPO tasks are sent in turn, and the first one left unanswered after its
			// retries ends the job.
			jobs.Add(DG_JOB_REF.POWER_OFF, new DGP_Job
				(
					DG_JOB_REF.POWER_OFF, new[]
					{
						new DGP_Task(DGP_TASK_REF.POWER_OFF, "SPO", DGP_PARM_TYPE.BASIC, null),
						new DGP_Task(DGP_TASK_REF.POWER_OFF, "SPO", DGP_PARM_TYPE.BASIC, null),
						new DGP_Task(DGP_TASK_REF.POWER_OFF, "SPO", DGP_PARM_TYPE.BASIC, null)
					}
				)
			);

			// Calibration tasks/jobs  --------------------------------------------------------------------------

			jobs.Add(DG_JOB_REF.GAS_ZERO_CAL, new DGP_Job
				(
					DG_JOB_REF.GAS_ZERO_CAL, new[]
					{
						new DGP_Task(DGP_TASK_REF.GAS_ZERO_CAL, "IGZ", DGP_PARM_TYPE.BASIC, "Zero Stored")
					}
				)
			);

			jobs.Add(DG_JOB_REF.GAS_SPAN_CAL, new DGP_Job
				(
					DG_JOB_REF.GAS_SPAN_CAL, new[]
					{
						new DGP_Task(DGP_TASK_REF.GAS_SPAN_CAL, "IGF", DGP_PARM_TYPE.BASIC, "Full Scale Stored")
					}
				)
			);

			jobs.Add(DG_JOB_REF.IDA_ZERO_CAL, new DGP_Job
				(
					DG_JOB_REF.IDA_ZERO_CAL, new[]
					{
						new DGP_Task(DGP_TASK_REF.IDA_ZERO_CAL, "SIZ", DGP_PARM_TYPE.BASIC, "OK")
					}
				)
			);

			jobs.Add(DG_JOB_REF.IDA_SPAN_CAL, new DGP_Job
				(
					DG_JOB_REF.IDA_SPAN_CAL, new[]
					{
						new DGP_Task(DGP_TASK_REF.IDA_SPAN_CAL, "SIS", DGP_PARM_TYPE.BASIC, "OK")
					}
				)
			);

			jobs.Add(DG_JOB_REF.RTD_ZERO_CAL, new DGP_Job
				(
					DG_JOB_REF.RTD_ZERO_CAL, new[]
					{
						new DGP_Task(DGP_TASK_REF.RTD_ZERO_CAL, "SCT", DGP_PARM_TYPE.BASIC, "OK")
					}
				)
			);

			jobs.Add(DG_JOB_REF.BAT_SPAN_CAL, new DGP_Job
				(
					DG_JOB_REF.BAT_SPAN_CAL, new[]
					{
						new DGP_Task(DGP_TASK_REF.BAT_SPAN_CAL, "SBC", DGP_PARM_TYPE.BASIC, "OK")
					}
				)
			);

			// Set up the flags		
			regs = new DG_Status_Registers();
		}

        bool MainFwVer_Read_CheckForSkip(DGP_Task task)
        {
            // Only need to read main FW version once, since it stays stored in memory on the DG once read
            switch (task.@ref)
            {
				case DGP_TASK_REF.TEST_LINK:
				case DGP_TASK_REF.UNLOCK:
				case DGP_TASK_REF.LOCK:				
					// Finding, unlocking or locking re-arms the firmware read, so the next
					// STATUS_GET job sends RFV again. A successful RFV clears the flag in
					// Registers_ControlFlags_Update.
					regs.main_fw_ver_need = true;
					break;
			}

			// With the flag clear, the task counts as done without being sent, so a STATUS_GET job
			// then sends only GCS.
			if ((task.@ref == DGP_TASK_REF.FW_VER_GET) && (regs.main_fw_ver_need == false))
				return true;

			return false;
        }

		bool Lock_CheckForSkip(DGP_Task task)
		{
			bool SKIP = true;

			switch (task.@ref)
			{
				case DGP_TASK_REF.TEST_LINK:
				case DGP_TASK_REF.UNLOCK:
				case DGP_TASK_REF.LOCK:
					// Finding, unlocking or locking always clears the unlocked state first, and
					// only a successful UNLOCK sets it again. So a failed unlock leaves the unit
					// recorded as locked, and the UNLOCK_LOCK toggle in Job_Select picks UNLOCK
					// next time.
					regs.is_dg_unlocked = false;
					break;								
			}

			if ((task.@ref == DGP_TASK_REF.LOCK) &&	(regs.is_dg_unlocked == SKIP))
				return true;
			
			return false;
		}

		/// <summary>
		/// Waits for the reply to the frame just sent, a fixed 100 bytes as set by Rx_Terminator,
		/// and hands it to Rx_Data_Process. A short reply after the timeout goes there too, and
		/// fails its length check.
		/// </summary>
		bool Rx_Manage(DGP_Task task)
		{
			if (ser_drv_mk2.Rx_Data() == false)
				status_log.Add("ERROR - Rx timeout");

			task.rx_data = ser_drv_mk2.Rx_GetData_AsChars();

			bool success = Rx_Data_Process(task);
			GC.KeepAlive(this);
			return success;
		}

        bool Rx_Data_Process(DGP_Task task)
        {
            status_log.Add("RX_DATA_PROCESS()");

            byte[] payload = task.rx_data;

            // Every reply must be exactly 100 bytes, the same length given to Rx_Terminator before
            // sending. Any other length fails this attempt.
            if (payload.Length != 100)
            {
                status_log.Add("ERROR - Packet size = " + payload.Length + " should be 100");     // eg 100
                GC.KeepAlive(this);
                return false;
            }

            // A null or empty reply header skips the prefix check below, which the GCS, SPO and
            // CLD tasks rely on. Other headers such as "OK" only need to start the reply text.
            task.rx_data_str = Utils.Convert_ucArray_SysStr(task.rx_data);

			// Check that the header matches
            if (string.IsNullOrEmpty(task.rx_hdr) == false && !task.rx_data_str.StartsWith(task.rx_hdr))
            {
                status_log.Add("ERROR - Header != " + task.rx_hdr);				// eg "TWL"
                GC.KeepAlive(this);
                return false;
            }

			// Check the task reference to select processing for register bytes of interest
			switch (task.@ref)
            {
				// These 2 jobs use different reply messages with a different crc
				case DGP_TASK_REF.TEST_LINK:
					{
                        // The link reply check compares the basic sum of the first 30 bytes with
                        // the 16-bit value stored high byte first in bytes 56 and 57. For example,
                        // bytes 0x01, 0x2C give 300.
                        if (Utils.Crc_BasicSum(payload, 30) != (payload[57] + 256 * payload[56]))
                            return false;

                        // Extract the wireless link firmware version
                        string pattern = @"Wireless Link.+(V\d+\.\d+).+";
                        System.Text.RegularExpressions.Match match = Regex.Match(task.rx_data_str, pattern);

                        // One capture group makes Groups.Count 2 on any match. Group 1 is the
                        // version alone, e.g. "V1.21".
                        if (match.Success && match.Groups.Count == 2)
                        {
                            status_log.Add("Rx=" + match.Groups[0]);

                            var ver_string = match.Groups[1].Value;
                            regs.wireless_fwver_str = ver_string;

                            return true;
                        }

                        break;
                    }

				case DGP_TASK_REF.FW_VER_GET:
					{
                        // Extract the main firmware version
                        string pattern = @"DieselGuard.+(V(\d+)\..+ Build:\d+\.\d+\.\d+).+";
                        System.Text.RegularExpressions.Match match = Regex.Match(task.rx_data_str, pattern);

                        // Two capture groups make Groups.Count 3 on any match. Group 1 holds the
                        // whole version, e.g. "V5.00W Build:22.04.16", and group 2 its major
                        // number, here 5.
                        if (match.Success && match.Groups.Count == 3)
                        {
                            status_log.Add("Rx=" + match.Groups[0]);

                            var str = match.Groups[1].Value;
							regs.main_fwver_str = str;

                            var num = Convert.ToInt32(match.Groups[2].Value);
							regs.main_fwver_major = num;

                            return true;
                        }

                        break;
                    }

				// The status reply carries the register bytes with a common crc
				case DGP_TASK_REF.STATUS_GET:
					{
                        // Check CRC
                        int rx_crc = (payload[65] + 256 * payload[64]);
                        // The status reply check runs Crc16 over the first 64 bytes and compares
                        // it with bytes 64 and 65, high byte first.
                        if (utils.Crc16(task.rx_data, 64) != rx_crc)
                            return false;

                        // We have a valid looking message, so can extract the DG Status Registers
                        if (Rx_Data_Process_GCS(payload) == true)
                            return true;

                        break;
                    }

				// The remaining jobs only need the header to match
				default:
					{
						// Tasks reaching here are accepted on length and header alone. For SPO and
						// CLD, which have no reply header, any 100-byte reply passes.
						status_log.Add("Rx=" + task.rx_hdr);
						return true;
					}
			}

			// If we haven't returned till this point, then we have an error with the Rx data.
            GC.KeepAlive(this);
            return false;
        }

		/// <summary>
		/// Decodes the 64 status register bytes (a GCS reply, or the debug block) into regs. 16-bit
		/// values are high byte first, the clock bytes are BCD:
		///  0-1   gas (4000..20000 counts = 4..20 mA)     2-3   battery current (ADC counts)
		///  4     battery volts x10                       5     alternator input (0 = off)
		///  6-8   RTD1, RTD2, RTD3 (deg C)                   9-10  gas alarm high setpoint (counts)
		///  11-12 gas alarm low setpoint (counts)         13-14 engine hours (15 minute counts)
		///  15    not used                                16-17 RPM (Hz)
		///  18    not used                                19    battery level (%)
		///  20-21 AUX (V x10000)                          22    display type (0x55 IDA, 0xAA ISA)
		///  23-29 clock: sec, min, hour, day of week (1 = Monday), day, month, year
		///  30-31 ID
		///  32-43 RTD1, RTD2, RTD3 alarm low and high setpoints (deg C; 0xFFFF both = input off)
		///  44-49 RTD1, RTD2, RTD3 shutdown enable (0xAA55 true, 0x55AA false)
		///  50-55 RPM alarm low, alarm high, shutdown enable
		///  56-57 shutdown time after alternator loss (s)
		///  58-63 AUX alarm low, alarm high (V x10000), shutdown enable
		/// The statuses are worked out here, from each value against its setpoints and the clock
		/// against the PC's. Returns false for a short block or a clock that is not a date.
		/// </summary>
		bool Rx_Data_Process_GCS(byte[] data)
		{
			if (data.Length < 64)
			{
				status_log.Add("ERROR - Status registers = " + data.Length + " bytes, should be 64");
				return false;
			}

			// Gas
			regs.gas_value_cnt	= Utils.Convert_ucArray_To_Int16BE(data, 0);
			regs.gas_value_vv	= DG_Convert.Gas_Raw_to_VV(regs.gas_value_cnt);
			regs.gas_value_lel	= DG_Convert.Gas_Raw_to_Lel(regs.gas_value_cnt);
			regs.gas_sp_hi		= Utils.Convert_ucArray_To_Int16BE(data, 9);
			regs.gas_sp_lo		= Utils.Convert_ucArray_To_Int16BE(data, 11);
			regs.gas_sp_hi_vv	= DG_Convert.Gas_Raw_to_VV(regs.gas_sp_hi);
			regs.gas_sp_lo_vv	= DG_Convert.Gas_Raw_to_VV(regs.gas_sp_lo);
			// Both gas alarm levels are reached from below, the high one being the worse
			if (regs.gas_value_cnt < DGP_CONST.GAS_UNDER_RANGE_LIMIT)
				regs.gas_status = DG_STATUS_FLAG.UNDER_RANGE;				// well below 4mA, the sensor loop is broken
			else if (regs.gas_value_cnt >= regs.gas_sp_hi)
				regs.gas_status = DG_STATUS_FLAG.ALARM_HI;
			else if (regs.gas_value_cnt >= regs.gas_sp_lo)
				regs.gas_status = DG_STATUS_FLAG.ALARM_LO;
			else
				regs.gas_status = DG_STATUS_FLAG.OK;

			// Battery: charging above 0.5A is the absorption stage, below it trickle
			regs.bat_i			= DG_Convert.Bat_Raw_to_mA(Utils.Convert_ucArray_To_Int16BE(data, 2));
			regs.bat_v			= DG_Convert.Bat_Raw_to_V(data[4]);
			regs.bat_level		= data[19];
			regs.bat_in_status	= (data[5] != 0) ? DG_STATUS_FLAG.ON : DG_STATUS_FLAG.OFF;
			if (regs.bat_i > 500)
				regs.bat_charging = DG_STATUS_FLAG.CHG_ABSORPTION;
			else if (regs.bat_i > 0)
				regs.bat_charging = DG_STATUS_FLAG.CHG_TRICKLE;
			else
				regs.bat_charging = DG_STATUS_FLAG.OFF;

			// Inputs, each with its alarm setpoints and shutdown enable
			regs.rtd1_degc			= data[6];
			regs.rtd1_sp_lo			= Utils.Convert_ucArray_To_Int16BE(data, 32);
			regs.rtd1_sp_hi			= Utils.Convert_ucArray_To_Int16BE(data, 34);
			regs.rtd1_shdn_enable	= (Utils.Convert_ucArray_To_Int16BE(data, 44) == (int)DG_SHDN_ENABLE.TRUE);
			regs.rtd1_status		= Alarm_Status_Get(regs.rtd1_degc, regs.rtd1_sp_lo, regs.rtd1_sp_hi);

			regs.rtd2_degc			= data[7];
			regs.rtd2_sp_lo			= Utils.Convert_ucArray_To_Int16BE(data, 36);
			regs.rtd2_sp_hi			= Utils.Convert_ucArray_To_Int16BE(data, 38);
			regs.rtd2_shdn_enable	= (Utils.Convert_ucArray_To_Int16BE(data, 46) == (int)DG_SHDN_ENABLE.TRUE);
			regs.rtd2_status		= Alarm_Status_Get(regs.rtd2_degc, regs.rtd2_sp_lo, regs.rtd2_sp_hi);

			regs.rtd3_degc			= data[8];
			regs.rtd3_sp_lo			= Utils.Convert_ucArray_To_Int16BE(data, 40);
			regs.rtd3_sp_hi			= Utils.Convert_ucArray_To_Int16BE(data, 42);
			regs.rtd3_shdn_enable	= (Utils.Convert_ucArray_To_Int16BE(data, 48) == (int)DG_SHDN_ENABLE.TRUE);
			regs.rtd3_status		= Alarm_Status_Get(regs.rtd3_degc, regs.rtd3_sp_lo, regs.rtd3_sp_hi);

			regs.rpm_hz				= Utils.Convert_ucArray_To_Int16BE(data, 16);
			regs.rpm_sp_lo			= Utils.Convert_ucArray_To_Int16BE(data, 50);
			regs.rpm_sp_hi			= Utils.Convert_ucArray_To_Int16BE(data, 52);
			regs.rpm_shdn_enable	= (Utils.Convert_ucArray_To_Int16BE(data, 54) == (int)DG_SHDN_ENABLE.TRUE);
			regs.rpm_status			= Alarm_Status_Get(regs.rpm_hz, regs.rpm_sp_lo, regs.rpm_sp_hi);

			int aux_raw				= Utils.Convert_ucArray_To_Int16BE(data, 20);
			regs.aux_v				= DG_Convert.Aux_Raw_to_V(aux_raw);
			regs.aux_sp_lo			= Utils.Convert_ucArray_To_Int16BE(data, 58);
			regs.aux_sp_hi			= Utils.Convert_ucArray_To_Int16BE(data, 60);
			regs.aux_shdn_enable	= (Utils.Convert_ucArray_To_Int16BE(data, 62) == (int)DG_SHDN_ENABLE.TRUE);
			regs.aux_status			= Alarm_Status_Get(aux_raw, regs.aux_sp_lo, regs.aux_sp_hi);

			// Unit settings
			regs.engine_hours		= DG_Convert.EngHrs_Raw_to_Hours(Utils.Convert_ucArray_To_Int16BE(data, 13));
			regs.disp_type			= (data[22] == DG_Disp_Cfg.ISA_STAT) ? DG_DISP_TYPE.ISA : DG_DISP_TYPE.IDA;
			regs.id					= Utils.Convert_ucArray_To_Int16BE(data, 30);
			regs.shdn_alt_lost_time	= DG_Convert.Shdn_Raw_to_Min(Utils.Convert_ucArray_To_Int16BE(data, 56));

			// Clock, BCD, eg 0x25 is 25
			Func<int, int> bcd = (idx) => ((data[idx] >> 4) * 10) + (data[idx] & 0x0F);
			try
			{
				regs.rtc_date_time = new DateTime(2000 + bcd(29), bcd(28), bcd(27), bcd(25), bcd(24), bcd(23));
			}
			catch (ArgumentOutOfRangeException)
			{
				status_log.Add("ERROR - Clock registers are not a date");
				return false;
			}
			// More than a minute away from the PC's clock needs a clock sync
			if (Math.Abs((DateTime.Now - regs.rtc_date_time).TotalSeconds) > 60)
				regs.rtc_status = DG_STATUS_FLAG.RTC_ERROR_GR_60S;
			else
				regs.rtc_status = DG_STATUS_FLAG.OK;

			GC.KeepAlive(this);
			return true;
		}

		/// <summary>
		/// An input's setpoints bound its normal range: below the low one is ALARM_LO, above the
		/// high one ALARM_HI, and in range shows no status. Setpoints both at the disable code mean
		/// the input is off.
		/// </summary>
		DG_STATUS_FLAG Alarm_Status_Get(int value, int sp_lo, int sp_hi)
		{
			if ((sp_lo == DG_Input_Cfg_Item.SP_DISABLE_CODE) && (sp_hi == DG_Input_Cfg_Item.SP_DISABLE_CODE))
				return DG_STATUS_FLAG.DISABLED;
			if (value > sp_hi)
				return DG_STATUS_FLAG.ALARM_HI;
			if (value < sp_lo)
				return DG_STATUS_FLAG.ALARM_LO;
			return DG_STATUS_FLAG.OK_INVIS;
		}

		void Registers_ControlFlags_Update(DGP_Task task)
		{
			if ((task.@ref != DGP_TASK_REF.STATUS_GET) && (task.@ref != DGP_TASK_REF.FW_VER_GET))
			{
				regs.regs_stale = true;				// As soon as an action is taken that could change the status registers, due to actual changes or
													// need to re-read the version check register, then we can't rely on them until the GCS command has been executed again
			}

			switch (task.@ref)
			{
				case DGP_TASK_REF.TEST_LINK:
				{
						regs.is_dg_found = true;
					}
					break;

				case DGP_TASK_REF.UNLOCK:
					{
						regs.is_dg_unlocked = true;
						regs.unlock_consecutive_fails = 0;
					}
					break;

				case DGP_TASK_REF.LOCK:
					{
					}
					break;
					 
				case DGP_TASK_REF.FW_VER_GET:
					{
						regs.main_fw_ver_need = false;	            // Once the main process has determined the software version, don't need to re-read during each GCS cycle
					}
                    break;

                case DGP_TASK_REF.STATUS_GET:
					{
						// last_read holds the local time of the last accepted GCS reply.
						DateTime now = DateTime.Now;
                        regs.last_read = now;

                        regs.data_ok = true;
						regs.regs_read_atleast_once = true;
						regs.regs_stale = false;
					}
					break;

				case DGP_TASK_REF.GAS_AL_LO_SP_SET:
				case DGP_TASK_REF.GAS_AL_HI_SP_SET:
				case DGP_TASK_REF.RTD1_AL_LO_SP_SET:
				case DGP_TASK_REF.RTD1_AL_HI_SP_SET:
				case DGP_TASK_REF.RTD1_SHDN_SET:
				case DGP_TASK_REF.RTD2_AL_LO_SP_SET:
				case DGP_TASK_REF.RTD2_AL_HI_SP_SET:
				case DGP_TASK_REF.RTD2_SHDN_SET:
				case DGP_TASK_REF.RTD3_AL_LO_SP_SET:
				case DGP_TASK_REF.RTD3_AL_HI_SP_SET:
				case DGP_TASK_REF.RTD3_SHDN_SET:
				case DGP_TASK_REF.RPM_AL_LO_SP_SET:
				case DGP_TASK_REF.RPM_AL_HI_SP_SET:
				case DGP_TASK_REF.RPM_SHDN_SET:
				case DGP_TASK_REF.AUX_AL_LO_SP_SET:
				case DGP_TASK_REF.AUX_AL_HI_SP_SET:
				case DGP_TASK_REF.AUX_SHDN_SET:
				case DGP_TASK_REF.RTC_YEAR_SET:
				case DGP_TASK_REF.RTC_DAY_MTH_SET:
				case DGP_TASK_REF.RTC_HR_DOW_SET:
				case DGP_TASK_REF.RTC_SEC_MIN_SET:
				case DGP_TASK_REF.DISP_TYPE_SET:
				case DGP_TASK_REF.SHDN_TIME_SET:
				case DGP_TASK_REF.ID_SET:
				case DGP_TASK_REF.ALARMS_RST:
					{
						// Currently no flags needed...
						break;
					}

				// This runs after every successful SPO, including the ones at the end of the clock
				// job.
				case DGP_TASK_REF.POWER_OFF:
				{
						// When we power the DG off, can't rely on any register states since we are going to force them back to the defaults that put the DG into an off state
						regs.Init();
						break;
					}
			}

            GC.KeepAlive(this); 
        }

		public DieselGuardPort()
		{
			name = "DieselGuardPort";
			status_log = new StatusLog(name, 200);
			status_log.Add("...Idle...");

			utils = new Utils();

			// 115200 baud, 8 data bits, no parity, 1 stop bit.
			SerialDrv_Config cfg = new SerialDrv_Config(115200, "8N1", 1000, 1);
			ser_drv_mk2 = new SerialDriverMk2(name, cfg, (SD_CFG_LOCKS)0x1F);

			Jobs_Init();
		}

	void Dispose_Managed()
		{
			if (ser_drv_mk2 != null) ser_drv_mk2.Dispose();

			// Other things
			if (utils != null) utils.Dispose();
	        if (status_log != null) status_log.Dispose();

		    GC.KeepAlive(this);
	    }

		/// <summary>
		/// UNLOCK_LOCK is never a key; it resolves to LOCK or UNLOCK from the current unlocked
		/// state. For a ref not in the table this returns null and leaves job null, while
		/// Job_Execute uses job without a check.
		/// </summary>
		public DGP_Job Job_Select(DG_JOB_REF job_ref)
        {
            // A new search forgets the found state and any earlier status read.
            if (job_ref == DG_JOB_REF.FIND)
            {
                regs.is_dg_found = false;
                regs.regs_read_atleast_once = false;
            }

            if (job_ref == DG_JOB_REF.UNLOCK_LOCK)
			{
                if (regs.is_dg_unlocked == true)
                    job_ref = DG_JOB_REF.LOCK;
                else
                    job_ref = DG_JOB_REF.UNLOCK;

                // Unlocking or locking also drops the read-once mark, so the status must be read
                // again.
                regs.regs_read_atleast_once = false;
            }

			job = null;

            if (jobs.ContainsKey(job_ref) == true)
                job = jobs[job_ref];

            GC.KeepAlive(this);
            return job;
        }

		public bool Job_Execute()
		{
            // This function executes each task in a job. If any items are wrong such as the job doesn't exist, or a timeout occurs
            // then this function returns false.

            status_log.Add("");
            status_log.Add("---JOB EXECUTE---");
            status_log.Add("Job=" + job.@ref.ToString());

            var tx_data = new List<byte>();
            foreach (DGP_Task task in job.tasks)
            {
                if ( MainFwVer_Read_CheckForSkip(task) == true )
                     task.success = true;
				else if ( Lock_CheckForSkip(task) == true )
                     task.success = true;
				else
                {
                    
                    // Retries are read from the serial driver's config form for each task, so a
                    // change made there applies from the next task on.
                    int retries = ser_drv_mk2.sd_cfg_form.Config_Get().retries;
					
					int parm;
                    switch (task.tx_parm_type)
                    {
                        case DGP_PARM_TYPE.BASIC:      parm = job.tx_parms.basic;                       break;
                        case DGP_PARM_TYPE.RTC_YEAR:   parm = job.tx_parms.year;                        break;
                        case DGP_PARM_TYPE.RTC_DAY_MTH:parm = job.tx_parms.day_month;                   break;
                        case DGP_PARM_TYPE.RTC_HR_DOW: parm = job.tx_parms.hour_dow;                    break;
                        case DGP_PARM_TYPE.RTC_SEC_MIN:parm = job.tx_parms.sec_min;                     break;
                        case DGP_PARM_TYPE.SHDN_ENABLE:parm = (int)job.tx_parms.shdn_enable;                break;
                        case DGP_PARM_TYPE.SP_LO:      parm = job.tx_parms.sp_lo;                       break;
                        case DGP_PARM_TYPE.SP_HI:      parm = job.tx_parms.sp_hi;                       break;
                        default:
                            return false;
					}

					// The parameter is logged in decimal and hex. The values below only add a
					// readable tag to the log line; the bytes sent stay the same.
					var s = string.Format("Parm {0:D}/0x{0:X4}", parm);

					switch (parm)
					{
						case 0x7878:		s += "/xx";			break;
						case 0xAA00:		s += "/ISA";		break;
						case 0x5500:		s += "/IDA";		break;
						case 0xAA55:		s += "/True";		break;
						case 0x55AA:		s += "/False";		break;
					}

					status_log.Add("");
					status_log.Add("Task=" + task.@ref.ToString() + " ; Cmd=" + task.tx_hdr + " ; " + s);
                    tx_data.Clear();

                    tx_data.AddRange(Encoding.ASCII.GetBytes(task.tx_hdr));			// Convert "SEA" to 3 bytes of 'S','E','A'
                    // Each frame is the 3 ASCII header bytes followed by the 16-bit parameter.
                    tx_data.AddRange(Utils.Convert_Int16_To_ucArray(parm));

                    // Rx protocol: replies are a fixed 100 bytes long, so tell the lower level port what to wait for
                    ser_drv_mk2.rules.Rx_Terminator(100);

                    ser_drv_mk2.Port_Open();				// Open the port if isn't already open

                    // Attempts are retries + 1. With retries at 1 the frame is sent twice, with a
                    // 500 ms pause before each send. The loop ends early on the first reply that
                    // Rx_Manage accepts.
                    do
                    {
						System.Threading.Thread.Sleep(500);

						ser_drv_mk2.Tx_Data(tx_data.ToArray());

                        // Typically the Rx calls Rx_Data_Process and returns true/false
                        if (Rx_Manage(task) == true)
                        {
                            // Finally extract any flags that we need to fully process the device task
                            Registers_ControlFlags_Update(task);
                            task.success = true;
                            break;
                        }

                        if (retries != 0)
                            status_log.Add("Retrying...");

                    } while (retries-- != 0);

                    if (task.success == false)
                    {
                        if (task.@ref == DGP_TASK_REF.UNLOCK)
                        {
                            regs.unlock_consecutive_fails++;
                            // Four UNLOCK tasks in a row that each fail after all their retries
                            // raise unlock_fails_flagged and restart the count. A successful
                            // UNLOCK zeroes the count.
                            if (regs.unlock_consecutive_fails >= 4)
                            {
                                regs.unlock_consecutive_fails = 0;
                                regs.unlock_fails_flagged = true;
                            }
                        }
						// A failed task ends the job, and later tasks are not sent. The port is
						// still closed below, and IsSuccess gives the result.
						break;
                    }
				}
            }

            // The port is opened for every task but closed only once, here, after the whole job.
            ser_drv_mk2.Port_Close();
            bool success = job.IsSuccess();

            GC.KeepAlive(this);
            return success;
        }

		/// <summary>
		/// Fills the status registers from a built 64-byte block instead of a device reply. 16-bit
		/// values are stored high byte first. No length or CRC check applies, since the block goes
		/// straight to Rx_Data_Process_GCS.
		/// </summary>
		public void Debug_Status_Data_Registers()
		{		
			byte[] dg_data = new byte[64];

			dg_data[0] = (byte)(DG_Convert.Gas_VV_to_Raw(1.45F) >> 8);
			dg_data[1] = (byte)(DG_Convert.Gas_VV_to_Raw(1.45F));

			dg_data[2] = (byte)(DG_Convert.Bat_mA_to_Raw(12.6f) >> 8);
			dg_data[3] = (byte)(DG_Convert.Bat_mA_to_Raw(12.6f));

			dg_data[4] = (byte)DG_Convert.Bat_V_to_Raw(14.3f);

			dg_data[5] = 0;
			dg_data[6] = 0x35;   // '5'
			dg_data[7] = 0x56;   // 'V'
			dg_data[8] = 0x49;   // 'I'

			dg_data[9] = (byte)(DG_Convert.Gas_VV_to_Raw(1.5f) >> 8);
			dg_data[10] = (byte)(DG_Convert.Gas_VV_to_Raw(1.5f));

			dg_data[11] = (byte)(DG_Convert.Gas_VV_to_Raw(0.4f) >> 8);
			dg_data[12] = (byte)(DG_Convert.Gas_VV_to_Raw(0.4f));

			dg_data[13] = (byte)(DG_Convert.EngHrs_Hours_to_Raw(63.7F) >> 8);
			dg_data[14] = (byte)DG_Convert.EngHrs_Hours_to_Raw(63.7F);

			dg_data[15] = 0x00;
			dg_data[16] = 0x03;
			dg_data[17] = 0x19;
			dg_data[18] = 0xFE;
			dg_data[19] = 0x11;

			dg_data[20] = (byte)(DG_Convert.Aux_V_to_Raw(1.37F) >> 8);
			dg_data[21] = (byte)DG_Convert.Aux_V_to_Raw(1.37F);

			dg_data[22] = 0xAA;
			dg_data[23] = 0x15;
			dg_data[24] = 0x14;
			dg_data[25] = 0x13;
			dg_data[26] = 0x01;
			dg_data[27] = 0x17;
			dg_data[28] = 0x11;
			dg_data[29] = 0x25;
			dg_data[30] = 0x02;
			dg_data[31] = 0x3F;

			dg_data[32] = 0xFF;
			dg_data[33] = 0xFF;
			dg_data[34] = 0xFF;
			dg_data[35] = 0xFF;

			dg_data[36] = 0x00;
			dg_data[37] = 0x16;
			dg_data[38] = 0x00;
			dg_data[39] = 0x8C;

			dg_data[40] = 0xFF;
			dg_data[41] = 0xFF;
			dg_data[42] = 0xFF;
			dg_data[43] = 0xFF;

			dg_data[44] = 0x55;
			dg_data[45] = 0xAA;
			dg_data[46] = 0xAA;
			dg_data[47] = 0x55;
			dg_data[48] = 0xAA;
			dg_data[49] = 0x55;

			dg_data[50] = 0x02;
			dg_data[51] = 0x58;
			dg_data[52] = 0x03;
			dg_data[53] = 0x20;
			dg_data[54] = 0x55;
			dg_data[55] = 0xAA;
			dg_data[56] = 0x00;
			dg_data[57] = 0xB4;

			dg_data[58] = (byte)(DG_Convert.Aux_V_to_Raw(0.5f) >> 8);
			dg_data[59] = (byte)DG_Convert.Aux_V_to_Raw(0.5f);

			dg_data[60] = (byte)(DG_Convert.Aux_V_to_Raw(1.1f) >> 8);
			dg_data[61] = (byte)DG_Convert.Aux_V_to_Raw(1.1f);

			dg_data[62] = 0x55;
			dg_data[63] = 0xAA;

			regs.data_ok = Rx_Data_Process_GCS(dg_data);
			if ( regs.data_ok == false)
				MessageBox.Show("Rx_Data_Process_GCS", "ERROR", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);

			// These strings follow the same formats the version regexes capture from live replies.
			regs.wireless_fwver_str = "V1.21";
			regs.main_fwver_str = "V5.00W Build:22.04.16";
            regs.main_fwver_major = 5;
		}

		#region IDisposable Support
		/// <summary>
		/// Only managed resources are released here; Dispose(false) does nothing.
		/// </summary>
		protected virtual void Dispose(bool disposing)
		{
			if (disposing)
			{
				Dispose_Managed();
			}
		}

        public void Dispose()
		{
			Dispose(true);
			GC.SuppressFinalize(this);
		    GC.KeepAlive(this);
		}
		#endregion

		#region Optional diagnostic functions

		public void Gui_Show_SerialPort()
		{
			ser_drv_mk2.Gui_Show_Cfg();
		    GC.KeepAlive(this);
		}

		public void Gui_Show_SerialPort_Log()
		{
			ser_drv_mk2.Gui_Show_Log();
            GC.KeepAlive(this);
        }

        public void Gui_Show_Log()
        {
			status_log.Gui_Show();
		    GC.KeepAlive(this);
		}
		#endregion
	}
