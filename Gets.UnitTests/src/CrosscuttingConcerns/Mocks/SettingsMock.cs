/*
 * Stands in for ISettings by handing back one preset section and recording the path it was asked
 * about. GetSection returns SectionToRet for any path, and SectionPathExists returns
 * SectionPathExistsToRet. Both store their argument in SectionPathThatWasPassed, overwriting
 * whatever an earlier call left there. The three top-level section properties also return
 * SectionToRet but record no path. A test sets SectionToRet and SectionPathExistsToRet before
 * exercising the code, then reads SectionPathThatWasPassed to see the last path requested.
 */
namespace Gets.UnitTests.CrosscuttingConcerns.Mocks
{
    using System;
    using System.Diagnostics.CodeAnalysis;
    using System.Diagnostics.Contracts;
    using Gets.CrosscuttingConcerns;

    /// <summary>
    /// Mock for Settings class.
    /// </summary>
    public class SettingsMock : ISettings
    {
        /// <summary>
        /// Gets or sets the section to retrieve back when a path is passed to <see cref="GetSection"/>
        /// </summary>
        public SettingsSectionMock SectionToRet { get; set; }

        /// <summary>
        /// Gets or sets the section path that was passed in to <see cref="SectionPathExists"/>
        /// or <see cref="GetSection"/>
        /// </summary>
        public string SectionPathThatWasPassed { get; set; }

        /// <summary>
        /// Gets or sets the result returned by <see cref="SectionPathExists"/>
        /// </summary>
        public bool SectionPathExistsToRet { get; set; }

        #region ISettings Members

        /// <summary>
        /// Gets the 'ApplicationSettings/Components' settings section.
        /// This is a top level section, which means that it is guaranteed not null
        /// </summary>
        public ISettingsSection ComponentSection
        {
            get 
            {
                // Postcondition that the result is non-null. With contract checking on, reading
                // this before SectionToRet is assigned fails the contract instead of returning
                // null.
                Contract.Ensures( Contract.Result<ISettingsSection>() != null );
                // Components, System and User all return the same object, so a test cannot tell
                // from the result which top-level section the code under test read.
                return this.SectionToRet;
            }
        }

        /// <summary>
        /// Gets the 'ApplicationSettings/System' settings section.
        /// This is a top level section, which means that it is guaranteed not null
        /// </summary>
        public ISettingsSection SystemSection
        {
            get
            {
                // Same non-null postcondition as ComponentSection, so SectionToRet must be
                // assigned before this is read.
                Contract.Ensures( Contract.Result<ISettingsSection>() != null );
                // No path is recorded here, so SectionPathThatWasPassed keeps whatever an earlier
                // GetSection or SectionPathExists call stored.
                return this.SectionToRet;
            }
        }

        /// <summary>
        /// Gets the 'ApplicationSettings/User' settings section.
        /// This is a top level section, which means that it is guaranteed not null
        /// </summary>
        public ISettingsSection UserSection
        {
            get
            {
                // Again requires SectionToRet to be set, or the postcondition fails when contracts
                // are checked.
                Contract.Ensures( Contract.Result<ISettingsSection>() != null );
                // The same shared section as the other two top-level properties.
                return this.SectionToRet;
            }
        }

        /// <summary>
        /// Gets a value indicating whether this settings manager has new values to be written.
        /// </summary>
        [SuppressMessage( "Microsoft.Design", "CA1065:DoNotRaiseExceptionsInUnexpectedLocations", Justification = "Remove this suppression when the method will be implemented" )]
        public bool HaveChanged
        {
            get
            {
                throw new NotImplementedException();
            }
        }

        /// <summary>
        /// Saves all the changes.
        /// This method is called when the Application is killed.
        /// </summary>
        [SuppressMessage( "Microsoft.Design", "CA1065:DoNotRaiseExceptionsInUnexpectedLocations", Justification = "Remove this suppression when the method will be implemented" )]
        public void Save()
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Check if a value path exists.
        /// </summary>
        /// <param name="valuePath">The path of the value to check.</param>
        /// <returns>
        /// True if the value exists, False otherwise.
        /// </returns>
        [SuppressMessage( "Microsoft.Design", "CA1065:DoNotRaiseExceptionsInUnexpectedLocations", Justification = "Remove this suppression when the method will be implemented" )]
        public bool ValuePathExists( string valuePath )
        {
            Contract.Requires<ArgumentException>( 
                !string.IsNullOrWhiteSpace( valuePath ) );
            throw new NotImplementedException();
        }

        /// <summary>
        /// Check if a value is not blank and exists.
        /// </summary>
        /// <param name="valuePath">The path of the value to check.</param>
        /// <returns>
        /// True if value is not blank or missing; false otherwise.
        /// </returns>
        [SuppressMessage( "Microsoft.Design", "CA1065:DoNotRaiseExceptionsInUnexpectedLocations", Justification = "Remove this suppression when the method will be implemented" )]
        public bool HasValue( string valuePath )
        {
            Contract.Requires<ArgumentException>( 
                !string.IsNullOrWhiteSpace( valuePath ) );
            throw new NotImplementedException();
        }

        /// <summary>
        /// Check if a value is convertible to a specific type.
        /// </summary>
        /// <param name="valuePath">The path of the value to check.</param>
        /// <param name="type">The type that the value should be convertible to.</param>
        /// <returns>True if value is convertible to type; false otherwise.</returns>
        [SuppressMessage( "Microsoft.Design", "CA1065:DoNotRaiseExceptionsInUnexpectedLocations", Justification = "Remove this suppression when the method will be implemented" )]
        public bool IsConvertible( string valuePath, Type type )
        {
            Contract.Requires<ArgumentException>( 
                !string.IsNullOrWhiteSpace( valuePath ) );
            Contract.Requires<ArgumentNullException>( 
                type != null );
            throw new NotImplementedException();
        }

        /// <summary>
        /// Read the value of a specific settings
        /// </summary>
        /// <typeparam name="T">type of the value</typeparam>
        /// <param name="valuePath">the full path of the value</param>
        /// <returns>the value of this specific settings</returns>
        [SuppressMessage( "Microsoft.Design", "CA1065:DoNotRaiseExceptionsInUnexpectedLocations", Justification = "Remove this suppression when the method will be implemented" )]
        public T Read<T>( string valuePath )
        {
            Contract.Requires<ArgumentException>( 
                !string.IsNullOrWhiteSpace( valuePath ) );
            throw new NotImplementedException();
        }

        /// <summary>
        /// Reads the value.
        /// </summary>
        /// <typeparam name="T">type of the value</typeparam>
        /// <param name="valuePath">The value path.</param>
        /// <param name="defaultValue">The default value.</param>
        /// <returns>the value of this specific settings</returns>
        [SuppressMessage( "Microsoft.Design", "CA1065:DoNotRaiseExceptionsInUnexpectedLocations", Justification = "Remove this suppression when the method will be implemented" )]
        public T Read<T>( string valuePath, T defaultValue )
        {
            Contract.Requires<ArgumentException>( 
                !string.IsNullOrWhiteSpace( valuePath ) );
            throw new NotImplementedException();
        }

        /// <summary>
        /// Write values
        /// </summary>
        /// <typeparam name="T">type of the value</typeparam>
        /// <param name="valuePath">full path of the value</param>
        /// <param name="value"> value to set</param>
        [SuppressMessage( "Microsoft.Design", "CA1065:DoNotRaiseExceptionsInUnexpectedLocations", Justification = "Remove this suppression when the method will be implemented" )]
        public void Write<T>( string valuePath, T value )
        {
            Contract.Requires<ArgumentException>( 
                !string.IsNullOrWhiteSpace( valuePath ) );
            throw new NotImplementedException();
        }

        /// <summary>
        /// Determines if a section path exists.
        /// </summary>
        /// <param name="sectionPath">The section path.</param>
        /// <returns><c>true</c> if the requested path exists; otherwise, <c>false</c>.</returns>
        public bool SectionPathExists( string sectionPath )
        {
            // Null, empty or whitespace-only paths are rejected before the path is recorded, so a
            // rejected call leaves SectionPathThatWasPassed unchanged.
            Contract.Requires<ArgumentException>( 
                !string.IsNullOrWhiteSpace( sectionPath ) );
            // Shares the recording slot with GetSection: SectionPathExists("Vehicles") followed by
            // GetSection("Vehicles/Normal") leaves "Vehicles/Normal".
            this.SectionPathThatWasPassed = sectionPath;
            // The answer is fixed by the test and ignores sectionPath; it is false until
            // SectionPathExistsToRet is set, since a bool property defaults to false.
            return this.SectionPathExistsToRet;
        }

        /// <summary>
        /// Gets a section.
        /// 
        /// In the settingsPath parameter,
        /// delimit nested setting groups with a '/'.
        /// Also end the path with the name of the settings group.
        /// For example, if we had a top-level settings group called 'Vehicles'
        /// with a child group called 'Normal', the path would look like
        /// 'Vehicles/Normal'
        /// </summary>
        /// <param name="sectionPath">The path to the section of settings that should be returned.</param>
        /// <returns>The requested settings section.</returns>
        public ISettingsSection GetSection( string sectionPath )
        {
            // Same blank-path precondition as SectionPathExists, checked before anything is
            // recorded.
            Contract.Requires<ArgumentException>( 
                !string.IsNullOrWhiteSpace( sectionPath ) );
            // Only the latest path survives, so a test that needs an earlier lookup must read it
            // before the next call.
            this.SectionPathThatWasPassed = sectionPath;
            // Returns the same object for every path. Unlike the top-level properties it carries
            // no postcondition, so it returns null when SectionToRet is unset.
            return this.SectionToRet;
        }

        /// <summary>
        /// Create the full path if necesseary.
        /// </summary>
        /// <param name="sectionPath">The section path to be created.</param>
        /// <returns>The created <see cref="ISettingsSection"/>.</returns>
        public ISettingsSection CreateSection( string sectionPath )
        {
            Contract.Requires<ArgumentException>( 
                !string.IsNullOrWhiteSpace( sectionPath ) );
            throw new NotImplementedException();
        }

        #endregion
    }
}
