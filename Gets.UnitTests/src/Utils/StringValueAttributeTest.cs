/*
 * Checks that StringValueAttribute rejects a missing value when constructed and otherwise exposes
 * the exact text it was given through Value.
 */
using System;
using Microsoft.VisualStudio.TestTools.UnitTesting;
using Gets.Utils;
using System.Globalization;

namespace Gets.UnitTests.Utils
{
   /// <summary>
   /// Contains the test cases for the StringValueAttribute
   /// </summary>
   [TestClass]
   public class StringValueAttributeTest
   {
      /// <summary>
      /// Tests whether on the ctor throws when null
      /// </summary>
      [TestMethod]
      [ExpectedException(typeof(ArgumentException), "An empty value parameter was specified")]
      public void StringValueAttributeConstructorNullParameter()
      {
         // Arrange
         var attr = new StringValueAttribute(null);
         // ExpectedException makes the test pass only if construction throws ArgumentException; in
         // that case this call is never reached, and it only keeps attr in use.
         attr.ToString();
      }

      /// <summary>
      /// Tests whether on the ctor throws when empty
      /// </summary>
      [TestMethod]
      [ExpectedException(typeof(ArgumentException), "An empty value parameter was specified")]
      public void StringValueAttributeConstructorEmptyParameter()
      {
         // Arrange
         var attr = new StringValueAttribute(string.Empty);
         attr.ToString();
      }

      /// <summary>
      /// Tests whether the ctor stores the given value
      /// </summary>
      [TestMethod]
      public void StringValueAttributeConstructor()
      {
         // Arrange
         var attr = new StringValueAttribute("StringValue1");

         // Assert
         Assert.AreEqual("StringValue1", attr.Value, false,
            CultureInfo.CurrentCulture);
      }
   }
}
