/*
 * VariableHelper (ModbusSolution.Model.VariableModel): a variable's bytes are cut from the register
 * image, or from a factory payload that starts at the variable.
 */
namespace ModbusSolution.Tests.Model
{
    using System.Linq;

    using Microsoft.VisualStudio.TestTools.UnitTesting;

    using ModbusSolution.Model.VariableModel;

    [TestClass]
    public class VariableHelperTest
    {
        [TestMethod]
        public void PartialFieldsAreCutFromTheirOwnRegister()
        {
            // image byte n holds n, so a byte's value is its index
            byte[] image = Enumerable.Range(0, 260).Select(n => (byte)n).ToArray();

            // past register 0x7F the byte index no longer fits a byte
            CollectionAssert.AreEqual(new byte[] { 1 }, VariableHelper.FindVariableValue(new Variable { RegisterAddress = "80", CountOfRegisters = 0.5f, ValueOffSet = 1 }, image));
            CollectionAssert.AreEqual(new byte[] { 0, 254, 255, 0 }, VariableHelper.FindVariableValue(new Variable { RegisterAddress = "7F", CountOfRegisters = 1.5f }, image));

            // a factory field after a whole register is the first byte of the next register
            CollectionAssert.AreEqual(new byte[] { 0, 10, 11, 12 }, VariableHelper.FindFactoryVariableValue(new Variable { CountOfRegisters = 1.5f }, new byte[] { 10, 11, 12, 13 }));
        }
    }
}
