/*
 * Wraps one "Section" XML element as an ISettingsSection and checks its shape when the wrapper is
 * built. The constructor checks the element's own name and "Name" attribute, then stores the
 * element and runs validateSectionElement over its direct children. Every read and edit goes
 * straight to that shared XElement tree, so any two wrappers over the same element or its
 * ancestors see each other's changes. Child sections and values are wrapped again on each access,
 * and each new child wrapper checks its own children at that point.
 */
#region ================================================================================================ USING DIRECTIVES
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Xml.Linq;
using Gets.CrosscuttingConcerns.Extensions;
using JetBrains.Annotations;
using NotNullAttribute = JetBrains.Annotations.NotNullAttribute;
using System.Diagnostics.Contracts;
#endregion

namespace Gets.CrosscuttingConcerns
    {
        /// <summary>
        ///     Represents one section element in a XML document.
        /// </summary>
        public sealed class XmlSettingsSection : ISettingsSection
        {
            #region ============================================================================================= INSTANCE FIELDS
            /// <summary>
            /// The live element passed to the constructor, stored by reference and never replaced;
            /// every lookup, add and remove in this class acts on it and therefore on the caller's
            /// whole XML tree.
            /// </summary>
            [NotNull] private readonly XElement settingsSectionElement;
            #endregion

 #region ============================================================================================= INSTANCE CONSTRUCTOR
            /// <summary>
            /// Instance constructor.
            /// </summary>
            /// <param name="settingsSectionElement">LINQ XML element </param>
            /// <exception cref="ArgumentNullException">
            ///     A <see cref="ArgumentNullException"/> is thrown when the specified <see cref="XElement"/>
            ///     <paramref name="settingsSectionElement"/> is <see langword="null"/>.
            ///     <para/>
            ///     A <see cref="CrosscuttingConcernsException"/> is thrown when the <paramref name="settingsSectionElement"/>
            ///     is invalid.
            /// </exception>
            [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0", Justification = "A Code Contract is used")]
            internal XmlSettingsSection(XElement settingsSectionElement)
            {
                // With the Code Contracts rewriter this precondition throws ArgumentNullException
                // before any of the element checks below run.
                Contract.Requires<ArgumentNullException>(settingsSectionElement != null, "settingsSectionElement != null");
                // Only the local name is compared, so the element's own namespace does not affect
                // this check; anything other than "Section" is rejected before any attribute is
                // read.
                if (!settingsSectionElement.Name.LocalName.ByOrdinal(tagSection))
                    throw new CrosscuttingConcernsException(
                        Localization.strSectionElementNameInvalid.AsFormat(settingsSectionElement.GetLocationInfo()));

                // The Name attribute is looked up by plain name; a missing attribute and an empty
                // value get different exception messages below.
                var sectionNameAttribute = settingsSectionElement.Attribute(tagName);
                if (sectionNameAttribute == null)
                    throw new CrosscuttingConcernsException(
                        Localization.strSectionNameAttributeNotFound.AsFormat(settingsSectionElement.GetLocationInfo()));

                // An empty or white-space Name is rejected here, so a wrapper is never built over a
                // section whose Name attribute is absent or has no text.
                if (string.IsNullOrWhiteSpace(sectionNameAttribute.Value))
                    throw new CrosscuttingConcernsException(
                        Localization.strSectionNameAttributeInvalid.AsFormat(settingsSectionElement.GetLocationInfo()));

                // The field must be assigned before validation, because validateSectionElement
                // builds its messages from LocationInfo, which reads this field.
                this.settingsSectionElement = settingsSectionElement;
                // Only direct children are checked here; deeper sections are checked later, when
                // their own wrappers are built through Subsections, GetSubsection or
                // CreateSubsection.
                validateSectionElement();
            }
            #endregion

            #region ============================================================================================= PROPERTIES
            /// <summary>
            ///     Represents the location info of the <see cref="ISettingsSection"/>.
            /// </summary>
            /// <remarks>The location info can be used for exception messages.</remarks>
            public string LocationInfo
            {
                // The value is taken from the GetLocationInfo extension on the wrapped element
                // each time it is read and is used in every exception message this class throws.
                get
                {
                    // Code Contracts postcondition: callers may rely on a non-blank result.
                    Contract.Ensures(!string.IsNullOrWhiteSpace(Contract.Result<string>()));
                    var result = settingsSectionElement.GetLocationInfo();
                    return result;
                }
            }

            /// <summary>
            ///     Represents the name of the <see cref="ISettingsSection"/>.
            /// </summary>
            /// <remarks>The name can be used for exception messages.</remarks>
            public string Name
            {
                // The value is read from the element on every call, so a Name attribute edited in
                // the tree shows up here at once.
                get
                {
                    Contract.Ensures(!string.IsNullOrWhiteSpace(Contract.Result<string>()));
                    // The constructor checked that the attribute existed when this wrapper was
                    // built, which is why no null check is made before reading Value.
                    var result = settingsSectionElement.Attribute(tagName).Value;
                    return result;
                }
            }

            /// <summary>
            ///     Represents the child subsections of the <see cref="ISettingsSection"/>.
            /// </summary>
            /// <remarks>
            ///     The client is responsible of the scope of the child subsections. The child subsections are not
            ///     children of the <see cref="ISettingsSection"/> related, therefore, any data modification will imply
            ///     a change in the <see cref="ISettingsSection"/> related and all its subsections.
            ///     <para/>
            ///     Since the <see cref="Subsections"/> property is read-only accessor, the client cannot modify the
            ///     underlying <see cref="ISettingsFile"/> by adding or removing an <see cref="ISettingsSection"/>.
            /// </remarks>
            IEnumerable<ISettingsSection> ISettingsSection.Subsections
            {
                // The query is deferred, so each enumeration builds new wrappers over the current
                // child elements, including children added or removed since the last enumeration.
                get
                {
                    Contract.Ensures(Contract.Result<IEnumerable<ISettingsSection>>() != null);
                    // Each new XmlSettingsSection checks that child's own children, so enumerating
                    // this sequence can throw CrosscuttingConcernsException partway through when a
                    // child section is malformed.
                    var result = SubsectionElements.Select(e => new XmlSettingsSection(e));
                    return result;
                }
            }

            /// <summary>
            ///     Represents the leaf values of the <see cref="ISettingsSection"/>.
            /// </summary>
            /// <remarks>
            ///     The client is responsible of the scope of the leaf values. The leaf values are not leaves of the
            ///     section, therefore, any data modification will imply a change in the section, all its
            ///     <see cref="ISettingsSection"/> subsections and all their leaf values.
            ///     <para/>
            ///     Since the <see cref="Values"/> property is read-only accessor, the client cannot modify the
            ///     underlying <see cref="ISettingsFile"/> by adding or removing an <see cref="ISettingsValue"/>.
            /// </remarks>
            IEnumerable<ISettingsValue> ISettingsSection.Values
            {
                // Like Subsections, the query is deferred and builds fresh wrappers on every
                // enumeration, so it always reflects the current children of the element.
                get
                {
                    Contract.Ensures(Contract.Result<IEnumerable<ISettingsValue>>() != null);
                    // Each "Value" child is wrapped only when the sequence is enumerated; two
                    // enumerations give distinct wrapper objects over the same elements.
                    var result = ValueElements.Select(e => new XmlSettingsValue(e));
                    return result;
                }
            }

            /// <summary>
            ///     Represents the underlying <see cref="XElement"/> of the <see cref="ISettingsSection"/> instance.
            /// </summary>
            internal XElement SectionElement
            {
                // Gives other types in the assembly the live element itself, not a copy, so edits
                // made through it change this section directly.
                get { return settingsSectionElement; }
            }

            /// <summary>
            /// Direct children only, not deeper descendants, matched by the XName built from the
            /// plain string "Section".
            /// </summary>
            IEnumerable<XElement> SubsectionElements
            {
                get { return settingsSectionElement.Elements(tagSection); }
            }

            /// <summary>
            /// Direct "Value" children only; values inside subsections are not included.
            /// </summary>
            IEnumerable<XElement> ValueElements
            {
                get { return settingsSectionElement.Elements("Value"); }
            }

            /// <summary>
            ///     Represents the underlying <see cref="ISettingsSection"/> instance.
            /// </summary>
            [UsedImplicitly]
            ISettingsSection asSettingSection
            {
                // Returns this instance typed as the interface, so the class can call its own
                // explicitly implemented members such as Subsections and Values.
                get { return this; }
            }
            #endregion

            #region ============================================================================================= METHODS (Settings Section members)
            /// <summary>
            ///     Returns a value indicating whether the <see cref="ISettingsSection"/> contains a specific child
            ///     section.
            /// </summary>
            /// <param name="name">
            ///     The name of the child <see cref="ISettingsSection"/> to find. The name is compared using an
            ///     ordinal (case-sensitive) comparison.
            /// </param>
            /// <returns>
            ///     <see langword="true"/> if the related <see cref="ISettingsSection"/> contains the specified child
            ///     <see cref="ISettingsSection"/> else <see langword="false"/>.
            /// </returns>
            /// <exception cref="ArgumentException">
            ///     A <see cref="ArgumentException"/> is thrown when the specified string
            ///     <paramref name="name"/> is <see langword="null"/> or is white space.
            /// </exception>
            bool ISettingsSection.ContainsSubsection(string name)
            {
                // Blank names are rejected by contract before any lookup, so the private helpers
                // never receive a null or white-space name.
                Contract.Requires<ArgumentException>(!string.IsNullOrWhiteSpace(name), "!string.IsNullOrWhiteSpace(name)");

                // containsSubsection returns true only when exactly one child section matches the
                // name, so zero matches and duplicate matches both give false.
                var result = containsSubsection(name);
                return result;
            }

            /// <summary>
            ///     Returns a value indicating whether the <see cref="ISettingsSection"/> contains a specific leaf
            ///     value.
            /// </summary>
            /// <param name="name">
            ///     The name of the leaf <see cref="ISettingsValue"/> to find. The name is compared using an ordinal
            ///     (case-sensitive) comparison.
            /// </param>
            /// <returns>
            ///     <see langword="true"/> if the related <see cref="ISettingsSection"/> contains the specified leaf
            ///     <see cref="ISettingsValue"/> else <see langword="false"/>.
            /// </returns>
            /// <exception cref="ArgumentException">
            ///     A <see cref="ArgumentException"/> is thrown when the specified string
            ///     <paramref name="name"/> is <see langword="null"/> or is white space.
            /// </exception>
            bool ISettingsSection.ContainsValue(string name)
            {
                Contract.Requires<ArgumentException>(!string.IsNullOrWhiteSpace(name), "!string.IsNullOrWhiteSpace(name)");

                // Same rule as ContainsSubsection: exactly one matching "Value" child gives true,
                // and zero or several give false.
                var result = containsValue(name);
                return result;
            }

            /// <summary>
            ///     Gets the specified child <see cref="ISettingsSection"/>.
            /// </summary>
            /// <param name="name">
            ///     The name of the child <see cref="ISettingsSection"/> to get. The name is compared using an
            ///     ordinal (case-sensitive) comparison.
            /// </param>
            /// <returns>Returns the specified <see cref="ISettingsSection"/>.</returns>
            /// <remarks>
            ///     The client is responsible of the scope of the returned instance. The returned
            ///     <see cref="ISettingsSection"/> is not a child of the related <see cref="ISettingsSection"/>, therefore,
            ///     any data modification will imply a change in the related <see cref="ISettingsSection"/> and all its
            ///     subsections.
            /// </remarks>
            /// <exception cref="ArgumentException">
            ///     A <see cref="ArgumentException"/> is thrown when the specified string
            ///     <paramref name="name"/> is <see langword="null"/> or is white space.
            ///     <para/>
            ///     A <see cref="CrosscuttingConcernsException"/> is thrown when a child section with the specified name is
            ///     not found.
            /// </exception>
            ISettingsSection ISettingsSection.GetSubsection(string name)
            {
                // Same blank-name precondition as the other members.
                Contract.Requires<ArgumentException>(!string.IsNullOrWhiteSpace(name), "!string.IsNullOrWhiteSpace(name)");
                Contract.Ensures(Contract.Result<ISettingsSection>() != null);

                // The wrapper is new on every call and checks the child's own children, so a
                // malformed child throws here even though it was found by name.
                var result = new XmlSettingsSection(getSubsectionElement(name));
                return result;
            }

            /// <summary>
            ///     Gets the specified leaf <see cref="ISettingsValue"/>.
            /// </summary>
            /// <param name="name">
            ///     The name of the leaf <see cref="ISettingsValue"/> to get. The name is compared using an ordinal
            ///     (case-sensitive) comparison.
            /// </param>
            /// <returns>Returns the specified <see cref="ISettingsValue"/>.</returns>
            /// <remarks>
            ///     The client is responsible of the scope of the returned instance. The returned
            ///     <see cref="ISettingsValue"/> is not a leaf of the related <see cref="ISettingsSection"/>, therefore,
            ///     any data modification will imply a change in the related <see cref="ISettingsSection"/> and all its
            ///     <see cref="ISettingsSection"/> subsections, and their leaf values.
            /// </remarks>
            /// <exception cref="ArgumentException">
            ///     A <see cref="ArgumentException"/> is thrown when the specified string
            ///     <paramref name="name"/> is <see langword="null"/> or is white space.
            ///     <para/>
            ///     A <see cref="CrosscuttingConcernsException"/> is thrown when a leaf value with the specified name is
            ///     not found.
            /// </exception>
            ISettingsValue ISettingsSection.GetValue(string name)
            {
                // Same blank-name precondition as the other members.
                Contract.Requires<ArgumentException>(!string.IsNullOrWhiteSpace(name), "!string.IsNullOrWhiteSpace(name)");
                Contract.Ensures(Contract.Result<ISettingsValue>() != null);

                // getValueElement throws CrosscuttingConcernsException when no single match
                // exists, so a null result never reaches the XmlSettingsValue constructor.
                var result = new XmlSettingsValue(getValueElement(name));
                return result;
            }

            /// <summary>
            ///     Creates and adds a new child <see cref="ISettingsSection"/> to the related
            ///     <see cref="ISettingsSection"/>.
            /// </summary>
            /// <param name="name">
            ///     The name of the child <see cref="ISettingsSection"/> to create. The name is compared using an ordinal
            ///     (case-sensitive) comparison.
            /// </param>
            /// <returns>Returns the added <see cref="ISettingsSection"/>.</returns>
            /// <remarks>
            ///     The client is responsible of the scope of the returned instance. The returned
            ///     <see cref="ISettingsSection"/> is not a child of the related <see cref="ISettingsSection"/>, therefore,
            ///     any data modification will imply a change in the related <see cref="ISettingsSection"/> and all its
            ///     subsections.
            /// </remarks>
            /// <exception cref="ArgumentException">
            ///     A <see cref="ArgumentException"/> is thrown when the specified string
            ///     <paramref name="name"/> is <see langword="null"/> or is white space.
            ///     <para/>
            ///     A <see cref="CrosscuttingConcernsException"/> is thrown when a child section with the specified name
            ///     already exists.
            /// </exception>
            ISettingsSection ISettingsSection.CreateSubsection(string name)
            {
                Contract.Requires<ArgumentException>(!string.IsNullOrWhiteSpace(name), "!string.IsNullOrWhiteSpace(name)");
                Contract.Ensures(Contract.Result<ISettingsSection>() != null);

                // Goes through Subsections, so every existing child is wrapped and checked during
                // this scan; a malformed sibling throws here before the duplicate test can finish.
                if (asSettingSection.Subsections.Any(s => s.Name.ByOrdinal(name)))
                    throw new CrosscuttingConcernsException(
                        Localization.strSpecifiedSectionAlreadyExists.AsFormat(
                            asSettingSection.LocationInfo, name, asSettingSection.Name));

                // The new element carries only the Name attribute and has no children, so its own
                // validation when it is wrapped below always succeeds.
                var childSectionElement = new XElement(tagSection, new XAttribute(tagName, name));
                // Add appends the child after all existing children; from this point it is part of
                // the shared tree.
                settingsSectionElement.Add(childSectionElement);

                // The wrapper holds the element that was just attached, so edits through it land
                // inside this section.
                var result = new XmlSettingsSection(childSectionElement);
                return result;
            }

            /// <summary>
            ///     Creates and adds a new leaf <see cref="ISettingsValue"/> to the related
            ///     <see cref="ISettingsSection"/>.
            /// </summary>
            /// <param name="name">
            ///     The name of the leaf <see cref="ISettingsValue"/> to create. The name is compared using an ordinal
            ///     (case-sensitive) comparison.
            /// </param>
            /// <returns>Returns the added <see cref="ISettingsValue"/>.</returns>
            /// <remarks>
            ///     The client is responsible of the scope of the returned instance. The returned
            ///     <see cref="ISettingsValue"/> is not a leaf of the related <see cref="ISettingsSection"/>, therefore,
            ///     any data modification will imply a change in the related <see cref="ISettingsSection"/> and all its
            ///     <see cref="ISettingsSection"/> subsections, and their leaf values.
            /// </remarks>
            /// <exception cref="ArgumentException">
            ///     A <see cref="ArgumentException"/> is thrown when the specified string
            ///     <paramref name="name"/> is <see langword="null"/> or is white space.
            ///     <para/>
            ///     A <see cref="CrosscuttingConcernsException"/> is thrown when a leaf value with the specified name
            ///     already exists.
            /// </exception>
            ISettingsValue ISettingsSection.CreateValue(string name)
            {
                // Same blank-name precondition as the other members.
                Contract.Requires<ArgumentException>(!string.IsNullOrWhiteSpace(name), "!string.IsNullOrWhiteSpace(name)");
                Contract.Ensures(Contract.Result<ISettingsValue>() != null);

                // Goes through Values, so every existing "Value" child is wrapped during this scan
                // before the names are compared with ByOrdinal.
                if (asSettingSection.Values.Any(s => s.Name.ByOrdinal(name)))
                    throw new CrosscuttingConcernsException(
                        Localization.strSpecifiedValueAlreadyExists.AsFormat(
                            LocationInfo, name, asSettingSection.Name));

                // The "Value" tag is written as a literal here, matching the literal used by
                // ValueElements and by validation.
                var childValueElement = new XElement("Value", new XAttribute(tagName, name));
                settingsSectionElement.Add(childValueElement);

                // The returned wrapper holds the element now attached to this section.
                var result = new XmlSettingsValue(childValueElement);
                return result;
            }

            /// <summary>
            ///     Deletes the specified child <see cref="ISettingsSection"/>.
            /// </summary>
            /// <param name="name">
            ///     The name of the child <see cref="ISettingsSection"/> to delete. The name is compared using an
            ///     ordinal (case-sensitive) comparison.
            /// </param>
            /// <remarks>
            ///     The client is responsible of the scope of the deleted instance. The deleted
            ///     <see cref="ISettingsSection"/> is not a child of the related <see cref="ISettingsSection"/>, therefore,
            ///     any data modification will imply a change in the related <see cref="ISettingsSection"/> and all its
            ///     subsections.
            /// </remarks>
            /// <exception cref="ArgumentException">
            ///     A <see cref="ArgumentException"/> is thrown when the specified string
            ///     <paramref name="name"/> is <see langword="null"/> or is white space.
            ///     <para/>
            ///     A <see cref="CrosscuttingConcernsException"/> is thrown when a child section with the specified name is
            ///     not found.
            /// </exception>
            void ISettingsSection.DeleteSubsection(string name)
            {
                // getSubsectionElement throws when no single match exists, so nothing is removed
                // in that case.
                Contract.Requires<ArgumentException>(!string.IsNullOrWhiteSpace(name), "!string.IsNullOrWhiteSpace(name)");

                // Get and remove the subsection.
                getSubsectionElement(name).Remove();
            }

            /// <summary>
            ///     Deletes the specified leaf <see cref="ISettingsValue"/>.
            /// </summary>
            /// <param name="name">
            ///     The name of the leaf <see cref="ISettingsValue"/> to delete. The name is compared using an ordinal
            ///     (case-sensitive) comparison.
            /// </param>
            /// <remarks>
            ///     The client is responsible of the scope of the deleted instance. The deleted
            ///     <see cref="ISettingsValue"/> is not a leaf of the related <see cref="ISettingsSection"/>, therefore,
            ///     any data modification will imply a change in the related <see cref="ISettingsSection"/> and all its
            ///     <see cref="ISettingsSection"/> subsections, and their leaf values.
            /// </remarks>
            /// <exception cref="ArgumentException">
            ///     A <see cref="ArgumentException"/> is thrown when the specified string
            ///     <paramref name="name"/> is <see langword="null"/> or is white space.
            ///     <para/>
            ///     A <see cref="CrosscuttingConcernsException"/> is thrown when a leaf value with the specified name is
            ///     not found.
            /// </exception>
            void ISettingsSection.DeleteValue(string name)
            {
                // Same as DeleteSubsection: the lookup throws first when there is no single match,
                // leaving the tree unchanged.
                Contract.Requires<ArgumentException>(!string.IsNullOrWhiteSpace(name), "!string.IsNullOrWhiteSpace(name)");

                // Get and remove the leaf value.
                getValueElement(name).Remove();
            }
            #endregion

            #region ============================================================================================= METHODS (General purpose)
            /// <exception cref="CrosscuttingConcernsException">
            ///     A <see cref="CrosscuttingConcernsException"/> is thrown when the underlying section element
            ///     is invalid.
            /// </exception>
            void validateSectionElement()
            {
                // Get the unknown "Section"/"Value" XML elements of the underlying SECTION element.
                var unknownElementsCount =
                    settingsSectionElement.Elements()
                        .Where(e => !e.Name.LocalName.ByOrdinal(tagSection) && !e.Name.LocalName.ByOrdinal("Value"))
                        .Count();
                // Any child other than "Section" or "Value" fails the whole section; because only
                // local names are compared, the check ignores namespaces.
                if (unknownElementsCount > 0)
                    throw new CrosscuttingConcernsException(Localization.strSectionElementsUnknown.AsFormat(LocationInfo));

                // Get the number of SECTION elements, if any, that does not contain the "NAME" attribute.
                var subsectionsWithoutNameCount =
                    settingsSectionElement.Elements(tagSection).Where(e => e.Attribute(tagName) == null).Count();
                // The missing-name checks must run before the grouping below, because GroupBy
                // reads Attribute(tagName).Value and would otherwise fail on a null attribute.
                if (subsectionsWithoutNameCount > 0)
                    throw new CrosscuttingConcernsException(Localization.strSubsectionsDoNotHaveName.AsFormat(LocationInfo));

                // Get the number of values ("Value" XML elements), if any, that does not contain the "Name" attribute.
                var valuesWithoutNameCount =
                    settingsSectionElement.Elements("Value").Where(e => e.Attribute(tagName) == null).Count();
                // Values follow the same rule as sections: every "Value" child must carry a Name
                // attribute.
                if (valuesWithoutNameCount > 0)
                    throw new CrosscuttingConcernsException(Localization.strValuesDoNotHaveName.AsFormat(LocationInfo));

                // Get all the the SECTION XML elements of the underlying SECTION element.
                var groupedByName =
                    settingsSectionElement.Elements(tagSection).GroupBy(e => e.Attribute(tagName).Value);
                // Example: children named "A", "A" and "B" form groups A(2) and B(1), so this
                // array holds only "A".
                var childSectionNamesDuplicated =
                    groupedByName.Where(g => g.Count() > 1).Select(g => g.Key).ToArray();
                // All duplicated names go into one message, joined with strSeparator; for example,
                // groups A(2) and C(3) give "A, C".
                if (childSectionNamesDuplicated.Length > 0)
                    throw new CrosscuttingConcernsException(
                        Localization.strSubsectionsHaveSameName.AsFormat(
                            LocationInfo, string.Join(strSeparator, childSectionNamesDuplicated)));

                // Get all the the "Value" XML elements of the underlying SECTION element.
                groupedByName = settingsSectionElement.Elements("Value").GroupBy(e => e.Attribute(tagName).Value);
                // Sections and values are grouped separately, so a section and a value may share a
                // name without failing this check.
                var valueNamesDuplicated =
                    groupedByName.Where(g => g.Count() > 1).Select(g => g.Key).ToArray();
                // The message lists every duplicated value name, not just the first one found.
                if (valueNamesDuplicated.Length > 0)
                    throw new CrosscuttingConcernsException(
                        Localization.strValuesHaveSameName.AsFormat(
                            LocationInfo, string.Join(strSeparator, valueNamesDuplicated)));
            }

            /// <summary>
            /// Reads Attribute(tagName).Value without a null check, relying on the constructor's
            /// check that every child section had a Name attribute.
            /// </summary>
            bool containsSubsection(string name)
            {
                return settingsSectionElement.Elements(tagSection)
                        .Where(e => e.Attribute(tagName).Value.ByOrdinal(name))
                        .Count() == 1;
            }

            /// <summary>
            /// Counts every match instead of stopping at the first, so a result of true means the
            /// name occurs exactly once among the direct "Value" children.
            /// </summary>
            bool containsValue(string name)
            {
                return settingsSectionElement.Elements("Value")
                        .Where(e => e.Attribute(tagName).Value.ByOrdinal(name))
                        .Count() == 1;
            }

            /// <summary>
            /// Used by GetSubsection and DeleteSubsection; it returns the live child element, not a
            /// wrapper.
            /// </summary>
            XElement getSubsectionElement(string name)
            {
                try
                {
                    // Single throws InvalidOperationException both when nothing matches and when
                    // several children match.
                    return SubsectionElements.Where(e => e.Attribute(tagName).Value.ByOrdinal(name)).Single();
                }
                catch (InvalidOperationException)
                {
                    // Both cases of Single failing, no match and several matches, end up here and
                    // give the same "does not exist" message.
                    throw new CrosscuttingConcernsException(
                        Localization.strSpecifiedSectionDoesNotExist.AsFormat(
                            LocationInfo, asSettingSection.Name, name));
                }
            }

            /// <summary>
            /// Used by GetValue and DeleteValue; it mirrors getSubsectionElement for "Value"
            /// children.
            /// </summary>
            XElement getValueElement(string name)
            {
                try
                {
                    // As with subsections, zero or several matches make Single throw, and the
                    // catch below turns that into CrosscuttingConcernsException.
                    return ValueElements.Where(e => e.Attribute(tagName).Value.ByOrdinal(name)).Single();
                }
                catch (InvalidOperationException)
                {
                    // The message carries this section's location and name along with the
                    // requested value name.
                    throw new CrosscuttingConcernsException(
                        Localization.strSpecifiedValueDoesNotExist.AsFormat(
                            LocationInfo, asSettingSection.Name, name));
                }
            }
            #endregion

            #region ============================================================================================= FIELDS
            /// <summary>
            /// Element name for sections, used both in the constructor's local-name check and as
            /// the XName for child lookups and new children.
            /// </summary>
            const string tagSection = "Section";
            /// <summary>
            /// Attribute that holds the name of both sections and values.
            /// </summary>
            const string tagName = "Name";
            /// <summary>
            /// Joins duplicate names in the validation error messages.
            /// </summary>
            const string strSeparator = ", ";
            #endregion
        }
}
