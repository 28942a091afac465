/*
 * One Modbus request or reply: slave address, function, start address and register count as
 * big-endian byte pairs, and the data bytes (empty on a new frame). ToBytes lays a request out as
 * slave, function, start, count and, when there is data, its byte count and the data (function 16).
 */
namespace ModbusSolution.HardwareAccess.Modbus
{
    using System.Collections.Generic;

    /// <summary>
    /// Фрейм Modbus
    /// </summary>
    public class ModbusFrame
    {
        /// <summary>
        /// Инициализирует новый экземпляр класса <see cref="ModbusFrame"/>
        /// </summary>
        public ModbusFrame()
        {
            this.Data = new byte[0];
        }

        /// <summary>
        /// Gets or sets Адрес устройства
        /// </summary>
        public byte SlaveAddress { get; set; }

        /// <summary>
        /// Gets or sets Номер команды
        /// </summary>
        public byte CommandNumber { get; set; }

        /// <summary>
        /// Gets or sets Адрес первого регистра (старший байт первым)
        /// </summary>
        public byte[] RegisterStartAddress { get; set; }

        /// <summary>
        /// Gets or sets Количество регистров (старший байт первым)
        /// </summary>
        public byte[] CountOfRegisters { get; set; }

        /// <summary>
        /// Gets Количество байт данных
        /// </summary>
        public int ByteCount
        {
            get { return this.Data.Length; }
        }

        /// <summary>
        /// Gets Данные
        /// </summary>
        public byte[] Data { get; private set; }

        /// <summary>
        /// Заполняет данные фрейма
        /// </summary>
        /// <param name="data">Данные</param>
        public void FillFrameData(byte[] data)
        {
            this.Data = data;
        }

        /// <summary>
        /// Заполняет данные фрейма
        /// </summary>
        /// <param name="data">Данные</param>
        public void FillFrameData(List<byte> data)
        {
            this.Data = data.ToArray();
        }

        /// <summary>
        /// Возвращает фрейм в виде массива байт
        /// </summary>
        /// <returns>Массив байт</returns>
        public byte[] ToBytes()
        {
            List<byte> result = new List<byte> { this.SlaveAddress, this.CommandNumber };

            result.AddRange(this.RegisterStartAddress);
            result.AddRange(this.CountOfRegisters);

            if (this.Data.Length > 0)
            {
                result.Add((byte)this.Data.Length);
                result.AddRange(this.Data);
            }

            return result.ToArray();
        }
    }
}
