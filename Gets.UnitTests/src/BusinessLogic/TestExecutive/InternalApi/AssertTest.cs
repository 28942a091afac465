/*
 * Exercises the test-executive Assert helper against a mock listener, mostly one MSTest method per
 * overload or check. Each test builds a fresh AssertionListenerMock, wraps it in an Assert, runs a
 * check that should pass, reads the mock's IsLastResultSucceeded, and then runs a check that
 * should fail. Under Failure severity that failing call must raise AssertionFailedException, which
 * the ExpectedException attribute turns into a pass. Under Error or Warning severity nothing is
 * thrown, so the tests read the result and severity the mock recorded instead. The Assert and
 * UnitTestAssert aliases keep the helper under test apart from MSTest's own Assert class.
 */
namespace Gets.UnitTests.BusinessLogic.TestExecutive.InternalApi
{
    using System;
    using System.Collections.Generic;
    using Gets.Api.AutomatedProcedureDevelopment;
    using Gets.BusinessLogic.TestExecutive.InternalApi;
    using Gets.UnitTests.BusinessLogic.TestExecutive.InternalApi.Mocks;
    using Microsoft.VisualStudio.TestTools.UnitTesting;
    using Assert = Gets.BusinessLogic.TestExecutive.InternalApi.Assert;
    using UnitTestAssert = Microsoft.VisualStudio.TestTools.UnitTesting.Assert;

    /// <summary>
    ///This is a test class for AssertTest and is intended
    ///to contain all AssertTest Unit Tests
    ///</summary>
    [TestClass]
    public class AssertTest
    {
        /// <summary>
        /// A test for Assert Constructor
        /// </summary>
        [TestMethod]
        [ExpectedException(typeof(ArgumentNullException), "A null reference was specified")]
        public void AssertConstructorTest()
        {
            // The listener is left null on purpose, because the constructor is required to reject
            // it with ArgumentNullException. The attribute's string is only the text MSTest
            // reports when no exception arrives.
            Gets.BusinessLogic.TestExecutive.InternalApi.IAssertionListener target = null;
            // This is the call that must throw. Once it does, the remaining line never runs and
            // the attribute counts the test as passed.
            Gets.BusinessLogic.TestExecutive.InternalApi.Assert a1 = new Assert(target);   
            // This line runs only if the constructor returns normally. In that case the method
            // ends without the expected exception and MSTest marks the test as failed.
            Type t = a1.GetType();
        }

        /// <summary>
        /// A test for AreEqual UInt16 value verification
        /// </summary>
        [TestMethod()]
        [ExpectedException(typeof(AssertionFailedException), "Assertion was failed")]
        public void AreEqualTest0()
        {
            // Every test makes its own mock, so results recorded by one test method cannot leak
            // into another. The Assert built on the next line reports its outcomes to this
            // listener, and the test reads them back afterwards.
            AssertionListenerMock assertionListener = new AssertionListenerMock();
            Assert target = new Assert(assertionListener);
            ushort expected = 67;
            ushort actual = 67;            
            string message = string.Empty;
            // Failure is the severity under which a failed check raises AssertionFailedException.
            // The Error-severity tests near the end of the class show the other behaviour: the
            // failure is recorded and nothing is thrown.
            AssertionSeverity severity = AssertionSeverity.Failure;            
            // Both variables are ushort, so the UInt16 overload is selected. Comparing 67 with 67
            // has to return normally, because a throw here would skip the success check that
            // follows.
            target.AreEqual(expected, actual, message, severity);
            // Reads the flag the mock kept from the call just above. The string argument is only
            // the text MSTest shows when this check fails.
            UnitTestAssert.IsTrue(assertionListener.IsLastResultSucceeded, "Assertion succeeded");

            // test invalid value
            expected = 69;            
            // Only expected was changed, so the call compares 69 with 67. That mismatch under
            // Failure severity must raise the AssertionFailedException the attribute is waiting
            // for.
            target.AreEqual(expected, actual, message, severity);
        }

        /// <summary>
        /// A test for AreEqual SByte value verification
        /// </summary>
        [TestMethod()]
        [ExpectedException(typeof(AssertionFailedException), "Assertion was failed")]
        public void AreEqualTest1()
        {
            AssertionListenerMock assertionListener = new AssertionListenerMock();
            Assert target = new Assert(assertionListener);
            sbyte expected = 33;
            sbyte actual = 33;            
            string message = string.Empty;
            AssertionSeverity severity = AssertionSeverity.Failure;            
            // Both locals are sbyte, which selects the SByte overload. The values 33 and 33 match,
            // so success must be recorded and nothing thrown.
            target.AreEqual(expected, actual, message, severity);
            UnitTestAssert.IsTrue(assertionListener.IsLastResultSucceeded, "Assertion succeeded");

            // test invalid value
            expected = 69;
            // In this test both sides change. The two values differ by 2, and an exact integer
            // comparison has no tolerance to absorb that gap.
            actual = 67;
            // Comparing 69 with 67 fails, and under Failure severity that raises the exception the
            // test expects.
            target.AreEqual(expected, actual, message, severity);
        }

        /// <summary>
        /// A test for AreEqual Int64 value verification
        /// </summary>
        [TestMethod()]
        [ExpectedException(typeof(AssertionFailedException), "Assertion was failed")]
        public void AreEqualTest2()
        {
            AssertionListenerMock assertionListener = new AssertionListenerMock();
            Assert target = new Assert(assertionListener);
            long expected = 6789;
            long actual = 6789;            
            string message = string.Empty;
            AssertionSeverity severity = AssertionSeverity.Failure;            
            // Both locals are long, so the Int64 overload runs on the equal pair 6789 and 6789.
            target.AreEqual(expected, actual, message, severity);
            UnitTestAssert.IsTrue(assertionListener.IsLastResultSucceeded, "Assertion succeeded");

            // test invalid value
            expected = 6999;
            actual = 6777;            
            // The values 6999 and 6777 differ by 222, so the check fails. Under Failure severity
            // the AssertionFailedException that follows is what ends the test successfully.
            target.AreEqual(expected, actual, message, severity);
        }

        /// <summary>
        /// A test for AreEqual UInt32 value verification
        /// </summary>
        [TestMethod()]
        [ExpectedException(typeof(AssertionFailedException), "Assertion was failed")]
        public void AreEqualTest3()
        {
            AssertionListenerMock assertionListener = new AssertionListenerMock();
            Assert target = new Assert(assertionListener);
            uint expected = 678;
            uint actual = 678;            
            string message = string.Empty;
            AssertionSeverity severity = AssertionSeverity.Failure;            
            // The uint locals select the UInt32 overload, and the equal pair 678 and 678 must
            // pass.
            target.AreEqual(expected, actual, message, severity);
            UnitTestAssert.IsTrue(assertionListener.IsLastResultSucceeded, "Assertion succeeded");

            // test invalid value
            expected = 69;
            actual = 67;            
            // Comparing 69 with 67 through the UInt32 overload must fail and throw.
            target.AreEqual(expected, actual, message, severity);            
        }

        /// <summary>
        /// A test for AreEqual Enum value verification
        /// </summary>
        [TestMethod()]
        [ExpectedException(typeof(AssertionFailedException), "Assertion was failed")]
        public void AreEqualTest4()
        {
            AssertionListenerMock assertionListener = new AssertionListenerMock();
            Assert target = new Assert(assertionListener);
            // Assigning MyEnum.One to an Enum variable boxes it. Expected and actual therefore end
            // up as two separate boxed objects that hold the same value.
            Enum expected = MyEnum.One;
            Enum actual = MyEnum.One;            
            string message = string.Empty;
            AssertionSeverity severity = AssertionSeverity.Failure;            
            // A reference comparison between the two boxes would report them as different. This
            // call can only pass if the Enum overload compares the enum values themselves.
            target.AreEqual(expected, actual, message, severity);
            UnitTestAssert.IsTrue(assertionListener.IsLastResultSucceeded, "Assertion succeeded");

            // test invalid value
            expected = MyEnum.Three;
            // Here Three, with underlying value 3, is compared against Two, with value 2.
            actual = MyEnum.Two;            
            // The two enum values differ, so the Enum overload must report a failure and throw.
            target.AreEqual(expected, actual, message, severity);
        }

        /// <summary>
        /// A test for AreEqual String value verification
        /// </summary>
        [TestMethod()]
        [ExpectedException(typeof(AssertionFailedException), "Assertion was failed")]
        public void AreEqualTest5()
        {
            AssertionListenerMock assertionListener = new AssertionListenerMock();
            Assert target = new Assert(assertionListener);
            string expected = "Equal";
            string actual = "Equal";            
            string message = string.Empty;
            AssertionSeverity severity = AssertionSeverity.Failure;            
            // Two strings with identical text have to count as equal.
            target.AreEqual(expected, actual, message, severity);
            UnitTestAssert.IsTrue(assertionListener.IsLastResultSucceeded, "Assertion succeeded");

            // test invalid value
            expected = "Equal";
            // "Not Equal" differs from "Equal" in both length and content.
            actual = "Not Equal";            
            // The text comparison therefore fails, and under Failure severity the call throws.
            target.AreEqual(expected, actual, message, severity);
        }

        /// <summary>
        /// A test for AreEqual UInt64 value verification
        /// </summary>
        [TestMethod()]
        [ExpectedException(typeof(AssertionFailedException), "Assertion was failed")]
        public void AreEqualTest6()
        {
            AssertionListenerMock assertionListener = new AssertionListenerMock();
            Assert target = new Assert(assertionListener);
            ulong expected = 12345;
            ulong actual = 12345;            
            string message = string.Empty;
            AssertionSeverity severity = AssertionSeverity.Failure;            
            // The ulong locals select the UInt64 overload, and the equal pair 12345 and 12345 must
            // pass.
            target.AreEqual(expected, actual, message, severity);
            UnitTestAssert.IsTrue(assertionListener.IsLastResultSucceeded, "Assertion succeeded");

            // test invalid value
            expected = 1245;
            actual = 6745;            
            // Comparing 1245 with 6745 has to fail. A gap of 5500 leaves no doubt about the
            // outcome.
            target.AreEqual(expected, actual, message, severity);            
        }

        /// <summary>
        /// A test for AreEqual Double value verification
        /// </summary>
        [TestMethod()]
        [ExpectedException(typeof(AssertionFailedException), "Assertion was failed")]
        public void AreEqualTest7()
        {
            AssertionListenerMock assertionListener = new AssertionListenerMock();
            Assert target = new Assert(assertionListener);
            double expected = 12.12340;
            double actual = 12.12340;            
            string message = string.Empty;
            AssertionSeverity severity = AssertionSeverity.Failure;            
            // The same double literal appears on both sides, so the two values are bit-identical.
            // The overload without a delta must accept them as equal.
            target.AreEqual(expected, actual, message, severity);
            UnitTestAssert.IsTrue(assertionListener.IsLastResultSucceeded, "Assertion succeeded");

            // test invalid value
            expected = 34.34567;
            // The two values, 34.34567 and 34.34568, differ by about 0.00001.
            actual = 34.34568;            
            // The test expects this call to fail. Any tolerance that the no-delta double overload
            // applies must therefore be smaller than that 0.00001 gap.
            target.AreEqual(expected, actual, message, severity);            
        }

        /// <summary>
        /// A test for AreEqual Single value verification with delta
        /// </summary>
        [TestMethod()]
        [ExpectedException(typeof(AssertionFailedException), "Assertion was failed")]
        public void AreEqualTest8()
        {
            AssertionListenerMock assertionListener = new AssertionListenerMock();
            Assert target = new Assert(assertionListener);
            float expected = 2.1234F;
            float actual = 2.1234F;
            // The tolerance is passed explicitly and goes to the five-argument float overload as
            // its third argument.
            float delta = 0.001F;
            string message = string.Empty;
            AssertionSeverity severity = AssertionSeverity.Failure;            
            // Identical values give a difference of 0, which is within the 0.001 delta, so the
            // check passes.
            target.AreEqual(expected, actual, delta, message, severity);
            UnitTestAssert.IsTrue(assertionListener.IsLastResultSucceeded, "Assertion succeeded");

            // test invalid value
            expected = 2.34F;
            // The values 2.34 and 2.35 differ by about 0.01, roughly ten times the delta.
            actual = 2.35F;            
            // Because that gap is larger than 0.001, the delta check must fail and throw.
            target.AreEqual(expected, actual, delta, message, severity);            
        }

        /// <summary>
        /// A test for AreEqual Double value verification with delta
        /// </summary>
        [TestMethod()]
        [ExpectedException(typeof(AssertionFailedException), "Assertion was failed")]
        public void AreEqualTest9()
        {
            AssertionListenerMock assertionListener = new AssertionListenerMock();
            Assert target = new Assert(assertionListener);
            double expected = 0.0001;
            double actual = 0.0001;
            // A delta of 0.000000001 is far tighter than the gap used in the failing case below.
            double delta = 0.000000001;
            string message = string.Empty;
            AssertionSeverity severity = AssertionSeverity.Failure;            
            // The equal pair 0.0001 and 0.0001 differ by 0, so the double delta overload must
            // pass.
            target.AreEqual(expected, actual, delta, message, severity);
            UnitTestAssert.IsTrue(assertionListener.IsLastResultSucceeded, "Assertion succeeded");

            // test invalid value
            expected = 69.1230;
            // The values 69.1230 and 69.12340 differ by 0.0004.
            actual = 69.12340;            
            // A gap of 0.0004 is many orders of magnitude above the 0.000000001 delta, so the
            // check fails and raises AssertionFailedException.
            target.AreEqual(expected, actual, delta, message, severity);            
        }

        /// <summary>
        /// A test for AreEqual Single value verification with default delta
        /// </summary>
        [TestMethod()]
        [ExpectedException(typeof(AssertionFailedException), "Assertion was failed")]
        public void AreEqualTest10()
        {
            AssertionListenerMock assertionListener = new AssertionListenerMock();
            Assert target = new Assert(assertionListener);
            float expected = 0.1234F;
            float actual = 0.1234F;            
            string message = string.Empty;
            AssertionSeverity severity = AssertionSeverity.Failure;            
            // No delta is given, so the float overload falls back on whatever default tolerance it
            // uses. Identical values pass whatever that tolerance is.
            target.AreEqual(expected, actual, message, severity);
            UnitTestAssert.IsTrue(assertionListener.IsLastResultSucceeded, "Assertion succeeded");

            // test invalid value
            expected = 0.123F;
            // The values 0.123 and 0.120 differ by 0.003.
            actual = 0.120F;            
            // The test expects this call to fail. It therefore relies on the default float
            // tolerance being smaller than 0.003.
            target.AreEqual(expected, actual, message, severity);            
        }

        /// <summary>
        /// A test for AreEqual Int32 value verification
        /// </summary>
        [TestMethod()]
        [ExpectedException(typeof(AssertionFailedException), "Assertion was failed")]
        public void AreEqualTest11()
        {
            AssertionListenerMock assertionListener = new AssertionListenerMock();
            Assert target = new Assert(assertionListener);            
            int expected = 3478;
            int actual = 3478;            
            string message = string.Empty;
            AssertionSeverity severity = AssertionSeverity.Failure;            
            // The int locals select the Int32 overload, and the equal pair 3478 and 3478 passes.
            target.AreEqual(expected, actual, message, severity);
            UnitTestAssert.IsTrue(assertionListener.IsLastResultSucceeded, "Assertion succeeded");

            // test invalid value            
            expected = 3369;
            actual = 3367;            
            // Comparing 3369 with 3367 leaves a gap of 2. Integer equality is exact, so the check
            // fails and throws.
            target.AreEqual(expected, actual, message, severity);            
        }

        /// <summary>
        /// A test for AreEqual Int16 value verification
        /// </summary>
        [TestMethod()]
        [ExpectedException(typeof(AssertionFailedException), "Assertion was failed")]
        public void AreEqualTest12()
        {
            AssertionListenerMock assertionListener = new AssertionListenerMock();
            Assert target = new Assert(assertionListener);
            short expected = 5678;
            short actual = 5678;
            string message = string.Empty;
            AssertionSeverity severity = AssertionSeverity.Failure;            
            // The short locals select the Int16 overload, and 5678 matched with 5678 must be
            // recorded as a success.
            target.AreEqual(expected, actual, message, severity);
            UnitTestAssert.IsTrue(assertionListener.IsLastResultSucceeded, "Assertion succeeded");

            // test invalid value
            expected = 5569;
            actual = 5567;            
            // Comparing 5569 with 5567 makes the Int16 check fail under Failure severity.
            target.AreEqual(expected, actual, message, severity);            
        }

        /// <summary>
        /// A test for AreEqual Byte value verification
        /// </summary>
        [TestMethod()]
        [ExpectedException(typeof(AssertionFailedException), "Assertion was failed")]
        public void AreEqualTest13()
        {
            AssertionListenerMock assertionListener = new AssertionListenerMock();
            Assert target = new Assert(assertionListener);
            byte expected = 5;
            byte actual = 5;
            string message = string.Empty;
            AssertionSeverity severity = AssertionSeverity.Failure;            
            // The byte locals select the Byte overload, and 5 matched with 5 passes.
            target.AreEqual(expected, actual, message, severity);
            UnitTestAssert.IsTrue(assertionListener.IsLastResultSucceeded, "Assertion succeeded");

            // test invalid value
            expected = 9;
            actual = 7;            
            // Comparing 9 with 7 makes the Byte check fail and throw.
            target.AreEqual(expected, actual, message, severity);
        }

        /// <summary>
        /// A test for AreEqual Single value verification with delta and with values as NaN, 
        /// PositiveInfinity, NegativeInfinity
        /// </summary>
        [TestMethod()]
        public void AreEqualTest14()
        {
            // test valid values
            float[][] expected = 
            { 
                new [] { float.NaN, float.NaN, 2 }, 
                new [] { float.PositiveInfinity, float.PositiveInfinity, 3 }, 
                new [] { float.NegativeInfinity, float.NegativeInfinity, 4 } 
            };

            // test valid values
            double[][] expected1 = 
            { 
                new [] { double.NaN, double.NaN, 2d }, 
                new [] { double.PositiveInfinity, double.PositiveInfinity, 3d }, 
                new [] { double.NegativeInfinity, double.NegativeInfinity, 4d } 
            };
            
            // This test has no ExpectedException, so every call in both loops must pass. Any
            // AssertionFailedException would fail the test. Each row holds expected, actual and
            // delta in that order. The integer literals 2, 3 and 4 become float or double through
            // the array's inferred element type.
            AssertionListenerMock assertionListener = new AssertionListenerMock();
            Assert target = new Assert(assertionListener);            
            string message = string.Empty;
            AssertionSeverity severity = AssertionSeverity.Failure;            
            // The loop runs three rows: NaN, positive infinity and negative infinity, each
            // compared with itself.
            foreach (var item in expected)
            {
                // Verify using AreEqual(float expected, float actual, string message, AssertionSeverity severity)
                assertionListener.IsLastResultSucceeded = false;
                // The flag is cleared just before each call, so a true value left over from the
                // previous call cannot stand in for this one. Under IEEE 754, NaN == NaN is false.
                // For this call to pass, the overload must treat two NaNs as equal.
                target.AreEqual(item[0], item[1], message, severity);
                UnitTestAssert.IsTrue(assertionListener.IsLastResultSucceeded, "Assertion succeeded");

                // Verify using AreEqual(float expected, float actual, float delta, string message, AssertionSeverity severity)
                assertionListener.IsLastResultSucceeded = false;            
                // The delta cannot decide these cases. Infinity minus infinity and NaN minus NaN
                // both produce NaN, and every ordered comparison with NaN is false, so matching
                // special values must still be reported as equal.
                target.AreEqual(item[0], item[1], item[2], message, severity);
                UnitTestAssert.IsTrue(assertionListener.IsLastResultSucceeded, "Assertion succeeded");
            }

            // The same three special values go through the double overloads, using the double
            // rows.
            foreach (var item in expected1)
            {
                // Verify using AreEqual(double expected, double actual, string message, AssertionSeverity severity)
                assertionListener.IsLastResultSucceeded = false;
                // The four-argument double overload must treat NaN as equal to NaN, and each
                // infinity as equal to itself.
                target.AreEqual(item[0], item[1], message, severity);
                UnitTestAssert.IsTrue(assertionListener.IsLastResultSucceeded, "Assertion succeeded");
                
                // Verify using AreEqual(double expected, double actual, double delta, string message, AssertionSeverity severity)
                assertionListener.IsLastResultSucceeded = false;
                // Here the deltas 2, 3 and 4 make no difference, because both sides are the same
                // special value. The call still has to report success.
                target.AreEqual(item[0], item[1], item[2], message, severity);
                UnitTestAssert.IsTrue(assertionListener.IsLastResultSucceeded, "Assertion succeeded");
            }            
        }

        /// <summary>
        /// A test for AreNotEqual UInt16 value verification
        /// </summary>
        [TestMethod()]
        [ExpectedException(typeof(AssertionFailedException), "Assertion was failed")]
        public void AreNotEqualTest()
        {
            AssertionListenerMock assertionListener = new AssertionListenerMock();
            Assert target = new Assert(assertionListener);
            ushort expected = 234;
            ushort actual = 2345;
            string message = string.Empty;
            AssertionSeverity severity = AssertionSeverity.Failure;            
            // The values 234 and 2345 differ, so AreNotEqual succeeds on the UInt16 overload.
            target.AreNotEqual(expected, actual, message, severity);
            UnitTestAssert.IsTrue(assertionListener.IsLastResultSucceeded, "Assertion succeeded");

            // test invalid value
            expected = 67;
            actual = 67;            
            // Setting both sides to 67 makes them equal, which is the failing case for
            // AreNotEqual. It must throw.
            target.AreNotEqual(expected, actual, message, severity);
        }

        /// <summary>
        /// A test for AreNotEqual SByte value verification
        /// </summary>
        [TestMethod()]
        [ExpectedException(typeof(AssertionFailedException), "Assertion was failed")]
        public void AreNotEqualTest1()
        {
            AssertionListenerMock assertionListener = new AssertionListenerMock();
            Assert target = new Assert(assertionListener);
            sbyte expected = 56;
            // The sbyte type keeps the sign, so 56 and -56 are different values and AreNotEqual
            // passes.
            sbyte actual = -56;
            string message = string.Empty;
            AssertionSeverity severity = AssertionSeverity.Failure;            
            target.AreNotEqual(expected, actual, message, severity);
            UnitTestAssert.IsTrue(assertionListener.IsLastResultSucceeded, "Assertion succeeded");

            // test invalid value
            expected = -69;
            actual = -69;            
            // Both sides are -69, so the values are equal and the SByte AreNotEqual fails.
            target.AreNotEqual(expected, actual, message, severity);
        }

        /// <summary>
        /// A test for AreNotEqual Int64 value verification
        /// </summary>
        [TestMethod()]
        [ExpectedException(typeof(AssertionFailedException), "Assertion was failed")]
        public void AreNotEqualTest2()
        {
            AssertionListenerMock assertionListener = new AssertionListenerMock();
            Assert target = new Assert(assertionListener);
            long expected = 9000;
            // The values 9000 and -9000 have the same magnitude but opposite signs. The Int64
            // comparison must see them as different.
            long actual = -9000;
            string message = string.Empty;
            AssertionSeverity severity = AssertionSeverity.Failure;            
            target.AreNotEqual(expected, actual, message, severity);
            UnitTestAssert.IsTrue(assertionListener.IsLastResultSucceeded, "Assertion succeeded");

            // test invalid value
            expected = -9000;
            actual = -9000;            
            // With -9000 on both sides the values are equal, so the check fails and throws.
            target.AreNotEqual(expected, actual, message, severity);
        }

        /// <summary>
        /// A test for AreNotEqual UInt32 value verification
        /// </summary>
        [TestMethod()]
        [ExpectedException(typeof(AssertionFailedException), "Assertion was failed")]
        public void AreNotEqualTest3()
        {
            AssertionListenerMock assertionListener = new AssertionListenerMock();
            Assert target = new Assert(assertionListener);
            uint expected = 1111;
            // The values 1111 and 11110 share digits but not value, so they are unequal and the
            // check passes.
            uint actual = 11110;
            string message = string.Empty;
            AssertionSeverity severity = AssertionSeverity.Failure;            
            target.AreNotEqual(expected, actual, message, severity);
            UnitTestAssert.IsTrue(assertionListener.IsLastResultSucceeded, "Assertion succeeded");

            // test invalid value
            expected = 11112;
            actual = 11112;            
            // The equal pair 11112 and 11112 makes the UInt32 AreNotEqual fail.
            target.AreNotEqual(expected, actual, message, severity);
        }

        /// <summary>
        /// A test for AreNotEqual Enum value verification
        /// </summary>
        [TestMethod()]
        [ExpectedException(typeof(AssertionFailedException), "Assertion was failed")]
        public void AreNotEqualTest4()
        {
            AssertionListenerMock assertionListener = new AssertionListenerMock();
            Assert target = new Assert(assertionListener);
            Enum expected = MyEnum.One;
            // One and Two, with underlying values 1 and 2, are boxed separately and are not equal.
            Enum actual = MyEnum.Two;
            string message = string.Empty;
            AssertionSeverity severity = AssertionSeverity.Failure;            
            target.AreNotEqual(expected, actual, message, severity);
            UnitTestAssert.IsTrue(assertionListener.IsLastResultSucceeded, "Assertion succeeded");

            // test invalid value
            expected = MyEnum.Three;
            actual = MyEnum.Three;            
            // Three boxed twice gives two separate objects holding one value. AreNotEqual must
            // find them equal by value, then fail and throw.
            target.AreNotEqual(expected, actual, message, severity);
        }

        /// <summary>
        /// A test for AreNotEqual String value verification
        /// </summary>
        [TestMethod()]
        [ExpectedException(typeof(AssertionFailedException), "Assertion was failed")]
        public void AreNotEqualTest5()
        {
            AssertionListenerMock assertionListener = new AssertionListenerMock();
            Assert target = new Assert(assertionListener);
            string expected = "Equal";
            string actual = "Not equal";
            string message = string.Empty;
            AssertionSeverity severity = AssertionSeverity.Failure;            
            // The strings "Equal" and "Not equal" differ, so AreNotEqual passes on the string
            // overload.
            target.AreNotEqual(expected, actual, message, severity);
            UnitTestAssert.IsTrue(assertionListener.IsLastResultSucceeded, "Assertion succeeded");

            // test invalid value
            expected = "Equal";
            actual = "Equal";            
            // Identical text on both sides is the failing case for string AreNotEqual.
            target.AreNotEqual(expected, actual, message, severity);
        }

        /// <summary>
        /// A test for AreNotEqual UInt64 value verification
        /// </summary>
        [TestMethod()]
        [ExpectedException(typeof(AssertionFailedException), "Assertion was failed")]
        public void AreNotEqualTest6()
        {
            AssertionListenerMock assertionListener = new AssertionListenerMock();
            Assert target = new Assert(assertionListener);
            ulong expected = 34;
            ulong actual = 345;
            string message = string.Empty;
            AssertionSeverity severity = AssertionSeverity.Failure;            
            // The values 34 and 345 differ, so the UInt64 AreNotEqual passes.
            target.AreNotEqual(expected, actual, message, severity);
            UnitTestAssert.IsTrue(assertionListener.IsLastResultSucceeded, "Assertion succeeded");

            // test invalid value
            expected = 369;
            actual = 369;            
            // With 369 on both sides the values are equal, so the check throws.
            target.AreNotEqual(expected, actual, message, severity);
        }

        /// <summary>
        /// A test for AreNotEqual Double value verification
        /// </summary>
        [TestMethod()]
        [ExpectedException(typeof(AssertionFailedException), "Assertion was failed")]
        public void AreNotEqualTest7()
        {
            AssertionListenerMock assertionListener = new AssertionListenerMock();            
            Assert target = new Assert(assertionListener);
            double expected = 1.1100000143051147D;
            double actual = 1.1150000095367432D;
            string message = string.Empty;
            AssertionSeverity severity = AssertionSeverity.Failure;            
            // The two doubles, 1.1100000143051147 and 1.1150000095367432, differ by roughly 0.005.
            // The no-delta double AreNotEqual must count that as not equal.
            target.AreNotEqual(expected, actual, message, severity);
            UnitTestAssert.IsTrue(assertionListener.IsLastResultSucceeded, "Assertion succeeded");

            // test invalid value
            expected = 11111.099609375;
            actual = 11111.099609375;            
            // The same literal appears twice, so the bit patterns match exactly and AreNotEqual
            // must fail.
            target.AreNotEqual(expected, actual, message, severity);            
        }

        /// <summary>
        /// A test for AreNotEqual Single value verification with delta
        /// </summary>
        [TestMethod()]
        [ExpectedException(typeof(AssertionFailedException), "Assertion was failed")]
        public void AreNotEqualTest8()
        {
            AssertionListenerMock assertionListener = new AssertionListenerMock();
            Assert target = new Assert(assertionListener);
            float expected = 0.1345F;
            float actual = 0.1234F;
            float delta = 0.001F;
            string message = string.Empty;
            AssertionSeverity severity = AssertionSeverity.Failure;            
            // The values 0.1345 and 0.1234 differ by about 0.0111, which is more than the 0.001
            // delta, so they count as not equal.
            target.AreNotEqual(expected, actual, delta, message, severity);
            UnitTestAssert.IsTrue(assertionListener.IsLastResultSucceeded, "Assertion succeeded");

            // test invalid value
            expected = 0.123F;
            actual = 0.123F;            
            // The values 0.123 and 0.123 differ by 0, which is inside the delta, so they count as
            // equal and AreNotEqual throws.
            target.AreNotEqual(expected, actual, delta, message, severity);            
        }

        /// <summary>
        /// A test for AreNotEqual Double value verification with delta
        /// </summary>
        [TestMethod()]
        [ExpectedException(typeof(AssertionFailedException), "Assertion was failed")]
        public void AreNotEqualTest9()
        {
            AssertionListenerMock assertionListener = new AssertionListenerMock();
            Assert target = new Assert(assertionListener);
            double expected = 0.13456000387668610;
            double actual = 0.12345000356435776;
            double delta = 0.0010000000474974513;
            string message = string.Empty;
            AssertionSeverity severity = AssertionSeverity.Failure;            
            // The gap between the two doubles is about 0.0111, and the delta is about 0.001. The
            // pair lies outside the tolerance, so the check passes.
            target.AreNotEqual(expected, actual, delta, message, severity);
            UnitTestAssert.IsTrue(assertionListener.IsLastResultSucceeded, "Assertion succeeded");

            // test invalid value
            expected = 6.99;
            actual = 6.99;            
            // Comparing 6.99 with itself gives a difference of 0, which is within the delta, so
            // the check fails.
            target.AreNotEqual(expected, actual, delta, message, severity);            
        }

        /// <summary>
        /// A test for AreNotEqual Single value verification with default delta
        /// </summary>
        [TestMethod()]
        [ExpectedException(typeof(AssertionFailedException), "Assertion was failed")]
        public void AreNotEqualTest10()
        {
            AssertionListenerMock assertionListener = new AssertionListenerMock();
            Assert target = new Assert(assertionListener);
            float expected = 0.99F;
            float actual = 0.91F;
            string message = string.Empty;
            AssertionSeverity severity = AssertionSeverity.Failure;
            
            // The values 0.99 and 0.91 differ by 0.08. To pass, the test needs the default float
            // tolerance to be smaller than that gap.
            target.AreNotEqual(expected, actual, message, severity);
            UnitTestAssert.IsTrue(assertionListener.IsLastResultSucceeded, "Assertion succeeded");

            // test invalid value            
            expected = 0.99F;
            actual = 0.99F;
            
            // Identical values lie within any tolerance, so AreNotEqual without a delta must fail
            // here.
            target.AreNotEqual(expected, actual, message, severity);            
        }

        /// <summary>
        /// A test for AreNotEqual Int32 value verification
        /// </summary>
        [TestMethod()]
        [ExpectedException(typeof(AssertionFailedException), "Assertion was failed")]
        public void AreNotEqualTest11()
        {
            AssertionListenerMock assertionListener = new AssertionListenerMock();
            Assert target = new Assert(assertionListener);
            int expected = 876;
            int actual = 8766;
            string message = string.Empty;
            AssertionSeverity severity = AssertionSeverity.Failure;            
            // The values 876 and 8766 differ, so the Int32 AreNotEqual passes.
            target.AreNotEqual(expected, actual, message, severity);
            UnitTestAssert.IsTrue(assertionListener.IsLastResultSucceeded, "Assertion succeeded");

            // test invalid value
            expected = 67899;
            actual = 67899;            
            // With 67899 on both sides the values are equal, so the check throws.
            target.AreNotEqual(expected, actual, message, severity);
        }

        /// <summary>
        /// A test for AreNotEqual Int16 value verification
        /// </summary>
        [TestMethod()]
        [ExpectedException(typeof(AssertionFailedException), "Assertion was failed")]
        public void AreNotEqualTest12()
        {
            AssertionListenerMock assertionListener = new AssertionListenerMock();
            Assert target = new Assert(assertionListener);
            short expected = 666;
            // The values 666 and 667 differ by one, the smallest possible integer gap. AreNotEqual
            // must still count them as different.
            short actual = 667;
            string message = string.Empty;
            AssertionSeverity severity = AssertionSeverity.Failure;            
            target.AreNotEqual(expected, actual, message, severity);
            UnitTestAssert.IsTrue(assertionListener.IsLastResultSucceeded, "Assertion succeeded");

            // test invalid value
            expected = -69;
            actual = -69;            
            // With -69 on both sides the short values are equal, so the Int16 AreNotEqual fails.
            target.AreNotEqual(expected, actual, message, severity);
        }

        /// <summary>
        /// A test for AreNotEqual Byte value verification
        /// </summary>
        [TestMethod()]
        [ExpectedException(typeof(AssertionFailedException), "Assertion was failed")]
        public void AreNotEqualTest13()
        {
            AssertionListenerMock assertionListener = new AssertionListenerMock();
            Assert target = new Assert(assertionListener);
            byte expected = 33;
            byte actual = 34;
            string message = string.Empty;
            AssertionSeverity severity = AssertionSeverity.Failure;            
            // The values 33 and 34 differ by one, so the Byte AreNotEqual passes.
            target.AreNotEqual(expected, actual, message, severity);
            UnitTestAssert.IsTrue(assertionListener.IsLastResultSucceeded, "Assertion succeeded");

            // test invalid value
            expected = 69;
            actual = 69;            
            // With 69 on both sides the byte values are equal, so the check throws.
            target.AreNotEqual(expected, actual, message, severity);
        }

        /// <summary>
        /// A test for AreNotEqual Single value verification with delta and with values as NaN, 
        /// PositiveInfinity, NegativeInfinity
        /// </summary>
        [TestMethod()]
        public void AreNotEqualTest14()
        {
            // test valid values
            float[][] expected = 
            { 
                new [] { float.NaN, 3, 2 }, 
                new [] { float.PositiveInfinity, 4, 3 }, 
                new [] { float.NegativeInfinity, 5, 4 } 
            };

            // test valid values
            double[][] expected1 = 
            { 
                new [] { double.NaN, 6, 2 }, 
                new [] { double.PositiveInfinity, 7, 3 }, 
                new [] { double.NegativeInfinity, 8, 4 } 
            };
            
            // Each row holds notExpected, actual and delta. Every special value is paired with an
            // ordinary number, so each comparison in the loops must report not equal. No exception
            // is expected anywhere in this method.
            AssertionListenerMock assertionListener = new AssertionListenerMock();
            Assert target = new Assert(assertionListener);            
            string message = string.Empty;
            AssertionSeverity severity = AssertionSeverity.Failure;
            foreach (var item in expected)
            {
                // Verify using AreNotEqual(float notExpected, float actual, string message, AssertionSeverity severity)
                assertionListener.IsLastResultSucceeded = false;
                // The flag was cleared just before this call, so the check that follows can only
                // see a result that this call produced. NaN against 3 must count as not equal.
                target.AreNotEqual(item[0], item[1], message, severity);
                UnitTestAssert.IsTrue(assertionListener.IsLastResultSucceeded, "Assertion succeeded");

                // Verify using AreNotEqual(float notExpected, float actual, float delta, string message, AssertionSeverity severity)
                assertionListener.IsLastResultSucceeded = false;            
                // For NaN, subtracting 3 gives NaN, and NaN compared with the delta is false
                // either way. The delta overload must still reach not equal. For infinity the
                // difference stays infinite, which is larger than any finite delta.
                target.AreNotEqual(item[0], item[1], item[2], message, severity);
                UnitTestAssert.IsTrue(assertionListener.IsLastResultSucceeded, "Assertion succeeded");
            }

            // The same pattern runs over the double rows, pairing NaN and both infinities with 6,
            // 7 and 8.
            foreach (var item in expected1)
            {
                // Verify using AreNotEqual(double notExpected, double actual, string message, AssertionSeverity severity)
                assertionListener.IsLastResultSucceeded = false;
                // Each double special value set against an ordinary number must be reported as
                // different.
                target.AreNotEqual(item[0], item[1], message, severity);
                UnitTestAssert.IsTrue(assertionListener.IsLastResultSucceeded, "Assertion succeeded");

                // Verify using AreNotEqual(double notExpected, double actual, double delta, string message, AssertionSeverity severity)
                assertionListener.IsLastResultSucceeded = false;
                // The delta overload must also report not equal for these pairs, including the NaN
                // row, whose difference is NaN.
                target.AreNotEqual(item[0], item[1], item[2], message, severity);
                UnitTestAssert.IsTrue(assertionListener.IsLastResultSucceeded, "Assertion succeeded");
            }
        }

        /// <summary>
        /// A test for Exists UInt16 value list verification
        /// </summary>
        [TestMethod()]
        [ExpectedException(typeof(AssertionFailedException), "Assertion was failed")]
        public void ExistsTest0()
        {
            AssertionListenerMock assertionListener = new AssertionListenerMock();
            Assert target = new Assert(assertionListener);            
            ushort item = 77;
            // The list is built in the order 55, 66, 77. The item is 77, the last element, so the
            // search must reach the end of the list.
            var list = new List<ushort>();
            list.Add(55);
            list.Add(66);
            list.Add(77);            
            string message = string.Empty;
            AssertionSeverity severity = AssertionSeverity.Failure;            
            // Exists is called with the item first and the list second. 77 is present, so the call
            // records success.
            target.Exists(item, list, message, severity);
            UnitTestAssert.IsTrue(assertionListener.IsLastResultSucceeded, "Assertion succeeded");

            // test invalid value            
            item = 78;            
            // 78 is one above the largest element and is not in the list, so Exists fails and
            // throws.
            target.Exists(item, list, message, severity);            
        }

        /// <summary>
        /// A test for Exists SByte value list verification
        /// </summary>
        [TestMethod()]
        [ExpectedException(typeof(AssertionFailedException), "Assertion was failed")]
        public void ExistsTest1()
        {
            AssertionListenerMock assertionListener = new AssertionListenerMock();
            Assert target = new Assert(assertionListener);            
            sbyte item = 66;
            var list = new List<sbyte>();
            list.Add(55);
            list.Add(66);
            list.Add(77);            
            string message = string.Empty;
            AssertionSeverity severity = AssertionSeverity.Failure;            
            // 66 sits in the middle of the sbyte list, so the membership check passes.
            target.Exists(item, list, message, severity);
            UnitTestAssert.IsTrue(assertionListener.IsLastResultSucceeded, "Assertion succeeded");

            // test invalid value            
            item = 78;            
            // 78 appears nowhere in the sbyte list, so the check fails under Failure severity.
            target.Exists(item, list, message, severity);            
        }

        /// <summary>
        /// A test for Exists Int64 value list verification
        /// </summary>
        [TestMethod()]
        [ExpectedException(typeof(AssertionFailedException), "Assertion was failed")]
        public void ExistsTest2()
        {
            AssertionListenerMock assertionListener = new AssertionListenerMock();
            Assert target = new Assert(assertionListener);
            long item = 12345;
            var list = new List<long>();
            list.Add(12345);
            list.Add(123456);
            list.Add(1234567);            
            string message = string.Empty;
            AssertionSeverity severity = AssertionSeverity.Failure;            
            // 12345 matches the first element. The larger entries share its leading digits, but
            // only an exact value match counts.
            target.Exists(item, list, message, severity);
            UnitTestAssert.IsTrue(assertionListener.IsLastResultSucceeded, "Assertion succeeded");

            // test invalid value
            item = 1234;            
            // 1234 forms the leading digits of every element, yet it is not an element itself, so
            // Exists must fail.
            target.Exists(item, list, message, severity);            
        }

        /// <summary>
        /// A test for Exists UInt32 value list verification
        /// </summary>
        [TestMethod()]
        [ExpectedException(typeof(AssertionFailedException), "Assertion was failed")]
        public void ExistsTest3()
        {
            AssertionListenerMock assertionListener = new AssertionListenerMock();
            Assert target = new Assert(assertionListener);            
            uint item = 77;
            var list = new List<uint>();
            list.Add(55);
            list.Add(66);
            list.Add(77);            
            string message = string.Empty;
            AssertionSeverity severity = AssertionSeverity.Failure;            
            // 77 is the last entry of the uint list, so the check passes.
            target.Exists(item, list, message, severity);
            UnitTestAssert.IsTrue(assertionListener.IsLastResultSucceeded, "Assertion succeeded");

            // test invalid value            
            item = 78;            
            // 78 is absent from the uint list, so the check throws.
            target.Exists(item, list, message, severity);            
        }

        /// <summary>
        /// A test for Exists Enum value list verification
        /// </summary>
        [TestMethod()]
        [ExpectedException(typeof(AssertionFailedException), "Assertion was failed")]
        public void ExistsTest4()
        {
            AssertionListenerMock assertionListener = new AssertionListenerMock();
            Assert target = new Assert(assertionListener);            
            Enum item = MyEnum.One;
            // A List<Enum> holds boxed values, and the item is a separate box. Membership can only
            // succeed if items are compared by enum value.
            var list = new List<Enum>();
            list.Add(MyEnum.One);
            list.Add(MyEnum.Two);            
            string message = string.Empty;
            AssertionSeverity severity = AssertionSeverity.Failure;            
            // MyEnum.One was added first, so Exists passes.
            target.Exists(item, list, message, severity);
            UnitTestAssert.IsTrue(assertionListener.IsLastResultSucceeded, "Assertion succeeded");

            // test invalid value            
            item = MyEnum.Three;            
            // Only One and Two were added, so Three is absent and the check fails.
            target.Exists(item, list, message, severity);            
        }

        /// <summary>
        /// A test for Exists String value list verification
        /// </summary>
        [TestMethod()]
        [ExpectedException(typeof(AssertionFailedException), "Assertion was failed")]
        public void ExistsTest5()
        {
            AssertionListenerMock assertionListener = new AssertionListenerMock();
            Assert target = new Assert(assertionListener);            
            string item = "66";
            var list = new List<string>();
            list.Add("55");
            list.Add("66");
            list.Add("77");            
            string message = string.Empty;
            AssertionSeverity severity = AssertionSeverity.Failure;            
            // The string "66" is matched as text against "55", "66" and "77", and is found.
            target.Exists(item, list, message, severity);
            UnitTestAssert.IsTrue(assertionListener.IsLastResultSucceeded, "Assertion succeeded");

            // test invalid value            
            item = "78";            
            // The string "78" is not among the three entries, so Exists fails.
            target.Exists(item, list, message, severity);            
        }

        /// <summary>
        /// A test for Exists UInt64 value list verification
        /// </summary>
        [TestMethod()]
        [ExpectedException(typeof(AssertionFailedException), "Assertion was failed")]
        public void ExistsTest6()
        {
            AssertionListenerMock assertionListener = new AssertionListenerMock();
            Assert target = new Assert(assertionListener);            
            ulong item = 6677;
            var list = new List<ulong>();
            list.Add(5566);
            list.Add(6677);
            list.Add(7788);            
            string message = string.Empty;
            AssertionSeverity severity = AssertionSeverity.Failure;            
            // 6677 is the middle element of the ulong list.
            target.Exists(item, list, message, severity);
            UnitTestAssert.IsTrue(assertionListener.IsLastResultSucceeded, "Assertion succeeded");

            // test invalid value            
            item = 78;            
            // 78 is nowhere near any of the ulong entries and is not present.
            target.Exists(item, list, message, severity);            
        }

        /// <summary>
        /// A test for Exists Double value list verification
        /// </summary>
        [TestMethod()]
        [ExpectedException(typeof(AssertionFailedException), "Assertion was failed")]
        public void ExistsTest7()
        {
            AssertionListenerMock assertionListener = new AssertionListenerMock();
            Assert target = new Assert(assertionListener);            
            // The float literal is widened to double here, and the list entries are widened the
            // same way as they are added. Item and element therefore hold the identical double.
            double item = 1.23450F;
            var list = new List<double>();
            list.Add(0.1234F);
            list.Add(1.23450F);
            list.Add(2.3456F);            
            string message = string.Empty;
            AssertionSeverity severity = AssertionSeverity.Failure;            
            // Because the widened values are bit-identical, the double Exists finds 1.23450F
            // without needing any tolerance.
            target.Exists(item, list, message, severity);
            UnitTestAssert.IsTrue(assertionListener.IsLastResultSucceeded, "Assertion succeeded");

            // test invalid value            
            item = 3.45670F;            
            // 3.45670F is widened the same way, but no element has that value, so the check fails.
            target.Exists(item, list, message, severity);            
        }

        /// <summary>
        /// A test for Exists Single value list verification with delta
        /// </summary>
        [TestMethod()]
        [ExpectedException(typeof(AssertionFailedException), "Assertion was failed")]
        public void ExistsTest8()
        {
            AssertionListenerMock assertionListener = new AssertionListenerMock();
            Assert target = new Assert(assertionListener);
            float item = 0.1F;
            var list = new List<float>();
            list.Add(0.1F);
            list.Add(0.2F);
            list.Add(0.3F);
            float delta = 0.001F;
            string message = string.Empty;
            AssertionSeverity severity = AssertionSeverity.Failure;            
            // 0.1F is in the list exactly, and a difference of 0 is within the 0.001 delta.
            target.Exists(item, list, delta, message, severity);
            UnitTestAssert.IsTrue(assertionListener.IsLastResultSucceeded, "Assertion succeeded");

            // test invalid value
            item = 0.4F;            
            // The failing check goes through the overload without a delta. 0.4F is 0.1 from its
            // nearest element, 0.3F, so the test relies on the default tolerance being below 0.1.
            target.Exists(item, list, message, severity);            
        }

        /// <summary>
        /// A test for Exists SingleDouble value list verification with delta
        /// </summary>
        [TestMethod()]
        [ExpectedException(typeof(AssertionFailedException), "Assertion was failed")]
        public void ExistsTest9()
        {
            AssertionListenerMock assertionListener = new AssertionListenerMock();
            Assert target = new Assert(assertionListener);
            double item = 0.987F;
            var list = new List<double>();
            list.Add(0.789F);
            list.Add(0.987F);
            // 0.987F is added twice, so Exists must succeed on an item that appears more than
            // once.
            list.Add(0.987F);            
            // The F suffix makes delta a float, holding about 0.00001.
            var delta = 9.99999974737875E-06F;
            string message = string.Empty;
            AssertionSeverity severity = AssertionSeverity.Failure;            
            // The widened 0.987F matches its list entries exactly, which keeps it well inside the
            // delta.
            target.Exists(item, list, delta, message, severity);
            UnitTestAssert.IsTrue(assertionListener.IsLastResultSucceeded, "Assertion succeeded");

            // test invalid value            
            item = 0.444;            
            // The check uses the overload without a delta and is expected to fail. That holds as
            // long as the default tolerance is below about 0.345.
            target.Exists(item, list, message, severity);            
        }

        /// <summary>
        /// A test for Exists Single value list verification with default delta
        /// </summary>
        [TestMethod()]
        [ExpectedException(typeof(AssertionFailedException), "Assertion was failed")]
        public void ExistsTest10()
        {
            AssertionListenerMock assertionListener = new AssertionListenerMock();
            Assert target = new Assert(assertionListener);
            float item = 45.67F;
            var list = new List<float>();
            list.Add(12.34F);
            list.Add(34.56F);
            list.Add(45.67F);            
            string message = string.Empty;
            AssertionSeverity severity = AssertionSeverity.Failure;            
            // 45.67F is the last entry and matches exactly, so the default tolerance plays no part
            // here.
            target.Exists(item, list, message, severity);
            UnitTestAssert.IsTrue(assertionListener.IsLastResultSucceeded, "Assertion succeeded");

            // test invalid value            
            item = 23.45F;            
            // 23.45F lies between 12.34F and 34.56F, about 11.11 from each, so Exists without a
            // delta fails.
            target.Exists(item, list, message, severity);            
        }

        /// <summary>
        /// A test for Exists Int32 value list verification
        /// </summary>
        [TestMethod()]
        [ExpectedException(typeof(AssertionFailedException), "Assertion was failed")]
        public void ExistsTest11()
        {
            AssertionListenerMock assertionListener = new AssertionListenerMock();
            Assert target = new Assert(assertionListener);
            int item = 55;
            var list = new List<int>();
            list.Add(55);
            list.Add(66);
            list.Add(77);            
            string message = string.Empty;
            AssertionSeverity severity = AssertionSeverity.Failure;            
            // 55 is the first element of the int list, so the search ends at once with success.
            target.Exists(item, list, message, severity);
            UnitTestAssert.IsTrue(assertionListener.IsLastResultSucceeded, "Assertion succeeded");

            // test invalid value
            item = 78;
            // 78 is absent from the int list, which raises the expected exception.
            target.Exists(item, list, message, severity);
        }

        /// <summary>
        /// A test for Exists Int16 value list verification
        /// </summary>
        [TestMethod()]
        [ExpectedException(typeof(AssertionFailedException), "Assertion was failed")]
        public void ExistsTest12()
        {
            AssertionListenerMock assertionListener = new AssertionListenerMock();
            Assert target = new Assert(assertionListener);
            short item = 66;
            var list = new List<short>();
            list.Add(55);
            list.Add(66);
            list.Add(77);            
            string message = string.Empty;
            AssertionSeverity severity = AssertionSeverity.Failure;            
            // 66 is the middle entry of the short list, so the check passes.
            target.Exists(item, list, message, severity);
            UnitTestAssert.IsTrue(assertionListener.IsLastResultSucceeded, "Assertion succeeded");

            // test invalid value
            item = 78;
            // 78 is not among 55, 66 and 77, so the Int16 Exists throws.
            target.Exists(item, list, message, severity);            
        }

        /// <summary>
        /// A test for Exists Byte value list verification
        /// </summary>
        [TestMethod()]
        [ExpectedException(typeof(AssertionFailedException), "Assertion was failed")]
        public void ExistsTest13()
        {
            AssertionListenerMock assertionListener = new AssertionListenerMock();
            Assert target = new Assert(assertionListener);
            byte item = 55;
            var list = new List<byte>();
            list.Add(55);
            list.Add(66);
            list.Add(77);            
            string message = string.Empty;
            AssertionSeverity severity = AssertionSeverity.Failure;            
            // 55 is the first entry of the byte list.
            target.Exists(item, list, message, severity);
            UnitTestAssert.IsTrue(assertionListener.IsLastResultSucceeded, "Assertion succeeded");

            // test invalid value
            item = 78;            
            // 78 is absent from the byte list, so the check fails under Failure severity.
            target.Exists(item, list, message, severity);            
        }
       
        /// <summary>
        /// A test for Fail message. System should assert causing
        /// fail for Debug condition and just trace for Release
        /// </summary>
        [TestMethod()]
        [ExpectedException(typeof(AssertionFailedException), "Assertion was failed")]
        public void FailTest()
        {
            AssertionListenerMock assertionListener = new AssertionListenerMock();
            // Assert_Accessor is built on the same mock as the plain Assert made later.
            // Taketh_isDebug(true) on the next line selects the Debug case from the summary, in
            // which Fail is expected to throw.
            Assert_Accessor target = new Assert_Accessor(assertionListener);
            // enter Debug condition
            target.Taketh_isDebug(true);
            // message in default severity
            target.Fail(string.Empty);
            // Now back to Release
            target.Taketh_isDebug(false);
            // The test passes if either Fail call raises AssertionFailedException. If the first
            // one throws, this second Assert and its Fail call never run.
            Assert target1 = new Assert(assertionListener);
            string message = string.Empty;
            // Fail takes only a message and no severity argument, so it reports under whatever
            // default severity the class applies.
            target1.Fail(message);
        }

        /// <summary>
        /// A test for Error message. message in Error severity irrespective of 
        /// Debug/Relase as in Fail
        /// </summary>
        [TestMethod()]
        public void ErrorTest()
        {
            // This method has no ExpectedException, so Error must report a problem without
            // throwing.
            AssertionListenerMock assertionListener = new AssertionListenerMock();
            Assert target1 = new Assert(assertionListener);
            string message = string.Empty;
            // Error takes only a message. The severity it reports is checked below rather than
            // passed in.
            target1.Error(message);
            // Even without a failing comparison, an Error call leaves the mock holding a result
            // that did not succeed.
            UnitTestAssert.IsFalse(assertionListener.IsLastResultSucceeded, "Assertion failed");
            // The mock keeps the last severity it received. It must be Error here, not the Failure
            // severity that the comparison tests pass in.
            UnitTestAssert.AreEqual<AssertionSeverity>(AssertionSeverity.Error, assertionListener.LastSeverityReceived, "Unexpected severity");
        }

        /// <summary>
        /// A test for Warn message. message will be just a trace/debug message
        /// </summary>
        [TestMethod()]
        public void WarnTest()
        {
            AssertionListenerMock assertionListener = new AssertionListenerMock();
            Assert target1 = new Assert(assertionListener);
            string message = string.Empty;
            // Warn must return normally as well, because no exception is expected.
            target1.Warn(message);
            // A warning is also recorded as not succeeded, which is the same outcome Error
            // produces.
            UnitTestAssert.IsFalse(assertionListener.IsLastResultSucceeded, "Assertion failed");
            // Warn is told apart from Error only by the severity the mock received, which must be
            // Warning.
            UnitTestAssert.AreEqual<AssertionSeverity>(AssertionSeverity.Warning, assertionListener.LastSeverityReceived, "Unexpected severity");
        }

        /// <summary>
        /// A test for IsFalse to verify a condition
        /// </summary>
        [TestMethod()]
        [ExpectedException(typeof(AssertionFailedException), "Assertion was failed")]
        public void IsFalseTest()
        {
            AssertionListenerMock assertionListener = new AssertionListenerMock();
            Assert target = new Assert(assertionListener);
            // test valid value
            bool condition = false;
            string message = string.Empty;
            AssertionSeverity severity = AssertionSeverity.Failure;
            // A false condition is the passing case for IsFalse.
            target.IsFalse(condition, message, severity);
            UnitTestAssert.IsTrue(assertionListener.IsLastResultSucceeded, "Assertion succeeded");

            // test invalid value
            condition = true;
            // A true condition makes IsFalse fail, and under Failure severity it throws.
            target.IsFalse(condition, message, severity);
        }

        /// <summary>
        /// A test for IsInfinity using Actual Single. To verify for infinity
        /// </summary>
        [TestMethod()]
        [ExpectedException(typeof(AssertionFailedException), "Assertion was failed")]
        public void IsInfinityTest()
        {
            // test valid value
            AssertionListenerMock assertionListener = new AssertionListenerMock();
            Assert target = new Assert(assertionListener);
            float actual = float.PositiveInfinity;
            string message = string.Empty;
            AssertionSeverity severity = AssertionSeverity.Failure;
            // Positive infinity passes the float IsInfinity check.
            target.IsInfinity(actual, message, severity);
            UnitTestAssert.IsTrue(assertionListener.IsLastResultSucceeded, "Assertion succeeded");

            // test invalid value
            actual = 0.123F;
            // 0.123F is finite, so IsInfinity fails and throws.
            target.IsInfinity(actual, message, severity);
        }

        /// <summary>
        /// A test for IsInfinity using Actual double. To verify for infinity
        /// </summary>
        [TestMethod()]
        [ExpectedException(typeof(AssertionFailedException), "Assertion was failed")]
        public void IsInfinityTest1()
        {
            // test valid value
            AssertionListenerMock assertionListener = new AssertionListenerMock();
            Assert target = new Assert(assertionListener);
            double actual = double.NegativeInfinity;
            string message = string.Empty;
            AssertionSeverity severity = AssertionSeverity.Failure;
            // Negative infinity also passes IsInfinity, so this check accepts either sign.
            // IsPositiveInfinity and IsNegativeInfinity further down are the ones that tell the
            // signs apart.
            target.IsInfinity(actual, message, severity);
            UnitTestAssert.IsTrue(assertionListener.IsLastResultSucceeded, "Assertion succeeded");

            // test invalid value
            actual = 9.876543998718262;
            // A finite double makes IsInfinity fail.
            target.IsInfinity(actual, message, severity);
        }

        /// <summary>
        /// test for IsNaN using Single.
        /// </summary>
        [TestMethod()]
        [ExpectedException(typeof(AssertionFailedException), "Assertion was failed")]
        public void IsNaNTest()
        {
            AssertionListenerMock assertionListener = new AssertionListenerMock();
            Assert target = new Assert(assertionListener);
            // test valid value
            float actual = float.NaN;
            string message = string.Empty;
            AssertionSeverity severity = AssertionSeverity.Failure;
            // NaN passes the float IsNaN check.
            target.IsNaN(actual, message, severity);
            UnitTestAssert.IsTrue(assertionListener.IsLastResultSucceeded, "Assertion succeeded");

            // test invalid value
            actual = 9.876544F;
            // 9.876544F is an ordinary number, so IsNaN fails and throws.
            target.IsNaN(actual, message, severity);
        }

        /// <summary>
        /// test for IsNaN using Double.
        /// </summary>
        [TestMethod()]
        [ExpectedException(typeof(AssertionFailedException), "Assertion was failed")]
        public void IsNaNTest1()
        {
            // test valid value
            AssertionListenerMock assertionListener = new AssertionListenerMock();
            Assert target = new Assert(assertionListener);
            double actual = double.NaN;
            string message = string.Empty;
            AssertionSeverity severity = AssertionSeverity.Failure;
            // double.NaN passes the double IsNaN overload.
            target.IsNaN(actual, message, severity);
            UnitTestAssert.IsTrue(assertionListener.IsLastResultSucceeded, "Assertion succeeded");

            // test invalid value
            actual = 9.876543998718262;
            // 9.876543998718262 is an ordinary double, not NaN, so the check fails.
            target.IsNaN(actual, message, severity);
        }

        /// <summary>
        /// A test for IsNegativeInfinity using Single. verification
        /// </summary>
        [TestMethod()]
        [ExpectedException(typeof(AssertionFailedException), "Assertion was failed")]
        public void IsNegativeInfinityTest()
        {            
            AssertionListenerMock assertionListener = new AssertionListenerMock();
            Assert target = new Assert(assertionListener);
            // test valid value
            float actual = float.NegativeInfinity;
            string message = string.Empty;
            AssertionSeverity severity = AssertionSeverity.Failure;
            // Negative infinity is the one float value that satisfies IsNegativeInfinity.
            target.IsNegativeInfinity(actual, message, severity);
            UnitTestAssert.IsTrue(assertionListener.IsLastResultSucceeded, "Assertion succeeded");

            // test invalid value
            actual = 9.876544F;
            // A positive finite value does not satisfy IsNegativeInfinity, so the call throws.
            target.IsNegativeInfinity(actual, message, severity);
        }

        /// <summary>
        /// A test for IsNegativeInfinity using Double verification
        /// </summary>
        [TestMethod()]
        [ExpectedException(typeof(AssertionFailedException), "Assertion was failed")]
        public void IsNegativeInfinityTest1()
        {
            // test valid value
            AssertionListenerMock assertionListener = new AssertionListenerMock();
            Assert target = new Assert(assertionListener);
            double actual = double.NegativeInfinity;
            string message = string.Empty;
            AssertionSeverity severity = AssertionSeverity.Failure;
            // double.NegativeInfinity passes the double IsNegativeInfinity overload.
            target.IsNegativeInfinity(actual, message, severity);
            UnitTestAssert.IsTrue(assertionListener.IsLastResultSucceeded, "Assertion succeeded");

            // test invalid value
            actual = 9.876543998718262;
            // A finite double makes IsNegativeInfinity fail.
            target.IsNegativeInfinity(actual, message, severity);
        }
    
        /// <summary>
        /// A test for IsNotInfinity using actual Single verification
        /// </summary>
        [TestMethod()]
        [ExpectedException(typeof(AssertionFailedException), "Assertion was failed")]
        public void IsNotInfinityTest()
        {
            // test valid value
            AssertionListenerMock assertionListener = new AssertionListenerMock();
            Assert target = new Assert(assertionListener);
            float actual = 1.234F;
            string message = string.Empty;
            AssertionSeverity severity = AssertionSeverity.Failure;
            // 1.234F is finite, so IsNotInfinity passes.
            target.IsNotInfinity(actual, message, severity);
            UnitTestAssert.IsTrue(assertionListener.IsLastResultSucceeded, "Assertion succeeded");

            // test invalid value
            actual = float.NegativeInfinity;
            // Negative infinity counts as infinite, so IsNotInfinity rejects it just as it rejects
            // positive infinity.
            target.IsNotInfinity(actual, message, severity);
        }

        /// <summary>
        /// A test for IsNotInfinity using actual Double verification
        /// </summary>
        [TestMethod()]
        [ExpectedException(typeof(AssertionFailedException), "Assertion was failed")]
        public void IsNotInfinityTest1()
        {
            AssertionListenerMock assertionListener = new AssertionListenerMock();
            Assert target = new Assert(assertionListener);
            // test valid value
            double actual = 1.2339999675750732;
            string message = string.Empty;
            AssertionSeverity severity = AssertionSeverity.Failure;
            // An ordinary finite double passes IsNotInfinity.
            target.IsNotInfinity(actual, message, severity);
            UnitTestAssert.IsTrue(assertionListener.IsLastResultSucceeded, "Assertion succeeded");

            // test invalid value
            actual = double.NegativeInfinity;
            // double.NegativeInfinity makes IsNotInfinity fail and throw.
            target.IsNotInfinity(actual, message, severity);
        }

        /// <summary>
        /// A test for IsNotNaN using actual Single verification
        /// </summary>
        [TestMethod()]
        [ExpectedException(typeof(AssertionFailedException), "Assertion was failed")]
        public void IsNotNaNTest()
        {
            // test valid value
            AssertionListenerMock assertionListener = new AssertionListenerMock();
            Assert target = new Assert(assertionListener);
            float actual = 0.55657F;
            string message = string.Empty;
            AssertionSeverity severity = AssertionSeverity.Failure;
            // 0.55657F is an ordinary number, so IsNotNaN passes.
            target.IsNotNaN(actual, message, severity);
            UnitTestAssert.IsTrue(assertionListener.IsLastResultSucceeded, "Assertion succeeded");

            // test invalid value
            actual = float.NaN;
            // float.NaN is the failing case for IsNotNaN.
            target.IsNotNaN(actual, message, severity);
        }

        /// <summary>
        /// A test for IsNotNaN using Double verification
        /// </summary>
        [TestMethod()]
        [ExpectedException(typeof(AssertionFailedException), "Assertion was failed")]
        public void IsNotNaNTest1()
        {
            AssertionListenerMock assertionListener = new AssertionListenerMock();
            Assert target = new Assert(assertionListener);
            // test valid value
            double actual = 0.55656999349594116;
            string message = string.Empty;
            AssertionSeverity severity = AssertionSeverity.Failure;
            // An ordinary double passes IsNotNaN.
            target.IsNotNaN(actual, message, severity);
            UnitTestAssert.IsTrue(assertionListener.IsLastResultSucceeded, "Assertion succeeded");

            // test invalid value
            actual = double.NaN;
            // double.NaN makes IsNotNaN fail.
            target.IsNotNaN(actual, message, severity);
        }

        /// <summary>
        /// A test for IsNotNegativeInfinity using actual Single verification
        /// </summary>
        [TestMethod()]
        [ExpectedException(typeof(AssertionFailedException), "Assertion was failed")]
        public void IsNotNegativeInfinityTest()
        {
            AssertionListenerMock assertionListener = new AssertionListenerMock();
            Assert target = new Assert(assertionListener);
            // test valid value
            float actual = float.PositiveInfinity;
            string message = string.Empty;
            AssertionSeverity severity = AssertionSeverity.Failure;
            // Positive infinity passes IsNotNegativeInfinity, because only the negative infinity
            // is excluded.
            target.IsNotNegativeInfinity(actual, message, severity);
            UnitTestAssert.IsTrue(assertionListener.IsLastResultSucceeded, "Assertion succeeded");

            // test invalid value
            actual = float.NegativeInfinity;
            // Negative infinity is the single float value that IsNotNegativeInfinity rejects.
            target.IsNotNegativeInfinity(actual, message, severity);
        }

        /// <summary>
        /// A test for IsNotNegativeInfinity using actual Double verification
        /// </summary>
        [TestMethod()]
        [ExpectedException(typeof(AssertionFailedException), "Assertion was failed")]
        public void IsNotNegativeInfinityTest1()
        {
            AssertionListenerMock assertionListener = new AssertionListenerMock();
            Assert target = new Assert(assertionListener);
            // test valid value
            double actual = double.PositiveInfinity;
            string message = string.Empty;
            AssertionSeverity severity = AssertionSeverity.Failure;
            // double.PositiveInfinity passes the double IsNotNegativeInfinity overload.
            target.IsNotNegativeInfinity(actual, message, severity);
            UnitTestAssert.IsTrue(assertionListener.IsLastResultSucceeded, "Assertion succeeded");

            // test invalid value
            actual = double.NegativeInfinity;
            // double.NegativeInfinity makes the check fail and throw.
            target.IsNotNegativeInfinity(actual, message, severity);
        }

        /// <summary>
        /// A test for IsNotPositiveInfinity using actual Single verification
        /// </summary>
        [TestMethod()]
        [ExpectedException(typeof(AssertionFailedException), "Assertion was failed")]
        public void IsNotPositiveInfinityTest()
        {
            AssertionListenerMock assertionListener = new AssertionListenerMock();
            Assert target = new Assert(assertionListener);
            // test valid value
            float actual = float.NegativeInfinity;
            string message = string.Empty;
            AssertionSeverity severity = AssertionSeverity.Failure;
            // Negative infinity passes IsNotPositiveInfinity, because only the positive one is
            // excluded.
            target.IsNotPositiveInfinity(actual, message, severity);
            UnitTestAssert.IsTrue(assertionListener.IsLastResultSucceeded, "Assertion succeeded");

            // test invalid value
            actual = float.PositiveInfinity;
            // float.PositiveInfinity is the failing case for IsNotPositiveInfinity.
            target.IsNotPositiveInfinity(actual, message, severity);
        }

        /// <summary>
        /// A test for IsNotPositiveInfinity using actual Double verification
        /// </summary>
        [TestMethod()]
        [ExpectedException(typeof(AssertionFailedException), "Assertion was failed")]
        public void IsNotPositiveInfinityTest1()
        {
            AssertionListenerMock assertionListener = new AssertionListenerMock();
            Assert target = new Assert(assertionListener);
            // test valid value
            double actual = double.NegativeInfinity;
            string message = string.Empty;
            AssertionSeverity severity = AssertionSeverity.Failure;
            // double.NegativeInfinity passes the double IsNotPositiveInfinity overload.
            target.IsNotPositiveInfinity(actual, message, severity);
            UnitTestAssert.IsTrue(assertionListener.IsLastResultSucceeded, "Assertion succeeded");

            // test invalid value
            actual = double.PositiveInfinity;
            // double.PositiveInfinity makes the check fail.
            target.IsNotPositiveInfinity(actual, message, severity);
        }

        /// <summary>
        /// A test for IsPositiveInfinity using actual Single verification
        /// </summary>
        [TestMethod()]
        [ExpectedException(typeof(AssertionFailedException), "Assertion was failed")]
        public void IsPositiveInfinityTest()
        {
            AssertionListenerMock assertionListener = new AssertionListenerMock();
            Assert target = new Assert(assertionListener);
            // test valid value
            float actual = float.PositiveInfinity;
            string message = string.Empty;
            AssertionSeverity severity = AssertionSeverity.Failure;
            // float.PositiveInfinity passes IsPositiveInfinity.
            target.IsPositiveInfinity(actual, message, severity);
            UnitTestAssert.IsTrue(assertionListener.IsLastResultSucceeded, "Assertion succeeded");

            // test invalid value
            actual = float.NegativeInfinity;
            // Negative infinity is rejected, so IsPositiveInfinity depends on the sign and not
            // only on whether the value is infinite.
            target.IsPositiveInfinity(actual, message, severity);
        }

        /// <summary>
        /// A test for IsPositiveInfinity using actual Double verification
        /// </summary>
        [TestMethod()]
        [ExpectedException(typeof(AssertionFailedException), "Assertion was failed")]
        public void IsPositiveInfinityTest1()
        {
            AssertionListenerMock assertionListener = new AssertionListenerMock();
            Assert target = new Assert(assertionListener);
            // test valid value
            double actual = double.PositiveInfinity;
            string message = string.Empty;
            AssertionSeverity severity = AssertionSeverity.Failure;
            // double.PositiveInfinity passes the double overload.
            target.IsPositiveInfinity(actual, message, severity);
            UnitTestAssert.IsTrue(assertionListener.IsLastResultSucceeded, "Assertion succeeded");

            // test invalid value
            actual = double.NegativeInfinity;
            // double.NegativeInfinity makes IsPositiveInfinity fail and throw.
            target.IsPositiveInfinity(actual, message, severity);
        }

        /// <summary>
        /// A test for IsSignalingNaN to verify the actual value
        /// </summary>
        [TestMethod()]
        [ExpectedException(typeof(AssertionFailedException), "Assertion was failed")]
        public void IsSignalingNaNTest()
        {
            AssertionListenerMock assertionListener = new AssertionListenerMock();
            Assert target = new Assert(assertionListener);
            // test valid value
            int mask = 0x00400000;
            // Reads the 32 bits of float.NaN as an int. GetBytes and ToInt32 use the same machine
            // byte order, so the bit pattern carries over unchanged.
            int value = BitConverter.ToInt32(BitConverter.GetBytes(float.NaN), 0);
            // value & ~mask clears the one bit set in mask and keeps every other bit. In the IEEE
            // 754 single format that bit is the top fraction bit, which separates quiet NaNs from
            // signaling NaNs; float.NaN has no other fraction bit, so | 1 sets the lowest one to keep
            // a NaN. ToSingle reinterprets the bytes without any numeric conversion.
            float actual = BitConverter.ToSingle(BitConverter.GetBytes((value & ~mask) | 1), 0);
            string message = string.Empty;
            AssertionSeverity severity = AssertionSeverity.Failure;
            // The altered bit pattern is passed unchanged to IsSignalingNaN, which must accept it.
            target.IsSignalingNaN(actual, message, severity);
            UnitTestAssert.IsTrue(assertionListener.IsLastResultSucceeded, "Assertion succeeded");

            // test invalid value
            actual = 0.0123f;
            // 0.0123f is an ordinary finite number, not any kind of NaN, so IsSignalingNaN fails.
            target.IsSignalingNaN(actual, message, severity);
        }

        /// <summary>
        /// A test for IsTrue to verify a condition
        /// </summary>
        [TestMethod()]
        [ExpectedException(typeof(AssertionFailedException), "Assertion was failed")]
        public void IsTrueTest()
        {
            AssertionListenerMock assertionListener = new AssertionListenerMock();
            Assert target = new Assert(assertionListener);
            // test valid value
            bool condition = true;
            string message = string.Empty;
            AssertionSeverity severity = AssertionSeverity.Failure;
            // A true condition is the passing case for IsTrue.
            target.IsTrue(condition, message, severity);
            UnitTestAssert.IsTrue(assertionListener.IsLastResultSucceeded, "Assertion succeeded");

            // test invalid value
            condition = false;
            // A false condition makes IsTrue fail, and under Failure severity it throws.
            target.IsTrue(condition, message, severity);
        }

        /// <summary>
        /// A test for IsFalse to verify a condition with assertion severity
        /// Error
        /// </summary>
        [TestMethod()]        
        public void IsFalseWithErrorSeverityTest()
        {
            AssertionListenerMock assertionListener = new AssertionListenerMock();
            Assert target = new Assert(assertionListener);
            // test valid value
            bool condition = false;
            string message = string.Empty;
            // Error severity records a failure without throwing, which is why this method carries
            // no ExpectedException.
            AssertionSeverity severity = AssertionSeverity.Error;
            target.IsFalse(condition, message, severity);
            UnitTestAssert.IsTrue(assertionListener.IsLastResultSucceeded, "Assertion succeeded");

            // test invalid value
            condition = true;
            // A true condition makes IsFalse fail, but under Error severity the call returns
            // normally.
            target.IsFalse(condition, message, severity);
            // The recorded result is the only sign of the failure, so it must now read false.
            UnitTestAssert.IsFalse(assertionListener.IsLastResultSucceeded, "Assertion not succeeded");           
        }

        /// <summary>
        /// A test for Exists UInt16 value list verification with assertion severity
        /// Error
        /// </summary>
        [TestMethod()]        
        public void ExistsTestWithErrorSeverity()
        {
            AssertionListenerMock assertionListener = new AssertionListenerMock();
            Assert target = new Assert(assertionListener);            
            ushort item = 77;
            var list = new List<ushort>();
            list.Add(55);
            list.Add(66);
            list.Add(77);            
            string message = string.Empty;
            // With Error severity the same membership checks as ExistsTest0 must never throw.
            AssertionSeverity severity = AssertionSeverity.Error;            
            target.Exists(item, list, message, severity);
            UnitTestAssert.IsTrue(assertionListener.IsLastResultSucceeded, "Assertion succeeded");

            // test invalid value            
            item = 78;            
            // 78 is absent, so Exists fails. With Error severity it reports the failure and
            // returns instead of throwing.
            target.Exists(item, list, message, severity);
            // The failed membership check shows up only as a false flag on the mock.
            UnitTestAssert.IsFalse(assertionListener.IsLastResultSucceeded, "Assertion not succeeded");
        }

        /// <summary>
        /// A test for AreEqual UInt16 value verification with assertion severity
        /// Error
        /// </summary>
        [TestMethod()]        
        public void AreEqualTestWithErrorSeverity()
        {
            AssertionListenerMock assertionListener = new AssertionListenerMock();
            Assert target = new Assert(assertionListener);
            ushort expected = 67;
            ushort actual = 67;            
            string message = string.Empty;
            // With Error severity the UInt16 AreEqual records its outcome and never raises
            // AssertionFailedException.
            AssertionSeverity severity = AssertionSeverity.Error;            
            target.AreEqual(expected, actual, message, severity);
            UnitTestAssert.IsTrue(assertionListener.IsLastResultSucceeded, "Assertion succeeded");

            // test invalid value
            expected = 69;            
            // The call compares 69 with 67 and fails, but returns normally under Error severity.
            target.AreEqual(expected, actual, message, severity);
            // The mock must now hold an unsucceeded result, which confirms the failure was
            // reported rather than thrown.
            UnitTestAssert.IsFalse(assertionListener.IsLastResultSucceeded, "Assertion not succeeded");
        }

        /// <summary>
        /// Used by the Enum tests. Two and Three follow One = 1 with no values of their own, so
        /// their underlying values are 2 and 3.
        /// </summary>
        internal enum MyEnum { One = 1, Two, Three}
    }
}
