/*
 * The same Modbus function numbers as ModbusUtils, under the names the model
 * (ModbusSolution.Model.VariableModel) uses.
 */
namespace ModbusSolution.HardwareAccess.Modbus
{
    /// <summary>
    /// Коды функций Modbus
    /// </summary>
    public static class ModbusFunctionCodes
    {
        public const byte ReadHoldingRegisters = ModbusUtils.ModbusReadCommandNumber;

        public const byte ReadInputRegisters = ModbusUtils.ModbusReadInputRegisters;

        public const byte WriteMultipleRegisters = ModbusUtils.ModbusWriteCommandNumber;

        public const byte WriteSingleRegister = ModbusUtils.ModbusWriteCommandNumberM370;
    }
}
