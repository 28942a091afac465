/*
 * Declares a settings store split into component, system and user sections, addressed by section
 * paths and value paths. Callers can probe a path with ValuePathExists, SectionPathExists,
 * HasValue and IsConvertible before reading. They can read or write typed values directly through
 * a path and obtain or create sections. HaveChanged and Save are the members that report and
 * persist pending changes.
 */
using System;
using Contracts = System.Diagnostics.Contracts;

namespace Gets.CrosscuttingConcerns
{
  /// <summary>
  /// Provides a common interface for interacting with a different settings.
  /// </summary>
  public interface ISettings
  {
    /// <summary>
    /// Gets a settings section with a different settings which are related with the target component and specified by the user.
    /// </summary>
    [Contracts.Pure]
    ISettingsSection ComponentSection { get; }

    /// <summary>
    /// Gets a settings section with a different settings which are related with the whole target application (e.g. framework on the whole) and specified by the system administrator.
    /// </summary>
    [Contracts.Pure]
    ISettingsSection SystemSection { get; }

    /// <summary>
    /// Gets a settings section with a different settings which are related with the current user (e.g. user requirements are backup frequency etc.) and specified by the user.
    /// </summary>
    [Contracts.Pure]
    ISettingsSection UserSection { get; }

    /// <summary>
    /// Gets a value indicating whether this instance of settings have changed.
    /// </summary>
    /// <value><c>true</c> if this settings have changed; otherwise, <c>false</c>.</value>
    [Contracts.Pure]
    bool HaveChanged { get; }

    /// <summary>
    /// Saves this <see cref="ISettings"/> to an authoritative configuration store.
    /// </summary>
    void Save();

    /// <summary>
    /// Check the value path is exists or not.
    /// </summary>
    /// <param name="valuePath">The path of value.</param>
    /// <returns><c>true</c> if the path is exists; otherwise, <c>false</c>.</returns>
    bool ValuePathExists(string valuePath);

    /// <summary>
    /// Check the section path is exists or not.
    /// </summary>
    /// <param name="sectionPath">The path of section.</param>
    /// <returns><c>true</c> if the path is exists; otherwise, <c>false</c>.</returns>
    bool SectionPathExists(string sectionPath);

    /// <summary>
    /// Check the value has value or not.
    /// </summary>
    /// <param name="valuePath">The path of value.</param>
    /// <returns><c>true</c> if the value has value; otherwise, <c>false</c>.</returns>
    bool HasValue(string valuePath);

    /// <summary>
    /// Gets a value indicating whether the value (specified by the value path) can be converted to target type.
    /// </summary>
    /// <param name="valuePath">The path of value.</param>
    /// <param name="type">The target type for converted.</param>
    /// <returns><c>true</c> if the value can be converted to target type; otherwise, <c>false</c>.</returns>
    bool IsConvertible(string valuePath, Type type);
    
    /// <summary>
    /// Returns the section at a section path; SectionPathExists can check the path first.
    /// </summary>
    ISettingsSection GetSection(string sectionPath);
    /// <summary>
    /// Creates a section at a section path and returns an ISettingsSection for adding subsections
    /// and values.
    /// </summary>
    ISettingsSection CreateSection(string sectionPath);
    /// <summary>
    /// Reads the value at a value path as T; HasValue and IsConvertible test the conditions under
    /// which such a read can succeed.
    /// </summary>
    T Read<T>(string valuePath);
    /// <summary>
    /// Overload with a fallback that the caller receives in place of an unreadable value, in the
    /// manner of ISettingsValue.Read&lt;T&gt;(T defaultValue).
    /// </summary>
    T Read<T>(string valuePath, T defaultValue);
    /// <summary>
    /// Writes a typed value at a value path; Save is the member documented to persist settings to
    /// the configuration store.
    /// </summary>
    void Write<T>(string valuePath, T value);
  }
}
