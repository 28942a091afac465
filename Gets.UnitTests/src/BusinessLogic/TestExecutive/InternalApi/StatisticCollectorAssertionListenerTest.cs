/*
 * Checks that StatisticCollectorAssertionListener counts assertions reported through
 * IAssertionListener. It keeps twelve counters: total, failed and passed, each given overall and
 * split by the Failure, Error and Warning severities. A fresh collector starts at zero. One failed
 * and one succeeded assertion of each severity are fed in, and the counters are compared with the
 * expected tallies. Clear is then expected to return every counter to zero.
 */
using System;
using Microsoft.VisualStudio.TestTools.UnitTesting;
using Gets.Api.AutomatedProcedureDevelopment;
using Gets.BusinessLogic.TestExecutive.InternalApi;

namespace Gets.UnitTests.BusinessLogic.TestExecutive.InternalApi
{
    /// <summary>
    ///This is a test class for StatisticCollectorAssertionListenerTest and is intended
    ///to contain all StatisticCollectorAssertionListenerTest Unit Tests
    ///</summary>
    [TestClass()]
    public class StatisticCollectorAssertionListenerTest
    {
        /// <summary>
        ///A test of counting passed and failed assertions by severity.
        ///</summary>
        [TestMethod]
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Globalization", "CA1303:Do not pass literals as localized parameters", MessageId = "Gets.BusinessLogic.TestExecutive.InternalApi.IAssertionListener.AssertionFailed(System.String,Gets.Api.AutomatedProcedureDevelopment.AssertionSeverity)")]
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Globalization", "CA1303:Do not pass literals as localized parameters", MessageId = "Gets.Framework.IAssertionListener.AssertionFailed(System.String,Gets.Framework.AssertionSeverity)")]
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Globalization", "CA1303:Do not pass literals as localized parameters", MessageId = "Gets.BusinessLogic.TestExecutive.IAssertionListener.AssertionSucceeded(System.String,Gets.BusinessLogic.TestExecutive.AssertionSeverity)", Justification = "These parameters are the test purpose messages.")]
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Globalization", "CA1303:Do not pass literals as localized parameters", MessageId = "Gets.Framework.IAssertionListener.AssertionSucceeded(System.String,Gets.Framework.AssertionSeverity)")]
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Globalization", "CA1303:Do not pass literals as localized parameters", MessageId = "Gets.BusinessLogic.TestExecutive.IAssertionListener.AssertionFailed(System.String,Gets.BusinessLogic.TestExecutive.AssertionSeverity)", Justification = "These parameters are the test purpose messages.")]
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Globalization", "CA1303:Do not pass literals as localized parameters", MessageId = "Gets.BusinessLogic.TestExecutive.InternalApi.IAssertionListener.AssertionSucceeded(System.String,Gets.Api.AutomatedProcedureDevelopment.AssertionSeverity)")]
        public void StatisticCollectorAssertionListenerCorrectWorkTest()
        {
            // A new collector is expected to start with every counter at zero.
            StatisticCollectorAssertionListener target = new StatisticCollectorAssertionListener();

            Assert.AreEqual(0, target.TotalNumber, "Unexpected assertions total number");
            Assert.AreEqual(0, target.FailuresNumber, "Unexpected assertions Failures number");
            Assert.AreEqual(0, target.ErrorsNumber, "Unexpected assertions Errors number");
            Assert.AreEqual(0, target.WarningsNumber, "Unexpected assertions Warnings number");
            Assert.AreEqual(0, target.TotalFailedNumber, "Unexpected failed assertions number");
            Assert.AreEqual(0, target.FailuresFailedNumber, "Unexpected failed Failures assertions number");
            Assert.AreEqual(0, target.ErrorsFailedNumber, "Unexpected failed errors assertions number");
            Assert.AreEqual(0, target.WarningsFailedNumber, "Unexpected failed errors assertions number");
            Assert.AreEqual(0, target.TotalPassedNumber, "Unexpected passed assertions number");
            Assert.AreEqual(0, target.FailuresPassedNumber, "Unexpected passed Failures assertions number");
            Assert.AreEqual(0, target.ErrorsPassedNumber, "Unexpected passed errors assertions number");
            Assert.AreEqual(0, target.WarningsPassedNumber, "Unexpected passed errors assertions number");

            // The counters are fed only through the interface reference, but they are read back
            // through the concrete type.
            IAssertionListener listener = target;

            // There is one failure and one success per severity; the messages are free text, and
            // the expected counts depend on the severity and on whether the call reports failure
            // or success.
            listener.AssertionFailed("1st assertion Failed", AssertionSeverity.Warning);
            listener.AssertionFailed("2d assertion Failed", AssertionSeverity.Error);
            listener.AssertionFailed("3d assertion Failed", AssertionSeverity.Failure);
            listener.AssertionSucceeded("4h assertion Passed", AssertionSeverity.Warning);
            listener.AssertionSucceeded("5h assertion Passed", AssertionSeverity.Error);
            listener.AssertionSucceeded("6h assertion Passed", AssertionSeverity.Failure);

            // Six calls give TotalNumber 6. Each severity appears twice, once failed and once
            // passed, so each per-severity count is 2. The three failed and three succeeded calls
            // give TotalFailedNumber 3 and TotalPassedNumber 3, split 1 per severity. Each total
            // therefore equals its failed count plus its passed count.
            Assert.AreEqual(6, target.TotalNumber, "Unexpected assertions total number");
            Assert.AreEqual(2, target.FailuresNumber, "Unexpected assertions Failures number");
            Assert.AreEqual(2, target.ErrorsNumber, "Unexpected assertions Errors number");
            Assert.AreEqual(2, target.WarningsNumber, "Unexpected assertions Warnings number");
            Assert.AreEqual(3, target.TotalFailedNumber, "Unexpected failed assertions number");
            Assert.AreEqual(1, target.FailuresFailedNumber, "Unexpected failed Failures assertions number");
            Assert.AreEqual(1, target.ErrorsFailedNumber, "Unexpected failed errors assertions number");
            Assert.AreEqual(1, target.WarningsFailedNumber, "Unexpected failed errors assertions number");
            Assert.AreEqual(3, target.TotalPassedNumber, "Unexpected passed assertions number");
            Assert.AreEqual(1, target.FailuresPassedNumber, "Unexpected passed Failures assertions number");
            Assert.AreEqual(1, target.ErrorsPassedNumber, "Unexpected passed errors assertions number");
            Assert.AreEqual(1, target.WarningsPassedNumber, "Unexpected passed errors assertions number");

            // Clear is expected to reset all twelve counters, not just the totals.
            target.Clear();

            // The same zero expectations as for a new collector apply after Clear, so a cleared
            // collector must be indistinguishable from a fresh one.
            Assert.AreEqual(0, target.TotalNumber, "Unexpected assertions total number");
            Assert.AreEqual(0, target.FailuresNumber, "Unexpected assertions Failures number");
            Assert.AreEqual(0, target.ErrorsNumber, "Unexpected assertions Errors number");
            Assert.AreEqual(0, target.WarningsNumber, "Unexpected assertions Warnings number");
            Assert.AreEqual(0, target.TotalFailedNumber, "Unexpected failed assertions number");
            Assert.AreEqual(0, target.FailuresFailedNumber, "Unexpected failed failures assertions number");
            Assert.AreEqual(0, target.ErrorsFailedNumber, "Unexpected failed errors assertions number");
            Assert.AreEqual(0, target.WarningsFailedNumber, "Unexpected failed errors assertions number");
            Assert.AreEqual(0, target.TotalPassedNumber, "Unexpected passed assertions number");
            Assert.AreEqual(0, target.FailuresPassedNumber, "Unexpected passed failures assertions number");
            Assert.AreEqual(0, target.ErrorsPassedNumber, "Unexpected passed errors assertions number");
            Assert.AreEqual(0, target.WarningsPassedNumber, "Unexpected passed errors assertions number");

            // The returned string is not checked; the call only has to complete without throwing
            // on a cleared collector.
            target.ToString();
        }
    }
}
