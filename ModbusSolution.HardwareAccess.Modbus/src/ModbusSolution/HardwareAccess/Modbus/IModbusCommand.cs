/*
 * The register request that CommandSenderModbus sends: header fields, the value to write and the
 * reply bytes collected block by block.
 */
namespace ModbusSolution.HardwareAccess.Modbus
{
    using System.Collections.Generic;

    /// <summary>
    /// Команда Modbus
    /// </summary>
    public interface IModbusCommand
    {
        /// <summary>
        /// Gets Режим отсылки команды
        /// </summary>
        CommandSendingMode SendingMode { get; }

        /// <summary>
        /// Gets Адрес регистра для записи или чтения
        /// </summary>
        ushort RegisterStartAddress { get; }

        /// <summary>
        /// Gets Количество регистров для записи или чтения
        /// </summary>
        byte CountOfRegisters { get; }

        /// <summary>
        /// Gets Номер команды
        /// </summary>
        byte CommandNumber { get; }

        /// <summary>
        /// Gets Адрес устройства, с которым идет обмен информацией
        /// </summary>
        byte Address { get; }

        /// <summary>
        /// Gets or sets Записываемое значение
        /// </summary>
        byte[] Value { get; set; }

        /// <summary>
        /// Gets Данные ответа
        /// </summary>
        List<byte> ResponseData { get; }

        /// <summary>
        /// Загружает ответ из массива байт
        /// </summary>
        /// <param name="userData">Пользовательские данные</param>
        void LoadResponseFromBytes(byte[] userData);
    }
}
