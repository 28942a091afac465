/*
 * Exercises the test-sequence service against a repository folder of project directories holding
 * one .xml file per sequence, checking both results and the exceptions each operation raises. Each
 * test first registers a parent project through a ProjectService, then drives the
 * TestSequenceService with property-provider mocks that stand for projects and sequences. The two
 * services share no reference, so they are linked only through the static PamDataSource
 * registration state, which the cleanup method clears after every test along with the global
 * MSBuild project collection. Several tests change files on disk, so some either restore what they
 * changed or rely on particular files being present in the deployed data.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.VisualStudio.TestTools.UnitTesting;
using Gets.BusinessLogic.Pam.InternalApi;
using Gets.UnitTests.BusinessLogic.Pam.InternalApi.Mocks;
using Gets.UnitTests.BusinessLogic.ApplicationLogic.Mocks;
using Gets.UnitTests.CrosscuttingConcerns.Mocks;
using System.IO;
using Gets.BusinessLogic.Pam;
using System.Xml.Linq;
using Microsoft.Build.Evaluation;

namespace Gets.UnitTests.BusinessLogic.Pam.InternalApi
{
    /// <summary>
    ///This is a test class for TestSequenceServiceTest and is intended
    ///to contain all TestSequenceServiceTest Unit Tests
    ///</summary>
    [TestClass]
    [DeploymentItem( @"UnitTests\CoreUnitTests\InputData\")]
    public class TestSequenceServiceTest
    {
        /// <summary>
        /// Relative path, so it resolves against the test run's working directory, where the
        /// deployed input data must provide Repository\Projects with one subfolder per project,
        /// such as Pressure 2051 or Wireless 702.
        /// </summary>
        private const string repositoryPath = @"Repository\Projects";
        /// <summary>
        /// MSTest creates a new class instance for each test method, so these field initializers
        /// build fresh services every time; the registrations they make still go into
        /// PamDataSource, which outlives the instance and is emptied only in TearDown.
        /// </summary>
        private ProjectService projectService = new ProjectService(SettingsMockExtension.FillFromDirectory(new SettingsSectionMock( ), repositoryPath ),
                                                                   repositoryPath,
                                                                   new LoggerMock( ) );
        /// <summary>
        /// The sequence service is given only a logger and never sees projectService; it can
        /// resolve a parent only after that parent has been registered through projectService, as
        /// the unknown-host tests show.
        /// </summary>
        private TestSequenceService sequenceService = new TestSequenceService(new LoggerMock( ));
        /// <summary>
        ///A test for TestSequenceService Constructor
        ///</summary>
        [TestMethod( )]
        [ExpectedException(typeof(ArgumentNullException), "The logger is null")]
        [Description("Checks whether .ctor throws on null logger")]
        public void ConstructorThrowsOnNullLoggerTest( )
        {
            // The test has no assertion of its own; the ExpectedException attribute makes it pass
            // only if construction with a null logger throws ArgumentNullException.
            new TestSequenceService( null );
        }

        /// <summary>
        ///A test for QueryArtifactIds
        ///</summary>
        [TestMethod( )]
        [Description("Checks whether QueryArtifactIds method getting test sequence names from the InputData folder")]
        public void QueryArtifactIdsTest( )
        {
            // The mock's constructor argument is used as the project's identifier, and the same
            // string is passed to Register as the folder name under repositoryPath.
            PropertiesProviderMock projectMock = new PropertiesProviderMock( "Pressure 2051" );
            projectService.Register( null, "Pressure 2051", projectMock );
            // The names come from the sequence files in the Pressure 2051 folder, so "All project
            // tests" must exist there, while "Another sequence" belongs to a different project and
            // must not appear.
            List<string> sequenceNames = sequenceService.QueryArtifactIds( projectMock ).ToList( );
            CollectionAssert.Contains( sequenceNames, "All project tests" );
            CollectionAssert.DoesNotContain( sequenceNames, "Another sequence" );
        }

        /// <summary>
        ///A test for QueryArtifactIds
        ///</summary>
        [TestMethod( )]
        [ExpectedException(typeof(PamException), "The host is unknown")]
        [Description("QueryArtifactIds method throws on invalid host")]
        public void QueryArtifactIdsThrowsOnInvalidHostTest( )
        {
            // SomeHost was never registered through projectService, so the service has no parent
            // to resolve and must raise PamException rather than return an empty list.
            sequenceService.QueryArtifactIds( new PropertiesProviderMock( "SomeHost" ) );
        }

        /// <summary>
        ///A test for QueryArtifactIds
        ///</summary>
        [TestMethod( )]
        [Description("Checks whether QueryArtifactIds method returns only existent test sequence")]
        public void QueryArtifactIdsReturnsOnlyExistentTestSequenceTest( )
        {
            PropertiesProviderMock projectMock = new PropertiesProviderMock( "ProjectWithInvalidTestSequence" );
            projectService.Register( null, "ProjectWithInvalidTestSequence", projectMock );
            // The expected count is taken straight from the *.xml files on disk, so the assertion
            // passes only if QueryArtifactIds returns exactly one name per sequence file in this
            // project folder.
            int fileCount = Directory.GetFiles( Path.Combine( repositoryPath, "ProjectWithInvalidTestSequence" ), "*.xml" ).Length;
            List<string> sequenceNames = sequenceService.QueryArtifactIds( projectMock ).ToList( );
            Assert.AreEqual( fileCount, sequenceNames.Count, "The list of name test sequences should be empty" );
        }

        /// <summary>
        ///A test for Register
        ///</summary>
        [Description("Checks whether Register method add the test sequence from Parent group to DataSource")]
        [TestMethod( )]
        public void RegisterAddTestSequenceFromGroupTest( )
        {
            PropertiesProviderMock projectMock = new PropertiesProviderMock( "Pressure 2051" );
            projectService.Register( null, "Pressure 2051", projectMock );
            PropertiesProviderMock sequenceMock = new PropertiesProviderMock( "All project tests" );
            // The parent must already be registered, or the sequence has no host to be looked up
            // under.
            sequenceService.Register( projectMock, "All project tests", sequenceMock );
            // The assertion looks for the mock object itself among the keys, which shows that
            // registration stores the provider instance as the key for its sequence.
            CollectionAssert.Contains( PamDataSource.TestSequences.Keys, sequenceMock, "The test sequence should be registred" );
        }

        /// <summary>
        ///A test for Register
        ///</summary>
        [TestMethod( )]
        [ExpectedException(typeof(PamException), "The test sequence file does not exists")]
        [Description("Checks whether Register method throws on invalid test sequence file")]
        public void RegisterThrowsOnInvalidTestSequenceTest( )
        {
            PropertiesProviderMock projectMock = new PropertiesProviderMock( "ProjectWithInvalidTestSequence" );
            projectService.Register( null, "ProjectWithInvalidTestSequence", projectMock );
            PropertiesProviderMock sequenceMock = new PropertiesProviderMock( "HART tests" );
            // ProjectWithInvalidTestSequence has no valid "HART tests" sequence file, even though
            // Wireless 702 has one, so registering that name under this project must fail with
            // PamException.
            sequenceService.Register( projectMock, "HART tests", sequenceMock );
        }

        /// <summary>
        /// Registering a valid sequence name with a null provider must raise ArgumentNullException,
        /// even though the parent project and the sequence file are both valid.
        /// </summary>
        [TestMethod( )]
        [ExpectedException(typeof(ArgumentNullException), "The test sequence is null")]
        [Description("Checks whether Register method throws on null test sequence")]
        public void RegisterThrowsOnNullSequenceTest( )
        {
            PropertiesProviderMock projectMock = new PropertiesProviderMock( "Pressure 2051" );
            projectService.Register( null, "Pressure 2051", projectMock );
            sequenceService.Register( projectMock, "All project tests", null );
        }

        /// <summary>
        ///A test for Register if the test sequence does not exist
        ///</summary>
        [TestMethod( )]
        [ExpectedException(typeof(PamException), "The test sequence is not exists")]
        [Description("Checks whether Register method throws on non-existent test sequence")]
        public void RegisterThrowsOnNotExistedTestSequenceTest( )
        {
            PropertiesProviderMock projectMock = new PropertiesProviderMock( "Pressure 2051" );
            projectService.Register( null, "Pressure 2051", projectMock );
            PropertiesProviderMock sequenceMock = new PropertiesProviderMock( "All project tests invalid" );
            // No file for "All project tests invalid" exists in the Pressure 2051 folder, so
            // Register has nothing to bind the provider to and must throw PamException.
            sequenceService.Register( projectMock, "All project tests invalid", sequenceMock );
        }

        /// <summary>
        ///A test for TestSequenceService Add
        ///</summary>
        [TestMethod( )]
        [Description("Checks whether Add method add the new test sequence to Parent project")]
        public void AddTestSequenceTest( )
        {
            PropertiesProviderMock parentProjectMock = new PropertiesProviderMock( "ProjectWithInvalidTestSequence" );
            projectService.Register( null, "ProjectWithInvalidTestSequence", parentProjectMock );
            PropertiesProviderMock testSequenceMock = new PropertiesProviderMock( "NewSequence" );
            // Add needs these metadata properties on the provider; the test fills the same five in
            // every Add case, so each failure case differs from this success case only in the
            // condition it checks.
            testSequenceMock.SetValue( "Comment", "New comment" );
            testSequenceMock.SetValue( "Author", "John Sample" );
            testSequenceMock.SetValue( "CreationDate", DateTime.Now );
            testSequenceMock.SetValue( "LastModificationDate", DateTime.Now );
            testSequenceMock.SetValue( "Status", 0 );
            // Both preconditions are checked first, so the later assertions prove that Add itself
            // registered the sequence and created its file, and that neither was there before the
            // call.
            CollectionAssert.DoesNotContain( PamDataSource.TestSequences.Keys, testSequenceMock );
            Assert.IsFalse( File.Exists( Path.Combine( Path.Combine( repositoryPath, "ProjectWithInvalidTestSequence" ), "NewSequence" + ".xml" ) ) );
            // An empty related-artifacts list is required here; passing one non-empty list is the
            // failure case tested below.
            sequenceService.Add( parentProjectMock, testSequenceMock, new List<PropertiesProviderMock>( ) );
            CollectionAssert.Contains( PamDataSource.TestSequences.Keys, testSequenceMock );
            // The new file is named after the provider's identifier plus ".xml" in the parent's
            // folder; it stays in the deployed data afterwards, so a second run in the same
            // deployment would fail the earlier check that it does not exist.
            Assert.IsTrue( File.Exists( Path.Combine( Path.Combine( repositoryPath, "ProjectWithInvalidTestSequence" ), "NewSequence" + ".xml" ) ) );
        }

        /// <summary>
        ///A test for TestSequenceService Add
        ///</summary>
        [TestMethod( )]
        [ExpectedException(typeof(PamException), "The related artifacts are not empty")]
        [Description("Checks whether Add method throws on not empty related artifacts")]
        public void AddThrowsOnNotEmprtyRelatedArtifactsTest( )
        {
            PropertiesProviderMock parentProjectMock = new PropertiesProviderMock( "ProjectWithInvalidTestSequence" );
            projectService.Register( null, "ProjectWithInvalidTestSequence", parentProjectMock );
            PropertiesProviderMock testSequenceMock = new PropertiesProviderMock( "All project tests2" );
            testSequenceMock.SetValue( "Comment", "New comment" );
            testSequenceMock.SetValue( "Author", "John Sample" );
            testSequenceMock.SetValue( "CreationDate", DateTime.Now );
            testSequenceMock.SetValue( "LastModificationDate", DateTime.Now );
            testSequenceMock.SetValue( "Status", 0 );
            // A parameterless mock is enough, because only the non-empty list is under test, not
            // what the artifact contains.
            PropertiesProviderMock relatedArtifact = new PropertiesProviderMock( );
            var relatedArtifacts = new List<PropertiesProviderMock>( ){relatedArtifact};
            // The sequence name and parent are both valid here, so the PamException can only come
            // from the single related artifact in the list.
            sequenceService.Add( parentProjectMock, testSequenceMock, relatedArtifacts );
        }

        /// <summary>
        ///A test for TestSequenceService Add
        ///</summary>
        [TestMethod( )]
        [ExpectedException(typeof(PamException), "The test sequence name is invalid")]
        [Description("Checks whether Add method throws invalid test sequence name")]
        public void AddThrowsOnInvalidTestSequenceNameTest( )
        {
            PropertiesProviderMock parentProjectMock = new PropertiesProviderMock( "ProjectWithInvalidTestSequence" );
            projectService.Register( null, "ProjectWithInvalidTestSequence", parentProjectMock );
            // The name contains characters such as * and % that a sequence name cannot use, so Add
            // must reject it with PamException before writing anything.
            PropertiesProviderMock testSequenceMock = new PropertiesProviderMock( "HEllo*(*(%^$^%#%$@#@" );
            testSequenceMock.SetValue( "Comment", "New comment" );
            testSequenceMock.SetValue( "Author", "John Sample" );
            testSequenceMock.SetValue( "CreationDate", DateTime.Now );
            testSequenceMock.SetValue( "LastModificationDate", DateTime.Now );
            testSequenceMock.SetValue( "Status", 0 );
            sequenceService.Add( parentProjectMock, testSequenceMock, new List<PropertiesProviderMock>( ) );
        }

        /// <summary>
        ///A test for TestSequenceService Add
        ///</summary>
        [TestMethod( )]
        [ExpectedException(typeof(PamException), "The file with same name already exists")]
        [Description("Checks whether Add method throws on existent file in the repository")]
        public void AddThrowsOnExitentScriptTest( )
        {
            PropertiesProviderMock parentProjectMock = new PropertiesProviderMock( "Pressure 2051" );
            projectService.Register( null, "Pressure 2051", parentProjectMock );
            // "All project tests.xml" already exists in Pressure 2051, as the query and register
            // tests rely on, so adding a sequence with that name must fail instead of overwriting
            // the file.
            PropertiesProviderMock testSequenceMock = new PropertiesProviderMock( "All project tests" );
            testSequenceMock.SetValue( "Comment", "New comment" );
            testSequenceMock.SetValue( "Author", "John Sample" );
            testSequenceMock.SetValue( "CreationDate", DateTime.Now );
            testSequenceMock.SetValue( "LastModificationDate", DateTime.Now );
            testSequenceMock.SetValue( "Status", 0 );
            sequenceService.Add( parentProjectMock, testSequenceMock, new List<PropertiesProviderMock>( ) );
        }

        /// <summary>
        ///A test for TestSequenceService Add
        ///</summary>
        [TestMethod( )]
        [ExpectedException(typeof(PamException), "The host is unknown")]
        [Description("Checks whether Add method throws on unknown host")]
        public void AddThrowsOnUnknownHostTest( )
        {
            PropertiesProviderMock testSequenceMock = new PropertiesProviderMock( "Battery" );
            testSequenceMock.SetValue( "Comment", "New comment" );
            testSequenceMock.SetValue( "Author", "John Sample" );
            testSequenceMock.SetValue( "CreationDate", DateTime.Now );
            testSequenceMock.SetValue( "LastModificationDate", DateTime.Now );
            testSequenceMock.SetValue( "Status", 0 );
            // This parent mock is never registered through projectService, so the host is unknown
            // even though the sequence properties are all valid.
            PropertiesProviderMock parentProjectMock = new PropertiesProviderMock( "InvalidHost" );
            sequenceService.Add( parentProjectMock, testSequenceMock, new List<PropertiesProviderMock>( ) );
        }

        /// <summary>
        ///A test for TestSequenceService Update
        ///</summary>
        [TestMethod( )]
        [Description("Checks whether Update method changes the properties of test sequence according the PropertiesProvider")]
        public void UpdateTestSequenceTest( )
        {
            PropertiesProviderMock projectMock = new PropertiesProviderMock( "Pressure 2051" );
            projectService.Register( null, "Pressure 2051", projectMock );
            PropertiesProviderMock sequenceMock1 = new PropertiesProviderMock( "All project tests" );
            sequenceService.Register( projectMock, "All project tests", sequenceMock1 );
            // Loading Author first reads the stored value from the sequence file, which is what
            // oldAuthor captures.
            sequenceService.Load( sequenceMock1, new[ ] { "Author" } );
            string oldAuthor = sequenceMock1.GetValue("Author").ToString( );
            string newAuthor = "John Sample";
            sequenceMock1.SetValue("Author", newAuthor);
            // This guards the test itself: if the stored author already matched the new value, the
            // final assertion would pass without Update doing anything.
            Assert.AreNotEqual( oldAuthor, sequenceMock1.GetValue( "Author" ), "This author is the same with new" );
            // Update writes the listed properties back; the Load that follows re-reads them from
            // storage, so the final assertion proves the value was persisted and not just kept in
            // the mock. The file keeps the new author for the rest of the run.
            sequenceService.Update( sequenceMock1, new[ ] { "Author" } );
            sequenceService.Load( sequenceMock1, new[ ] { "Author" } );
            Assert.AreEqual( newAuthor, sequenceMock1.GetValue( "Author" ), "The author is not applied" );
        }

        /// <summary>
        ///A test for TestSequenceService Update
        ///</summary>
        [TestMethod( )]
        [Description("Checks whether Update method renames the test sequence according on property value")]
        public void UpdateRenamesTestSequenceTest( )
        {
            PropertiesProviderMock projectMock = new PropertiesProviderMock( "Wireless 702" );
            projectService.Register( null, "Wireless 702", projectMock );
            PropertiesProviderMock sequenceMock = new PropertiesProviderMock( "HART tests" );
            sequenceService.Register( projectMock, "HART tests", sequenceMock );
            // Both file checks before the rename show that the source file exists and the target
            // name is free, so the rename cannot collide.
            Assert.IsTrue( File.Exists( Path.Combine( Path.Combine( repositoryPath, "Wireless 702" ), "HART tests.xml" ) ) );
            Assert.IsFalse( File.Exists( Path.Combine( Path.Combine( repositoryPath, "Wireless 702" ), "RenamedTestSequence.xml" ) ) );
            sequenceMock.SetValue( "Name", "RenamedTestSequence" );
            // Only properties named in the list are applied, so Name must be listed for the rename
            // to happen; it moves HART tests.xml to RenamedTestSequence.xml.
            sequenceService.Update( sequenceMock, new List<string>( ) { "Name" } );
            Assert.IsFalse( File.Exists( Path.Combine( Path.Combine( repositoryPath, "Wireless 702" ), "HART tests.xml" ) ) );
            Assert.IsTrue( File.Exists( Path.Combine( Path.Combine( repositoryPath, "Wireless 702" ), "RenamedTestSequence.xml" ) ) );
            // Renaming back restores the original file name, so other tests that register "HART
            // tests" in Wireless 702 still find it in the shared deployed data.
            sequenceMock.SetValue( "Name", "HART tests" );
            sequenceService.Update( sequenceMock, new List<string>( ) { "Name" } );
            Assert.IsTrue( File.Exists( Path.Combine( Path.Combine( repositoryPath, "Wireless 702" ), "HART tests.xml" ) ) );
            Assert.IsFalse( File.Exists( Path.Combine( Path.Combine( repositoryPath, "Wireless 702" ), "RenamedTestSequence.xml" ) ) );
        }

        /// <summary>
        ///A test for TestSequenceService Update
        ///</summary>
        [TestMethod( )]
        [ExpectedException(typeof(PamException), "The test sequence name is invalid")]
        [Description("Checks whether Update method throws invalid test sequence name during renaming")]
        public void UpdateRenamesThrowsOnInvalidTestSequenceNameTest( )
        {
            PropertiesProviderMock projectMock = new PropertiesProviderMock( "Pressure 2051" );
            projectService.Register( null, "Pressure 2051", projectMock );
            PropertiesProviderMock sequenceMock = new PropertiesProviderMock( "All project tests" );
            sequenceService.Register( projectMock, "All project tests", sequenceMock );
            // The same invalid characters used in the Add test are rejected here during a rename
            // through Update, and the exception must come before any file is moved.
            sequenceMock.SetValue( "Name", "HEllo*(*(%^$^%#%$@#@" );
            sequenceService.Update( sequenceMock, new[ ] { "Name" } );
        }

        /// <summary>
        ///A test for TestSequenceService Update
        ///</summary>
        [TestMethod( )]
        [ExpectedException(typeof(PamException), "The file with same name already exists")]
        [Description("Checks whether Update method throws existent file in the repository during renaming")]
        public void UpdateRenamesThrowsOnExitentFileTest( )
        {
            PropertiesProviderMock projectMock = new PropertiesProviderMock( "Wireless 702" );
            projectService.Register( null, "Wireless 702", projectMock );
            PropertiesProviderMock sequenceMock1 = new PropertiesProviderMock( "HART tests" );
            sequenceService.Register( projectMock, "HART tests", sequenceMock1 );
            // The test depends on an "Another HART tests.xml" file already existing in the
            // Wireless 702 folder, so renaming onto that name must throw instead of replacing the
            // file.
            sequenceMock1.SetValue( "Name", "Another HART tests" );
            sequenceService.Update( sequenceMock1, new[ ] { "Name" } );
        }

        /// <summary>
        ///A test for TestSequenceService Remove
        ///</summary>
        [TestMethod( )]
        [Description("Checks whether Remove method removes the test sequence")]
        public void RemoveTestSequenceTest( )
        {
            PropertiesProviderMock projectMock = new PropertiesProviderMock( "Wireless 702" );
            projectService.Register( null, "Wireless 702", projectMock );
            PropertiesProviderMock sequenceMock = new PropertiesProviderMock( "SequnceForRemove" );
            // SequnceForRemove.xml must be present in the deployed Wireless 702 folder; the test
            // deletes it permanently, so it passes only once per deployment.
            sequenceService.Register( projectMock, "SequnceForRemove", sequenceMock );
            Assert.IsTrue( File.Exists( Path.Combine( Path.Combine( repositoryPath, "Wireless 702" ), "SequnceForRemove.xml" ) ) );
            // Remove takes just the provider and finds the file through the registration made
            // above; the next assertion checks that the file was deleted from disk.
            sequenceService.Remove( sequenceMock );
            Assert.IsFalse( File.Exists( Path.Combine( Path.Combine( repositoryPath, "Wireless 702" ), "SequnceForRemove.xml" ) ) );
        }

        /// <summary>
        ///A test for TestSequenceService Remove
        ///</summary>
        [TestMethod( )]
        [ExpectedException(typeof(PamException), "The test sequence is not defined")]
        [Description("Checks whether Remove method throws on not found test sequence")]
        public void RemoveThrowsOnNotFoundTestSequenceTest( )
        {
            PropertiesProviderMock projectMock = new PropertiesProviderMock( "Wireless 702" );
            projectService.Register( null, "Wireless 702", projectMock );
            PropertiesProviderMock sequenceMock = new PropertiesProviderMock( "RemovedSequnce" );
            sequenceService.Register( projectMock, "RemovedSequnce", sequenceMock );
            // Deleting the file after registration leaves a registered sequence with nothing on
            // disk, and Remove must report that as a PamException instead of silently succeeding.
            File.Delete( Path.Combine( Path.Combine( repositoryPath, "Wireless 702" ), "RemovedSequnce.xml" ) );
            sequenceService.Remove( sequenceMock );
        }

        /// <summary>
        /// Load reads properties from storage and overwrites in-memory edits, so it also works as a
        /// reset of the listed properties.
        /// </summary>
        [TestMethod]
        [Description("Checks whether Load method resets properties to default")]
        public void LoadSequenceTest()
        {
            PropertiesProviderMock projectMock = new PropertiesProviderMock("Pressure 2051");
            projectService.Register(null, "Pressure 2051", projectMock);
            PropertiesProviderMock testSequence = new PropertiesProviderMock("All project tests");
            sequenceService.Register(projectMock, "All project tests", testSequence);
            // The first Load fills Comment from the file so its stored value can be compared after
            // the edits below.
            sequenceService.Load(testSequence, new[] { "Comment" });
            String oldComment = testSequence.Properties["Comment"].ToString();
            String newComment = "My comment";
            string myName = "My name";
            testSequence.SetValue("Comment", newComment);
            testSequence.SetValue("Name", myName);
            // Both edits are checked to differ from the stored values, otherwise the reset
            // assertions at the end would pass trivially.
            Assert.AreNotEqual(oldComment, testSequence.GetValue("Comment"), "This comment is the same with new");
            Assert.AreNotEqual("All project tests", testSequence.GetValue("Name"), "This name is the same with new");
            // Name is listed along with Comment, so both revert; the name returns to the
            // identifier the sequence was registered under, not the value set on the mock.
            sequenceService.Load(testSequence, new[] { "Comment", "Name" });
            Assert.AreEqual(oldComment, testSequence.GetValue("Comment"), "The comment is not reseted");
            Assert.AreEqual("All project tests", testSequence.GetValue("Name"), "The name is not reseted");
        }

        /// <summary>
        ///A test for TestSequenceService Load if the test sequence is null
        ///</summary>
        [TestMethod]
        [ExpectedException(typeof(ArgumentNullException), "The test sequence is null")]
        [Description("Checks whether Load method throws on null test sequence")]
        public void LoadThrowsOnNullProjectTest()
        {
            // The null sequence check must come before any lookup, because a missing sequence
            // would otherwise be reported as not registered with PamException.
            sequenceService.Load(null, new[] { "Comment", "Name" });
        }

        /// <summary>
        ///A test for TestSequenceService Load if propertyNames is null
        ///</summary>
        [TestMethod]
        [ExpectedException(typeof(ArgumentNullException), "The propertynames is null")]
        [Description("Checks whether Load method throws on null property names")]
        public void LoadThrowsOnNullPropertyNamesTest()
        {
            PropertiesProviderMock projectMock = new PropertiesProviderMock("Pressure 2051");
            projectService.Register(null, "Pressure 2051", projectMock);
            PropertiesProviderMock testSequenceMock = new PropertiesProviderMock("All project tests");
            sequenceService.Register(projectMock, "All project tests", testSequenceMock);
            // The sequence is fully registered, so the ArgumentNullException can come only from
            // the null property-name list.
            sequenceService.Load(testSequenceMock, null);
        }

        /// <summary>
        ///A test for TestSequenceService Load if propertyNames are contain null
        ///</summary>
        [TestMethod]
        [ExpectedException(typeof(ArgumentNullException), "The item from propertynames is null")]
        [Description("Checks whether Load method throws on null item in the property names")]
        public void LoadThrowsOnNullItemPropertyNamesTest()
        {
            PropertiesProviderMock projectMock = new PropertiesProviderMock("Pressure 2051");
            projectService.Register(null, "Pressure 2051", projectMock);
            PropertiesProviderMock testSequenceMock = new PropertiesProviderMock("All project tests");
            sequenceService.Register(projectMock, "All project tests", testSequenceMock);
            // The first name is valid, so the call reaches the null entry and must raise
            // ArgumentNullException rather than load Comment and skip the null.
            sequenceService.Load(testSequenceMock, new string[] { "Comment", null });
        }

        /// <summary>
        ///A test for TestSequenceService Load if propertyNames are contain unknown name
        ///</summary>
        [TestMethod]
        [ExpectedException(typeof(PamException), "The item from propertynames is unknown")]
        [Description("Checks whether Load method throws on unknown property name")]
        public void LoadThrowsOnUnknownPropertyNameTest()
        {
            PropertiesProviderMock projectMock = new PropertiesProviderMock("Pressure 2051");
            projectService.Register(null, "Pressure 2051", projectMock);
            PropertiesProviderMock testSequenceMock = new PropertiesProviderMock("All project tests");
            sequenceService.Register(projectMock, "All project tests", testSequenceMock);
            // An unknown name in the list raises PamException, not ArgumentNullException, so the
            // two kinds of invalid list are told apart by exception type.
            sequenceService.Load(testSequenceMock, new[] { "Comment", "Unknown" });
        }

        /// <summary>
        ///A test for TestSequenceService Load if the test sequence is not registered
        ///</summary>
        [TestMethod]
        [ExpectedException(typeof(PamException), "The test sequence is not registered")]
        [Description("Checks whether Load method throws on non-registred test sequence")]
        public void LoadThrowsOnNonRegisteredProjectTest()
        {
            PropertiesProviderMock testSequenceMock = new PropertiesProviderMock("All project tests");
            // This mock never went through Register, so even though a file with this name exists,
            // Load has no registration to read from and must throw.
            sequenceService.Load(testSequenceMock, new[] { "Comment" });
        }

        /// <summary>
        ///A test for TestSequenceService Register if the test sequence is already registered
        ///</summary>
        [TestMethod]
        [ExpectedException(typeof(PamException), "The test sequence is already registered")]
        [Description("Checks whether Register method throws on already registred test sequence")]
        public void RegisterThrowsOnAlreadyRegistredProjectTest()
        {
            PropertiesProviderMock projectMock = new PropertiesProviderMock("Pressure 2051");
            projectService.Register(null, "Pressure 2051", projectMock);
            PropertiesProviderMock testSequenceMock = new PropertiesProviderMock("All project tests");
            sequenceService.Register(projectMock, "All project tests", testSequenceMock);
            // The second call uses the very same provider instance, which is already a key in the
            // registry, so it must raise PamException instead of replacing or duplicating the
            // entry.
            sequenceService.Register(projectMock, "All project tests", testSequenceMock);
        }

        /// <summary>
        ///A test for TestSequenceService Load
        ///</summary>
        [TestMethod]
        [Description("Checks whether Load method resets only Comment property")]
        public void LoadOnlyTestSequenceCommentTest()
        {
            PropertiesProviderMock projectMock = new PropertiesProviderMock("Pressure 2051");
            projectService.Register(null, "Pressure 2051", projectMock);
            PropertiesProviderMock testSequence = new PropertiesProviderMock("All project tests");
            sequenceService.Register(projectMock, "All project tests", testSequence);
            // This test follows the same steps as LoadSequenceTest but reloads only Comment, to
            // show that Load leaves properties it was not asked for untouched.
            sequenceService.Load(testSequence, new[] { "Comment" });
            String oldComment = testSequence.Properties["Comment"].ToString();
            String newComment = "My comment";
            string myName = "My name";
            testSequence.SetValue("Comment", newComment);
            testSequence.SetValue("Name", myName);
            Assert.AreNotEqual(oldComment, testSequence.GetValue("Comment"), "This comment is the same with new");
            Assert.AreNotEqual("All project tests", testSequence.GetValue("Name"), "This name is the same with new");
            sequenceService.Load(testSequence, new[] { "Comment" });
            Assert.AreEqual(oldComment, testSequence.GetValue("Comment"), "The comment is not reseted");
            // Name was not listed in the reload, so it keeps the value set on the mock; any reset
            // here would mean Load touched more than it was asked to.
            Assert.AreEqual(myName, testSequence.GetValue("Name"), "The name is reseted");
        }

        /// <summary>
        ///A test for GetRelatedArtifacts
        ///</summary>
        [TestMethod]
        [Description("Checks whether GetRelatedArtifacts method returns empty list")]
        public void GetRelatedArtifactsTest()
        {
            PropertiesProviderMock projectMock = new PropertiesProviderMock("Pressure 2051");
            projectService.Register(null, "Pressure 2051", projectMock);
            // The sequence name is given as a string with its parent, not as a registered
            // provider, and for this existing sequence the result must contain no artifacts.
            Assert.IsFalse(sequenceService.GetRelatedArtifacts("All project tests", projectMock).Any());
        }

        /// <summary>
        /// A test for GetRelatedArtifacts
        /// </summary>
        [TestMethod]
        [ExpectedException(typeof(PamException), "The name of test sequence is not exists in the repository")]
        [Description("Checks whether GetRelatedArtifacts method throws on unknown Id")]
        public void GetRelatedArtifactsThrowsOnProjectUnknownIdTest()
        {
            PropertiesProviderMock projectMock = new PropertiesProviderMock("Pressure 2051");
            projectService.Register(null, "Pressure 2051", projectMock);
            // An identifier with no matching file in the parent's folder makes GetRelatedArtifacts
            // throw PamException rather than return an empty sequence.
            sequenceService.GetRelatedArtifacts("UnknownId", projectMock);
        }

        /// <summary>
        /// Runs after every test, including ones that end in an expected exception, so
        /// registrations never leak into the next test.
        /// </summary>
        [TestCleanup]
        public void TearDown()
        {
            // Unloads every project from the MSBuild global collection, so the next test starts
            // without projects loaded there by earlier calls.
            ProjectCollection.GlobalProjectCollection.UnloadAllProjects();
            // PamDataSource is static and outlives the test instance, so clearing it lets each
            // test register the same projects and sequences again without the already-registered
            // error.
            PamDataSource.Clear();
        }
    }
}
