// Stand-in for the ESI pressure gauge vendor's Windows library (ESI GS4200 USB), which is not
// available here. It offers only the calls EsiUsbPort makes, for one gauge whose absolute pressure
// (in bar) is taken from the environment setting DORDATO_ESI_PRESSURE_BAR each time it is read
// (1.01325 when unset). Every call returns an ESI_STATUS value as an int. Module1's other members
// belong to MainForm and are declared in src.
using System;
using System.Globalization;

namespace dordaTo
{
    public static partial class Module1
    {
        public const string PRESSURE_SETTING = "DORDATO_ESI_PRESSURE_BAR";

        const float ATMOSPHERE_BAR = 1.01325f;
        const int SENSOR_QTY = 1;

        static readonly object esi_lock = new object();
        static bool[] sensor_in_use = new bool[SENSOR_QTY];

        public static int GetApiVersion(ref string api_version)
        {
            api_version = "stand-in 1.0";
            return (int)ESI_STATUS.SUCCESS;
        }

        public static int GetSensorCount(ref int sensor_count)
        {
            sensor_count = SENSOR_QTY;
            return (int)ESI_STATUS.SUCCESS;
        }

        public static int GetSensorInfo(int sensor_idx, ref string sn, ref int port_num)
        {
            if (!Index_IsValid(sensor_idx)) { return (int)ESI_STATUS.INVALID_INDEX; }
            sn = "SIM" + (sensor_idx + 1).ToString("D5");
            port_num = 0;
            return (int)ESI_STATUS.SUCCESS;
        }

        public static int GetPressureRange(int sensor_idx, ref float range_bar)
        {
            if (!Index_IsValid(sensor_idx)) { return (int)ESI_STATUS.INVALID_INDEX; }
            range_bar = 10.0f;
            return (int)ESI_STATUS.SUCCESS;
        }

        public static int GetCalDate(int sensor_idx, ref string cal_date)
        {
            if (!Index_IsValid(sensor_idx)) { return (int)ESI_STATUS.INVALID_INDEX; }
            cal_date = "-";
            return (int)ESI_STATUS.SUCCESS;
        }

        // No differential gauge is set: readings are of the sensor alone.
        public static int SetGaugeDiff(int sensor_idx)
        {
            return Index_IsValid(sensor_idx) ? (int)ESI_STATUS.SUCCESS : (int)ESI_STATUS.INVALID_INDEX;
        }

        public static int IsSensorAvailable(int sensor_idx, ref bool is_available)
        {
            if (!Index_IsValid(sensor_idx)) { return (int)ESI_STATUS.INVALID_INDEX; }
            lock (esi_lock) { is_available = !sensor_in_use[sensor_idx]; }
            return (int)ESI_STATUS.SUCCESS;
        }

        public static int UseSensor(int sensor_idx)
        {
            if (!Index_IsValid(sensor_idx)) { return (int)ESI_STATUS.INVALID_INDEX; }
            lock (esi_lock)
            {
                if (sensor_in_use[sensor_idx]) { return (int)ESI_STATUS.INVALID_STATE; }
                sensor_in_use[sensor_idx] = true;
            }
            return (int)ESI_STATUS.SUCCESS;
        }

        public static int ReleaseSensor(int sensor_idx)
        {
            if (!Index_IsValid(sensor_idx)) { return (int)ESI_STATUS.INVALID_INDEX; }
            lock (esi_lock)
            {
                if (!sensor_in_use[sensor_idx]) { return (int)ESI_STATUS.INVALID_STATE; }
                sensor_in_use[sensor_idx] = false;
            }
            return (int)ESI_STATUS.SUCCESS;
        }

        /// <summary>
        /// The pressure of a sensor in use, in unit (an ESI_PRESSURE_UNIT), as absolute pressure or,
        /// for ESI_GAUGE_TYPE.Gauge, above the standard atmosphere.
        /// </summary>
        public static int GetPressure(int sensor_idx, int unit, int gauge_type, ref float pressure)
        {
            if (!Index_IsValid(sensor_idx)) { return (int)ESI_STATUS.INVALID_INDEX; }
            lock (esi_lock)
            {
                if (!sensor_in_use[sensor_idx]) { return (int)ESI_STATUS.INVALID_STATE; }
            }
            float bar;
            string setting = Environment.GetEnvironmentVariable(PRESSURE_SETTING);
            if (string.IsNullOrEmpty(setting))
            {
                bar = ATMOSPHERE_BAR;
            }
            else if (!float.TryParse(setting, NumberStyles.Float, CultureInfo.InvariantCulture, out bar))
            {
                return (int)ESI_STATUS.FAIL;
            }
            if (gauge_type == (int)ESI_GAUGE_TYPE.Gauge)
            {
                bar -= ATMOSPHERE_BAR;
            }
            double factor;
            switch ((ESI_PRESSURE_UNIT)unit)
            {
                case ESI_PRESSURE_UNIT.bar:   factor = 1.0; break;
                case ESI_PRESSURE_UNIT.mbar:  factor = 1000.0; break;
                case ESI_PRESSURE_UNIT.psi:   factor = 14.503774; break;
                case ESI_PRESSURE_UNIT.MPa:   factor = 0.1; break;
                case ESI_PRESSURE_UNIT.Pa:    factor = 100000.0; break;
                case ESI_PRESSURE_UNIT.mmH2O: factor = 10197.162; break;
                case ESI_PRESSURE_UNIT.mmHg:  factor = 750.06168; break;
                case ESI_PRESSURE_UNIT.atm:   factor = 1.0 / 1.01325; break;
                case ESI_PRESSURE_UNIT.kgcm2: factor = 1.0197162; break;
                case ESI_PRESSURE_UNIT.kPa:   factor = 100.0; break;
                default: return (int)ESI_STATUS.INVALID_PARAMETER;
            }
            pressure = (float)(bar * factor);
            return (int)ESI_STATUS.SUCCESS;
        }

        // Releases every sensor still in use.
        public static void CleanUp()
        {
            lock (esi_lock)
            {
                for (int i = 0; i < SENSOR_QTY; i++) { sensor_in_use[i] = false; }
            }
        }

        static bool Index_IsValid(int sensor_idx)
        {
            return sensor_idx >= 0 && sensor_idx < SENSOR_QTY;
        }
    }
}
