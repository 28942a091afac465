/*
 * Exercises a dictionary that reports its changes to a listener, and drives it only through
 * IDictionary so every call goes through the interface members the type implements. Each test
 * builds a fresh RichDictionary around its own RichDictionaryListenerMock, performs one kind of
 * change or lookup, and then checks both the dictionary's contents and the mock's AddedCalls,
 * ChangedCalls and RemovedCalls flags. The tests that carry ExpectedException pass only if the
 * marked call throws that exception type. Together the tests fix which operations count as an add,
 * a change or a removal.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.VisualStudio.TestTools.UnitTesting;
using Gets.Utils;
using Gets.UnitTests.Utils.Mocks;

namespace Gets.UnitTests.Utils
{
   /// <summary>
   /// Test suite for the <see cref="RichDictionary{TKey,TValue}"/>
   /// </summary>
   [TestClass]
   public class RichDictionaryTest
   {
      /// <summary>
      /// Tests the Add method
      /// </summary>
      [TestMethod]
      public void RichDictionaryAddTest() 
      {
         // Arrange
         var listenerMock = new RichDictionaryListenerMock<string, object>();
         // The listener is handed over at construction, so it must exist before any change is
         // made; the assertions below read the same mock instance the dictionary reports to.
         IDictionary<string, object> instanceUnderTest = new RichDictionary<string, object>(listenerMock);

         // Arrange-Assert
         Assert.IsFalse(instanceUnderTest.Any());
         // Checking the flag before acting shows that a later true value comes from the Add call
         // and not from construction.
         Assert.IsFalse(listenerMock.AddedCalls);

         // Act
         instanceUnderTest.Add("FirstVariable", new object());

         // Assert
         Assert.IsTrue(instanceUnderTest.Any());
         Assert.IsTrue(listenerMock.AddedCalls);
      }

      /// <summary>
      /// Tests the Add method throws
      /// </summary>
      [TestMethod]
      [ExpectedException(typeof(ArgumentException))]
      public void RichDictionaryAddThrowsOnExistsNameTest() 
      {
         // Arrange
         IDictionary<string, object> instanceUnderTest = new RichDictionary<string, object>(new RichDictionaryListenerMock<string, object>());
         // The first Add must succeed so that the second one, with the same key, is the call
         // expected to raise ArgumentException, the same exception a plain Dictionary throws for a
         // duplicate key.
         instanceUnderTest.Add("FirstVariable", new object());

         // Act
         instanceUnderTest.Add("FirstVariable", new object());
      }

      /// <summary>
      /// Tests the ContainsKey method
      /// </summary>
      [TestMethod]
      public void RichDictionaryContainsKeyTest() 
      {
         // Arrange
         IDictionary<string, object> instanceUnderTest = new RichDictionary<string, object>(new RichDictionaryListenerMock<string, object>());

         // Assert
         Assert.IsFalse(instanceUnderTest.ContainsKey("FirstVariable"));

         // Arrange
         instanceUnderTest.Add("FirstVariable", new object());

         // Assert
         Assert.IsTrue(instanceUnderTest.ContainsKey("FirstVariable"));
      }

      /// <summary>
      /// Tests the ContainsKey method throws
      /// </summary>
      [TestMethod]
      [ExpectedException(typeof(ArgumentNullException))]
      public void RichDictionaryContainsKeyThrowsOnNullNameTest() 
      {
         // Arrange
         IDictionary<string, object> instanceUnderTest = new RichDictionary<string, object>(new RichDictionaryListenerMock<string, object>());

         // Act
         instanceUnderTest.ContainsKey(null);
      }

      /// <summary>
      /// Tests the Remove method
      /// </summary>
      [TestMethod]
      public void RichDictionaryRemoveTest() 
      {
         // Arrange
         var listenerMock = new RichDictionaryListenerMock<string, object>();
         IDictionary<string, object> instanceUnderTest = new RichDictionary<string, object>(listenerMock);

         // Arrange-Assert
         Assert.IsFalse(instanceUnderTest.Remove("FirstVariable"));
         // Removing a key that is not present returns false and must not notify the listener, so
         // RemovedCalls stays false here.
         Assert.IsFalse(listenerMock.RemovedCalls);

         // Arrange
         instanceUnderTest.Add("FirstVariable", new object());

         // Act-Assert
         Assert.IsTrue(instanceUnderTest.Remove("FirstVariable"));
         Assert.IsTrue(listenerMock.RemovedCalls);
         // Confirms the entry is really gone, and not only that the listener was told about it.
         Assert.IsFalse(instanceUnderTest.ContainsKey("FirstVariable"));

         // Arrange
         instanceUnderTest.Add("FirstVariable", new object());
         // A second key is added so the next removal can be shown to affect only the named entry
         // and leave SecondVariable in place.
         instanceUnderTest.Add("SecondVariable", new object());

         // Act-Assert
         Assert.IsTrue(instanceUnderTest.Remove("FirstVariable"));
         Assert.IsTrue(listenerMock.RemovedCalls);
         Assert.IsFalse(instanceUnderTest.ContainsKey("FirstVariable"));
         Assert.IsTrue(instanceUnderTest.ContainsKey("SecondVariable"));
      }

      /// <summary>
      /// Tests the TryGetValue method 
      /// </summary>
      [TestMethod]
      public void RichDictionaryTryGetValueTest() 
      {
         // Arrange
         var listenerMock = new RichDictionaryListenerMock<string, object>();
         IDictionary<string, object> instanceUnderTest = new RichDictionary<string, object>(listenerMock);
         instanceUnderTest.Add("FirstVariable", new object());

         // Act-Assert
         object value;
         // TryGetValue returns true for a present key and fills value through the out parameter;
         // the non-null check shows the stored object came back.
         Assert.IsTrue(instanceUnderTest.TryGetValue("FirstVariable", out value));
         Assert.IsNotNull(value);
      }

      /// <summary>
      /// Tests the Clear method
      /// </summary>
      [TestMethod]
      public void RichDictionaryClearTest() 
      {
         // Arrange
         var listenerMock = new RichDictionaryListenerMock<string, object>();
         IDictionary<string, object> instanceUnderTest = new RichDictionary<string, object>(listenerMock);
         instanceUnderTest.Add("FirstVariable", new object());

         // Act
         instanceUnderTest.Clear();

         // Assert
         Assert.IsTrue(listenerMock.RemovedCalls);
         // Clear is expected to report a removal to the listener as well as empty the dictionary;
         // with one entry added, Count goes from 1 to 0.
         Assert.IsTrue(instanceUnderTest.Count == 0);
      }

      /// <summary>
      /// Tests the Item get indexer
      /// </summary>
      [TestMethod]
      public void RichDictionaryIndexerGetTest() 
      {
         // Arrange
         var listenerMock = new RichDictionaryListenerMock<string, object>();
         IDictionary<string, object> instanceUnderTest = new RichDictionary<string, object>(listenerMock);
         instanceUnderTest.Add("FirstVariable", new object());

         // Act-Assert
         Assert.IsNotNull(instanceUnderTest["FirstVariable"]);
      }

      /// <summary>
      /// Tests the Item get indexer
      /// </summary>
      [TestMethod]
      [ExpectedException(typeof(KeyNotFoundException))]
      public void RichDictionaryIndexerGetThrowsOnNotExestsTest() 
      {
         // Arrange
         var listenerMock = new RichDictionaryListenerMock<string, object>();
         // Nothing is added, so reading the indexer for FirstVariable must throw
         // KeyNotFoundException; GetType is called on the result only so that the read stands as a
         // statement.
         IDictionary<string, object> instanceUnderTest = new RichDictionary<string, object>(listenerMock);

         // Act
         instanceUnderTest["FirstVariable"].GetType();
      }

      /// <summary>
      /// Tests the Item set indexer with add
      /// </summary>
      [TestMethod]
      public void RichDictionaryIndexerSetAddTest() 
      {
         // Arrange
         var listenerMock = new RichDictionaryListenerMock<string, object>();
         IDictionary<string, object> instanceUnderTest = new RichDictionary<string, object>(listenerMock);

         // Act
         instanceUnderTest["FirstVariable"] = new object();

         // Assert
         Assert.IsNotNull(instanceUnderTest["FirstVariable"]);
         Assert.IsTrue(listenerMock.AddedCalls);
         // Setting the indexer on an absent key counts as an add: AddedCalls becomes true while
         // ChangedCalls stays false.
         Assert.IsFalse(listenerMock.ChangedCalls);
      }

      /// <summary>
      /// Tests the Item set indexer
      /// </summary>
      [TestMethod]
      public void RichDictionaryIndexerSetTest() 
      {
         // Arrange
         var listenerMock = new RichDictionaryListenerMock<string, object>();
         IDictionary<string, object> instanceUnderTest = new RichDictionary<string, object>(listenerMock);
         object firstObject = new object();
         // The first object is kept in a variable so the later AreEqual checks can tell that the
         // stored reference was replaced.
         instanceUnderTest.Add("FirstVariable", firstObject);

         // Assert
         Assert.IsTrue(listenerMock.AddedCalls);
         Assert.AreEqual(firstObject, instanceUnderTest["FirstVariable"]);

         // Arramge
         object secondObject = new object();

         // Act
         instanceUnderTest["FirstVariable"] = secondObject;

         // Assert
         Assert.IsTrue(listenerMock.ChangedCalls);
         // Overwriting an existing key through the indexer raises a change notification, and the
         // indexer then returns the new object rather than the first one.
         Assert.AreEqual(secondObject, instanceUnderTest["FirstVariable"]);
      }
   }
}
