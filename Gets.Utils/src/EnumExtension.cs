/*
 * Maps enum values to display text and back. ToStringExt returns the StringValueAttribute text on
 * a value's named field, or the plain member name when the field has none. Parse searches every
 * value of an enum type for one whose ToStringExt text matches the input, and only then defers to
 * Enum.Parse. A value written by ToStringExt can therefore be read back through Parse, while
 * member names and numeric text are still accepted.
 */
namespace Gets.Utils
{
  using System;
  using System.Diagnostics.CodeAnalysis;
  using System.Diagnostics.Contracts;
  using System.Reflection;

  using Gets.CrosscuttingConcerns.Extensions;

  /// <summary>
  /// Extension methods for <see cref="Enum"/>.
  /// </summary>
  public static class EnumExtension
  {
    #region Public Methods and Operators

    /// <summary>
    /// Converts the value of current object to its equivalent string
    /// representation with expecting that the property <see cref="StringValueAttribute"/> is defined.
    /// </summary>
    /// <param name="value">
    /// Enumeration value.
    /// </param>
    /// <returns>
    /// Instance of <see cref="String"/>.
    /// </returns>
    [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0", Justification = "The 'value' parameter is validated by the contaract.")]
    [Pure]
    public static string ToStringExt(this Enum value)
    {
      Contract.Requires<ArgumentNullException>(value != null, "The 'value' can not be a null.");

      var type = value.GetType();

      // Enum fields are named after their members, so the member name from ToString finds the
      // field that may carry the attribute.
      var field = type.GetField(value.ToString());

      // Example: a member Ready marked with StringValueAttribute("ready now") yields "ready now",
      // and an unmarked member Ready yields "Ready".
      return field != null && Attribute.IsDefined(field, typeof(StringValueAttribute))
               ? ((StringValueAttribute)Attribute.GetCustomAttribute(field, typeof(StringValueAttribute))).Value
               : value.ToString();
    }

    /// <summary>
    /// Converts string representation of the value to its enum equivalent instance.
    /// </summary>
    /// <param name="enumType">
    /// The <see cref="Type"/>.
    /// </param>
    /// <param name="value">
    /// String representation of the enumeration value.
    /// </param>
    /// <returns>
    /// Enumeration value corresponds to the received string representation.
    /// </returns>
    public static object Parse(Type enumType, string value)
    {
      return Parse(enumType, value, false);
    }

    /// <summary>
    /// Converts string representation of the value to its enum equivalent instance.
    /// </summary>
    /// <param name="enumType">
    /// The <see cref="Type"/>.
    /// </param>
    /// <param name="value">
    /// String representation of the enumeration value.
    /// </param>
    /// <param name="ignoreCase">
    /// The flag determined that the value must be compare ignoring case.
    /// </param>
    /// <returns>
    /// Enumeration value corresponds to the received string representation.
    /// </returns>
    [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0", Justification = "The 'enumType' is validated by the contract.")]
    public static object Parse(Type enumType, string value, bool ignoreCase)
    {
      Contract.Requires<ArgumentNullException>(enumType != null, "enumType");
      // Only enum types have System.Enum as their direct base type, so every other type is
      // rejected here.
      Contract.Requires<ArgumentException>(enumType.BaseType == typeof(Enum), "enumType");
      Contract.Requires<ArgumentException>(!string.IsNullOrWhiteSpace(value), "value");

      Enum result = null;
      // Values are tried in the order Enum.GetValues returns them and the first match wins, so if
      // two members share one display text the earlier one is returned.
      foreach (Enum en in Enum.GetValues(enumType))
      {
        var text = en.ToStringExt();
        // The display text, not the member name, is compared here, with ignoreCase passed through.
        if (text.ByOrdinal(value, ignoreCase))
        {
          result = en;
          break;
        }
      }

      // When no display text matches, Enum.Parse handles member names, comma-separated names and
      // numeric text, and it throws ArgumentException when none of these fits.
      return result ?? Enum.Parse(enumType, value, ignoreCase);
    }

    #endregion
  }
}
