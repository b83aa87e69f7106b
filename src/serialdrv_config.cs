/*
 * Plain holder for serial-port and slave-addressing settings; nothing here parses bit_protocol or
 * opens a port. Only the parameterless constructor sets comport, so the other two leave it null.
 * No constructor sets parity or stop_bits, which keep their enums' zero values.
 */
using System.Windows.Forms;

using System.Runtime.Serialization.Json;

using System.Management;
using System.IO.Ports;

using System.Xml.Serialization;
using System.Data.SqlClient;


public class SerialDrv_Config
{

	public SerialDrv_Config(int _baudrate, string _bit_protocol, int _slave_addr, int _timeout_ms, int _retries)
	{
		this.baudrate = _baudrate;
		this.bit_protocol = _bit_protocol;
		this.slave_addr = _slave_addr;
		this.timeout_ms = _timeout_ms;
		this.retries = _retries;
	}
	public SerialDrv_Config(int _baudrate, string _bit_protocol,  int _timeout_ms, int _retries)
	{
		this.baudrate = _baudrate;
		this.bit_protocol = _bit_protocol;
		// When this overload is used, the slave address defaults to 1.
		slave_addr = 1;
		this.timeout_ms = _timeout_ms;
		this.retries = _retries;
	}
	public SerialDrv_Config()
	{
		this.comport = "COM1";
		this.baudrate = 9600;
		this.bit_protocol = "8N1";
		slave_addr = 1;
		this.timeout_ms = 1000;
		this.retries = 0;
	}

	public string comport;
	public int baudrate;
	public string bit_protocol;
	public Parity parity;
	public StopBits stop_bits;
	public int slave_addr;
	public int timeout_ms,retries;
}
