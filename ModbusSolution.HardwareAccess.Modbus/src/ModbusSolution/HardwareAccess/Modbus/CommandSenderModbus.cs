/*
 * Turns one register command into a series of request frames of at most six registers each and
 * sends them through the frame transmitter while holding the inner resource's lock. The sending
 * mode picks either the range the command carries or a fixed register map. Each reply's data, cut
 * to its byte count, is appended to the command through LoadResponseFromBytes in request order, so
 * the response ends up in address order. For block writes, the command's Value is replaced by each
 * block's slice before buildFrame reads it. Lock, Lock(int), Release and HasOwnership all forward
 * to the resource given to the constructor.
 */
namespace ModbusSolution.HardwareAccess.Modbus
{
    using System;
    using System.Diagnostics.Contracts;
    using System.Linq;
    using Gets.CrosscuttingConcerns;

    /// <summary>
    /// Отправщик команд Modbus
    /// </summary>
    public class CommandSenderModbus : ICommandSenderModbus
    {
        /// <summary>
        /// Send holds this resource's lock for the whole exchange. Every IResource member forwards
        /// here, so this sender and any other holder of the same resource share one lock.
        /// </summary>
        private readonly IResource innerResource;
        /// <summary>
        /// Sends one request frame and returns the reply frame. Send calls it once per block.
        /// </summary>
        private readonly IFrameTransmitterModbus frameTransmitter;

        #region Конструкторы

        /// <summary>
        /// Инициализирует новый экземпляр класса <see cref="CommandSenderModbus"/>
        /// </summary>
        /// <param name="frameTransmitter">Передатчик фреймов</param>
        /// <param name="innerResource">Аппаратный ресурс, от которого пришла команда на отправку</param>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0", Justification = "A Code Contract is used")]
        public CommandSenderModbus(IFrameTransmitterModbus frameTransmitter, IResource innerResource)
        {
            Contract.Requires<ArgumentNullException>(frameTransmitter != null, "frameTransmitter");
            Contract.Requires<ArgumentNullException>(innerResource != null, "innerResource");

            this.frameTransmitter = frameTransmitter;
            this.innerResource = innerResource;
        }

        #endregion

        #region Реализация IResource

        ///<summary>
        ///Возвращает значение, указывающее, принадлежит ли текущий поток владение ресурсом
        ///</summary>
        ///
        ///<returns>
        ///Значение <see langword="true"/> если текущий поток владеет ресурсом; противном случае, <see langword="false"/>.
        ///</returns>
        public bool HasOwnership
        {
            get { return this.innerResource.HasOwnership; }
        }

        #endregion

        #region Реализация IModbusCommandSender

        /// <summary>
        /// Отсылает команду 
        /// </summary>
        /// <param name="command">Команда</param>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0", Justification = "A Code Contract is used")]
        public void Send(IModbusCommand command)
        {
            Contract.Requires<ArgumentNullException>(command != null, "command");

            // The lock is taken before the first frame and released in finally. The blocks of one
            // command therefore go out together, and a HardwareException thrown midway still
            // releases the lock.
            this.Lock();

            try
            {
                if (command.SendingMode == CommandSendingMode.ReadVariables)
                {
                    for (ushort currentstartAddr = command.RegisterStartAddress;
                        currentstartAddr <= (command.RegisterStartAddress + command.CountOfRegisters);
                        currentstartAddr += 6)
                    {
                        byte needNumberOfRegister;

                        // если общее кол-во регистров меньше 6
                        if (command.CountOfRegisters < 6)
                        {
                            // Fewer than six registers in total fit in a single request, so the
                            // whole count is used.
                            needNumberOfRegister = command.CountOfRegisters;
                        }
                        else
                        {
                            // если начиная с текущего(currentRegister) стартового адреса регистров(RegisterStartAddress) и до их общего количества осталось меньше 6 регистров
                            if (( ((command.RegisterStartAddress + command.CountOfRegisters) - currentstartAddr)) < 6)
                            {
                                // The remainder is below six in this branch, so it always fits in
                                // a byte.
                                needNumberOfRegister = Convert.ToByte((command.RegisterStartAddress + command.CountOfRegisters) - currentstartAddr);
                            }
                            // если осталось больше или ровно 6, то читаем сколько позволено командой
                            else
                            {
                                needNumberOfRegister = 6;
                            }
                        }

                        // если общее количество регистров - текущий регистр < 6, то необходимое кол-во итераций равно (получаем ближайший индекс)
                        if (((command.RegisterStartAddress + command.CountOfRegisters) - currentstartAddr) < 6)
                        {
                            // This repeats the remainder check. If the first branch already chose
                            // a value below six, it gives the same number. On the pass at the end
                            // address it gives 0.
                            if (needNumberOfRegister < 6)
                            {
                                needNumberOfRegister = Convert.ToByte((command.RegisterStartAddress + command.CountOfRegisters) - currentstartAddr);
                            }
                        }

                        // A zero count occurs on the final pass, because the loop condition
                        // includes the end address, or when CountOfRegisters is 0. No frame is
                        // sent then. Example with start 0 and count 14: blocks go out at 0 (6), 6
                        // (6) and 12 (2), and address 14 is skipped here.
                        if (needNumberOfRegister == 0)
                        {
                            continue;
                        }

                        // старший байт стартового адреса регистров
                        byte addressHighByte = (byte)((currentstartAddr >> 8) & 0xFF);

                        // младший байт стартового адреса регистров
                        byte addressLowByte = (byte)(currentstartAddr & 0xFF);

                        // The address and count go into the frame as big-endian byte pairs. For
                        // example, address 0x012C becomes {0x01, 0x2C} and a count of 6 becomes
                        // {0x00, 0x06}.
                        ModbusFrame readPacket = this.frameTransmitter.WriteRead(this.buildFrame(command, new byte[] { addressHighByte, addressLowByte }, new byte[] { 0x00, needNumberOfRegister }));

                        int currentPacketOfRegisters = Convert.ToInt32(readPacket.ByteCount);

                        // Only the first ByteCount bytes of the reply data are passed on. Each
                        // call adds to the command's response rather than replacing it.
                        command.LoadResponseFromBytes(readPacket.Data.Take(currentPacketOfRegisters).ToArray());
                    }
                }
                else if (command.SendingMode == CommandSendingMode.ReadDynamicVariables)
                {
                    // запрос динамических переменных
                    for (ushort currentStartAddr = 0x10; currentStartAddr <= 0x1F; currentStartAddr += 6)
                    {
                        // старший байт стартового адреса регистров
                        byte addressHighByte = (byte)((currentStartAddr >> 8) & 0xFF);

                        // младший байт стартового адреса регистров
                        byte addressLowByte = (byte)(currentStartAddr & 0xFF);

                        // This mode uses fixed six-register windows starting at 0x10, 0x16 and
                        // 0x1C. The next start, 0x22, fails the test, so the last window covers
                        // 0x1C to 0x21.
                        ModbusFrame readPacket = this.frameTransmitter.WriteRead(this.buildFrame(command, new byte[] { addressHighByte, addressLowByte }, new byte[] { 0x00, 0x06 }));

                        int currentPacketOfRegisters = Convert.ToInt32(readPacket.ByteCount);

                        command.LoadResponseFromBytes(readPacket.Data.Take(currentPacketOfRegisters).ToArray());
                    }
                }
                else if (command.SendingMode == CommandSendingMode.ReadAllVariables)
                {
                    // пробегаемся по группам регистров 1
                    for (ushort currentstartAddr = 0x00; currentstartAddr <= 0x3B; currentstartAddr += 6)
                    {
                        // старший байт стартового адреса регистров
                        byte addressHighByte = (byte)((currentstartAddr >> 8) & 0xFF);

                        // младший байт стартового адреса регистров
                        byte addressLowByte = (byte)(currentstartAddr & 0xFF);

                        // Blocks of six start at 0x00, 0x06 and so on up to 0x36, which is ten
                        // blocks covering 0x00 to 0x3B. The next start, 0x3C, fails the test
                        // against 0x3B.
                        ModbusFrame readPacket = this.frameTransmitter.WriteRead(this.buildFrame(command, new byte[] { addressHighByte, addressLowByte }, new byte[] { 0x00, 0x06 }));

                        int currentPacketOfRegisters = Convert.ToInt32(readPacket.ByteCount);

                        command.LoadResponseFromBytes(readPacket.Data.Take(currentPacketOfRegisters).ToArray());
                    }

                    // запрос переменных 3
                    ModbusFrame readPacket3 = this.frameTransmitter.WriteRead(this.buildFrame(command, new byte[] { 0x00, 0x3C }, new byte[] { 0x00, 0x04 }));

                    // The four registers 0x3C to 0x3F are read in one request between the two
                    // six-register groups, so the response stays in address order.
                    int currentPacketOfRegisters3 = Convert.ToInt32(readPacket3.ByteCount);

                    command.LoadResponseFromBytes(readPacket3.Data.Take(currentPacketOfRegisters3).ToArray());

                    // запрос дополнительной группы переменных
                    for (ushort currentstartAddr = 0x40; currentstartAddr <= (0x40 + 10); currentstartAddr += 6)
                    {
                        // старший байт стартового адреса регистров
                        byte addressHighByte = (byte)((currentstartAddr >> 8) & 0xFF);

                        // младший байт стартового адреса регистров
                        byte addressLowByte = (byte)(currentstartAddr & 0xFF);

                        // Starts 0x40 and 0x46 pass the test against 0x4A, and 0x4C does not. Two
                        // blocks therefore cover 0x40 to 0x4B.
                        ModbusFrame readPacket = this.frameTransmitter.WriteRead(this.buildFrame(command, new byte[] { addressHighByte, addressLowByte }, new byte[] { 0x00, 0x06 }));

                        int currentPacketOfRegisters = Convert.ToInt32(readPacket.ByteCount);

                        command.LoadResponseFromBytes(readPacket.Data.Take(currentPacketOfRegisters).ToArray());
                    }
                }
                else if (command.SendingMode == CommandSendingMode.ReadIdentifyVariables)
                {
                   // запрос идентификационных данных
                    for (ushort currentstartAddr = 0x00; currentstartAddr <= (0x00 + 8); currentstartAddr += 6)
                    {
                        // старший байт стартового адреса регистров
                        byte addressHighByte = (byte)((currentstartAddr >> 8) & 0xFF);

                        // младший байт стартового адреса регистров
                        byte addressLowByte = (byte)(currentstartAddr & 0xFF);

                        // Starts 0x00 and 0x06 pass the test against 0x08, so this reads registers
                        // 0x00 to 0x0B in two blocks.
                        ModbusFrame readPacket = this.frameTransmitter.WriteRead(this.buildFrame(command, new byte[] { addressHighByte, addressLowByte }, new byte[] { 0x00, 0x06 }));

                        int currentPacketOfRegisters = Convert.ToInt32(readPacket.ByteCount);

                        command.LoadResponseFromBytes(readPacket.Data.Take(currentPacketOfRegisters).ToArray());
                    }
                }
                else if (command.SendingMode == CommandSendingMode.WriteVariables)
                {
                    // The full value is first copied into a list. Below, command.Value is
                    // overwritten with each block's bytes, and buildFrame sends whatever Value
                    // holds at that moment.
                    var byteList = command.Value.ToList();

                    // j is the byte offset in byteList where the next block begins. Each register
                    // takes two bytes.
                    int j = 0;
                    // count also serves as the loop step, so the address advances by the size of
                    // the block just sent. With CountOfRegisters 0 the loop condition fails at
                    // once and nothing is written.
                    byte count = command.CountOfRegisters;

                    var originalValue = command.Value;
                    try
                    {
                        for (ushort currentstartAddr = command.RegisterStartAddress; currentstartAddr < (command.RegisterStartAddress + command.CountOfRegisters); currentstartAddr += count)
                        {
                            // если общее кол-во регистров меньше 6
                            if (command.CountOfRegisters < 6)
                            {
                                // With fewer than six registers, the whole Value is sent unchanged in
                                // one frame. The step then equals the full count, which ends the loop.
                                count = command.CountOfRegisters;
                            }
                            else
                            {
                                // если начиная с текущего(currentRegister) стартового адреса регистров(RegisterStartAddress) и до их общего количества осталось меньше 6 регистров
                                if (((command.RegisterStartAddress + command.CountOfRegisters) - currentstartAddr) < 6)
                                {
                                    // Example: start 0x20, 8 registers, 16 bytes. The first pass sends
                                    // 6 registers from bytes 0 to 11 and sets j to 12. The second
                                    // pass, at 0x26, has 2 registers left and sends bytes 12 to 15.
                                    // The next address, 0x28, ends the loop.
                                    count = Convert.ToByte((command.RegisterStartAddress + command.CountOfRegisters) - currentstartAddr);
                                    // GetRange throws if Value holds fewer than two bytes for each
                                    // register requested.
                                    byte[] numbr = byteList.GetRange(j, count * 2).ToArray();
                                
                                    j += count * 2;

                                    // Value holds this block's bytes until the loop ends, when the
                                    // full value is put back.
                                    command.Value = numbr;
                                }
                                // если осталось больше или ровно 6, то читаем сколько позволено командой
                                else
                                {
                                    count = 6;
                                    byte[] number = byteList.GetRange(j, 12).ToArray();

                                    j += 12;

                                    command.Value = number;
                                }
                            }

                            // старший байт стартового адреса регистров
                            byte addressHighByte = (byte)((currentstartAddr >> 8) & 0xFF);

                            // младший байт стартового адреса регистров
                            byte addressLowByte = (byte)(currentstartAddr & 0xFF);

                            // The count byte matches the slice just placed in Value, so the frame's
                            // register count and its data length agree.
                            ModbusFrame readPacket = this.frameTransmitter.WriteRead(this.buildFrame(command, new byte[] { addressHighByte, addressLowByte }, new byte[] { 0x00, count }));

                            int currentPacketOfRegisters = Convert.ToInt32(readPacket.ByteCount);

                            command.LoadResponseFromBytes(readPacket.Data.Take(currentPacketOfRegisters).ToArray());
                        }
                    }
                    finally
                    {
                        command.Value = originalValue;
                    }
                }
                else if (command.SendingMode == CommandSendingMode.ReadInputRegisterM370)
                {
                    // The whole range goes out as one request, without six-register splitting. A
                    // zero count sends nothing.
                    ushort currentstartAddr = command.RegisterStartAddress;

                    byte count = command.CountOfRegisters;

                    // старший байт стартового адреса регистров
                    byte addressHighByte = (byte)((currentstartAddr >> 8) & 0xFF);

                    // младший байт стартового адреса регистров
                    byte addressLowByte = (byte)(currentstartAddr & 0xFF);

                    if (count != 0)
                    { 
                        ModbusFrame readPacket = this.frameTransmitter.WriteRead(this.buildFrame(command, new byte[] { addressHighByte, addressLowByte }, new byte[] { 0x00, count }));

                        int currentPacketOfRegisters = Convert.ToInt32(readPacket.ByteCount);

                        command.LoadResponseFromBytes(readPacket.Data.Take(currentPacketOfRegisters).ToArray());
                    }
                }
                else if (command.SendingMode == CommandSendingMode.ReadIdentifyDeviceModelM360)
                {
                    // Reads one register at the fixed address 0x44C. The command's own start
                    // address and count are not used in this mode.
                    ushort currentstartAddr = 0x44C;
                     
                    // старший байт стартового адреса регистров
                    byte addressHighByte = (byte)((currentstartAddr >> 8) & 0xFF);

                    // младший байт стартового адреса регистров
                    byte addressLowByte = (byte)(currentstartAddr & 0xFF);

                    ModbusFrame readPacket = this.frameTransmitter.WriteRead(this.buildFrame(command, new byte[] { addressHighByte, addressLowByte }, new byte[] { 0x00, 0x01 }));

                    int currentPacketOfRegisters = Convert.ToInt32(readPacket.ByteCount);

                    command.LoadResponseFromBytes(readPacket.Data.Take(currentPacketOfRegisters).ToArray());
                }
            }
            finally
            {
                this.Release();
            }
        }

        #endregion

        #region Реализация IResource

        ///<summary>
        ///Пытается заблокировать указанный объект; поток блокируется до тех пор, истечения указанного интервала времени.
        ///</summary>
        ///
        ///<returns>
        ///Значение <see langword="true"/> если объект заблокирован; в противном случае, <see langword="false"/>.
        ///</returns>
        ///
        ///<param name="millisecondsTimeout">Количество миллисекунд ожидания блокировки объекта.</param>
        public bool Lock(int millisecondsTimeout)
        {
            // All three locking members delegate to the injected resource. Ownership is tracked
            // there, not in this class.
            return this.innerResource.Lock(millisecondsTimeout);
        }

        ///<summary>
        ///Блокирует указанный объект; поток блокируется до тех пор, пока не будет освобожден объект.
        ///</summary>
        public void Lock()
        {
            this.innerResource.Lock();
        }

        ///<summary>
        ///Снимает блокировку с указанного объекта.
        ///</summary>
        ///
        ///<exception cref="T:Gets.Contracts.Exceptions.CommonException">Объект не заблокирован текущим потоком.</exception>
        public void Release()
        {
            this.innerResource.Release();
        }

        #endregion

        #region Личные методы

        /// <summary>
        /// Создает фрейм для отсылки
        /// </summary>
        /// <param name="command">Команда</param>
        /// <returns>Фрейм</returns>
        private ModbusFrame buildFrame(IModbusCommand command, byte[] registerAddress, byte[] countOfRegisters)
        {
            // Builds the request header from the command plus the block's address and count pairs.
            // Both pairs must be high byte first, because writeRead reverses them before reading
            // each as a ushort.
            ModbusFrame result = new ModbusFrame();

            result.CommandNumber       = command.CommandNumber;
            result.SlaveAddress        = command.Address;
            result.RegisterStartAddress= registerAddress;
            result.CountOfRegisters    = countOfRegisters;
            
            if (command.SendingMode == CommandSendingMode.WriteVariables)
            {
                // Only block writes carry data. It is taken from command.Value as it stands now,
                // which Send has just set to the current block's slice.
                result.FillFrameData(command.Value.ToList());
            }

            return result;
        }

        #endregion
    }
}
