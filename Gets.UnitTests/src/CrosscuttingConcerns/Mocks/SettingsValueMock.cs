/*
 * Fakes one settings value: a test supplies a name and either a single object or a string array,
 * and reads convert those stored objects on demand with Convert.ChangeType under the current
 * culture. ValueToRet drives HasValue, Read and IsSingleValueOf, while ValuesToRet drives
 * ReadValues; each constructor fills both so they agree. The string "empty" marks a missing value,
 * which makes Read with a default fall back.
 */
using System;
using System.Globalization;
using System.Diagnostics.Contracts;
using Gets.CrosscuttingConcerns;

namespace Gets.UnitTests.CrosscuttingConcerns.Mocks
{
	public sealed class SettingsValueMock : ISettingsValue
	{
		private string locationInfo;

		public SettingsValueMock(string nameToRet, object value)
		{
			NameToRet = nameToRet;
			ValueToRet = value;
			// A single value also becomes a one-element array, so ReadValues returns one item; a
			// null value gives { null }.
			ValuesToRet = new[] { value };
		}

		public SettingsValueMock(string nameToRet, string[] values)
		{
			NameToRet = nameToRet;
			ValuesToRet = values;
			// The first element doubles as the single value: { "1", "2" } makes Read<int>() return
			// 1, and a null or empty array leaves it null.
			ValueToRet = values != null && values.Length > 0 ? values[0] : null;
		}

		public string NameToRet { get; set; }

		public object ValueToRet { get; set; }

		public object[] ValuesToRet { get; set; }

		public string LocationInfo
		{
			get
			{
				Contract.Ensures(!string.IsNullOrWhiteSpace(Contract.Result<string>()));
				string result = this.locationInfo;

				return result;
			}
			private set
			{
				this.locationInfo = value;
			}
		}

		string ISettingsValue.Name
		{
			get
			{
				Contract.Ensures(!string.IsNullOrEmpty(Contract.Result<string>()));
				string result = NameToRet;
				return result;
			}
		}

		bool ISettingsValue.HasValue
		{
			get
			{
				var emptyValue = ValueToRet as string;
				// A stored "empty" string counts as no value, as does null.
				if (emptyValue != null && emptyValue.CompareTo("empty") == 0)
				{
					return false;
				}
				return (ValueToRet != null);
			}
		}
		bool ISettingsValue.IsSupported(Type type)
		{
			Contract.Requires<ArgumentNullException>(type != null);

			return true;
		}

		bool ISettingsValue.IsSingleValueOf(Type type)
		{
			Contract.Requires<ArgumentNullException>(type != null);

			bool result = true;

			try
			{
				// The converted result is discarded; only whether conversion throws matters, so
				// "abc" to int (FormatException) or "300" to byte (OverflowException) gives false.
				Convert.ChangeType(ValueToRet, type, CultureInfo.CurrentCulture);
			}
			catch (InvalidCastException)
			{
				result = false;
			}
			catch (ArgumentException)
			{
				result = false;
			}
			catch (FormatException)
			{
				result = false;
			}
			catch (OverflowException)
			{
				result = false;
			}

			return result;
		}

		bool ISettingsValue.IsArrayOf(Type type)
		{
			Contract.Requires<ArgumentNullException>(type != null);

			return true;
		}

		T ISettingsValue.Read<T>()
		{
			return (T)Convert.ChangeType(ValueToRet, typeof (T), CultureInfo.CurrentCulture);
		}

		T[] ISettingsValue.ReadValues<T>()
		{
			Contract.Ensures(Contract.Result<T[]>() != null);

			T[] result = null;
			Type requestedType = typeof(T);
			// Array.CreateInstance with typeof(T) builds a T[], so the cast succeeds; a null
			// ValuesToRet gives an empty array.
			T[] typedResult = Array.CreateInstance(requestedType, ValuesToRet == null ? 0 : ValuesToRet.Length) as T[];
			for (int i = 0; i < typedResult.Length; i++)
			{
				typedResult.SetValue(Convert.ChangeType(ValuesToRet[i], requestedType, CultureInfo.CurrentCulture), i);
			}

			result = typedResult;

			return result;
		}
		
		T ISettingsValue.Read<T>(T defaultValue)
		{
			// The default is used only when HasValue is false; otherwise conversion exceptions
			// from Read propagate.
			return (((ISettingsValue)this).HasValue) ? ((ISettingsValue)this).Read<T>() : defaultValue;
		}
		
		void ISettingsValue.Write<T>(T value)
		{
			throw new NotImplementedException();
		}

		void ISettingsValue.WriteValues<T>(T[] value)
		{
			Contract.Requires<ArgumentNullException>(value != null);

			throw new NotImplementedException();
		}
	}
}
