using System.Diagnostics.CodeAnalysis;

namespace ModbusSolution.CrosscuttingConcerns.Enums
{
    /// <summary>
    /// Defines exchange speed values.
    /// </summary>
    [SuppressMessage("Microsoft.Design", "CA1008:EnumsShouldHaveZeroValue")]
    public enum ExchangeSpeed
    {
        /// <summary>
        /// 300 bits per second
        /// </summary>
        Speed300 = 300,

        /// <summary>
        /// 600 bits per second
        /// </summary>
        Speed600 = 600,

        /// <summary>
        /// 1200 bits per second
        /// </summary>
        Speed1200 = 1200,

        /// <summary>
        /// 2400 bits per second
        /// </summary>
        Speed2400 = 2400,

        /// <summary>
        /// 4800 bits per second
        /// </summary>
        Speed4800 = 4800,

        /// <summary>
        /// 9600 bits per second
        /// </summary>
        Speed9600 = 9600,

        /// <summary>
        /// 14400 bits per second
        /// </summary>
        Speed14400 = 14400,

        /// <summary>
        /// 19200 bits per second
        /// </summary>
        Speed19200 = 19200,

        /// <summary>
        /// 38400 bits per second
        /// </summary>
        Speed38400 = 38400,

        /// <summary>
        /// 57600 bits per second
        /// </summary>
        Speed57600 = 57600,

        /// <summary>
        /// 115200 bits per second
        /// </summary>
        Speed115200 = 115200,
    }
}
