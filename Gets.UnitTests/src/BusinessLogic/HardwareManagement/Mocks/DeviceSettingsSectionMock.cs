/*
 * Fakes a device's settings section for unit tests. It serves named values and nested subsections
 * from two in-memory lists, which are filled through the constructor or the exposed list
 * properties. The device-specific properties (classifications, factory assembly, log verbosity,
 * bound subsections) are derived by looking values up through the class's own ISettingsSection
 * members. Create and delete calls change no list; they only store the name passed so a test can
 * assert on it, and the create calls return whatever section or value the test preset. Name
 * lookups are ordinal and case-sensitive, and the Contains checks accept a name only when exactly
 * one entry carries it.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Linq;

using Gets.Api.HardwareDevelopment;

using Gets.CrosscuttingConcerns;
using Gets.UnitTests.CrosscuttingConcerns.Mocks;
using Gets.UnitTests.BusinessLogic.HardwareManagement.Mocks;


namespace Gets.UnitTests.BusinessLogic.HardwareManagement.Mocks
{
    /// <summary>
    /// Represents an instance of class DeviceSettingsSectionMock.
    /// </summary>
    public sealed class DeviceSettingsSectionMock : IDeviceSettingsSection
    {
        /// <summary>
        /// List of subsections.
        /// </summary>
        private readonly List<DeviceSettingsSectionMock> subsectionsList = new List<DeviceSettingsSectionMock>();

        /// <summary>
        /// List of values.
        /// </summary>
        private readonly List<SettingsValueMock> valuesList = new List<SettingsValueMock>();

        /// <summary>
        /// Initializes a new instance of the <see cref="DeviceSettingsSectionMock" /> class.
        /// </summary>
        /// <param name="nameToRet">Name to return.</param>
        public DeviceSettingsSectionMock(string nameToRet)
        {
            this.NameToRet = nameToRet;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="DeviceSettingsSectionMock" /> class.
        /// </summary>
        /// <param name="nameToRet">Name to return.</param>
        /// <param name="subsections">Subsections.</param>
        /// <param name="values">Values.</param>
        public DeviceSettingsSectionMock(string nameToRet, IEnumerable<DeviceSettingsSectionMock> subsections, IEnumerable<SettingsValueMock> values)
        {
            this.NameToRet = nameToRet;
            // A null sequence leaves the list empty instead of failing. The elements are added to
            // this mock's own list, so later changes to the caller's collection do not show here,
            // though the section and value objects themselves are shared.
            if (subsections != null)
            {
                subsectionsList.AddRange(subsections);
            }

            if (values != null)
            {
                valuesList.AddRange(values);
            }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="DeviceSettingsSectionMock" /> class.
        /// </summary>
        public DeviceSettingsSectionMock()
        {
        }

        /// <summary>
        /// Gets or sets Name to return.
        /// </summary>
        public string NameToRet { get; set; }

        /// <summary>
        /// Gets SubsectionsList.
        /// </summary>
        public List<DeviceSettingsSectionMock> SubsectionsList
        {
            // Returns the live list, not a copy, so a test can add or remove subsections after
            // construction and every lookup below sees the change.
            get { return subsectionsList; }
        }

        /// <summary>
        /// Gets ValuesList.
        /// </summary>
        public List<SettingsValueMock> ValuesList
        {
            get { return valuesList; }
        }

        /// <summary>
        /// Gets the device subsections, with bound subsections replaced by the sections they refer to.
        /// </summary>
        public IEnumerable<IDeviceSettingsSection> DeviceSubsections
        {
            get
            {
                Contract.Ensures(Contract.Result<IEnumerable<IDeviceSettingsSection>>() != null);
                Contract.Ensures(Contract.Result<IEnumerable<IDeviceSettingsSection>>().All(v => v != null));

                // A new list is built on every read, so each enumeration reflects the current
                // SubsectionsList.
                IList<IDeviceSettingsSection> settings = new List<IDeviceSettingsSection>();

                foreach (var subSection in subsectionsList)
                {
                    // The cast reaches ContainsValue and GetValue, which are implemented
                    // explicitly for ISettingsSection and so cannot be called through the class
                    // type directly.
                    IDeviceSettingsSection settingsSection = subSection;

                    // A subsection holding exactly one value named Bind stands for a sibling. Its
                    // Bind text must equal the NameToRet of exactly one subsection in this same
                    // list, because SingleOrDefault throws InvalidOperationException when several
                    // match.
                    if (settingsSection.ContainsValue("Bind"))
                    {
                        DeviceSettingsSectionMock refSection = subsectionsList.SingleOrDefault(s => s.NameToRet == settingsSection.GetValue("Bind").Read<string>());
                        // The target is flagged and added in place of the binding subsection, and
                        // the flag is never cleared. Example: subsections A (Bind = B) and B yield
                        // [B, B] with B.IsBind true, and A itself does not appear.
                        refSection.IsBind = true;
                        settings.Add(refSection);
                    }
                    else
                    {
                        settings.Add(settingsSection);
                    }
                }

                IEnumerable<IDeviceSettingsSection> ret = settings;
                return ret;
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether this section was referenced by a bound subsection.
        /// </summary>
        public bool IsBind { get; set; }

        /// <summary>
        /// Gets Classifications.
        /// </summary>
        public string[] Classifications
        {
            get
            {
                // GetValue takes the first value named DeviceClassification and throws
                // InvalidOperationException when there is none; ReadValues turns its contents into
                // the returned string array.
                string[] classifications = ((ISettingsSection)this).GetValue("DeviceClassification").ReadValues<string>();
                Contract.Ensures(Contract.Result<string[]>() != null);
                Contract.Ensures(Contract.Result<string[]>().Length > 0);
                Contract.Ensures(Contract.Result<string[]>().All(c => !string.IsNullOrWhiteSpace(c)));
                Contract.Ensures(Contract.Result<string[]>().Length == Contract.Result<string[]>().Distinct().Count());

                return classifications;
            }
        }

        /// <summary>
        /// Gets DeviceAssembly.
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1065:DoNotRaiseExceptionsInUnexpectedLocations")]
        public string FactoryAssembly
        {
            get
            {
                string factoryAssembly = string.Empty;

                // Both checks must pass: Assembly must be present exactly once and report
                // HasValue. A missing or duplicated Assembly value, or one without a value, raises
                // HardwareException, which is why CA1065 is suppressed for this getter.
                if (((ISettingsSection)this).ContainsValue("Assembly") && ((ISettingsSection)this).GetValue("Assembly").HasValue)
                {
                    factoryAssembly = ((ISettingsSection)this).GetValue("Assembly").Read<string>();
                }
                else
                {
                    throw new Api.HardwareDevelopment.HardwareException();
                }

                string ret = factoryAssembly;
                Contract.Ensures(!string.IsNullOrEmpty(Contract.Result<string>()));
                return ret;
            }
        }

        /// <summary>
        /// Gets LogVerbosity.
        /// </summary>
        public VerbosityLevel LogVerbosity
        {
            get
            {
                // Off is the result when no single LogVerbosity value exists. Otherwise the text
                // must be something Enum.Parse accepts for VerbosityLevel; parsing is
                // case-sensitive, and unparsable text throws ArgumentException.
                VerbosityLevel ret = VerbosityLevel.Off;
                if (((ISettingsSection)this).ContainsValue("LogVerbosity"))
                {
                    string stringRepresentation = ((ISettingsSection)this).GetValue("LogVerbosity").Read<string>();
                    ret = (VerbosityLevel)Enum.Parse(typeof(VerbosityLevel), stringRepresentation);
                }

                return ret;
            }
        }

        /// <summary>
        /// Gets or sets CreateSubsectionToRet.
        /// </summary>
        public ISettingsSection CreateSubsectionToRet { get; set; }

        /// <summary>
        /// Gets or sets CreateSubsectionNameThatWasPassed.
        /// </summary>
        public string CreateSubsectionNameThatWasPassed { get; set; }

        /// <summary>
        /// Gets or sets CreateValueToRet.
        /// </summary>
        public ISettingsValue CreateValueToRet { get; set; }

        /// <summary>
        /// Gets or sets CreateValueNameThatWasPassed.
        /// </summary>
        public string CreateValueNameThatWasPassed { get; set; }

        /// <summary>
        /// Gets or sets DeleteSubsectionNameThatWasPassed.
        /// </summary>
        public string DeleteSubsectionNameThatWasPassed { get; set; }

        /// <summary>
        /// Gets or sets DeleteValueNameThatWasPassed.
        /// </summary>
        public string DeleteValueNameThatWasPassed { get; set; }

        /// <summary>
        /// Gets Subsections.
        /// </summary>
        IEnumerable<ISettingsSection> ISettingsSection.Subsections
        {
            get
            {
                // Exposes the live SubsectionsList itself, so binding subsections appear here
                // unresolved, unlike in DeviceSubsections.
                IEnumerable<ISettingsSection> ret = SubsectionsList;
                Contract.Ensures(Contract.Result<IEnumerable<ISettingsSection>>() != null);
                return ret;
            }
        }

        /// <summary>
        /// Gets Values.
        /// </summary>
        IEnumerable<ISettingsValue> ISettingsSection.Values
        {
            get
            {
                // Exposes the live ValuesList with no filtering.
                IEnumerable<ISettingsValue> ret = ValuesList;
                Contract.Ensures(Contract.Result<IEnumerable<ISettingsValue>>() != null);
                return ret;
            }
        }

        /// <summary>
        /// Gets LocationInfo.
        /// </summary>
        string ISettingsSection.LocationInfo
        {
            get
            {
                // Every section reports the same fixed location text, whatever its name or
                // contents.
                string locationInfo = "MockFile.xml Line:33 Pos:77";
                string ret = locationInfo;

                Contract.Ensures(!string.IsNullOrWhiteSpace(Contract.Result<string>()));

                return ret;
            }
        }

        /// <summary>
        /// Gets Name.
        /// </summary>
        string ISettingsSection.Name
        {
            get
            {
                // Returns NameToRet unchanged; the parameterless constructor leaves it null until
                // a test sets it.
                string ret = this.NameToRet;
                Contract.Ensures(!string.IsNullOrWhiteSpace(Contract.Result<string>()));

                return ret;
            }
        }

        /// <summary>
        /// Determines whether this settings section contains the subsection with the specified name.
        /// </summary>
        /// <param name="name">Subsection's name.</param>
        /// <returns>True if this settings section contains the subsection with the specified name.</returns>
        bool ISettingsSection.ContainsSubsection(string name)
        {
            Contract.Requires<ArgumentException>(!string.IsNullOrWhiteSpace(name));

            // Counts ordinal matches and answers true only for exactly one. A name used by two
            // subsections therefore reports false, even though GetSubsection would still return
            // the first of them.
            bool ret = this.SubsectionsList.Where(s => string.Compare(s.NameToRet, name, StringComparison.Ordinal) == 0).Count() == 1;
            return ret;
        }

        /// <summary>
        /// Determines whether this settings section contains the settings value with the specified name.
        /// </summary>
        /// <param name="name">Value's name.</param>
        /// <returns>True if this settings section contains the settings value with the specified name.</returns>
        bool ISettingsSection.ContainsValue(string name)
        {
            Contract.Requires<ArgumentException>(!string.IsNullOrWhiteSpace(name));

            // Same exactly-one rule for values; DeviceSubsections, FactoryAssembly and
            // LogVerbosity all rely on this check.
            bool ret = this.ValuesList.Where(v => string.Compare(v.NameToRet, name, StringComparison.Ordinal) == 0).Count() == 1;
            return ret;
        }

        /// <summary>
        /// Gets this settings section's subsection with the specified name.
        /// </summary>
        /// <param name="name">The name of the subsection.</param>
        /// <returns>Settings section with the specified name.</returns>
        ISettingsSection ISettingsSection.GetSubsection(string name)
        {
            Contract.Requires<ArgumentException>(!string.IsNullOrWhiteSpace(name));
            // First throws InvalidOperationException when no subsection has the name; with
            // duplicates, the earliest in list order wins.
            ISettingsSection ret = this.SubsectionsList.Where(s => string.Compare(s.NameToRet, name, StringComparison.Ordinal) == 0).First();
            Contract.Ensures(Contract.Result<ISettingsSection>() != null);
            return ret;
        }

        /// <summary>
        /// Gets this settings section's settings value with the specified name.
        /// </summary>
        /// <param name="name">The name of the value.</param>
        /// <returns>Settings value with the specified name.</returns>
        ISettingsValue ISettingsSection.GetValue(string name)
        {
            Contract.Requires<ArgumentException>(!string.IsNullOrWhiteSpace(name));
            // Throws InvalidOperationException when no value has the name; with duplicates, the
            // earliest value in ValuesList is returned.
            ISettingsValue ret = this.ValuesList.Where(v => string.Compare(v.NameToRet, name, StringComparison.Ordinal) == 0).First();
            Contract.Ensures(Contract.Result<ISettingsValue>() != null);
            return ret;
        }

        /// <summary>
        /// Creates an empty subsection on this section.
        /// </summary>
        /// <param name="name">Settings subsection name.</param>
        /// <returns>Created section.</returns>
        ISettingsSection ISettingsSection.CreateSubsection(string name)
        {
            Contract.Requires<ArgumentException>(!string.IsNullOrWhiteSpace(name));
            // Only the latest name is kept, overwriting any earlier call. Nothing is added to
            // SubsectionsList, and the preset CreateSubsectionToRet is returned, which is null
            // unless a test sets it.
            this.CreateSubsectionNameThatWasPassed = name;
            ISettingsSection ret = this.CreateSubsectionToRet;
            Contract.Ensures(Contract.Result<ISettingsSection>() != null);
            return ret;
        }

        /// <summary>
        /// Creates a settings value on this section.
        /// </summary>
        /// <param name="name">Settings value name.</param>
        /// <returns>Created value.</returns>
        ISettingsValue ISettingsSection.CreateValue(string name)
        {
            Contract.Requires<ArgumentException>(!string.IsNullOrWhiteSpace(name));
            // Mirrors CreateSubsection for values: records the name and returns CreateValueToRet
            // without touching ValuesList.
            this.CreateValueNameThatWasPassed = name;
            ISettingsValue ret = this.CreateValueToRet;
            Contract.Ensures(Contract.Result<ISettingsValue>() != null);
            return ret;
        }

        /// <summary>
        /// Deletes this settings subsection with the specified name.
        /// </summary>
        /// <param name="name">Name of the subsection that should be deleted.</param>
        void ISettingsSection.DeleteSubsection(string name)
        {
            Contract.Requires<ArgumentException>(!string.IsNullOrWhiteSpace(name));
            // The subsection stays in SubsectionsList; only the requested name is stored for the
            // test to check.
            this.DeleteSubsectionNameThatWasPassed = name;
        }

        /// <summary>
        /// Deletes a settings value.
        /// </summary>
        /// <param name="name">Name of the value that should be deleted.</param>
        void ISettingsSection.DeleteValue(string name)
        {
            Contract.Requires<ArgumentException>(!string.IsNullOrWhiteSpace(name));
            // As with DeleteSubsection, ValuesList is left intact and only the last name passed is
            // kept.
            this.DeleteValueNameThatWasPassed = name;
        }
    }
}
