/*
 * Checks that EquipmentError keeps its code and message. ToString must format them as Code=
 * followed by the decimal code, then Message= with the text in double quotes.
 */
using Gets.Api.HardwareDevelopment;
using Microsoft.VisualStudio.TestTools.UnitTesting;

namespace Gets.UnitTests.Api.HardwareDevelopment
{
  /// <summary>
  /// The <see cref="EquipmentErrorTest"/> unit tests the <see cref="EquipmentError"/> class.
  /// </summary>
  [TestClass]
  public class EquipmentErrorTest
  {
    /// <summary>
    /// Tests the represent as string method.
    /// </summary>
    [TestMethod]
    public void EquipmentErrorSucceedTest()
    {
      EquipmentError target = new EquipmentError(0x6F, @"An error message");
      Assert.AreEqual(0x6F, target.Code, "Unexpected Code");
      Assert.AreEqual(@"An error message", target.Message, "Unexpected Message");
      // 0x6F is 111 in decimal, so ToString must write the code in decimal, not hex.
      Assert.AreEqual("Code=111 Message=\"An error message\"", target.ToString(), "Unexpected result of the ToString()");

      // A parameterless instance must format as code 0 with an empty quoted message.
      target = new EquipmentError();
      Assert.AreEqual("Code=0 Message=\"\"", target.ToString(), "Unexpected result of the ToString()");
    }
  }
}
