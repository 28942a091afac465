/*
 * Hardware access (ModbusSolution.HardwareAccess.Modbus) as the model joins it: CommandSenderModbus
 * over FrameTransmitterModbus on a SerialPort opened on the stand-in transmitter's pseudo-terminal.
 */
namespace ModbusSolution.Tests.HardwareAccess
{
    using System;
    using System.IO;
    using System.IO.Ports;
    using System.Linq;

    using Microsoft.VisualStudio.TestTools.UnitTesting;

    using ModbusSolution.CrosscuttingConcerns;
    using ModbusSolution.HardwareAccess.Modbus;

    using TransmitterStandIn;

    /// <summary>
    /// Start gives each test its own register file, StandInTransmitter and SerialPort. Stop
    /// releases them in the order port, transmitter, then file.
    /// </summary>
    [TestClass]
    public class CommandSenderModbusTest
    {
        private string registerFile;

        private StandInTransmitter transmitter;

        private SerialPort port;

        [TestInitialize]
        public void Start()
        {
            // device 1: register n holds 0x0100 + n, up to register 0x14
            this.registerFile = Path.GetTempFileName();
            // Each line is "address value" in decimal, so register 5 holds 261 (0x0105): high byte
            // 1, low byte 5.
            File.WriteAllLines(this.registerFile, Enumerable.Range(0, 0x15).Select(n => n + " " + (0x100 + n)));
            string linePath = Path.Combine(Path.GetTempPath(), "ttyHw" + Guid.NewGuid().ToString("N"));
            this.transmitter = new StandInTransmitter(linePath, "1=" + this.registerFile);
            this.port = new SerialPort(linePath, 9600);
        }

        [TestCleanup]
        public void Stop()
        {
            this.port.Dispose();
            this.transmitter.Dispose();
            File.Delete(this.registerFile);
        }

        [TestMethod]
        public void ReadOfMoreThanSixRegistersComesBackInAddressOrder()
        {
            // Reads 14 registers from address 2 of device 1 in SingleRegister mode. The result
            // must still come back in address order.
            IModbusCommand command = this.send(new ModbusCommand(ModbusFunctionCodes.ReadHoldingRegisters, CommandSendingMode.SingleRegister, 2, 14, 1));

            // Two bytes per register, high byte first: register n gives 0x01 then n, so registers
            // 2 to 15 give 01 02 01 03 … 01 0F.
            CollectionAssert.AreEqual(Enumerable.Range(2, 14).SelectMany(n => new[] { (byte)1, (byte)n }).ToList(), command.ResponseData);
        }

        [TestMethod]
        public void WritesLandInTheRegisters()
        {
            // Writes 8 registers from address 3 with bytes 0 to 15. Each byte pair forms a
            // high-first word, so register 3+n gets 2n·256 + 2n+1, which is 0x0202·n + 1.
            this.send(new ModbusCommand(ModbusFunctionCodes.WriteMultipleRegisters, CommandSendingMode.MultipleRegistersAndCheck, 3, 8, 1, Enumerable.Range(0, 16).Select(n => (byte)n).ToArray()));
            // A single-register write at 0x14, the highest address the register file lists, with
            // bytes AB CD.
            this.send(new ModbusCommand(ModbusFunctionCodes.WriteSingleRegister, CommandSendingMode.MultipleRegistersAndCheck, 0x14, 1, 1, new byte[] { 0xAB, 0xCD }));

            // Reads the StandInTransmitter's own register table for device 1, so the check does
            // not depend on a read through the sender.
            CollectionAssert.AreEqual(Enumerable.Range(0, 8).Select(n => (ushort)(0x0202 * n + 1)).ToArray(), this.transmitter.Registers[1].Skip(3).Take(8).ToArray());
            Assert.AreEqual(0xABCD, this.transmitter.Registers[1][0x14]);
        }

        [TestMethod]
        public void SilentAddressFailsWithRetryMarkButNotInTheSearch()
        {
            // Device 7 has no register file, so nothing answers. The Data entry keyed true must be
            // true, the mark this test's name calls the retry mark.
            HardwareException e = Assert.ThrowsExactly<HardwareException>(() => this.send(new ModbusCommand(3, CommandSendingMode.ByNumber, 0, 1, 7)));
            Assert.AreEqual(true, e.Data[true]);

            // With the search flag set, the same silence ends without an exception and leaves
            // ResponseData empty.
            Assert.AreEqual(0, this.send(new ModbusCommand(3, CommandSendingMode.ByNumber, 0, 1, 7), true).ResponseData.Count);
        }

        [TestMethod]
        public void DeviceExceptionBecomesTheHardwareExceptionItsCodeNames()
        {
            // register 0x15 lies past the highest one the file lists: exception code 2
            HardwareException e = Assert.ThrowsExactly<HardwareException>(() => this.send(new ModbusCommand(3, CommandSendingMode.SingleRegister, 0x14, 2, 1)));

            // The message is ModbusDictionary's text for exception code 2, and the same retry
            // entry is set as for silence.
            Assert.AreEqual(ModbusDictionary.ErrorCode[2], e.Message);
            Assert.AreEqual(true, e.Data[true]);
        }

        private IModbusCommand send(IModbusCommand command, bool isDeviceSearcher = false)
        {
            // Builds a fresh sender and frame transmitter on the shared port for each call.
            // Between calls only the search flag changes.
            new CommandSenderModbus(new FrameTransmitterModbus(this.port, isDeviceSearcher, new LoggerMock()), new ThreadResource()).Send(command);
            return command;
        }
    }
}
