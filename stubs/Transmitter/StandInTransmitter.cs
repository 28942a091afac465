/*
 * Stand-in transmitter: stands in for the flow transmitters (300, 305, 360, 370, 390) on their
 * serial line. A Modbus RTU slave on a pseudo-terminal that serves one or more device addresses,
 * each with one register space loaded from a register file ("<register> <value>" a line, decimal or
 * 0x hex, '#' starts a comment). It answers functions 3 and 4 from those registers and functions 6
 * and 16 into them; a register the file does not list reads 0, one past the highest the file lists
 * gets exception 2, a wrong count exception 3 and another function exception 1. A request with a
 * bad CRC or for another address gets no answer, as on a real line.
 */
namespace TransmitterStandIn
{
    using System;
    using System.Collections.Generic;
    using System.Globalization;
    using System.IO;
    using System.Linq;
    using System.Threading;

    using Modbus.Message;

    /// <summary>
    /// Serves the devices on a pseudo-terminal reached at the line's path until disposed.
    /// </summary>
    public sealed class StandInTransmitter : IDisposable
    {
        private readonly PseudoTerminal line;

        private readonly Thread server;

        private volatile bool stopping;

        /// <summary>
        /// Starts serving at <paramref name="linePath"/> (a symbolic link to the pseudo-terminal).
        /// </summary>
        /// <param name="linePath">Path the program opens as its serial port</param>
        /// <param name="devices">"&lt;address&gt;=&lt;register-file&gt;" for each device</param>
        public StandInTransmitter(string linePath, params string[] devices)
        {
            this.Registers = new Dictionary<byte, ushort[]>();

            foreach (string device in devices)
            {
                int separator = device.IndexOf('=');
                this.Registers.Add(byte.Parse(device.Substring(0, separator), CultureInfo.InvariantCulture), load(device.Substring(separator + 1)));
            }

            this.line = new PseudoTerminal(linePath);
            this.server = new Thread(this.serve) { IsBackground = true, Name = "stand-in transmitter" };
            this.server.Start();
        }

        /// <summary>
        /// Gets the register space of each device address.
        /// </summary>
        public Dictionary<byte, ushort[]> Registers { get; private set; }

        /// <summary>
        /// Stops serving and removes the pseudo-terminal and its link.
        /// </summary>
        public void Dispose()
        {
            this.stopping = true;
            this.server.Join();
            this.line.Dispose();
        }

        private static ushort[] load(string path)
        {
            Dictionary<ushort, ushort> values = new Dictionary<ushort, ushort>();

            foreach (string text in File.ReadAllLines(path))
            {
                string[] parts = text.Split('#')[0].Split((char[])null, StringSplitOptions.RemoveEmptyEntries);

                if (parts.Length == 0)
                {
                    continue;
                }

                if (parts.Length != 2)
                {
                    throw new FormatException(string.Format("{0}: not \"<register> <value>\": {1}", path, text));
                }

                values[checked((ushort)number(parts[0]))] = checked((ushort)number(parts[1]));
            }

            ushort[] registers = new ushort[values.Count == 0 ? 0 : values.Keys.Max() + 1];

            foreach (KeyValuePair<ushort, ushort> value in values)
            {
                registers[value.Key] = value.Value;
            }

            return registers;
        }

        private static uint number(string text)
        {
            return text.StartsWith("0x", StringComparison.OrdinalIgnoreCase)
                ? uint.Parse(text.Substring(2), NumberStyles.AllowHexSpecifier, CultureInfo.InvariantCulture)
                : uint.Parse(text, CultureInfo.InvariantCulture);
        }

        private void serve()
        {
            byte[] frame = new byte[512], chunk = new byte[256];
            int count = 0;

            while (!this.stopping)
            {
                int read = this.line.Read(chunk, 50);

                // a pause ends a frame: a broken one is dropped
                if (read == 0 || count + read > frame.Length)
                {
                    count = 0;
                    continue;
                }

                Array.Copy(chunk, 0, frame, count, read);
                count += read;

                // functions other than 16 have 8-byte requests; 16 carries its byte count at [6]
                int length = count < 2 ? 0 : frame[1] != 16 ? 8 : count < 7 ? 0 : 9 + frame[6];

                if (length == 0 || count < length)
                {
                    continue;
                }

                ushort[] registers;

                if (RtuMessage.CheckCrc(frame, length) && this.Registers.TryGetValue(frame[0], out registers))
                {
                    this.line.Write(RtuMessage.Frame(frame[0], answer(registers, frame)));
                }

                count = 0;
            }
        }

        private static byte[] answer(ushort[] registers, byte[] request)
        {
            byte function = request[1];
            int start = (request[2] << 8) | request[3];
            int count = function == 6 ? 1 : (request[4] << 8) | request[5];

            if (function != 3 && function != 4 && function != 6 && function != 16)
            {
                return new byte[] { (byte)(function | 0x80), 1 };
            }

            if (count < 1 || count > 125 || (function == 16 && request[6] != count * 2))
            {
                return new byte[] { (byte)(function | 0x80), 3 };
            }

            if (start + count > registers.Length)
            {
                return new byte[] { (byte)(function | 0x80), 2 };
            }

            if (function == 3 || function == 4)
            {
                byte[] reply = new byte[2 + (count * 2)];
                reply[0] = function;
                reply[1] = (byte)(count * 2);

                for (int i = 0; i < count; i++)
                {
                    reply[2 + (i * 2)] = (byte)(registers[start + i] >> 8);
                    reply[3 + (i * 2)] = (byte)registers[start + i];
                }

                return reply;
            }

            for (int i = 0; i < count; i++)
            {
                // function 6 has its value at [4..5], function 16 its data from [7]
                int at = function == 6 ? 4 : 7 + (i * 2);
                registers[start + i] = (ushort)((request[at] << 8) | request[at + 1]);
            }

            // both writes echo the address and the value or count
            return new byte[] { function, request[2], request[3], request[4], request[5] };
        }
    }
}
