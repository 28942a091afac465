using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using Contracts = System.Diagnostics.Contracts;

namespace Gets.CrosscuttingConcerns
{
  /// <summary>
  /// Provides a common interface for manage a settings section.
  /// </summary>
  public interface ISettingsSection
  {
    /// <summary>
    /// Gets a location for error information.
    /// </summary>
    [Contracts.Pure]
    string LocationInfo { get; }

    /// <summary>
    /// Gets a name of section.
    /// </summary>
    [Contracts.Pure]
    string Name { get; }

    /// <summary>
    /// Gets an <see cref="IEnumerable{T}"/> of <see cref="ISettingsSection"/> objects, which are subsections of this settings section.
    /// </summary>
    [Contracts.Pure]
    IEnumerable<ISettingsSection> Subsections { get; }

    /// <summary>
    /// Gets an <see cref="IEnumerable{T}"/> of <see cref="ISettingsValue"/> objects, which are values of this settings section.
    /// </summary>
    [Contracts.Pure]
    IEnumerable<ISettingsValue> Values { get; }

    /// <summary>
    /// Checks this <see cref="ISettingsSection"/> contains a subsection with the specified name or not.
    /// </summary>
    /// <param name="name">The specified name.</param>
    /// <returns><c>true</c> if it contains; otherwise, <c>false</c>.</returns>
    [Contracts.Pure]
    bool ContainsSubsection(string name);

    /// <summary>
    /// Checks this <see cref="ISettingsSection"/> contains a value with the specified name or not.
    /// </summary>
    /// <param name="name">The specified name.</param>
    /// <returns><c>true</c> if it contains; otherwise, <c>false</c>.</returns>
    [Contracts.Pure]
    bool ContainsValue(string name);

    /// <summary>
    /// Gets a subsection by the specified name.
    /// </summary>
    /// <param name="name">The specified name.</param>
    /// <exception cref="CrosscuttingConcernsException">The settings section is not found.</exception>
    /// <returns>A subsection if it is requested; otherwise, <c>null</c>.</returns>
    [Contracts.Pure]
    ISettingsSection GetSubsection(string name);

    /// <summary>
    /// Gets a value by the specified name.
    /// </summary>
    /// <param name="name">The specified name.</param>
    /// <returns>A value if it is requested; otherwise, <c>null</c>.</returns>
    [Contracts.Pure]
    ISettingsValue GetValue(string name);

    /// <summary>
    /// Creates a new subsection for settings with the given name.
    /// </summary>
    /// <param name="name">The name of the subsection to create.</param>
    /// <exception cref="CrosscuttingConcernsException">The creation of the subsection is unsuccessful.</exception>
    /// <returns>A subsection object.</returns>
    ISettingsSection CreateSubsection(string name);

    /// <summary>
    /// Creates a new value for settings with the given name.
    /// </summary>
    /// <param name="name">The name of the value to create.</param>
    /// <exception cref="CrosscuttingConcernsException">The creation of the value is unsuccessful.</exception>
    /// <returns>A value if it is created; otherwise, <c>null</c>.</returns>
    ISettingsValue CreateValue(string name);

    /// <summary>
    /// Deletes a subsection for settings with the given name.
    /// </summary>
    /// <param name="name">The name of the subsection to delete.</param>
    /// <exception cref="CrosscuttingConcernsException">The deletion of the subsection is unsuccessful.</exception>
    void DeleteSubsection(string name);

    /// <summary>
    /// Deletes a value for settings with the given name.
    /// </summary>
    /// <param name="name">The name of the value to delete.</param>
    /// <exception cref="CrosscuttingConcernsException">The deletion of the value is unsuccessful.</exception>
    void DeleteValue(string name);
  }
}
