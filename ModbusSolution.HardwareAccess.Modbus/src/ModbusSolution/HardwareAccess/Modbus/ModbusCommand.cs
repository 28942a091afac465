/*
 * Holds one register request and collects its reply. Each constructor accepts only its own
 * function codes and sending modes, and the header properties are fixed once built.
 * LoadResponseFromBytes appends each block's bytes to ResponseData in call order. Value stays
 * settable so that a sender can replace it with the slice for each block being written.
 */
namespace ModbusSolution.HardwareAccess.Modbus
{
    using System;
    using System.Collections.Generic;
    using System.Diagnostics.Contracts;
    using Gets.CrosscuttingConcerns;
    using global::Modbus;

    /// <summary>
    /// Команда Modbus
    /// </summary>
    public class ModbusCommand : IModbusCommand
    {
        #region Конструкторы

        /// <summary>
        /// Инициализирует новый экземпляр класса <see cref="ModbusCommand"/>
        /// </summary>
        /// <param name="commandNumber">Номер команды</param>
        /// <param name="sendingMode">Режим посылки команды</param>
        /// <param name="registerStartAddress">Адрес регистра</param>
        /// <param name="address">Адрес устройства, с которым идет общение</param>
        public ModbusCommand(byte commandNumber, CommandSendingMode sendingMode, ushort registerStartAddress, byte countOfRegisters, byte address)
        {
            // The read constructor accepts only the two read function codes and any mode except
            // WriteVariables. Value stays null.
            Contract.Requires<ArgumentOutOfRangeException>((commandNumber == ModbusUtils.ModbusReadCommandNumber) || (commandNumber == ModbusUtils.ModbusReadInputRegisters), Localization.strInvalidCommandNumberForThisConstructor);
            Contract.Requires<ArgumentException>(sendingMode != CommandSendingMode.WriteVariables, Localization.strInvalidCommandSendingMode);

            // ResponseData starts empty and this class only appends to it. Sending the same
            // command twice therefore adds the second reply after the first.
            this.ResponseData  = new List<byte>();
            this.CommandNumber = commandNumber;
            this.SendingMode   = sendingMode;

            this.RegisterStartAddress = registerStartAddress;
            this.CountOfRegisters     = countOfRegisters;
            this.Address              = address;
        }

        /// <summary>
        /// Инициализирует новый экземпляр класса <see cref="ModbusCommand"/>
        /// </summary>
        /// <param name="commandNumber">Номер команды</param>
        /// <param name="sendingMode">Режим посылки команды</param>
        /// <param name="registerStartAddress">Адрес регистра</param>
        /// <param name="countOfRegisters">Количество регистров</param>
        /// <param name="address">Адрес устройства, с которым идет обмен информацией</param>
        /// <param name="value">Записываемое значение</param>
        public ModbusCommand(byte commandNumber, CommandSendingMode sendingMode, ushort registerStartAddress, byte countOfRegisters, byte address, byte[] value)
        {
            // The write constructor accepts only the two write function codes and the two write
            // modes. value must not be null, though it may be empty.
            Contract.Requires<ArgumentOutOfRangeException>((commandNumber == ModbusUtils.ModbusWriteCommandNumber) || (commandNumber == ModbusUtils.ModbusWriteCommandNumberM370), Localization.strInvalidCommandNumberForThisConstructor);
            Contract.Requires<ArgumentException>(sendingMode == CommandSendingMode.WriteVariables || sendingMode == CommandSendingMode.WriteVariableM370, Localization.strInvalidCommandSendingMode);
            Contract.Requires<ArgumentNullException>(value != null, Localization.strValueIsNull);

            this.ResponseData  = new List<byte>();
            this.CommandNumber = commandNumber;
            this.SendingMode   = sendingMode;
            // The array is stored by reference, so later changes made by the caller to that array
            // show through Value.
            this.Value         = value;

            this.RegisterStartAddress = registerStartAddress;
            this.CountOfRegisters     = countOfRegisters;
            this.Address              = address;
        }

        #endregion
        
        #region Свойства

        /// <summary>
        /// Gets Данные ответа
        /// </summary>
        public List<byte> ResponseData { get; private set; }

        /// <summary>
        /// Gets Номер команды
        /// </summary>
        public byte CommandNumber { get; private set; }

        /// <summary>
        /// Gets Режим отсылки команды
        /// </summary>
        public CommandSendingMode SendingMode { get; private set; }

        /// <summary>
        /// Gets Адрес регистра для записи или чтения
        /// </summary>
        public ushort RegisterStartAddress { get; private set; }

        /// <summary>
        /// Gets Количество регистров для записи или чтения
        /// </summary>
        public byte CountOfRegisters { get; private set; }
        

        /// <summary>
        /// Gets Адрес устройства, с которым идет обмен информацией
        /// </summary>
        public byte Address { get; private set; }

        /// <summary>
        /// Gets or sets Записываемое значение
        /// </summary>
        public byte[] Value { get; set; }

        #endregion

        #region Реализация IModbusCommand

        /// <summary>
        /// Загружает ответ из массива байт
        /// </summary>
        /// <param name="userData">Пользовательские данные</param>
        public virtual void LoadResponseFromBytes(byte[] userData)
        {
            Contract.Requires<ArgumentNullException>(userData != null, "userData");

            // Each call appends to the end. For three replies of six registers each (12 bytes
            // each), ResponseData ends with 36 bytes in call order.
            this.ResponseData.AddRange(userData);
        }

        #endregion
    }
}
