/*
 * Checks the XML-backed settings section through its ISettingsSection surface by building small
 * XElement trees, wrapping them in XmlSettingsSection_Accessor and checking both the returned
 * results and the XML left behind. Each test gets two fresh trees from Init: one with a name and
 * no children, and one holding two subsections and two values. Argument faults surface as
 * ArgumentException or ArgumentNullException, while structural faults such as a wrong tag, a
 * missing or empty name, a duplicate or a missing child surface as CrosscuttingConcernsException.
 * Create and delete tests keep their own element reference so that changes made through the
 * section can be seen directly in the tree.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.Linq;
using System.Xml.Linq;

using Gets.CrosscuttingConcerns;

using Microsoft.VisualStudio.TestTools.UnitTesting;


namespace Gets.UnitTests.CrosscuttingConcerns
{
  /// <remarks>
  /// Tests for the <see cref="ISettingsSection"/> interface.
  /// </remarks>
  [TestClass]
  public class XmlSettingsSectionTest
  {
    /*============================================= XmlSettingsSectionTest Data =*/

    private const string invalidElementName = "InvalidName";
    /// <summary>
    /// Name attributes for the fixtures. Every one is lowercase letters and digits, so ToUpper
    /// always yields a different string (for example "subsection1" becomes "SUBSECTION1"), which
    /// the case-sensitivity tests depend on.
    /// </summary>
    private const string emptySectionName = "emptySection";
    private const string sectionName = "section";
    private const string subsection0Name = "subsection0";
    private const string subsection1Name = "subsection1";
    private const string value0Name = "value0";
    private const string value1Name = "value1";


    /// <summary>
    /// Rebuilt by Init before every test, so a test that changes one of these trees cannot affect
    /// any other test.
    /// </summary>
    private XElement emptySectionElement;
    private XElement sectionElement;


    /*=========================================== XmlSettingsSectionTest Support =*/

    private static XElement createEmptyElement()
    {
      // The smallest element the constructor accepts: the section tag plus a non-empty name
      // attribute and no children. Lookups on it test the not-found paths.
      return new XElement(XmlSettingsSection_Accessor.tagSection,
                          new XAttribute(XmlSettingsSection_Accessor.tagName, emptySectionName));
    }

    /// <summary>
    /// Holds four children, two tagged as sections and two tagged as values. This lets the count
    /// tests confirm that Subsections and Values each filter by tag, returning 2 of the 4 children
    /// rather than all of them.
    /// </summary>
    private static XElement createNonemptyElement()
    {
      // Value children use the tag constants from XmlSettingsValue_Accessor, while subsection
      // children use those from XmlSettingsSection_Accessor, so both kinds sit side by side in one
      // tree.
      return new XElement(XmlSettingsSection_Accessor.tagSection,
                          new XAttribute(XmlSettingsSection_Accessor.tagName, sectionName),
                          new XElement(XmlSettingsSection_Accessor.tagSection,
                                       new XAttribute(XmlSettingsSection_Accessor.tagName, subsection0Name)),
                          new XElement(XmlSettingsSection_Accessor.tagSection,
                                       new XAttribute(XmlSettingsSection_Accessor.tagName, subsection1Name)),
                          new XElement(XmlSettingsValue_Accessor.TagValue,
                                       new XAttribute(XmlSettingsValue_Accessor.TagName, value0Name)),
                          new XElement(XmlSettingsValue_Accessor.TagValue,
                                       new XAttribute(XmlSettingsValue_Accessor.TagName, value1Name)));
    }

    [TestInitialize]
    public void Init()
    {
      // This method is called immediately before each unit test.
      emptySectionElement = createEmptyElement();
      // Both trees are rebuilt here, so sectionElement always starts with subsection0,
      // subsection1, value0 and value1, even after an earlier test deleted or created children.
      sectionElement = createNonemptyElement();
    }

    /// <summary>
    /// A null element is an argument fault and throws ArgumentNullException, not the
    /// CrosscuttingConcernsException used for malformed elements. The SuppressMessage is there
    /// because target is assigned and never read, and the constructor call alone is under test.
    /// </summary>
    [TestMethod]
    [ExpectedException(typeof(ArgumentNullException), "A null reference was specified")]
    [SuppressMessage("Microsoft.Performance", "CA1804:RemoveUnusedLocals", MessageId = "target")]
    public void XmlSettingsSectionThrowsOnNullReferenceTest()
    {
      // Create a new section.
      ISettingsSection target = new XmlSettingsSection_Accessor((XElement)null);
    }

    /// <summary>
    /// The element name differs from the section tag, so the constructor rejects it by tag before
    /// any name attribute matters.
    /// </summary>
    [TestMethod]
    [ExpectedException(typeof(CrosscuttingConcernsException), "An element with an invalid name was specified")]
    [SuppressMessage("Microsoft.Performance", "CA1804:RemoveUnusedLocals", MessageId = "target")]
    public void XmlSettingsSectionThrowsOnInvalidNameTest()
    {
      // Create an element with an invalid name.
      XElement element = new XElement(invalidElementName);

      // Create a new section.
      ISettingsSection target = new XmlSettingsSection_Accessor(element);
    }

    /// <summary>
    /// The tag is correct here, so the missing name attribute is the only fault in this element.
    /// </summary>
    [TestMethod]
    [ExpectedException(typeof(CrosscuttingConcernsException), "An element without the name attribute was specified")]
    [SuppressMessage("Microsoft.Performance", "CA1804:RemoveUnusedLocals", MessageId = "target")]
    public void XmlSettingsSectionThrowsOnAbsentNameAttributeTest()
    {
      // Create an element with the name absent.
      XElement element = new XElement(XmlSettingsSection_Accessor.tagSection);

      // Create a new section.
      ISettingsSection target = new XmlSettingsSection_Accessor(element);
    }

    /// <summary>
    /// The name attribute is present but set to string.Empty, so an empty name counts as invalid,
    /// just like a missing one.
    /// </summary>
    [TestMethod]
    [ExpectedException(typeof(CrosscuttingConcernsException), "An element with an empty name attribute was specified")]
    [SuppressMessage("Microsoft.Performance", "CA1804:RemoveUnusedLocals", MessageId = "target")]
    public void XmlSettingsSectionThrowsOnEmptyNameAttributeTest()
    {
      // Create an element with an empty name.
      XElement element = new XElement(XmlSettingsSection_Accessor.tagSection,
                                      new XAttribute(XmlSettingsSection_Accessor.tagName, string.Empty));

      // Create a new section.
      ISettingsSection target = new XmlSettingsSection_Accessor(element);
    }

    /// <summary>
    /// Name is read back from the name attribute of the wrapped element, so it matches the value
    /// given in createEmptyElement.
    /// </summary>
    [TestMethod]
    public void NameReturnsValidNameTest()
    {
      // Create a new section.
      ISettingsSection target = new XmlSettingsSection_Accessor(emptySectionElement);

      // Check the section name.
      Assert.AreEqual(emptySectionName, target.Name, "The value name does not match");
    }

    /// <summary>
    /// An empty argument fails with ArgumentException. Using the empty section shows that the check
    /// happens even when there is nothing to search.
    /// </summary>
    [TestMethod]
    [ExpectedException(typeof(ArgumentException), "An empty name was specified")]
    public void ContainsSubsectionThrowsOnEmptyNameTest()
    {
      // Create a new section.
      ISettingsSection target = new XmlSettingsSection_Accessor(emptySectionElement);

      // Check for a subsection.
      target.ContainsSubsection(string.Empty);
    }

    /// <summary>
    /// A missing subsection makes ContainsSubsection return false rather than throw. This differs
    /// from GetSubsection and DeleteSubsection, which throw for the same name.
    /// </summary>
    [TestMethod]
    public void ContainsSubsectionReturnsFalseForEmptySectionTest()
    {
      // Create a new section.
      ISettingsSection target = new XmlSettingsSection_Accessor(emptySectionElement);

      // Check the section is not contained.
      Assert.IsFalse(target.ContainsSubsection(subsection1Name), "The subsection must not be contained");
    }

    [TestMethod]
    public void ContainsSubsectionReturnsTrueForNonemptySectionTest()
    {
      // Create a new section.
      ISettingsSection target = new XmlSettingsSection_Accessor(sectionElement);

      // Check the section is contained.
      Assert.IsTrue(target.ContainsSubsection(subsection1Name), "The subsection must be contained");
    }

    /// <summary>
    /// "SUBSECTION1" must not match "subsection1", so lookups compare names exactly. Under any
    /// culture the uppercased string differs from the lowercase original, so the test still checks
    /// a mismatch.
    /// </summary>
    [TestMethod]
    public void ContainsSubsectionCaseSensitiveTest()
    {
      // Create a new section.
      ISettingsSection target = new XmlSettingsSection_Accessor(sectionElement);

      // Check the section name is case sensitive.
      Assert.IsFalse(target.ContainsSubsection(subsection1Name.ToUpper(CultureInfo.CurrentCulture)),
                     "The subsection in the upper case must not be contained");
    }

    /// <summary>
    /// Value lookups apply the same empty-argument rule as subsection lookups.
    /// </summary>
    [TestMethod]
    [ExpectedException(typeof(ArgumentException), "An empty name was specified")]
    public void ContainsValueThrowsOnEmptyNameTest()
    {
      // Create a new section.
      ISettingsSection target = new XmlSettingsSection_Accessor(emptySectionElement);

      // Check for a value.
      target.ContainsValue(string.Empty);
    }

    /// <summary>
    /// A missing value gives false instead of an exception, so ContainsValue is the way to test for
    /// a value before calling GetValue.
    /// </summary>
    [TestMethod]
    public void ContainsValueReturnsFalseForEmptySectionTest()
    {
      // Create a new section.
      ISettingsSection target = new XmlSettingsSection_Accessor(emptySectionElement);

      // Check the value is not contained.
      Assert.IsFalse(target.ContainsValue(value1Name), "The value must not be contained");
    }

    [TestMethod]
    public void ContainsValueReturnsTrueForNonemptySectionTest()
    {
      // Create a new section.
      ISettingsSection target = new XmlSettingsSection_Accessor(sectionElement);

      // Check the value is contained.
      Assert.IsTrue(target.ContainsValue(value1Name), "The value must be contained");
    }

    /// <summary>
    /// Value names are case-sensitive too: "VALUE1" does not find "value1".
    /// </summary>
    [TestMethod]
    public void ContainsValueCaseSensitiveTest()
    {
      // Create a new section.
      ISettingsSection target = new XmlSettingsSection_Accessor(sectionElement);

      // Check the value name is case sensitive.
      Assert.IsFalse(target.ContainsValue(value1Name.ToUpper(CultureInfo.CurrentCulture)),
                     "The value in the upper case must not be contained");
    }

    [TestMethod]
    [ExpectedException(typeof(ArgumentException), "An empty name was specified")]
    public void GetSubsectionThrowsOnEmptyNameTest()
    {
      // Create a new section.
      ISettingsSection target = new XmlSettingsSection_Accessor(emptySectionElement);

      // Get a subsection with no name.
      target.GetSubsection(string.Empty);
    }

    /// <summary>
    /// GetSubsection throws for an unknown name instead of returning null. Callers that cannot be
    /// sure the name exists should call ContainsSubsection first.
    /// </summary>
    [TestMethod]
    [ExpectedException(typeof(CrosscuttingConcernsException), "A nonexistent subsection was specified")]
    public void GetSubsectionThrowsOnNonexistentSubsectionTest()
    {
      // Create a new section.
      ISettingsSection target = new XmlSettingsSection_Accessor(emptySectionElement);

      // Get a nonexistent subsection.
      target.GetSubsection(subsection1Name);
    }

    /// <summary>
    /// Only a non-null result is asserted here. The name of the returned subsection is not checked.
    /// </summary>
    [TestMethod]
    public void GetSubsectionReturnsSubsectionTest()
    {
      // Create a new section.
      ISettingsSection target = new XmlSettingsSection_Accessor(sectionElement);

      // Get the section with the specified name.
      Assert.IsNotNull(target.GetSubsection(subsection1Name), "The subsection must not be a null");
    }

    [TestMethod]
    [ExpectedException(typeof(ArgumentException), "An empty name was specified")]
    public void GetValueThrowsOnEmptyNameTest()
    {
      // Create a new section.
      ISettingsSection target = new XmlSettingsSection_Accessor(emptySectionElement);

      // Get a value with no name.
      target.GetValue(string.Empty);
    }

    /// <summary>
    /// A value lookup on the empty section finds no child and throws CrosscuttingConcernsException.
    /// </summary>
    [TestMethod]
    [ExpectedException(typeof(CrosscuttingConcernsException), "A nonexistent subsection was specified")]
    public void GetValueThrowsOnNonexistentSubsectionTest()
    {
      // Create a new section.
      ISettingsSection target = new XmlSettingsSection_Accessor(emptySectionElement);

      // Get a nonexistent value.
      target.GetValue(value1Name);
    }

    /// <summary>
    /// Finding value1 in the nonempty tree returns a non-null value. Its content is not checked.
    /// </summary>
    [TestMethod]
    public void GetValueReturnsSubsectionTest()
    {
      // Create a new section.
      ISettingsSection target = new XmlSettingsSection_Accessor(sectionElement);

      // Get the value with the specified name.
      Assert.IsNotNull(target.GetValue(value1Name), "The value must not be a null");
    }

    [TestMethod]
    [ExpectedException(typeof(ArgumentException), "An empty name was specified")]
    public void CreateSubsectionThrowsOnEmptyNameTest()
    {
      // Create a new section.
      ISettingsSection target = new XmlSettingsSection_Accessor(emptySectionElement);

      // Create a subsection with no name.
      target.CreateSubsection(string.Empty);
    }

    /// <summary>
    /// subsection1 already exists in sectionElement, so creating it again throws instead of adding
    /// a second child with the same name.
    /// </summary>
    [TestMethod]
    [ExpectedException(typeof(CrosscuttingConcernsException), "An existing subsection was specified")]
    public void CreateSubsectionThrowsOnExistingSubsectionTest()
    {
      // Create a new section.
      ISettingsSection target = new XmlSettingsSection_Accessor(sectionElement);

      // Create an existing subsection.
      target.CreateSubsection(subsection1Name);
    }

    [TestMethod]
    public void CreateSubsectionCreatesSubsectionTest()
    {
      // Create an empty element.
      XElement element = createEmptyElement();
      // The element is kept in a local variable so the XML that CreateSubsection writes into this
      // same tree can be inspected afterwards.
      ISettingsSection target = new XmlSettingsSection_Accessor(element);

      // Create a subsection.
      ISettingsSection subsection = target.CreateSubsection(subsection0Name);

      // Verify the return result.
      Assert.IsNotNull(subsection, "The subsection must not be a null");
      // Element returns the first child with the section tag. The tree started empty, so that
      // child can only be the one just created.
      Assert.IsNotNull(element.Element(XmlSettingsSection_Accessor.tagSection), "There must be a subsection element");
      Assert.IsNotNull(element.Element(XmlSettingsSection_Accessor.tagSection).Attribute(XmlSettingsSection_Accessor.tagName),
                       "The subsection element must have the name attribute");
      // The new child carries the requested name in its name attribute, the same shape
      // createNonemptyElement builds by hand.
      Assert.AreEqual(subsection0Name,
                      element.Element(XmlSettingsSection_Accessor.tagSection).Attribute(XmlSettingsSection_Accessor.tagName).Value,
                      "The name attribute of the subsection element must match");
    }

    [TestMethod]
    [ExpectedException(typeof(ArgumentException), "An empty name was specified")]
    public void CreateValueThrowsOnEmptyNameTest()
    {
      // Create a new section.
      ISettingsSection target = new XmlSettingsSection_Accessor(emptySectionElement);

      // Create a value with no name.
      target.CreateValue(string.Empty);
    }

    /// <summary>
    /// value1 already exists, so CreateValue rejects the duplicate with
    /// CrosscuttingConcernsException.
    /// </summary>
    [TestMethod]
    [ExpectedException(typeof(CrosscuttingConcernsException), "An existing value was specified")]
    public void CreateValueThrowsOnExistingSubsectionTest()
    {
      // Create a new section.
      ISettingsSection target = new XmlSettingsSection_Accessor(sectionElement);

      // Create an existing value.
      target.CreateValue(value1Name);
    }

    [TestMethod]
    public void CreateValueCreatesSubsectionTest()
    {
      // Create an empty element.
      XElement element = createEmptyElement();
      // As in the subsection case, the local element lets the test see the value child written
      // into the tree.
      ISettingsSection target = new XmlSettingsSection_Accessor(element);

      // Create a value.
      ISettingsValue value = target.CreateValue(value0Name);

      // Verify the return result.
      Assert.IsNotNull(value, "The value must not be a null");
      // The value child is written with the value tag from XmlSettingsValue_Accessor, not the
      // section tag.
      Assert.IsNotNull(element.Element(XmlSettingsValue_Accessor.TagValue), "There must be a value element");
      Assert.IsNotNull(element.Element(XmlSettingsValue_Accessor.TagValue).Attribute(XmlSettingsValue_Accessor.TagName),
                       "The value element must have the name attribute");
      Assert.AreEqual(value0Name,
                      element.Element(XmlSettingsValue_Accessor.TagValue).Attribute(XmlSettingsValue_Accessor.TagName).Value,
                      "The name attribute of the value element must match");
    }

    /// <summary>
    /// Deletion applies the same empty-argument rule as lookup and creation.
    /// </summary>
    [TestMethod]
    [ExpectedException(typeof(ArgumentException), "An empty name was specified")]
    public void DeleteSubsectionThrowsOnEmptyNameTest()
    {
      // Create a new section.
      ISettingsSection target = new XmlSettingsSection_Accessor(emptySectionElement);

      // Delete a subsection with no name.
      target.DeleteSubsection(string.Empty);
    }

    /// <summary>
    /// Deleting a name that is not present throws instead of doing nothing quietly.
    /// </summary>
    [TestMethod]
    [ExpectedException(typeof(CrosscuttingConcernsException), "A nonexistent subsection was specified")]
    public void DeleteSubsectionThrowsOnNonexistentSubsectionTest()
    {
      // Create a new section.
      ISettingsSection target = new XmlSettingsSection_Accessor(emptySectionElement);

      // Delete a nonexistent subsection.
      target.DeleteSubsection(subsection0Name);
    }

    [TestMethod]
    public void DeleteSubsectionDeletesSubsectionTest()
    {
      // Create a nonempty element.
      XElement element = createNonemptyElement();
      // A fresh nonempty tree is used, so deleting subsection1 starts from exactly two
      // subsections.
      ISettingsSection target = new XmlSettingsSection_Accessor(element);

      // Delete a subsection.
      target.DeleteSubsection(subsection1Name);

      // Verify the return result.
      IEnumerable<XElement> subsections = from e in element.Elements(XmlSettingsSection_Accessor.tagSection)
                                          where string.Compare(e.Attribute(XmlSettingsSection_Accessor.tagName).Value,
                                                               subsection1Name, StringComparison.Ordinal) == 0
                                          select e;
      // The query reads the name attribute of every section child and compares it ordinally. It
      // relies on each child having that attribute, which this fixture guarantees. Zero matches
      // means the element was removed from the tree itself, not just hidden. subsection0 is not
      // checked.
      Assert.AreEqual(0, subsections.Count(), "There must not be the subsection element");
    }

    [TestMethod]
    [ExpectedException(typeof(ArgumentException), "An empty name was specified")]
    public void DeleteValueThrowsOnEmptyNameTest()
    {
      // Create a new section.
      ISettingsSection target = new XmlSettingsSection_Accessor(emptySectionElement);

      // Delete a value with no name.
      target.DeleteValue(string.Empty);
    }

    /// <summary>
    /// Deleting value0 from the empty section finds nothing and throws.
    /// </summary>
    [TestMethod]
    [ExpectedException(typeof(CrosscuttingConcernsException), "A nonexistent value was specified")]
    public void DeleteValueThrowsOnNonexistentSubsectionTest()
    {
      // Create a new section.
      ISettingsSection target = new XmlSettingsSection_Accessor(emptySectionElement);

      // Delete a nonexistent value.
      target.DeleteValue(value0Name);
    }

    [TestMethod]
    public void DeleteValueDeletesSubsectionTest()
    {
      // Create a nonempty element.
      XElement element = createNonemptyElement();
      // The tree starts with value0 and value1, and only value1 is deleted.
      ISettingsSection target = new XmlSettingsSection_Accessor(element);

      // Delete a value.
      target.DeleteValue(value1Name);

      // Verify the return result.
      IEnumerable<XElement> values = from e in element.Elements(XmlSettingsValue_Accessor.TagValue)
                                     where string.Compare(e.Attribute(XmlSettingsValue_Accessor.TagName).Value,
                                                          value1Name, StringComparison.Ordinal) == 0
                                     select e;
      // An ordinal match with zero results confirms that the value1 element is gone from the XML.
      Assert.AreEqual(0, values.Count(), "There must not be the value element");
    }

    [TestMethod]
    public void SubsectionsReturnsValidCollectionTest()
    {
      // Create a new section.
      XElement element = createNonemptyElement();
      // The tree has four children. Subsections must count only the two section-tagged ones.
      ISettingsSection target = new XmlSettingsSection_Accessor(element);

      // Set the expected number of subsections.
      int subsectionCount = 2;

      // Check the number of subsections.
      Assert.AreEqual(subsectionCount, target.Subsections.Count(), "There must be {0} subsections", subsectionCount);
    }

    [TestMethod]
    public void ValuesReturnsValidCollectionTest()
    {
      // Create a new section.
      XElement element = createNonemptyElement();
      // Values must count only the two value-tagged children out of the four.
      ISettingsSection target = new XmlSettingsSection_Accessor(element);

      // Set the expected number of values.
      int valueCount = 2;

      // Check the number of values.
      Assert.AreEqual(valueCount, target.Values.Count(), "There must be {0} values", valueCount);
    }

    [TestMethod]
    public void SectionElementReturnsValidElementTest()
    {
      // Create a section element.
      XElement element = createNonemptyElement();
      // The target is typed as XmlSettingsSection_Accessor rather than ISettingsSection so that
      // SectionElement can be read through it.
      XmlSettingsSection_Accessor section = new XmlSettingsSection_Accessor(element);

      // Check the section element.
      Assert.AreSame(element, section.SectionElement, "The section element must be the same");
    }
  }
}
