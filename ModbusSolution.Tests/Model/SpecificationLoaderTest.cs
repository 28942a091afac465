/*
 * SpecificationLoader (ModbusSolution.Model.VariableModel): the built-in specifications load;
 * factory files that break a rule fail with ModelException and the message of that rule, and leave
 * the last good load in place.
 */
namespace ModbusSolution.Tests.Model
{
    using System;
    using System.IO;

    using Microsoft.VisualStudio.TestTools.UnitTesting;

    using ModbusSolution.Model.VariableModel;

    using Texts = ModbusSolution.Model.VariableModel.Localization;

    [TestClass]
    public class SpecificationLoaderTest
    {
        [TestMethod]
        public void BuiltInSpecificationsLoad()
        {
            // Each loader keeps what it loads in static members. The counts below are read right
            // after these four loads, so they must change whenever the built-in specifications
            // change.
            SpecificationLoader.LoadVariables();
            SpecificationLoader.LoadEnumerations();
            SpecificationLoaderM370.LoadVariables();
            SpecificationLoaderM370.LoadEnumerations();

            Assert.AreEqual(39, SpecificationLoader.Variables.Count);
            Assert.AreEqual(8, SpecificationLoader.Enumerations.Count);
            Assert.AreEqual(69, SpecificationLoaderM370.Variables.Count);
            Assert.AreEqual(18, SpecificationLoaderM370.Enumerations.Count);
        }

        [TestMethod]
        public void FactoryFilesThatBreakARuleFail()
        {
            // GetTempFileName creates an empty file. Every case below rewrites this one path, and
            // two of the expected messages contain the path.
            string path = Path.GetTempFileName();
            // Writes the text to the file, runs the load and returns the message of the
            // ModelException it throws. ThrowsExactly fails the test if nothing is thrown or if
            // the exception is of a type derived from ModelException.
            Func<string, Action, string> fails = (text, load) =>
            {
                File.WriteAllText(path, text);
                return Assert.ThrowsExactly<ModelException>(load).Message;
            };
            const string Variable = "<Variable><Name>A</Name><RegisterAddress>40</RegisterAddress><CountOfRegisters>1</CountOfRegisters><Type>UShort</Type><Factor>1</Factor></Variable>";
            const string Enumeration = "<Enumeration><Name>A</Name><EnumItems /></Enumeration>";
            // A good load comes first: one variable into SpecificationLoader and one enumeration
            // into SpecificationLoaderM370. The checks after the failures can then see that this
            // load stayed in place.
            File.WriteAllText(path, "<ArrayOfVariableCollection><VariableCollection><Name>FactoryVariables</Name><Variables>" + Variable + "</Variables></VariableCollection></ArrayOfVariableCollection>");
            SpecificationLoader.LoadFactoryVariables(path);
            File.WriteAllText(path, "<ArrayOfEnumeration>" + Enumeration + "</ArrayOfEnumeration>");
            SpecificationLoaderM370.LoadFactoryEnumerations(path);

            // Each rule has its own message. Unclosed XML gives the content message formatted with
            // the path, two variables both named A give the duplicate message, and a collection
            // not named FactoryVariables gives the collection-name message.
            Assert.AreEqual(string.Format(Texts.strContentInvalid, path), fails("<ArrayOfVariableCollection><VariableCollection>", () => SpecificationLoader.LoadFactoryVariables(path)));
            Assert.AreEqual(Texts.strDuplicatedVariablesNames, fails("<ArrayOfVariableCollection><VariableCollection><Name>FactoryVariables</Name><Variables>" + Variable + Variable + "</Variables></VariableCollection></ArrayOfVariableCollection>", () => SpecificationLoader.LoadFactoryVariables(path)));
            Assert.AreEqual(Texts.strWrongVariableCollectionName, fails("<ArrayOfVariableCollection><VariableCollection><Name>Other</Name><Variables>" + Variable + "</Variables></VariableCollection></ArrayOfVariableCollection>", () => SpecificationLoader.LoadFactoryVariables(path)));
            Assert.AreEqual(Texts.strDuplicatedEnumerationsNames, fails("<ArrayOfEnumeration>" + Enumeration + Enumeration + "</ArrayOfEnumeration>", () => SpecificationLoaderM370.LoadFactoryEnumerations(path)));
            // a file that fails leaves what the last good one loaded
            Assert.AreEqual(1, SpecificationLoader.FactoryVariables.Count);
            // Both counts are still 1, the single item from each good file loaded above.
            Assert.AreEqual(1, SpecificationLoaderM370.FactoryEnumerations.Count);
            File.Delete(path);
            // Once the file is deleted, the enumeration load of SpecificationLoader stops on the
            // missing file and puts the path in the message.
            Assert.AreEqual(string.Format(Texts.strFileDoesNotExist, path), Assert.ThrowsExactly<ModelException>(() => SpecificationLoader.LoadFactoryEnumerations(path)).Message);
        }
    }
}
