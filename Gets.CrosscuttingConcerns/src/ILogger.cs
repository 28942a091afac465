using System.Diagnostics.CodeAnalysis;

namespace Gets.CrosscuttingConcerns
{
  /// <summary>
  /// Provides a common interface to invoke a concrete logging mechanism in runtime.
  /// </summary>
  public interface ILogger
  {
    /// <summary>
    /// Logs debug information.
    /// </summary>
    /// <param name="format">Message format.</param>
    /// <param name="args">Message arguments.</param>
    void Debug(string format, params object[] args);

    /// <summary>
    /// Logs debug information.
    /// </summary>
    /// <param name="message">Message.</param>
    void Debug(string message);

    /// <summary>
    /// Logs information.
    /// </summary>
    /// <param name="format">Message format.</param>
    /// <param name="args">Message arguments.</param>
    void Info(string format, params object[] args);

    /// <summary>
    /// Logs information.
    /// </summary>
    /// <param name="message">Message.</param>
    void Info(string message);

    /// <summary>
    /// Logs error.
    /// </summary>
    /// <param name="format">Message format.</param>
    /// <param name="args">Message arguments.</param>
    [SuppressMessage("Microsoft.Naming", "CA1716:IdentifiersShouldNotMatchKeywords", MessageId = "Error", Justification = "There won't be any implementations in languages other than C#")]
    void Error(string format, params object[] args);

    /// <summary>
    /// Logs error.
    /// </summary>
    /// <param name="message">Message.</param>
    [SuppressMessage("Microsoft.Naming", "CA1716:IdentifiersShouldNotMatchKeywords", MessageId = "Error", Justification = "There won't be any implementations in languages other than C#")]
    void Error(string message);

    /// <summary>
    /// Logs fatal.
    /// </summary>
    /// <param name="format">Message format.</param>
    /// <param name="args">Message arguments.</param>
    void Fatal(string format, params object[] args);

    /// <summary>
    /// Logs fatal.
    /// </summary>
    /// <param name="message">Message.</param>
    void Fatal(string message);

    /// <summary>
    /// Logs warning.
    /// </summary>
    /// <param name="format">Message format.</param>
    /// <param name="args">Message arguments.</param>
    void Warning(string format, params object[] args);

    /// <summary>
    /// Logs warning.
    /// </summary>
    /// <param name="message">Message.</param>
    void Warning(string message);
  }
}
