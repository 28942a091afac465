/*
 * Stand-in for the message layer of the modified NModbus library: Modbus RTU framing, that is the
 * slave address, the PDU (function and data) and a CRC-16 (polynomial 0xA001, start 0xFFFF), low
 * byte first. Also used by the stand-in transmitter (stubs/Transmitter).
 */
namespace Modbus.Message
{
    using System;

    /// <summary>
    /// Modbus RTU frames.
    /// </summary>
    public static class RtuMessage
    {
        /// <summary>
        /// CRC-16 of the first <paramref name="count"/> bytes.
        /// </summary>
        public static ushort Crc(byte[] data, int count)
        {
            ushort crc = 0xFFFF;

            for (int i = 0; i < count; i++)
            {
                crc ^= data[i];

                for (int bit = 0; bit < 8; bit++)
                {
                    crc = (crc & 1) != 0 ? (ushort)((crc >> 1) ^ 0xA001) : (ushort)(crc >> 1);
                }
            }

            return crc;
        }

        /// <summary>
        /// The frame: slave address, PDU and CRC.
        /// </summary>
        public static byte[] Frame(byte slave, byte[] pdu)
        {
            byte[] frame = new byte[pdu.Length + 3];
            frame[0] = slave;
            Array.Copy(pdu, 0, frame, 1, pdu.Length);
            ushort crc = Crc(frame, pdu.Length + 1);
            frame[frame.Length - 2] = (byte)(crc & 0xFF);
            frame[frame.Length - 1] = (byte)(crc >> 8);
            return frame;
        }

        /// <summary>
        /// Whether the frame's last two bytes are the CRC of the bytes before them.
        /// </summary>
        public static bool CheckCrc(byte[] frame, int length)
        {
            return length >= 4 && Crc(frame, length - 2) == (frame[length - 2] | (frame[length - 1] << 8));
        }
    }
}
