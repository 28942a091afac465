using System.Diagnostics.CodeAnalysis;

namespace ModbusSolution.CrosscuttingConcerns.Enums
{
    /// <summary>
    /// Defines parity types.
    /// </summary>
    public enum ParityEnum
    {
        /// <summary>
        /// Even parity
        /// </summary>
        Even = 2,

        /// <summary>
        /// No parity
        /// </summary>
        None = 0,

        /// <summary>
        /// Odd parity
        /// </summary>
        Odd = 1,
    }
}
