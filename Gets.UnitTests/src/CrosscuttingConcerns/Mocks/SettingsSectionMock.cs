/*
 * Stands in for a settings section in unit tests by keeping fake subsections and values in two
 * lists that a test fills through the constructor or the list properties. The interface members
 * then look those lists up by exact, case-sensitive name. Create and Delete calls never change the
 * lists. They only record the name they were given so a test can assert on it later, and Create
 * hands back whatever object the test preset. All interface members are explicit, so code under
 * test sees only the interface while the test works through the public setup properties.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Diagnostics.Contracts;
using Gets.CrosscuttingConcerns;

namespace Gets.UnitTests.CrosscuttingConcerns.Mocks
{
	public sealed class SettingsSectionMock : ISettingsSection
	{
		/// <summary>
		/// Read-only lists are exposed directly, so tests can add items after construction and
		/// lookups see them at once.
		/// </summary>
		private readonly List<SettingsSectionMock> subsectionsList = new List<SettingsSectionMock>();
		private readonly List<SettingsValueMock> valuesList = new List<SettingsValueMock>();

		public SettingsSectionMock(string nameToRet)
		{
			NameToRet = nameToRet;
		}

		public SettingsSectionMock(string nameToRet, IEnumerable<SettingsSectionMock> subsections,
			IEnumerable<SettingsValueMock> values)
		{
			NameToRet = nameToRet;
			// A null sequence leaves the list empty instead of reaching AddRange.
			if (subsections != null)
			{
				SubsectionsList.AddRange(subsections);
			}
			if (values != null)
			{
				ValuesList.AddRange(values);
			}
		}

		public SettingsSectionMock()
		{
		}

		public string NameToRet { get; set; }

		public List<SettingsSectionMock> SubsectionsList
		{
			get { return this.subsectionsList; }
		}

		public List<SettingsValueMock> ValuesList
		{
			get { return this.valuesList; }
		}

		public ISettingsSection CreateSubsectionToRet { get; set; }

		public string CreateSubsectionNameThatWasPassed { get; set; }

		public ISettingsValue CreateValueToRet { get; set; }

		public string CreateValueNameThatWasPassed { get; set; }

		public string DeleteSubsectionNameThatWasPassed { get; set; }

		public string DeleteValueNameThatWasPassed { get; set; }

		IEnumerable<ISettingsSection> ISettingsSection.Subsections
		{
			get
			{
				Contract.Ensures(Contract.Result<IEnumerable<ISettingsSection>>() != null);
				var result = SubsectionsList;
				return result;
			}
		}

		IEnumerable<ISettingsValue> ISettingsSection.Values
		{
			get
			{
				Contract.Ensures(Contract.Result<IEnumerable<ISettingsValue>>() != null);
				var result = ValuesList;
				return result;
			}
		}

		string ISettingsSection.LocationInfo
		{
			get
			{
				Contract.Ensures(!string.IsNullOrWhiteSpace(Contract.Result<string>()));
				string result = "MockFile.xml Line:33 Pos:77";
				return result;
			}
		}

		string ISettingsSection.Name
		{
			get
			{
				Contract.Ensures(!string.IsNullOrWhiteSpace(Contract.Result<string>()));
				string result = NameToRet;
				return result;
			}
		}

		bool ISettingsSection.ContainsSubsection(string name)
		{
			Contract.Requires<ArgumentException>(!string.IsNullOrWhiteSpace(name));

			// Exactly one match is required, so a duplicated name reports false just like a
			// missing one: two subsections named "Ports" make ContainsSubsection("Ports") false.
			bool result =
				(SubsectionsList.Where(s => string.Compare(s.NameToRet, name, StringComparison.Ordinal) == 0).Count() == 1);

			return result;
		}
		
		bool ISettingsSection.ContainsValue(string name)
		{
			Contract.Requires<ArgumentException>(!string.IsNullOrWhiteSpace(name));

			bool result =
				(ValuesList.Where(v => string.Compare(v.NameToRet, name, StringComparison.Ordinal) == 0).Count() == 1);

			return result;
		}

		ISettingsSection ISettingsSection.GetSubsection(string name)
		{
			Contract.Requires<ArgumentException>(!string.IsNullOrWhiteSpace(name));
			Contract.Ensures(Contract.Result<ISettingsSection>() != null);

			ISettingsSection result;
			try
			{
				// Single throws InvalidOperationException both for no match and for several, and
				// both cases become a CrosscuttingConcernsException, in line with
				// ContainsSubsection's exactly-one rule.
				result = SubsectionsList.Where(s => string.Compare(s.NameToRet, name, StringComparison.Ordinal) == 0).
					Single();
			}
			catch (InvalidOperationException)
			{
				throw new CrosscuttingConcernsException("Specified section is not found");
			}

			return result;
		}

		ISettingsValue ISettingsSection.GetValue(string name)
		{
			Contract.Requires<ArgumentException>(!string.IsNullOrWhiteSpace(name));
			Contract.Ensures(Contract.Result<ISettingsValue>() != null);

			ISettingsValue result;
			try
			{
				// Same exactly-one lookup as GetSubsection, over the values list.
				result = ValuesList.Where(v => string.Compare(v.NameToRet, name, StringComparison.Ordinal) == 0).Single();
			}
			catch (InvalidOperationException)
			{
				throw new CrosscuttingConcernsException("Specified section is not found");
			}

			return result;
		}

		ISettingsSection ISettingsSection.CreateSubsection(string name)
		{
			Contract.Requires<ArgumentException>(!string.IsNullOrWhiteSpace(name));
			Contract.Ensures(Contract.Result<ISettingsSection>() != null);

			// Only the name is recorded; the subsection list is not touched, so a later
			// GetSubsection with this name still fails unless the test added it.
			CreateSubsectionNameThatWasPassed = name;
			var result = CreateSubsectionToRet;

			return result;
		}

		ISettingsValue ISettingsSection.CreateValue(string name)
		{
			Contract.Requires<ArgumentException>(!string.IsNullOrWhiteSpace(name));
			Contract.Ensures(Contract.Result<ISettingsValue>() != null);

			CreateValueNameThatWasPassed = name;
			// With nothing preset, a fresh value named after the request is returned; the string[]
			// cast selects the array constructor, so both stored values are null and HasValue is
			// false.
			var result = CreateValueToRet ?? new SettingsValueMock(name, (string[])null);

			return result;
		}

		void ISettingsSection.DeleteSubsection(string name)
		{
			Contract.Requires<ArgumentException>(!string.IsNullOrWhiteSpace(name));

			// Deletion is only recorded, so the list keeps the entry.
			DeleteSubsectionNameThatWasPassed = name;
		}

		void ISettingsSection.DeleteValue(string name)
		{
			Contract.Requires<ArgumentException>(!string.IsNullOrWhiteSpace(name));

			DeleteValueNameThatWasPassed = name;
		}
	}
}
