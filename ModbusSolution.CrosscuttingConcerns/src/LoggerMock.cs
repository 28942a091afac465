/*
 * Test logger that records calls instead of filtering them. Each ILogger call raises a counter for
 * its level, appends the text to a string for that level and echoes it to System.Diagnostics.Trace
 * through traceMessage. The formatted overloads first build the text with current-culture
 * formatting, and the plain overloads use the message as given. Both kinds share the same counter,
 * text and trace path, so a test can check counts and the collected text afterwards.
 */
namespace ModbusSolution.CrosscuttingConcerns
{
   using System.Diagnostics;
   using System.Globalization;
   using Gets.CrosscuttingConcerns;

   public sealed class LoggerMock : ILogger
   {
      #region Constants and Fields

      /// <summary>
      /// Composite format for trace output: placeholder 0 takes the level and placeholder 1 the
      /// message.
      /// </summary>
      private const string formatter = "LoggerMock: {0} {1}";

      #endregion

      #region Constructors and Destructors

      /// <summary>
      /// Only DebugText and ErrorText start empty. InfoText, WarningText and FatalText stay null
      /// until their first call, and appending to a null string gives just the appended text.
      /// </summary>
      public LoggerMock()
      {
         DebugText = string.Empty;
         ErrorText = string.Empty;
      }

      #endregion

      #region Properties

      /// <summary>
      /// The counters have public setters, so a test can reset them between steps. The text
      /// properties have private setters and are cleared only by creating a new instance.
      /// </summary>
      public int CountOfDebugMethodCalls { get; set; }

      public int CountOfInfoMethodCalls { get; set; }

      public int CountOfWarningMethodCalls { get; set; }

      public int CountOfErrorMethodCalls { get; set; }

      public int CountOfFatalMethodCalls { get; set; }

      /// <summary>
      /// Level is only stored and no method here reads it, so every call is counted and traced
      /// whatever Level holds.
      /// </summary>
      public VerbosityLevel Level { get; set; }

      public string DebugText { get; private set; }

      public string InfoText { get; private set; }

      public string ErrorText { get; private set; }

      public string FatalText { get; private set; }

      public string WarningText { get; private set; }

      #endregion

      #region Methods

      private static void traceMessage(VerbosityLevel level, string message)
      {
         Trace.WriteLine(string.Format(formatter, level, message));
      }

      /// <summary>
      /// These are explicit interface members, so a caller must hold the object as ILogger to log.
      /// The counter goes up before string.Format runs, so a format string that throws
      /// FormatException still counts the call but leaves the text unchanged.
      /// </summary>
      void ILogger.Debug(string format, params object[] args)
      {
         this.CountOfDebugMethodCalls++;
         string currentString = string.Format(CultureInfo.CurrentCulture, format, args);

         // Text is appended with no separator: Debug("a") followed by Debug("b") leaves DebugText
         // as "ab".
         this.DebugText += currentString;

         traceMessage(VerbosityLevel.Debug, currentString);
      }

      void ILogger.Debug(string message)
      {
         this.CountOfDebugMethodCalls++;
         this.DebugText += message;

         traceMessage(VerbosityLevel.Debug, message);
      }

      void ILogger.Info(string format, params object[] args)
      {
         this.CountOfInfoMethodCalls++;
         string currentString = string.Format(CultureInfo.CurrentCulture, format, args);

         this.InfoText += currentString;

         traceMessage(VerbosityLevel.Info, currentString);
      }

      void ILogger.Info(string message)
      {
         this.CountOfInfoMethodCalls++;
         this.InfoText += message;

         traceMessage(VerbosityLevel.Info, message);
      }

      void ILogger.Error(string format, params object[] args)
      {
         this.CountOfErrorMethodCalls++;
         string currentString = string.Format(CultureInfo.CurrentCulture, format, args);

         this.ErrorText += currentString;

         traceMessage(VerbosityLevel.Error, currentString);
      }

      void ILogger.Error(string message)
      {
         this.CountOfErrorMethodCalls++;
         this.ErrorText += message;

         traceMessage(VerbosityLevel.Error, message);
      }

      void ILogger.Fatal(string format, params object[] args)
      {
         this.CountOfFatalMethodCalls++;
         string currentString = string.Format(CultureInfo.CurrentCulture, format, args);

         this.FatalText += currentString;

         traceMessage(VerbosityLevel.Fatal, currentString);
      }

      void ILogger.Fatal(string message)
      {
         this.CountOfFatalMethodCalls++;
         this.FatalText += message;

         traceMessage(VerbosityLevel.Fatal, message);
      }

      void ILogger.Warning(string format, params object[] args)
      {
         this.CountOfWarningMethodCalls++;
         string currentString = string.Format(CultureInfo.CurrentCulture, format, args);

         this.WarningText += currentString;

         traceMessage(VerbosityLevel.Warning, currentString);
      }

      void ILogger.Warning(string message)
      {
         this.CountOfWarningMethodCalls++;
         this.WarningText += message;

         traceMessage(VerbosityLevel.Warning, message);
      }

      #endregion
   }
}
