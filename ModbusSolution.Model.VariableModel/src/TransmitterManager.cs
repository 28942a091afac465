/*
 * Probes a serial line for Modbus devices by opening the port at 9600 baud, then walking every
 * configured speed (in reverse order) and every address in the configured pool range. For each
 * address it reads a model number, reads identification data for some models, and raises
 * TransmitterFound with a new Transmitter. It raises ProgressChanged after each address.
 * StartSearchTransmitters rebuilds the port and the Modbus sender before each search, so the
 * private probe helpers need it to have run first. Selecting a transmitter later moves the shared
 * port to that transmitter's speed.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Diagnostics.Contracts;
using System.IO.Ports;
using System.Linq;
using System.Threading;
using Gets.CrosscuttingConcerns;
using Gets.CrosscuttingConcerns.Extensions;
using Gets.Hardware.Ports.Serial;
using ModbusSolution.CrosscuttingConcerns;
using ModbusSolution.CrosscuttingConcerns.Enums;
using ModbusSolution.HardwareAccess.Modbus;

namespace ModbusSolution.Model.VariableModel
{
    public class TransmitterManager : ITransmitterManager
    {
        #region Fields

        /// <summary>
        /// The upper bound of the progress scale, also sent when a search ends.
        /// </summary>
        private const float maxPercentageValue = 100.0f;
        private readonly Settings settings;
        private readonly ILogger statusLogger;
        private readonly ILogger responseLogger;
        private readonly List<Variable> variables;
        /// <summary>
        /// A scratch buffer reused on every identification read, sized for the 24-byte response
        /// that tryToGetIdentVariables accepts.
        /// </summary>
        private readonly byte[] valuesForIdentVariables;
        /// <summary>
        /// These are the same Variable objects held in variables, so values decoded into them can
        /// later be read back through getVariable.
        /// </summary>
        private readonly List<Variable> identifyVariables;
        private readonly List<Enumeration> enumerations;
        /// <summary>
        /// A single port shared by the search and by every Transmitter it creates; it is created
        /// lazily and reopened on each search.
        /// </summary>
        private SerialPort serialPort;
        private IFrameTransmitterModbus frameTransmitterModbus;
        private ICommandSenderModbus commandSenderModbus;
        /// <summary>
        /// Reset to an empty list at the start of each search.
        /// </summary>
        private IEnumerable<Transmitter> connectedTransmitters;
        #endregion

        #region Events

        public event ProgressChangedEventHandler ProgressChanged;
        public event EventHandler SearchingFinished;
        public event EventHandler SearchingTransmittersStarted;
        public event EventHandler TransmitterSelected;
        public event EventHandler TransmitterUnSelected;
        public event EventHandler TransmitterFound;

        #endregion

        #region ConstructorAndTermalizator

        /// <summary>
        /// Besides storing its arguments, the constructor keeps PollingPeriod in step with the
        /// settings and resolves the four identification variables by name; a name with no match
        /// puts null into identifyVariables.
        /// </summary>
        public TransmitterManager(Settings settings, ILogger statusLogger, ILogger responseLogger)
        {
            Contract.Requires<ArgumentNullException>(settings != null, "settings");
            Contract.Requires<ArgumentNullException>(statusLogger != null, "logger");
            Contract.Requires<ArgumentNullException>(responseLogger != null, "logger");
            
            this.settings = settings;
            this.statusLogger = statusLogger;
            this.responseLogger = responseLogger;
            SelectedTransmitter = null;
            variables = SpecificationLoader.Variables;
            enumerations = SpecificationLoader.Enumerations;
            valuesForIdentVariables = new byte[24];
            connectedTransmitters = new ObservableCollection<Transmitter>();
            // The handler reads the captured settings parameter, which is the same object as
            // this.settings.
            this.settings.PollingPeriodUpdated +=
                delegate { PollingPeriod = settings.PollingPeriod; };
            PollingPeriod = this.settings.PollingPeriod;
            identifyVariables = new List<Variable>{
                getVariable("Идентификатор"),
                getVariable("Серийный номер"),
                getVariable("Адрес устройства"),
                getVariable("Скорость обмена")
            };
        }
        #endregion

        #region Interface realization

        public IEnumerable<Transmitter> ConnectedTransmitters
        {
            get { return connectedTransmitters; }
        }

        public Transmitter SelectedTransmitter
        {
            get;
            set;
        }

        public Settings Settings
        {
            get { return settings; }
        }

        public uint PollingPeriod
        {
            get;
            set;
        }

        /// <summary>
        /// createHardwareServices either returns true or throws, so the body always runs once the
        /// port has opened. The steps run in this order: clear the selection, reset the list,
        /// announce the start, probe, report 100%, announce the finish. An empty result throws
        /// ModelException only when the search was not cancelled.
        /// </summary>
        public void StartSearchTransmitters(CancellationToken token)
        {
            if (createHardwareServices())
            {
                raiseTransmitterUnSelectedEvent();
                connectedTransmitters 
                    = new List<Transmitter>();
                if (SearchingTransmittersStarted != null)
                {
                    SearchingTransmittersStarted(this, EventArgs.Empty);
                }
                bool found = searchTransmitters(token);
                onProgressChanged(maxPercentageValue, null);
                SearchingFinished.OnEvent(this, false);
                if (!found && !token.IsCancellationRequested)
                {
                    throw new ModelException(Localization.strNoTransmittersFound);
                }
            }
        }

        /// <summary>
        /// The port is always closed before it is reconfigured, because SerialPort rejects a
        /// PortName change while it is open. Any SystemException, such as a busy or missing port,
        /// becomes a ModelException whose Data holds one true→true entry.
        /// </summary>
        private bool createHardwareServices()
        {
            try
            {
                if (serialPort == null)
                {
                    serialPort = new SerialPort(
                        settings.PortName,
                        (int)BaudRate.BaudRate9600,
                        (Parity)settings.Parity,
                        (int)DataBits.DataBits8,
                        settings.StopBits);
                }
                else
                {
                    serialPort.Close();
                    serialPort.PortName = settings.PortName;
                    // Every search starts at 9600 baud; searchTransmitters switches speed per
                    // pass.
                    serialPort.BaudRate = 9600;
                    serialPort.Parity = (Parity)settings.Parity;
                    serialPort.StopBits = settings.StopBits;
                }
                if (!serialPort.IsOpen)
                {
                    serialPort.Open();
                }
                // A new frame transmitter and command sender are built on each call, so they
                // always wrap the port object as it is now configured.
                frameTransmitterModbus = new FrameTransmitterModbus(serialPort, true, new LoggerMock());
                commandSenderModbus
                    = new CommandSenderModbus(frameTransmitterModbus, new ThreadResource());
                return true;
            }
            catch (SystemException)
            {
                throw new ModelException(
                    string.Format(Localization.strFailedToOpenComPort, settings.PortName))
                {
                    Data = { { true, true } }
                };
            }
        }

        /// <summary>
        /// Returns true if at least one device was reported. Example: 3 speeds and addresses 1–10
        /// give a step of 100/(3·10) ≈ 3.33, so progress rises by that much per probed address. The
        /// integer cast in onProgressChanged shows it as 3, 6, 10, …
        /// </summary>
        private bool searchTransmitters(CancellationToken token)
        {
            bool found = false;
            var speeds = new List<ExchangeSpeed>();
            speeds.AddRange(settings.Speeds);
            var addressRange = getSearchAddressRange();
            // Reversing the list makes the configured speeds run from last to first.
            speeds.Reverse();
            float progressPerAddress = maxPercentageValue/(speeds.Count*addressRange.Count);
            float percentageOfProgress = 0;
            foreach (ExchangeSpeed speed in speeds)
            {
                // Checking for cancellation here and again in the inner loop means a cancelled
                // token ends the current address scan and every remaining speed.
                if (token.IsCancellationRequested)
                    break;
                int newSpeed = transformSpeed((BaudRate)speed);
                configureComPort(newSpeed);
                frameTransmitterModbus.TotalDelay = 132;
                foreach (byte address in addressRange)
                {
                    int transmitterModel = -1;
                    bool success = false;
                    if (token.IsCancellationRequested)
                        break;
                    transmitterModel = tryToGetModelNum(address);
                    // Models 300, 305 and 390 need a second identification read, while 360 and 370
                    // count as found once the model read succeeds. Any other value, including -1,
                    // leaves success false, and the address only advances progress.
                    if ((transmitterModel == 300) 
                        || (transmitterModel == 305) 
                        || (transmitterModel == 390))
                    {
                        success = tryToGetIdentVariables(address);
                    }
                    else if ((transmitterModel == 360)
                        || (transmitterModel == 370))
                    {
                        success = true;
                    }
                    if (success)
                    {
                        ushort id = 0;
                        uint serNum = 0;
                        ushort submodel = 0;
                        if (transmitterModel == 300
                            || transmitterModel == 305
                            || transmitterModel == 390)
                        {
                            // These values come from the shared Variable objects that
                            // tryToGetIdentVariables filled in for this address a moment before.
                            id = Convert.ToUInt16(
                                getVariable("Идентификатор").Value);
                            serNum = Convert.ToUInt32(
                                getVariable("Серийный номер").Value);
                        }
                        else if (transmitterModel == 370)
                        {
                            id = 370;
                            serNum = 0;
                        }
                        else if (transmitterModel == 360)
                        {
                            id = 360;
                            serNum = 0;
                            // When the submodel probe fails (-1), the submodel is 0.
                            submodel = tryToGetSubmodelNum(address) != -1 ?
                                Convert.ToUInt16(tryToGetSubmodelNum(address)) : (ushort)0;
                        }
                        else
                        {
                            continue;
                        }
                        var transmitter = new Transmitter(
                            serialPort,
                            address,
                            newSpeed,
                            id,
                            serNum,
                            statusLogger,
                            responseLogger,
                            submodel);
                        if (TransmitterFound != null)
                        {
                            // The Transmitter itself is passed as the event argument, and handlers
                            // own any further use of it.
                            TransmitterFound(this, transmitter);
                        }
                        found = true;
                    }
                    percentageOfProgress += progressPerAddress;
                    onProgressChanged(percentageOfProgress, null);
                }
            }
            return found;
        }

        /// <summary>
        /// Reapplies parity and stop bits from settings along with the new speed. SerialPort lets
        /// these change while the port stays open, so the port does not have to be reopened between
        /// speed passes.
        /// </summary>
        private void configureComPort(int speed)
        {
            try
            {
                serialPort.Parity = (Parity)settings.Parity;
                serialPort.StopBits = settings.StopBits;
                serialPort.BaudRate = speed;
            }
            catch (SystemException)
            {
                throw new ModelException(
                    string.Format(Localization.strFailedToConfigureComPort, settings.PortName))
                {
                    Data = { { true, true } }
                };
            }
        }

        /// <summary>
        /// The port speed is changed before TransmitterSelected fires, so handlers already talk at
        /// the selected device's rate. A failure throws before the event is raised.
        /// </summary>
        public void RaiseTransmitterSelectedEvent()
        {
            configureComPortSpeed();
            if (TransmitterSelected != null)
            {
                TransmitterSelected(this, EventArgs.Empty);
            }
        }

        public void ConfigureComPortSpeed()
        {
            configureComPortSpeed();
        }

        /// <summary>
        /// SelectedTransmitter must be set. A null one raises NullReferenceException, which is also
        /// a SystemException, so it shows up as the same configure-failed ModelException.
        /// </summary>
        private void configureComPortSpeed()
        {
            try
            {
                serialPort.BaudRate = SelectedTransmitter.Speed;
            }
            catch (SystemException)
            {
                throw new ModelException(
                    string.Format(Localization.strFailedToConfigureComPort, settings.PortName))
                {
                    Data = { { true, true } }
                };
            }
        }

        public void RaiseTransmitterUnSelectedEvent()
        {
            raiseTransmitterUnSelectedEvent();
        }

        /// <summary>
        /// The event fires before the selection is cleared, so handlers can still read the
        /// transmitter being dropped.
        /// </summary>
        private void raiseTransmitterUnSelectedEvent()
        {
            if (TransmitterUnSelected != null)
            {
                TransmitterUnSelected(this, EventArgs.Empty);
            }
            SelectedTransmitter = null;
        }
        #endregion

        #region HelperMethods

        /// <summary>
        /// Builds the inclusive list of pool addresses, for example start 1 and end 4 give [1, 2,
        /// 3, 4]. An end below the start throws before any probing.
        /// </summary>
        private List<byte> getSearchAddressRange()
        {
            if (settings.EndPoolAddress < settings.StartPoolAddress)
            {
                throw new ModelException(
                    string.Format(Localization.strWrongAddressRange));
            }
            var rangeList = new List<byte>();
            for (byte i = settings.StartPoolAddress; i <= settings.EndPoolAddress; i++)
            {
                rangeList.Add(i);
            }
            return rangeList;
        }

        /// <summary>
        /// Reads 16 items starting at 16 by type name and accepts only an exact 24-byte reply. Each
        /// identification variable is then decoded from that buffer, resolving its enum type first.
        /// It returns true if at least one variable's Modbus type parsed. A send failure here is
        /// not swallowed as it is in the model probe: it becomes a ModelException that ends the
        /// whole search.
        /// </summary>
        private bool tryToGetIdentVariables(byte address)
        {
            bool success = false;
            IModbusCommand command
                = new ModbusCommand(ModbusFunctionCodes.ReadHoldingRegisters, CommandSendingMode.ByTypeName, 16, 16, address);
            try
            {
                commandSenderModbus.Send(command);
            }
            catch (Exception ex)
            {
                throw new ModelException(
                    string.Format(Localization.strErrorDuringSearchingDevices,
                                  ex.Message), ex);
            }
            if (command.ResponseData.Count == 24)
            {
                for (byte i = 0; i < 24; i++)
                {
                    valuesForIdentVariables[i] = command.ResponseData[i];
                }
                foreach (var var in identifyVariables)
                {
                    byte[] variableValuesByte
                        = VariableHelper.FindVariableValue(var, valuesForIdentVariables.ToArray());
                    if (var.EnumType != null)
                    {
                        Enumeration enumeration = null;
                        if (VariableHelper.TryParseEnumType(var.EnumType, enumerations, out enumeration))
                        {
                            var.EnumTypeInfo = enumeration;
                        }
                    }
                    ModbusType modbusType;
                    if (VariableHelper.TryParseModbusType(var.Type, out modbusType))
                    {
                        var.TypeInfo = modbusType;
                        var variableValue
                             = VariableHelper.BytesToValue(variableValuesByte, var, "0,1,2,3");
                        // For enum-typed variables the raw value is replaced by the matching
                        // EnumItem, which is null when the enumeration has no item with that
                        // value.
                        var.Value = var.TypeInfo == ModbusType.Enum
                                        ? getEnumItem(var.EnumTypeInfo, Convert.ToByte(variableValue))
                                        : variableValue;
                        success = true;
                    }
                }
            }
            return success;
        }

        /// <summary>
        /// Tries a read by number first. If that throws, it retries with a read by address. If both
        /// throw, the address counts as empty and -1 is returned. The reply must be exactly 2
        /// bytes. Raw values 1–3 are reported as 370 and 18–22 as 360; any other value is returned
        /// unchanged, so 300 stays 300.
        /// </summary>
        private int tryToGetModelNum(byte address)
        {
            Variable variable = getVariable("Идентификатор");
                IModbusCommand command
                    = new ModbusCommand(ModbusFunctionCodes.ReadHoldingRegisters, CommandSendingMode.ByNumber, 0, 1, address);
                try
                {
                    commandSenderModbus.Send(command);
                }
                catch
                {
                    // Reassigning command here makes the later ResponseData check read whichever
                    // request succeeded.
                    command =
                        new ModbusCommand(ModbusFunctionCodes.ReadHoldingRegisters, CommandSendingMode.ByAddress, 1100, 2, address);
                    try
                    {
                        commandSenderModbus.Send(command);
                    }
                    catch
                    {
                        return -1; 
                    }
                }

            if (command.ResponseData.Count == 2)
            {
                ModbusType modbusType;
                byte[] variableValueByte
                    = VariableHelper.FindVariableValue(variable, command.ResponseData.ToArray());
                if (VariableHelper.TryParseModbusType(variable.Type, out modbusType))
                {
                    variable.TypeInfo = modbusType;
                    int variableValue
                        = Convert.ToInt32(VariableHelper.BytesToValue(variableValueByte, variable, "0,1,2,3"));
                    if (variableValue > 0 && variableValue <= 3)
                    {
                        return 370;
                    }
                    if (variableValue > 17 && variableValue < 23)
                    {
                        return 360;
                    }
                    return variableValue;
                }
            }
            return -1;
        }

        /// <summary>
        /// Returns -1 when the send throws or the reply is rejected by the length check. Otherwise
        /// it returns the decoded value of the variable named "Модель преобразователя".
        /// </summary>
        private int tryToGetSubmodelNum(byte address)
        {
            Variable variable = getVariable("Модель преобразователя");
                IModbusCommand command;
                try
                {
                    command
                        = new ModbusCommand(ModbusFunctionCodes.ReadHoldingRegisters, CommandSendingMode.ByAddress, 1482, 2, address);
                    commandSenderModbus.Send(command);
                }
                catch
                {
                    return -1;
                }
            if (command.ResponseData.Count != 4)
            {
                byte[] variableValueByte
                    = VariableHelper.FindVariableValue(variable, command.ResponseData.ToArray());
                ModbusType modbusType;
                if (VariableHelper.TryParseModbusType(variable.Type, out modbusType))
                {
                    variable.TypeInfo = modbusType;
                    return Convert.ToInt32(VariableHelper.BytesToValue(variableValueByte, variable, "0,1,2,3"));
                }
            }
            return -1;
        }

        /// <summary>
        /// The float is truncated, so 3.33 is reported as 3 and 99.99 as 99.
        /// </summary>
        private void onProgressChanged(float value, string message)
        {
            if (ProgressChanged != null)
                ProgressChanged(this, new ProgressChangedEventArgs((int)value, message));
        }

        /// <summary>
        /// List.Find returns null when no variable has that name, and callers dereference the
        /// result directly.
        /// </summary>
        private Variable getVariable(string variableName)
        {
            Contract.Requires<ArgumentNullException>(variableName != null,
                                                     Localization.strVariableNameIsNull);
            Variable variable 
                = variables.Find(x => x.Name == variableName);
            return variable;
        }

        /// <summary>
        /// The enumeration is looked up again by name in the loaded list, and the item whose
        /// EnumValue equals value is returned, or null if there is none.
        /// </summary>
        private EnumItem getEnumItem(Enumeration enumeration, byte value)
        {
            var enumItems
                = enumerations
                    .Find(x => enumeration.Name == x.Name)
                    .EnumItems.ToList();
            return enumItems.Find(x => x.EnumValue == value);
        }

        /// <summary>
        /// Maps each supported rate to its integer value, such as BaudRate19200 to 19200, for
        /// SerialPort.BaudRate. Any rate not listed throws HardwareException and stops the search.
        /// </summary>
        private static int transformSpeed(BaudRate speed)
        {
            int newSpeed = 0;
            switch (speed)
            {
                case BaudRate.BaudRate300:
                    newSpeed = (int)BaudRate.BaudRate300;
                    break;
                case BaudRate.BaudRate600:
                    newSpeed = (int)BaudRate.BaudRate600;
                    break;
                case BaudRate.BaudRate1200:
                    newSpeed = (int)BaudRate.BaudRate1200;
                    break;
                case BaudRate.BaudRate2400:
                    newSpeed = (int)BaudRate.BaudRate2400;
                    break;
                case BaudRate.BaudRate4800:
                    newSpeed = (int)BaudRate.BaudRate4800;
                    break;
                case BaudRate.BaudRate9600:
                    newSpeed = (int)BaudRate.BaudRate9600;
                    break;
                case BaudRate.BaudRate14400:
                    newSpeed = (int)BaudRate.BaudRate14400;
                    break;
                case BaudRate.BaudRate19200:
                    newSpeed = (int)BaudRate.BaudRate19200;
                    break;
                case BaudRate.BaudRate38400:
                    newSpeed = (int)BaudRate.BaudRate38400;
                    break;
                default:
                    throw new HardwareException("Wrong BaudRate of serialPort");
            }
            return newSpeed;
        }

        public string GetSettingParity()
        {
            return getSettingParity();
        }

        /// <summary>
        /// Returns the enum member name of the configured parity, for example "None" or "Even".
        /// </summary>
        private string getSettingParity()
        {
            return settings.Parity.ToString();
        }
        #endregion
    }
}
