/*
 * Reads one XSD schema once and then loads any number of XML documents through a validating
 * reader, turning schema errors, warnings, parse failures and I/O failures into CompilerError
 * entries in one shared collection. Each Load clears that collection, so Errors describes the
 * latest call and calls on one instance must not overlap. Documents are loaded with base URI and
 * line info so later code can point errors at their source.
 */
using System;
using System.CodeDom.Compiler;
using System.Diagnostics.Contracts;
using System.IO;
using System.Xml;
using System.Xml.Linq;
using System.Xml.Schema;
using System.Diagnostics.CodeAnalysis;

namespace Gets.Utils.Xml
{
    /// <summary>
    /// This class loads XML schema and using it loads and validates XML documents.
    /// </summary>
    /// <example>
    /// <code>
    /// XDocumentLoader loader = new XDocumentLoader("xml.xsd");
    /// XDocument file = loader.Load("xml.xml");
    /// </code>
    /// </example>
    public class XDocumentLoader
    {
        #region Fields

        /// <summary>
        /// Field of read-only property <see cref="Errors"/>
        /// </summary>
        private readonly CompilerErrorCollection errors;

        /// <summary>
        /// The reader settings used for validating documents.
        /// </summary>
        private readonly XmlReaderSettings xmlReaderSettings;

        #endregion
        #region Constructors
        /// <summary>
        /// Creates the instance.
        /// </summary>
        /// <param name="xmlSchemaPath">The path to XML schema.</param>
        public XDocumentLoader(string xmlSchemaPath) {
            Contract.Requires<ArgumentException>(!string.IsNullOrWhiteSpace(xmlSchemaPath));
            
            XmlSchema xmlSchema;

            using (XmlReader schemaReader = XmlReader.Create(xmlSchemaPath)) {
                // With no handler passed, an invalid schema throws here and the loader is never
                // built.
                xmlSchema = XmlSchema.Read(schemaReader, null);
            }

            xmlReaderSettings = new XmlReaderSettings();
            
            xmlReaderSettings.ValidationType = ValidationType.Schema;
            // Without this flag schema warnings would not reach the handler; with it they are
            // recorded with IsWarning set.
            xmlReaderSettings.ValidationFlags |= XmlSchemaValidationFlags.ReportValidationWarnings;
            xmlReaderSettings.Schemas.Add(xmlSchema);

            this.errors = new CompilerErrorCollection();
            // Attaching a handler makes validation problems arrive as events instead of
            // exceptions, so loading runs to the end and reports every problem, not only the
            // first.
            xmlReaderSettings.ValidationEventHandler += new ValidationEventHandler(xmlReaderValidationEventHandler);
        }

        #endregion
        #region Properties

        /// <summary>
        /// Gets the collection of errors of last XML file.
        /// </summary>
        public CompilerErrorCollection Errors
        {
            get
            {
                return errors;
            }
        }

        #endregion
        #region Interface

        /// <summary>
        /// Loads and validates XML document from the specified path.
        /// </summary>
        /// <param name="path">The path to XML file.</param>
        /// <returns>
        /// Created xml, if successful; otherwise, null.
        /// </returns>
        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes", Justification = "Exceptions of XDocument.Load are not documented")]
        public XDocument Load(string path) {
            XDocument result = null;
            // Clearing first keeps entries from an earlier file out of this result.
            errors.Clear();

            try {
                using (XmlReader reader = XmlReader.Create(path, xmlReaderSettings)) {
                    result = XDocument.Load(
                        reader,
                            LoadOptions.PreserveWhitespace |
                            LoadOptions.SetBaseUri |
                            LoadOptions.SetLineInfo);
                    // HasErrors ignores entries marked as warnings, so a document with only
                    // warnings is still returned.
                    if (errors.HasErrors) {
                        result = null;
                    }
                }
            }
            catch (FileNotFoundException ex) {
                // A missing file has no position, so 0, 0 is used with the given path as the file
                // name.
                errors.Add(new CompilerError(path, 0, 0, string.Empty, ex.Message));
            }
            catch (XmlException ex) {
                // Malformed XML carries its own URI and position.
                errors.Add(new CompilerError(ex.SourceUri, ex.LineNumber, ex.LinePosition, string.Empty, ex.Message));
            }
            catch (Exception ex) {
                // Any other failure records the full exception text, stack trace included; result
                // stays null.
                errors.Add(new CompilerError(path, 0, 0, string.Empty, ex.ToString()));
            }

            return result;
        }

        #endregion
        #region Implementation

        /// <summary>
        /// Implements xml reader validation behavior.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">
        /// The <see cref="System.Xml.Schema.ValidationEventArgs"/> instance containing the event data.
        /// </param>
        private void xmlReaderValidationEventHandler(object sender, ValidationEventArgs e) {
            // Each validation event becomes one entry; a warning-level event is flagged so it
            // doesn't count toward HasErrors.
            CompilerError item = new CompilerError(e.Exception.SourceUri, e.Exception.LineNumber, e.Exception.LinePosition, string.Empty, e.Exception.Message);
            item.IsWarning = e.Severity == XmlSeverityType.Warning;
            errors.Add(item);
        }

        #endregion
    }
}
