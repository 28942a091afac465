using System.Diagnostics.CodeAnalysis;

namespace ModbusSolution.CrosscuttingConcerns.Enums
{
    /// <summary>
    /// Defines modbus names parity of transmitter type enum.
    /// </summary>
    public enum TransmitterParity
    {
        /// <summary>
        /// No parity.
        /// </summary>
        None = 0,

        /// <summary>
        /// Even parity.
        /// </summary>
        Even = 1,

        /// <summary>
        /// Odd parity.
        /// </summary>
        Odd = 2,
    }
}
