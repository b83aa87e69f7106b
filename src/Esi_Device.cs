/// <summary>
/// Per-sensor record that starts as PENDING, with zero port and range, empty serial and calibration
/// strings, and not available.
/// </summary>
class Esi_Device
{
    public STATUS init_status;
    public int port_num;
    public string sn;
    public float range;
    public string cal_date;
    public bool is_available;

    public Esi_Device()
    {
        init_status = STATUS.PENDING;
        port_num = 0;
        sn = "";
        range = 0;
        cal_date = "";
        is_available = false;
    }
}
