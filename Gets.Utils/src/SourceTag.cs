/*
 * Holds a file name, line, column and optional source text describing where something came from,
 * and turns them into CompilerError entries marked as errors or warnings. Tags are built either
 * from explicit values, with column and source text defaulting to 0 and empty, or from a LINQ to
 * XML node, which supplies its base URI and line info. All properties stay settable, so callers
 * can adjust a tag or take a copy before changing it.
 */
using System;
using System.CodeDom.Compiler;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Xml;
using System.Xml.Linq;
using Gets.CrosscuttingConcerns.Extensions;

namespace Gets.Utils
{
    /// <summary>
    /// This class represents tag of a source file. It is needed for creating errors.
    /// </summary>
    public class SourceTag
    {
        #region  Constructors

        /// <summary>
        /// Creates the instance.
        /// </summary>
        public SourceTag() { }

        /// <summary>
        /// Creates the instance.
        /// </summary>
        /// <param name="fileName">Name of the file.</param>
        /// <param name="line">The line number.</param>
        public SourceTag(string fileName, int line) : this(fileName, line, 0, string.Empty) { }

        /// <summary>
        /// Creates the instance.
        /// </summary>
        /// <param name="fileName">Name of the file.</param>
        /// <param name="line">The line number.</param>
        /// <param name="source">The source string.</param>
        public SourceTag(string fileName, int line, string source) : this(fileName, line, 0, source) { }

        /// <summary>
        /// Creates the instance.
        /// </summary>
        /// <param name="fileName">Name of the file.</param>
        /// <param name="line">The line number.</param>
        /// <param name="column">The column number.</param>
        public SourceTag(string fileName, int line, int column) : this(fileName, line, column, string.Empty) { }

        /// <summary>
        /// Creates the instance.
        /// </summary>
        /// <param name="fileName">Name of the file.</param>
        /// <param name="line">The line number.</param>
        /// <param name="column">The column number.</param>
        /// <param name="source">The source string.</param>
        public SourceTag(string fileName, int line, int column, string source) {
            // All other explicit constructors chain here; values are stored as given, without
            // range checks.
            this.FileName = fileName;
            this.Line = line;
            this.Column = column;
            this.SourceString = source;
        }

        /// <summary>
        /// Creates the instance.
        /// </summary>
        /// <param name="source">The source position</param>
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of internal methods", MessageId = "0", Justification = "Parameters are validated by the contract")]
        public SourceTag(XObject source) {
            Contract.Requires<ArgumentNullException>(source != null, "source");
            // Base URI and line info exist only if the node's document was loaded with SetBaseUri
            // and SetLineInfo; otherwise the tag carries no file path and the position falls back
            // to 0, 0.
            this.FileName = source.BaseUri;

            // The implicit conversion works because XObject implements IXmlLineInfo.
            IXmlLineInfo item = source;
            if (item.HasLineInfo()) {
                this.Line = item.LineNumber;
                this.Column = item.LinePosition;
            }
            else {
                // 0, 0 is the same no-position marker XDocumentLoader uses for I/O failures;
                // SourceString stays null for tags built from nodes.
                this.Line = 0;
                this.Column = 0;
            }
        }

        #endregion

        #region Properties

        /// <summary>
        /// Gets or sets the name of the file.
        /// </summary>
        /// <value>
        /// The name of the file.
        /// </value>
        public string FileName { get; set; }

        /// <summary>
        /// Gets or sets the line.
        /// </summary>
        /// <value>
        /// The line.
        /// </value>
        public int Line { get; set; }

        /// <summary>
        /// Gets or sets the column.
        /// </summary>
        /// <value>
        /// The column.
        /// </value>
        public int Column { get; set; }

        /// <summary>
        /// Gets or sets the source string.
        /// </summary>
        /// <value>
        /// The source string.
        /// </value>
        public string SourceString { get; set; }

        #endregion

        #region Interface

        /// <summary>
        /// Creates new instance of <see cref="CompilerError"/> that associated with this tag.
        /// </summary>
        /// <param name="errorText">The error text.</param>
        /// <returns>
        /// Created instance.
        /// </returns>
        public CompilerError CreateError(string errorText) {
            // The error number is always empty and IsWarning stays false, so the entry counts
            // toward HasErrors.
            return new CompilerError(this.FileName, this.Line, this.Column, string.Empty, errorText);
        }

        /// <summary>
        /// Creates new instance of <see cref="CompilerError"/> that associated with this tag.
        /// </summary>
        /// <param name="warningText">The warning text.</param>
        /// <returns>
        /// Created instance.
        /// </returns>
        public CompilerError CreateWarning(string warningText) {
            // Same as CreateError except IsWarning, which makes HasErrors ignore the entry.
            return new CompilerError(this.FileName, this.Line, this.Column, string.Empty, warningText) { IsWarning = true };
        }

        /// <summary>
        /// Creates a shallow copy of the current instance.
        /// </summary>
        /// <returns>
        /// The shallow copy.
        /// </returns>
        public SourceTag ShallowCopy() {
            // All fields are strings and ints, so the copy can be changed without touching the
            // original.
            return (SourceTag)this.MemberwiseClone();
        }

        #endregion

        #region Overrides of Object

        /// <summary>
        /// Returns <see cref="System.String" /> that represents this instance.
        /// </summary>
        /// <returns>
        /// Returns  string that represents current object.
        /// </returns>
        public override string ToString() {
            Contract.Ensures(Contract.Result<string>() != null);
            // The fourth slot gets the source text only when it is not blank; null or whitespace
            // passes an empty string, so tags built from XML nodes show only file and position.
            string result = "{0} ({1},{2}) {3}".AsFormat(this.FileName, this.Line, this.Column, !string.IsNullOrWhiteSpace(this.SourceString) ? ": {0}".AsFormat(this.SourceString) : string.Empty);
            return result;
        }

        #endregion
    } //// End of class SourceTag
} //// End of namespace Gets.Utils
