/*
 * Modbus function numbers under the names FrameTransmitterModbus and ModbusCommand use.
 */
namespace ModbusSolution.HardwareAccess.Modbus
{
    /// <summary>
    /// Константы Modbus
    /// </summary>
    public static class ModbusUtils
    {
        /// <summary>
        /// Чтение регистров хранения
        /// </summary>
        public const byte ModbusReadCommandNumber = 3;

        /// <summary>
        /// Чтение входных регистров (370)
        /// </summary>
        public const byte ModbusReadInputRegisters = 4;

        /// <summary>
        /// Запись нескольких регистров
        /// </summary>
        public const byte ModbusWriteCommandNumber = 16;

        /// <summary>
        /// Запись одного регистра (370)
        /// </summary>
        public const byte ModbusWriteCommandNumberM370 = 6;
    }
}
