/*
 * Reads one XML attribute from an element and converts its text to a requested IConvertible type,
 * returning a positioned CompilerError instead of throwing when the attribute is missing or the
 * text does not convert. The error's file and position come from a SourceTag built from the
 * element, so they are filled only if the document was loaded with base URI and line info, as
 * XDocumentLoader does. The first overload treats the attribute as required; the second falls back
 * to a given default when it is absent.
 */
using System;
using System.Xml.Linq;
using System.CodeDom.Compiler;
using System.Globalization;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;

namespace Gets.Utils.Xml
{
    /// <summary>
    /// This class is helper for easy of using XML source.
    /// </summary>
    [CLSCompliant(false)]
    public static class Helpers
    {
        #region Static Members
        
        /// <summary>
        /// This function extracts a noun attribute from XML. The noun attribute is mandatory.
        /// </summary>
        /// <typeparam name="T">The type of required data.</typeparam>
        /// <param name="source">The XML element, that are contains looking attribute.</param>
        /// <param name="name">The name of required attribute.</param>
        /// <param name="value">Result value, if exists or default for type.</param>
        /// <returns>
        /// If not null then there are some kind of error.
        /// </returns>
        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes", Justification = "Specific type of exception is not important, we just put the exception message to the error.")]
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0", Justification = "Code contracts if used")]
        public static CompilerError ExtractAttributeValue<T>(XElement source, string name, out T value) where T : IConvertible
        {
            Contract.Requires<ArgumentNullException>(source != null, "source");
            Contract.Requires<ArgumentException>(!string.IsNullOrWhiteSpace(name), "name");
            // value starts as default(T) so every path leaves it assigned, including the
            // missing-attribute case.
            value = default(T);
            
            XAttribute attribute = source.Attribute(name);
            SourceTag info = new SourceTag(source);
            CompilerError result = null;
            if (attribute == null) {
                result = info.CreateError(string.Format(CultureInfo.CurrentCulture, Localization.strExpectedAttibuteIsNotFound, name));
            }
            else {
                // A blank value records an error, but conversion is still tried: for T string and
                // text " " the result is the invalid-value error with value " ", while for T int
                // and empty text the conversion throws and its error replaces the first one.
                if (string.IsNullOrWhiteSpace(attribute.Value)) {
                    result = info.CreateError(string.Format(CultureInfo.CurrentCulture, Localization.strInvalidAttributeValue, name));
                }

                try {
                    // Conversion uses the current culture, so numbers and dates are read in the
                    // machine's regional format.
                    value = (T)Convert.ChangeType(attribute.Value, typeof(T), CultureInfo.CurrentCulture);
                }
                catch (Exception ex) {
                    result = info.CreateError(string.Format(CultureInfo.CurrentCulture, Localization.strAtrributeValueConversionFail, name, ex.Message));
                }
            }

            return result;
        }

        /// <summary>
        /// This function extracts a noun attribute from XML.
        /// </summary>
        /// <typeparam name="T">The type of required data.</typeparam>
        /// <param name="source">The XML element, that are contains looking attribute.</param>
        /// <param name="name">The name of required attribute.</param>
        /// <param name="value">Result value, if exists or default for type.</param>
        /// <param name="defaultValue">The default value, if attribute is not found/error.</param>
        /// <returns>
        /// If not null then there are some kind of error.
        /// </returns>
        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes", Justification = "Specific type of exception is not important, we just put the exception message to the error.")]
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0", Justification = "Code contracts if used")]
        public static CompilerError ExtractAttributeValue<T>(XElement source, string name, out T value, T defaultValue) where T : IConvertible
        {
            Contract.Requires<ArgumentNullException>(source != null, "source");
            Contract.Requires<ArgumentException>(!string.IsNullOrWhiteSpace(name), "name");
            // On a failed conversion value stays default(T), not defaultValue: for T int, default
            // 5 and text "abc", value is 0 and an error is returned.
            value = default(T);

            XAttribute attribute = source.Attribute(name);
            SourceTag info = new SourceTag(source);
            CompilerError result = null;
            if (attribute == null) {
                // A missing attribute is not an error here; the result stays null.
                value = defaultValue;
            }
            else {
                // Unlike the required overload, blank text is not flagged separately and goes
                // straight to conversion.
                try {
                    value = (T)Convert.ChangeType(attribute.Value, typeof(T), CultureInfo.CurrentCulture);
                }
                catch (Exception ex) {
                    result = info.CreateError(string.Format(CultureInfo.CurrentCulture, Localization.strAtrributeValueConversionFail, name, ex.Message));
                }
            }

            return result;
        }

        #endregion
    }
}
