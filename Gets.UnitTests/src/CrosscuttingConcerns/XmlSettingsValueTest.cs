/*
 * Exercises a settings value that wraps one XML element: a name attribute holds the key and the
 * element text holds either a single value or a space-separated list. Each test builds an element,
 * wraps it through the accessor and calls one member through the ISettingsValue interface. The
 * tests split into constructor validation, type support, strict reads that throw, lenient reads
 * that fall back to a default, writes checked against elements built with LINQ to XML, and list
 * and enumeration parsing. Fixtures are rebuilt before every test, so a test that writes into an
 * element cannot affect another.
 */
#region Using Directives

using System;
using System.Globalization;
using System.Xml.Linq;

using Microsoft.VisualStudio.TestTools.UnitTesting;

using Gets.CrosscuttingConcerns;
using Gets.UnitTests.CrosscuttingConcerns.Mocks;

#endregion

namespace Gets.UnitTests.CrosscuttingConcerns
{
	/// <summary>
	/// Every test goes through the ISettingsValue interface, so these tests cover the interface
	/// members rather than accessor-only members.
	/// </summary>
	[TestClass()]
	public class XmlSettingsValueTest
	{
		#region Test Data

		/// <summary>
		/// The constructor compares the element name with TagValue, so any other element name is
		/// enough to make it fail.
		/// </summary>
		private const string invalidElementName = "InvalidName";

		/// <summary>
		/// These constants serve both as the text placed in the fixture elements and as the values
		/// expected back from Read, so changing one changes both sides of each check.
		/// </summary>
		private const bool booleanValue = true;
		private const int integerValue = 123;
		private const double doubleValue = 123.456;
		/// <summary>
		/// List texts use single spaces between items, which is the separator ReadValues is
		/// expected to split on and WriteValues to produce.
		/// </summary>
		private const string someIntegerArray = "1 2 3 4 5";
		private const string someFloatArray = "1.25 2.25";
		private const string someDoubleArray = "123.156 789.101";
		private const string someStringArray = "Hart1 ZeroButton2";
		private const string stringValue = "some string value";

		private const string emptyValueName = "emptyValue";
		/// <summary>
		/// Holds the same numbers as someIntegerArray, so the text WriteValues produces from it can
		/// be compared with the text of integerArrayElement.
		/// </summary>
		private readonly int[] intArray = new[] { 1, 2, 3, 4, 5 };

		private const string booleanValueName = "booleanValue";
		private const string integerValueName = "integerValue";
		private const string doubleValueName = "doubleValue";
		private const string stringValueName = "stringValue";
		private const string integerArrayName = "integerArray";
		private const string floatArrayName = "floatArray";
		private const string doubleArrayName = "doubleArray";
		private const string stringArrayName = "stringArray";

		private const string enumName = "enumValue";

		/// <summary>
		/// One element per kind of stored value; Init rebuilds all of them before each test.
		/// </summary>
		private XElement emptyValueElement;
		private XElement booleanValueElement;
		private XElement integerValueElement;
		private XElement doubleValueElement;
		private XElement stringValueElement;
		private XElement integerArrayElement;
		private XElement integerArrayElementForWriteValues;
		private XElement floatArrayElement;
		private XElement doubleArrayElement;
		private XElement stringArrayElement;

		/// <summary>
		/// Returns a new element with the name attribute but no text each time, so a write test
		/// gets its own target and HasValue reports false for it.
		/// </summary>
		private static XElement createEmptyElement()
		{
			return new XElement(XmlSettingsValue_Accessor.TagValue, new XAttribute(XmlSettingsValue_Accessor.TagName,
			                                                                       emptyValueName));
		}
		
		#endregion

		#region Initialization

		/// <summary>
		/// Runs before every test, so each test starts from unmodified elements even if an earlier
		/// test wrote into its own.
		/// </summary>
		[TestInitialize()]
		public void Init()
		{
			emptyValueElement = createEmptyElement();

			booleanValueElement = new XElement(XmlSettingsValue_Accessor.TagValue, new XAttribute(XmlSettingsValue_Accessor.TagName,
			   booleanValueName));
			// XElement.SetValue writes a bool in XML form, giving the text "true".
			booleanValueElement.SetValue(booleanValue);

			integerValueElement = new XElement(XmlSettingsValue_Accessor.TagValue, new XAttribute(XmlSettingsValue_Accessor.TagName,
			  integerValueName));
			integerValueElement.SetValue(integerValue);

			doubleValueElement = new XElement(XmlSettingsValue_Accessor.TagValue, new XAttribute(XmlSettingsValue_Accessor.TagName,
			  doubleValueName));
			// The double is formatted with the component's own culture, so the text matches what
			// its Read parses and what its Write produces; with another culture the decimal
			// separator could differ.
			doubleValueElement.SetValue(doubleValue.ToString(XmlSettingsValue_Accessor.xmlSettingsCulture));

			stringValueElement = new XElement(XmlSettingsValue_Accessor.TagValue, new XAttribute(XmlSettingsValue_Accessor.TagName,
			   stringValueName));
			stringValueElement.SetValue(stringValue);

			integerArrayElement = new XElement(XmlSettingsValue_Accessor.TagValue, new XAttribute(XmlSettingsValue_Accessor.TagName,
				integerArrayName));
			integerArrayElement.SetValue(someIntegerArray);

			floatArrayElement = new XElement(XmlSettingsValue_Accessor.TagValue, new XAttribute(XmlSettingsValue_Accessor.TagName,
				floatArrayName));
			floatArrayElement.SetValue(someFloatArray);

			doubleArrayElement = new XElement(XmlSettingsValue_Accessor.TagValue, new XAttribute(XmlSettingsValue_Accessor.TagName,
				doubleArrayName));
			doubleArrayElement.SetValue(someDoubleArray);

			stringArrayElement = new XElement(XmlSettingsValue_Accessor.TagValue, new XAttribute(XmlSettingsValue_Accessor.TagName,
				stringArrayName));
			stringArrayElement.SetValue(someStringArray);

			integerArrayElementForWriteValues = new XElement(XmlSettingsValue_Accessor.TagValue, new XAttribute(XmlSettingsValue_Accessor.TagName,
				integerArrayName));
			// SetValue is given the whole array object here rather than a joined string.
			integerArrayElementForWriteValues.SetValue(intArray);
		}

		#endregion

		[TestMethod()]
		[ExpectedException(typeof(ArgumentNullException), "A null reference was specified")]
		[System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1804:RemoveUnusedLocals", MessageId = "target")]
		public void XmlSettingsValueThrowsOnNullReferenceTest()
		{
			// A null element is rejected by the constructor itself, before any member can be
			// called.
			ISettingsValue target = new XmlSettingsValue_Accessor(null);
		}

		[TestMethod()]
		[ExpectedException(typeof(CrosscuttingConcernsException), "An element with an invalid name was specified")]
		[System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1804:RemoveUnusedLocals", MessageId = "target")]
		public void XmlSettingsValueThrowsOnInvalidNameTest()
		{
			// Fails the first constructor check: the element name is not TagValue.
			XElement xElement = new XElement(invalidElementName);

			ISettingsValue target = new XmlSettingsValue_Accessor(xElement);
		}

		[TestMethod()]
		[ExpectedException(typeof(CrosscuttingConcernsException), "An element without the name attribute was specified")]
		[System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1804:RemoveUnusedLocals", MessageId = "target")]
		public void XmlSettingsValueThrowsOnAbsentNameAttributeTest()
		{
			// The element name is correct but there is no name attribute, so the constructor fails
			// at its second check.
			XElement xElement = new XElement(XmlSettingsValue_Accessor.TagValue);

			ISettingsValue target = new XmlSettingsValue_Accessor(xElement);
		}

		[TestMethod()]
		[ExpectedException(typeof(CrosscuttingConcernsException), "An element with an empty name attribute was specified")]
		[System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1804:RemoveUnusedLocals", MessageId = "target")]
		public void XmlSettingsValueThrowsOnEmptyNameAttributeTest()
		{
			// The name attribute exists but is empty; the constructor treats that the same as a
			// missing name.
			XElement xElement = new XElement(XmlSettingsValue_Accessor.TagValue, new XAttribute(XmlSettingsValue_Accessor.TagName,
				String.Empty));

			ISettingsValue target = new XmlSettingsValue_Accessor(xElement);
		}

		[TestMethod()]
		public void NameReturnsValidNameTest()
		{
			ISettingsValue target = new XmlSettingsValue_Accessor(emptyValueElement);

			// Name gives back the text of the name attribute as it was set by createEmptyElement.
			Assert.AreEqual(emptyValueName, target.Name, "The value name does not match");
		}

		[TestMethod()]
		public void HasValueReturnsFalseTest()
		{
			ISettingsValue target = new XmlSettingsValue_Accessor(emptyValueElement);

			// An element with no text has no value, even though its name is valid.
			Assert.IsFalse(target.HasValue, "There must not be a value");
		}

		[TestMethod()]
		public void HasValueReturnsTrueTest()
		{
			ISettingsValue target = new XmlSettingsValue_Accessor(booleanValueElement);

			Assert.IsTrue(target.HasValue, "There must be a value");
		}

		[TestMethod()]
		[ExpectedException(typeof(ArgumentNullException), "A null reference was specified")]
		public void IsSupportedThrowsOnNullReferenceTest()
		{
			ISettingsValue target = new XmlSettingsValue_Accessor(emptyValueElement);
			// IsSupported rejects a null type with ArgumentNullException instead of returning
			// false.
			target.IsSupported(null);
		}

		[TestMethod()]
		public void IsSupportedReturnsTrueForBooleanTest()
		{
			ISettingsValue target = new XmlSettingsValue_Accessor(emptyValueElement);
			// bool, int, double and string are the single-value types the following tests require
			// IsSupported to accept.
			Assert.IsTrue(target.IsSupported(typeof(bool)), typeof(bool).ToString() + " type must be supported");
		}

		[TestMethod()]
		public void IsSupportedReturnsTrueForIntegerTest()
		{
			ISettingsValue target = new XmlSettingsValue_Accessor(emptyValueElement);
			Assert.IsTrue(target.IsSupported(typeof(int)), typeof(int).ToString() + " type must be supported");
		}

		[TestMethod()]
		public void IsSupportedReturnsTrueForDoubleTest()
		{
			ISettingsValue target = new XmlSettingsValue_Accessor(emptyValueElement);
			Assert.IsTrue(target.IsSupported(typeof(double)), typeof(double).ToString() + " type must be supported");
		}

		[TestMethod()]
		public void IsSupportedReturnsTrueForStringTest()
		{
			ISettingsValue target = new XmlSettingsValue_Accessor(emptyValueElement);
			Assert.IsTrue(target.IsSupported(typeof(string)), typeof(string).ToString() + " type must be supported");
		}

		[TestMethod()]
		public void IsSupportedReturnsFalseForWrongTypeTest()
		{
			ISettingsValue target = new XmlSettingsValue_Accessor(emptyValueElement);
			// Array types are not supported as a single value; lists are handled through
			// ReadValues and WriteValues instead.
			Assert.IsFalse(target.IsSupported(typeof(Array)), typeof(Array).ToString() + " type must not be supported");
		}

		[TestMethod()]
		[ExpectedException(typeof(CrosscuttingConcernsException), "An empty value was specified")]
		public void IsConvertibleThrowsOnEmptyValueTest()
		{
			ISettingsValue target = new XmlSettingsValue_Accessor(emptyValueElement);
			// Asking whether an empty value converts throws instead of returning false, so callers
			// need HasValue first.
			target.IsSingleValueOf(typeof(bool));
		}

		[TestMethod()]
		[ExpectedException(typeof(ArgumentNullException), "A null reference was specified")]
		public void IsConvertibleThrowsOnNullReferenceTest()
		{
			ISettingsValue target = new XmlSettingsValue_Accessor(booleanValueElement);
			target.IsSingleValueOf(null);
		}

		[TestMethod()]
		public void IsConvertibleReturnsTrueForBooleanTest()
		{
			ISettingsValue target = new XmlSettingsValue_Accessor(booleanValueElement);
			Assert.IsTrue(target.IsSingleValueOf(typeof(bool)), "The boolean value must be convertible to " + typeof(bool));
		}

		[TestMethod()]
		public void IsConvertibleReturnsTrueForIntegerTest()
		{
			ISettingsValue target = new XmlSettingsValue_Accessor(integerValueElement);
			Assert.IsTrue(target.IsSingleValueOf(typeof(int)), "The integer value must be convertible to " + typeof(int));
		}

		[TestMethod()]
		public void IsConvertibleReturnsTrueForDoubleTest()
		{
			ISettingsValue target = new XmlSettingsValue_Accessor(doubleValueElement);
			Assert.IsTrue(target.IsSingleValueOf(typeof(double)), "The double value must be convertible to " + typeof(double));
		}

		[TestMethod()]
		public void IsConvertibleReturnsTrueForStringTest()
		{
			ISettingsValue target = new XmlSettingsValue_Accessor(stringValueElement);
			Assert.IsTrue(target.IsSingleValueOf(typeof(string)), "The string value must be convertible to " + typeof(string));
		}

		[TestMethod()]
		public void IsConvertibleReturnsFalseForWrongTypeTest()
		{
			ISettingsValue target = new XmlSettingsValue_Accessor(booleanValueElement);
			// An unsupported target type makes IsSingleValueOf return false, while Read of the
			// same type throws (see ReadThrowsOnNonSupportedValueTest).
			Assert.IsFalse(target.IsSingleValueOf(typeof(Object)), "The boolean value must not be convertible to " + typeof(Object));
		}

		[TestMethod()]
		public void IsConvertibleReturnsFalseForMismatchedTypeTest()
		{
			ISettingsValue target = new XmlSettingsValue_Accessor(booleanValueElement);
			// The text "true" cannot be parsed as an int, so the check reports false rather than
			// throwing.
			Assert.IsFalse(target.IsSingleValueOf(typeof(int)), "The boolean value must not be convertible to " + typeof(int));
		}

		[TestMethod()]
		public void IsConvertibleReturnsFalseForValueOverflowTest()
		{
			XElement xElement = new XElement(XmlSettingsValue_Accessor.TagValue, new XAttribute(XmlSettingsValue_Accessor.TagName,
				integerValueName));
			// uint.MaxValue is 4294967295, above int.MaxValue of 2147483647, so the text is a
			// well-formed number that still cannot fit in an int.
			xElement.SetValue(UInt32.MaxValue);

			ISettingsValue target = new XmlSettingsValue_Accessor(xElement);
			// Overflow must be reported as not convertible instead of escaping as an
			// OverflowException.
			Assert.IsFalse(target.IsSingleValueOf(typeof(int)),
			  "The uint.MaxValue value must not be convertible to " + typeof(int));
		}

		[TestMethod()]
		[ExpectedException(typeof(CrosscuttingConcernsException), "An empty value was specified")]
		public void ReadThrowsOnEmptyValueTest()
		{
			ISettingsValue target = new XmlSettingsValue_Accessor(emptyValueElement);
			// Read<T> without a default is strict: an empty value throws
			// CrosscuttingConcernsException.
			target.Read<int>();
		}

		[TestMethod()]
		[ExpectedException(typeof(CrosscuttingConcernsException), "A non-convertible value was specified")]
		public void ReadThrowsOnNonconvertibleValueTest()
		{
			ISettingsValue target = new XmlSettingsValue_Accessor(booleanValueElement);
			// Conversion failure in the strict Read also surfaces as
			// CrosscuttingConcernsException, here because "true" is not an int.
			target.Read<int>();
		}

		[TestMethod()]
		[ExpectedException(typeof(CrosscuttingConcernsException), "A non-supported value was specified")]
		public void ReadThrowsOnNonSupportedValueTest()
		{
			ISettingsValue target = new XmlSettingsValue_Accessor(booleanValueElement);
			// object is not a supported type, so the strict Read throws before attempting any
			// conversion.
			target.Read<object>();
		}

		[TestMethod()]
		public void ReadReadsBooleanTest()
		{
			ISettingsValue target = new XmlSettingsValue_Accessor(booleanValueElement);
			bool value = target.Read<bool>();
			Assert.AreEqual(booleanValue, value, "The boolean value must be equal to the initial value");
		}

		[TestMethod()]
		public void ReadReadsIntegerTest()
		{
			ISettingsValue target = new XmlSettingsValue_Accessor(integerValueElement);
			int value = target.Read<int>();
			Assert.AreEqual(integerValue, value, "The integer value must be equal to the initial value");
		}

		[TestMethod()]
		public void ReadReadsDoubleTest()
		{
			ISettingsValue target = new XmlSettingsValue_Accessor(doubleValueElement);
			double value = target.Read<double>();
			// Exact equality holds because the text was written with the culture the component
			// parses with, so 123.456 round-trips to the same double.
			Assert.AreEqual(doubleValue, value, "The double value must be equal to the initial value");
		}

		[TestMethod()]
		public void ReadReadsStringTest()
		{
			ISettingsValue target = new XmlSettingsValue_Accessor(stringValueElement);
			string value = target.Read<string>();
			Assert.AreEqual(stringValue, value, "The string value must be equal to the initial value");
		}

		[TestMethod()]
		public void ReadOverloadReturnsDefaultBooleanOnAbsentValueTest()
		{
			ISettingsValue target = new XmlSettingsValue_Accessor(emptyValueElement);

			bool defaultValue = true;
			// Read with a default is lenient: it returns the default when the element has no text.
			bool value = target.Read(defaultValue);
			Assert.AreEqual(defaultValue, value, "The boolean value must be equal to the default value");
		}

		[TestMethod()]
		public void ReadOverloadReturnsDefaultBooleanOnNonconvertibleValueTest()
		{
			ISettingsValue target = new XmlSettingsValue_Accessor(stringValueElement);

			bool defaultValue = true;
			// "some string value" cannot be parsed as bool, so the default comes back instead of
			// an exception.
			bool value = target.Read(defaultValue);
			Assert.AreEqual(defaultValue, value, "The boolean value must be equal to the default value");
		}

		[TestMethod()]
		public void ReadOverloadReturnsDefaultIntegerOnAbsentValueTest()
		{
			ISettingsValue target = new XmlSettingsValue_Accessor(emptyValueElement);

			int defaultValue = integerValue;
			int value = target.Read(defaultValue);
			Assert.AreEqual(defaultValue, value, "The integer value must be equal to the default value");
		}

		[TestMethod()]
		public void ReadOverloadReturnsDefaultIntegerOnNonconvertibleValueTest()
		{
			ISettingsValue target = new XmlSettingsValue_Accessor(booleanValueElement);

			int defaultValue = integerValue;
			// "true" is not an int, so the supplied default 123 is returned.
			int value = target.Read(defaultValue);
			Assert.AreEqual(defaultValue, value, "The integer value must be equal to the default value");
		}

		[TestMethod()]
		public void ReadOverloadReturnsDefaultDoubleOnAbsentValueTest()
		{
			ISettingsValue target = new XmlSettingsValue_Accessor(emptyValueElement);

			double defaultValue = doubleValue;
			double value = target.Read(defaultValue);
			Assert.AreEqual(defaultValue, value, "The double value must be equal to the default value");
		}

		[TestMethod()]
		public void ReadOverloadReturnsDefaultDoubleOnNonconvertibleValueTest()
		{
			ISettingsValue target = new XmlSettingsValue_Accessor(booleanValueElement);

			double defaultValue = doubleValue;
			double value = target.Read(defaultValue);
			Assert.AreEqual(defaultValue, value, "The double value must be equal to the default value");
		}

		[TestMethod()]
		public void ReadOverloadReturnsDefaultStringOnAbsentValueTest()
		{
			ISettingsValue target = new XmlSettingsValue_Accessor(emptyValueElement);

			string defaultValue = stringValue;
			// For an empty element even a string read falls back to the default, so empty text is
			// not returned as an empty string.
			string value = target.Read(defaultValue);
			Assert.AreEqual(defaultValue, value, "The string value must be equal to the default value");
		}

		[TestMethod()]
		public void ReadOverloadDoesNotReturnDefaultStringOnNonconvertibleValueTest()
		{
			ISettingsValue target = new XmlSettingsValue_Accessor(booleanValueElement);

			string defaultValue = stringValue;
			// Any stored text converts to string, so the default is not used and the stored text
			// is returned instead.
			string value = target.Read(defaultValue);
			Assert.AreNotEqual(defaultValue, value, "The string value must not be equal to the default value");
		}

		[TestMethod()]
		[ExpectedException(typeof(ArgumentNullException), "A null reference was specified")]
		public void WriteThrowsOnNullReferenceTest()
		{
			ISettingsValue target = new XmlSettingsValue_Accessor(emptyValueElement);
			// Writing a null value throws ArgumentNullException and leaves the element unchanged.
			target.Write<string>(null);
		}

		[TestMethod()]
		[ExpectedException(typeof(CrosscuttingConcernsException), "An unsupported type was specified")]
		public void WriteThrowsOnUnsupportedTypeTest()
		{
			ISettingsValue target = new XmlSettingsValue_Accessor(emptyValueElement);
			// An array is not an accepted single-value type for Write, so it fails with
			// CrosscuttingConcernsException; lists go through WriteValues.
			target.Write<int[]>(new int[0]);
		}

		[TestMethod()]
		public void WriteWritesBooleanTest()
		{
			XElement element = createEmptyElement();

			ISettingsValue target = new XmlSettingsValue_Accessor(element);
			target.Write<bool>(true);

			// Both texts are lower-cased because the fixture holds the XML form "true" while the
			// component's written casing is not required by this test; only the word must match.
			Assert.AreEqual(booleanValueElement.Value.ToLower(CultureInfo.CurrentCulture),
			  element.Value.ToLower(CultureInfo.CurrentCulture),
			  "The element's value must be equal to the boolean element value");
		}

		[TestMethod()]
		public void WriteWritesIntegerTest()
		{
			XElement element = createEmptyElement();

			ISettingsValue target = new XmlSettingsValue_Accessor(element);
			target.Write<int>(integerValue);

			// The written text must be identical to what XElement.SetValue produces for 123, so
			// the two elements are interchangeable.
			Assert.AreEqual(integerValueElement.Value, element.Value, "The element's value must be equal to the integer element value");
		}

		[TestMethod()]
		public void WriteWritesDoubleTest()
		{
			XElement element = createEmptyElement();

			ISettingsValue target = new XmlSettingsValue_Accessor(element);
			target.Write<double>(doubleValue);

			// Write is expected to format with the same culture used to build doubleValueElement,
			// so the texts match exactly.
			Assert.AreEqual(doubleValueElement.Value, element.Value, "The element's value must be equal to the double element value");
		}

		[TestMethod()]
		public void WriteWritesStringTest()
		{
			XElement element = createEmptyElement();

			ISettingsValue target = new XmlSettingsValue_Accessor(element);
			target.Write<string>(stringValue);

			Assert.AreEqual(stringValueElement.Value, element.Value, "The element's value must be equal to the string element value");
		}

		[TestMethod()]
		public void ReadValuesIntegerArrayTest()
		{
			ISettingsValue target = new XmlSettingsValue_Accessor(integerArrayElement);
			int[] iArr = new int[] { 1, 2, 3, 4, 5 };
			// The text "1 2 3 4 5" is split on spaces and each item is converted separately,
			// giving five ints in their original order.
			int[] resultArr = target.ReadValues<int>();
			CollectionAssert.AreEqual(iArr, resultArr, "The collections must be equal");
		}

		[TestMethod()]
		public void ReadValuesFloatArrayTest()
		{
			ISettingsValue target = new XmlSettingsValue_Accessor(floatArrayElement);
			// 1.25 and 2.25 are exact in binary floating point, so comparing parsed floats for
			// equality is reliable.
			float[] resultFloatArr, floatArr = new float[] { 1.25f, 2.25f };
			resultFloatArr = target.ReadValues<float>();
			CollectionAssert.AreEqual(floatArr, resultFloatArr, "The collections must be equal");
		}

		[TestMethod()]
		public void ReadValuesStringArrayTest()
		{
			ISettingsValue target = new XmlSettingsValue_Accessor(stringArrayElement);
			string[] resultStringArr, stringArr = new string[] { "Hart1", "ZeroButton2" };
			// String items are split on spaces only, so "Hart1 ZeroButton2" yields two items with
			// their text unchanged.
			resultStringArr = target.ReadValues<string>();
			CollectionAssert.AreEqual(stringArr, resultStringArr, "The collections must be equal");
		}

		[TestMethod()]
		public void ReadValuesDoubleArrayTest()
		{
			ISettingsValue target = new XmlSettingsValue_Accessor(doubleArrayElement);
			double[] resultDoubleArr, doubleArr = new double[] { 123.156, 789.101 };
			resultDoubleArr = target.ReadValues<double>();
			CollectionAssert.AreEqual(doubleArr, resultDoubleArr, "The collections must be equal");
		}

		[TestMethod()]
		[ExpectedException(typeof(CrosscuttingConcernsException), "A non-convertible values were specified")]
		public void ReadValuesThrowsOnNonconvertibleValuesTest()
		{
			ISettingsValue target = new XmlSettingsValue_Accessor(doubleArrayElement);
			// The first item "123.156" is not an int, so the whole list read throws instead of
			// returning a partial array.
			target.ReadValues<int>();
		}

		[TestMethod()]
		public void IsSupportedReturnsFalseForArrayTest()
		{
			ISettingsValue target = new XmlSettingsValue_Accessor(emptyValueElement);
			// A generic interface type is also reported as not supported.
			Assert.IsFalse(target.IsSupported(typeof(IEquatable<int>)), "IEquatable<int> type must not be supported");
		}

		[TestMethod()]
		public void WriteValuesWritesIntegerArrayTest()
		{
			XElement element = createEmptyElement();
			
			ISettingsValue target = new XmlSettingsValue_Accessor(element);
			// WriteValues joins the items with single spaces, so writing {1,2,3,4,5} must produce
			// the text "1 2 3 4 5".
			target.WriteValues<int>(intArray);

			Assert.AreEqual(integerArrayElement.Value, element.Value, "The element's value must be equal to the integer element value");

		}

		[TestMethod()]
		public void IsArrayReturnsFalseForValueOverflowTest()
		{
			XElement xElement = new XElement(XmlSettingsValue_Accessor.TagValue, new XAttribute(XmlSettingsValue_Accessor.TagName,
				integerArrayName));
			// Both items are well-formed numbers larger than int.MaxValue, so every item overflows
			// an int.
			string someArrayForOverflow = "45456578954 98989559598";
			xElement.SetValue(someArrayForOverflow);
			
			ISettingsValue target = new XmlSettingsValue_Accessor(xElement);

			// IsArrayOf reports an overflowing item as false instead of throwing.
			Assert.IsFalse(target.IsArrayOf(typeof(int)), "The uint.MaxValue value must not be convertible to " + typeof(int));
		}

		[TestMethod()]
		public void IsArrayReturnsFalseForValueFormatExceptionTest()
		{
			XElement xElement = new XElement(XmlSettingsValue_Accessor.TagValue, new XAttribute(XmlSettingsValue_Accessor.TagName,
				integerArrayName));
			string someArrayForFormatException = "true false false";
			// Boolean words cannot be parsed as int, so this input exercises the format-failure
			// path rather than overflow.
			xElement.SetValue(someArrayForFormatException);

			ISettingsValue target = new XmlSettingsValue_Accessor(xElement);

			Assert.IsFalse(target.IsArrayOf(typeof(int)), "The someArrayForFormatException { true false false } value must not be convertible to " + typeof(int));
		}

		[TestMethod()]
		public void IsArrayOfCorrectWork()
		{
			XElement xElement = new XElement(XmlSettingsValue_Accessor.TagValue, new XAttribute(XmlSettingsValue_Accessor.TagName,
				integerArrayName));
			string someArrayForFormatException = someIntegerArray;
			xElement.SetValue(someArrayForFormatException);

			ISettingsValue target = new XmlSettingsValue_Accessor(xElement);

			// Every item of "1 2 3 4 5" parses as an int, so the check succeeds.
			Assert.IsTrue(target.IsArrayOf(typeof(int)), "The someArrayForFormatException { true false false } value must not be convertible to " + typeof(int));
		}

		[TestMethod]
		[Description("Read reads string enum")]
		public void SettingsValueReadStringEnumTest()
		{
			XElement xElement = new XElement(XmlSettingsValue_Accessor.TagValue, new XAttribute(XmlSettingsValue_Accessor.TagName,
				"EnumValue"));
			// An enumeration is read by its member name, here "Free".
			xElement.SetValue("Free");

			ISettingsValue target = new XmlSettingsValue_Accessor(xElement);
			SimpleEnumMock expectedValue = SimpleEnumMock.Free;
			SimpleEnumMock actualValue = target.Read<SimpleEnumMock>();

			// IsSingleValueOf also accepts enumeration types when the text names a member.
			Assert.IsTrue(target.IsSingleValueOf(typeof(SimpleEnumMock)));
			Assert.AreEqual(expectedValue, actualValue);
		}

		[TestMethod]
		[Description("Read throws on unknown enum item")]
		[ExpectedException(typeof(CrosscuttingConcernsException), "Current value not contains in the Enum")]
		public void SettingsValueReadThrowsOnUnknownEnumItemTest()
		{
			XElement xElement = new XElement(XmlSettingsValue_Accessor.TagValue, new XAttribute(XmlSettingsValue_Accessor.TagName,
				"EnumValue"));
			// "Six" is not accepted as a member name, so the strict Read throws rather than
			// returning a default member.
			xElement.SetValue("Six");

			ISettingsValue target = new XmlSettingsValue_Accessor(xElement);
			target.Read<SimpleEnumMock>();
		}

		[TestMethod]
		[Description("Read reads integer enum")]
		public void SettingsValueReadIntegerEnumTest()
		{
			XElement xElement = new XElement(XmlSettingsValue_Accessor.TagValue, new XAttribute(XmlSettingsValue_Accessor.TagName,
				"EnumValue"));
			// Numeric text is taken as the enumeration's underlying value; the test expects "2" to
			// read as SimpleEnumMock.Two.
			xElement.SetValue("2");

			ISettingsValue target = new XmlSettingsValue_Accessor(xElement);
			SimpleEnumMock expectedValue = SimpleEnumMock.Two;
			SimpleEnumMock actualValue = target.Read<SimpleEnumMock>();

			Assert.AreEqual(expectedValue, actualValue);
		}

		[TestMethod]
		[Description("ReadValues reads array of string enum")]
		public void SettingsValueReadValuesStringEnumTest()
		{
			XElement xElement = new XElement(XmlSettingsValue_Accessor.TagValue, new XAttribute(XmlSettingsValue_Accessor.TagName,
				"EnumValue"));
			// The leading space must not produce an empty first item: the expected result has
			// exactly three members.
			xElement.SetValue(" Free One Four");

			ISettingsValue target = new XmlSettingsValue_Accessor(xElement);

			SimpleEnumMock[] expectedValues = new[] { SimpleEnumMock.Free, SimpleEnumMock.One, SimpleEnumMock.Four };
			SimpleEnumMock[] actualValues = target.ReadValues<SimpleEnumMock>();

			// IsArrayOf also recognises a list whose items are all member names.
			Assert.IsTrue(target.IsArrayOf(typeof(SimpleEnumMock)));
			CollectionAssert.AreEqual(expectedValues, actualValues);
		}

		[TestMethod]
		[Description("ReadValues throws on unknow enum item")]
		[ExpectedException(typeof(CrosscuttingConcernsException), "The \"Seven\" value not contains in the Enum")]
		public void SettingsValueReadValuesThrowsOnUnknownEnumItemTest()
		{
			XElement xElement = new XElement(XmlSettingsValue_Accessor.TagValue, new XAttribute(XmlSettingsValue_Accessor.TagName,
				"EnumValue"));
			// One unknown name anywhere in the list makes the whole read fail, so "Seven" is
			// neither skipped nor replaced.
			xElement.SetValue("Free One Seven Four");

			ISettingsValue target = new XmlSettingsValue_Accessor(xElement);
			target.ReadValues<SimpleEnumMock>();
		}

		[TestMethod]
		[Description("ReadValues reads an array of integer enum")]
		public void SettingsValueReadValuesIntegerEnumTest()
		{
			XElement xElement = new XElement(XmlSettingsValue_Accessor.TagValue, new XAttribute(XmlSettingsValue_Accessor.TagName,
				"EnumValue"));
			// List items may also be numbers; each one is mapped to its member separately, and the
			// order of the text is kept.
			xElement.SetValue("2 5 1");

			ISettingsValue target = new XmlSettingsValue_Accessor(xElement);

			SimpleEnumMock[] expectedValues = new[] { SimpleEnumMock.Two, SimpleEnumMock.Five, SimpleEnumMock.One };
			SimpleEnumMock[] actualValues = target.ReadValues<SimpleEnumMock>();

			CollectionAssert.AreEqual(expectedValues, actualValues);
		}

		[TestMethod]
		[Description("Read reads string Flags enum")]
		public void SettingsValueReadStringFlagsEnumTest()
		{
			XElement xElement = new XElement(XmlSettingsValue_Accessor.TagValue, new XAttribute(XmlSettingsValue_Accessor.TagName,
				"EnumValue"));
			// A single flag name reads the same way as for a plain enumeration.
			xElement.SetValue("First");

			ISettingsValue target = new XmlSettingsValue_Accessor(xElement);

			FlagEnumMock expectedValue = FlagEnumMock.First;
			FlagEnumMock actualValue = target.Read<FlagEnumMock>();

			Assert.AreEqual(expectedValue, actualValue);
		}

		[TestMethod]
		[Description("Read reads merged Flags enum")]
		public void SettingsValueReadMergedFlagsEnumTest()
		{
			XElement xElement = new XElement(XmlSettingsValue_Accessor.TagValue, new XAttribute(XmlSettingsValue_Accessor.TagName,
				"EnumValue"));
			// For a flags enumeration, a space-separated text is read as one value with the named
			// flags combined, not as a list.
			xElement.SetValue("First Second");

			ISettingsValue target = new XmlSettingsValue_Accessor(xElement);

			FlagEnumMock expectedValue = FlagEnumMock.First | FlagEnumMock.Second;
			FlagEnumMock actualValue = target.Read<FlagEnumMock>();

			Assert.AreEqual(expectedValue, actualValue);
		}

		[TestMethod]
		[Description("A Flags enum value that Write or WriteValues writes reads back")]
		public void SettingsValueWriteReadMergedFlagsEnumTest()
		{
			ISettingsValue target = new XmlSettingsValue_Accessor(createEmptyElement());
			target.Write(FlagEnumMock.First | FlagEnumMock.Second);
			Assert.AreEqual(FlagEnumMock.First | FlagEnumMock.Second, target.Read<FlagEnumMock>());

			var values = new[] { FlagEnumMock.First | FlagEnumMock.Second, FlagEnumMock.Second };
			target.WriteValues(values);
			CollectionAssert.AreEqual(values, target.ReadValues<FlagEnumMock>());
		}

		[TestMethod]
		[Description("Read reads integer Flags enum")]
		public void SettingsValueReadIntegerFlagsEnumTest()
		{
			XElement xElement = new XElement(XmlSettingsValue_Accessor.TagValue, new XAttribute(XmlSettingsValue_Accessor.TagName,
				"EnumValue"));
			// Numeric text also works for flags; the test expects "0" to read as
			// FlagEnumMock.None.
			xElement.SetValue("0");

			ISettingsValue target = new XmlSettingsValue_Accessor(xElement);

			FlagEnumMock expectedValue = FlagEnumMock.None;
			FlagEnumMock actualValue = target.Read<FlagEnumMock>();

			Assert.AreEqual(expectedValue, actualValue);
		}
	}
}
