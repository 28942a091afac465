namespace Gets.Utils
{
    /// <summary>
    /// This interface represents simple listener for <see cref="RichDictionary{TKey, TValue}"/>
    /// </summary>
    /// <typeparam name="TKey">Key type.</typeparam>
    /// <typeparam name="TValue">Value type.</typeparam>
    public interface IRichDictionaryListener<TKey, TValue>
    {
        /// <summary>
        /// Raises before item will be added.
        /// </summary>
        /// <param name="key">Key of the item.</param>
        /// <param name="value">Value of the item.</param>
        void Adding(TKey key, TValue value);

        /// <summary>
        /// Raises after item was added.
        /// </summary>
        /// <param name="key">Key of the item.</param>
        /// <param name="value">Value of the item.</param>
        void Added(TKey key, TValue value);


        /// <summary>
        /// Raises before item will be removed.
        /// </summary>
        /// <param name="key">Key of the item.</param>
        void Removing(TKey key);
        
        /// <summary>
        /// Raises after item was removed.
        /// </summary>
        /// <param name="key">Key of the item.</param>
        void Removed(TKey key);

        /// <summary>
        /// Raises before item will be changed.
        /// </summary>
        /// <param name="key">Key of the item.</param>
        /// <param name="value">Value of the item.</param>
        void Changing(TKey key, TValue value);

        /// <summary>
        /// Raises after item was changed.
        /// </summary>
        /// <param name="key">Key of the item.</param>
        /// <param name="value">Value of the item.</param>
        void Changed(TKey key, TValue value);
    } //// end of interface IRichDictionaryListener
} //// End of namespace Gets.Utils
