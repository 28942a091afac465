/*
 * Checks that EquipmentException keeps the message, inner exception and list of EquipmentError
 * values it is built with. Its Message must start with the given text and include each error's
 * ToString form. A binary serialization round trip through a MemoryStream must preserve both the
 * Message and the errors. Each test builds the same two-error array, so the expected strings
 * follow from EquipmentError's formatting.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using Gets.Api.HardwareDevelopment;
using Microsoft.VisualStudio.TestTools.UnitTesting;

namespace Gets.UnitTests.Api.HardwareDevelopment
{
  /// <summary>
  /// The <see cref="EquipmentExceptionTest"/> unit tests the <see cref="EquipmentException"/> class.
  /// </summary>
  [TestClass]
  public class EquipmentExceptionTest
  {
    /// <summary>
    /// Tests the contructor with message and errors.
    /// </summary>
    [TestMethod]
    [SuppressMessage("Microsoft.Globalization", "CA1303:Do not pass literals as localized parameters", MessageId = "Gets.Api.HardwareDevelopment.EquipmentError.#ctor(System.Int32,System.String)")]
    public void EquipmentExceptionMessageAndErrorsConstructorTest()
    {
      string testMessage = "Test message";
      ArgumentException testInnerException = new ArgumentException("An inner exception");
      EquipmentError[] testErrors = 
      { 
        new EquipmentError(1, "Error 1"), 
        new EquipmentError(2, "Error 2") 
      };
      EquipmentException target;
      target = new EquipmentException(testMessage, testInnerException, testErrors);
      // StringAssert.StartsWith takes the full value first, so Message must begin with the given
      // text, with any error details only after it.
      StringAssert.StartsWith(target.Message, testMessage, "The message is not matched.");
      // CollectionAssert.AreEqual compares element by element, in order, using Equals, so Errors
      // must hold the same errors in the same order.
      CollectionAssert.AreEqual(testErrors, target.Errors, "The errors are not matched.");
      Assert.AreSame(testInnerException, target.InnerException, "The innerException is not matched");
      // The overload without an inner exception must leave InnerException null.
      target = new EquipmentException(testMessage, testErrors);
      StringAssert.StartsWith(target.Message, testMessage, "The message is not matched.");
      CollectionAssert.AreEqual(testErrors, target.Errors, "The errors are not matched.");
      Assert.IsNull(target.InnerException, "The innerException is not matched");
    }

    /// <summary>
    /// Tests the contructor with message only.
    /// </summary>
    [TestMethod]
    [SuppressMessage("Microsoft.Globalization", "CA1303:Do not pass literals as localized parameters", MessageId = "Gets.Api.HardwareDevelopment.EquipmentError.#ctor(System.Int32,System.String)")]
    public void EquipmentExceptionMessageTest()
    {
      string testMessage = "Test message";
      EquipmentError[] testErrors = 
      { 
        new EquipmentError(1, "Error 1"), 
        new EquipmentError(2, "Error 2") 
      };
      EquipmentException target = new EquipmentException(testMessage, testErrors);
      StringAssert.StartsWith(target.Message, testMessage, "The message is not matched.");
      // Both errors must appear in Message as their ToString text, for example error 1 as Code=1
      // Message="Error 1".
      StringAssert.Contains(target.Message, "Code=1 Message=\"Error 1\"", "The message is not matched.");
      StringAssert.Contains(target.Message, "Code=2 Message=\"Error 2\"", "The message is not matched.");
      CollectionAssert.AreEqual(testErrors, target.Errors, "The errors are not matched.");
    }

    /// <summary>
    /// Serialization test.
    /// </summary>
    [TestMethod]
    [SuppressMessage("Microsoft.Globalization", "CA1303:Do not pass literals as localized parameters", MessageId = "Gets.Api.HardwareDevelopment.EquipmentError.#ctor(System.Int32,System.String)")]
    public void EquipmentExceptionSerializeDeserializeTest()
    {
      string testMessage = "Test message";
      EquipmentError[] testErrors = 
      { 
        new EquipmentError(1, "Error 1"), 
        new EquipmentError(2, "Error 2") 
      };
      EquipmentException target = new EquipmentException(testMessage, testErrors);
      EquipmentException deserializedTarget;

      using (var stream = new MemoryStream())
      {
        var formatter = new BinaryFormatter();
        // BinaryFormatter throws SerializationException for any type in the graph that is not
        // marked serializable, so EquipmentException and EquipmentError must both allow it.
        formatter.Serialize(stream, target);
        // Rewinding is needed because Serialize leaves the position at the end, where Deserialize
        // would find no data.
        stream.Position = 0;
        deserializedTarget = (EquipmentException)formatter.Deserialize(stream);
      }

      Assert.AreEqual(target.Message, deserializedTarget.Message, "The message is not matched.");
      // The deserialized errors are not the original objects, so this passes only if they compare
      // equal to the originals by Equals.
      CollectionAssert.AreEqual(target.Errors, deserializedTarget.Errors, "The errors are not matched.");
    }
  }
}
