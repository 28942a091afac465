/*
 * Stand-in for the RTU master of the modified NModbus library, with only the members
 * FrameTransmitterModbus (ModbusSolution.HardwareAccess.Modbus) calls: functions 3 and 4 (read
 * holding or input registers), 6 (write one register) and 16 (write registers) over a SerialPort
 * the caller has opened (the master never closes it). The reply's CRC, slave address and function
 * are checked; an exception reply sets Transport.ExceptionCode and throws SlaveException; any
 * transport fault becomes a ModbusNewException holding it.
 */
namespace Modbus.Device
{
    using System;
    using System.IO;
    using System.IO.Ports;

    using Modbus.Message;

    /// <summary>
    /// Carries one request and its reply over the serial line.
    /// </summary>
    public class ModbusSerialTransport
    {
        private readonly SerialPort port;

        internal ModbusSerialTransport(SerialPort port)
        {
            this.port = port;
            this.ReadTimeout = port.ReadTimeout;
            this.WriteTimeout = port.WriteTimeout;
        }

        /// <summary>
        /// Gets or sets the time to wait for each part of a reply, ms.
        /// </summary>
        public int ReadTimeout { get; set; }

        /// <summary>
        /// Gets or sets the time to wait for the request to be written, ms.
        /// </summary>
        public int WriteTimeout { get; set; }

        /// <summary>
        /// Gets the code of the device's last exception reply.
        /// </summary>
        public byte ExceptionCode { get; private set; }

        /// <summary>
        /// Sends the PDU to the slave and returns the reply frame (CRC included).
        /// </summary>
        internal byte[] Exchange(byte slave, byte[] pdu)
        {
            byte[] reply;

            try
            {
                reply = this.transfer(slave, pdu);
            }
            catch (SystemException e)
            {
                throw new ModbusNewException(e.Message, e);
            }

            if ((reply[1] & 0x80) != 0)
            {
                this.ExceptionCode = reply[2];
                throw new SlaveException(string.Format("Slave {0}: function {1}, exception code {2}", slave, pdu[0], reply[2]));
            }

            return reply;
        }

        private byte[] transfer(byte slave, byte[] pdu)
        {
            byte[] request = RtuMessage.Frame(slave, pdu);

            this.port.DiscardInBuffer();
            this.port.WriteTimeout = this.WriteTimeout;
            this.port.ReadTimeout = this.ReadTimeout;
            this.port.Write(request, 0, request.Length);

            // slave, function and a third byte: the exception code, the byte count of a read or
            // the first byte of a write's echoed address
            byte[] reply = new byte[256];
            this.read(reply, 0, 3);

            int length;

            if ((reply[1] & 0x80) != 0)
            {
                length = 5;
            }
            else if (reply[1] == 3 || reply[1] == 4)
            {
                length = 5 + reply[2];
            }
            else
            {
                length = 8;
            }

            this.read(reply, 3, length - 3);

            if (!RtuMessage.CheckCrc(reply, length))
            {
                throw new IOException("Reply CRC is wrong");
            }

            if (reply[0] != slave || (reply[1] & 0x7F) != pdu[0])
            {
                throw new IOException(string.Format("Reply from slave {0} to function {1} does not answer the request", reply[0], reply[1]));
            }

            Array.Resize(ref reply, length);
            return reply;
        }

        private void read(byte[] buffer, int offset, int count)
        {
            while (count > 0)
            {
                int n = this.port.Read(buffer, offset, count);
                offset += n;
                count -= n;
            }
        }
    }

    /// <summary>
    /// Modbus RTU master.
    /// </summary>
    public class ModbusSerialMaster
    {
        private ModbusSerialMaster(SerialPort serialPort)
        {
            this.Transport = new ModbusSerialTransport(serialPort);
        }

        /// <summary>
        /// Gets the transport.
        /// </summary>
        public ModbusSerialTransport Transport { get; private set; }

        /// <summary>
        /// A new RTU master over the open port.
        /// </summary>
        public static ModbusSerialMaster CreateRtu(SerialPort serialPort)
        {
            return new ModbusSerialMaster(serialPort);
        }

        /// <summary>
        /// Function 3: reads <paramref name="numberOfPoints"/> registers from <paramref name="startAddress"/>.
        /// </summary>
        public ushort[] ReadHoldingRegisters(byte slaveAddress, ushort startAddress, ushort numberOfPoints)
        {
            return this.readRegisters(3, slaveAddress, startAddress, numberOfPoints);
        }

        /// <summary>
        /// Function 4: reads <paramref name="numberOfPoints"/> input registers from <paramref name="startAddress"/>.
        /// </summary>
        public ushort[] ReadInputRegisters(byte slaveAddress, ushort startAddress, ushort numberOfPoints)
        {
            return this.readRegisters(4, slaveAddress, startAddress, numberOfPoints);
        }

        /// <summary>
        /// Function 6: writes one register; returns the reply frame.
        /// </summary>
        public byte[] WriteUshortValue(byte slaveAddress, ushort registerAddress, ushort value)
        {
            return this.Transport.Exchange(slaveAddress, new byte[] { 6, (byte)(registerAddress >> 8), (byte)registerAddress, (byte)(value >> 8), (byte)value });
        }

        /// <summary>
        /// Function 16: writes the registers from <paramref name="startAddress"/>, two bytes of
        /// <paramref name="data"/> (high byte first) a register; returns the reply frame.
        /// </summary>
        public byte[] WriteMultipleBytes(byte slaveAddress, ushort startAddress, byte[] data)
        {
            byte[] pdu = new byte[6 + data.Length];
            pdu[0] = 16;
            pdu[1] = (byte)(startAddress >> 8);
            pdu[2] = (byte)startAddress;
            pdu[3] = (byte)((data.Length / 2) >> 8);
            pdu[4] = (byte)(data.Length / 2);
            pdu[5] = (byte)data.Length;
            Array.Copy(data, 0, pdu, 6, data.Length);

            return this.Transport.Exchange(slaveAddress, pdu);
        }

        private ushort[] readRegisters(byte function, byte slaveAddress, ushort startAddress, ushort numberOfPoints)
        {
            byte[] reply = this.Transport.Exchange(slaveAddress, new byte[] { function, (byte)(startAddress >> 8), (byte)startAddress, (byte)(numberOfPoints >> 8), (byte)numberOfPoints });

            ushort[] result = new ushort[reply[2] / 2];

            for (int i = 0; i < result.Length; i++)
            {
                result[i] = (ushort)((reply[3 + (2 * i)] << 8) | reply[4 + (2 * i)]);
            }

            return result;
        }
    }
}
