/*
 * Checks the static assertion facade in Gets.Api.AutomatedProcedureDevelopment from two sides.
 * With no implementation bound, every call must throw InvalidOperationException. With an
 * AssertMock bound, every call must raise the matching counter on that mock by exactly one. The
 * facade keeps its binding in static state shared by every test in the run, so each unbound test
 * calls ResetBinding first and each forwarding test binds a fresh mock first. MSTest does not fix
 * the order of test methods, so no test may rely on the binding another test left behind.
 */
namespace Gets.UnitTests.Api.AutomatedProcedureDevelopment
{
    using Gets.Api.AutomatedProcedureDevelopment;
    using Gets.UnitTests.BusinessLogic.TestExecutive.InternalApi.Mocks;
    using Microsoft.VisualStudio.TestTools.UnitTesting;
    using System;

    /// <summary>
    /// Each facade entry point gets one unbound test and one forwarding test. Float and double
    /// overloads are tested separately, and so are plain and delta overloads, because each lands on
    /// its own counter on the mock.
    /// </summary>
    [TestClass]
    public class StaticAssertTest
    {
        /// <summary>
        /// The test passes only if exactly ArgumentNullException escapes. ExpectedException rejects
        /// derived exception types unless it is told to allow them.
        /// </summary>
        [TestMethod]
        [ExpectedException(typeof(ArgumentNullException))]
        public void AssertBindThrowsOnNullTest()
        {
            // The facade is written with its full namespace because both imported namespaces
            // declare a type named Assert, and a bare Assert would be ambiguous and would not
            // compile. No ResetBinding precedes this call, so the null check must throw whatever
            // was bound earlier in the run.
            Gets.Api.AutomatedProcedureDevelopment.Assert.Bind(null);
        }

        /// <summary>
        ///A test for AreEqual{int}
        ///</summary>
        [TestMethod]
        [ExpectedException(typeof(InvalidOperationException))]
        public void AssertAreEqualByteThrowsIfUnboundTest()
        {
            // ResetBinding must come first. A forwarding test that ran earlier leaves its mock
            // bound in the static state. Without the reset, the next call would reach that mock
            // and return normally, and the test would fail for lack of an exception.
            Gets.Api.AutomatedProcedureDevelopment.Assert.ResetBinding();
            // default(int) gives 0 on both sides, so the values are equal. The expected
            // InvalidOperationException therefore has to come from the missing binding and not
            // from a failed comparison.
            Gets.Api.AutomatedProcedureDevelopment.Assert.AreEqual(default(int), default(int), string.Empty, AssertionSeverity.Fail);
        }

        /// <summary>
        ///A test for AreEqual{double} with delta
        ///</summary>
        [TestMethod]
        [ExpectedException(typeof(InvalidOperationException))]
        public void AssertAreEqualDoubleDeltaThrowsIfUnboundTest()
        {
            Gets.Api.AutomatedProcedureDevelopment.Assert.ResetBinding();
            // Three double arguments, all 0.0, select the overload that takes a delta rather than
            // the two-value one. The unbound error is required for this entry point on its own.
            Gets.Api.AutomatedProcedureDevelopment.Assert.AreEqual(default(double), default(double), default(double), string.Empty, AssertionSeverity.Fail);
        }

        /// <summary>
        ///A test for AreEqual{float} with delta
        ///</summary>
        [TestMethod]
        [ExpectedException(typeof(InvalidOperationException))]
        public void AssertAreEqualFloatDeltaThrowsIfUnboundTest()
        {
            Gets.Api.AutomatedProcedureDevelopment.Assert.ResetBinding();
            // Same shape as the double case but with float arguments. The float delta overload is
            // a separate entry point, so its unbound check is tested separately.
            Gets.Api.AutomatedProcedureDevelopment.Assert.AreEqual(default(float), default(float), default(float), string.Empty, AssertionSeverity.Fail);
        }

        /// <summary>
        ///A test for AreNotEqual{int}
        ///</summary>
        [TestMethod]
        [ExpectedException(typeof(InvalidOperationException))]
        public void AssertAreNotEqualByteThrowsIfUnboundTest()
        {
            Gets.Api.AutomatedProcedureDevelopment.Assert.ResetBinding();
            // AreNotEqual with 0 and 0 would fail as an assertion if it were evaluated. The test
            // still demands InvalidOperationException, so the unbound error must win over any
            // assertion outcome.
            Gets.Api.AutomatedProcedureDevelopment.Assert.AreNotEqual(default(int), default(int), string.Empty, AssertionSeverity.Fail);
        }

        /// <summary>
        ///A test for AreNotEqual{double} with delta
        ///</summary>
        [TestMethod]
        [ExpectedException(typeof(InvalidOperationException))]
        public void AssertAreNotEqualDoubleDeltaThrowsIfUnboundTest()
        {
            Gets.Api.AutomatedProcedureDevelopment.Assert.ResetBinding();
            // Two values and a delta, all 0.0. The third double argument is what routes the call
            // to the delta overload.
            Gets.Api.AutomatedProcedureDevelopment.Assert.AreNotEqual(default(double), default(double), default(double), string.Empty, AssertionSeverity.Fail);
        }

        /// <summary>
        ///A test for AreNotEqual{float} with delta
        ///</summary>
        [TestMethod]
        [ExpectedException(typeof(InvalidOperationException))]
        public void AssertAreNotEqualFloatDeltaThrowsIfUnboundTest()
        {
            Gets.Api.AutomatedProcedureDevelopment.Assert.ResetBinding();
            // Float counterpart of the double AreNotEqual delta case. It must also throw when
            // nothing is bound.
            Gets.Api.AutomatedProcedureDevelopment.Assert.AreNotEqual(default(float), default(float), default(float), string.Empty, AssertionSeverity.Fail);
        }

        /// <summary>
        ///A test for Exists{int}
        ///</summary>
        [TestMethod]
        [ExpectedException(typeof(InvalidOperationException))]
        public void AssertExistsThrowsIfUnboundTest()
        {
            Gets.Api.AutomatedProcedureDevelopment.Assert.ResetBinding();
            // new int[1] is a one-element array holding 0, so the sought value 0 is present and
            // the collection is neither null nor empty. Only the missing binding is left to cause
            // the exception.
            Gets.Api.AutomatedProcedureDevelopment.Assert.Exists(default(int), new int[1], string.Empty, AssertionSeverity.Fail);
        }

        /// <summary>
        ///A test for Exists{float}
        ///</summary>
        [TestMethod]
        [ExpectedException(typeof(InvalidOperationException))]
        public void AssertExistsFloatThrowsIfUnboundTest()
        {
            Gets.Api.AutomatedProcedureDevelopment.Assert.ResetBinding();
            // The extra 0.0f tolerance makes five arguments instead of four. That routes the call
            // to the float Exists overload with a delta rather than the generic Exists.
            Gets.Api.AutomatedProcedureDevelopment.Assert.Exists(default(float), new float[1], 0.0f, string.Empty, AssertionSeverity.Fail);
        }

        /// <summary>
        ///A test for Exists{double}
        ///</summary>
        [TestMethod]
        [ExpectedException(typeof(InvalidOperationException))]
        public void AssertExistsDoubleThrowsIfUnboundTest()
        {
            Gets.Api.AutomatedProcedureDevelopment.Assert.ResetBinding();
            // Double counterpart of the float Exists case. The 0.0 literal is a double, so the
            // double overload with a tolerance is chosen.
            Gets.Api.AutomatedProcedureDevelopment.Assert.Exists(default(double), new double[1], 0.0, string.Empty, AssertionSeverity.Fail);
        }

        /// <summary>
        ///A test for IsInfinity{float}
        ///</summary>
        [TestMethod]
        [ExpectedException(typeof(InvalidOperationException))]
        public void AssertIsInfinityFloatThrowsIfUnboundTest()
        {
            Gets.Api.AutomatedProcedureDevelopment.Assert.ResetBinding();
            // 0.0f is finite, so IsInfinity would fail if evaluated. The test asks only for the
            // unbound error, independent of the value checked.
            Gets.Api.AutomatedProcedureDevelopment.Assert.IsInfinity(default(float), string.Empty, AssertionSeverity.Fail);
        }

        /// <summary>
        ///A test for IsPositiveInfinity{float}
        ///</summary>
        [TestMethod]
        [ExpectedException(typeof(InvalidOperationException))]
        public void AssertIsPositiveInfinityFloatThrowsIfUnboundTest()
        {
            Gets.Api.AutomatedProcedureDevelopment.Assert.ResetBinding();
            // 0.0f is not positive infinity. As before, the expected exception must come from the
            // missing binding.
            Gets.Api.AutomatedProcedureDevelopment.Assert.IsPositiveInfinity(default(float), string.Empty, AssertionSeverity.Fail);
        }

        /// <summary>
        ///A test for IsNegativeInfinity{float}
        ///</summary>
        [TestMethod]
        [ExpectedException(typeof(InvalidOperationException))]
        public void AssertIsNegativeInfinityFloatThrowsIfUnboundTest()
        {
            Gets.Api.AutomatedProcedureDevelopment.Assert.ResetBinding();
            // 0.0f is not negative infinity. The test expects the same unbound error.
            Gets.Api.AutomatedProcedureDevelopment.Assert.IsNegativeInfinity(default(float), string.Empty, AssertionSeverity.Fail);
        }

        /// <summary>
        ///A test for IsNaN{float}
        ///</summary>
        [TestMethod]
        [ExpectedException(typeof(InvalidOperationException))]
        public void AssertIsNaNFloatThrowsIfUnboundTest()
        {
            Gets.Api.AutomatedProcedureDevelopment.Assert.ResetBinding();
            // 0.0f is an ordinary number, not NaN. The outcome of the check itself plays no part
            // in this test.
            Gets.Api.AutomatedProcedureDevelopment.Assert.IsNaN(default(float), string.Empty, AssertionSeverity.Fail);
        }

        /// <summary>
        ///A test for IsNotInfinity{float}
        ///</summary>
        [TestMethod]
        [ExpectedException(typeof(InvalidOperationException))]
        public void AssertIsNotInfinityFloatThrowsIfUnboundTest()
        {
            Gets.Api.AutomatedProcedureDevelopment.Assert.ResetBinding();
            // IsNotInfinity would hold for 0.0f, so a passing check must not bypass the binding
            // check either.
            Gets.Api.AutomatedProcedureDevelopment.Assert.IsNotInfinity(default(float), string.Empty, AssertionSeverity.Fail);
        }

        /// <summary>
        ///A test for IsNotPositiveInfinity{float}
        ///</summary>
        [TestMethod]
        [ExpectedException(typeof(InvalidOperationException))]
        public void AssertIsNotPositiveInfinityFloatThrowsIfUnboundTest()
        {
            Gets.Api.AutomatedProcedureDevelopment.Assert.ResetBinding();
            // IsNotPositiveInfinity would hold for 0.0f. The unbound error is still required.
            Gets.Api.AutomatedProcedureDevelopment.Assert.IsNotPositiveInfinity(default(float), string.Empty, AssertionSeverity.Fail);
        }

        /// <summary>
        ///A test for IsNotNegativeInfinity{float}
        ///</summary>
        [TestMethod]
        [ExpectedException(typeof(InvalidOperationException))]
        public void AssertIsNotNegativeInfinityFloatThrowsIfUnboundTest()
        {
            Gets.Api.AutomatedProcedureDevelopment.Assert.ResetBinding();
            // IsNotNegativeInfinity would also hold for 0.0f. The exception must come regardless.
            Gets.Api.AutomatedProcedureDevelopment.Assert.IsNotNegativeInfinity(default(float), string.Empty, AssertionSeverity.Fail);
        }

        /// <summary>
        ///A test for IsNotNaN{float}
        ///</summary>
        [TestMethod]
        [ExpectedException(typeof(InvalidOperationException))]
        public void AssertIsNotNaNFloatThrowsIfUnboundTest()
        {
            Gets.Api.AutomatedProcedureDevelopment.Assert.ResetBinding();
            // IsNotNaN holds for 0.0f. This is one more passing check that must still raise the
            // unbound error.
            Gets.Api.AutomatedProcedureDevelopment.Assert.IsNotNaN(default(float), string.Empty, AssertionSeverity.Fail);
        }

        /// <summary>
        ///A test for IsInfinity{double}
        ///</summary>
        [TestMethod]
        [ExpectedException(typeof(InvalidOperationException))]
        public void AssertIsInfinityDoubleThrowsIfUnboundTest()
        {
            Gets.Api.AutomatedProcedureDevelopment.Assert.ResetBinding();
            // default(double) makes the compiler pick the double overload of IsInfinity. It is a
            // distinct entry point from the float one and has its own test.
            Gets.Api.AutomatedProcedureDevelopment.Assert.IsInfinity(default(double), string.Empty, AssertionSeverity.Fail);
        }

        /// <summary>
        ///A test for IsPositiveInfinity{double}
        ///</summary>
        [TestMethod]
        [ExpectedException(typeof(InvalidOperationException))]
        public void AssertIsPositiveInfinityDoubleThrowsIfUnboundTest()
        {
            Gets.Api.AutomatedProcedureDevelopment.Assert.ResetBinding();
            // Double overload of IsPositiveInfinity, called with 0.0.
            Gets.Api.AutomatedProcedureDevelopment.Assert.IsPositiveInfinity(default(double), string.Empty, AssertionSeverity.Fail);
        }

        /// <summary>
        ///A test for IsNegativeInfinity{double}
        ///</summary>
        [TestMethod]
        [ExpectedException(typeof(InvalidOperationException))]
        public void AssertIsNegativeInfinityDoubleThrowsIfUnboundTest()
        {
            Gets.Api.AutomatedProcedureDevelopment.Assert.ResetBinding();
            // Double overload of IsNegativeInfinity, called with 0.0.
            Gets.Api.AutomatedProcedureDevelopment.Assert.IsNegativeInfinity(default(double), string.Empty, AssertionSeverity.Fail);
        }

        /// <summary>
        ///A test for IsNaN{double}
        ///</summary>
        [TestMethod]
        [ExpectedException(typeof(InvalidOperationException))]
        public void AssertIsNaNDoubleThrowsIfUnboundTest()
        {
            Gets.Api.AutomatedProcedureDevelopment.Assert.ResetBinding();
            // Double overload of IsNaN. 0.0 is not NaN, and the unbound error is still expected.
            Gets.Api.AutomatedProcedureDevelopment.Assert.IsNaN(default(double), string.Empty, AssertionSeverity.Fail);
        }

        /// <summary>
        ///A test for IsNotInfinity{double}
        ///</summary>
        [TestMethod]
        [ExpectedException(typeof(InvalidOperationException))]
        public void AssertIsNotInfinityDoubleThrowsIfUnboundTest()
        {
            Gets.Api.AutomatedProcedureDevelopment.Assert.ResetBinding();
            // Double overload of IsNotInfinity, which would hold for 0.0.
            Gets.Api.AutomatedProcedureDevelopment.Assert.IsNotInfinity(default(double), string.Empty, AssertionSeverity.Fail);
        }

        /// <summary>
        ///A test for IsNotPositiveInfinity{double}
        ///</summary>
        [TestMethod]
        [ExpectedException(typeof(InvalidOperationException))]
        public void AssertIsNotPositiveInfinityDoubleThrowsIfUnboundTest()
        {
            Gets.Api.AutomatedProcedureDevelopment.Assert.ResetBinding();
            // Double overload of IsNotPositiveInfinity, which would hold for 0.0.
            Gets.Api.AutomatedProcedureDevelopment.Assert.IsNotPositiveInfinity(default(double), string.Empty, AssertionSeverity.Fail);
        }

        /// <summary>
        ///A test for IsNotNegativeInfinity{double}
        ///</summary>
        [TestMethod]
        [ExpectedException(typeof(InvalidOperationException))]
        public void AssertIsNotNegativeInfinityDoubleThrowsIfUnboundTest()
        {
            Gets.Api.AutomatedProcedureDevelopment.Assert.ResetBinding();
            // Double overload of IsNotNegativeInfinity, which would hold for 0.0.
            Gets.Api.AutomatedProcedureDevelopment.Assert.IsNotNegativeInfinity(default(double), string.Empty, AssertionSeverity.Fail);
        }

        /// <summary>
        ///A test for IsNotNaN{double}
        ///</summary>
        [TestMethod]
        [ExpectedException(typeof(InvalidOperationException))]
        public void AssertIsNotNaNDoubleThrowsIfUnboundTest()
        {
            Gets.Api.AutomatedProcedureDevelopment.Assert.ResetBinding();
            // Double overload of IsNotNaN, which would hold for 0.0.
            Gets.Api.AutomatedProcedureDevelopment.Assert.IsNotNaN(default(double), string.Empty, AssertionSeverity.Fail);
        }

        /// <summary>
        ///A test for IsSignalingNaN{float}
        ///</summary>
        [TestMethod]
        [ExpectedException(typeof(InvalidOperationException))]
        public void AssertIsSignalingNaNThrowsIfUnboundTest()
        {
            Gets.Api.AutomatedProcedureDevelopment.Assert.ResetBinding();
            // IsSignalingNaN is exercised here only with a float argument. No double variant is
            // called in these tests.
            Gets.Api.AutomatedProcedureDevelopment.Assert.IsSignalingNaN(default(float), string.Empty, AssertionSeverity.Fail);
        }

        /// <summary>
        ///A test for IsTrue
        ///</summary>
        [TestMethod]
        [ExpectedException(typeof(InvalidOperationException))]
        public void AssertIsTrueThrowsIfUnboundTest()
        {
            Gets.Api.AutomatedProcedureDevelopment.Assert.ResetBinding();
            // The condition is true, so IsTrue would hold. A passing condition must not skip the
            // requirement that an implementation be bound.
            Gets.Api.AutomatedProcedureDevelopment.Assert.IsTrue(true, string.Empty, AssertionSeverity.Fail);
        }

        /// <summary>
        ///A test for IsFalse
        ///</summary>
        [TestMethod]
        [ExpectedException(typeof(InvalidOperationException))]
        public void AssertIsFalseThrowsIfUnboundTest()
        {
            Gets.Api.AutomatedProcedureDevelopment.Assert.ResetBinding();
            // default(bool) is false, which IsFalse would accept. The test still demands
            // InvalidOperationException.
            Gets.Api.AutomatedProcedureDevelopment.Assert.IsFalse(default(bool), string.Empty, AssertionSeverity.Fail);
        }

        /// <summary>
        ///A test for Warn
        ///</summary>
        [TestMethod]
        [ExpectedException(typeof(InvalidOperationException))]
        public void AssertWarnThrowsIfUnboundTest()
        {
            Gets.Api.AutomatedProcedureDevelopment.Assert.ResetBinding();
            // Warn, Error and Fail take only a message, here the empty string, and no severity
            // argument. They must still throw when unbound.
            Gets.Api.AutomatedProcedureDevelopment.Assert.Warn(string.Empty);
        }

        /// <summary>
        ///A test for Error
        ///</summary>
        [TestMethod]
        [ExpectedException(typeof(InvalidOperationException))]
        public void AssertErrorThrowsIfUnboundTest()
        {
            Gets.Api.AutomatedProcedureDevelopment.Assert.ResetBinding();
            // Error takes the same message-only form as Warn and is checked on its own.
            Gets.Api.AutomatedProcedureDevelopment.Assert.Error(string.Empty);
        }

        /// <summary>
        ///A test for Fail
        ///</summary>
        [TestMethod]
        [ExpectedException(typeof(InvalidOperationException))]
        public void AssertFailThrowsIfUnboundTest()
        {
            Gets.Api.AutomatedProcedureDevelopment.Assert.ResetBinding();
            // Fail is the last message-only entry point. An unbound call must throw like all the
            // others.
            Gets.Api.AutomatedProcedureDevelopment.Assert.Fail(string.Empty);
        }

        /// <summary>
        ///A test for AreEqual{int}
        ///</summary>
        [TestMethod]
        public void AssertAreEqualByteWorksProperlyTest()
        {
            // A new mock per test keeps counts from other tests out of this one. The test relies
            // on Bind replacing any earlier binding, since the call must reach this mock and not
            // one left by an earlier test.
            var mock = new AssertMock();
            // This binding stays in the static state after the test ends. That is why every
            // unbound test resets the binding before acting.
            Gets.Api.AutomatedProcedureDevelopment.Assert.Bind(mock);

            // The counter is read before the call rather than assumed to be zero, so the check
            // holds whatever value the mock starts from.
            int count = mock.AreEqualTCalls;
            // The test expects this call to return normally. It checks that the call is forwarded,
            // not what the mock does with 0 against 0.
            Gets.Api.AutomatedProcedureDevelopment.Assert.AreEqual(default(int), default(int), string.Empty, AssertionSeverity.Fail);

            // Worked case: a count of 0 before gives an expected 1. A doubled forward would give 2
            // and a call routed to another counter would leave 0, and both fail here. MSTest's
            // Assert is named in full to keep it apart from the facade.
            Microsoft.VisualStudio.TestTools.UnitTesting.Assert.AreEqual(count + 1, mock.AreEqualTCalls);
        }

        /// <summary>
        ///A test for AreEqual{double} with delta
        ///</summary>
        [TestMethod]
        public void AssertAreEqualDoubleDeltaWorksProperlyTest()
        {
            var mock = new AssertMock();
            Gets.Api.AutomatedProcedureDevelopment.Assert.Bind(mock);

            int count = mock.AreEqualDoubleDeltaCalls;
            // Three double arguments must land on AreEqualDoubleDeltaCalls and not on
            // AreEqualTCalls. Reading the delta counter is what tells the two routes apart.
            Gets.Api.AutomatedProcedureDevelopment.Assert.AreEqual(default(double), default(double), default(double), string.Empty, AssertionSeverity.Fail);

            // Passes only if the delta counter moved by exactly one. A call routed to the generic
            // overload would leave it unchanged.
            Microsoft.VisualStudio.TestTools.UnitTesting.Assert.AreEqual(count + 1, mock.AreEqualDoubleDeltaCalls);
        }

        /// <summary>
        ///A test for AreEqual{float} with delta
        ///</summary>
        [TestMethod]
        public void AssertAreEqualFloatDeltaWorksProperlyTest()
        {
            var mock = new AssertMock();
            Gets.Api.AutomatedProcedureDevelopment.Assert.Bind(mock);

            int count = mock.AreEqualFloatDeltaCalls;
            // Float arguments with a delta must raise AreEqualFloatDeltaCalls. This guards against
            // the call being widened to the double overload or sent to the generic one.
            Gets.Api.AutomatedProcedureDevelopment.Assert.AreEqual(default(float), default(float), default(float), string.Empty, AssertionSeverity.Fail);

            Microsoft.VisualStudio.TestTools.UnitTesting.Assert.AreEqual(count + 1, mock.AreEqualFloatDeltaCalls);
        }

        /// <summary>
        ///A test for AreNotEqual{int}
        ///</summary>
        [TestMethod]
        public void AssertAreNotEqualByteWorksProperlyTest()
        {
            var mock = new AssertMock();
            Gets.Api.AutomatedProcedureDevelopment.Assert.Bind(mock);

            int count = mock.AreNotEqualTCalls;
            // Equal values make AreNotEqual a failing assertion, yet the test expects a normal
            // return. The mock only counts the call here.
            Gets.Api.AutomatedProcedureDevelopment.Assert.AreNotEqual(default(int), default(int), string.Empty, AssertionSeverity.Fail);

            Microsoft.VisualStudio.TestTools.UnitTesting.Assert.AreEqual(count + 1, mock.AreNotEqualTCalls);
        }

        /// <summary>
        ///A test for AreNotEqual{double} with delta
        ///</summary>
        [TestMethod]
        public void AssertAreNotEqualDoubleDeltaWorksProperlyTest()
        {
            var mock = new AssertMock();
            Gets.Api.AutomatedProcedureDevelopment.Assert.Bind(mock);

            int count = mock.AreNotEqualDoubleDeltaCalls;
            // The double AreNotEqual with a delta is checked against its own counter,
            // AreNotEqualDoubleDeltaCalls.
            Gets.Api.AutomatedProcedureDevelopment.Assert.AreNotEqual(default(double), default(double), default(double), string.Empty, AssertionSeverity.Fail);

            Microsoft.VisualStudio.TestTools.UnitTesting.Assert.AreEqual(count + 1, mock.AreNotEqualDoubleDeltaCalls);
        }

        /// <summary>
        ///A test for AreNotEqual{float} with delta
        ///</summary>
        [TestMethod]
        public void AssertAreNotEqualFloatDeltaWorksProperlyTest()
        {
            var mock = new AssertMock();
            Gets.Api.AutomatedProcedureDevelopment.Assert.Bind(mock);

            int count = mock.AreNotEqualFloatDeltaCalls;
            // The float AreNotEqual with a delta is checked against AreNotEqualFloatDeltaCalls.
            Gets.Api.AutomatedProcedureDevelopment.Assert.AreNotEqual(default(float), default(float), default(float), string.Empty, AssertionSeverity.Fail);

            Microsoft.VisualStudio.TestTools.UnitTesting.Assert.AreEqual(count + 1, mock.AreNotEqualFloatDeltaCalls);
        }

        /// <summary>
        ///A test for Exists{int}
        ///</summary>
        [TestMethod]
        public void AssertExistsWorksProperlyTest()
        {
            var mock = new AssertMock();
            Gets.Api.AutomatedProcedureDevelopment.Assert.Bind(mock);

            int count = mock.ExistsTCalls;
            // Four arguments select the generic Exists, counted by ExistsTCalls. The one-element
            // array holds the sought 0.
            Gets.Api.AutomatedProcedureDevelopment.Assert.Exists(default(int), new int[1], string.Empty, AssertionSeverity.Fail);

            Microsoft.VisualStudio.TestTools.UnitTesting.Assert.AreEqual(count + 1, mock.ExistsTCalls);
        }

        /// <summary>
        ///A test for Exists{float}
        ///</summary>
        [TestMethod]
        public void AssertExistsFloatWorksProperlyTest()
        {
            var mock = new AssertMock();
            Gets.Api.AutomatedProcedureDevelopment.Assert.Bind(mock);

            int count = mock.ExistsFloatDeltaCalls;
            // The 0.0f tolerance selects the float Exists, which must raise ExistsFloatDeltaCalls
            // and not ExistsTCalls.
            Gets.Api.AutomatedProcedureDevelopment.Assert.Exists(default(float), new float[1], 0.0f, string.Empty, AssertionSeverity.Fail);

            Microsoft.VisualStudio.TestTools.UnitTesting.Assert.AreEqual(count + 1, mock.ExistsFloatDeltaCalls);
        }

        /// <summary>
        ///A test for Exists{double}
        ///</summary>
        [TestMethod]
        public void AssertExistsDoubleWorksProperlyTest()
        {
            var mock = new AssertMock();
            Gets.Api.AutomatedProcedureDevelopment.Assert.Bind(mock);

            int count = mock.ExistsDoubleDeltaCalls;
            // The 0.0 tolerance selects the double Exists, which is counted by
            // ExistsDoubleDeltaCalls.
            Gets.Api.AutomatedProcedureDevelopment.Assert.Exists(default(double), new double[1], 0.0, string.Empty, AssertionSeverity.Fail);

            Microsoft.VisualStudio.TestTools.UnitTesting.Assert.AreEqual(count + 1, mock.ExistsDoubleDeltaCalls);
        }

        /// <summary>
        ///A test for IsInfinity{float}
        ///</summary>
        [TestMethod]
        public void AssertIsInfinityFloatWorksProperlyTest()
        {
            var mock = new AssertMock();
            Gets.Api.AutomatedProcedureDevelopment.Assert.Bind(mock);

            int count = mock.IsInfinityFloatCalls;
            // Float IsInfinity forwards to IsInfinityFloatCalls even though 0.0f is finite.
            Gets.Api.AutomatedProcedureDevelopment.Assert.IsInfinity(default(float), string.Empty, AssertionSeverity.Fail);

            Microsoft.VisualStudio.TestTools.UnitTesting.Assert.AreEqual(count + 1, mock.IsInfinityFloatCalls);
        }

        /// <summary>
        ///A test for IsPositiveInfinity{float}
        ///</summary>
        [TestMethod]
        public void AssertIsPositiveInfinityFloatWorksProperlyTest()
        {
            var mock = new AssertMock();
            Gets.Api.AutomatedProcedureDevelopment.Assert.Bind(mock);

            int count = mock.IsPositiveInfinityFloatCalls;
            // Float IsPositiveInfinity forwards to its own float counter.
            Gets.Api.AutomatedProcedureDevelopment.Assert.IsPositiveInfinity(default(float), string.Empty, AssertionSeverity.Fail);

            Microsoft.VisualStudio.TestTools.UnitTesting.Assert.AreEqual(count + 1, mock.IsPositiveInfinityFloatCalls);
        }

        /// <summary>
        ///A test for IsNegativeInfinity{float}
        ///</summary>
        [TestMethod]
        public void AssertIsNegativeInfinityFloatWorksProperlyTest()
        {
            var mock = new AssertMock();
            Gets.Api.AutomatedProcedureDevelopment.Assert.Bind(mock);

            int count = mock.IsNegativeInfinityFloatCalls;
            // Float IsNegativeInfinity forwards to IsNegativeInfinityFloatCalls.
            Gets.Api.AutomatedProcedureDevelopment.Assert.IsNegativeInfinity(default(float), string.Empty, AssertionSeverity.Fail);

            Microsoft.VisualStudio.TestTools.UnitTesting.Assert.AreEqual(count + 1, mock.IsNegativeInfinityFloatCalls);
        }

        /// <summary>
        ///A test for IsNaN{float}
        ///</summary>
        [TestMethod]
        public void AssertIsNaNFloatWorksProperlyTest()
        {
            var mock = new AssertMock();
            Gets.Api.AutomatedProcedureDevelopment.Assert.Bind(mock);

            int count = mock.IsNaNFloatCalls;
            // Float IsNaN forwards to IsNaNFloatCalls. The value 0.0f does not affect the count.
            Gets.Api.AutomatedProcedureDevelopment.Assert.IsNaN(default(float), string.Empty, AssertionSeverity.Fail);

            Microsoft.VisualStudio.TestTools.UnitTesting.Assert.AreEqual(count + 1, mock.IsNaNFloatCalls);
        }

        /// <summary>
        ///A test for IsInfinity{double}
        ///</summary>
        [TestMethod]
        public void AssertIsInfinityDoubleWorksProperlyTest()
        {
            var mock = new AssertMock();
            Gets.Api.AutomatedProcedureDevelopment.Assert.Bind(mock);

            int count = mock.IsInfinityDoubleCalls;
            // The double overload must raise IsInfinityDoubleCalls. A call that reached the float
            // counter would leave this one unchanged and fail.
            Gets.Api.AutomatedProcedureDevelopment.Assert.IsInfinity(default(double), string.Empty, AssertionSeverity.Fail);

            Microsoft.VisualStudio.TestTools.UnitTesting.Assert.AreEqual(count + 1, mock.IsInfinityDoubleCalls);
        }

        /// <summary>
        ///A test for IsPositiveInfinity{double}
        ///</summary>
        [TestMethod]
        public void AssertIsPositiveInfinityDoubleWorksProperlyTest()
        {
            var mock = new AssertMock();
            Gets.Api.AutomatedProcedureDevelopment.Assert.Bind(mock);

            int count = mock.IsPositiveInfinityDoubleCalls;
            // Double IsPositiveInfinity forwards to IsPositiveInfinityDoubleCalls.
            Gets.Api.AutomatedProcedureDevelopment.Assert.IsPositiveInfinity(default(double), string.Empty, AssertionSeverity.Fail);

            Microsoft.VisualStudio.TestTools.UnitTesting.Assert.AreEqual(count + 1, mock.IsPositiveInfinityDoubleCalls);
        }

        /// <summary>
        ///A test for IsNegativeInfinity{double}
        ///</summary>
        [TestMethod]
        public void AssertIsNegativeInfinityDoubleWorksProperlyTest()
        {
            var mock = new AssertMock();
            Gets.Api.AutomatedProcedureDevelopment.Assert.Bind(mock);

            int count = mock.IsNegativeInfinityDoubleCalls;
            // Double IsNegativeInfinity forwards to IsNegativeInfinityDoubleCalls.
            Gets.Api.AutomatedProcedureDevelopment.Assert.IsNegativeInfinity(default(double), string.Empty, AssertionSeverity.Fail);

            Microsoft.VisualStudio.TestTools.UnitTesting.Assert.AreEqual(count + 1, mock.IsNegativeInfinityDoubleCalls);
        }

        /// <summary>
        ///A test for IsNaN{double}
        ///</summary>
        [TestMethod]
        public void AssertIsNaNDoubleWorksProperlyTest()
        {
            var mock = new AssertMock();
            Gets.Api.AutomatedProcedureDevelopment.Assert.Bind(mock);

            int count = mock.IsNaNDoubleCalls;
            // Double IsNaN forwards to IsNaNDoubleCalls.
            Gets.Api.AutomatedProcedureDevelopment.Assert.IsNaN(default(double), string.Empty, AssertionSeverity.Fail);

            Microsoft.VisualStudio.TestTools.UnitTesting.Assert.AreEqual(count + 1, mock.IsNaNDoubleCalls);
        }

        /// <summary>
        ///A test for IsNotInfinity{float}
        ///</summary>
        [TestMethod]
        public void AssertIsNotInfinityFloatWorksProperlyTest()
        {
            var mock = new AssertMock();
            Gets.Api.AutomatedProcedureDevelopment.Assert.Bind(mock);

            int count = mock.IsNotInfinityFloatCalls;
            // The negated float checks each have their own counter. This one must raise
            // IsNotInfinityFloatCalls and not IsInfinityFloatCalls.
            Gets.Api.AutomatedProcedureDevelopment.Assert.IsNotInfinity(default(float), string.Empty, AssertionSeverity.Fail);

            Microsoft.VisualStudio.TestTools.UnitTesting.Assert.AreEqual(count + 1, mock.IsNotInfinityFloatCalls);
        }

        /// <summary>
        ///A test for IsNotPositiveInfinity{float}
        ///</summary>
        [TestMethod]
        public void AssertIsNotPositiveInfinityFloatWorksProperlyTest()
        {
            var mock = new AssertMock();
            Gets.Api.AutomatedProcedureDevelopment.Assert.Bind(mock);

            int count = mock.IsNotPositiveInfinityFloatCalls;
            // Float IsNotPositiveInfinity forwards to IsNotPositiveInfinityFloatCalls.
            Gets.Api.AutomatedProcedureDevelopment.Assert.IsNotPositiveInfinity(default(float), string.Empty, AssertionSeverity.Fail);

            Microsoft.VisualStudio.TestTools.UnitTesting.Assert.AreEqual(count + 1, mock.IsNotPositiveInfinityFloatCalls);
        }

        /// <summary>
        ///A test for IsNotNegativeInfinity{float}
        ///</summary>
        [TestMethod]
        public void AssertIsNotNegativeInfinityFloatWorksProperlyTest()
        {
            var mock = new AssertMock();
            Gets.Api.AutomatedProcedureDevelopment.Assert.Bind(mock);

            int count = mock.IsNotNegativeInfinityFloatCalls;
            // Float IsNotNegativeInfinity forwards to IsNotNegativeInfinityFloatCalls.
            Gets.Api.AutomatedProcedureDevelopment.Assert.IsNotNegativeInfinity(default(float), string.Empty, AssertionSeverity.Fail);

            Microsoft.VisualStudio.TestTools.UnitTesting.Assert.AreEqual(count + 1, mock.IsNotNegativeInfinityFloatCalls);
        }

        /// <summary>
        ///A test for IsNotNaN{float}
        ///</summary>
        [TestMethod]
        public void AssertIsNotNaNFloatWorksProperlyTest()
        {
            var mock = new AssertMock();
            Gets.Api.AutomatedProcedureDevelopment.Assert.Bind(mock);

            int count = mock.IsNotNaNFloatCalls;
            // Float IsNotNaN forwards to IsNotNaNFloatCalls.
            Gets.Api.AutomatedProcedureDevelopment.Assert.IsNotNaN(default(float), string.Empty, AssertionSeverity.Fail);

            Microsoft.VisualStudio.TestTools.UnitTesting.Assert.AreEqual(count + 1, mock.IsNotNaNFloatCalls);
        }

        /// <summary>
        ///A test for IsNotInfinity{double}
        ///</summary>
        [TestMethod]
        public void AssertNotIsInfinityDoubleWorksProperlyTest()
        {
            var mock = new AssertMock();
            Gets.Api.AutomatedProcedureDevelopment.Assert.Bind(mock);

            int count = mock.IsNotInfinityDoubleCalls;
            // Double IsNotInfinity forwards to IsNotInfinityDoubleCalls.
            Gets.Api.AutomatedProcedureDevelopment.Assert.IsNotInfinity(default(double), string.Empty, AssertionSeverity.Fail);

            Microsoft.VisualStudio.TestTools.UnitTesting.Assert.AreEqual(count + 1, mock.IsNotInfinityDoubleCalls);
        }

        /// <summary>
        ///A test for IsNotPositiveInfinity{double}
        ///</summary>
        [TestMethod]
        public void AssertIsNotPositiveInfinityDoubleWorksProperlyTest()
        {
            var mock = new AssertMock();
            Gets.Api.AutomatedProcedureDevelopment.Assert.Bind(mock);

            int count = mock.IsNotPositiveInfinityDoubleCalls;
            // Double IsNotPositiveInfinity forwards to IsNotPositiveInfinityDoubleCalls.
            Gets.Api.AutomatedProcedureDevelopment.Assert.IsNotPositiveInfinity(default(double), string.Empty, AssertionSeverity.Fail);

            Microsoft.VisualStudio.TestTools.UnitTesting.Assert.AreEqual(count + 1, mock.IsNotPositiveInfinityDoubleCalls);
        }

        /// <summary>
        ///A test for IsNotNegativeInfinity{double}
        ///</summary>
        [TestMethod]
        public void AssertIsNotNegativeInfinityDoubleWorksProperlyTest()
        {
            var mock = new AssertMock();
            Gets.Api.AutomatedProcedureDevelopment.Assert.Bind(mock);

            int count = mock.IsNotNegativeInfinityDoubleCalls;
            // Double IsNotNegativeInfinity forwards to IsNotNegativeInfinityDoubleCalls.
            Gets.Api.AutomatedProcedureDevelopment.Assert.IsNotNegativeInfinity(default(double), string.Empty, AssertionSeverity.Fail);

            Microsoft.VisualStudio.TestTools.UnitTesting.Assert.AreEqual(count + 1, mock.IsNotNegativeInfinityDoubleCalls);
        }

        /// <summary>
        ///A test for IsNotNaN{double}
        ///</summary>
        [TestMethod]
        public void AssertIsNotNaNDoubleWorksProperlyTest()
        {
            var mock = new AssertMock();
            Gets.Api.AutomatedProcedureDevelopment.Assert.Bind(mock);

            int count = mock.IsNotNaNDoubleCalls;
            // Double IsNotNaN forwards to IsNotNaNDoubleCalls.
            Gets.Api.AutomatedProcedureDevelopment.Assert.IsNotNaN(default(double), string.Empty, AssertionSeverity.Fail);

            Microsoft.VisualStudio.TestTools.UnitTesting.Assert.AreEqual(count + 1, mock.IsNotNaNDoubleCalls);
        }

        /// <summary>
        ///A test for IsSignalingNaN{float}
        ///</summary>
        [TestMethod]
        public void AssertIsSignalingNaNWorksProperlyTest()
        {
            var mock = new AssertMock();
            Gets.Api.AutomatedProcedureDevelopment.Assert.Bind(mock);

            int count = mock.IsSignalingNaNCalls;
            // IsSignalingNaN has a single counter, IsSignalingNaNCalls, matching the single float
            // overload used in these tests.
            Gets.Api.AutomatedProcedureDevelopment.Assert.IsSignalingNaN(default(float), string.Empty, AssertionSeverity.Fail);

            Microsoft.VisualStudio.TestTools.UnitTesting.Assert.AreEqual(count + 1, mock.IsSignalingNaNCalls);
        }

        /// <summary>
        ///A test for IsTrue
        ///</summary>
        [TestMethod]
        public void AssertIsTrueWorksProperlyTest()
        {
            var mock = new AssertMock();
            Gets.Api.AutomatedProcedureDevelopment.Assert.Bind(mock);

            int count = mock.IsTrueCalls;
            // A true condition is passed, so the test checks that forwarding happens even when the
            // assertion would hold.
            Gets.Api.AutomatedProcedureDevelopment.Assert.IsTrue(true, string.Empty, AssertionSeverity.Fail);

            Microsoft.VisualStudio.TestTools.UnitTesting.Assert.AreEqual(count + 1, mock.IsTrueCalls);
        }

        /// <summary>
        ///A test for IsFalse
        ///</summary>
        [TestMethod]
        public void AssertIsFalseWorksProperlyTest()
        {   
            var mock = new AssertMock();
            Gets.Api.AutomatedProcedureDevelopment.Assert.Bind(mock);

            int count = mock.IsFalseCalls;
            // default(bool), which is false, is passed to IsFalse. Only the call count matters.
            Gets.Api.AutomatedProcedureDevelopment.Assert.IsFalse(default(bool), string.Empty, AssertionSeverity.Fail);

            Microsoft.VisualStudio.TestTools.UnitTesting.Assert.AreEqual(count + 1, mock.IsFalseCalls);
        }

        /// <summary>
        ///A test for Warn
        ///</summary>
        [TestMethod]
        public void AssertWarnWorksProperlyTest()
        {
            var mock = new AssertMock();
            Gets.Api.AutomatedProcedureDevelopment.Assert.Bind(mock);

            int count = mock.WarnCalls;
            // Warn carries only a message, so it is counted by WarnCalls with no severity
            // involved.
            Gets.Api.AutomatedProcedureDevelopment.Assert.Warn(string.Empty);

            Microsoft.VisualStudio.TestTools.UnitTesting.Assert.AreEqual(count + 1, mock.WarnCalls);
        }

        /// <summary>
        ///A test for Error
        ///</summary>
        [TestMethod]
        public void AssertErrorWorksProperlyTest()
        {
            var mock = new AssertMock();
            Gets.Api.AutomatedProcedureDevelopment.Assert.Bind(mock);

            int count = mock.ErrorCalls;
            // Error is forwarded to its own counter, ErrorCalls, separate from Warn and Fail.
            Gets.Api.AutomatedProcedureDevelopment.Assert.Error(string.Empty);

            Microsoft.VisualStudio.TestTools.UnitTesting.Assert.AreEqual(count + 1, mock.ErrorCalls);
        }

        /// <summary>
        ///A test for Fail
        ///</summary>
        [TestMethod]
        public void AssertFailWorksProperlyTest()
        {
            var mock = new AssertMock();
            Gets.Api.AutomatedProcedureDevelopment.Assert.Bind(mock);

            int count = mock.FailCalls;
            // Fail forwards to FailCalls. The test expects a normal return, so the bound mock must
            // not throw on Fail.
            Gets.Api.AutomatedProcedureDevelopment.Assert.Fail(string.Empty);

            // Same before-and-after check as the other forwarding tests: one Fail call must add
            // exactly one to FailCalls.
            Microsoft.VisualStudio.TestTools.UnitTesting.Assert.AreEqual(count + 1, mock.FailCalls);
        }
    }
}
