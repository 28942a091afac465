/*
 * Stand-in for the exceptions of the modified NModbus library that FrameTransmitterModbus
 * (ModbusSolution.HardwareAccess.Modbus) catches: SlaveException for a device's exception reply,
 * ModbusNewException for every transport fault, with the fault inside (a TimeoutException when
 * nothing answered).
 */
namespace Modbus
{
    using System;

    /// <summary>
    /// The device answered with an exception reply; its code is in the transport's ExceptionCode.
    /// </summary>
    public class SlaveException : Exception
    {
        public SlaveException(string message) : base(message)
        {
        }
    }

    /// <summary>
    /// A transport fault (timeout, port error, damaged or foreign reply), the fault inside.
    /// </summary>
    public class ModbusNewException : Exception
    {
        public ModbusNewException(string message, Exception innerException) : base(message, innerException)
        {
        }
    }
}
