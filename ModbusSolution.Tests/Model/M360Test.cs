/*
 * The model 360 (ModbusSolution.Model.VariableModel): its T1 and T10 specifications load and are
 * checked, the search finds the stand-in's 360 (stubs/Transmitter/Devices/M360.txt, address 3) with
 * its submodel, T1 variables read from it, and factory files load or fail with the message of the
 * rule they break.
 */
namespace ModbusSolution.Tests.Model
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.IO.Ports;
    using System.Reflection;
    using System.Runtime.Loader;
    using System.Text;
    using System.Threading;

    using Microsoft.VisualStudio.TestTools.UnitTesting;

    using ModbusSolution.CrosscuttingConcerns;
    using ModbusSolution.CrosscuttingConcerns.Enums;
    using ModbusSolution.Model.VariableModel;

    using TransmitterStandIn;

    using Texts = ModbusSolution.Model.VariableModel.Localization;

    /// <summary>
    /// The tests fill shared static lists of SpecificationLoader and the two M360 loaders. Each
    /// test loads the lists it reads before it uses them.
    /// </summary>
    [TestClass]
    public class M360Test
    {
        /// <summary>
        /// One minimal valid variable named A. Placing it twice in one collection creates the
        /// duplicate-name case.
        /// </summary>
        private const string Variable = "<Variable><Name>A</Name><RegisterAddress>100</RegisterAddress><CountOfRegisters>1</CountOfRegisters><Type>UShort</Type><Factor>1</Factor></Variable>";

        /// <summary>
        /// An empty value list named A, used the same way for enumeration files.
        /// </summary>
        private const string Enumeration = "<Enumeration><Name>A</Name><EnumItems /></Enumeration>";

        /// <summary>
        /// Pairs each factory loader with a getter for the list it fills, so the factory tests run
        /// the same checks for T1 and for T10.
        /// </summary>
        private static readonly (Action<string> Variables, Action<string> Enumerations, Func<List<Variable>> Loaded)[] FactoryLoaders =
        {
            (SpecificationLoaderM360_T1.LoadFactoryVariables, SpecificationLoaderM360_T1.LoadFactoryEnumerations, () => SpecificationLoaderM360_T1.FactoryVariables),
            (SpecificationLoaderM360_T10.LoadFactoryVariables, SpecificationLoaderM360_T10.LoadFactoryEnumerations, () => SpecificationLoaderM360_T10.FactoryVariables),
        };

        [TestMethod]
        public void BuiltInSpecificationsLoad()
        {
            SpecificationLoaderM360_T1.LoadVariables();
            SpecificationLoaderM360_T1.LoadEnumerations();
            SpecificationLoaderM360_T10.LoadVariables();
            SpecificationLoaderM360_T10.LoadEnumerations();

            // Entry counts of the built-in T1 and T10 resources. Changing those files means
            // changing these numbers.
            Assert.AreEqual(127, SpecificationLoaderM360_T1.Variables.Count);
            Assert.AreEqual(17, SpecificationLoaderM360_T1.Enumerations.Count);
            Assert.AreEqual(120, SpecificationLoaderM360_T10.Variables.Count);
            Assert.AreEqual(16, SpecificationLoaderM360_T10.Enumerations.Count);
        }

        [TestMethod]
        public void MissingRequiredNameFails()
        {
            // A copy of ModbusSolution.Model.VariableModel in which one required name of each built-in file is commented out.
            byte[] assembly = File.ReadAllBytes(typeof(ModelException).Assembly.Location);
            // Each of these names is required by one of the built-in files. The element is located
            // by its UTF-8 bytes in the assembly file.
            foreach (string name in new[] { "Grd1", "Адрес Modbus 2", "Конфигурация токового выхода", "Включение или выключение параметра" })
            {
                byte[] element = Encoding.UTF8.GetBytes("<Name>" + name + "</Name>");
                // Only the first occurrence is changed. "<!--" overwrites "<Nam" and "-->"
                // overwrites the "me>" of "</Name>", so "<Name>X</Name>" becomes the same-length
                // comment "<!--e>X</Na-->" and no other offset moves.
                int at = assembly.AsSpan().IndexOf(element);
                "<!--"u8.CopyTo(assembly.AsSpan(at));
                "-->"u8.CopyTo(assembly.AsSpan(at + element.Length - 3));
            }
            // Loaded into its own AssemblyLoadContext, because it has the same identity as the
            // assembly the tests already reference.
            Assembly patched = new AssemblyLoadContext("M360 without a required name").LoadFromStream(new MemoryStream(assembly));

            foreach (string loader in new[] { "T1", "T10" })
            {
                foreach (string list in new[] { "Variables", "Enumerations" })
                {
                    // The type is taken from the patched assembly, so its loader reads the patched
                    // resources.
                    Type type = patched.GetType("ModbusSolution.Model.VariableModel.SpecificationLoaderM360_" + loader);
                    // Reflection wraps the thrown exception in TargetInvocationException. The
                    // inner type is compared by name, because ModelException from the patched
                    // context is a different Type from the one this file references.
                    Exception e = Assert.ThrowsExactly<TargetInvocationException>(() => type.GetMethod("Load" + list).Invoke(null, null)).InnerException;
                    Assert.AreEqual(nameof(ModelException), e.GetType().Name);
                    Assert.AreEqual(Texts.strProgramError, e.Message);
                    // the XML was read, so the name check failed
                    Assert.IsNotNull(type.GetField(list).GetValue(null));
                }
            }
        }

        [TestMethod]
        public void SearchFindsThe360WithItsSubmodel()
        {
            // Both base lists are loaded before the manager is built, so they are filled when the
            // search runs.
            SpecificationLoader.LoadVariables();
            SpecificationLoader.LoadEnumerations();
            string line = linePath();
            using (new StandInTransmitter(line, "3=" + DeviceFile))
            {
                // The pool is address 3 alone at 9600, the address on which the device file is
                // served.
                var manager = new TransmitterManager(new Settings { PortName = line, StartPoolAddress = 3, EndPoolAddress = 3, Speeds = new List<ExchangeSpeed> { ExchangeSpeed.Speed9600 } }, new LoggerMock(), new LoggerMock());
                var found = new List<Transmitter>();
                // TransmitterFound passes the Transmitter as its event argument, hence the cast of
                // e.
                manager.TransmitterFound += (sender, e) => found.Add((Transmitter)e);

                // found is checked right after this call, so the search and its TransmitterFound
                // events must finish before StartSearchTransmitters returns.
                manager.StartSearchTransmitters(CancellationToken.None);

                Assert.AreEqual(1, found.Count);
                Assert.AreEqual(360, found[0].Model);
                Assert.AreEqual(3, found[0].Address);
                // 18 at register 0x44C: T1
                Assert.AreEqual(18, found[0].Submodel);
            }
        }

        [TestMethod]
        public void ReadVariableDecodesT1Variables()
        {
            SpecificationLoaderM360_T1.LoadVariables();
            SpecificationLoaderM360_T1.LoadEnumerations();
            string line = linePath();
            using (new StandInTransmitter(line, "3=" + DeviceFile))
            using (var port = new SerialPort(line, 9600))
            {
                port.Open();
                // Built directly at address 3, 9600, model 360 and submodel 18, without a search.
                // The T1 lists are assigned so that GetVariable resolves names against them.
                var transmitter = new Transmitter(port, 3, 9600, 360, 0, new LoggerMock(), new LoggerMock(), 18)
                {
                    SpecificationVariables = SpecificationLoaderM360_T1.Variables,
                    Enumerations = SpecificationLoaderM360_T1.Enumerations
                };
                Variable flow = transmitter.GetVariable("Массовый расход");
                Variable units = transmitter.GetVariable("Единицы измерения массового расхода");

                transmitter.ReadVariable(flow);
                transmitter.ReadVariable(units);

                // Value holds a float for the flow and an EnumItem for the units, matching each
                // variable's decoded type.
                Assert.AreEqual(1250.5f, flow.Value);
                Assert.AreEqual("кг/ч", ((EnumItem)units.Value).Name);
            }
        }

        [TestMethod]
        public void FactoryFilesLoad()
        {
            string path = Path.GetTempFileName();
            foreach (var loader in FactoryLoaders)
            {
                // A FactoryVariables collection followed by a SpecificationVariables collection,
                // each holding variable A. The same name in different collections is accepted.
                File.WriteAllText(path, variables(collection("FactoryVariables", Variable), collection("SpecificationVariables", Variable)));
                loader.Variables(path);
                File.WriteAllText(path, "<ArrayOfEnumeration>" + Enumeration + "</ArrayOfEnumeration>");
                loader.Enumerations(path);

                // Only the entry from FactoryVariables carries the flag, and file order is kept:
                // true, then false.
                CollectionAssert.AreEqual(new[] { true, false }, loader.Loaded().ConvertAll(x => x.IsFactoryVariable));
            }
            File.Delete(path);
        }

        [TestMethod]
        public void FactoryFilesThatBreakARuleFail()
        {
            string path = Path.GetTempFileName();
            // Writes the text to the temp file, runs the loader on it and returns the message of
            // the ModelException the loader must throw.
            Func<string, Action<string>, string> fails = (text, load) =>
            {
                File.WriteAllText(path, text);
                return Assert.ThrowsExactly<ModelException>(() => load(path)).Message;
            };
            foreach (var loader in FactoryLoaders)
            {
                // Variable A appears twice in one FactoryVariables collection.
                Assert.AreEqual(Texts.strDuplicatedVariablesNames, fails(variables(collection("FactoryVariables", Variable + Variable)), loader.Variables));
                // "Factory" is not one of the two accepted collection names.
                Assert.AreEqual(Texts.strWrongVariableCollectionName, fails(variables(collection("Factory", Variable)), loader.Variables));
                // Value list A appears twice in the file.
                Assert.AreEqual(Texts.strDuplicatedEnumerationsNames, fails("<ArrayOfEnumeration>" + Enumeration + Enumeration + "</ArrayOfEnumeration>", loader.Enumerations));
            }
            File.Delete(path);
        }

        private static string DeviceFile
        {
            // Resolved from the test output folder, four levels up to the folder that holds stubs.
            get { return Path.Combine(AppContext.BaseDirectory, "../../../../stubs/Transmitter/Devices/M360.txt"); }
        }

        private static string linePath()
        {
            // A new name on each call, so each StandInTransmitter gets its own line path.
            return Path.Combine(Path.GetTempPath(), "ttyM360" + Guid.NewGuid().ToString("N"));
        }

        private static string collection(string name, string content)
        {
            // One VariableCollection element. variables wraps these in ArrayOfVariableCollection,
            // the root XmlSerializer uses for List<VariableCollection>.
            return "<VariableCollection><Name>" + name + "</Name><Variables>" + content + "</Variables></VariableCollection>";
        }

        private static string variables(params string[] collections)
        {
            return "<ArrayOfVariableCollection>" + string.Concat(collections) + "</ArrayOfVariableCollection>";
        }
    }
}
