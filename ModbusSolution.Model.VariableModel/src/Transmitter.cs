/*
 * Keeps the state of one transmitter on a serial Modbus link and moves variable values between the
 * device and Variable objects. A read builds a ModbusCommand, sends it through the command sender,
 * copies the response bytes into a byte image of the register space (byte offset = register
 * address × 2) and decodes each affected Variable with parseVariableTypeAndValue. That call sets
 * the type info, the value or enum item and the limits. A write packs values into bytes, and
 * prepareVariableToSend merges a variable with its WriteOnlyWith partners. For models other than
 * 370 it first reads the current registers so that bytes it does not touch keep the device
 * contents. Every exchange sets IsCommunicating true before the send and false in a finally block,
 * and wraps HardwareException in ModelException. SpecificationVariables, Enumerations and their
 * factory counterparts must be assigned before any read or write, because the methods use them
 * without null checks.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.Contracts;
using System.Globalization;
using System.IO.Ports;
using System.Linq;
using System.Reflection;
using System.Resources;
using System.Threading;
using Gets.CrosscuttingConcerns;
using Gets.Hardware.Ports.Serial;
using ModbusSolution.CrosscuttingConcerns;
using static ModbusSolution.CrosscuttingConcerns.ModbusDictionary;
using ModbusSolution.HardwareAccess.Modbus;

namespace ModbusSolution.Model.VariableModel
{
    /// <summary>
    /// One instance serves one device address. It owns its own frame transmitter and command sender
    /// over the serial port given to the constructor. No locking is done anywhere, so exchanges
    /// must not overlap. IsCommunicating is only a flag raised for listeners.
    /// </summary>
    public class Transmitter : EventArgs
    {
        #region Fields
        /// <summary>
        /// Built once in the constructor, so later changes to Speed or Address are not reflected in
        /// ToString.
        /// </summary>
        private readonly string identificationString;
        private readonly ILogger statusLogger;
        private readonly ILogger responseLogger;
        /// <summary>
        /// Carries frames over the serial port. Read methods copy Delay into its TotalDelay before
        /// each exchange.
        /// </summary>
        private readonly IFrameTransmitterModbus frameTransmitterModbus;
        private readonly ICommandSenderModbus commandSenderModbus;
        /// <summary>
        /// TestTransmitterState and TestTransmitterStateM370 clear this list and then replace it
        /// with a new instance, so a reference taken earlier ends up holding an empty list.
        /// </summary>
        private List<string> transmitterErrors;
        private int speed;
        /// <summary>
        /// The unit and diameter strings below raise their events only when the value actually
        /// changes. flowUnits and nominalDiameter also feed the decoding of
        /// UShortToFloatBasedOnNomDiameter variables.
        /// </summary>
        private string flowUnits;
        private string totalizerUnits;
        private string liquidDensityUnits;
        private string pulseCostUnits;
        private string nominalDiameter;
        /// <summary>
        /// Passed to VariableHelper when converting bytes to values and values to bytes.
        /// </summary>
        private string floatFormat;
        /// <summary>
        /// Image of the specification register space, indexed by register address × 2. Reads copy
        /// response bytes into it and FindVariableValue picks each variable's bytes back out of it.
        /// </summary>
        private List<byte> specificationVariablesValues;
        /// <summary>
        /// Image of the factory registers. It is written only after a successful factory write in
        /// _WriteSomeVariables. ReadFactoryVariable decodes straight from the response instead.
        /// </summary>
        private List<byte> factoryVariablesValues;
        /// <summary>
        /// The four lists below stay null until assigned through their properties. GetVariable, the
        /// read methods and getEnumItem dereference them directly.
        /// </summary>
        private List<Variable> specificationVariables;
        private List<Variable> factoryVariables;
        private List<Enumeration> enumerations;
        private List<Enumeration> factoryEnumerations;
        /// <summary>
        /// Backing field for IsCommunicating. It changes only through the private setter, which
        /// raises its event.
        /// </summary>
        private bool isCommunicating;
        #endregion
        #region Ctor
        /// <summary>
        /// Инициализирует экземпляр класса <see cref="Transmitter"/>.
        /// </summary>
        /// <param name="serialPort">Последовательный порт.</param>
        /// <param name="address">Адрес датчика.</param>
        /// <param name="speed">Скрость обмена.</param>
        /// <param name="model">Модель датчика.</param>
        /// <param name="serialNumber">Серийный номер датчика.</param>
        /// <param name="statusLogger">Логгер состояния датчика.</param>
        /// <param name="responseLogger">Логгер ответов датчика.</param>
        /// <param name="submodel">Submodel type of Transmitter.</param>
        public Transmitter(SerialPort serialPort, byte address, int speed, ushort model, uint serialNumber, ILogger statusLogger, ILogger responseLogger, ushort submodel)
        {
            // Address is put into every ModbusCommand built later, so changing the property
            // redirects the next exchange.
            this.Address = address;
            this.speed = speed;
            this.Model = model;
            this.SerialNumber = serialNumber;
            this.statusLogger = statusLogger;
            this.responseLogger = responseLogger;
            this.Submodel = submodel;

            this.transmitterErrors = new List<string>();

            // If TransmitterModel has no entry for the model, modelName stays unset and formats as
            // an empty field. For example, speed 9600, address 1, an unknown model and serial 123
            // give "9600 - 1 -  - №123".
            string modelName;
            TransmitterModel.TryGetValue(model, out modelName);
            this.identificationString = string.Format("{0} - {1} - {2} - №{3}", speed.ToString(), address, modelName, serialNumber);
            // The default matches one of the four formats that prepareVariableToSend accepts, so
            // writes pass its contract without further setup.
            this.FloatFormat = "0,1,2,3";

            // Each transmitter wraps the shared port in its own frame transmitter. Responses are
            // logged through responseLogger.
            this.frameTransmitterModbus = new FrameTransmitterModbus(serialPort, false, this.responseLogger);
            // The command sender performs each exchange through the frame transmitter created just
            // above.
            this.commandSenderModbus = new CommandSenderModbus(this.frameTransmitterModbus, new Resource(new LoggerMock()));

            // The image is pre-filled because the read methods assign by index, and a List indexer
            // throws past Count. 9000 bytes cover registers 0 to 4499: register 0x1000 with two
            // registers lands on bytes 8192 to 8195.
            this.specificationVariablesValues = new List<byte>(9000);
            IEnumerable<byte> specificationVariablesValuesRepeated = Enumerable.Repeat<byte>(0x00, 9000);
            this.specificationVariablesValues.AddRange(specificationVariablesValuesRepeated);

            // 2000 zero bytes give room for factory registers 0 to 999 at register × 2.
            this.factoryVariablesValues = new List<byte>(2000);
            IEnumerable<byte> factoryVariablesValuesRepeated = Enumerable.Repeat<byte>(0x00, 2000);
            this.factoryVariablesValues.AddRange(factoryVariablesValuesRepeated);
        }
        #endregion
        #region Events
        /// <summary>
        /// Raised after ReadAllVariables or ReadAllVariablesM370 has decoded every variable. It is
        /// not raised when an exception stops either method.
        /// </summary>
        public event EventHandler AllVariablesUpdated;
        /// <summary>
        /// Raised by ReadProcessVariables and ReadProcessVariableM370 only after all their
        /// variables are decoded. ReadAlarmVariablesM370 does not raise it.
        /// </summary>
        public event EventHandler ProcessVariablesUpdated;
        public event EventHandler FlowUnitsUpdated;
        public event EventHandler LiquidDensityUnitsUpdated;
        public event EventHandler TotalizerUnitsUpdated;
        public event EventHandler PulseCostUnitsUpdated;
        public event EventHandler NominalDiameterUpdated;
        /// <summary>
        /// Событие, возникает перед изменением параметров обмена (адрес, скорость, задержка).
        /// </summary>
        public event EventHandler CommunicationParametersWillChange;
        /// <summary>
        /// Событие, возникает после изменением параметров обмена (адрес, скорость, задержка).
        /// </summary>
        public event EventHandler CommunicationParametersChanged;
        /// <summary>
        /// Raised on every assignment to IsCommunicating, even when the value does not change. It
        /// therefore fires twice per exchange: true before the send and false afterwards.
        /// </summary>
        public event EventHandler IsCommunicatingPropertyUpdated;
        #endregion
        #region Properties
        /// <summary>
        /// The finally blocks reset this to false, so listeners see the end of an exchange even
        /// when it throws. Handlers run synchronously on the calling thread in the middle of the
        /// exchange.
        /// </summary>
        public bool IsCommunicating
        {
            get
            {
                return this.isCommunicating;
            }
            private set
            {
                this.isCommunicating = value;
                if (this.IsCommunicatingPropertyUpdated != null)
                    IsCommunicatingPropertyUpdated(this, System.EventArgs.Empty);
            }
        }

        /// <summary>
        /// The setter replaces the backing list outright. The test methods work on the field and
        /// overwrite whatever was set here.
        /// </summary>
        public List<string> TransmitterErrors
        {
            get { return this.transmitterErrors; }
            set { this.transmitterErrors = value; }
        }

        /// <summary>
        /// Must be set before GetVariable, ParseEnumerations or any read, because those call Find
        /// or enumerate it directly.
        /// </summary>
        public List<Variable> SpecificationVariables
        {
            get { return this.specificationVariables; }
            set { this.specificationVariables = value; }
        }

        public List<Variable> FactoryVariables
        {
            get { return this.factoryVariables; }
            set { this.factoryVariables = value; }
        }

        /// <summary>
        /// Non-factory enum variables resolve their EnumTypeInfo against this list, and getEnumItem
        /// searches it again by enumeration name.
        /// </summary>
        public List<Enumeration> Enumerations
        {
            get { return this.enumerations; }
            set { this.enumerations = value; }
        }

        /// <summary>
        /// Used only for factory variables, in ReadFactoryVariable and in getEnumItem when
        /// isFactoryVariable is true.
        /// </summary>
        public List<Enumeration> FactoryEnumerations
        {
            get { return this.factoryEnumerations; }
            set { this.factoryEnumerations = value; }
        }

        /// <summary>
        /// Возвращает или задает адрес датчика.
        /// </summary>
        public byte Address
        {
            get;
            set;
        }

        /// <summary>
        /// Возвращает или задает межпакетное задержку.
        /// </summary>
        public uint Delay
        {
            // Not sent to the device here. It is copied into the frame transmitter's TotalDelay at
            // the start of each read.
            get;
            set;
        }

        /// <summary>
        /// Возвращает или задает идентификатор залитого прибора. Ед.измерения расхода.
        /// </summary>
        public string FlowUnits
        {
            get { return this.flowUnits; }
            set
            {
                // String equality, so assigning the same text, or null over null, raises nothing.
                if (this.flowUnits != value)
                {
                    this.flowUnits = value;
                    if (this.FlowUnitsUpdated != null)
                        FlowUnitsUpdated(this, System.EventArgs.Empty);
                }
            }
        }

        /// <summary>
        /// Возвращает или задает идентификатор залитого прибора. Ед.измерения сумматора.
        /// </summary>
        public string TotalizerUnits
        {
            get { return this.totalizerUnits; }
            set
            {
                if (this.totalizerUnits != value)
                {
                    this.totalizerUnits = value;
                    if (this.TotalizerUnitsUpdated != null)
                        TotalizerUnitsUpdated(this, System.EventArgs.Empty);
                }
            }
        }

        /// <summary>
        /// Возвращает или задает идентификатор залитого прибора. Ед.измерения плотности жидкости.
        /// </summary>
        public string LiquidDensityUnits
        {
            get { return this.liquidDensityUnits; }
            set
            {
                if (this.liquidDensityUnits != value)
                {
                    this.liquidDensityUnits = value;
                    if (this.LiquidDensityUnitsUpdated != null)
                        LiquidDensityUnitsUpdated(this, System.EventArgs.Empty);
                }
            }
        }

        /// <summary>
        /// Возвращает или задает идентификатор залитого прибора. Ед.измерения цены импульса.
        /// </summary>
        public string PulseCostUnits
        {
            get { return this.pulseCostUnits; }
            set
            {
                if (this.pulseCostUnits != value)
                {
                    this.pulseCostUnits = value;
                    if (this.PulseCostUnitsUpdated != null)
                        PulseCostUnitsUpdated(this, System.EventArgs.Empty);
                }
            }
        }

        /// <summary>
        /// Возвращает или задает идентификатор залитого прибора. Номинальный диаметр.
        /// </summary>
        public string NominalDiameter
        {
            get { return this.nominalDiameter; }
            set
            {
                // Together with FlowUnits this must be non-null before a
                // UShortToFloatBasedOnNomDiameter variable is decoded, or its limits fall back to
                // the full float range.
                if (this.nominalDiameter != value)
                {
                    this.nominalDiameter = value;
                    if (this.NominalDiameterUpdated != null)
                        NominalDiameterUpdated(this, System.EventArgs.Empty);
                }
            }
        }

        /// <summary>
        /// The setter does not validate. A value outside the four accepted formats fails only when
        /// prepareVariableToSend checks its contract during a write.
        /// </summary>
        public string FloatFormat
        {
            get { return this.floatFormat; }
            set { this.floatFormat = value; }
        }

        /// <summary>
        /// Возвращает или задает скорость.
        /// </summary>
        public int Speed
        {
            // Changes only the stored number. The identification string and the port settings stay
            // as they were.
            get { return this.speed; }
            set { this.speed = value; }
        }

        /// <summary>
        /// Gets or sets model of Transmitter.
        /// </summary>
        public ushort Model
        {
            // The value 370 adds a 150 ms pause to ReadVariable and makes prepareVariableToSend
            // skip the read of the current registers before a write.
            get;
            set;
        }

        /// <summary>
        /// Gets or sets submodel type of Transmitter.
        /// </summary>
        public ushort Submodel
        {
            get;
            set;
        }

        public uint SerialNumber
        {
            get;
            set;
        }
        #endregion

        /// <summary>
        /// Получает переменную спецификации.
        /// </summary>
        /// <param name="variableName">Название переменной.</param>
        /// <returns>Переменная.</returns>
        public Variable GetVariable(string variableName)
        {
            // The match is exact and case-sensitive. An unknown name returns null, which the
            // contract of ReadVariable and similar callers then rejects.
            Contract.Requires<ArgumentNullException>(variableName != null, Localization.strVariableNameIsNull);
            Variable foundVariable = specificationVariables.Find(x => x.Name == variableName);
            return foundVariable;
        }

        /// <summary>
        /// Attaches EnumTypeInfo to every variable that has an EnumType and throws ModelException
        /// at the first one that cannot be resolved. Call it before ReadAllVariables: that method
        /// does not resolve enums itself, and getEnumItem reads EnumTypeInfo.Name.
        /// </summary>
        public void ParseEnumerations()
        {
            foreach (var variable in this.specificationVariables.Where(x => x.EnumType != null))
            {
                this.parseVariableEnumerationType(variable, this.enumerations);
            }
        }

        /// <summary>
        /// Читает все переменные спецификации.
        /// </summary>
        public void ReadAllVariables()
        {
            // Function 3 from register 0 for 0x4a registers, that is 74 registers or 148 bytes,
            // all in one request.
            IModbusCommand command = new ModbusCommand(ModbusFunctionCodes.ReadHoldingRegisters, CommandSendingMode.AllRegisters, 0x0000, 0x4a, this.Address);
            this.frameTransmitterModbus.TotalDelay = this.Delay;
            try
            {
                this.IsCommunicating = true;
                this.commandSenderModbus.Send(command);
                // The success line goes through the response logger's Error method, like every
                // read and write log in this class.
                this.responseLogger.Error("Прочитаны все переменные");
            }
            catch (HardwareException ex)
            {
                // The message carries the hardware message and the exception. The original is kept
                // as the inner exception.
                ModelException modelException = new ModelException(string.Format(Localization.strErrorDuringReadingDeviceVariables, ex.Message, ex), ex);
                // An entry keyed by the boolean true in the hardware exception's Data is copied to
                // the wrapper, so callers testing for that key still find it.
                if (ex.Data.Contains(true))
                    modelException.Data.Add(true, true);
                throw modelException;
            }
            finally
            {
                this.IsCommunicating = false;
            }
            // The image now is this response data. Its bytes start at register 0, so byte offsets
            // still equal register address × 2 for FindVariableValue.
            this.specificationVariablesValues = command.ResponseData;
            // Every specification variable is decoded from the image, but enum types are not
            // resolved on this path. ParseEnumerations must already have run for enum variables.
            foreach (Variable variable in this.specificationVariables)
            {
                byte[] variableValue = VariableHelper.FindVariableValue(variable, this.specificationVariablesValues.ToArray());
                this.parseVariableTypeAndValue(variable, variableValue, false);
            }
            if (this.AllVariablesUpdated != null)
                AllVariablesUpdated(this, System.EventArgs.Empty);
        }

        /// <summary>
        /// Reads the variable names from the public fields of ModbusNamesM370 and reads each
        /// variable in its own exchange. Fields whose names contain StrEnum, plus StrSecurityPass
        /// and Errors, are left out.
        /// </summary>
        public void ReadAllVariablesM370()
        {
            IModbusCommand command = null;
            // Pairs each field name with that field's value by position. GetValue receives a Type
            // as its target, which .NET ignores for static fields.
            var allVariablesMapping = new List<string>(typeof(ModbusNamesM370).GetFields().Select(field => field.Name))
                .Zip(new List<object>(typeof(ModbusNamesM370).GetFields().Select(field => field.GetValue(typeof(ModbusNamesM370)))),
                (n, v) => new { Name = n, Value = v }).Where(x => (x.Name.Contains("StrEnum") == false && x.Name != "StrSecurityPass" && x.Name != "Errors"));

            foreach (var v in allVariablesMapping)
            {
                // Each included field value must name a specification variable. Otherwise
                // GetVariable returns null and reading RegisterAddress throws
                // NullReferenceException.
                var variable = GetVariable(Convert.ToString(v.Value));
                CommandSendingMode cSendMode = CommandSendingMode.SingleRegister;
                byte functionCode = ModbusFunctionCodes.ReadInputRegisters;
                // The listed field names are read as input registers with the catching send mode.
                // All other names are read as holding registers one request at a time, which
                // replaces the defaults set just above.
                if (v.Name == "StrInstantFlow" || v.Name == "StrInstantSpeed" || v.Name == "StrPercentOfFlowRange" ||
                    v.Name == "StrInstantConductivityCoeff" || v.Name == "StrAccumulatedVolumeInForwardDirectionIntPart" ||
                    v.Name == "StrAccumulatedVolumeInForwardDirectionFloatPart" || v.Name == "StrAccumulatedVolumeInReverseDirectionIntPart" ||
                    v.Name == "StrAccumulatedVolumeInReverseDirectionFloatPart" || v.Name == "StrFlowUnitsInputReg" ||
                    v.Name == "StrTotalizerUnitsInputReg" || v.Name == "StrErrorExceedingUpperSetpoint" ||
                    v.Name == "StrErrorExceedingLowerSetpoint" || v.Name == "StrErrorUnfilledPipeline" ||
                    v.Name == "StrErrorCoilBreakage")
                {
                    functionCode = ModbusFunctionCodes.ReadInputRegisters;
                    cSendMode = CommandSendingMode.MultipleRegistersWithCatching;
                }
                else
                {
                    functionCode = ModbusFunctionCodes.ReadHoldingRegisters;
                    cSendMode = CommandSendingMode.SingleRegister;
                }

                // RegisterAddress is hexadecimal text, so "1A" gives register 26.
                ushort registerAddressToSend = ushort.Parse(variable.RegisterAddress, NumberStyles.HexNumber);
                // Fractional register counts round up to whole registers: 0.25 and 0.5 give 1 and
                // 1.5 gives 2. A result above 255 makes byte.Parse throw OverflowException.
                byte countOfRegistersToSend = byte.Parse(Math.Ceiling(Convert.ToDouble(variable.CountOfRegisters)).ToString());

                command = new ModbusCommand(functionCode, cSendMode, registerAddressToSend, countOfRegistersToSend, this.Address);
                this.frameTransmitterModbus.TotalDelay = this.Delay;
                try
                {
                    this.IsCommunicating = true;
                    this.commandSenderModbus.Send(command);
                    // Pauses 100 ms after each successful exchange, so the method takes at least
                    // 100 ms per variable.
                    System.Threading.Thread.Sleep(100);
                }
                catch (HardwareException ex)
                {
                    // The first failure stops the loop. Variables read before it keep their new
                    // values and AllVariablesUpdated is not raised.
                    ModelException modelException = new ModelException(string.Format(Localization.strErrorDuringReadingDeviceVariable,
                        variable.Name, ex.Message, ex), ex);
                    if (ex.Data.Contains(true))
                        modelException.Data.Add(true, true);
                    throw modelException;
                }
                finally
                {
                    this.IsCommunicating = false;
                }

                // Copies count × 2 bytes to byte offset register × 2. For example, register 0x0010
                // with 2 registers fills bytes 32 to 35 of the image.
                for (byte i = 0; i <= ((countOfRegistersToSend * 2) - 1); i++)
                {
                    this.specificationVariablesValues[i + (registerAddressToSend * 2)] = command.ResponseData[i];
                }
                // The variable's own bytes are read back out of the whole image, so sub-register
                // variables find their register at the aligned offset.
                byte[] variableValue = VariableHelper.FindVariableValue(variable, this.specificationVariablesValues.ToArray());
                // Unlike ReadAllVariables, this path resolves the enum type for each variable
                // before decoding it.
                if (variable.EnumType != null)
                {
                    this.parseVariableEnumerationType(variable, this.enumerations);
                }
                this.parseVariableTypeAndValue(variable, variableValue, false);

                this.responseLogger.Error(string.Format("Прочитана переменная: {0}", variable.Name));
            }
            if (this.AllVariablesUpdated != null)
                AllVariablesUpdated(this, System.EventArgs.Empty);
        }

        ///<summary>
        /// Читает переменные процесса.
        ///</summary>
        public void ReadProcessVariables()
        {
            // Each of the five names must exist in SpecificationVariables, or the list holds null
            // and decoding it fails.
            List<Variable> processVariable = new List<Variable>
            {
                this.GetVariable("Мгновенный расход"),
                this.GetVariable("Накопленный объём"),
                this.GetVariable("Время наработки"),
                this.GetVariable("Мгновенный расход в процентах"),
                this.GetVariable("Температура")
            };
            // A single request for 0x10 holding registers starting at register 0x0010, which is 32
            // bytes of response data.
            IModbusCommand command = new ModbusCommand(
                ModbusFunctionCodes.ReadHoldingRegisters,
                CommandSendingMode.MultipleRegisters, 0x0010, 0x10,
                this.Address);
            this.frameTransmitterModbus.TotalDelay = this.Delay;
            try
            {
                IsCommunicating = true;
                this.commandSenderModbus.Send(command);
                this.responseLogger.Error("Прочитаны переменные процесса");
            }
            catch (HardwareException ex)
            {
                ModelException modelException = new ModelException(string.Format(Localization.strErrorDuringReadingDynamicVariables,
                                                                                 ex.Message, ex), ex);
                if (ex.Data.Contains(true))
                    modelException.Data.Add(true, true);
                throw modelException;
            }
            finally
            {
                this.IsCommunicating = false;
            }

            // The 32 response bytes go to image offsets 0x20 to 0x3F, because register 0x0010 × 2
            // = 0x20. This keeps the image aligned with register addresses.
            for (byte i = 0; i <= 0x1f; i++)
            {
                this.specificationVariablesValues[i + 0x20] = command.ResponseData[i];
            }

            // Only these five variables are decoded again. Other variables in the same register
            // range keep their old Value even though their bytes in the image changed.
            foreach (Variable variable in processVariable)
            {
                byte[] variableValue = VariableHelper.FindVariableValue(variable, this.specificationVariablesValues.ToArray());
                if (variable.EnumType != null)
                {
                    this.parseVariableEnumerationType(variable, this.enumerations);
                }
                this.parseVariableTypeAndValue(variable, variableValue, false);
            }
            if (this.ProcessVariablesUpdated != null)
                this.ProcessVariablesUpdated(this, EventArgs.Empty);
        }

        public void ReadProcessVariableM370()
        {
            // Ten variables, each read by ReadInputRegistersForM370 in its own exchange with a 150
            // ms pause, so one call takes at least 1.5 s.
            List<Variable> dynamicVariable = new List<Variable>
            {
                this.GetVariable("Мгновенный расход"),
                this.GetVariable("Мгновенная скорость"),
                this.GetVariable("Процент от диапазона расхода"),
                this.GetVariable("Мгновенный коэффициент проводимости"),
                this.GetVariable("Целая часть накопленного объема в прямом направлении"),
                this.GetVariable("Дробная часть накопленного объема в прямом направлении"),
                this.GetVariable("Целая часть накопленного объема в обратном направлении"),
                this.GetVariable("Дробная часть накопленного объема в обратном направлении"),
                this.GetVariable("Единицы измерения расхода (регистр ввода)"),
                this.GetVariable("Единицы измерения сумматора (регистр ввода)"),
            };
            // An exception from any variable ends the loop, and ProcessVariablesUpdated is then
            // not raised.
            foreach (var var in dynamicVariable)
            {
                this.ReadInputRegistersForM370(var);
            }
            if (this.ProcessVariablesUpdated != null)
                this.ProcessVariablesUpdated(this, EventArgs.Empty);
        }

        /// <summary>
        /// Refreshes the Values of the four alarm variables and raises no event.
        /// TestTransmitterStateM370 reads these Values, so call this method first.
        /// </summary>
        public void ReadAlarmVariablesM370()
        {
            List<Variable> alarmVariable = new List<Variable>
            {
                this.GetVariable("Аварийный сигнал превышения верхней уставки"),
                this.GetVariable("Аварийный сигнал выхода за нижнюю уставку"),
                this.GetVariable("Аварийный сигнал незаполненного трубопровода"),
                this.GetVariable("Аварийный сигнал обрыва катушек")
            };
            foreach (var var in alarmVariable)
            {
                this.ReadInputRegistersForM370(var);
            }
        }

        /// <summary>
        /// Same flow as ReadVariable, but it always uses the input-register function with the
        /// catching send mode and always pauses 150 ms after the send.
        /// </summary>
        public void ReadInputRegistersForM370(Variable variable)
        {
            Contract.Requires<ArgumentNullException>(variable != null, Localization.strVariableIsNull);
            // Hex text is parsed to the register address, and the fractional count is rounded up
            // as in the other read methods.
            ushort registerAddressToSend = ushort.Parse(variable.RegisterAddress, System.Globalization.NumberStyles.HexNumber);
            byte countOfRegistersToSend = byte.Parse(Math.Ceiling(Convert.ToDouble(variable.CountOfRegisters)).ToString());

            IModbusCommand command = new ModbusCommand(
                ModbusFunctionCodes.ReadInputRegisters,
                CommandSendingMode.MultipleRegistersWithCatching,
                registerAddressToSend,
                countOfRegistersToSend,
                this.Address);
            this.frameTransmitterModbus.TotalDelay = this.Delay;
            try
            {
                IsCommunicating = true;
                this.commandSenderModbus.Send(command);
                // The pause runs only after a successful send. On failure the catch block throws
                // at once.
                System.Threading.Thread.Sleep(150);
            }
            catch (HardwareException ex)
            {
                ModelException modelException = new ModelException(string.Format(Localization.strErrorDuringReadingDeviceVariable,
                    variable.Name, ex.Message, ex), ex);
                if (ex.Data.Contains(true))
                    modelException.Data.Add(true, true);
                throw modelException;
            }
            finally
            {
                this.IsCommunicating = false;
            }

            // Writes count × 2 bytes at offset register × 2. The image must be at least that long,
            // or the List indexer throws ArgumentOutOfRangeException.
            for (byte j = 0; j <= ((countOfRegistersToSend * 2) - 1); j++)
            {
                this.specificationVariablesValues[j + (registerAddressToSend * 2)] = command.ResponseData[j];
            }
            byte[] variableValue = VariableHelper.FindVariableValue(variable, this.specificationVariablesValues.ToArray());
            // The enum type is resolved before decoding, because an Enum value is mapped to an
            // item of EnumTypeInfo.
            if (variable.EnumType != null)
            {
                this.parseVariableEnumerationType(variable, this.enumerations);
            }
            this.parseVariableTypeAndValue(variable, variableValue, false);

            this.responseLogger.Error(string.Format("Прочитана переменная: {0}", variable.Name));
        }

        /// <summary>
        /// Читает переменную спецификации.
        /// </summary>
        /// <param name="variable">Переменная.</param>
        public void ReadVariable(Variable variable)
        {
            // A null variable, for example from a GetVariable call with an unknown name, fails
            // this contract before anything is sent.
            Contract.Requires<ArgumentNullException>(variable != null, Localization.strVariableIsNull);
            ushort registerAddressToSend = ushort.Parse(variable.RegisterAddress, System.Globalization.NumberStyles.HexNumber);
            byte countOfRegistersToSend = byte.Parse(Math.Ceiling(Convert.ToDouble(variable.CountOfRegisters)).ToString());

            IModbusCommand command = new ModbusCommand(
                ModbusFunctionCodes.ReadHoldingRegisters,
                CommandSendingMode.SingleRegister,
                registerAddressToSend,
                countOfRegistersToSend,
                this.Address);
            this.frameTransmitterModbus.TotalDelay = this.Delay;
            try
            {
                this.IsCommunicating = true;
                this.commandSenderModbus.Send(command);
                // Only model 370 waits 150 ms after the exchange. Other models return immediately.
                if (this.Model == 370)
                {
                    System.Threading.Thread.Sleep(150);
                }
            }
            catch (HardwareException ex)
            {
                ModelException modelException = new ModelException(string.Format(Localization.strErrorDuringReadingDeviceVariable,
                    variable.Name, ex.Message, ex), ex);
                if (ex.Data.Contains(true))
                    modelException.Data.Add(true, true);
                throw modelException;
            }
            finally
            {
                this.IsCommunicating = false;
            }

            // Copying into the image rather than decoding the response directly lets
            // FindVariableValue locate variables that share a register with others.
            for (byte j = 0; j <= ((countOfRegistersToSend * 2) - 1); j++)
            {
                this.specificationVariablesValues[j + (registerAddressToSend * 2)] = command.ResponseData[j];
            }
            byte[] variableValue = VariableHelper.FindVariableValue(variable, this.specificationVariablesValues.ToArray());
            if (variable.EnumType != null)
            {
                this.parseVariableEnumerationType(variable, this.enumerations);
            }
            this.parseVariableTypeAndValue(variable, variableValue, false);

            this.responseLogger.Error(string.Format("Прочитана переменная: {0}", variable.Name));
        }

        /// <summary>
        /// Читает заводскую переменную.
        /// </summary>
        /// <param name="variable">Переменная.</param>
        public void ReadFactoryVariable(Variable variable)
        {
            // Reads one factory variable with a holding-register request. Neither the
            // specification image nor factoryVariablesValues is touched.
            Contract.Requires<ArgumentNullException>(variable != null, Localization.strVariableIsNull);
            ushort registerAddressToSend = ushort.Parse(variable.RegisterAddress, System.Globalization.NumberStyles.HexNumber);
            byte countOfRegistersToSend = byte.Parse(Math.Ceiling(Convert.ToDouble(variable.CountOfRegisters)).ToString());

            IModbusCommand command = new ModbusCommand(
                ModbusFunctionCodes.ReadHoldingRegisters,
                CommandSendingMode.SingleRegister,
                registerAddressToSend,
                countOfRegistersToSend,
                this.Address);
            this.frameTransmitterModbus.TotalDelay = this.Delay;
            try
            {
                this.IsCommunicating = true;
                // No pause follows, even for model 370, unlike ReadVariable.
                this.commandSenderModbus.Send(command);
            }
            catch (HardwareException ex)
            {
                ModelException modelException = new ModelException(string.Format(Localization.strErrorDuringReadingFactoryVariable,
                    variable.Name, ex.Message, ex), ex);
                if (ex.Data.Contains(true))
                    modelException.Data.Add(true, true);
                throw modelException;
            }
            finally
            {
                this.IsCommunicating = false;
            }
            // Decodes straight from the response bytes, so the factory helper locates the value
            // relative to this response rather than to an image.
            byte[] variableValue = VariableHelper.FindFactoryVariableValue(variable, command.ResponseData.ToArray());
            if (variable.EnumType != null)
            {
                // Factory enum types resolve against FactoryEnumerations, and the true flag below
                // lets getEnumItem create an entry for an unknown value.
                this.parseVariableEnumerationType(variable, this.factoryEnumerations);
            }
            this.parseVariableTypeAndValue(variable, variableValue, true);

            this.responseLogger.Error(string.Format("Прочитана заводская переменная: {0}", variable.Name));
        }

        /// <summary>
        /// Записывает в датчик одну переменную или связанную группу переменных.
        /// </summary>
        /// <param name="variablesToChange">Коллекция переменных для записи.</param>
        /// <param name="valuesToWrite">Коллекция записываемых значений.</param>
        /// <param name="isFactoryWriting">Запись в заводскую область.</param>
        public void _WriteSomeVariables(List<string> variablesToChange, List<object> valuesToWrite, bool isFactoryWriting)
        {
            // All three checks throw ArgumentNullException, including the one that compares the
            // counts. The names must be one variable plus all of its WriteOnlyWith partners, which
            // prepareVariableToSend enforces.
            Contract.Requires<ArgumentNullException>(variablesToChange != null, Localization.strVariablesIsNull);
            Contract.Requires<ArgumentNullException>(valuesToWrite != null, Localization.strCountOfNamesOfVariablesToChangeAndCounOfvaluesToWriteNotCoincide);
            Contract.Requires<ArgumentNullException>(variablesToChange.Count == valuesToWrite.Count, "Localization.strDiscrepancyCountVariableAndValues");
            // Factory writes pack against FactoryVariables, all others against
            // SpecificationVariables.
            List<Variable> variables = specificationVariables;
            if (isFactoryWriting)
                variables = this.factoryVariables;
            ushort registerStartAddressToSend;
            // For models other than 370 this call makes its own read exchange first, so a write
            // can fail before the write frame is ever sent.
            byte[] dataToSend = prepareVariableToSend(variablesToChange, valuesToWrite, variables, floatFormat, out registerStartAddressToSend);
            // The register count is bytes / 2: a 6-byte buffer writes 3 registers, starting at the
            // lowest register of the group.
            IModbusCommand command = new ModbusCommand(ModbusFunctionCodes.WriteMultipleRegisters, CommandSendingMode.MultipleRegistersAndCheck, registerStartAddressToSend, (byte)(dataToSend.Length / 2), this.Address, dataToSend);

            try
            {
                this.IsCommunicating = true;
                this.commandSenderModbus.Send(command);
            }
            catch (HardwareException ex)
            {
                ModelException modelException = new ModelException(string.Format(Localization.strErrorDuringWritingDataToDevice,
                    string.Join(", ", variablesToChange.Select(b => b)), ex.Message, ex), ex);
                if (ex.Data.Contains(true))
                    modelException.Data.Add(true, true);
                throw modelException;
            }
            finally
            {
                this.IsCommunicating = false;
            }

            // Only a successful factory write is mirrored into factoryVariablesValues, at register
            // × 2. The specification image keeps its old bytes until the registers are read again.
            if (isFactoryWriting)
                for (int i = 0; i < dataToSend.Length; ++i)
                    this.factoryVariablesValues[(registerStartAddressToSend * 2) + i] = dataToSend[i];

            // Logs every name given by the caller, skipping null entries.
            variablesToChange.ForEach(x => { if (x != null) responseLogger.Error(string.Format("Записана переменная: {0}", x)); });
        }

        /// <summary>
        /// Packs the given variables in list order into one write, starting at the first variable's
        /// register. There is no read of the current registers and no WriteOnlyWith check, so the
        /// variables must be contiguous and complete.
        /// </summary>
        public void WriteSomeVariables(List<Variable> variablesToChange, List<object> valuesToWrite)
        {
            Contract.Requires<ArgumentNullException>(variablesToChange != null, Localization.strVariablesIsNull);
            Contract.Requires<ArgumentNullException>(valuesToWrite != null, Localization.strValuesIsNull);

            List<byte> valuesToList = new List<byte>();
            // An empty list throws ArgumentOutOfRangeException here, because only null is checked
            // above.
            ushort startRegister = ushort.Parse(variablesToChange[0].RegisterAddress, NumberStyles.HexNumber);
            float sumOfRegisters = 0;
            int valueIndex = 0;
            bool halfBitFlag = false;
            // Variables counting below 0.5 registers come in pairs: only the second of each pair
            // converts a value, at the current value index. For example, with A (1 register), B
            // (0.25), C (0.25) and D (2), A uses value 0, B adds nothing, C uses value 1 and D
            // uses value 2.
            foreach (var item in variablesToChange)
            {
                float countRegistersInVariable = float.Parse(item.CountOfRegisters.ToString());
                sumOfRegisters += countRegistersInVariable;
                // A count of exactly 0.5 is not below 0.5, so such a variable takes the else
                // branch and contributes its own value.
                if (countRegistersInVariable < 0.5)
                {
                    if (halfBitFlag)
                    {
                        byte[] valueInByte = VariableHelper.ValueToBytes(valuesToWrite[valueIndex], item, FloatFormat);
                        valuesToList.AddRange(valueInByte);
                        valueIndex++;
                    }
                    halfBitFlag = !halfBitFlag;
                }
                else
                {
                    byte[] valueInByte = VariableHelper.ValueToBytes(valuesToWrite[valueIndex], item, FloatFormat);
                    valuesToList.AddRange(valueInByte);
                    valueIndex++;
                }
            }
            // The float sum is rounded to a byte. In the A, B, C, D example, 1 + 0.25 + 0.25 + 2 =
            // 3.5 becomes 4, because Convert.ToByte rounds halves to even.
            byte countOfRegister = Convert.ToByte(sumOfRegisters);
            IModbusCommand command = new ModbusCommand(ModbusFunctionCodes.WriteMultipleRegisters,
                CommandSendingMode.MultipleRegistersAndCheck, startRegister, countOfRegister, Address, valuesToList.ToArray());
            try
            {
                this.IsCommunicating = true;
                this.commandSenderModbus.Send(command);
            }
            catch (HardwareException ex)
            {
                ModelException modelException = new ModelException(string.Format(Localization.strErrorDuringWritingDataToDevice,
                    string.Join(",", variablesToChange.Select(b => b.Name)), ex.Message, ex), ex);
                if (ex.Data.Contains(true))
                    modelException.Data.Add(true, true);
                throw modelException;
            }
            finally
            {
                this.IsCommunicating = false;
            }

            // Logs each variable name, skipping variables whose Name is null.
            variablesToChange.ForEach(x => { if (x.Name != null) responseLogger.Error(string.Format("Записана переменная: {0}", x.Name)); });
        }

        /// <summary>
        /// Packs specification variables the same way as _WriteSomeVariables but sends the
        /// WriteSingleRegister function with a check. For model 370 the packing starts from a
        /// zeroed buffer instead of the device contents.
        /// </summary>
        public void WriteVariableM370(List<string> variablesToChange, List<object> valuesToWrite)
        {
            Contract.Requires<ArgumentNullException>(variablesToChange != null, Localization.strVariablesIsNull);
            Contract.Requires<ArgumentNullException>(valuesToWrite != null, Localization.strCountOfNamesOfVariablesToChangeAndCounOfvaluesToWriteNotCoincide);
            Contract.Requires<ArgumentNullException>(variablesToChange.Count == valuesToWrite.Count, "Localization.strDiscrepancyCountVariableAndValues");
            List<Variable> variables = specificationVariables;
            ushort registerStartAddressToSend;
            byte[] dataToSend = prepareVariableToSend(variablesToChange, valuesToWrite, variables, floatFormat, out registerStartAddressToSend);
            IModbusCommand command = new ModbusCommand(ModbusFunctionCodes.WriteSingleRegister, CommandSendingMode.MultipleRegistersAndCheck,
                registerStartAddressToSend, (byte)(dataToSend.Length / 2), this.Address, dataToSend);

            try
            {
                this.IsCommunicating = true;
                this.commandSenderModbus.Send(command);
                // A 100 ms pause follows each successful write.
                System.Threading.Thread.Sleep(100);
            }
            catch (HardwareException ex)
            {
                ModelException modelException = new ModelException(string.Format(Localization.strErrorDuringWritingDataToDevice,
                    string.Join(", ", variablesToChange.Select(b => b)), ex.Message, ex), ex);
                if (ex.Data.Contains(true))
                    modelException.Data.Add(true, true);
                throw modelException;
            }
            finally
            {
                this.IsCommunicating = false;
            }

            // The image is not updated after this write. The new values appear only after the
            // registers are read again.
            variablesToChange.ForEach(x => { if (x != null) responseLogger.Error(string.Format("Записана переменная: {0}", x)); });
        }

        /// <summary>
        /// Тестирует состояние датчика.
        /// </summary>
        public void TestTransmitterState()
        {
            // Clears the list first, so if either read below throws, callers see an empty list
            // rather than stale errors.
            this.transmitterErrors.Clear();
            // Each read is its own exchange and fails on the contract if the named variable is
            // missing from SpecificationVariables.
            this.ReadVariable(this.GetVariable("Ошибки"));
            this.ReadVariable(GetVariable("Предупреждения"));
            // Turns the two freshly read Values into messages and replaces the list instance.
            this.transmitterErrors = this.refreshTransmitterErrors();
            // Writes one summary line, then one line per message, to the status logger.
            this.statusLogger.Error(this.transmitterErrors.Count > 0 ? "В датчике обнаружены ошибки" : "В датчике ошибок не обнаружено");
            foreach (string s in this.transmitterErrors)
            {
                this.statusLogger.Error(s);
            }
        }

        /// <summary>
        /// Makes no exchange with the device. It reads the Values left by the last
        /// ReadAlarmVariablesM370 or ReadAllVariablesM370, so call one of those first.
        /// </summary>
        public void TestTransmitterStateM370()
        {
            this.transmitterErrors.Clear();
            // The position of each alarm name selects the entry of ModbusNamesM370.Errors, so both
            // must be in the same order. If only the third alarm is nonzero, errors holds
            // Errors[2].
            List<string> errors = new List<string>(4);
            int index = 0;
            foreach (var alarm in new string[] { "Аварийный сигнал превышения верхней уставки", "Аварийный сигнал выхода за нижнюю уставку",
                "Аварийный сигнал незаполненного трубопровода", "Аварийный сигнал обрыва катушек"})
            {
                // The Value must be an EnumItem, as the Enum type produces. Any other type makes
                // the cast throw, and a null Value throws NullReferenceException.
                if (Convert.ToByte(((EnumItem)GetVariable(alarm).Value).EnumValue) != 0)
                    errors.Add(ModbusNamesM370.Errors[index]);
                index++;
            }

            // Replaces the list that was cleared above with a new instance.
            this.transmitterErrors = errors;
            this.statusLogger.Error(this.transmitterErrors.Count > 0 ? "В датчике обнаружены ошибки" : "В датчике ошибок не обнаружено");
            foreach (string s in this.transmitterErrors)
            {
                this.statusLogger.Error(s);
            }
        }

        /// <summary>
        /// Builds the byte buffer for writing a group of related variables and returns, through the
        /// out parameter, the lowest register of the group. Only the first name decides the group:
        /// the variable with that name plus every variable whose WriteOnlyWith equals it.
        /// </summary>
        private byte[] prepareVariableToSend(List<string> namesOfVariablesToChange, List<object> valuesToWrite, List<Variable> variables, string floatFormat, out ushort registerStartAddressToSend)
        {
            #region Contract

            Contract.Requires<ArgumentNullException>(namesOfVariablesToChange != null && namesOfVariablesToChange.Count != 0, Localization.strNamesOfVariablesToChangeIsNullOrEmpty);
            Contract.Requires<ArgumentNullException>(valuesToWrite != null && valuesToWrite.Count != 0, Localization.strValuesToWriteIsNullOrEmpty);
            Contract.Requires<ArgumentNullException>(namesOfVariablesToChange.Count == valuesToWrite.Count, Localization.strCountOfNamesOfVariablesToChangeAndCounOfvaluesToWriteNotCoincide);
            Contract.Requires<ArgumentNullException>(variables != null && variables.Count != 0, Localization.strVariablesIsNullOrEmpty);
            Contract.Requires<ArgumentNullException>(floatFormat != null, Localization.strFloatFormatIsNull);
            Contract.Requires<ArgumentException>(floatFormat == "0,1,2,3" || floatFormat == "2,3,0,1" || floatFormat == "1,0,3,2" || floatFormat == "3,2,1,0", "Invalid float format");

            #endregion
            // Values are used in the order of the group (the named variable first, then its
            // partners in table order), not in the order of the names given.
            string firstVariable = namesOfVariablesToChange[0];
            int countVariablesToChange = 0;
            int valueToWriteIndex = 0;
            List<Variable> variablesToChange = new List<Variable>();
            foreach (Variable variable in variables)
            {
                if (firstVariable == variable.Name)
                {
                    variablesToChange.Add(variable);
                    countVariablesToChange++;
                }
            }
            foreach (Variable variable in variables)
            {
                if (variable.WriteOnlyWith == firstVariable)
                {
                    variablesToChange.Add(variable);
                    countVariablesToChange++;
                }
            }
            // Each variable found adds one to the count and each name that matches it subtracts
            // one. With table variables A and B (B written only with A), names ["A","B"] give 2 −
            // 2 = 0 and pass, while ["A"] or ["A","A","B"] leave a nonzero count and throw.
            foreach (string s in namesOfVariablesToChange)
            {
                foreach (Variable var in variablesToChange)
                {
                    if (s == var.Name)
                        countVariablesToChange--;
                }
            }
            if (countVariablesToChange != 0)
                throw new ModelException(string.Format(Localization.strErrorDuringWritingRelatedVariables, firstVariable));

            // The span runs from the lowest register to the highest register + ceil(count − 1).
            // For example, A at 0x20 with 2 registers ends at 0x21, and B at 0x22 with 0.25 adds
            // ceil(−0.75) = 0 and ends at 0x22. The span is 0x20 to 0x22.
            ushort registerStartAddress = variablesToChange[0].RegisterAddressProperty;
            ushort registerEndAddress = Convert.ToUInt16(variablesToChange[0].RegisterAddressProperty + Convert.ToByte(Math.Ceiling(variablesToChange[0].CountOfRegisters - 1)));
            foreach (Variable variable in variablesToChange)
            {
                if (variable.RegisterAddressProperty < registerStartAddress)
                {
                    registerStartAddress = variable.RegisterAddressProperty;
                }
                if ((variable.RegisterAddressProperty + (byte)Math.Ceiling(variable.CountOfRegisters - 1)) > registerEndAddress)
                {
                    registerEndAddress = Convert.ToUInt16(variable.RegisterAddressProperty + Convert.ToByte(Math.Ceiling(variable.CountOfRegisters - 1)));
                }
            }
            registerStartAddressToSend = registerStartAddress;
            // Two bytes per register: the 0x20 to 0x22 span gives (2 + 1) × 2 = 6 bytes.
            int countOfByteOfDataToWrite = (((registerEndAddress - registerStartAddress) + 1) * 2);
            byte[] dataToSend = new byte[countOfByteOfDataToWrite];
            // For models other than 370, the current span is read first so bits, bytes and
            // registers not covered by the new values keep their device contents. For model 370
            // those positions are sent as zeros.
            if (this.Model != 370)
            {
                IModbusCommand command = new ModbusCommand(ModbusFunctionCodes.ReadHoldingRegisters,
                CommandSendingMode.SingleRegister, registerStartAddressToSend, (byte)(countOfByteOfDataToWrite / 2),
                this.Address);
                try
                {
                    this.IsCommunicating = true;
                    this.commandSenderModbus.Send(command);
                    // Exactly the span length is copied. A shorter response throws
                    // IndexOutOfRangeException, which is not caught here.
                    byte[] variableValue = command.ResponseData.ToArray();
                    for (int i = 0; i < countOfByteOfDataToWrite; i++)
                    {
                        dataToSend[i] = variableValue[i];
                    }
                }
                catch (HardwareException ex)
                {
                    // This message is formatted with the hardware message and the exception only,
                    // with no variable names.
                    ModelException modelException = new ModelException(string.Format(
                        Localization.strErrorDuringWritingDataToDevice, ex.Message, ex), ex);
                    if (ex.Data.Contains(true))
                        modelException.Data.Add(true, true);
                    throw modelException;
                }
                finally
                {
                    this.IsCommunicating = false;
                }
            }
            // A variable whose type text does not parse is skipped and does not use up a value, so
            // the values of later variables in the group shift forward by one.
            foreach (Variable variable in variablesToChange)
            {
                ModbusType typeInfo;
                if ((VariableHelper.TryParseModbusType(variable.Type, out typeInfo)))
                {
                    variable.TypeInfo = typeInfo;
                    byte[] valueOfByteToWrite = VariableHelper.ValueToBytes(valuesToWrite[valueToWriteIndex], variable, floatFormat);
                    // Whole and half-register counts copy count × 2 bytes at offset (register −
                    // start) × 2. For example, 1.5 registers copy 3 bytes, and 2 registers at 0x21
                    // with start 0x20 fill bytes 2 to 5. Other fractions above 1, such as 1.25,
                    // copy nothing and keep the value index.
                    if (variable.CountOfRegisters >= 1f)
                    {
                        if ((variable.CountOfRegisters % 1f == 0f) || (variable.CountOfRegisters % 1f == 0.5f))
                        {
                            for (int j = 0; j < (int)(variable.CountOfRegisters * 2f); j++)
                            {
                                int i = ((variable.RegisterAddressProperty - registerStartAddress) * 2) + j;
                                dataToSend[i] = valueOfByteToWrite[j];
                            }
                            valueToWriteIndex++;
                        }
                    }
                    else
                    {
                        // Byte offset of the variable's register in the buffer. The fraction × 100
                        // selects the helper: 0.1 gives 10 for one bit, 0.25 gives 25 for four
                        // bits and 0.5 gives 50 for one byte, each placed at ValueOffSet.
                        byte numRegToSet = (byte)((variable.RegisterAddressProperty - registerStartAddress) * 2);
                        // A fraction matching no case writes nothing but still uses up a value
                        // below.
                        switch ((int)((variable.CountOfRegisters % 1) * 100))
                        {
                            case 10:
                                // The helpers return the buffer and the result is assigned back,
                                // so later variables work on what the helper returned.
                                dataToSend = VariableHelper.writeOneBitInRegister(dataToSend, variable.ValueOffSet, valueOfByteToWrite[0], numRegToSet);
                                break;
                            case 25:
                                dataToSend = VariableHelper.writeFourBitsInRegister(dataToSend, variable.ValueOffSet, valueOfByteToWrite[0], numRegToSet);
                                break;
                            case 50:
                                dataToSend = VariableHelper.writeOneByteInRegister(dataToSend, variable.ValueOffSet, valueOfByteToWrite[0], numRegToSet);
                                break;
                        }
                        valueToWriteIndex++;
                    }
                }
            }
            return dataToSend;
        }

        /// <summary>
        /// Both Values must already have been read and must convert to a byte, 0 to 255. Otherwise
        /// Convert.ToByte throws.
        /// </summary>
        private List<string> refreshTransmitterErrors()
        {
            Byte firstErrorByte = Convert.ToByte(GetVariable("Ошибки").Value);
            Byte firstWarningByte = Convert.ToByte(GetVariable("Предупреждения").Value);
            return VariableHelper.ParseErrorWarningByte(firstErrorByte, firstWarningByte);
        }

        /// <summary>
        /// Вызывает событие перед изменением параметров обмена.
        /// </summary>
        public void RaiseCommunicationParametersWillChangeEvent()
        {
            // No code in this class raises this event by itself. It fires only through this
            // method, synchronously on the caller's thread.
            if (this.CommunicationParametersWillChange != null)
                this.CommunicationParametersWillChange(this, System.EventArgs.Empty);
        }

        /// <summary>
        /// Вызывает событие после изменения параметров обмена.
        /// </summary>
        public void RaiseCommunicationParametersChangedEvent()
        {
            // Like the event before the change, this is raised only through this method.
            if (this.CommunicationParametersChanged != null)
                CommunicationParametersChanged(this, System.EventArgs.Empty);
        }

        /// <summary>
        /// Возвращает строку, представляющую датчик.
        /// </summary>
        /// <returns>Строка, представляющая датчик.</returns>
        public override string ToString()
        {
            // The postcondition holds because the constructor always sets the string from
            // string.Format, which returns a non-null string.
            Contract.Ensures(Contract.Result<string>() != null);
            return this.identificationString;
        }

        private EnumItem getEnumItem(Enumeration enumeration, uint value, bool isFactoryVariable)
        {
            // The enumeration is looked up again by name in the factory or regular list, and the
            // value is searched among that list entry's items. An enumeration name missing from
            // the list throws NullReferenceException.
            EnumItem enumItem = (isFactoryVariable
                                ? this.factoryEnumerations.Find(x => enumeration.Name == x.Name).EnumItems.ToList()
                                : this.enumerations.Find(x => enumeration.Name == x.Name).EnumItems.ToList())
                                .Find(x => x.EnumValue == value);
            // For factory variables only, an unknown value gets a new decimal item: value 7
            // becomes "Undefined (7)", and it is added to the passed enumeration's items. For
            // other variables an unknown value returns null, which becomes the variable's Value.
            if (enumItem == null & isFactoryVariable)
            {
                enumItem = new EnumItem()
                {
                    IsDecimal = true,
                    EnumValue = value,
                    Name = string.Format("Undefined ({0})", value)
                };
                enumeration.EnumItems.Add(enumItem);
            }
            return enumItem;
        }

        private void parseVariableEnumerationType(Variable variable, List<Enumeration> enums)
        {
            Enumeration enumTypeInfo = null;
            // Failure to resolve stops the whole read with ModelException, naming both the enum
            // type and the variable.
            if (VariableHelper.TryParseEnumType(variable.EnumType, enums, out enumTypeInfo))
            {
                variable.EnumTypeInfo = enumTypeInfo;
            }
            else
            {
                throw new ModelException(string.Format(Localization.strErrorParsingEnumType,
                    variable.EnumType, variable.Name));
            }
        }

        private void parseVariableTypeAndValue(Variable variable, byte[] valueArray, bool isFactoryVariable)
        {
            ModbusType typeInfo;
            // The steps run in this order: type, then the nominal-diameter context, then the
            // value, then the enum item, then the limits. The limits need both TypeInfo and that
            // context.
            if (VariableHelper.TryParseModbusType(variable.Type, out typeInfo))
            {
                variable.TypeInfo = typeInfo;
                // The context is copied only when both strings are known. Otherwise the variable
                // keeps any context it already had, and parseVariableLimits checks that.
                if (variable.TypeInfo == ModbusType.UShortToFloatBasedOnNomDiameter)
                    if (this.flowUnits != null && this.nominalDiameter != null)
                    {
                        variable.FlowUnitsM370 = this.flowUnits;
                        variable.NominalDiameterM370 = this.nominalDiameter;
                    }
                // Conversion honours FloatFormat. For Enum types the raw number is then converted
                // to uint and mapped to an EnumItem.
                object value = VariableHelper.BytesToValue(valueArray, variable, this.FloatFormat);
                variable.Value = variable.TypeInfo == ModbusType.Enum ?
                    this.getEnumItem(variable.EnumTypeInfo, Convert.ToUInt32(value), isFactoryVariable) : value;
                // Limits are parsed only when both MinValue and MaxValue are non-blank. The &
                // evaluates both sides, giving the same result as &&.
                if (!string.IsNullOrWhiteSpace(variable.MinValue) & !string.IsNullOrWhiteSpace(variable.MaxValue))
                    this.parseVariableLimits(variable);
            }
            else
            {
                // A type text that VariableHelper cannot parse stops the read with ModelException.
                throw new ModelException(string.Format(Localization.strErrorParsingVariableType,
                    variable.Type, variable.Name));
            }
        }

        private void parseVariableLimits(Variable variable)
        {
            // Parsing uses the current culture, so "1,5" and "1.5" are read differently depending
            // on the system settings. A failed TryParse leaves 0: a Byte variable with Max "abc"
            // and Min "5" gets 0 < 5 and throws.
            switch (variable.TypeInfo)
            {
                case ModbusType.Float:
                    float floatMax;
                    float.TryParse(variable.MaxValue, NumberStyles.Float, CultureInfo.CurrentCulture, out floatMax);
                    variable.MaxValueInfo = floatMax;
                    float floatMin;
                    float.TryParse(variable.MinValue, NumberStyles.Float, CultureInfo.CurrentCulture, out floatMin);
                    variable.MinValueInfo = floatMin;
                    if (floatMax < floatMin)
                        throw new ModelException(string.Format(Localization.strErrorParsingVariableLimits,
                            floatMax, variable.Name, floatMin));
                    break;
                case ModbusType.Byte:
                    byte byteMax;
                    byte.TryParse(variable.MaxValue, NumberStyles.Integer, CultureInfo.CurrentCulture, out byteMax);
                    variable.MaxValueInfo = byteMax;
                    byte byteMin;
                    byte.TryParse(variable.MinValue, NumberStyles.Integer, CultureInfo.CurrentCulture, out byteMin);
                    variable.MinValueInfo = byteMin;
                    if (byteMax < byteMin)
                        throw new ModelException(string.Format(Localization.strErrorParsingVariableLimits,
                            byteMax, variable.Name, byteMin));
                    break;
                case ModbusType.UShort:
                    ushort ushortMax;
                    ushort.TryParse(variable.MaxValue, NumberStyles.Integer, CultureInfo.CurrentCulture, out ushortMax);
                    variable.MaxValueInfo = ushortMax;
                    ushort ushortMin;
                    ushort.TryParse(variable.MinValue, NumberStyles.Integer, CultureInfo.CurrentCulture, out ushortMin);
                    variable.MinValueInfo = ushortMin;
                    if (ushortMax < ushortMin)
                        throw new ModelException(string.Format(Localization.strErrorParsingVariableLimits,
                            ushortMax, variable.Name, ushortMin));
                    break;
                case ModbusType.UInt:
                    uint uintMax;
                    uint.TryParse(variable.MaxValue, NumberStyles.Integer, CultureInfo.CurrentCulture, out uintMax);
                    variable.MaxValueInfo = uintMax;
                    uint uintMin;
                    uint.TryParse(variable.MinValue, NumberStyles.Integer, CultureInfo.CurrentCulture, out uintMin);
                    variable.MinValueInfo = uintMin;
                    if (uintMax < uintMin)
                        throw new ModelException(string.Format(Localization.strErrorParsingVariableLimits,
                            uintMax, variable.Name, uintMin));
                    break;
                case ModbusType.UShortToFloat:
                    float ushortTofloatMax;
                    float.TryParse(variable.MaxValue, NumberStyles.Float, CultureInfo.CurrentCulture, out ushortTofloatMax);
                    variable.MaxValueInfo = ushortTofloatMax;  
                    float ushortTofloatMin;
                    float.TryParse(variable.MinValue, NumberStyles.Float, CultureInfo.CurrentCulture, out ushortTofloatMin);
                    variable.MinValueInfo = ushortTofloatMin;
                    if (ushortTofloatMax < ushortTofloatMin)
                        throw new ModelException(string.Format(Localization.strErrorParsingVariableLimits,
                            ushortTofloatMax, variable.Name, ushortTofloatMin));
                    break;
                case ModbusType.UShortWithSign:
                    short shortMax;
                    short.TryParse(variable.MaxValue, NumberStyles.Integer, CultureInfo.CurrentCulture, out shortMax);
                    variable.MaxValueInfo = shortMax;
                    short shortMin;
                    short.TryParse(variable.MinValue, NumberStyles.Integer, CultureInfo.CurrentCulture, out shortMin);
                    variable.MinValueInfo = shortMin;
                    if (shortMax < shortMin)
                        throw new ModelException(string.Format(Localization.strErrorParsingVariableLimits,
                            shortMax, variable.Name, shortMin));
                    break;
                // Limits are converted with NDiameter.ConversionFactorUshortToFloat from the
                // stored nominal diameter and flow units. The max-below-min check compares the raw
                // parsed numbers, not the converted ones.
                case ModbusType.UShortToFloatBasedOnNomDiameter:
                    if (variable.FlowUnitsM370 != null && variable.NominalDiameterM370 != null)
                    {
                        float ushortTofloatBasedOnNomDiameterMax;
                        float.TryParse(variable.MaxValue, NumberStyles.Float, CultureInfo.CurrentCulture, out ushortTofloatBasedOnNomDiameterMax);
                        variable.MaxValueInfo = NDiameter.ConversionFactorUshortToFloat(variable.NominalDiameterM370, variable.FlowUnitsM370 ,ushortTofloatBasedOnNomDiameterMax);  
                        float ushortTofloatBasedOnNomDiameterMin;
                        float.TryParse(variable.MinValue, NumberStyles.Float, CultureInfo.CurrentCulture, out ushortTofloatBasedOnNomDiameterMin);
                        variable.MinValueInfo = NDiameter.ConversionFactorUshortToFloat(variable.NominalDiameterM370, variable.FlowUnitsM370, ushortTofloatBasedOnNomDiameterMin);
                        if (ushortTofloatBasedOnNomDiameterMax < ushortTofloatBasedOnNomDiameterMin)
                            throw new ModelException(string.Format(Localization.strErrorParsingVariableLimits,
                                ushortTofloatBasedOnNomDiameterMax, variable.Name, ushortTofloatBasedOnNomDiameterMin));

                    }
                    else
                    {
                        // Without both units and diameter, the widest float range is set and any
                        // stored context is cleared. The next decode after FlowUnits and
                        // NominalDiameter are set brings real limits.
                        variable.MaxValueInfo = Single.MaxValue;
                        variable.MinValueInfo = Single.MinValue;
                        variable.FlowUnitsM370 = null;
                        variable.NominalDiameterM370 = null;
                    }
                    break;
                // ByteToFloat variables, like Enum and any unlisted type, keep whatever
                // MinValueInfo and MaxValueInfo they had.
                case ModbusType.ByteToFloat:
                    break;
            }
        }
    }
}
