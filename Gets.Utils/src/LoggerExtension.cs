/*
 * Extends ILogger with helpers that turn compiler diagnostics, section markers and exception
 * chains into log calls. A compiler error goes to Warning or Error depending on its IsWarning
 * flag, and a collection of errors is logged item by item through the same single-item method.
 * StartRegion and EndRegion write Info lines built from localized marker texts that carry the
 * label. Nothing pairs the two marker calls, so callers must call EndRegion themselves to close a
 * section.
 */
namespace Gets.Utils
{
  using System;
  using System.CodeDom.Compiler;
  using System.Diagnostics.CodeAnalysis;
  using System.Diagnostics.Contracts;

  using Gets.CrosscuttingConcerns;
  using Gets.CrosscuttingConcerns.Extensions;

  /// <summary>
  /// Represents methods that extended functionality of <see cref="ILogger"/>.
  /// </summary>
  public static class LoggerExtension
  {
    #region Public Methods and Operators

    /// <summary>
    /// Logging of the received error.
    /// </summary>
    /// <param name="this">
    /// The logger instance.
    /// </param>
    /// <param name="error">
    /// The error to be logged.
    /// </param>
    [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0", Justification = "The parameter is validated by the code contract.")]
    [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "1", Justification = "The parameter is validated by the code contract.")]
    public static void Log(this ILogger @this, CompilerError error)
    {
      Contract.Requires<ArgumentNullException>(@this != null, "@this");
      Contract.Requires<ArgumentNullException>(error != null, "error");

      // The whole ToString text of the error, which includes its location and number, is the
      // message at either level.
      if (error.IsWarning)
      {
        @this.Warning(error.ToString());
      }
      else
      {
        @this.Error(error.ToString());
      }
    }

    /// <summary>
    /// Logging of the received errors.
    /// </summary>
    /// <param name="this">
    /// The logger instance.
    /// </param>
    /// <param name="errors">
    /// The errors to be logged.
    /// </param>
    [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "1", Justification = "The parameter is validated by the code contract.")]
    public static void Log(this ILogger @this, CompilerErrorCollection errors)
    {
      Contract.Requires<ArgumentNullException>(@this != null, "@this");
      Contract.Requires<ArgumentNullException>(errors != null, "errors");

      // CompilerErrorCollection is not generic, so the declared type of the loop variable casts
      // each item; an empty collection logs nothing.
      foreach (CompilerError e in errors)
      {
        // Errors are logged in collection order, each at the level its own IsWarning flag selects.
        Log(@this, e);
      }
    }

    /// <summary>
    /// Includes label that marks the start of section in the log messages.
    /// </summary>
    /// <param name="logger">
    /// The logger, which must be used for logging of messages.
    /// </param>
    /// <param name="label">
    /// The text of the label.
    /// </param>
    [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0", Justification = "The parameter is validated by the contract")]
    public static void StartRegion(this ILogger logger, string label)
    {
      Contract.Requires<ArgumentNullException>(logger != null, "logger");
      Contract.Requires<ArgumentNullException>(label != null, "label");

      // The start-marker resource text has a {0} slot for the label. It is looked up through
      // Localization on every call, using that class's Culture, or the current UI culture when
      // Culture is null.
      logger.Info(Localization.strRegionStartFormatter.AsFormat(label));
    }

    /// <summary>
    /// Includes label that marks the start of section in the log messages.
    /// </summary>
    /// <param name="logger">
    /// The logger, which must be used for logging of messages.
    /// </param>
    public static void StartRegion(this ILogger logger)
    {
      // An empty label passes the null check and produces a marker with nothing in the slot.
      StartRegion(logger, string.Empty);
    }

    /// <summary>
    /// Includes label that marks the end of section in the log messages.
    /// </summary>
    /// <param name="logger">
    /// The logger, which must be used for logging of messages.
    /// </param>
    /// <param name="label">
    /// The text of the label.
    /// </param>
    [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0", Justification = "The parameter is validated by the contract")]
    public static void EndRegion(this ILogger logger, string label)
    {
      Contract.Requires<ArgumentNullException>(logger != null, "logger");
      Contract.Requires<ArgumentNullException>(label != null, "label");

      // Works like StartRegion but uses the end-marker text, so a matching label shows which
      // section is closing.
      logger.Info(Localization.strRegionEndFormatter.AsFormat(label));
    }

    /// <summary>
    /// Includes label that marks the end of section in the log messages.
    /// </summary>
    /// <param name="logger">
    /// The logger, which must be used for logging of messages.
    /// </param>
    public static void EndRegion(this ILogger logger)
    {
      // An empty label gives an end marker with an empty slot, matching the parameterless
      // StartRegion.
      EndRegion(logger, string.Empty);
    }

    /// <summary>
    /// Logging of the information contained in the <see cref="Exception" /> instance.
    /// </summary>
    /// <param name="logger">
    /// The logger, which must be used for logging of errors.
    /// </param>
    /// <param name="exception">
    /// The <see cref="Exception" /> instance.
    /// </param>
    [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0", Justification = "See code contract")]
    [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "1", Justification = "See code contract")]
    public static void LogException(this ILogger logger, Exception exception)
    {
      Contract.Requires<ArgumentNullException>(logger != null, "logger");
      Contract.Requires<ArgumentNullException>(exception != null, "exception");

      // Only the Message is logged, at Error level; the exception type and stack trace are not
      // written.
      logger.Error(exception.Message);

      if (exception.InnerException != null)
      {
        // The recursion walks the InnerException chain, so the outermost message comes first and
        // each inner message follows, with one Error entry per exception.
        LogException(logger, exception.InnerException);
      }
    }

    #endregion
  }
}
