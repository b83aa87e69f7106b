/*
 * Holds sensor discovery state and builds one-line status messages from it. Clear resets the
 * fields and empties the device list, and Devices_Allocate then appends default entries. The
 * builders that read device fields index that list directly, so their sensor_idx must lie within
 * it. Each message ends with the status enum's name in parentheses.
 */
using System;
using System.Collections.Generic;

class Esi
{
    /// <summary>
    /// Clear sets this to -1, which is outside any valid device index.
    /// </summary>
    public int used_sensor_idx;
    public bool init_is_complete;
    public string api_version;
    public List<Esi_Device> devices;
    /// <summary>
    /// Devices_Allocate leaves this unchanged, so it can differ from devices.Count.
    /// </summary>
    public int device_qty;
    public Esi()
    {
        // The list must exist before Clear runs, since Clear calls devices.Clear() on it.
        devices = new List<Esi_Device>();
        Clear();
    }

    public void Clear()
    {
        init_is_complete = false;
        api_version = "";
        devices.Clear();
        device_qty = 0;
        used_sensor_idx = -1;
    }

    /// <summary>
    /// Appends sensor_cnt default devices without clearing the list first, and a zero or negative
    /// count adds none. For example, sensor_cnt 3 adds one and decrements to 2, adds one and
    /// decrements to 1, then adds one and decrements to 0, which stops the loop.
    /// </summary>
    public void Devices_Allocate(int sensor_cnt)
    {
        if (0 < sensor_cnt)
        {
            do
            {
                devices.Add(new Esi_Device());
            } while (0 < --sensor_cnt);
        }
        GC.KeepAlive(this);
    }

    public string ApiVersion_PlusStatus(ESI_STATUS esi_status)
    {
        string output_string = "API " + api_version;
        // Enum.GetName returns null for a value ESI_STATUS does not define, and concatenation then
        // leaves empty parentheses.
        output_string += " (" + Enum.GetName(typeof(ESI_STATUS), esi_status) + ")";
        GC.KeepAlive(this);
        return output_string;
    }

    public string SensorCount_PlusStatus(ESI_STATUS esi_status)
    {
        string output_string = "Found " + device_qty + " devices";
        output_string += " (" + Enum.GetName(typeof(ESI_STATUS), esi_status) + ")";
        GC.KeepAlive(this);
        return output_string;
    }

    /// <summary>
    /// For example, index 2 with port_num 5 gives "S2 SN &lt;sn&gt;, COM5 (&lt;status&gt;)". An
    /// index outside devices throws ArgumentOutOfRangeException.
    /// </summary>
    public string SensorInfo_PlusStatus(int sensor_idx, ESI_STATUS esi_status)
    {
        string output_string = "S" + sensor_idx + " ";
        output_string += "SN " + devices[sensor_idx].sn + ", ";
        output_string += "COM" + devices[sensor_idx].port_num;
        output_string += " (" + Enum.GetName(typeof(ESI_STATUS), esi_status) + ")";
        GC.KeepAlive(this);
        return output_string;
    }

    public string PressureRange_PlusStatus(int sensor_idx, ESI_STATUS esi_status)
    {
        string output_string = "S" + sensor_idx + " ";
        // F1 keeps one decimal, so a range of 2.5 prints as "2.5 bar".
        output_string += "Range " + string.Format("{0:F1} bar", devices[sensor_idx].range);
        output_string += " (" + Enum.GetName(typeof(ESI_STATUS), esi_status) + ")";
        GC.KeepAlive(this);
        return output_string;
    }

    public string  CalDate_PlusStatus(int sensor_idx, ESI_STATUS esi_status)
    {
        string output_string = "S" + sensor_idx + " ";
        output_string += "Calibration Date " + devices[sensor_idx].cal_date;
        output_string += " (" + Enum.GetName(typeof(ESI_STATUS), esi_status) + ")";
        GC.KeepAlive(this);
        return output_string;
    }

    /// <summary>
    /// No device data is read, so sensor_idx is only printed and never checked against the list.
    /// </summary>
    public string SetGaugeDiff_PlusStatus(int sensor_idx, ESI_STATUS esi_status)
    {
        string output_string = "S" + sensor_idx + " ";
        output_string += "SetGaugeDiff = None";
        output_string += " (" + Enum.GetName(typeof(ESI_STATUS), esi_status) + ")";
        GC.KeepAlive(this);
        return output_string;
    }

    public string IsSensorAvailable_PlusStatus(int sensor_idx, ESI_STATUS esi_status)
    {
        string output_string = "S" + sensor_idx + " ";
        output_string += "IsAvailable = " + devices[sensor_idx].is_available;
        output_string += " (" + Enum.GetName(typeof(ESI_STATUS), esi_status) + ")";
        GC.KeepAlive(this);
        return output_string;
    }

    public string UseSensor_PlusStatus(int sensor_idx, ESI_STATUS esi_status)
    {
        string output_string = "S" + sensor_idx + " ";
        output_string += "UseSensor ";
        output_string += " (" + Enum.GetName(typeof(ESI_STATUS), esi_status) + ")";
        GC.KeepAlive(this);
        return output_string;
    }

    public string ReleaseSensor_PlusStatus(int sensor_idx, ESI_STATUS esi_status)
    {
        string output_string = "S" + sensor_idx + " ";
        output_string += "ReleaseSensor ";
        output_string += " (" + Enum.GetName(typeof(ESI_STATUS), esi_status) + ")";
        GC.KeepAlive(this);
        return output_string;
    }

}
