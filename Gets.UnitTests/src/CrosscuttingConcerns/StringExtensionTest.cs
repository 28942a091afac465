/*
 * Checks the ByOrdinal string extension, which compares strings by their character codes, both in
 * its one-argument form and in an overload whose bool argument the tests treat as ignore-case when
 * true. Each test compares one pair of the constants below and asserts a fixed result. The
 * constants are chosen to separate four cases: different text, text that differs only in case,
 * identical text, and text that only a linguistic comparison would call equal. The one-argument
 * form is expected to behave like the overload called with false in every case.
 */
using Gets.CrosscuttingConcerns.Extensions;
using Microsoft.VisualStudio.TestTools.UnitTesting;

namespace Gets.UnitTests.CrosscuttingConcerns
{
   /// <summary>
   /// Test suite for the string extension.
   /// </summary>
   [TestClass]
   public class StringExtensionTest
   {
      /// <summary>
      /// These two strings share no character at any position, so every comparison mode must return
      /// false.
      /// </summary>
      private const string firstUnequalString = "abcdefg";
      private const string secondUnequalString = "hijklmn";
      private const string firstEqualStringMixedCase = "abcdefg";
      /// <summary>
      /// Same letters as firstEqualString with the 2nd, 4th and 6th characters upper-cased, so only
      /// the case-insensitive ordinal comparison returns true; the one-argument form and the
      /// overload called with false must both return false.
      /// </summary>
      private const string secondEqualStringMixedCase = "aBcDeFg";
      /// <summary>
      /// Both constants hold identical text, so every mode must return true; because C# interns
      /// string literals, the pair also refers to one instance.
      /// </summary>
      private const string firstEqualString = "abcdefg";
      private const string secondEqualString = "abcdefg";
      /// <summary>
      /// ß is a single character while ss is two, so these strings are 5 and 6 characters long and
      /// can never match by ordinal, even though a linguistic comparison may treat them as equal.
      /// </summary>
      private const string firstLinguisticallyEqualString = "Straß";
      private const string secondLinguisticallyEqualString = "Strass";

      /// <summary>
      /// Tests the ByOrdinal method
      /// </summary>
      [TestMethod]
      public void ByOrdinalReturnsFalseForUnequalStringsTest()
      {
         // Act-Assert
         Assert.IsFalse(firstUnequalString.ByOrdinal(secondUnequalString), 
                        "The comparison must produce false for unequal strings");
      }

      /// <summary>
      /// Tests the ByOrdinal method
      /// </summary>
      [TestMethod]
      public void ByOrdinalReturnsFalseForLinguisticallyEqualStringsTest()
      {
         // Act-Assert
         Assert.IsFalse(firstLinguisticallyEqualString.ByOrdinal(secondLinguisticallyEqualString),
                        "The comparison must produce false for linguistically equal strings " +
                        "that are not equal by ordinal");
      }

      /// <summary>
      /// Tests the ByOrdinal method
      /// </summary>
      [TestMethod]
      public void ByOrdinalReturnsFalseForStringsThatDifferByCaseTest()
      {
         // Act-Assert
         Assert.IsFalse(firstEqualString.ByOrdinal(secondEqualStringMixedCase),
                        "The comparison must produce false for equal strings that differ by case");
      }

      /// <summary>
      /// Tests the ByOrdinal method
      /// </summary>
      [TestMethod]
      public void ByOrdinalReturnsTrueForEqualStringsTest()
      {
         // Act-Assert
         Assert.IsTrue(firstEqualString.ByOrdinal(secondEqualString),
                       "The comparison must produce true for equal strings");
      }

      /// <summary>
      /// Tests the ByOrdinal(bool) method overload
      /// </summary>
      [TestMethod]
      public void ByOrdinalOverloadCaseInsensitiveReturnsFalseForUnequalStringsTest()
      {
         // Act-Assert
         Assert.IsFalse(firstUnequalString.ByOrdinal(secondUnequalString, true),
                        "The case-insensitive comparison must produce false for unequal strings");
      }

      /// <summary>
      /// Tests the ByOrdinal(bool) method overload
      /// </summary>
      [TestMethod]
      public void ByOrdinalOverloadCaseSensitiveReturnsFalseForUnequalStringsTest()
      {
         // Act-Assert
         Assert.IsFalse(firstUnequalString.ByOrdinal(secondUnequalString, false),
                        "The case-sensitive comparison must produce false for unequal strings");
      }

      /// <summary>
      /// Tests the ByOrdinal(bool) method overload
      /// </summary>
      [TestMethod]
      public void ByOrdinalOverloadCaseInsensitiveReturnsTrueForStringsThatDifferByCaseTest()
      {
         // Act-Assert
         Assert.IsTrue(firstEqualString.ByOrdinal(secondEqualStringMixedCase, true),
                       "The case-insensitive comparison must produce " +
                       "true for equal strings that differ by case");
      }

      /// <summary>
      /// Tests the ByOrdinal(bool) method overload
      /// </summary>
      [TestMethod]
      public void ByOrdinalOverloadCaseSensitiveReturnsFalseForStringsThatDifferByCaseTest()
      {
         // Act-Assert
         Assert.IsFalse(firstEqualString.ByOrdinal(secondEqualStringMixedCase, false),
                        "The case-sensitive comparison must produce " + 
                        "false for equal strings that differ by case");
      }

      /// <summary>
      /// Tests the ByOrdinal(bool) method overload case insensitive
      /// </summary>
      [TestMethod]
      public void ByOrdinalOverloadCaseInsensitiveReturnsTrueForEqualStringsTest()
      {
         // Act-Assert
         Assert.IsTrue(firstEqualString.ByOrdinal(secondEqualString, true),
                       "The case-insensitive comparison must produce true for equal strings");
      }

      /// <summary>
      /// Tests the ByOrdinal(bool) method overload case sensitive
      /// </summary>
      [TestMethod]
      public void ByOrdinalOverloadCaseSensitiveReturnsTrueForEqualStringsTest()
      {
         // Act-Assert
         Assert.IsTrue(firstEqualString.ByOrdinal(secondEqualString, false),
                      "The case-sensitive comparison must produce true for equal strings");
      }
   }
}
