using Contracts = System.Diagnostics.Contracts;

namespace Gets.CrosscuttingConcerns
{
  /// <summary>
  /// Provides a common interface to manage logger objects.
  /// </summary>
  public interface ILoggerProvider
  {
    /// <summary>
    /// Called when a new logger is created.
    /// </summary>
    event System.ComponentModel.AddingNewEventHandler LoggerCreated;

    /// <summary>
    /// Gets a logger.
    /// </summary>
    /// <param name="name">A logger name.</param>
    /// <returns>A logger object.</returns>
    ILogger GetLogger(string name);

    /// <summary>
    /// Configures a logger.
    /// </summary>
    /// <param name="name">A logger name.</param>
    /// <param name="level">A logger level.</param>
    void Configure(string name, VerbosityLevel level);

    /// <summary>
    /// Gets a value indicating whether a logger is exists.
    /// </summary>
    /// <param name="name">A logger name.</param>
    /// <returns><c>true</c> if a logger is exists; otherwise, <c>false</c>.</returns>
    [Contracts.Pure]
    bool Exists(string name);
  }
}
