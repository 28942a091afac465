/*
 * Provides culture-independent string equality and current-culture formatting as extension
 * methods.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Globalization;
using System.Linq;

#pragma warning disable 1587
#pragma warning disable 1591

namespace Gets.CrosscuttingConcerns.Extensions
{
#pragma warning restore 1591

  /// <summary>
  /// This is a common class which contains additional extension functional for string objects.
  /// </summary>
  public static class StringExtension
  {
    /// <summary>
    /// Determines whether two strings are equal.
    /// </summary>
    /// <param name="first">First string to compare.</param>
    /// <param name="second">Second string to compare.</param>
    /// <returns><c>true</c> if two strings are equal; otherwise, <c>false</c>.</returns>
    [Pure]
    public static bool ByOrdinal(this string first, string second)
    {
      // Ordinal comparison matches char codes exactly, with no culture rules. Two nulls compare
      // equal, but null against an empty string does not. Because these are extension methods,
      // they can be called on a null first string.
      return string.Compare(first, second, StringComparison.Ordinal) == 0;
    }

    /// <summary>
    /// Determines whether two strings are equal.
    /// </summary>
    /// <param name="first">First string to compare.</param>
    /// <param name="second">Second string to compare.</param>
    /// <param name="ignoreCase">Ignore case sensitive for comparison or not.</param>
    /// <returns><c>true</c> if two strings are equal; otherwise, <c>false</c>.</returns>
    [Pure]
    public static bool ByOrdinal(this string first, string second, bool ignoreCase)
    {
      // Example: "File" and "FILE" give true with ignoreCase and false without it. Case folding
      // here is per character and does not use the current culture's rules.
      return string.Compare(first, second, ignoreCase ? StringComparison.OrdinalIgnoreCase : StringComparison.Ordinal) == 0;
    }

    /// <summary>
    /// Converts the format to real string based on the specified arguments.
    /// </summary>
    /// <param name="format">The specified format.</param>
    /// <param name="args">The specified arguments.</param>
    /// <returns>A string converted from format and specified arguments.</returns>
    [Pure]
    public static string AsFormat(this string format, params object[] args)
    {
      // Numbers and dates follow the current culture, so "{0:N1}".AsFormat(1.5) yields "1.5" or
      // "1,5" depending on that culture. A null format, or a placeholder index with no matching
      // argument, throws from String.Format.
      return String.Format(CultureInfo.CurrentCulture, format, args);
    }
  }
}
