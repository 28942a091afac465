/*
 * TransmitterManager and Transmitter (ModbusSolution.Model.VariableModel) over the stand-in
 * transmitter: one model 300 at address 1 and one model 370 at address 2
 * (stubs/Transmitter/Devices), found by one search for the class. Each test reads or writes
 * registers no other test checks.
 */
namespace ModbusSolution.Tests.Model
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Linq;
    using System.Threading;

    using Microsoft.VisualStudio.TestTools.UnitTesting;

    using ModbusSolution.CrosscuttingConcerns;
    using ModbusSolution.CrosscuttingConcerns.Enums;
    using ModbusSolution.Model.VariableModel;

    using TransmitterStandIn;

    using Texts = ModbusSolution.Model.VariableModel.Localization;

    /// <summary>
    /// One set of transmitters, found once in Start, is shared by all tests through the static
    /// fields. Tests change a device's registers through line.Registers, indexed first by Modbus
    /// address and then by register address.
    /// </summary>
    [TestClass]
    public class TransmitterTest
    {
        private static string linePath;

        private static StandInTransmitter line;

        private static List<Transmitter> found;

        private static Transmitter m300;

        private static Transmitter m370;

        /// <summary>
        /// Runs once before the tests. It finds the devices directory, opens the line on a unique
        /// temporary path and loads the four built-in specifications. It then searches addresses 1
        /// to 3 and pairs each found transmitter with the specification of its model.
        /// </summary>
        [ClassInitialize]
        public static void Start(TestContext context)
        {
            string root = AppContext.BaseDirectory;
            // Walks up from the output directory to the first ancestor that holds a stubs
            // directory. If none has one, GetDirectoryName returns null at the root and
            // Path.Combine throws.
            while (!Directory.Exists(Path.Combine(root, "stubs")))
                root = Path.GetDirectoryName(root);
            string devices = Path.Combine(root, "stubs", "Transmitter", "Devices");
            // The Guid in N format is 32 hex digits without hyphens, so each run gets its own port
            // path.
            linePath = Path.Combine(Path.GetTempPath(), "ttyModel" + Guid.NewGuid().ToString("N"));
            // Each argument after the path maps a Modbus address to the device file that answers
            // at that address.
            line = new StandInTransmitter(linePath, "1=" + Path.Combine(devices, "M300.txt"), "2=" + Path.Combine(devices, "M370.txt"));
            SpecificationLoader.LoadVariables();
            SpecificationLoader.LoadEnumerations();
            SpecificationLoaderM370.LoadVariables();
            SpecificationLoaderM370.LoadEnumerations();

            found = new List<Transmitter>();
            TransmitterManager manager = manage(1, 3);
            // The handler must be attached before the search starts, because found is read as soon
            // as StartSearchTransmitters returns.
            manager.TransmitterFound += (sender, transmitter) => found.Add((Transmitter)transmitter);
            manager.StartSearchTransmitters(CancellationToken.None);

            // FirstOrDefault yields null when no device answered at that address. The assignment
            // below then throws, which fails every test of the class.
            m300 = found.FirstOrDefault(x => x.Address == 1);
            m300.SpecificationVariables = SpecificationLoader.Variables;
            m300.Enumerations = SpecificationLoader.Enumerations;
            m370 = found.FirstOrDefault(x => x.Address == 2);
            m370.SpecificationVariables = SpecificationLoaderM370.Variables;
            m370.Enumerations = SpecificationLoaderM370.Enumerations;
        }

        [ClassCleanup]
        public static void Stop()
        {
            line.Dispose();
        }

        [TestMethod]
        public void SearchFindsBothDevicesWithModelAndSerialNumber()
        {
            Assert.AreEqual(2, found.Count);
            Assert.AreEqual(300, m300.Model);
            Assert.AreEqual(123456u, m300.SerialNumber);
            Assert.AreEqual(370, m370.Model);
        }

        [TestMethod]
        public void SearchFailsWithNoDeviceAndWithWrongAddressRange()
        {
            // No device sits at address 5, so the search finds nothing. A start address above the
            // end address is refused as a wrong range.
            Assert.AreEqual(Texts.strNoTransmittersFound, Assert.ThrowsExactly<ModelException>(() => manage(5, 5).StartSearchTransmitters(CancellationToken.None)).Message);
            Assert.AreEqual(Texts.strWrongAddressRange, Assert.ThrowsExactly<ModelException>(() => manage(3, 1).StartSearchTransmitters(CancellationToken.None)).Message);
        }

        [TestMethod]
        public void ReadAllVariablesDecodesTheValues()
        {
            // The enumerations are parsed before the read. The enum-typed variables are then
            // checked through the Name of their EnumItem.
            m300.ParseEnumerations();
            m300.ReadAllVariables();

            // Assert.AreEqual on objects compares with Equals, so each literal must carry the
            // variable's exact type. For example, an int -5 would not equal the short value.
            Assert.AreEqual(654321u, value(m300, "Заводской номер сенсора"));
            Assert.AreEqual(12.5f, value(m300, "Мгновенный расход"));
            Assert.AreEqual((short)-5, value(m300, "Температура"));
            Assert.AreEqual(1.23f, value(m300, "Версия программного обеспечения"));
            Assert.AreEqual((byte)24, value(m300, "Год"));
            Assert.AreEqual(1f, value(m300, "Класс точности"));
            Assert.AreEqual("ДУ50", ((EnumItem)value(m300, "Исполнение по условному диаметру")).Name);
            Assert.AreEqual("УХЛ1", ((EnumItem)value(m300, "Климатическое исполнение")).Name);
            Assert.AreEqual((byte)53, m300.GetVariable("Неделя").MaxValueInfo);
        }

        [TestMethod]
        public void ReadProcessVariablesRefreshesTheProcessValues()
        {
            // Both words of the float are changed first, so the value 2000 can only come from this
            // refresh.
            line.Registers[1][0x12] = 0x44FA;   // Накопленный объём 2000.0
            line.Registers[1][0x13] = 0x0000;

            m300.ReadProcessVariables();

            Assert.AreEqual(2000f, value(m300, "Накопленный объём"));
        }

        [TestMethod]
        public void ReadVariableReadsOneVariable()
        {
            line.Registers[1][0x2E] = 25;

            m300.ReadVariable(m300.GetVariable("Задержка"));

            Assert.AreEqual((ushort)25, value(m300, "Задержка"));
        }

        [TestMethod]
        public void RelatedVariablesAreWrittenTogetherAndNotAlone()
        {
            string[] names = { "Скорость обмена", "Четность", "Количество стоп бит" };

            // The three related variables are written in one call. Value 4 ends up in the low byte
            // of register 3, and values 2 and 1 in the high and low bytes of register 4, as
            // checked below.
            m300._WriteSomeVariables(names.ToList(), new List<object> { 4, 2, 1 }, false);
            m300.ReadVariable(m300.GetVariable("Четность"));

            Assert.AreEqual(0x0104, line.Registers[1][3]);   // the address byte kept
            Assert.AreEqual(0x0201, line.Registers[1][4]);
            Assert.AreEqual("Чет", ((EnumItem)value(m300, "Четность")).Name);
            // Writing Скорость обмена without the other two is refused, and its name appears in
            // the message.
            Assert.AreEqual(string.Format(Texts.strErrorDuringWritingRelatedVariables, names[0]),
                Assert.ThrowsExactly<ModelException>(() => m300._WriteSomeVariables(names.Take(1).ToList(), new List<object> { 3 }, false)).Message);
        }

        [TestMethod]
        public void WriteSomeVariablesWritesTheListInOrder()
        {
            // ВПИ fills registers 0x20 and 0x21, and НПИ fills 0x22 and 0x23. Each float is stored
            // high word first: 80 as 0x42A0 0x0000 and 10 as 0x4120 0x0000.
            m300.WriteSomeVariables(new List<Variable> { m300.GetVariable("ВПИ"), m300.GetVariable("НПИ") }, new List<object> { 80f, 10f });

            CollectionAssert.AreEqual(new ushort[] { 0x42A0, 0, 0x4120, 0 }, line.Registers[1].Skip(0x20).Take(4).ToArray());
        }

        [TestMethod]
        public void TestTransmitterStateListsTheSetErrorAndWarning()
        {
            // CollectionAssert.AreEqual also checks order. The listed items are exactly one error
            // and then one warning, as set in the device file for address 1.
            m300.TestTransmitterState();

            CollectionAssert.AreEqual(new[] { ModbusNames.Errors[0], ModbusNames.Warnings[2] }, m300.TransmitterErrors);
        }

        [TestMethod]
        public void FactoryVariablesAreWrittenAndRead()
        {
            // Register addresses in these files are hex. K covers 0x40 and 0x41, and Mode takes
            // one byte of 0x42 (count 0.5, offset 1).
            string variables = Path.GetTempFileName(), enumerations = Path.GetTempFileName();
            File.WriteAllText(variables, "<ArrayOfVariableCollection><VariableCollection><Name>FactoryVariables</Name><Variables>" +
                "<Variable><Name>K</Name><RegisterAddress>40</RegisterAddress><CountOfRegisters>2</CountOfRegisters><Type>Float</Type><Factor>1</Factor></Variable>" +
                "<Variable><Name>Mode</Name><RegisterAddress>42</RegisterAddress><CountOfRegisters>0.5</CountOfRegisters><ValueOffSet>1</ValueOffSet><Type>Enum</Type><EnumType>Mode</EnumType><Factor>1</Factor></Variable>" +
                "</Variables></VariableCollection></ArrayOfVariableCollection>");
            File.WriteAllText(enumerations, "<ArrayOfEnumeration><Enumeration><Name>Mode</Name><EnumItems><EnumItem><Name>Off</Name><EnumValue>0</EnumValue></EnumItem></EnumItems></Enumeration></ArrayOfEnumeration>");
            SpecificationLoader.LoadFactoryVariables(variables);
            SpecificationLoader.LoadFactoryEnumerations(enumerations);
            m300.FactoryVariables = SpecificationLoader.FactoryVariables;
            m300.FactoryEnumerations = SpecificationLoader.FactoryEnumerations;
            // Register 0x42 is set to 7, which matches no item of Mode (its only item is Off = 0).
            // The read therefore reports it as Undefined (7).
            line.Registers[1][0x42] = 7;

            // The last argument is true for the factory name K, and false where specification
            // names are written.
            m300._WriteSomeVariables(new List<string> { "K" }, new List<object> { 2.5f }, true);
            m300.ReadFactoryVariable(m300.FactoryVariables[0]);
            m300.ReadFactoryVariable(m300.FactoryVariables[1]);

            Assert.AreEqual(2.5f, m300.FactoryVariables[0].Value);
            Assert.AreEqual("Undefined (7)", ((EnumItem)m300.FactoryVariables[1].Value).Name);
            File.Delete(variables);
            File.Delete(enumerations);
        }

        [TestMethod]
        public void ReadAllVariablesM370DecodesHoldingAndInputRegisters()
        {
            m370.ReadAllVariablesM370();

            Assert.AreEqual("ДУ50", ((EnumItem)value(m370, "Исполнение по условному диаметру")).Name);
            Assert.AreEqual((short)-3, value(m370, "Установка нуля потока"));
            Assert.AreEqual(1.768f, value(m370, "Мгновенная скорость"));
            Assert.AreEqual(0.567f, value(m370, "Дробная часть накопленного объема в прямом направлении"));
            Assert.AreEqual("0,1 м3", ((EnumItem)value(m370, "Единицы измерения сумматора (регистр ввода)")).Name);
        }

        [TestMethod]
        public void ReadProcessVariableM370ReadsTheInputRegisters()
        {
            // The register is set before the read, so the uint value below can only come from this
            // refresh.
            line.Registers[2][0x1009] = 4321;

            m370.ReadProcessVariableM370();

            Assert.AreEqual(4321u, value(m370, "Целая часть накопленного объема в прямом направлении"));
        }

        [TestMethod]
        public void TestTransmitterStateM370ListsTheAlarmOn()
        {
            // The alarm variables must be read before the state test runs. The state test then
            // lists only the alarm set in the device file for address 2.
            m370.ReadAlarmVariablesM370();
            m370.TestTransmitterStateM370();

            CollectionAssert.AreEqual(new[] { ModbusNamesM370.Errors[2] }, m370.TransmitterErrors);
        }

        [TestMethod]
        public void WriteVariableM370ConvertsByNominalDiameterAndFlowUnits()
        {
            // ДУ50 in м3/ч: 10000 mm/s is 70.686 м3/ч
            m370.NominalDiameter = "ДУ50";
            // Both settings are assigned before the reads and the write below. These calls convert
            // between the register value and the value in these units.
            m370.FlowUnits = "м3/ч";
            Variable upperLimit = m370.GetVariable("Верхний предел измерения расхода");
            m370.ReadVariable(upperLimit);

            m370.WriteVariableM370(new List<string> { upperLimit.Name }, new List<object> { 70.686f });
            m370.ReadVariable(upperLimit);

            Assert.AreEqual(0x1027, line.Registers[2][0x05]);   // 10000, low byte first as the read takes it
            // The tolerance of 0.001 absorbs the float rounding on the way through the stored
            // 10000.
            Assert.AreEqual(70.686f, (float)upperLimit.Value, 0.001f);
            Assert.AreEqual(106.029f, (float)upperLimit.MaxValueInfo, 0.001f);
        }

        /// <summary>
        /// Every search goes over linePath at 9600 baud only, polling the addresses from start to
        /// end.
        /// </summary>
        private static TransmitterManager manage(byte start, byte end)
        {
            Settings settings = new Settings { PortName = linePath, StartPoolAddress = start, EndPoolAddress = end, Speeds = new List<ExchangeSpeed> { ExchangeSpeed.Speed9600 } };
            return new TransmitterManager(settings, new LoggerMock(), new LoggerMock());
        }

        /// <summary>
        /// Returns the boxed Value, so callers compare it against literals of the variable's own
        /// type.
        /// </summary>
        private static object value(Transmitter transmitter, string name)
        {
            return transmitter.GetVariable(name).Value;
        }
    }
}
