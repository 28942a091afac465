/*
 * Exercises the XmlSettings store through its ISettings interface against XML files that MSTest
 * deploys into the XmlSettingsTestInputs folder. Every test builds a fresh XmlSettings from a file
 * path, so tests share no state except the temporary copies that the save tests write to disk. The
 * constructor tests feed malformed or missing files and expect a CrosscuttingConcernsException.
 * The remaining tests load the valid file and probe path lookup, typed reads and writes, change
 * tracking and saving. A path is a backslash-separated chain that starts at a top-level section
 * such as System and ends at a section or value name.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.IO;
using Gets.CrosscuttingConcerns;
using Microsoft.VisualStudio.TestTools.UnitTesting;

namespace Gets.UnitTests.CrosscuttingConcerns
{
    /// <summary>
    /// This is a test class for the XmlSettings class and is intended
    /// to contain all the XmlSettings unit tests
    /// </summary>
    [TestClass]
    [DeploymentItem(@"UnitTests/CoreUnitTests/InputData/Settings", "XmlSettingsTestInputs")]
    public class XmlSettingsTest
    {
        #region Constants
        
        /// <summary>
        /// Valid xml settigns file name
        /// </summary>
        private const string validFileName = @"XmlSettingsTestInputs/ValidSettings.xml";

        /// <summary>
        /// Valid xml settigns temp file name
        /// </summary>
        private const string validTempFileName = @"XmlSettingsTestInputs/ValidSettings.xml.tmp";

        /// <summary>
        /// Valid xml settigns read-only temp file name
        /// </summary>
        private const string validReadonlyTempFileName = @"XmlSettingsTestInputs/ValidSettingsReadonly.xml.tmp";

        /// <summary>
        /// Invalid xml settings file name
        /// </summary>
        private const string invalidFileNameRootNameInvalid = @"XmlSettingsTestInputs/InvalidSettingsRootNameInvalid.xml";

        /// <summary>
        /// Invalid xml settings file name
        /// </summary>
        private const string invalidFileNameSystemSectionAbsent = @"XmlSettingsTestInputs/InvalidSettingsSystemSectionAbsent.xml";

        /// <summary>
        /// Invalid xml settings file name
        /// </summary>
        private const string invalidFileNameComponentSectionAbsent = @"XmlSettingsTestInputs/InvalidSettingsComponentSectionAbsent.xml";

        /// <summary>
        /// Invalid xml settings file name
        /// </summary>
        private const string invalidFileNameUserSectionAbsent = @"XmlSettingsTestInputs/InvalidSettingsUserSectionAbsent.xml";

        /// <summary>
        /// Invalid xml settings file name
        /// </summary>
        private const string invalidFileNameUnknownElement = @"XmlSettingsTestInputs/InvalidSettingsUnknownElement.xml";

        /// <summary>
        /// Invalid xml settings file name
        /// </summary>
        private const string invalidFileNameSubsectionWithoutName = @"XmlSettingsTestInputs/InvalidSettingsSubsectionWithoutName.xml";

        /// <summary>
        /// Invalid xml settings file name
        /// </summary>
        private const string invalidFileNameValueWithoutName = @"XmlSettingsTestInputs/InvalidSettingsValueWithoutName.xml";

        /// <summary>
        /// Invalid xml settings file name
        /// </summary>
        private const string invalidFileNameSubsectionDuplicates = @"XmlSettingsTestInputs/InvalidSettingsSubsectionDuplicates.xml";

        /// <summary>
        /// Invalid xml settings file name
        /// </summary>
        private const string invalidFileNameValueDuplicates = @"XmlSettingsTestInputs/InvalidSettingsValueDuplicates.xml";

        /// <summary>
        /// Invalid xml settings file name
        /// </summary>
        private const string invalidFileNameIncorrectXml = @"XmlSettingsTestInputs/InvalidSetingsIncorrectXml.xml";

        /// <summary>
        /// Invalid xml settings file name
        /// </summary>
        private const string invalidFileNameNotExists = @"XmlSettingsTestInputs/NotExists.xml";

        /// <summary>
        /// A name of a new subsection created in the test
        /// </summary>
        private const string subsection3Name = "subsection3";

        /// <summary>
        /// A path of an existing value
        /// </summary>
        private const string existingValuePath = @"System\subsection1\subsubsection0\value0";

        /// <summary>
        /// A path of an existing value with empty string content
        /// </summary>
        private const string existingValueEmptyStringContentPath = @"System\subsection1\subsubsection0\value1";

        /// <summary>
        /// A path of an existing value suffixed by a trailing path separator
        /// </summary>
        private const string existingValuePathWithTrailingSeparator = @"System\subsection1\subsubsection0\value0\";

        /// <summary>
        /// A path of an existing section
        /// </summary>
        private const string existingSectionPath = @"System\subsection1\subsubsection0";

        /// <summary>
        /// A path of an existing section suffixed by a trailing path separator
        /// </summary>
        private const string existingSectionPathWithTrailingSeparator = @"System\subsection1\subsubsection0\";

        /// <summary>
        /// A path of an existing value without value
        /// </summary>
        private const string existingValuePathWithoutValue = @"System\subsection1\subsubsection0\value3";

        /// <summary>
        /// A path of an existing value with an integer contents
        /// </summary>
        private const string existingIntegerValuePath = @"System\subsection1\subsubsection0\value2";

        /// <summary>
        /// An integer value in the existing value with an integer contents
        /// </summary>
        private const int integerValue = 256;

        /// <summary>
        /// A path of a nonexistent value
        /// </summary>
        private const string nonexistentValuePath = @"System\subsection1\subsubsection1\value0";

        /// <summary>
        /// A path of a nonexistent section
        /// </summary>
        private const string nonexistentSectionPath = @"System\subsection1\subsubsection2";

        #endregion
        
        #region Tests

        /// <summary>
        /// A test for XmlSettings(string)
        /// </summary>
        [TestMethod]
        [ExpectedException(typeof(CrosscuttingConcernsException), "The root section name was invalid")]
        [SuppressMessage("Microsoft.Performance", "CA1804:RemoveUnusedLocals", MessageId = "target")]
        public void XmlSettingsThrowsOnInvalidRootSectionNameTest()
        {
            // Only construction has to raise the exception, so the local is never used, and the
            // SuppressMessage attribute silences the analyzer warning about it. The text in
            // ExpectedException is just the message MSTest reports when no exception is thrown. It
            // is not matched against the exception's own message.
            ISettings target = new XmlSettings(invalidFileNameRootNameInvalid);
        }

        /// <summary>
        /// A test for XmlSettings(string)
        /// </summary>
        [TestMethod]
        [ExpectedException(typeof(CrosscuttingConcernsException), "The system section was absent")]
        [SuppressMessage("Microsoft.Performance", "CA1804:RemoveUnusedLocals", MessageId = "target")]
        public void XmlSettingsThrowsOnAbsentSystemSectionTest()
        {
            // The required top-level sections are validated during construction, so a file that
            // lacks the System section fails here and not at the first lookup.
            ISettings target = new XmlSettings(invalidFileNameSystemSectionAbsent);
        }

        /// <summary>
        /// A test for XmlSettings(string)
        /// </summary>
        [TestMethod]
        [ExpectedException(typeof(CrosscuttingConcernsException), "There is an unknown element")]
        [SuppressMessage("Microsoft.Performance", "CA1804:RemoveUnusedLocals", MessageId = "target")]
        public void XmlSettingsThrowsOnUnknownElementTest()
        {
            // The loader rejects elements it does not know. The exception type must match exactly,
            // because ExpectedException without AllowDerivedTypes does not accept a derived type.
            ISettings target = new XmlSettings(invalidFileNameUnknownElement);
        }

        /// <summary>
        /// A test for XmlSettings(string)
        /// </summary>
        [TestMethod]
        [ExpectedException(typeof(CrosscuttingConcernsException), "There is a subsection without the name")]
        [SuppressMessage("Microsoft.Performance", "CA1804:RemoveUnusedLocals", MessageId = "target")]
        public void XmlSettingsThrowsOnSubsectionWithoutNameTest()
        {
            // Each subsection must carry a name, because that name is the path segment that lookup
            // matches against.
            ISettings target = new XmlSettings(invalidFileNameSubsectionWithoutName);
        }

        /// <summary>
        /// A test for XmlSettings(string)
        /// </summary>
        [TestMethod]
        [ExpectedException(typeof(CrosscuttingConcernsException), "There is a value without the name")]
        [SuppressMessage("Microsoft.Performance", "CA1804:RemoveUnusedLocals", MessageId = "target")]
        public void XmlSettingsThrowsOnValueWithoutNameTest()
        {
            // Values need a name for the same reason: it is the last segment of a value path, such
            // as value0.
            ISettings target = new XmlSettings(invalidFileNameValueWithoutName);
        }

        /// <summary>
        /// A test for XmlSettings(string)
        /// </summary>
        [TestMethod]
        [ExpectedException(typeof(CrosscuttingConcernsException), "There is a subsection duplicate")]
        [SuppressMessage("Microsoft.Performance", "CA1804:RemoveUnusedLocals", MessageId = "target")]
        public void XmlSettingsThrowsOnSubsectionDuplicatesTest()
        {
            // Two sibling subsections with one name would make a path ambiguous, so loading
            // rejects the file.
            ISettings target = new XmlSettings(invalidFileNameSubsectionDuplicates);
        }

        /// <summary>
        /// A test for XmlSettings(string)
        /// </summary>
        [TestMethod]
        [ExpectedException(typeof(CrosscuttingConcernsException), "There is a value duplicate")]
        [SuppressMessage("Microsoft.Performance", "CA1804:RemoveUnusedLocals", MessageId = "target")]
        public void XmlSettingsThrowsOnValueDuplicatesTest()
        {
            // Duplicate value names under one section are rejected in the same way as duplicate
            // subsections.
            ISettings target = new XmlSettings(invalidFileNameValueDuplicates);
        }

        /// <summary>
        /// A test for XmlSettings(string)
        /// </summary>
        [TestMethod]
        [ExpectedException(typeof(CrosscuttingConcernsException), "There is a file is not exists")]
        [SuppressMessage("Microsoft.Performance", "CA1804:RemoveUnusedLocals", MessageId = "target")]
        public void XmlSettingsThrowsOnPathIsNotExistsTest()
        {
            // A missing file is reported as CrosscuttingConcernsException and not as a raw I/O
            // exception, because only that exact type satisfies the attribute.
            ISettings target = new XmlSettings(invalidFileNameNotExists);
        }

        /// <summary>
        /// A test for XmlSettings(string)
        /// </summary>
        [TestMethod]
        [ExpectedException(typeof(CrosscuttingConcernsException), "There is a file is incorrect xml")]
        [SuppressMessage("Microsoft.Performance", "CA1804:RemoveUnusedLocals", MessageId = "target")]
        public void XmlSettingsThrowsOnIncorrectXmlTest()
        {
            // Malformed XML is likewise reported as CrosscuttingConcernsException and not as a
            // parser exception.
            ISettings target = new XmlSettings(invalidFileNameIncorrectXml);
        }

        /// <summary>
        /// A test for XmlSettings(string)
        /// </summary>
        [TestMethod]
        [ExpectedException(typeof(CrosscuttingConcernsException), "The Component section was absent")]
        [SuppressMessage("Microsoft.Performance", "CA1804:RemoveUnusedLocals", MessageId = "target")]
        public void XmlSettingsThrowsOnAbsentComponentSectionTest()
        {
            // Component is the second mandatory top-level section checked at load time.
            ISettings target = new XmlSettings(invalidFileNameComponentSectionAbsent);
        }

        /// <summary>
        /// A test for XmlSettings(string)
        /// </summary>
        [TestMethod]
        [ExpectedException(typeof(CrosscuttingConcernsException), "The User section was absent")]
        [SuppressMessage("Microsoft.Performance", "CA1804:RemoveUnusedLocals", MessageId = "target")]
        public void XmlSettingsThrowsOnAbsentUserSectionTest()
        {
            // User is the third: System, Component and User must all be present for construction
            // to succeed.
            ISettings target = new XmlSettings(invalidFileNameUserSectionAbsent);
        }

        /// <summary>
        /// A test for ComponentSection
        /// </summary>
        [TestMethod]
        public void ComponentSectionReturnsValidSectionTest()
        {
            // The valid file passes every load check above, so construction succeeds and the three
            // section properties are populated.
            ISettings target = new XmlSettings(validFileName);
            Assert.IsNotNull(target.ComponentSection, "The component section must exist");
            // The expected name is the tag constant read through XmlSettings_Accessor, so the test
            // follows whatever tag name XmlSettings itself uses.
            Assert.AreEqual(XmlSettings_Accessor.tagComponent, target.ComponentSection.Name, "The component section name is not valid");
        }

        /// <summary>
        /// A test for SystemSection
        /// </summary>
        [TestMethod]
        public void SystemSectionReturnsValidSectionTest()
        {
            ISettings target = new XmlSettings(validFileName);
            Assert.IsNotNull(target.SystemSection, "The system section must exist");
            // The same check for the System section, whose name is also the first segment of every
            // path used in the tests below.
            Assert.AreEqual(XmlSettings_Accessor.tagSystem, target.SystemSection.Name, "The system section name is not valid");
        }

        /// <summary>
        /// A test for UserSection
        /// </summary>
        [TestMethod]
        public void UserSectionReturnsValidSectionTest()
        {
            ISettings target = new XmlSettings(validFileName);
            Assert.IsNotNull(target.UserSection, "The user section must exist");
            // The User section's name is compared with the tagUser constant in the same way.
            Assert.AreEqual(XmlSettings_Accessor.tagUser, target.UserSection.Name, "The user section name is not valid");
        }

        /// <summary>
        /// A test for HaveChanged
        /// </summary>
        [TestMethod]
        public void HaveChangedTest()
        {
            ISettings target = new XmlSettings(validFileName);
            // A freshly loaded store reports no changes, so loading by itself never sets
            // HaveChanged.
            Assert.IsFalse(target.HaveChanged, "The settings must not be changed initially");
            // Creating a subsection through a section object is enough to set HaveChanged, so
            // edits made on a section reach the settings object that owns it.
            target.SystemSection.CreateSubsection(subsection3Name);
            Assert.IsTrue(target.HaveChanged, "The settings must be changed");
        }

        /// <summary>
        /// A test for ValuePathExists
        /// </summary>
        [TestMethod]
        [ExpectedException(typeof(ArgumentException), "An empty value path was specified")]
        public void ValuePathExistsThrowsOnEmptyPathTest()
        {
            ISettings target = new XmlSettings(validFileName);
            // An empty path is rejected with ArgumentException before any lookup.
            // SectionPathExists, HasValue, IsConvertible, GetSection, both Read overloads and
            // Write are tested for the same argument check below.
            target.ValuePathExists(string.Empty);
        }

        /// <summary>
        /// A test for ValuePathExists
        /// </summary>
        [TestMethod]
        public void ValuePathExistsReturnsTrueForExistingPathTest()
        {
            ISettings target = new XmlSettings(validFileName);
            // existingValuePath walks System, subsection1 and subsubsection0 and ends at value0.
            // ValuePathExists returns true here because the last segment names a value.
            Assert.IsTrue(target.ValuePathExists(existingValuePath), "The value path must exist");
        }

        /// <summary>
        /// A test for ValuePathExists
        /// </summary>
        [TestMethod]
        public void ValuePathExistsCaseSensitiveTest()
        {
            ISettings target = new XmlSettings(validFileName);
            // Upper-casing gives SYSTEM\SUBSECTION1\SUBSUBSECTION0\VALUE0, which must not be
            // found, so names are compared case-sensitively. In this example the match already
            // fails at the first segment.
            Assert.IsFalse(
                target.ValuePathExists(existingValuePath.ToUpper(CultureInfo.CurrentCulture)),
                "The value path in the upper case must not exist");
        }

        /// <summary>
        /// A test for ValuePathExists
        /// </summary>
        [TestMethod]
        public void ValuePathExistsReturnsFalseForNonexistentPathTest()
        {
            ISettings target = new XmlSettings(validFileName);
        
            // This path differs from existingValuePath only in subsubsection1, which is absent. A
            // missing intermediate section therefore yields false, not an exception.
            Assert.IsFalse(target.ValuePathExists(nonexistentValuePath), "The value path must not exist");
        }

        /// <summary>
        /// A test for ValuePathExists
        /// </summary>
        [TestMethod]
        public void ValuePathExistsIgnoresTrailingPathSeparatorTest()
        {
            ISettings target = new XmlSettings(validFileName);
            // The trailing backslash would leave an empty final segment. The lookup must disregard
            // it so that value0 is still found.
            Assert.IsTrue(
                target.ValuePathExists(existingValuePathWithTrailingSeparator),
                "The value path must exist even with a trailing path separator");
        }

        /// <summary>
        /// A test for SectionPathExists
        /// </summary>
        [TestMethod]
        [ExpectedException(typeof(ArgumentException), "An empty section path was specified")]
        public void SectionPathExistsThrowsOnEmptyPathTest()
        {
            ISettings target = new XmlSettings(validFileName);
            // SectionPathExists applies the same empty-path argument check as ValuePathExists.
            target.SectionPathExists(string.Empty);
        }

        /// <summary>
        /// A test for SectionPathExists
        /// </summary>
        [TestMethod]
        public void SectionPathExistsReturnsTrueForExistingPathTest()
        {
            ISettings target = new XmlSettings(validFileName);
            // existingSectionPath is the parent of value0, so the same chain ends at a section
            // here instead of a value.
            Assert.IsTrue(target.SectionPathExists(existingSectionPath), "The section path must exist");
        }

        /// <summary>
        /// A test for SectionPathExists
        /// </summary>
        [TestMethod]
        public void SectionPathExistsCaseSensitiveTest()
        {
            ISettings target = new XmlSettings(validFileName);
            // Case-sensitive matching holds for section paths too: the upper-cased SYSTEM segment
            // already fails to match.
            Assert.IsFalse(
                target.SectionPathExists(existingSectionPath.ToUpper(CultureInfo.CurrentCulture)),
                "The section path in the upper case must not exist");
        }

        /// <summary>
        /// A test for SectionPathExists
        /// </summary>
        [TestMethod]
        public void SectionPathExistsReturnsFalseForNonexistentPathTest()
        {
            ISettings target = new XmlSettings(validFileName);

            // subsubsection2 does not exist under subsection1, and the answer is false instead of
            // an exception, as it is for ValuePathExists.
            Assert.IsFalse(target.SectionPathExists(nonexistentSectionPath), "The section path must not exist");
        }

        /// <summary>
        /// A test for SectionPathExists
        /// </summary>
        [TestMethod]
        public void SectionPathExistsIgnoresTrailingPathSeparatorTest()
        {
            ISettings target = new XmlSettings(validFileName);
            // A trailing separator after a section name is disregarded, just as it is for value
            // paths.
            Assert.IsTrue(
                target.SectionPathExists(existingSectionPathWithTrailingSeparator),
                "The section path must exist even with a trailing path separator");
        }

        /// <summary>
        /// A test for HasValue(string)
        /// </summary>
        [TestMethod]
        [ExpectedException(typeof(ArgumentException), "An empty value path was specified")]
        public void HasValueThrowsOnEmptyPathTest()
        {
            ISettings target = new XmlSettings(validFileName);
            // HasValue checks its argument first, so an empty path gives ArgumentException and not
            // the not-found error tested next.
            target.HasValue(string.Empty);
        }

        /// <summary>
        /// A test for HasValue(string)
        /// </summary>
        [TestMethod]
        [ExpectedException(typeof(CrosscuttingConcernsException), "A nonexistent value path was specified")]
        public void HasValueThrowsOnNonexistentPathTest()
        {
            ISettings target = new XmlSettings(validFileName);
            // Unlike ValuePathExists, HasValue treats a missing path as an error and throws. A
            // caller unsure whether a path exists therefore asks ValuePathExists first.
            target.HasValue(nonexistentValuePath);
        }

        /// <summary>
        /// A test for HasValue(string)
        /// </summary>
        [TestMethod]
        public void HasValueReturnsTrueForExistingPathWithValueTest()
        {
            ISettings target = new XmlSettings(validFileName);
            // value0 exists and carries content, so HasValue is true.
            Assert.IsTrue(target.HasValue(existingValuePath), "The value must exist");
        }

        /// <summary>
        /// A test for HasValue(string)
        /// </summary>
        [TestMethod]
        public void HasValueReturnsFalseForExistingPathWithoutValueTest()
        {
            ISettings target = new XmlSettings(validFileName);

            // value3 exists as an element but holds no value, so HasValue is false. value1
            // differs: its content is an empty string, which Read<string> returns as string.Empty.
            Assert.IsFalse(target.HasValue(existingValuePathWithoutValue), "The value must not exist");
        }

        /// <summary>
        /// A test for IsConvertible
        /// </summary>
        [TestMethod]
        [ExpectedException(typeof(ArgumentException), "An empty value path was specified")]
        public void IsConvertibleThrowsOnEmptyPathTest()
        {
            ISettings target = new XmlSettings(validFileName);
            // The empty-path check happens before the target type is considered.
            target.IsConvertible(string.Empty, typeof(int));
        }

        /// <summary>
        /// A test for IsConvertible
        /// </summary>
        [TestMethod]
        [ExpectedException(typeof(CrosscuttingConcernsException), "A nonexistent value path was specified")]
        public void IsConvertibleThrowsOnNonexistentPathTest()
        {
            ISettings target = new XmlSettings(validFileName);
            // A missing path is an error here, as it is in HasValue, and not a false result.
            target.IsConvertible(nonexistentValuePath, typeof(int));
        }

        /// <summary>
        /// A test for IsConvertible
        /// </summary>
        [TestMethod]
        [ExpectedException(typeof(CrosscuttingConcernsException), "A value path without the associated value was specified")]
        public void IsConvertibleThrowsOnExistingPathWithoutValueTest()
        {
            ISettings target = new XmlSettings(validFileName);
            // A value element without content cannot be converted. IsConvertible throws here
            // instead of returning false, and Read<int> on the same path behaves the same way.
            target.IsConvertible(existingValuePathWithoutValue, typeof(int));
        }

        /// <summary>
        /// A test for IsConvertible
        /// </summary>
        [TestMethod]
        [ExpectedException(typeof(ArgumentNullException), "A type null reference was specified")]
        public void IsConvertibleThrowsOnTypeNullReferenceTest()
        {
            ISettings target = new XmlSettings(validFileName);
            // A null target type is rejected with ArgumentNullException, a separate exception type
            // from the path errors above.
            target.IsConvertible(existingValuePath, null);
        }

        /// <summary>
        /// A test for IsConvertible
        /// </summary>
        [TestMethod]
        public void IsConvertibleTest()
        {
            ISettings target = new XmlSettings(validFileName);
            // value0's content converts to string, but the same content does not convert to int,
            // as ReadThrowsOnUnconvertibleValueTest shows. The result therefore depends on the
            // requested type.
            bool isConvertible = target.IsConvertible(existingValuePath, typeof(string));
            Assert.IsTrue(isConvertible, "Unexpected result of IsConvertible");
        }

        /// <summary>
        /// A test for GetSection
        /// </summary>
        [TestMethod]
        [ExpectedException(typeof(ArgumentException), "An empty section path was specified")]
        public void GetSectionThrowsOnEmptyPathTest()
        {
            ISettings target = new XmlSettings(validFileName);
            // GetSection validates its path argument in the same way as the existence checks.
            target.GetSection(string.Empty);
        }

        /// <summary>
        /// A test for GetSection
        /// </summary>
        [TestMethod]
        [ExpectedException(typeof(CrosscuttingConcernsException), "A nonexistent section path was specified")]
        public void GetSectionThrowsOnNonexistentPathTest()
        {
            ISettings target = new XmlSettings(validFileName);
            // Unlike SectionPathExists, GetSection throws for a missing section instead of
            // returning null or false.
            target.GetSection(nonexistentSectionPath);
        }

        /// <summary>
        /// A test for GetSection
        /// </summary>
        [TestMethod]
        public void GetSectionReturnsValidSectionTest()
        {
            ISettings target = new XmlSettings(validFileName);
            // A section that is found comes back as a non-null object.
            Assert.IsNotNull(target.GetSection(existingSectionPath), "The returned section must not be null");
        }

        /// <summary>
        /// A test for GetSection
        /// </summary>
        [TestMethod]
        public void GetSectionIgnoresTrailingPathSeparatorTest()
        {
            ISettings target = new XmlSettings(validFileName);
            // The trailing separator is disregarded before lookup, as it is in SectionPathExists.
            Assert.IsNotNull(
                target.GetSection(existingSectionPathWithTrailingSeparator),
                "The returned section must not be null even with a trailing path separator");
        }

        /// <summary>
        /// A test for Read(string)
        /// </summary>
        [TestMethod]
        [ExpectedException(typeof(ArgumentException), "An empty value path was specified")]
        public void ReadThrowsOnEmptyPathTest()
        {
            ISettings target = new XmlSettings(validFileName);
            // Read<T> applies the same argument check before any lookup or conversion.
            target.Read<int>(string.Empty);
        }

        /// <summary>
        /// A test for Read(string)
        /// </summary>
        [TestMethod]
        [ExpectedException(typeof(CrosscuttingConcernsException), "A nonexistent value path was specified")]
        public void ReadThrowsOnNonexistentPathTest()
        {
            ISettings target = new XmlSettings(validFileName);
            // The single-argument Read has no fallback value, so a missing path throws.
            target.Read<int>(nonexistentValuePath);
        }

        /// <summary>
        /// A test for Read(string)
        /// </summary>
        [TestMethod]
        [ExpectedException(typeof(CrosscuttingConcernsException), "A value path without the associated value was specified")]
        public void ReadThrowsOnExistingPathWithoutValueTest()
        {
            ISettings target = new XmlSettings(validFileName);
            // A value element that exists but holds no value also throws, with the same exception
            // type as a missing path.
            target.Read<int>(existingValuePathWithoutValue);
        }

        /// <summary>
        /// A test for Read(string)
        /// </summary>
        [TestMethod]
        [ExpectedException(typeof(CrosscuttingConcernsException), "An unconvertible value was specified")]
        public void ReadThrowsOnUnconvertibleValueTest()
        {
            ISettings target = new XmlSettings(validFileName);
            // value0's content is not an integer, so converting it to int fails. The failure
            // surfaces as CrosscuttingConcernsException and not as a format exception.
            target.Read<int>(existingValuePath);
        }

        /// <summary>
        /// A test for Read(string)
        /// </summary>
        [TestMethod]
        public void ReadReadsIntegerTest()
        {
            ISettings target = new XmlSettings(validFileName);

            // value2 holds text that converts to the int 256. The assertion compares the converted
            // number with integerValue, not the raw text.
            Assert.AreEqual(
                integerValue,
                target.Read<int>(existingIntegerValuePath),
                "The read value must be equal to the predefined one");
        }

        /// <summary>
        /// A test for Read(string)
        /// </summary>
        [TestMethod]
        public void ReadEmtyStringTest()
        {
            ISettings target = new XmlSettings(validFileName);

            // value1's empty-string content counts as a value: Read<string> returns string.Empty,
            // whereas reading value3 throws.
            Assert.AreEqual(
                string.Empty,
                target.Read<string>(existingValueEmptyStringContentPath),
                "The read value must be equal to the predefined one");
        }

        /// <summary>
        /// A test for Read(String, T)
        /// </summary>
        [TestMethod]
        [ExpectedException(typeof(ArgumentException), "An empty value path was specified")]
        public void ReadOverloadThrowsOnEmptyPathTest()
        {
            ISettings target = new XmlSettings(validFileName);
            // The overload with a default still rejects an empty path. The default stands in only
            // for a missing value, never for a bad argument.
            target.Read(string.Empty, int.MinValue);
        }

        /// <summary>
        /// A test for Read(String, T)
        /// </summary>
        [TestMethod]
        public void ReadOverloadOnNonexistentPathTest()
        {
            ISettings target = new XmlSettings(validFileName);

            // With a default supplied, a missing path does not throw. This call only has to
            // complete.
            target.Read(nonexistentValuePath, int.MinValue);

            // When the value exists, the stored 256 is returned and the default int.MinValue is
            // ignored.
            Assert.AreEqual(
                integerValue,
                target.Read(existingIntegerValuePath, int.MinValue),
                "The read value must be equal to the predefined one");
        }

        /// <summary>
        /// A test for Read(String, T)
        /// </summary>
        [TestMethod]
        public void ReadOverloadReadsIntegerTest()
        {
            ISettings target = new XmlSettings(validFileName);

            // Using int.MaxValue as the default makes the check strict: returning the default
            // instead of the stored 256 would fail the assertion.
            Assert.AreEqual(
                integerValue,
                target.Read(existingIntegerValuePath, int.MaxValue),
                "The read value must be equal to the predefined one");
        }

        /// <summary>
        /// A test for Write(string, T)
        /// </summary>
        [TestMethod]
        [ExpectedException(typeof(ArgumentException), "An empty value path was specified")]
        public void WriteThrowsOnEmptyPathTest()
        {
            ISettings target = new XmlSettings(validFileName);
            // Write checks for an empty path before anything else.
            target.Write(string.Empty, int.MinValue);
        }

        /// <summary>
        /// A test for Write(string, T)
        /// </summary>
        [TestMethod]
        [ExpectedException(typeof(CrosscuttingConcernsException), "A nonexistent value path was specified")]
        public void WriteThrowsOnNonexistentPathTest()
        {
            ISettings target = new XmlSettings(validFileName);
            // Write never creates a missing value. Writing to a path that does not exist throws
            // instead.
            target.Write(nonexistentValuePath, int.MinValue);
        }

        /// <summary>
        /// A test for Write(string, T)
        /// </summary>
        [TestMethod]
        public void WriteWritesIntegerTest()
        {
            ISettings target = new XmlSettings(validFileName);
            // The test passes as long as Write accepts an int for an existing value path. The 256
            // written equals what value2 already holds.
            target.Write(existingIntegerValuePath, integerValue);            
        }

        /// <summary>
        /// A test for Save
        /// </summary>
        [TestMethod]
        public void SaveTest()
        {
            // Arrange
            File.Copy(validFileName, validTempFileName, true);
            // The copy overwrites any file left by an earlier run, so File.Copy does not fail on
            // an existing target. Construction then loads the copy into memory.
            ISettings settings = new XmlSettings(validTempFileName);
            // Deleting the file after loading shows that Save writes the in-memory document out in
            // full. It does not need the original file on disk.
            File.Delete(validTempFileName);

            // Act/Assert
            settings.Save();
            // Save wrote to the path the settings were loaded from, so the deleted file is back.
            Assert.IsTrue(File.Exists(validTempFileName), "The temp file must exist");
        }

        /// <summary>
        /// A test for Save
        /// </summary>
        [TestMethod]
        [ExpectedException(typeof(CrosscuttingConcernsException), "The settings file became read-only")]
        [Ignore("A read-only file stops a save only on Windows or for a user other than root; CI runs as root")]
        public void SaveThrowsOnReadonlyFileTest()
        {
            // Arrange
            File.Copy(validFileName, validReadonlyTempFileName, true);
            // The read-only attribute is set before loading. Construction still succeeds, because
            // loading only reads the file.
            File.SetAttributes(validReadonlyTempFileName, FileAttributes.ReadOnly);
            // Only Save fails here: writing to the read-only file is reported as
            // CrosscuttingConcernsException.
            ISettings target = new XmlSettings(validReadonlyTempFileName);

            // Act/Assert
            target.Save();
        }
        #endregion Tests
    } // XmlSettingsTest
}
