/*
 * Carries one request frame over the line and returns the reply frame.
 */
namespace ModbusSolution.HardwareAccess.Modbus
{
    /// <summary>
    /// Передатчик фреймов Modbus
    /// </summary>
    public interface IFrameTransmitterModbus
    {
        /// <summary>
        /// Gets or sets задержка на опросе устройств (мс), добавляемая к таймаутам
        /// </summary>
        uint TotalDelay { get; set; }

        /// <summary>
        /// Записывает фрейм по COM-порту, и возвращает результат
        /// </summary>
        /// <param name="frame">Фрейм</param>
        /// <returns>Ответный фрейм</returns>
        ModbusFrame WriteRead(ModbusFrame frame);
    }
}
