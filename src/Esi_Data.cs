/// <summary>
/// Add_Pressure feeds each sample into an Ave_Window of size 8 and stores its ave as pressure.
/// Start, Stop and Clear each reset the error count, the pressure and the window, and leave
/// unit_str and init_is_complete unchanged.
/// </summary>
public class Esi_Data
{
    public bool init_is_complete;
    public int read_error_cnt;
    public float pressure;
    public string unit_str;
    private Ave_Window win_ave;

    public Esi_Data()
    {
        Clear();
    }

    public void Add_Pressure(float _pressure)
    {
        win_ave.Add(_pressure);
        pressure = win_ave.ave;
    }

    public void Start()
    {
        Clear();
    }

    public void Stop()
    {
        Clear();
    }

    public void Clear()
    {
        read_error_cnt = 0;
        win_ave = new Ave_Window(8);
        pressure = 0;
    }
}
