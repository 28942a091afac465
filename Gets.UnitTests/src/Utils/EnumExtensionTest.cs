/*
 * Checks the Gets.Utils enum helper in both directions. ToStringExt must return each member's
 * display text with exact casing. EnumExtension.Parse must reject bad arguments and map both
 * display text and member names back to members, with and without ignoring case. The parse tests
 * time each call with the shared Stopwatch and write the elapsed milliseconds to Trace next to a
 * built-in Enum.Parse call on the same member, so the two can be compared in the output. Only the
 * asserts decide whether a test passes.
 */
namespace Gets.UnitTests.Utils
{
    using System;
    using System.Diagnostics;
    using System.Globalization;
    using Gets.Utils;
    using Microsoft.VisualStudio.TestTools.UnitTesting;

    /// <summary>
    /// The EnumExtensionTest class.
    /// </summary>
    [TestClass]
    public class EnumExtensionTest
    {
        /// <summary>
        /// The time interval measure.
        /// </summary>
        private Stopwatch tmr = new Stopwatch();

        /// <summary>
        /// The Enum value to string conversion correct test.
        /// </summary>
        [TestMethod]
        public void EnumExtensionToStringExtCorrectTest()
        {
            // The expected texts show that display text need not follow the member name's casing:
            // First gives "FIRST", Second gives "SeCoNd" and Third gives "third".
            EnumUnderTest testEntry = EnumUnderTest.First;
            // The false argument makes the comparison case-sensitive, so a result of "First" in
            // place of "FIRST" would fail this assert.
            Assert.AreEqual("FIRST", testEntry.ToStringExt(), false, CultureInfo.CurrentCulture);
            testEntry = EnumUnderTest.Second;
            Assert.AreEqual("SeCoNd", testEntry.ToStringExt(), false, CultureInfo.CurrentCulture);
            testEntry = EnumUnderTest.Third;
            Assert.AreEqual("third", testEntry.ToStringExt(), false, CultureInfo.CurrentCulture);
        }

        /// <summary>
        /// A flags combination has no field of its own, so its ToString is returned.
        /// </summary>
        [TestMethod]
        public void EnumExtensionToStringExtFlagsCombinationTest()
        {
            var value = Gets.UnitTests.CrosscuttingConcerns.Mocks.FlagEnumMock.First | Gets.UnitTests.CrosscuttingConcerns.Mocks.FlagEnumMock.Second;
            Assert.AreEqual(value.ToString(), value.ToStringExt());
        }

        /// <summary>
        /// The Enum parsing is expected to be fail when enumType is null.
        /// </summary>
        [TestMethod]
        [ExpectedException(typeof(ArgumentNullException), "An 'enumType' is null was specified")]
        public void EnumExtensionParseThrowsWhenEnumTypeIsNullTest()
        {
            // ExpectedException matches the exception type exactly, so a base or derived type
            // fails the test. The attribute's text is only the message reported when nothing is
            // thrown.
            EnumExtension.Parse(null, "Item");
        }

        /// <summary>
        /// The Enum parsing is expected to be fail when enumType is not an Enum type.     
        /// </summary>
        [TestMethod]
        [ExpectedException(typeof(ArgumentException), "An 'enumType' is not an System.Enum  was specified")]
        public void EnumExtensionParseThrowsWhenEnumTypeIsNotEnumTest()
        {
            // string is a type but not an enum, so the helper must throw plain ArgumentException
            // rather than any subclass of it.
            EnumExtension.Parse(typeof(string), "Item");
        }

        /// <summary>
        /// The Enum parsing is expected to be fail when value is null.     
        /// </summary>
        [TestMethod]
        [ExpectedException(typeof(ArgumentException), "A 'value' is null was specified")]
        public void EnumExtensionParseThrowsWhenValueIsNullTest()
        {
            // A null value must raise plain ArgumentException, not ArgumentNullException, because
            // the attribute does not accept derived types.
            EnumExtension.Parse(typeof(EnumUnderTest), null);
        }

        /// <summary>
        /// The Enum parsing is expected to be fail when value is an empty string.     
        /// </summary>
        [TestMethod]
        [ExpectedException(typeof(ArgumentException), "A 'value' is empty was specified")]
        public void EnumExtensionParseThrowsWhenValueIsEmptyTest()
        {
            // Empty text must be rejected as ArgumentException before any member is looked up.
            EnumExtension.Parse(typeof(EnumUnderTest), string.Empty);
        }

        /// <summary>
        /// The Enum parsing is expected to be fail when value is white-space only string.     
        /// </summary>
        [TestMethod]
        [ExpectedException(typeof(ArgumentException), "A 'value' is white-space was specified")]
        public void EnumExtensionParseThrowsWhenValueIsWhiteTest()
        {
            // Two spaces stand for white-space-only text, which must fail in the same way as empty
            // text.
            EnumExtension.Parse(typeof(EnumUnderTest), "  ");
        }

        /// <summary>
        /// The Enum parsing correct test.     
        /// </summary>
        [TestMethod]
        public void EnumExtensionParseConsideringTheCaseTest()
        {
            // 1 case sensitive
            tmr.Start();
            // This built-in call serves only as a timing baseline, because the next parse
            // overwrites its result before any assert runs. The Stopwatch starts from zero here
            // because MSTest creates a new class instance for each test.
            var test = (EnumUnderTest)Enum.Parse(typeof(EnumUnderTest), "First");
            tmr.Stop();
            Trace.TraceInformation("Enum item 'First' original Enum.Parse time {0} ms", tmr.Elapsed.TotalMilliseconds);

            // Restart zeroes the elapsed time before it starts again; Start alone would add to the
            // previous measurement.
            tmr.Restart();
            // No ignore-case argument is passed, yet "FIRST" still maps to First because it is the
            // member's display text, the same text ToStringExt returns above.
            test = (EnumUnderTest)EnumExtension.Parse(typeof(EnumUnderTest), "FIRST");
            tmr.Stop();
            Trace.TraceInformation("Enum item 'First' EnumExtension.Parse time {0} ms", tmr.Elapsed.TotalMilliseconds);

            Assert.AreEqual(EnumUnderTest.First, test);

            tmr.Restart();
            // The plain member name is accepted as well, so this overload resolves either form.
            test = (EnumUnderTest)EnumExtension.Parse(typeof(EnumUnderTest), "First");
            tmr.Stop();
            Trace.TraceInformation("Enum item 'First' EnumExtension.Parse time {0} ms", tmr.Elapsed.TotalMilliseconds);
            Assert.AreEqual(EnumUnderTest.First, test);

            // 2 case insensitive
            tmr.Restart();
            test = (EnumUnderTest)Enum.Parse(typeof(EnumUnderTest), "Second");
            tmr.Stop();
            Trace.TraceInformation("Enum item 'Second' original Enum.Parse time {0} ms", tmr.Elapsed.TotalMilliseconds);

            tmr.Restart();
            // "SeCoNd" matches Second only through its display text with exact casing; the next
            // call checks the member name.
            test = (EnumUnderTest)EnumExtension.Parse(typeof(EnumUnderTest), "SeCoNd");
            tmr.Stop();
            Trace.TraceInformation("Enum item 'Second' EnumExtension.Parse time {0} ms", tmr.Elapsed.TotalMilliseconds);

            Assert.AreEqual(EnumUnderTest.Second, test);

            tmr.Restart();
            test = (EnumUnderTest)EnumExtension.Parse(typeof(EnumUnderTest), "Second");
            tmr.Stop();
            Trace.TraceInformation("Enum item 'Second' EnumExtension.Parse time {0} ms", tmr.Elapsed.TotalMilliseconds);

            Assert.AreEqual(EnumUnderTest.Second, test);

            // 3 with attribute
            tmr.Restart();
            test = (EnumUnderTest)Enum.Parse(typeof(EnumUnderTest), "Third");
            tmr.Stop();
            Trace.TraceInformation("Enum item 'Third' original Enum.Parse time {0} ms", tmr.Elapsed.TotalMilliseconds);

            tmr.Restart();
            // Lower-case "third" is Third's display text and "Third" below is its name, and both
            // must give the same member.
            test = (EnumUnderTest)EnumExtension.Parse(typeof(EnumUnderTest), "third");
            tmr.Stop();
            Trace.TraceInformation("Enum item 'Third' EnumExtension.Parse time {0} ms", tmr.Elapsed.TotalMilliseconds);

            Assert.AreEqual(EnumUnderTest.Third, test);

            tmr.Restart();
            test = (EnumUnderTest)EnumExtension.Parse(typeof(EnumUnderTest), "Third");
            tmr.Stop();
            Trace.TraceInformation("Enum item 'Third' EnumExtension.Parse time {0} ms", tmr.Elapsed.TotalMilliseconds);

            Assert.AreEqual(EnumUnderTest.Third, test);

            // 4 numbers
            tmr.Restart();
            // Member names that contain digits, such as Item49, go through the same lookup.
            // ToStringExt is never checked for this member, so only its name is parsed.
            test = (EnumUnderTest)Enum.Parse(typeof(EnumUnderTest), "Item49");
            tmr.Stop();
            Trace.TraceInformation("Enum item 'Item49' original Enum.Parse time {0} ms", tmr.Elapsed.TotalMilliseconds);

            tmr.Restart();
            test = (EnumUnderTest)EnumExtension.Parse(typeof(EnumUnderTest), "Item49");
            tmr.Stop();
            Trace.TraceInformation("Enum item 'Item49' EnumExtension.Parse time {0} ms", tmr.Elapsed.TotalMilliseconds);

            Assert.AreEqual(EnumUnderTest.Item49, test);
        }

        /// <summary>
        /// The Enum parsing ignoring the case correct test.     
        /// </summary>
        [TestMethod]
        public void EnumExtensionParseIgnoringTheCaseTest()
        {
            // 1 case sensitive
            tmr.Start();
            // Here the three-argument overloads get true, and each built-in call takes the same
            // text as the helper call after it, so both time the same input.
            var test = (EnumUnderTest)Enum.Parse(typeof(EnumUnderTest), "first", true);
            tmr.Stop();
            Trace.TraceInformation("Enum item 'First' original Enum.Parse time {0} ms", tmr.Elapsed.TotalMilliseconds);

            tmr.Restart();
            // "first" matches neither the display text "FIRST" nor the name "First" with exact
            // casing, so this passes only because case is ignored.
            test = (EnumUnderTest)EnumExtension.Parse(typeof(EnumUnderTest), "first", true);
            tmr.Stop();
            Trace.TraceInformation("Enum item 'First' EnumExtension.Parse time {0} ms", tmr.Elapsed.TotalMilliseconds);

            Assert.AreEqual(EnumUnderTest.First, test);

            // 2 case insensitive
            tmr.Restart();
            test = (EnumUnderTest)Enum.Parse(typeof(EnumUnderTest), "SeCoNd", true);
            tmr.Stop();
            Trace.TraceInformation("Enum item 'Second' original Enum.Parse time {0} ms", tmr.Elapsed.TotalMilliseconds);

            tmr.Restart();
            test = (EnumUnderTest)EnumExtension.Parse(typeof(EnumUnderTest), "SeCoNd", true);
            tmr.Stop();
            Trace.TraceInformation("Enum item 'Second' EnumExtension.Parse time {0} ms", tmr.Elapsed.TotalMilliseconds);

            Assert.AreEqual(EnumUnderTest.Second, test);

            // 3 with attribute
            tmr.Restart();
            test = (EnumUnderTest)Enum.Parse(typeof(EnumUnderTest), "thirD", true);
            tmr.Stop();
            Trace.TraceInformation("Enum item 'Third' original Enum.Parse time {0} ms", tmr.Elapsed.TotalMilliseconds);

            tmr.Restart();
            // "thirD" differs from both "third" and "Third", so this result also depends on case
            // being ignored.
            test = (EnumUnderTest)EnumExtension.Parse(typeof(EnumUnderTest), "thirD", true);
            tmr.Stop();
            Trace.TraceInformation("Enum item 'Third' EnumExtension.Parse time {0} ms", tmr.Elapsed.TotalMilliseconds);

            Assert.AreEqual(EnumUnderTest.Third, test);

            // 4 numbers
            tmr.Restart();
            test = (EnumUnderTest)Enum.Parse(typeof(EnumUnderTest), "IteM49", true);
            tmr.Stop();
            Trace.TraceInformation("Enum item 'Item49' original Enum.Parse time {0} ms", tmr.Elapsed.TotalMilliseconds);

            tmr.Restart();
            test = (EnumUnderTest)EnumExtension.Parse(typeof(EnumUnderTest), "IteM49", true);
            tmr.Stop();
            Trace.TraceInformation("Enum item 'Item49' EnumExtension.Parse time {0} ms", tmr.Elapsed.TotalMilliseconds);

            // Mixed case in a name that contains digits must still resolve to Item49.
            Assert.AreEqual(EnumUnderTest.Item49, test);
        }
    }
}
