/*
 * Carries one Modbus request over the serial port and returns a reply frame. WriteRead checks the
 * function code, holds this resource's lock, opens the port on first use and passes the frame to
 * writeRead. writeRead decodes the big-endian start address and count and picks timeouts. It then
 * issues a holding- or input-register read, a single-value write or a multi-byte write through an RTU master
 * built on the port. Read data comes back as big-endian bytes; writes return only the header.
 * Device exception codes and transport faults become HardwareException, and a Data entry keyed
 * true marks those worth retrying.
 */
namespace ModbusSolution.HardwareAccess.Modbus
{
    using System;
    using System.Collections.Generic;
    using System.Diagnostics;
    using System.Diagnostics.Contracts;
    using System.IO.Ports;
    using System.Linq;

    using Gets.CrosscuttingConcerns;

    using global::Modbus;
    using global::Modbus.Device;
    using global::Modbus.Message;

    using ModbusSolution.CrosscuttingConcerns;

    /// <summary>
    /// Передатчик фреймов Modbus
    /// </summary>
    public class FrameTransmitterModbus : Resource, IFrameTransmitterModbus
    {
        /// <summary>
        /// Сообщение для логирования данных, посылаемых по UART-интерфейсу
        /// </summary>
        private readonly ILogger logger;

        /// <summary>
        /// COM-порт, через который идет связь
        /// </summary>
        private readonly SerialPort serialPort;

        /// <summary>
        /// Определяет является ли устройство генератором опроса устройств
        /// </summary>
        private readonly bool isDeviceSearcher;

        /// <summary>
        /// Инициализирует новый экземпляр класса <see cref="FrameTransmitterModbus"/>
        /// </summary>
        /// <param name="serialPort">COM-порт</param>
        /// <param name="isDeviceSearcher">Является ли генератором опроса устройств</param>
        /// <param name="logger">Логгер</param>
        public FrameTransmitterModbus(SerialPort serialPort, bool isDeviceSearcher, ILogger logger) : base(logger)
        {
            this.serialPort = serialPort;
            this.isDeviceSearcher = isDeviceSearcher;
            this.logger = logger;
        }

        /// <summary>
        /// Gets or sets задержка на опроссе устройств
        /// </summary>
        public uint TotalDelay { get; set; }

        /// <summary>
        /// Записывает фрейм по COM-порту, и возвращает результат
        /// </summary>
        /// <param name="frame">Фрейм</param>
        /// <returns>Ответный фрейм</returns>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("StyleCop.CSharp.MaintainabilityRules", "SA1409:RemoveUnnecessaryCode", Justification = "Reviewed. Suppression is OK here.")]
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0", Justification = "A Code Contract is used")]
        public ModbusFrame WriteRead(ModbusFrame frame)
        {
            Contract.Requires<ArgumentException>(
                (frame.CommandNumber == ModbusUtils.ModbusReadCommandNumber) ||    // Only for Selroren 300PR and 305PR
                (frame.CommandNumber == ModbusUtils.ModbusReadInputRegisters) ||   // Only for Selroren 370
                (frame.CommandNumber == ModbusUtils.ModbusWriteCommandNumber) ||   // Only for Selroren 300PR and 305PR
                (frame.CommandNumber == ModbusUtils.ModbusWriteCommandNumberM370), // Only for Selroren 370
                "Wrong command number");
            
            // захватываем ресурс
            this.Lock();

            ModbusFrame result;

            try
            {
                // Открытие COM-порта если нет
                if (!this.serialPort.IsOpen)
                {
                    try
                    {
                        // The port is opened on first use and left open after the call. A failure
                        // to open becomes a HardwareException naming the port.
                        this.serialPort.Open();
                    }
                    catch (SystemException)
                    {
                        // The true-to-true Data entry is the same retry marker that
                        // analyzeErrorCode adds for recoverable device codes.
                        throw new HardwareException(string.Format(Localization.strFailedToOpenComPort, this.serialPort.PortName)) { Data = { { true, true } } };
                    }
                }

                result = this.writeRead(frame);
            }
            finally
            {
                // освобождаем ресурс
                this.Release();
            }

            return result;
        }

        /// <summary>
        /// Записывает фрейм по COM-порту, и возвращает результат
        /// </summary>
        /// <param name="frameToSend">Фрейм</param>
        /// <returns>Ответный фрейм</returns>
        private ModbusFrame writeRead(ModbusFrame frameToSend)
        {
            // The frame is serialized before the in-place reversals below, so the logged request
            // shows it as built.
            byte[] FrameToSendBytes = frameToSend.ToBytes();

            ModbusFrame result        = new ModbusFrame();

            byte[] CountByteArray    = frameToSend.CountOfRegisters;

            // The count pair is big-endian, and reversing it lets BitConverter read it on a
            // little-endian machine. For example, {0x00, 0x06} becomes {0x06, 0x00} and reads as
            // 6.
            Array.Reverse(CountByteArray);

            ushort count = BitConverter.ToUInt16(CountByteArray, 0);

            byte[] StartAddrByteArray = frameToSend.RegisterStartAddress;

            // The start address pair is decoded the same way. For example, {0x01, 0x2C} reads as
            // 0x012C, which is 300.
            Array.Reverse(StartAddrByteArray);

            ushort startAddress = BitConverter.ToUInt16(StartAddrByteArray, 0);

            // These are base timeouts in milliseconds. The delay chosen below is added to each.
            int readTimeout = 200;

            int writeTimeout = 450;

            int delay;

            if (this.isDeviceSearcher)
            {
                // In the device-search role the delay is fixed. This gives a read timeout of 332
                // ms, or 582 ms for writes.
                delay = 132;
            }
            else
            {
                // Convert.ToInt32 throws OverflowException if TotalDelay exceeds int.MaxValue.
                delay = Convert.ToInt32(this.TotalDelay);
            }

            // A new RTU master is created over the shared port for every frame.
            global::Modbus.Device.ModbusSerialMaster master = (global::Modbus.Device.ModbusSerialMaster)ModbusSerialMaster.CreateRtu(serialPort);

            try
            {
                // если команда на чтение
                if (frameToSend.CommandNumber == ModbusUtils.ModbusReadCommandNumber ||
                    frameToSend.CommandNumber == ModbusUtils.ModbusReadInputRegisters)
                {
                    // задаем таймаут
                    master.Transport.ReadTimeout = readTimeout + delay;

                    try
                    {
                        // The header is copied before the request. A device exception code of 0 or
                        // 5, swallowed below, therefore still returns a frame with a header but no
                        // data.
                        result.SlaveAddress = frameToSend.SlaveAddress;
                        result.CommandNumber = frameToSend.CommandNumber;
                        result.RegisterStartAddress = frameToSend.RegisterStartAddress;
                        result.CountOfRegisters = frameToSend.CountOfRegisters;

                        // отсылаем запрос и получаем ответ
                        ushort[] readRes = frameToSend.CommandNumber == ModbusUtils.ModbusReadInputRegisters
                            ? master.ReadInputRegisters(frameToSend.SlaveAddress, startAddress, count)
                            : master.ReadHoldingRegisters(frameToSend.SlaveAddress, startAddress, count);

                        byte[] readResByte;

                        List<byte> tmpByteArray = new List<byte>();

                        for (int i = 0; i < readRes.Length; i++)
                        {
                            // Each register becomes two bytes, high byte first. On a little-endian
                            // machine, 0x1234 gives {0x34, 0x12} from GetBytes, which is reversed
                            // to {0x12, 0x34}.
                            readResByte = BitConverter.GetBytes(readRes[i]);

                            Array.Reverse(readResByte);

                            tmpByteArray.AddRange(readResByte);
                        }

                        result.FillFrameData(tmpByteArray.ToArray());

                        // Builds hex dumps for the debug log; for example, bytes 1 and 3 become
                        // "01 03".
                        string req = string.Join(" ", FrameToSendBytes.Select(b => string.Format("{0:X2}", b)));

                        string resp = string.Join(" ", tmpByteArray.Select(b => string.Format("{0:X2}", b)));

                        this.logger.Debug(string.Format("Запрос на чтение: {0}", req));
                        this.logger.Debug(string.Format("Ответ: {0}", resp));
                    }
                    catch (SlaveException)
                    {
                        // The device's exception code is read from the transport after the
                        // SlaveException.
                        byte errorCode = master.Transport.ExceptionCode;

                        switch (errorCode)
                        {
                            // Codes 0 and 5 are swallowed, and the frame built so far is returned.
                            // Any other code goes to analyzeErrorCode, which always throws.
                            case 0:
                                break;

                            case 5:
                                break;

                            default:
                                this.analyzeErrorCode(errorCode);

                                break;
                        }
                    }
                }
                else
                {
                    // Таймаут записи
                    master.Transport.WriteTimeout = writeTimeout + delay;

                    // Таймаут чтения
                    master.Transport.ReadTimeout = writeTimeout + delay;

                    // The list's size is set only as capacity. It is filled from one of the two
                    // sources below.
                    List<byte> list = new List<byte>((int)frameToSend.ByteCount);

                    if (frameToSend.CommandNumber == ModbusUtils.ModbusWriteCommandNumberM370)
                    {
                        // For the single-value write, the payload is the first ByteCount bytes of
                        // the frame's Data.
                        list.AddRange(frameToSend.Data);

                        list = list.GetRange(0, (int)frameToSend.ByteCount);
                    }
                    else
                    {
                        // For the multi-byte write, the payload is ByteCount bytes taken from
                        // offset 7 of the serialized request.
                        list.AddRange(FrameToSendBytes);

                        list = list.GetRange(7, (int)frameToSend.ByteCount);
                    }

                    try
                    {
                        byte[] responseByteArray;

                        // Используем функцию отправки в зависимости от кода команды
                        if (frameToSend.CommandNumber == ModbusUtils.ModbusWriteCommandNumberM370)
                        {
                            // The payload is reversed and read as one ushort, so a two-byte
                            // payload {0x01, 0x02} gives 0x0102. At least two bytes are needed.
                            byte[] resByteWrite = list.ToArray();

                            Array.Reverse(resByteWrite);

                            ushort writeValue = BitConverter.ToUInt16(resByteWrite, 0);

                            responseByteArray = master.WriteUshortValue(frameToSend.SlaveAddress, startAddress, writeValue);
                        }
                        else
                        {
                            responseByteArray = master.WriteMultipleBytes(frameToSend.SlaveAddress, startAddress, list.ToArray());
                        }

                        // On writes the header is copied only after the call returns. A swallowed
                        // exception code therefore returns a frame without it.
                        result.SlaveAddress = frameToSend.SlaveAddress;

                        result.CommandNumber = frameToSend.CommandNumber;

                        result.RegisterStartAddress = frameToSend.RegisterStartAddress;

                        result.CountOfRegisters = frameToSend.CountOfRegisters;

                        string req = string.Join(" ", FrameToSendBytes.Select(b => string.Format("{0:X2}", b)));

                        string resp = string.Join(" ", responseByteArray.Select(b => string.Format("{0:X2}", b)));

                        this.logger.Debug(string.Format("Запрос на запись: {0}", req));
                        this.logger.Debug(string.Format("Ответ: {0}", resp));
                    }
                    catch (SlaveException)
                    {
                        byte errorCode = master.Transport.ExceptionCode;

                        switch (errorCode)
                        {
                            case 0:
                                break;

                            case 5:
                                break;

                            default:
                                this.analyzeErrorCode(errorCode);

                                break;
                        }
                    }
                }
            }
            catch (ModbusNewException e)
            {
                // On a timeout the device-search role returns the result as it stands instead of
                // throwing, so a silent device is not an error there. Other roles get a no-reply
                // error carrying the retry marker.
                if (e.InnerException is TimeoutException)
                {
                    // Если это не сеть устройств
                    if (!this.isDeviceSearcher)
                    {
                        throw new HardwareException(Localization.strNoReplyFromDevice) { Data = { { true, true } } };
                    }
                }
                else
                {
                    // Any other transport fault is reported with the inner exception's message and
                    // the retry marker.
                    throw new HardwareException(string.Format(Localization.strErrorReceivingData, e.InnerException.Message)) { Data = { { true, true } } };
                }
            }

            return result;
        }

        /// <summary>
        /// Анализирует код ошибки, и выбрасывает соответствующее исключение
        /// </summary>
        /// <param name="errorCode">Код</param>
        private void analyzeErrorCode(byte errorCode)
        {
            // Выбрасываем соответствующую ошибку и выходим
            string errorMessage;

            // Если код ошибки в словаре не найден, то это ошибка прибора
            if (!ModbusDictionary.ErrorCode.TryGetValue(errorCode, out errorMessage))
            {
                // A code missing from ModbusDictionary.ErrorCode raises an unknown-device error
                // without the retry marker.
                throw new HardwareException(Localization.strUnknownDeviceError);
            }

            // Если одна из этих ошибок, то повторный опрос дает результат
            bool isNeedToTryAgain =
                (errorCode == 0x01) ||
                (errorCode == 0x02) ||
                (errorCode == 0x03) ||
                (errorCode == 0x04) ||
                (errorCode == 0x0F) ||
                (errorCode == 0x10) ||
                (errorCode == 0x12) ||
                (errorCode == 0x13);

            // A known code uses the dictionary text as its message. Only the codes listed above
            // also get the retry marker.
            HardwareException resultException = new HardwareException(string.Format(errorMessage));

            // Добавляем флаг ошибки, если нужен повторный опрос
            if (isNeedToTryAgain)
            {
                // The Data key is the boolean true, matching the entries added in WriteRead and
                // writeRead, so callers can test one key for all retryable cases.
                resultException.Data.Add(true, true);
            }

            throw resultException;
        }
    }
}
