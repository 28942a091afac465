/*
 * The start of ModbusSolution: a console program that takes the path of a settings file, loads the
 * settings and the general specification, creates TransmitterManager with two log4net loggers and
 * then carries out one typed command a line from standard input (README.md lists them). It prints
 * each result, and on a failed command the error message, and goes on to the next line.
 */
namespace ModbusSolution.App
{
    using System;
    using System.Collections.Generic;
    using System.Globalization;
    using System.IO;
    using System.Linq;
    using System.Text.RegularExpressions;
    using System.Threading;
    using Gets.CrosscuttingConcerns;
    using log4net.Appender;
    using log4net.Layout;
    using ModbusSolution.CrosscuttingConcerns;
    using ModbusSolution.Model.VariableModel;

    public static class Program
    {
        /// <summary>
        /// Transmitters reported since the last search, in report order; select takes a 1-based
        /// position in this list.
        /// </summary>
        private static readonly List<Transmitter> found = new List<Transmitter>();

        /// <summary>
        /// Set in Main before the command loop; period and save change and store its settings.
        /// </summary>
        private static SettingsManager settingsManager;

        /// <summary>
        /// Set in Main before the first command; run reads the selected transmitter from it on
        /// every call.
        /// </summary>
        private static TransmitterManager manager;

        /// <summary>
        /// Returns 2 for a wrong argument count, 1 when the settings or the general specification
        /// fail to load, and 0 at end of input or after quit.
        /// </summary>
        public static int Main(string[] args)
        {
            if (args.Length != 1)
            {
                Console.Error.WriteLine("usage: ModbusSolution.App <settings.xml>");
                return 2;
            }

            try
            {
                settingsManager = new SettingsManager(args[0]);
                settingsManager.LoadSettings();
                // The general specification is loaded before any transmitter is known; select
                // later loads the one for the chosen transmitter's model.
                SpecificationLoader.LoadVariables();
                SpecificationLoader.LoadEnumerations();
            }
            catch (Exception ex)
            {
                Console.WriteLine("error: " + ex.Message);
                return 1;
            }

            // Both loggers write through this one console appender, so each line starts with the
            // logger name, for example "status: ...".
            var appender = new ConsoleAppender { Layout = new PatternLayout("%logger: %message%newline") };
            ILoggerProvider loggers = new LoggerRepositoryWrapper("ModbusSolution", new IAppender[] { appender });
            ILogger statusLogger = loggers.GetLogger("status");
            ILogger responseLogger = loggers.GetLogger("response");
            // With logging off only the response logger is silenced; status messages still print.
            if (!settingsManager.Settings.Logging)
            {
                loggers.Configure("response", VerbosityLevel.Off);
            }

            manager = new TransmitterManager(settingsManager.Settings, statusLogger, responseLogger);
            manager.ProgressChanged += (sender, e) => Console.WriteLine("progress: {0}%", e.ProgressPercentage);
            manager.TransmitterFound += (sender, e) =>
            {
                // The count printed is the number to give to select: the third transmitter found
                // prints "found 3: ..." and "select 3" takes found[2].
                found.Add((Transmitter)e);
                Console.WriteLine("found {0}: {1}", found.Count, e);
            };
            manager.TransmitterSelected += (sender, e) => Console.WriteLine("selected: {0}", manager.SelectedTransmitter);
            manager.TransmitterUnSelected += (sender, e) => Console.WriteLine("unselected: {0}", manager.SelectedTransmitter);

            string line;
            // ReadLine returns null at end of input, which ends the loop the same way quit does.
            while ((line = Console.ReadLine()) != null)
            {
                // Splits on spaces only and drops empty pieces, so repeated spaces do not make
                // empty words; a blank line is skipped.
                string[] words = line.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
                if (words.Length == 0)
                {
                    continue;
                }

                if (words[0] == "quit")
                {
                    break;
                }

                try
                {
                    // The third argument is the text after the command word, trimmed, which keeps
                    // spaces that the word split would lose: for "  read Flow rate" the command is
                    // "read", the words are ["Flow", "rate"] and rest is "Flow rate". The first
                    // match of the command word is its own position, since only spaces can come
                    // before it.
                    run(words[0], words.Skip(1).ToArray(), line.Substring(line.IndexOf(words[0], StringComparison.Ordinal) + words[0].Length).Trim());
                }
                catch (Exception ex)
                {
                    // Any failure of a command, such as a missing argument, bad number or unknown
                    // name, prints its message and the loop goes on to the next line.
                    Console.WriteLine("error: " + ex.Message);
                }
            }

            return 0;
        }

        private static void run(string command, string[] words, string rest)
        {
            Transmitter transmitter = manager.SelectedTransmitter;
            // Only search, select, unselect, period and save may run with no transmitter selected;
            // every other word, unknown ones included, fails here first, so "unknown command" is
            // printed only while a transmitter is selected.
            if (transmitter == null && command != "search" && command != "select" && command != "unselect" && command != "period" && command != "save")
            {
                throw new InvalidOperationException("no transmitter selected");
            }

            switch (command)
            {
                case "search":
                    // Clearing before the search makes numbering of the new results start again at
                    // 1.
                    found.Clear();
                    manager.StartSearchTransmitters(CancellationToken.None);
                    break;
                case "select":
                    // "select 0", a number above found.Count or a missing number makes this line
                    // throw, so no selection changes.
                    transmitter = found[int.Parse(words[0], CultureInfo.InvariantCulture) - 1];
                    Loader loader = Loader.Of(transmitter);
                    // Load must run before Variables and Enumerations are called, because those
                    // delegates read the loader's lists at call time.
                    loader.Load();
                    transmitter.SpecificationVariables = loader.Variables();
                    transmitter.Enumerations = loader.Enumerations();
                    transmitter.ParseEnumerations();
                    // The transmitter is set as selected only after its lists and parsed
                    // enumerations are in place, and the event is raised after that.
                    manager.SelectedTransmitter = transmitter;
                    manager.RaiseTransmitterSelectedEvent();
                    break;
                case "unselect":
                    manager.RaiseTransmitterUnSelectedEvent();
                    break;
                case "read":
                    // A non-empty rest is taken whole as one variable name, so names with spaces
                    // can be read.
                    if (rest.Length > 0)
                    {
                        Variable variable = transmitter.GetVariable(rest);
                        transmitter.ReadVariable(variable);
                        print(new[] { variable });
                    }
                    else
                    {
                        readAll(transmitter);
                        print(transmitter.SpecificationVariables);
                    }
                    break;
                case "process":
                    if (transmitter.Model == 370)
                    {
                        transmitter.ReadProcessVariableM370();
                        // A 370 prints a fixed set of its process variables, looked up by name
                        // after they are read.
                        print(new[] { ModbusNamesM370.StrInstantFlow, ModbusNamesM370.StrInstantSpeed, ModbusNamesM370.StrPercentOfFlowRange,
                            ModbusNamesM370.StrInstantConductivityCoeff, ModbusNamesM370.StrAccumulatedVolumeInForwardDirectionIntPart,
                            ModbusNamesM370.StrAccumulatedVolumeInForwardDirectionFloatPart, ModbusNamesM370.StrAccumulatedVolumeInReverseDirectionIntPart,
                            ModbusNamesM370.StrAccumulatedVolumeInReverseDirectionFloatPart, ModbusNamesM370.StrFlowUnitsInputReg,
                            ModbusNamesM370.StrTotalizerUnitsInputReg }.Select(transmitter.GetVariable));
                    }
                    else
                    {
                        transmitter.ReadProcessVariables();
                        // Other models print these five fixed variable names after
                        // ReadProcessVariables.
                        print(new[] { "Мгновенный расход", "Накопленный объём", "Время наработки", "Мгновенный расход в процентах", "Температура" }.Select(transmitter.GetVariable));
                    }
                    break;
                case "state":
                    if (transmitter.Model == 370)
                    {
                        transmitter.ReadAlarmVariablesM370();
                        transmitter.TestTransmitterStateM370();
                    }
                    else
                    {
                        transmitter.TestTransmitterState();
                    }
                    // Prints the collected errors one per line, or "no errors" when the list is
                    // empty.
                    Console.WriteLine(transmitter.TransmitterErrors.Count == 0 ? "no errors" : string.Join(Environment.NewLine, transmitter.TransmitterErrors));
                    break;
                case "write":
                case "write-block":
                case "factory-write":
                    write(transmitter, command, rest);
                    break;
                case "factory":
                    Loader factoryLoader = Loader.Of(transmitter);
                    // Takes two words: the first goes to the factory variables loader, the second
                    // to the factory enumerations loader.
                    factoryLoader.LoadFactoryVariables(words[0]);
                    factoryLoader.LoadFactoryEnumerations(words[1]);
                    transmitter.FactoryVariables = factoryLoader.FactoryVariables();
                    transmitter.FactoryEnumerations = factoryLoader.FactoryEnumerations();
                    Console.WriteLine("factory variables: {0}, enumerations: {1}", transmitter.FactoryVariables.Count, transmitter.FactoryEnumerations.Count);
                    break;
                case "factory-read":
                    // Single throws when no factory variable, or more than one, has exactly the
                    // name in rest.
                    Variable factoryVariable = transmitter.FactoryVariables.Single(x => x.Name == rest);
                    transmitter.ReadFactoryVariable(factoryVariable);
                    print(new[] { factoryVariable });
                    break;
                case "period":
                    // uint.Parse rejects a negative or non-numeric period, which ends in the error
                    // line and leaves the setting unchanged.
                    settingsManager.Settings.PollingPeriod = uint.Parse(words[0], CultureInfo.InvariantCulture);
                    Console.WriteLine("polling period: {0} ms", manager.PollingPeriod);
                    break;
                case "save":
                    settingsManager.SaveSettings();
                    Console.WriteLine("saved");
                    break;
                default:
                    Console.WriteLine("unknown command: " + command);
                    break;
            }
        }

        /// <summary>
        /// Reads all variables of the transmitter as its model needs: a 370 learns its flow units and
        /// nominal diameter first, since the values in them decode by these; a 360 is read variable by variable.
        /// </summary>
        private static void readAll(Transmitter transmitter)
        {
            if (transmitter.Model == 370)
            {
                // Both are looked up before anything is read, so an unknown name fails before any
                // register access.
                Variable flowUnits = transmitter.GetVariable(ModbusNamesM370.StrFlowUnits);
                Variable nominalDiameter = transmitter.GetVariable(ModbusNamesM370.StrTypeNominalDiameter);
                transmitter.ReadVariable(flowUnits);
                transmitter.ReadVariable(nominalDiameter);
                // The value is cast to EnumItem and only its name is kept; a value of another type
                // makes the cast throw before ReadAllVariablesM370 runs.
                transmitter.FlowUnits = ((EnumItem)flowUnits.Value).Name;
                transmitter.NominalDiameter = ((EnumItem)nominalDiameter.Value).Name;
                transmitter.ReadAllVariablesM370();
            }
            else if (transmitter.Model == 360)
            {
                // Each specification variable is read with its own ReadVariable call, in list
                // order.
                transmitter.SpecificationVariables.ForEach(transmitter.ReadVariable);
            }
            else
            {
                transmitter.ReadAllVariables();
            }
        }

        /// <summary>
        /// Writes NAME=VALUE pairs; each value is checked and converted by its variable's type.
        /// </summary>
        private static void write(Transmitter transmitter, string command, string pairs)
        {
            // factory-write picks the factory lists; write and write-block use the specification
            // lists.
            bool factory = command == "factory-write";
            List<Variable> variables = factory ? transmitter.FactoryVariables : transmitter.SpecificationVariables;
            List<Enumeration> enumerations = factory ? transmitter.FactoryEnumerations : transmitter.Enumerations;
            var names = new List<string>();
            var values = new List<object>();
            // Each match is a name taken lazily up to the next '=' with surrounding spaces
            // dropped, and a value that is one run of non-space characters: "Speed = 3 Mode=Auto"
            // gives ("Speed", "3") and ("Mode", "Auto").
            foreach (Match pair in Regex.Matches(pairs, @"\s*(?<name>[^=]+?)\s*=\s*(?<value>\S+)"))
            {
                string name = pair.Groups["name"].Value;
                Variable variable = variables.Find(x => x.Name == name);
                // Every pair is looked up and parsed before any write call, so one unknown name or
                // bad value stops the command with nothing written.
                if (variable == null)
                {
                    throw new ArgumentException("unknown variable: " + name);
                }

                names.Add(name);
                values.Add(parse(variable, pair.Groups["value"].Value, enumerations));
            }

            if (command == "write-block")
            {
                // write-block looks each name up again through GetVariable and passes the
                // variables and values together.
                transmitter.WriteSomeVariables(names.Select(transmitter.GetVariable).ToList(), values);
            }
            else if (transmitter.Model == 370 && !factory)
            {
                // Specification writes to a 370 go through WriteVariableM370; factory writes to a
                // 370 take the last branch.
                transmitter.WriteVariableM370(names, values);
            }
            else
            {
                // The flag tells the transmitter whether the names refer to factory variables.
                transmitter._WriteSomeVariables(names, values, factory);
            }

            Console.WriteLine("written: " + string.Join(", ", names));
        }

        private static object parse(Variable variable, string text, List<Enumeration> enumerations)
        {
            ModbusType type;
            // The parsed type is also stored on the variable as TypeInfo before the value is
            // converted.
            VariableHelper.TryParseModbusType(variable.Type, out type);
            variable.TypeInfo = type;
            if (type == ModbusType.Enum)
            {
                Enumeration enumeration;
                VariableHelper.TryParseEnumType(variable.EnumType, enumerations, out enumeration);
                // An item matches by its name or by its numeric value written in invariant form,
                // so "2" matches the item whose EnumValue is 2; the numeric EnumValue is returned,
                // not the item.
                EnumItem item = enumeration.EnumItems.Find(x => x.Name == text || x.EnumValue.ToString(CultureInfo.InvariantCulture) == text);
                if (item == null)
                {
                    throw new ArgumentException(string.Format("{0}: no item {1}", variable.Name, text));
                }

                return item.EnumValue;
            }

            if (type == ModbusType.String)
            {
                // Strings go through unchanged, with no range check.
                return text;
            }

            // The range is checked only when both limits exist: for
            // UShortToFloatBasedOnNomDiameter both MinValueInfo and MaxValueInfo must be non-null,
            // for other types both MinValue and MaxValue must be non-blank text.
            bool limited = type == ModbusType.UShortToFloatBasedOnNomDiameter
                ? variable.MinValueInfo != null && variable.MaxValueInfo != null
                : !string.IsNullOrWhiteSpace(variable.MinValue) && !string.IsNullOrWhiteSpace(variable.MaxValue);
            if (limited && !VariableHelper.CheckAndParceValue(variable, text))
            {
                // The message shows the Info limits when they are set and the text limits
                // otherwise.
                throw new ArgumentException(string.Format("{0}: {1} is out of range {2}..{3}", variable.Name, text,
                    variable.MinValueInfo ?? variable.MinValue, variable.MaxValueInfo ?? variable.MaxValue));
            }

            // Every remaining type becomes a double parsed in the current culture, so the decimal
            // separator depends on the machine's settings; text that is not a number throws here.
            return double.Parse(text, NumberStyles.Float, CultureInfo.CurrentCulture);
        }

        private static void print(IEnumerable<Variable> variables)
        {
            foreach (Variable variable in variables)
            {
                EnumItem item = variable.Value as EnumItem;
                // Enumerated values print their item name; other values are converted in the
                // current culture, and a null value prints as an empty string.
                Console.WriteLine("{0} = {1}", variable.Name, item != null ? item.Name : Convert.ToString(variable.Value, CultureInfo.CurrentCulture));
            }
        }
    }
}
