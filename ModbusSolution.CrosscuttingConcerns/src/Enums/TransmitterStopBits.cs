using System.Diagnostics.CodeAnalysis;

namespace ModbusSolution.CrosscuttingConcerns.Enums
{
    /// <summary>
    /// Defines modbus names stop bits of transmitter type enum.
    /// </summary>
    public enum TransmitterStopBits
    {
        /// <summary>
        /// 1 stop bit.
        /// </summary>
        One = 0,

        /// <summary>
        /// 2 stop bits.
        /// </summary>
        Two = 1,
    }
}
