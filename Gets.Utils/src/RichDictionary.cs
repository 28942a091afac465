/*
 * Keeps key-value pairs in an ordered list and calls a listener before and after every addition,
 * removal, value change and clear. Lookups scan the list linearly and compare keys with Equals, so
 * cost grows with the count and insertion order is kept. Every mutation, whether through the
 * dictionary members or through inherited list members such as Add(pair), Insert, RemoveAt and
 * Clear, ends in one of the overridden ClearItems, InsertItem or RemoveItem, which wrap the base
 * call with the paired listener calls. Only the indexer setter replaces a value by calling the
 * base list directly, and it reports Changing and Changed instead.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Linq;

namespace Gets.Utils
{
    /// <summary>
    /// The changeble dictionary.
    /// </summary>
    /// <typeparam name="TKey">
    /// The tkey.
    /// </typeparam>
    /// <typeparam name="TValue">
    /// The tvalue.
    /// </typeparam>
    [SuppressMessage("Microsoft.Naming", "CA1710:IdentifiersShouldHaveCorrectSuffix", Justification = "It's better")]
    public sealed class RichDictionary<TKey, TValue> : Collection<KeyValuePair<TKey, TValue>>, IDictionary<TKey, TValue>
    {
        /// <summary>
        /// Receives every notification; the constructor requires it, so mutations never check it
        /// for null.
        /// </summary>
        private readonly IRichDictionaryListener<TKey, TValue> listener;

        /// <summary>
        /// Initializes a new instance of the <see cref="RichDictionary{TKey,TValue}"/> class.
        /// </summary>
        /// <param name="listener">
        /// The listener.
        /// </param>
        public RichDictionary(IRichDictionaryListener<TKey, TValue> listener) {
            // With contract checking on, a null listener fails here rather than at the first
            // mutation.
            Contract.Requires<ArgumentNullException>(listener != null, "listener");
            
            this.listener = listener;
        }

        #region Implementation of IDictionary<TKey,TValue>

        /// <summary>
        /// Gets an element with the specified key.
        /// </summary>
        /// <param name="key">
        /// The key.
        /// </param>
        /// <exception cref="KeyNotFoundException">
        /// The property is retrieved and key does not exist in the collection.
        /// </exception>
        public TValue this[TKey key] {
            get {
                // ContainsKey throws ArgumentNullException for a null key. Checking first makes a
                // missing key throw here instead of TryGetValue quietly returning default(TValue).
                if (!ContainsKey(key)) {
                    // The key becomes the message only when TKey is string; for other key types
                    // the cast gives null and the exception keeps its default message.
                    throw new KeyNotFoundException(key as string);
                }

                TValue result;
                TryGetValue(key, out result);
                return result;
            }

            set {
                if (ContainsKey(key)) {
                    // The static object Equals copes with null values, and assigning an equal
                    // value does nothing and sends no notifications.
                    if (!Equals(this[key], value)) {
                        listener.Changing(key, value);
                        // The index is the number of pairs before the first matching key; for keys
                        // a, b, c and key c, TakeWhile yields a and b, giving 2.
                        int index = this.TakeWhile(i => !i.Key.Equals(key)).Count();
                        // base.RemoveItem and base.InsertItem bypass the overrides, so the
                        // listener sees only Changing and Changed, not Removing, Removed, Adding
                        // or Added, and the pair keeps its position in the list.
                        base.RemoveItem(index);
                        base.InsertItem(index, new KeyValuePair<TKey, TValue>(key, value));
                        listener.Changed(key, value);
                    }
                }
                else
                    Add(key, value);
            }
        }

        /// <summary>
        /// Gets an <see cref="ICollection{T}" /> containing the keys of the <see cref="IDictionary{TKey,TValue}" />.
        /// </summary>
        /// <value>
        /// Returns key collection.
        /// </value>
        ICollection<TKey> IDictionary<TKey, TValue>.Keys {
            get {
                // Returns a new list built by ToList, so later changes to the dictionary don't
                // show in it and adding to it doesn't add to the dictionary.
                ICollection<TKey> result = this.Select(i => i.Key).ToList();

                return result;
            }
        }

        /// <summary>
        /// Gets an <see cref="ICollection{T}" /> containing the values in the <see cref="IDictionary{TKey,TValue}" />.
        /// </summary>
        /// <value>
        /// Returns value collection.
        /// </value>
        ICollection<TValue> IDictionary<TKey, TValue>.Values {
            get {
                // Built the same way as Keys and in the same list order, so the nth value belongs
                // to the nth key at the time of the call.
                ICollection<TValue> result = this.Select(i => i.Value).ToList();

                return result;
            }
        }

        /// <summary>
        ///     Adds an element with the provided key and value to the <see cref="IDictionary{TKey,TValue}" />.
        /// </summary>
        /// <param name="key">
        ///     The object to use as the key of the element to add.
        /// </param>
        /// <param name="value">
        ///     The object to use as the value of the element to add.
        /// </param>
        /// <exception cref="NotSupportedException">
        ///     The <see cref="IDictionary{TKey,TValue}" /> is set to ReadOnly.
        /// </exception>
        /// <exception cref="ArgumentNullException">
        ///     A null reference (Nothing in Visual Basic) is not permitted .
        /// </exception>
        /// <exception cref="ArgumentException">
        ///     An element with the same key already exists in the <see cref="IDictionary{TKey,TValue}" />
        /// </exception>
        public void Add(TKey key, TValue value) {
            // Only this overload rejects duplicate keys; Add(pair) and Insert from the base list
            // reach InsertItem without a key check.
            if (ContainsKey(key)) {
                throw new ArgumentException(Localization.strKeyIsNotFound);
            }

            // The base Add appends through the InsertItem override, so Adding and Added fire.
            Add(new KeyValuePair<TKey, TValue>(key, value));
        }

        /// <summary>
        ///     Determines whether the <see cref="IDictionary{TKey,TValue}" /> contains an element with the specified key.
        /// </summary>
        /// <param name="key">
        ///     The key to locate in the <see cref="IDictionary{TKey,TValue}" />.
        /// </param>
        /// <returns>
        ///     Returns <c>true</c> if the <see cref="IDictionary{TKey,TValue}" /> contains an element with the key;
        ///     otherwise, false.
        /// </returns>
        public bool ContainsKey(TKey key) {
            if (key == null) {
                throw new ArgumentNullException("key");
            }
            // Counts every matching pair, so the whole list is scanned even when the first pair
            // matches.
            bool result = this.Count(i => i.Key.Equals(key)) > 0;
            return result;
        }

        /// <summary>
        ///     Removes the element with the specified key from the <see cref="IDictionary{TKey,TValue}" />.
        /// </summary>
        /// <param name="key">
        ///     The key of the element to remove.
        /// </param>
        /// <returns>
        ///     Returns <c>true</c> if the element is successfully removed; otherwise, <c>false</c>. This method also
        ///     returns <c>false</c> if <paramref name="key" /> was not found in the original
        ///     <see cref="IDictionary{TKey,TValue}" />
        /// </returns>
        /// <exception cref="NotSupportedException">
        ///     The <see cref="IDictionary{TKey,TValue}" /> is set to ReadOnly.
        /// </exception>
        /// <exception cref="ArgumentNullException">
        ///     A null reference (Nothing in Visual Basic) is not permitted .
        /// </exception>
        public bool Remove(TKey key) {
            bool result = false;

            if (ContainsKey(key)) {
                // Same index calculation as in the setter; RemoveAt then goes through the
                // RemoveItem override, which fires Removing and Removed.
                int index = this.TakeWhile(i => !i.Key.Equals(key)).Count();
                RemoveAt(index);
                result = true;
            }

            return result;
        }

        /// <summary>
        ///     Determines whether the <see cref="IDictionary{TKey,TValue}" /> contains an element with the specified key.
        /// </summary>
        /// <param name="key">
        ///     The key.
        /// </param>
        /// <param name="value">
        ///     The value.
        /// </param>
        /// <returns>
        ///     Returns <c>true</c> if the <see cref="IDictionary{TKey,TValue}" /> contains an element with the specified key,
        ///     otherwise, <c>false</c>.
        /// </returns>
        public bool TryGetValue(TKey key, out TValue value) {
            bool result = false;
            // value is default(TValue) whenever the key is missing; a null key throws from
            // ContainsKey instead of returning false.
            value = default(TValue);
            if (ContainsKey(key)) {
                // First takes the earliest pair with that key, the same one the setter and Remove
                // locate.
                KeyValuePair<TKey, TValue> item = this.First(i => i.Key.Equals(key));
                value = item.Value;
                result = true;
            }

            return result;
        }

        #endregion

        #region Overrides of CollectionBase

        /// <summary>
        ///     Removes all elements from the <see cref="T:System.Collections.ObjectModel.Collection`1" />.
        /// </summary>
        protected override void ClearItems() {
            // Copies the pairs first, since after base.ClearItems the list is empty and the keys
            // for Removed would be gone.
            var elements = this.ToList();
            // All Removing calls happen before anything is cleared, then all Removed calls after,
            // both in list order.
            elements.ForEach(i=>listener.Removing(i.Key));
            base.ClearItems();
            elements.ForEach(i => listener.Removed(i.Key));
        }

        /// <summary>
        ///     Inserts an element into the <see cref="T:System.Collections.ObjectModel.Collection`1" /> at the specified index.
        /// </summary>
        /// <param name="index">
        ///     The zero-based index at which <paramref name="item" /> should be inserted.
        /// </param>
        /// <param name="item">
        ///     The object to insert. The value can be null for reference types.
        /// </param>
        /// <exception cref="T:System.ArgumentOutOfRangeException">
        ///     <paramref name="index" /> is less than zero.
        ///     -or-
        ///     <paramref name="index" /> is greater than <see cref="P:System.Collections.ObjectModel.Collection`1.Count" />.
        /// </exception>
        protected override void InsertItem(int index, KeyValuePair<TKey, TValue> item) {
            // Adding fires before the list changes and Added after, so a listener that throws in
            // Adding stops the insert.
            listener.Adding(item.Key, item.Value);
            base.InsertItem(index, item);
            listener.Added(item.Key, item.Value);
        }

        /// <summary>
        ///     Removes the element at the specified index of the <see cref="System.Collections.ObjectModel.Collection{T}" />.
        /// </summary>
        /// <param name="index">
        ///     The zero-based index of the element to remove.
        /// </param>
        /// <exception cref="ArgumentOutOfRangeException">
        ///     <paramref name="index" /> is less than zero.
        ///     -or-
        ///     <paramref name="index" /> is equal to or greater than <see cref="System.Collections.ObjectModel.Collection{T}.Count" />.
        /// </exception>
        protected override void RemoveItem(int index) {
            // The pair is read before removal so Removed can still report its key; an out-of-range
            // index throws here, before any notification.
            var item = this[index];
            listener.Removing(item.Key);
            base.RemoveItem(index);
            listener.Removed(item.Key);
        }

        #endregion
    }
}
