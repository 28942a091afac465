/*
 * Wraps one XML element named Value with a nonempty Name attribute, and converts its text to and
 * from strings, primitives and enums using one fixed culture whose decimal separator is a dot.
 * Single reads parse the whole text, and array reads split it on spaces. For enums, a
 * space-separated text is rejoined with commas, so it parses as a flag combination. The
 * IsSingleValueOf and IsArrayOf checks run the same conversions as the Read methods but return
 * false on failure, while Read wraps the failure in CrosscuttingConcernsException with the
 * element's location.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Globalization;
using System.Linq;
using System.Xml.Linq;
using Gets.CrosscuttingConcerns.Extensions;

namespace Gets.CrosscuttingConcerns
{
   /// <content> Implementation of ISettingsValue. </content>
   public sealed class XmlSettingsValue : ISettingsValue
   {
      internal const string TagValue = "Value";
      internal const string TagName = "Name";

      /// <summary>
      /// Separates the items of a list value, and the flag names of an enum value, in the element
      /// text.
      /// </summary>
      private const char dataSeparator = ' ';
      /// <summary>
      /// Enum.Parse expects flag names joined by commas, so space-separated names are rejoined with
      /// this before parsing.
      /// </summary>
      private const string enumFlagsSeparator = ",";

      /// <summary>
      /// Shared by every conversion, so text is read and written the same way whatever the process
      /// culture is.
      /// </summary>
      private static readonly CultureInfo xmlSettingsCulture;
      private readonly XElement settingsValueElement;

      [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0", Justification = "A Code Contract is used")]
      internal XmlSettingsValue(XElement settingsValueElement)
      {
         Contract.Requires<ArgumentNullException>(settingsValueElement != null, "settingsValueElement");
         // The checks run in this order: the local name must equal Value by ordinal comparison,
         // then a Name attribute must exist, then it must be nonempty. The same element is stored,
         // so writes change the caller's XML tree.
         if (settingsValueElement.Name.LocalName.ByOrdinal(TagValue) == false)
            throw new CrosscuttingConcernsException(Localization.strValueElementNameInvalid.AsFormat(settingsValueElement.GetLocationInfo()));
         if (settingsValueElement.Attribute(TagName) == null)
            throw new CrosscuttingConcernsException(Localization.strValueNameAttributeNotFound.AsFormat(settingsValueElement.GetLocationInfo()));
         if (string.IsNullOrEmpty(settingsValueElement.Attribute(TagName).Value))
            throw new CrosscuttingConcernsException(Localization.strValueNameAttributeInvalid.AsFormat(settingsValueElement.GetLocationInfo()));
         this.settingsValueElement = settingsValueElement;
      }

      /// <summary> Location information for this object instance. </summary>
      public string LocationInfo
      {
         get
         {
            Contract.Ensures(!string.IsNullOrWhiteSpace(Contract.Result<string>()));
            string resultValue = (settingsValueElement).GetLocationInfo();
            return resultValue;
         }
      }

      string ISettingsValue.Name
      {
         get
         {
            Contract.Ensures(!string.IsNullOrEmpty(Contract.Result<string>()));
            string resultValue = settingsValueElement.Attribute(TagName).Value;
            return resultValue;
         }
      }

      bool ISettingsValue.HasValue
      {
         // IsEmpty is true only for an element with no content at all, so a Value element written
         // with an empty open and close tag counts as holding the empty string.
         get { return settingsValueElement.IsEmpty == false; }
      }

      private ISettingsValue asSettingValue
      {
         get { return this; }
      }

      [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0", Justification = "A Code Contract is used")]
      bool ISettingsValue.IsSupported(Type type)
      {
         Contract.Requires<ArgumentNullException>(type != null);
         // Primitive types include bool, char, the integer types, double and single, but not
         // decimal or DateTime, so those are unsupported.
         bool resultValue = (type == typeof(string) || type.IsPrimitive) || type.IsEnum;
         return resultValue;
      }

      bool ISettingsValue.IsSingleValueOf(Type type)
      {
         Contract.Requires<ArgumentNullException>(type != null);
         bool resultValue = false;
         // This runs before the type check, so an empty element throws even for an unsupported
         // type.
         throwOnEmptyValue();
         if (asSettingValue.IsSupported(type))
         {
            resultValue = true;
            try
            {
               if (type.IsEnum)
               {
                  string result = settingsValueElement.Value;
                  // For example, "Read Write" becomes "Read,Write", so Enum.Parse combines both
                  // flags. A single name passes through unchanged.
                  if (settingsValueElement.Value.Contains(dataSeparator))
                     result = string.Join(enumFlagsSeparator, result.Split(new char[] {dataSeparator, enumFlagsSeparator[0]}, StringSplitOptions.RemoveEmptyEntries));
                  Enum.Parse(type, result, ignoreCase: true);
               }
               else
                  Convert.ChangeType(settingsValueElement.Value, type, xmlSettingsCulture);
            }
            catch (SystemException)
            {
               // FormatException, OverflowException, InvalidCastException and ArgumentException
               // all derive from SystemException, so any failed conversion gives false.
               resultValue = false;
            }
         }
         return resultValue;
      }

      bool ISettingsValue.IsArrayOf(Type type)
      {
         Contract.Requires<ArgumentNullException>(type != null);
         bool resultValue = false;
         // Unlike IsSingleValueOf, an unsupported type returns false here before the empty check.
         if (asSettingValue.IsSupported(type))
         {
            throwOnEmptyValue();
            // Each item is converted on its own; for example, "1 2 3" passes as int and "1 x"
            // fails. Text made only of spaces gives no items, so the result is true.
            string[] values = settingsValueElement.Value.Split(new char[] {dataSeparator}, StringSplitOptions.RemoveEmptyEntries);
            resultValue = true;
            try
            {
               foreach (string value in values)
               {
                  if (type.IsEnum)
                     Enum.Parse(type, value, ignoreCase: true);
                  else
                     Convert.ChangeType(value, type, xmlSettingsCulture);
               }
            }
            catch (SystemException)
            {
               resultValue = false;
            }
         }
         return resultValue;
      }

      T ISettingsValue.Read<T>()
      {
         Type resultType = typeof(T);
         // The type is checked first, so an unsupported type is reported even when the element is
         // empty.
         throwOnNonSupportedType(resultType);
         throwOnEmptyValue();
         T resultValue;
         try
         {
            if (resultType.IsEnum)
            {
               string value = settingsValueElement.Value;
               if (settingsValueElement.Value.Contains(dataSeparator))
                  value = string.Join(enumFlagsSeparator, value.Split(new char[] {dataSeparator, enumFlagsSeparator[0]}, StringSplitOptions.RemoveEmptyEntries));

               // Enum.Parse also accepts numeric text such as "3", and does not check that it
               // names a defined member.
               resultValue = (T) Enum.Parse(resultType, value, ignoreCase: true);
            }
            else
               resultValue = (T)Convert.ChangeType(settingsValueElement.Value, resultType, xmlSettingsCulture);
         }
         catch (SystemException ex)
         {
            // The original exception is kept as the inner exception, and the message names the
            // location, the setting name and the target type.
            throw new CrosscuttingConcernsException(Localization.strAssociatedValueCannotBeConvertedToType.AsFormat(LocationInfo, asSettingValue.Name, resultType), ex);
         }
         return resultValue;
      }

      T ISettingsValue.Read<T>(T defaultValue)
      {
         // Any failure, whether an unsupported type, an empty element or bad text, yields
         // defaultValue.
         T resultValue = defaultValue;
         try
         {
            resultValue = asSettingValue.Read<T>();
         }
         catch (CrosscuttingConcernsException)
         {
            // all exceptions thrown by Read<T>() are derived from CrosscuttingConcernsException - no need to catch different exceptions
         }
         return resultValue;
      }

      T[] ISettingsValue.ReadValues<T>()
      {
         Contract.Ensures(Contract.Result<T[]>() != null);
         Type resultType = typeof(T);
         throwOnNonSupportedType(resultType);
         throwOnEmptyValue();
         // For example, " 1  2 " gives {1, 2}. Text made only of spaces gives an empty array, not
         // an exception.
         string[] data = settingsValueElement.Value.Split(new char[] {dataSeparator}, StringSplitOptions.RemoveEmptyEntries);
         var resultValue = new T[data.Length];
         try
         {
            for (int i = 0; i < data.Length; i++)
            {
               if (resultType.IsEnum)
                  resultValue.SetValue(Enum.Parse(resultType, data[i], ignoreCase: true), i);
               else
                  resultValue.SetValue(Convert.ChangeType(data[i], resultType, xmlSettingsCulture), i);
            }
         }
         catch (SystemException ex)
         {
            throw new CrosscuttingConcernsException(Localization.strAssociatedValueCannotBeConvertedToArrayOfType.AsFormat(LocationInfo, asSettingValue.Name, resultType), ex);
         }
         return resultValue;
      }

      void ISettingsValue.Write<T>(T value)
      {
         Type type = typeof(T);
         throwOnNonSupportedType(type);
         // Numbers are written with the dot separator, so Read converts them back. SetValue
         // replaces all existing content of the element.
         var newValue = (string)Convert.ChangeType(value, typeof(string), xmlSettingsCulture);
         settingsValueElement.SetValue(newValue);
      }

      void ISettingsValue.WriteValues<T>(T[] values)
      {
         Contract.Requires<ArgumentNullException>(values != null);
         Type type = typeof(T);
         throwOnNonSupportedType(type);
         // Items are joined with single spaces, so ReadValues splits them back. An empty array
         // writes an empty string, which leaves HasValue true and reads back as an empty array.
         IEnumerable<string> resultValues = values.Select<T, string>(toSettingsString);
         string newValue = string.Join(dataSeparator.ToString(CultureInfo.CurrentCulture), resultValues);
         settingsValueElement.SetValue(newValue);
      }

      private void throwOnEmptyValue()
      {
         if (asSettingValue.HasValue == false)
            throw new CrosscuttingConcernsException(Localization.strObjectDoesNotHaveAssociatedValue.AsFormat(LocationInfo, asSettingValue.Name));
      }

      private void throwOnNonSupportedType(Type type)
      {
         if (asSettingValue.IsSupported(type) == false)
            throw new CrosscuttingConcernsException(Localization.strSpecifiedTypeIsNotSupported.AsFormat(LocationInfo, type));
      }

      private static string toSettingsString<T>(T element)
      {
         string text = Convert.ToString(element, xmlSettingsCulture);
         if (typeof(T).IsEnum)
            text = text.Replace(enumFlagsSeparator + dataSeparator, enumFlagsSeparator);
         return text;
      }

      static XmlSettingsValue()
      {
         // Passing false ignores the user's overrides of the en-US settings. The replacement
         // NumberFormatInfo has invariant defaults, with the decimal separator set explicitly to a
         // dot.
         xmlSettingsCulture = new CultureInfo("en-US", false) { NumberFormat = new NumberFormatInfo { NumberDecimalSeparator = "." } };
      }
   }
}
