/*
 * Loads an XML settings file whose root element must be named Root and contain Component, System
 * and User subsections, wraps that root in an XmlSettingsSection, and implements ISettings over it
 * through explicit interface members. Every path-based operation splits a backslash-separated path
 * and walks subsections down from the root through findSection. For values, the last segment names
 * a value inside the section that the earlier segments lead to. A Changed handler on the root
 * element sets a dirty flag, which Save clears after writing the whole tree back to the same full
 * path. The constructor must succeed (file found, parsed and validated) before any member is
 * usable.
 */
using Gets.CrosscuttingConcerns.Extensions;
using System;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Globalization;
using System.Linq;
using System.Xml.Linq;
using File = System.IO.File;
using Path = System.IO.Path;

namespace Gets.CrosscuttingConcerns
{
    /// <summary>
    ///     Defines a class that represents a settings mechanism that is based on an
    ///     XML file.
    /// </summary>
    [SuppressMessage("StyleCop.CSharp.MaintainabilityRules", "SA1404:CodeAnalysisSuppressionMustHaveJustification", Justification = "Reviewed. Suppression is OK here.")]
    public sealed class XmlSettings : ISettings
    {
        #region Constants
        /// <summary>
        ///     The tag of the root section.
        /// </summary>
        private const string tagRoot = "Root";

        /// <summary>
        ///     The tag of the component section.
        /// </summary>
        private const string tagComponent = "Component";

        /// <summary>
        ///     The tag of the system section.
        /// </summary>
        private const string tagSystem = "System";

        /// <summary>
        ///     The tag of the user section.
        /// </summary>
        private const string tagUser = "User";

        /// <summary>
        ///     The separator character used to separate paths.
        /// </summary>
        private const char pathSeparator = '\\';
        #endregion

        #region Instance Variables
        /// <summary>
        ///     The file path.
        /// </summary>
        private readonly string filePath;

        /// <summary>
        ///     The settings root section.
        /// </summary>
        private readonly ISettingsSection rootSection;

        /// <summary>
        ///     A value indicating whether the settings have changed.
        /// </summary>
        private bool haveChanged;
        #endregion

        #region Constructors and Finalizer
        /// <summary>
        ///     Initializes a new instance of the <see cref="XmlSettings" /> class.
        /// </summary>
        /// <param name="filePath">The file path.</param>
        /// <exception cref="System.ArgumentException">File path must not be empty.</exception>
        /// <exception cref="CrosscuttingConcernsException">
        ///     <para>The specified file does not exist.</para>
        ///     <para>- or -</para>
        ///     <para>The content of the specified file is invalid.</para>
        /// </exception>
        public XmlSettings( string filePath )
        {
            // Only null and empty are rejected here, so a whitespace-only path goes on to the
            // existence check, while the path-based methods below also reject whitespace.
            Contract.Requires<ArgumentException>(
                !string.IsNullOrEmpty( filePath ),
                 Localization.strFilePathMustNotBeEmpty );

            // The message reports the resolved full path, so a relative argument is shown as an
            // absolute location.
            if ( !File.Exists( filePath ) )
            {
                throw new CrosscuttingConcernsException(
                          Localization.strFileDoesNotExist.AsFormat(
                             Path.GetFullPath( filePath ) ) );
            }

            // The path is resolved once here, so Save later writes to this same file even if the
            // current directory has changed since construction.
            this.filePath = Path.GetFullPath( filePath );

            XElement rootElement;

            try
            {
                // These options record a base URI and line and position info on the loaded nodes,
                // so section locations can be reported in messages.
                rootElement = XElement.Load(
                                 this.filePath,
                                 LoadOptions.SetBaseUri | LoadOptions.SetLineInfo );
            }
            catch ( SystemException e )
            {
                // XmlException and the IO exceptions derive from SystemException, so both an
                // unreadable file and malformed XML end up here, wrapped with the file path.
                throw new CrosscuttingConcernsException(
                          Localization.strContentInvalid.AsFormat( this.filePath ),
                          e );
            }

            var xmlSettingsSection = new XmlSettingsSection( rootElement );
            // The handler is attached after loading, so reading the file does not mark it dirty.
            // XObject.Changed also fires for changes in descendants, so an edit anywhere under the
            // root sets the flag.
            xmlSettingsSection.SectionElement.Changed += ( sender, e ) =>
            {
                this.haveChanged = true;
            };

            this.rootSection = xmlSettingsSection;

            // This runs after rootSection is assigned because validation reads that field; if it
            // throws, the half-built instance never reaches the caller.
            this.validateRootSection();
        }
        #endregion

        #region Methods (Properties)
        /// <summary>
        /// Validation at construction guarantees the Component subsection exists; the System and
        /// User properties below rely on the same check.
        /// </summary>
        ISettingsSection ISettings.ComponentSection
        {
            get
            {
                Contract.Ensures( Contract.Result<ISettingsSection>() != null );

                return this.rootSection.GetSubsection( tagComponent );
            }
        }

        ISettingsSection ISettings.SystemSection
        {
            get
            {
                Contract.Ensures( Contract.Result<ISettingsSection>() != null );

                return this.rootSection.GetSubsection( tagSystem );
            }
        }

        ISettingsSection ISettings.UserSection
        {
            get
            {
                Contract.Ensures( Contract.Result<ISettingsSection>() != null );

                return this.rootSection.GetSubsection( tagUser );
            }
        } // UserSection

        /// <summary>
        /// True after any change in the XML tree since loading or since the last successful Save.
        /// </summary>
        bool ISettings.HaveChanged
        {
            get
            {
                return this.haveChanged;
            }
        } // HaveChanged
        #endregion


        #region Methods
        /// <seealso cref="ISettings.Save()" />
        void ISettings.Save()
        {
            // The cast holds because the constructor always assigns an XmlSettingsSection; the
            // entire tree from Root downward is written.
            try
            {
                ( (XmlSettingsSection)this.rootSection ).SectionElement.Save( this.filePath );
            }
            catch ( SystemException e )
            {
                throw new CrosscuttingConcernsException(
                          Localization.strUnableToSaveTheSettingsFile.AsFormat( this.filePath ),
                          e );
            }

            // The flag is cleared only after the write succeeds; if saving throws, the flag stays
            // set.
            this.haveChanged = false;
        } // Save


        /// <seealso cref="ISettings.ValuePathExists(string)" />
        bool ISettings.ValuePathExists( string valuePath )
        {
            Contract.Requires<ArgumentException>(
                !string.IsNullOrWhiteSpace( valuePath ) );

            // findValue needs at least two segments, so a one-segment path such as "Value" always
            // yields false here.
            return this.findValue( valuePath ) != null;
        } // ValuePathExists


        /// <seealso cref="ISettings.SectionPathExists(string)" />
        bool ISettings.SectionPathExists( string sectionPath )
        {
            Contract.Requires<ArgumentException>(
                !string.IsNullOrWhiteSpace( sectionPath ) );

            // A path made only of separators, such as "\\", splits into no names, so findSection
            // returns the root and this reports true.
            return this.findSection( sectionPath ) != null;
        } // SectionPathExists


        /// <seealso cref="ISettings.HasValue(string)" />
        bool ISettings.HasValue( string valuePath )
        {
            Contract.Requires<ArgumentException>(
                !string.IsNullOrWhiteSpace( valuePath ) );

            var value = this.findValue( valuePath );

            // A missing path throws, while a present path without a value returns false; callers
            // can tell the two cases apart.
            if ( value == null )
            {
                throw new CrosscuttingConcernsException(
                          Localization.strValuePathNotFound.AsFormat( this.filePath, valuePath ) );
            }

            return value.HasValue;
        } // HasValue


        /// <seealso cref="ISettings.IsConvertible(string,Type)" />
        bool ISettings.IsConvertible( string valuePath, Type type )
        {
            Contract.Requires<ArgumentException>(
                !string.IsNullOrWhiteSpace( valuePath ) );
            Contract.Requires<ArgumentNullException>(
                type != null );

            var value = this.findValue( valuePath );

            if ( value == null )
            {
                throw new CrosscuttingConcernsException(
                          Localization.strValuePathNotFound.AsFormat( this.filePath, valuePath ) );
            }

            // The checks run in order (path exists, value present, then convertibility), and each
            // failure throws its own message.
            if ( !value.HasValue )
            {
                throw new CrosscuttingConcernsException(
                          Localization.strValuePathDoesNotHaveAssociatedValue.AsFormat( this.filePath, valuePath ) );
            }

            return value.IsSingleValueOf( type );
        } // IsConvertible


        /// <seealso cref="ISettings.GetSection(string)" />
        ISettingsSection ISettings.GetSection( string sectionPath )
        {
            Contract.Requires<ArgumentException>(
                !string.IsNullOrWhiteSpace( sectionPath ) );

            // For "System\\Paths", the walk goes Root → System → Paths; if any segment is absent,
            // this throws instead of returning null.
            var section = this.findSection( sectionPath );

            if ( section == null )
            {
                throw new CrosscuttingConcernsException(
                          Localization.strSectionPathNotFound.AsFormat( this.filePath, sectionPath ) );
            }

            return section;
        } // GetSection


        /// <seealso cref="ISettings.CreateSection(string)" />
        ISettingsSection ISettings.CreateSection( string sectionPath )
        {
            Contract.Requires<ArgumentException>(
                !string.IsNullOrWhiteSpace( sectionPath ) );

            // The duplicate check compares the full path; GetSection is called only to get the
            // existing section's location for the message.
            if ( ( (ISettings)this ).SectionPathExists( sectionPath ) )
            {
                throw new CrosscuttingConcernsException(
                          Localization.strSpecifiedSectionAlreadyExists.AsFormat(
                             ( (ISettings)this ).GetSection( sectionPath ).LocationInfo,
                             sectionPath,
                             Localization.strRoot ) );
            }

            // createSection reuses existing segments and creates each missing one. For
            // "User\\A\\B" with only User present, A is created under User and B under A.
            return this.createSection( sectionPath );
        } // CreateSection


        /// <seealso cref="ISettings.Read{T}(string)" />
        T ISettings.Read<T>( string valuePath )
        {
            Contract.Requires<ArgumentException>(
                !string.IsNullOrWhiteSpace( valuePath ) );

            var value = this.findValue( valuePath );

            if ( value == null )
            {
                throw new CrosscuttingConcernsException(
                          Localization.strValuePathNotFound.AsFormat( this.filePath, valuePath ) );
            }

            if ( !value.HasValue )
            {
                throw new CrosscuttingConcernsException(
                          Localization.strValuePathDoesNotHaveAssociatedValue.AsFormat( this.filePath, valuePath ) );
            }

            var type = typeof( T );

            // Convertibility is checked first, so value.Read<T> is only reached with text that
            // IsSingleValueOf accepted for T.
            if ( !value.IsSingleValueOf( type ) )
            {
                throw new CrosscuttingConcernsException(
                          Localization.strAssociatedValueCannotBeConvertedToType.AsFormat(
                             this.filePath,
                             valuePath,
                             type ) );
            }

            return value.Read<T>();
        } // Read


        /// <seealso cref="ISettings.Read{T}(string,T)" />
        T ISettings.Read<T>( string valuePath, T defaultValue )
        {
            Contract.Requires<ArgumentException>(
                !string.IsNullOrWhiteSpace( valuePath ) );

            var value = this.findValue( valuePath );

            // Unlike the one-argument Read, this never throws for a missing path, an empty value
            // or an inconvertible value; short-circuit evaluation keeps the later tests from
            // touching a null value.
            if ( ( value == null ) || !value.HasValue || !( value.IsSingleValueOf( typeof( T ) ) ) )
            {
                return defaultValue;
            }

            return value.Read( defaultValue );
        } // Read


        /// <seealso cref="ISettings.Write{T}(string,T)" />
        void ISettings.Write<T>( string valuePath, T value )
        {
            Contract.Requires<ArgumentException>(
                !string.IsNullOrWhiteSpace( valuePath ) );

            var settingsValue = this.findValue( valuePath );

            // Write does not create anything: the section and the value must already exist. If the
            // write alters the XML, the root's Changed handler marks the settings as changed.
            if ( settingsValue == null )
            {
                throw new CrosscuttingConcernsException(
                          Localization.strValuePathNotFound.AsFormat( this.filePath, valuePath ) );
            }

            settingsValue.Write( value );
        } // Write
        #endregion

        #region Auxiliary Methods
        /// <summary>
        /// Validates the root section.
        /// </summary>
        private void validateRootSection()
        {
            // The checks run in order (root name, then Component, System and User), and the first
            // failure decides which exception is thrown.
            if ( !this.rootSection.Name.ByOrdinal( tagRoot ) )
            {
                throw new CrosscuttingConcernsException(
                          Localization.strRootSectionNameInvalid.AsFormat( this.filePath ) );
            } // if

            if ( !this.rootSection.ContainsSubsection( tagComponent ) )
            {
                throw new CrosscuttingConcernsException(
                          Localization.strRootSectionMustContainComponentSection.AsFormat( this.filePath ) );
            } // if

            if ( !this.rootSection.ContainsSubsection( tagSystem ) )
            {
                throw new CrosscuttingConcernsException(
                          Localization.strRootSectionMustContainSystemSection.AsFormat( this.filePath ) );
            } // if

            if ( !this.rootSection.ContainsSubsection( tagUser ) )
            {
                throw new CrosscuttingConcernsException(
                          Localization.strRootSectionMustContainUserSection.AsFormat( this.filePath ) );
            } // if
        } // validateRootSection

        /// <summary>
        /// Finds the section identified by the specified path.
        /// </summary>
        /// <param name="sectionPath">The section path.</param>
        /// <returns>The section or <c>null</c> if there is no such section.</returns>
        private ISettingsSection findSection( string sectionPath )
        {
            // RemoveEmptyEntries makes leading, trailing and doubled separators harmless:
            // "\\System\\\\Paths\\" becomes ["System", "Paths"].
            var sectionNames = sectionPath.Split( new[] { pathSeparator }, StringSplitOptions.RemoveEmptyEntries );

            // Paths are relative to the Root element, so their first segment is one of the
            // top-level section tags, such as System.
            var section = this.rootSection;

            for ( var i = 0; i < sectionNames.Length; i++ )
            {
                if ( section.ContainsSubsection( sectionNames[ i ] ) )
                {
                    section = section.GetSubsection( sectionNames[ i ] );
                }
                else
                {
                    // The walk stops at the first missing segment, and the deeper names are never
                    // examined.
                    section = null;
                    break;
                }
            } // for

            // Holds null if a segment was missing; otherwise it holds the last section reached,
            // which is the root itself when the path split into no names.
            return section;
        } // findSection

        /// <summary>
        ///     Creates the section identified by the specified path.
        /// </summary>
        /// <param name="sectionPath">The section path.</param>
        /// <returns>
        ///     The section.
        /// </returns>
        private ISettingsSection createSection( string sectionPath )
        {
            var sectionNames = sectionPath.Split( new[] { pathSeparator }, StringSplitOptions.RemoveEmptyEntries );

            var section = this.rootSection;

            for ( var i = 0; i < sectionNames.Length; i++ )
            {
                if ( section.ContainsSubsection( sectionNames[ i ] ) )
                {
                    section = section.GetSubsection( sectionNames[ i ] );
                }
                else
                {
                    // Later iterations descend into the section just created, so a whole missing
                    // chain is built in one pass.
                    section = section.CreateSubsection( sectionNames[ i ] );
                }
            } // for

            return section;
        } // createSection

        /// <summary>
        /// Finds the value identified by the specified path.
        /// </summary>
        /// <param name="valuePath">The value path.</param>
        /// <returns>The value or <c>null</c> if there is no such value.</returns>
        private ISettingsValue findValue( string valuePath )
        {
            ISettingsValue result = null;

            var entryNames = valuePath.Split( new[] { pathSeparator }, StringSplitOptions.RemoveEmptyEntries );

            // At least one section segment plus a value name is needed; with fewer segments the
            // result stays null.
            if ( entryNames.Length > 1 )
            {
                // Rejoins every segment except the last: "System\\Paths\\Temp" gives the section
                // path "System\\Paths" and the value name "Temp".
                var sectionPath = string.Join( pathSeparator.ToString( CultureInfo.CurrentCulture ), entryNames, 0, entryNames.Length - 1 );
                var section = this.findSection( sectionPath );

                if ( section != null )
                {
                    // ContainsValue is checked first, so a missing value name yields null instead
                    // of reaching GetValue.
                    if ( section.ContainsValue( entryNames.Last() ) )
                    {
                        result = section.GetValue( entryNames.Last() );
                    }
                } // if
            } // if

            return result;
        } // findValue
        #endregion
    } // XmlSettings
}
