/*
 * Checks the application's shared test-sequence holder: that a sequence assigned to it is read
 * back as the same object, and that assigning raises TestSequenceLoaded. Each test reads the
 * holder from an Application built with mock execution and device managers, logger and user
 * interaction.
 */
using System;
using Gets.BusinessLogic.ApplicationLogic;
using Gets.BusinessLogic.Pam;
using Gets.CrosscuttingConcerns;
using Gets.UnitTests.BusinessLogic.ApplicationLogic.Mocks;
using Gets.UnitTests.Presentation.ViewModels.Mocks;
using Microsoft.VisualStudio.TestTools.UnitTesting;

namespace Gets.UnitTests.BusinessLogic.ApplicationLogic
{
    [TestClass]
    public class TestSequenceSharedDataTest
    {
        /// <summary>
        /// MSTest creates a new class instance per test method, so each test gets its own
        /// Application.
        /// </summary>
        Application app = new Application(new ExecutionManagerMock(), new DeviceManagerMock(), new LoggerMock(), new UserInteractionMock());
        const String TestSequencePropertyName = "TestSequence";

        [TestMethod]
        public void TestSequencePropertyContainsCorrectObjectTest()
        {
            TestSequenceSharedData testSequenceSharedData = app.TestSequenceSharedData;
            ITestSequence expected = new TestSequenceMock();
            testSequenceSharedData.TestSequence = expected;
            ITestSequence result = testSequenceSharedData.TestSequence;
            Assert.AreEqual(expected, result, "The correct test sequence was not selected");
        }

        [TestMethod]
        public void TestSequenceSharedDataRaisesPropertyChangedEventForTestSequencePropertyTest()
        {
            TestSequenceSharedData testSequenceSharedData = app.TestSequenceSharedData;
            Boolean eventRisen = false;
            EventHandler handler = (sender, e) => eventRisen = true;
            testSequenceSharedData.TestSequenceLoaded += handler;
            // Assigns the current value back to itself, so the test passes only if the event is
            // raised even when the value does not change.
            testSequenceSharedData.TestSequence = app.TestSequenceSharedData.TestSequence;
            // Detaches the handler before asserting so the flag reflects only this assignment.
            testSequenceSharedData.TestSequenceLoaded -= handler;
            Assert.IsTrue(eventRisen, "The event was not risen");
        }
    }
}
