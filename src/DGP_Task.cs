/// <summary>
/// Describes one exchange within a job: the header and parameter kind to send, the header expected
/// back, the received bytes and a success flag that Reset clears.
/// </summary>
public class DGP_Task
{
    public DGP_TASK_REF @ref;
    public string tx_hdr;
    public DGP_PARM_TYPE tx_parm_type;

    public byte[] rx_data;

    public string rx_data_str;
    public string rx_hdr;
    public bool success;

    public DGP_Task(DGP_TASK_REF _ref,
       string _tx_hdr,
       DGP_PARM_TYPE _tx_parm_type,
        string _rx_hdr)
    {
        @ref = _ref;
        tx_hdr = _tx_hdr;
        tx_parm_type = _tx_parm_type;
        rx_hdr = _rx_hdr;
    }

    public void Reset()
    {
        success = false;
        rx_data = null;
    }

}
