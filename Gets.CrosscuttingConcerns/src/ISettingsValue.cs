using System;
using System.Diagnostics.CodeAnalysis;
using Contracts = System.Diagnostics.Contracts;

namespace Gets.CrosscuttingConcerns
{
  /// <summary>
  /// Provides a common interface for manage a settings value.
  /// </summary>
  public interface ISettingsValue
  {
    /// <summary>
    /// Gets a location for error information.
    /// </summary>
    [Contracts.Pure]
    string LocationInfo { get; }

    /// <summary>
    /// Gets a name of value.
    /// </summary>
    [Contracts.Pure]
    string Name { get; }

    /// <summary>
    /// Gets a value indicating whether this value has value or not.
    /// </summary>
    [Contracts.Pure]
    bool HasValue { get; }

    /// <summary>
    /// Gets a value indicating whether this value has supported type of value or not.
    /// </summary>
    /// <param name="type">A specified type.</param>
    /// <returns><c>true</c> if the value has supported type; otherwise, <c>false</c>.</returns>
    [Contracts.Pure]
    bool IsSupported(Type type);

    /// <summary>
    /// Gets a value indicating whether this value has single value with the specified type or not.
    /// </summary>
    /// <param name="type">A specified type.</param>
    /// <returns><c>true</c> if the value has single value with the specified type; otherwise, <c>false</c>.</returns>
    [Contracts.Pure]
    bool IsSingleValueOf(Type type);

    /// <summary>
    /// Gets a value indicating whether this value contains a sequence of values with the specified type or not.
    /// </summary>
    /// <param name="type">A specified type.</param>
    /// <returns><c>true</c> if the value contains a sequence of values with the specified type; otherwise, <c>false</c>.</returns>
    [Contracts.Pure]
    bool IsArrayOf(Type type);

    /// <summary>
    /// Read a value with unspecified type.
    /// </summary>
    /// <typeparam name="T">The type of value.</typeparam>
    /// <exception cref="CrosscuttingConcernsException">The reading of the value is unsuccessful.</exception>
    /// <returns>Single value of type converted to the unspecified type.</returns>
    [Contracts.Pure]
    T Read<T>();

    /// <summary>
    /// Read a value with unspecified type.
    /// </summary>
    /// <typeparam name="T">The type of value.</typeparam>
    /// <param name="defaultValue">A default value which will be return if the reading is unsuccessful.</param>
    /// <returns>Single value of type converted to the unspecified type or default value.</returns>
    [Contracts.Pure]
    T Read<T>(T defaultValue);

    /// <summary>
    /// Read an array of values with unspecified type.
    /// </summary>
    /// <typeparam name="T">The type of values.</typeparam>
    /// <exception cref="CrosscuttingConcernsException">The reading of values is unsuccessful.</exception>
    /// <returns>Sequence of values of type converted to the unspecified type.</returns>
    [Contracts.Pure]
    T[] ReadValues<T>();

    /// <summary>
    /// Write a value with unspecified type.
    /// </summary>
    /// <typeparam name="T">The type of value.</typeparam>
    /// <param name="value">The value for writing.</param>
    void Write<T>(T value);

    /// <summary>
    /// Write an array of value with unspecified type.
    /// </summary>
    /// <typeparam name="T">The type of values.</typeparam>
    /// <param name="values">The array of values for writing.</param>
    void WriteValues<T>(T[] values);
  }
}
