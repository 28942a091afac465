/*
 * Holds assorted static helpers that share no state beyond two cached objects. The first is a C#
 * CodeDomProvider, which ConvertTextToPascalCase uses through IsValidCSharpIdentifier to check its
 * output. The second is an en-US culture, built on first use, whose decimal separator is a period.
 * The class also formats a DateTime into a stamp text, and it changes the default culture by
 * writing non-public static fields of CultureInfo through reflection.
 */
namespace Gets.Utils
{
  using System;
  using System.CodeDom.Compiler;
  using System.Diagnostics.Contracts;
  using System.Globalization;
  using System.Reflection;
  using System.Text;
  using System.Text.RegularExpressions;

  /// <summary>
  /// Contains helper and auxiliary methods.
  /// </summary>
  public static class Helpers
  {
    #region Constants

    /// <summary>
    /// The format string for the DateTime object.
    /// </summary>
    private const string dateTimeFormatter = "{0:D4}-{1:D2}-{2:D2} {3:D2}_{4:D2}_{5:D2}";

    /// <summary>
    /// The symbol are used for separate the words.
    /// </summary>
    private const char charWordSeparator = ' ';

    #endregion

    #region Static Fields

    /// <summary>
    /// The instance of <see cref="CodeDomProvider"/>.
    /// </summary>
    private static readonly CodeDomProvider csharpProvider = CodeDomProvider.CreateProvider("C#");

    /// <summary>
    /// The instance of culture entity, which contains the English culture.
    /// </summary>
    private static CultureInfo englishCulture;

    #endregion

    #region Public Properties

    /// <summary>
    /// Gets the invariant and English culture.
    /// </summary>
    public static CultureInfo EnglishCulture
    {
      get
      {
        // Built on first read and cached in englishCulture. There is no locking, so concurrent
        // first reads may each build an instance, and the last write is kept. Its NumberFormat is
        // a fresh NumberFormatInfo, which starts from invariant settings, with only the decimal
        // separator set explicitly.
        return englishCulture ?? (
          englishCulture = new CultureInfo("en-US")
            {
              NumberFormat = new NumberFormatInfo
              {
                NumberDecimalSeparator = ".",
              }
            });
      }
    }

    #endregion

    #region Public Methods and Operators

    /// <summary>
    /// Gets the flag determined that the received value is the correct C# identifier.
    /// </summary>
    /// <param name="value">
    /// The expected C# identifier.
    /// </param>
    /// <returns>
    /// The flag determined that the received value is the correct C# identifier.
    /// </returns>
    public static bool IsValidCSharpIdentifier(string value)
    {
      return csharpProvider.IsValidIdentifier(value);
    }

    /// <summary>
    /// Gets string, which contains date and time values.
    /// </summary>
    /// <param name="dateTime">
    /// Source date and time instance.
    /// </param>
    /// <returns>
    /// String, which contains date and time values.
    /// </returns>
    public static string GetNameBasedOnDateTime(DateTime dateTime)
    {
      // Produces text of the form yyyy-MM-dd HH_mm_ss. Every part is zero-padded, underscores
      // stand in place of colons, and the hour is the 0 to 23 value of DateTime.Hour.
      return string.Format(
        CultureInfo.CurrentCulture,
        dateTimeFormatter,
        dateTime.Year,
        dateTime.Month,
        dateTime.Day,
        dateTime.Hour,
        dateTime.Minute,
        dateTime.Second);
    }

    /// <summary>
    /// Converts the received string instance to the Pascal-string instance.
    /// </summary>
    /// <param name="text">
    /// Source string.
    /// </param>
    /// <param name="maxWords">
    /// The maximum number of the words taken from the source string.
    /// </param>
    /// <param name="minCharsInWord">
    /// The minimum length of the word.
    /// </param>
    /// <returns>
    /// Converted string instance. If the received string instance does not contain any words, then empty string.
    /// </returns>
    /// <remarks>
    /// If the received string instance does not contain any words, then empty string.
    /// </remarks>
    public static string ConvertTextToPascalCase(string text, int minCharsInWord, int maxWords)
    {
      Contract.Requires<ArgumentException>(!string.IsNullOrWhiteSpace(text), "text");
      Contract.Requires<ArgumentException>(minCharsInWord > 0, "minCharsInWord");
      Contract.Requires<ArgumentException>(maxWords > 0, "maxWords");

      // Matches any character outside the letter, digit, letter-number, mark, format and
      // connector-punctuation categories.
      const string pattern = @"[^\p{Ll}\p{Lu}\p{Lt}\p{Lo}\p{Nd}\p{Nl}\p{Mn}\p{Mc}\p{Cf}\p{Pc}\p{Lm}]";

      var r = new Regex(pattern);
      // Every matched character, including spaces and punctuation, becomes a space, so it acts as
      // a word break.
      text = r.Replace(text, " ");

      // RemoveEmptyEntries drops the empty pieces left by runs of separators.
      var words = text.Split(new[] { charWordSeparator }, StringSplitOptions.RemoveEmptyEntries);

      var result = new StringBuilder();
      // t counts only accepted words, so words skipped for being short do not use up maxWords.
      int t = 0;
      foreach (var word in words)
      {
        // Example: "hello, my big world!" with minCharsInWord 3 and maxWords 2 gives the words
        // hello, my, big and world. The word my is skipped, and the loop stops before world,
        // giving "HelloBig".
        if (t >= maxWords)
        {
          break;
        }

        if (word.Length >= minCharsInWord)
        {
          // Only the first character is upper-cased, using the current culture's rules; the rest
          // of the word is kept as written.
          var chr = char.ToUpper(word[0], CultureInfo.CurrentCulture);
          result.Append(chr + word.Substring(1));

          t += 1;
        }
      }

      var resultStr = result.ToString();
      // A result that cannot be a C# identifier becomes empty. For example, "3d model" gives
      // "3dModel", which starts with a digit.
      if (!IsValidCSharpIdentifier(resultStr))
      {
        resultStr = string.Empty;
      }
      
      return resultStr;
    }

    /// <summary>
    /// Sets the current culture as the default culture in the current execution.
    /// </summary>
    /// <param name="culture">
    /// The culture, which must be set as current.
    /// </param>
    public static void SetDefaultCulture(CultureInfo culture)
    {
      // The culture is written into non-public static fields of CultureInfo through reflection.
      // One pair of field names is tried first, and if a field is missing, a second pair is tried.
      var thisType = typeof(CultureInfo);
      var done = false;
      try
      {
        thisType.InvokeMember(
          "s_userDefaultCulture",
          BindingFlags.Static | BindingFlags.NonPublic | BindingFlags.SetField,
          null,
          culture,
          new object[] { culture },
          CultureInfo.InvariantCulture);

        thisType.InvokeMember(
          "s_userDefaultUICulture",
          BindingFlags.Static | BindingFlags.NonPublic | BindingFlags.SetField,
          null,
          culture,
          new object[] { culture },
          CultureInfo.InvariantCulture);

        // Reached only if both writes succeeded. If the first write succeeds and the second field
        // is missing, done stays false and the second pair is still tried.
        done = true;
      }
      catch (MissingFieldException)
      {
      }

      if (!done)
      {
        try
        {
          // If these fields are missing too, the method returns silently. Exceptions other than
          // MissingFieldException are not caught.
          thisType.InvokeMember(
            "m_userDefaultCulture",
            BindingFlags.Static | BindingFlags.NonPublic | BindingFlags.SetField,
            null,
            culture,
            new object[] { culture },
            CultureInfo.InvariantCulture);

          thisType.InvokeMember(
            "m_userDefaultUICulture",
            BindingFlags.Static | BindingFlags.NonPublic | BindingFlags.SetField,
            null,
            culture,
            new object[] { culture },
            CultureInfo.InvariantCulture);
        }
        catch (MissingFieldException)
        {
        }
      }
    }

    #endregion
  }
}
