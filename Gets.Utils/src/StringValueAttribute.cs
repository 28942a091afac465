/*
 * Attaches one non-empty text to a field, in practice an enum member, and returns it unchanged
 * through Value; AllowMultiple is false, so a field carries at most one.
 */
using System;
using System.Diagnostics.Contracts;

namespace Gets.Utils
{
    /// <summary>
    /// This class represents custom attribute, that associates string with enumeration item.
    /// </summary>
    [AttributeUsage(AttributeTargets.Field, AllowMultiple = false)]
    public sealed class StringValueAttribute : Attribute
    {
        #region Fields

        /// <summary>
        /// Field of read-only property <see cref="Value"/>
        /// </summary>
        private readonly string value;

        #endregion
        #region Constructors

        /// <summary>
        /// Creates an instance.
        /// </summary>
        /// <param name="value">Value, that will be associated with enum's item.</param>
        public StringValueAttribute(string value) {
            // With contract checking on, null or empty text fails with ArgumentException, so Value
            // is never empty; whitespace-only text still passes.
            Contract.Requires<ArgumentException>(!string.IsNullOrEmpty(value), "value");
            this.value = value;
        }

        #endregion
        #region Properties

        /// <summary>
        /// Gets value, associated to particular enum item.
        /// </summary>
        public string Value
        {
            get
            {
                return value;
            }
        }

        #endregion
    }
}
