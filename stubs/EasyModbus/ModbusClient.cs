// Stand-in for the EasyModbus library (namespace EasyModbus, class ModbusClient; not served by NuGet),
// written for this project from the calls dordaTo makes (EasyModbusClient.cs): the link settings, Connect,
// Disconnect, ReadHoldingRegisters (FC03), WriteSingleRegister (FC06) and WriteMultipleRegisters (FC16).
// It is a Modbus master over TCP (MBAP header) or RTU (CRC-16) on a serial port. Mono never raises
// SerialPort.DataReceived on Linux, so RTU replies are read from the port directly, with the timeout.
// Registers come back as signed 16 bit values; failures throw (EasyModbus.Exceptions, IOException,
// TimeoutException, SocketException).
using System;
using System.IO;
using System.IO.Ports;
using System.Net.Sockets;
using EasyModbus.Exceptions;

namespace EasyModbus
{
    public class ModbusClient
    {
        // Link settings: a serial port name selects RTU, otherwise TCP to IPAddress:Port
        public string IPAddress { get; set; } = "127.0.0.1";
        public int Port { get; set; } = 502;
        public string SerialPort { get; set; }
        public int Baudrate { get; set; } = 9600;
        public Parity Parity { get; set; } = Parity.None;
        public StopBits StopBits { get; set; } = StopBits.One;
        public byte UnitIdentifier { get; set; } = 1;
        public int ConnectionTimeout { get; set; } = 1000;

        private System.IO.Ports.SerialPort serial_port;
        private TcpClient tcp_client;
        private NetworkStream tcp_stream;
        private ushort transaction_id;

        private const byte FC_READ_HOLDING_REGISTERS = 0x03;
        private const byte FC_WRITE_SINGLE_REGISTER = 0x06;
        private const byte FC_WRITE_MULTIPLE_REGISTERS = 0x10;

        public ModbusClient()
        {
        }

        // ---------------------------------------------------------------------------------------------
        // Opens the link named by the settings (an open link is closed first)
        public void Connect()
        {
            Disconnect();

            if (!string.IsNullOrEmpty(SerialPort))
            {
                serial_port = new System.IO.Ports.SerialPort(SerialPort, Baudrate, Parity, 8, StopBits);
                serial_port.ReadTimeout = ConnectionTimeout;
                serial_port.WriteTimeout = ConnectionTimeout;
                serial_port.Open();
                return;
            }

            tcp_client = new TcpClient();
            string failure = "timed out";
            try
            {
                // A non-blocking connect waited for with Poll: no thread pool thread takes part, so it
                // also works while the program's long-running workers hold all of Mono's pool threads
                // (ConnectAsync then only completes after the timeout)
                tcp_client.Client.Blocking = false;
                try { tcp_client.Client.Connect(IPAddress, Port); }
                catch (SocketException ex) when (ex.SocketErrorCode == SocketError.WouldBlock || ex.SocketErrorCode == SocketError.InProgress) { }
                if (tcp_client.Client.Poll(ConnectionTimeout * 1000, SelectMode.SelectWrite) && tcp_client.Client.Connected) failure = null;
                int error = (int)tcp_client.Client.GetSocketOption(SocketOptionLevel.Socket, SocketOptionName.Error);
                if (error != 0) failure = new SocketException(error).Message;
                tcp_client.Client.Blocking = true;
            }
            catch (SocketException ex)
            {
                failure = ex.Message;
            }
            if (failure != null)
            {
                Disconnect();
                throw new ConnectionException("Connection to " + IPAddress + ":" + Port + " failed: " + failure);
            }
            tcp_client.ReceiveTimeout = ConnectionTimeout;
            tcp_client.SendTimeout = ConnectionTimeout;
            tcp_stream = tcp_client.GetStream();
        }

        public void Disconnect()
        {
            if (serial_port != null)
            {
                if (serial_port.IsOpen) serial_port.Close();
                serial_port.Dispose();
                serial_port = null;
            }
            if (tcp_client != null)
            {
                tcp_client.Close();
                tcp_client = null;
                tcp_stream = null;
            }
        }

        // ---------------------------------------------------------------------------------------------
        // FC03: quantity registers from startingAddress, each as a signed 16 bit value
        public int[] ReadHoldingRegisters(int startingAddress, int quantity)
        {
            if (quantity < 1 || quantity > 125) throw new ArgumentOutOfRangeException("quantity", "1 to 125 registers");

            byte[] pdu = { FC_READ_HOLDING_REGISTERS, (byte)(startingAddress >> 8), (byte)startingAddress,
                           (byte)(quantity >> 8), (byte)quantity };
            byte[] reply = Transfer(pdu, 2 + (quantity * 2));

            if (reply[1] != quantity * 2) throw new ModbusException("Byte count " + reply[1] + " in reply, " + (quantity * 2) + " expected");
            int[] registers = new int[quantity];
            for (int i = 0; i < quantity; i++)
            {
                registers[i] = (short)((reply[2 + (i * 2)] << 8) | reply[3 + (i * 2)]);
            }
            return registers;
        }

        // FC06
        public void WriteSingleRegister(int startingAddress, int value)
        {
            byte[] pdu = { FC_WRITE_SINGLE_REGISTER, (byte)(startingAddress >> 8), (byte)startingAddress,
                           (byte)(value >> 8), (byte)value };
            Transfer(pdu, 5);
        }

        // FC16
        public void WriteMultipleRegisters(int startingAddress, int[] values)
        {
            if (values.Length < 1 || values.Length > 123) throw new ArgumentOutOfRangeException("values", "1 to 123 registers");

            byte[] pdu = new byte[6 + (values.Length * 2)];
            pdu[0] = FC_WRITE_MULTIPLE_REGISTERS;
            pdu[1] = (byte)(startingAddress >> 8);
            pdu[2] = (byte)startingAddress;
            pdu[3] = (byte)(values.Length >> 8);
            pdu[4] = (byte)values.Length;
            pdu[5] = (byte)(values.Length * 2);
            for (int i = 0; i < values.Length; i++)
            {
                pdu[6 + (i * 2)] = (byte)(values[i] >> 8);
                pdu[7 + (i * 2)] = (byte)values[i];
            }
            Transfer(pdu, 5);
        }

        // ---------------------------------------------------------------------------------------------
        // Sends one request PDU and returns the reply PDU (function code first). reply_len is the length
        // of a normal reply PDU; an exception reply (function code + 0x80) throws ModbusException.
        private byte[] Transfer(byte[] pdu, int reply_len)
        {
            byte[] reply;
            if (serial_port != null && serial_port.IsOpen)
            {
                reply = Rtu_Transfer(pdu, reply_len);
            }
            else if (tcp_stream != null)
            {
                reply = Tcp_Transfer(pdu);
            }
            else
            {
                throw new ConnectionException("Not connected");
            }

            if (reply[0] == (pdu[0] | 0x80))
            {
                throw new ModbusException("Exception code " + reply[1] + " (" + ExceptionCode_Text(reply[1]) + ") from slave, function code " + pdu[0]);
            }
            if (reply[0] != pdu[0] || reply.Length != reply_len)
            {
                throw new ModbusException("Unexpected reply, function code " + reply[0] + ", " + reply.Length + " bytes");
            }
            return reply;
        }

        private static string ExceptionCode_Text(int code)
        {
            switch (code)
            {
                case 1: return "Illegal function";
                case 2: return "Illegal data address";
                case 3: return "Illegal data value";
                case 4: return "Slave device failure";
                default: return "Unknown";
            }
        }

        // TCP: MBAP header (transaction id, protocol 0, length, unit id) then the PDU
        private byte[] Tcp_Transfer(byte[] pdu)
        {
            transaction_id++;
            byte[] adu = new byte[7 + pdu.Length];
            adu[0] = (byte)(transaction_id >> 8);
            adu[1] = (byte)transaction_id;
            adu[4] = (byte)((pdu.Length + 1) >> 8);
            adu[5] = (byte)(pdu.Length + 1);
            adu[6] = UnitIdentifier;
            Array.Copy(pdu, 0, adu, 7, pdu.Length);
            tcp_stream.Write(adu, 0, adu.Length);

            byte[] header = Tcp_ReadExactly(7);
            int tid = (header[0] << 8) | header[1];
            int len = (header[4] << 8) | header[5];
            if (tid != transaction_id || header[2] != 0 || header[3] != 0 || len < 2 || len > 254)
            {
                throw new ModbusException("Bad MBAP header in reply");
            }
            return Tcp_ReadExactly(len - 1);
        }

        private byte[] Tcp_ReadExactly(int count)
        {
            byte[] buf = new byte[count];
            int got = 0;
            while (got < count)
            {
                int n;
                try
                {
                    n = tcp_stream.Read(buf, got, count - got);
                }
                catch (IOException)
                {
                    throw new TimeoutException("No reply from " + IPAddress + ":" + Port + " within " + ConnectionTimeout + " ms");
                }
                if (n <= 0) throw new ConnectionException("Connection closed by " + IPAddress + ":" + Port);
                got += n;
            }
            return buf;
        }

        // RTU: slave address, PDU, CRC-16 (low byte first)
        private byte[] Rtu_Transfer(byte[] pdu, int reply_len)
        {
            byte[] adu = new byte[pdu.Length + 3];
            adu[0] = UnitIdentifier;
            Array.Copy(pdu, 0, adu, 1, pdu.Length);
            int crc = Crc16(adu, adu.Length - 2);
            adu[adu.Length - 2] = (byte)crc;
            adu[adu.Length - 1] = (byte)(crc >> 8);

            serial_port.DiscardInBuffer();
            serial_port.Write(adu, 0, adu.Length);

            // Address and function code tell how much follows: an exception reply is 5 bytes in all
            byte[] head = Rtu_ReadExactly(2);
            int rest = ((head[1] & 0x80) != 0) ? 3 : (reply_len - 1) + 2;
            byte[] tail = Rtu_ReadExactly(rest);

            byte[] frame = new byte[2 + rest];
            Array.Copy(head, frame, 2);
            Array.Copy(tail, 0, frame, 2, rest);
            int crc_rx = frame[frame.Length - 2] | (frame[frame.Length - 1] << 8);
            if (crc_rx != Crc16(frame, frame.Length - 2)) throw new CRCCheckFailedException("Response CRC check failed");
            if (frame[0] != UnitIdentifier) throw new ModbusException("Reply from slave " + frame[0] + ", " + UnitIdentifier + " expected");

            byte[] reply = new byte[frame.Length - 3];
            Array.Copy(frame, 1, reply, 0, reply.Length);
            return reply;
        }

        private byte[] Rtu_ReadExactly(int count)
        {
            byte[] buf = new byte[count];
            int got = 0;
            while (got < count)
            {
                // Throws TimeoutException after ReadTimeout ms of silence
                got += serial_port.Read(buf, got, count - got);
            }
            return buf;
        }

        // CRC-16/MODBUS (polynomial 0xA001 reflected, initial 0xFFFF)
        private static int Crc16(byte[] data, int length)
        {
            int crc = 0xFFFF;
            for (int i = 0; i < length; i++)
            {
                crc ^= data[i];
                for (int bit = 0; bit < 8; bit++)
                {
                    crc = ((crc & 1) != 0) ? ((crc >> 1) ^ 0xA001) : (crc >> 1);
                }
            }
            return crc;
        }
    }
}

namespace EasyModbus.Exceptions
{
    // Bad, missing or exception reply from the slave
    public class ModbusException : Exception
    {
        public ModbusException(string message) : base(message) { }
    }

    // RTU reply whose CRC-16 does not match
    public class CRCCheckFailedException : ModbusException
    {
        public CRCCheckFailedException(string message) : base(message) { }
    }

    // Link not open, or it could not be opened
    public class ConnectionException : ModbusException
    {
        public ConnectionException(string message) : base(message) { }
    }
}
