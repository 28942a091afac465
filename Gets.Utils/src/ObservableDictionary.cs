/*
 * Keeps key-value pairs as the items of an ObservableCollection, so every dictionary change raises
 * the collection's change notifications. Dictionary lookups are implemented on top by scanning the
 * list. ContainsKey is the common gate: it rejects null keys, and Add, Remove, the indexer and
 * TryGetValue all call it before locating a pair with a second linear scan using Key.Equals. Pairs
 * keep their insertion position, and replacing a value keeps the pair at its index.
 */
namespace Gets.Utils
{
  using System;
  using System.Collections.Generic;
  using System.Collections.ObjectModel;
  using System.Diagnostics.CodeAnalysis;
  using System.Diagnostics.Contracts;
  using System.Linq;
  
  /// <summary>
  /// The implementing of the dictionary, which could be observed.
  /// </summary>
  /// <typeparam name="TKey">
  /// The type of keys, which can be contained in the current instance.
  /// </typeparam>
  /// <typeparam name="TValue">
  /// The type of values, which can be contained in the current instance.
  /// </typeparam>
  public class ObservableDictionary<TKey, TValue> : ObservableCollection<KeyValuePair<TKey, TValue>>, IDictionary<TKey, TValue>
  {
    #region Public Properties

    /// <summary>
    /// Gets a collection containing the keys in the current instance.
    /// </summary>
    public ICollection<TKey> Keys
    {
      get
      {
        Contract.Ensures(Contract.Result<ICollection<TKey>>() != null);

        // Returns a snapshot list: later changes to the dictionary do not show in it, and changing
        // it does not change the dictionary.
        var result = this.Select(i => i.Key).ToList();

        return result;
      }
    }

    /// <summary>
    /// Gets a collection containing the values in the current instance.
    /// </summary>
    public ICollection<TValue> Values
    {
      get
      {
        Contract.Ensures(Contract.Result<ICollection<TValue>>() != null);

        // Values follow the same order as the pairs, so Keys and Values taken with no change in
        // between line up by index.
        var result = this.Select(i => i.Value).ToList();

        return result;
      }
    }

    /// <summary>
    /// Gets or sets the element in the dictionary associated with the specified key.
    /// </summary>
    /// <param name="key">
    /// The key of the element to get or set.
    /// </param>
    /// <returns>
    /// The element in the dictionary associated with the specified key.
    /// </returns>
    public TValue this[TKey key]
    {
      get
      {
        if (!this.ContainsKey(key))
        {
          // The key is used as the message only when it is a string. For other key types a null
          // message is passed, and the exception falls back to its default message.
          throw new KeyNotFoundException(key as string);
        }

        TValue result;
        // The earlier check guarantees a match, so result always holds the stored value here.
        this.TryGetValue(key, out result);

        return result;
      }

      set
      {
        if (this.ContainsKey(key))
        {
          // Counting the pairs before the first match gives its index. Example: with keys a, b, c,
          // key b gives index 1.
          int index = this.TakeWhile(i => !i.Key.Equals(key)).Count();

          this.RemoveAt(index);
          // Removing and then inserting at the same index keeps the pair's position, but raises a
          // remove notification and an add notification instead of a single replace.
          base.Insert(index, new KeyValuePair<TKey, TValue>(key, value));
        }
        else
        {
          // A new key goes through Add, so its pair is appended at the end.
          this.Add(key, value);
        }
      }
    }

    #endregion

    #region Public Methods and Operators

    /// <summary>
    /// Adds an element with the specified key and value to the current instance.
    /// </summary>
    /// <param name="key">
    /// The key of the element to add.
    /// </param>
    /// <param name="value">
    /// The value of the element to add.
    /// </param>
    /// <exception cref="ArgumentException">
    /// An element with the same key already exists in the current instance.
    /// </exception>
    /// <exception cref="ArgumentNullException">
    /// key is null.
    /// </exception>
    public void Add(TKey key, TValue value)
    {
      if (this.ContainsKey(key))
      {
        // Rejecting duplicates keeps each key at most once, which the first-match lookups rely on.
        // The message comes from the strKeyIsNotFound resource.
        throw new ArgumentException(Localization.strKeyIsNotFound);
      }

      base.Add(new KeyValuePair<TKey, TValue>(key, value));
    }

    /// <summary>
    /// Determines whether the current dictionary contains an element with the specified key.
    /// </summary>
    /// <param name="key">
    /// The key to locate in the current dictionary.
    /// </param>
    /// <returns>
    /// true if the current dictionary contains an element with the specified key; otherwise, false.
    /// </returns>
    /// <exception cref="ArgumentNullException">
    /// key is null.
    /// </exception>
    public bool ContainsKey(TKey key)
    {
      // This check runs before any scan, so every method that goes through ContainsKey rejects
      // null keys. As a result, pairs added through Add never hold a null key, which lets
      // Key.Equals be called on stored keys.
      if (key == null)
      {
        throw new ArgumentNullException("key");
      }

      Contract.Ensures(!Contract.Result<bool>() || this.Count > 0);

      // Linear scan using the key type's Equals; it counts all matches rather than stopping at the
      // first one.
      var result = this.Count(i => i.Key.Equals(key)) > 0;

      return result;
    }

    /// <summary>
    /// Removes the element with the specified key of the current instance.
    /// </summary>
    /// <param name="key">
    /// The key of the element to remove.
    /// </param>
    /// <returns>
    /// true if the element is successfully removed; otherwise, false. This method also 
    /// returns false if key was not found in the current dictionary.
    /// </returns>
    /// <exception cref="ArgumentNullException">
    /// key is null.
    /// </exception>
    public bool Remove(TKey key)
    {
      var result = false;
      if (this.ContainsKey(key))
      {
        // Uses the same index calculation as the indexer setter: the number of pairs before the
        // match.
        var index = this.TakeWhile(i => !i.Key.Equals(key)).Count();
        this.RemoveAt(index);
        result = true;
      }

      return result;
    }

    /// <summary>
    /// Gets the value associated with the specified key.
    /// </summary>
    /// <param name="key">
    /// The key whose value to get.
    /// </param>
    /// <param name="value">
    /// When this method returns, the value associated with the specified key, if the key is found; 
    /// otherwise, the default value for the type of the value parameter. 
    /// This parameter is passed uninitialized.
    /// </param>
    /// <returns>
    /// true if the current instance contains an element with the specified key; otherwise, false.
    /// </returns>
    /// <exception cref="ArgumentNullException">
    /// key is null.
    /// </exception>
    public bool TryGetValue(TKey key, out TValue value)
    {
      // Contract postcondition: the result equals ContainsKey for the same key.
      Contract.Ensures(Contract.Result<bool>() == this.ContainsKey(key));

      var result = false;
      value = default(TValue);

      if (this.ContainsKey(key))
      {
        // First cannot throw here, because ContainsKey has just confirmed a match.
        var firstMatch = this.First(i => i.Key.Equals(key));
        value = firstMatch.Value;

        result = true;
      }

      return result;
    }

    #endregion
  }
}
