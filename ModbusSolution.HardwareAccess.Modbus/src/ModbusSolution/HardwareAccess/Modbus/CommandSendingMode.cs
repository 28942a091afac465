/*
 * How CommandSenderModbus.Send splits a command into frames. The model
 * (ModbusSolution.Model.VariableModel) names the same modes otherwise; those names are aliases of
 * the modes Send handles.
 */
namespace ModbusSolution.HardwareAccess.Modbus
{
    /// <summary>
    /// Режим посылки команды
    /// </summary>
    public enum CommandSendingMode
    {
        /// <summary>
        /// Чтение заданного диапазона блоками по 6 регистров
        /// </summary>
        ReadVariables,

        /// <summary>
        /// Чтение динамических переменных (0x10..0x21)
        /// </summary>
        ReadDynamicVariables,

        /// <summary>
        /// Чтение всей карты регистров (0x00..0x4B)
        /// </summary>
        ReadAllVariables,

        /// <summary>
        /// Чтение идентификационных данных (0x00..0x0B)
        /// </summary>
        ReadIdentifyVariables,

        /// <summary>
        /// Запись блоками по 6 регистров
        /// </summary>
        WriteVariables,

        /// <summary>
        /// Запись переменной 370
        /// </summary>
        WriteVariableM370,

        /// <summary>
        /// Чтение входных регистров 370 одним запросом
        /// </summary>
        ReadInputRegisterM370,

        /// <summary>
        /// Чтение модели 360 (регистр 0x44C)
        /// </summary>
        ReadIdentifyDeviceModelM360,

        // Имена режимов в модели (Transmitter, TransmitterManager)
        AllRegisters = ReadAllVariables,

        SingleRegister = ReadVariables,

        MultipleRegisters = ReadDynamicVariables,

        MultipleRegistersWithCatching = ReadInputRegisterM370,

        MultipleRegistersAndCheck = WriteVariables,

        ByTypeName = ReadIdentifyVariables,

        ByNumber = ReadVariables,

        ByAddress = ReadIdentifyDeviceModelM360,
    }
}
