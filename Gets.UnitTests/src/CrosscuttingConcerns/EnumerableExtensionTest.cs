/*
 * Checks that the Distinct overloads given only an equality delegate drop the elements that
 * delegate calls equal, whatever their own hash codes are.
 */
using System;
using System.Linq;
using Gets.CrosscuttingConcerns.Extensions;
using Microsoft.VisualStudio.TestTools.UnitTesting;

namespace Gets.UnitTests.CrosscuttingConcerns
{
   /// <summary>
   /// Test suite for the enumerable extension.
   /// </summary>
   [TestClass]
   public class EnumerableExtensionTest
   {
      /// <summary>
      /// Tests the Distinct methods without a hash delegate
      /// </summary>
      [TestMethod]
      public void DistinctWithoutHashCodeUsesTheEqualityTest()
      {
         string[] names = { "Bob", "bob", "Ann", "BOB" };
         Func<string, string, bool> equals = (a, b) => string.Equals(a, b, StringComparison.OrdinalIgnoreCase);

         CollectionAssert.AreEqual(new[] { "Bob", "Ann" }, names.Distinct(equals).ToArray());
         CollectionAssert.AreEqual(new[] { "Bob", "Ann" }, names.AsQueryable().Distinct(equals).ToArray());
      }
   }
}
