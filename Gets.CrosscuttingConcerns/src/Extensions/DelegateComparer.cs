/*
 * Adapts two delegates into an IEqualityComparer<T> so LINQ operators such as Distinct can compare
 * elements by caller-supplied rules instead of the type's own Equals. The equality delegate is
 * required and decides matches. The hash delegate is optional; when it is absent every element gets
 * the same hash, so hash-based callers ask the equality delegate about every pair.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;

#pragma warning disable 1587
#pragma warning disable 1591

namespace Gets.CrosscuttingConcerns.Extensions
{
#pragma warning restore 1591

  /// <summary>
  /// This class is used for LINQ-to-Object for additional methods of IEnumerable interface.
  /// </summary>
  /// <typeparam name="T">Type.</typeparam>
  /// <remarks>DelegateComparer<T> implements Strategy Pattern.</remarks>
  public class DelegateComparer<T> : IEqualityComparer<T>
  {
    private readonly Func<T, T, bool> equals;
    private readonly Func<T, int> hashCode;

    /// <summary>
    /// Initializes a new instance of the <see cref="DelegateComparer{T}"/> class.
    /// </summary>
    /// <param name="equals">The function to test two objects for equality.</param>
    /// <param name="hashCode">The function to get a hash single-valued code of single object.</param>
    public DelegateComparer(Func<T, T, bool> equals, Func<T, int> hashCode)
    {
      // Only equals is checked here; hashCode may be null, and a null hashCode selects the
      // fallback in GetHashCode.
      Contract.Requires<ArgumentNullException>(equals != null);

      this.equals = equals;
      this.hashCode = hashCode;
    }

    #region IEqualityComparer<T> Members

    /// <summary>
    /// Determines whether two objects are equal.
    /// </summary>
    /// <param name="x">First object to compare.</param>
    /// <param name="y">Second object to compare.</param>
    /// <returns><c>true</c> if two objects are equal; otherwise, <c>false</c>.</returns>
    public bool Equals(T x, T y)
    {
      return equals(x, y);
    }

    /// <summary>
    /// Gets the hash code of element.
    /// </summary>
    /// <param name="element">Element to get the hash code.</param>
    /// <returns>Hash code of element. If hash code function isn't specified, method uses the type hash code function.</returns>
    [SuppressMessage("Microsoft.Naming", "CA1725:ParameterNamesShouldMatchBaseDeclaration", MessageId = "0#", Justification = "Conflict with StyleCop")]
    public int GetHashCode(T element)
    {
      // Example: with an equals that compares strings case-insensitively and no hash delegate,
      // "Bob" and "bob" share the hash 0, so a hash set asks Equals about them and keeps one.
      if (hashCode != null)
        return hashCode(element);
      else
        return 0;
    }

    #endregion
  }
}
