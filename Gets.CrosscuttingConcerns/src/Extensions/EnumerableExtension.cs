/*
 * Adds LINQ-style helpers over sequences and string-keyed dictionaries. The Distinct overloads
 * build a DelegateComparer from the given delegates and hand it to the framework's Distinct, so
 * duplicate removal waits until the result is enumerated. IsSingle and ForEach enumerate the
 * source at once. Get reads and converts a dictionary entry and wraps any system failure in
 * CrosscuttingConcernsException. TryGet relies on that wrapping to turn failures into a false
 * return, and Set writes an entry that Get can later read back.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Linq;

#pragma warning disable 1587
#pragma warning disable 1591

namespace Gets.CrosscuttingConcerns.Extensions
{
#pragma warning restore 1591

  /// <summary>
  /// This is a common class which contains additional extension methods for identifying and sets an object.
  /// </summary>
  public static class EnumerableExtension
  {
    /// <summary>
    /// The wrapper on LINQ Distinct method which uses your own comparer.
    /// </summary>
    /// <typeparam name="TSource">The type of the elements of <paramref name="source"/>.</typeparam>
    /// <param name="source">The sequence of elements to process.</param>
    /// <param name="equals">The function to test two objects for equality.</param>
    /// <param name="hashCode">The function to get a hash single-valued code of single object.</param>
    /// <returns>Returns a collection without repeating elements.</returns>
    [Pure]
    public static IEnumerable<TSource> Distinct<TSource>(this IEnumerable<TSource> source, Func<TSource, TSource, bool> equals, Func<TSource, int> hashCode)
    {
      // Only source is checked here; a null equals is rejected by the DelegateComparer
      // constructor, which runs at this call rather than at enumeration.
      Contract.Requires<ArgumentNullException>(source != null);

      // Enumerable.Distinct is lazy and keeps the first element of each group of equal elements,
      // in source order. Example: {1, 2, 3, 4} with equals (a, b) => a % 2 == b % 2 and hashCode x
      // => x % 2 yields {1, 2}.
      IEnumerable<TSource> result = source.Distinct(new DelegateComparer<TSource>(equals, hashCode));

      return result;
    }

    /// <summary>
    /// The wrapper on LINQ Distinct method which uses your own comparer.
    /// </summary>
    /// <typeparam name="TSource">The type of the elements of <paramref name="source"/>.</typeparam>
    /// <param name="source">The sequence of elements to process.</param>
    /// <param name="equals">The function to test two objects for equality.</param>
    /// <returns>Returns a collection without repeating elements.</returns>
    [Pure]
    public static IEnumerable<TSource> Distinct<TSource>(this IEnumerable<TSource> source, Func<TSource, TSource, bool> equals)
    {
      Contract.Requires<ArgumentNullException>(source != null);

      // With no hash delegate the comparer gives every element the same hash, so equals alone
      // decides. The parity example above yields {1, 2} here too.
      IEnumerable<TSource> result = source.Distinct(new DelegateComparer<TSource>(equals, null));

      return result;
    }

    /// <summary>
    /// The wrapper on LINQ Distinct method which uses your own comparer.
    /// </summary>
    /// <typeparam name="TSource">The type of the elements of <paramref name="source"/>.</typeparam>
    /// <param name="source">The sequence of elements to process.</param>
    /// <param name="equals">The function to test two objects for equality.</param>
    /// <param name="hashCode">The function to get a hash single-valued code of single object.</param>
    /// <returns>Returns a collection without repeating elements.</returns>
    [Pure]
    public static IQueryable<TSource> Distinct<TSource>(this IQueryable<TSource> source, Func<TSource, TSource, bool> equals, Func<TSource, int> hashCode)
    {
      Contract.Requires<ArgumentNullException>(source != null);

      // Queryable.Distinct records the comparer in the query expression handed to the source's
      // provider, and that provider decides how the comparer is applied.
      IQueryable<TSource> result = source.Distinct(new DelegateComparer<TSource>(equals, hashCode));

      return result;
    }

    /// <summary>
    /// The wrapper on LINQ Distinct method which uses your own comparer.
    /// </summary>
    /// <typeparam name="TSource">The type of the elements of <paramref name="source"/>.</typeparam>
    /// <param name="source">The sequence of elements to process.</param>
    /// <param name="equals">The function to test two objects for equality.</param>
    /// <returns>Returns a collection without repeating elements.</returns>
    [Pure]
    public static IQueryable<TSource> Distinct<TSource>(this IQueryable<TSource> source, Func<TSource, TSource, bool> equals)
    {
      Contract.Requires<ArgumentNullException>(source != null);

      IQueryable<TSource> result = source.Distinct(new DelegateComparer<TSource>(equals, null));

      return result;
    }

    /// <summary>
    /// Determines whether a sequence contains single element.
    /// </summary>
    /// <typeparam name="TSource">The type of the elements of source.</typeparam>
    /// <param name="source">The sequence of elements to test.</param>
    /// <returns><c>true</c> if the source sequence contains only one element; otherwise, <c>false</c>.</returns>
    [Pure]
    public static bool IsSingle<TSource>(this IEnumerable<TSource> source)
    {
      Contract.Requires<ArgumentNullException>(source != null);

      // Count() walks the whole sequence unless the source is a collection with a known count, so
      // it keeps enumerating even after a second element is seen. An empty source gives false, one
      // element gives true, and two or more give false.
      bool result = source.Count() == 1;

      return result;
    }

    /// <summary>
    /// Determines whether any element of a sequence satisfies a condition.
    /// </summary>
    /// <typeparam name="TSource">The type of the elements of source.</typeparam>
    /// <param name="source">An System.Collections.Generic.IEnumerable{T} whose single-valued elements to apply the predicate to.</param>
    /// <param name="predicate">A function to test each element for a condition.</param>
    /// <returns><c>true</c> if the source sequence contains only one element that satisfies a condition; otherwise, <c>false</c>.</returns>
    public static bool IsSingle<TSource>(this IEnumerable<TSource> source, Func<TSource, bool> predicate)
    {
      Contract.Requires<ArgumentNullException>(source != null);

      // Counts matches across all elements. Example: {1, 2, 3} with x => x > 2 counts 1 and
      // returns true, while x => x > 1 counts 2 and returns false. Count rejects a null predicate.
      bool result = source.Count(predicate) == 1;

      return result;
    }

    /// <summary>
    /// Performs an action on each element of a sequence.
    /// </summary>
    /// <typeparam name="TSource">The type of the elements of source.</typeparam>
    /// <param name="source">An <see cref="System.Collections.Generic.IEnumerable{T}"/> in which to perform the action.</param>
    /// <param name="action">An <see cref="System.Action{T}"/> method to instantiate somewhere in which to perform on each element.</param>
    [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0", Justification = "See code contract")]
    [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "1", Justification = "See code contract")]
    public static void ForEach<TSource>(this IEnumerable<TSource> source, Action<TSource> action)
    {
      Contract.Requires<ArgumentNullException>(source != null);

      // Runs at once, in enumeration order. An empty source never invokes the action, and an
      // exception from the action ends the loop and skips the remaining elements.
      foreach (TSource item in source)
      {
        action(item);
      }
    }

    /// <summary>
    /// Performs an action on each element of a sequence.
    /// </summary>
    /// <param name="source">An <see cref="System.Collections.IEnumerable"/> in which to perform the action.</param>
    /// <param name="action">An <see cref="System.Action{T}"/> method to instantiate somewhere in which to perform on each element.</param>
    [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "1", Justification = "See code contract")]
    [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0", Justification = "See code contract")]
    public static void ForEach(this IEnumerable source, Action<object> action)
    {
      Contract.Requires<ArgumentNullException>(source != null);

      foreach (object item in source)
      {
        action(item);
      }
    }

    /// <summary>
    /// Gets a value from the dictionary by the specified key.
    /// </summary>
    /// <typeparam name="T">Expected value type.</typeparam>
    /// <param name="dictionary">A dictionary of values.</param>
    /// <param name="key">A key for getting the valued from the dictionary.</param>
    /// <returns>Value from the dictionary.</returns>
#pragma warning disable 1573
    /// <exception cref="CrosscuttingConcernsException">Error with a getting of the value.</exception>
#pragma warning restore 1573
    [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes", Justification = "In C# 6.0 we will use catch with condition")]
    [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0", Justification = "See code contract")]
    [Pure]
    public static T Get<T>(this IDictionary<string, object> dictionary, string key)
    {
      Contract.Requires<ArgumentNullException>(dictionary != null);

      // default(T) serves both as the fallback and as the probe below: it is null for reference
      // and nullable types and a boxed zero value for primitives.
      T result = default(T);

      try
      {
        object value = dictionary[key];

        // The test is made on result, which still holds default(T), not on the stored value. For T
        // such as int or DateTime the boxed default implements IConvertible, so ChangeType runs
        // with the current culture and a stored "42" becomes 42 for T = int. For string, classes
        // and nullable types the default is null, so the test fails and the stored object is cast
        // directly.
        if (result is IConvertible)
        {
          result = (T)Convert.ChangeType(value, typeof(T), System.Globalization.CultureInfo.CurrentCulture);
        }
        else
        {
          // A direct cast requires the stored object to already be a T. Example: T = string with a
          // stored int 5 throws InvalidCastException, which the catch below wraps.
          result = (T)value;
        }
      }
      catch (SystemException ex)
      {
        // A missing key (KeyNotFoundException), a failed cast and a failed or overflowing
        // conversion are all SystemException subclasses. Each one surfaces as a
        // CrosscuttingConcernsException with the key in its message and the original exception as
        // the inner exception.
        throw new CrosscuttingConcernsException(Localization.strUnableGetDictionaryValue.AsFormat(key), ex);
      }

      return result;
    }

    /// <summary>
    /// Tries to get a value from the dictionary by the specified key.
    /// </summary>
    /// <typeparam name="T">Type.</typeparam>
    /// <param name="dictionary">A dictionary of values.</param>
    /// <param name="key">A key for getting the valued from the dictionary.</param>
    /// <param name="value">Value from the dictionary by the specified key.</param>
    /// <returns><c>true</c> if the value was returned from the dictionary or <c>false</c>.</returns>
    [Pure]
    public static bool TryGet<T>(this IDictionary<string, object> dictionary, string key, out T value)
    {
      Contract.Requires<ArgumentNullException>(dictionary != null);

      bool result = true;

      // An out parameter must be assigned on every path, so value starts at default(T), and that
      // default is what the caller receives when the lookup fails.
      value = default(T);

      try
      {
        value = dictionary.Get<T>(key);
      }
      catch (CrosscuttingConcernsException)
      {
        // Only failures wrapped by Get become false; the contract failure for a null dictionary is
        // raised before the try block and still propagates.
        result = false;
      }

      return result;
    }

    /// <summary>
    /// Sets a value from the dictionary by the specified key.
    /// </summary>
    /// <param name="dictionary">A dictionary of values.</param>
    /// <param name="key">A key for storing the valued in the dictionary.</param>
    /// <param name="value">Value for storing in the dictionary.</param>
    [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0", Justification = "See code contract")]
    public static void Set(this IDictionary<string, object> dictionary, string key, object value)
    {
      Contract.Requires<ArgumentNullException>(dictionary != null);

      // The indexer adds a missing key or overwrites an existing one, so a duplicate key silently
      // replaces the earlier value. The object is stored as given; conversion happens only when
      // Get reads it.
      dictionary[key] = value;
    }
  }
}
