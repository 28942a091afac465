/*
 * Tests the project service against a deployed copy of the input data, in which a repository
 * folder holds project folders with `.getsproj` files. Each test builds PropertiesProviderMock
 * objects that stand for projects and passes them to the service. The service then reads or writes
 * the project files on disk and records registrations in the static PamDataSource maps, keyed by
 * the provider instance. TearDown clears those maps and the MSBuild global project collection
 * after every test, because neither is reset by creating a new test class instance. Files and
 * folders created or renamed on disk are not restored, so later tests see them.
 */
using Gets.BusinessLogic.Pam;
using Gets.BusinessLogic.Pam.InternalApi;
using Gets.CrosscuttingConcerns;
using Gets.UnitTests.BusinessLogic.ApplicationLogic.Mocks;
using Gets.UnitTests.BusinessLogic.Pam.InternalApi.Mocks;
using Gets.UnitTests.CrosscuttingConcerns.Mocks;
using Microsoft.Build.Evaluation;
using Microsoft.VisualStudio.TestTools.UnitTesting;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace Gets.UnitTests.BusinessLogic.Pam.InternalApi
{
    /// <summary>
    /// Testing ProjectService
    /// </summary>
    [TestClass, DeploymentItem(@"UnitTests\CoreUnitTests\InputData\")]
    public class ProjectServiceTest
    {
        /// <summary>
        /// Relative path, so it is resolved against the test run's working directory, where the
        /// DeploymentItem attribute copies the InputData contents; the constructor tests below show
        /// the folder must exist.
        /// </summary>
        private const string repositoryPath = @"Repository\Projects";

        /// <summary>
        /// A field initializer runs for each test class instance, and MSTest creates a new instance
        /// for every test method, so each test gets its own service. The settings mock is filled
        /// from the same folder that is passed as the repository path, so both arguments point at
        /// one place.
        /// </summary>
        private ProjectService service =
            new ProjectService(SettingsMockExtension.FillFromDirectory(new SettingsSectionMock(), repositoryPath),
                               repositoryPath,
                               new LoggerMock());

        /// <summary>
        /// Checks whether QueryArtifactIds method returns the project names from the InputData folder
        /// </summary>
        [TestMethod, Description("Testing implementation of QueryArtifactIds method by means of getting project names from the InputData folder. We have 2 projects there")]
        public void QueryArtifactIdsTest()
        {
            // The filter argument is null. The checks use substring Contains rather than equality,
            // so they pass whether the ids are bare project names or longer strings that include
            // them.
            var projectNames = service.QueryArtifactIds(null).ToList();
            Assert.IsTrue(projectNames.Any(n => n.Contains("Pressure 2051")));
            Assert.IsTrue(projectNames.Any(n => n.Contains("Wireless 702")));
            Assert.IsFalse(projectNames.Any(n => n.Contains("SomeProjectName")));
            Assert.IsFalse(projectNames.Any(n => n.Contains("AnotherProjectName")));
        }

        /// <summary>
        /// Check whether Register method add the project to DataSource
        /// </summary>
        [TestMethod, Description("Checks whether Register method add the project to DataSource")]
        public void RegisterAddProjectTest()
        {
            var projectName = "Pressure 2051";
            // The collection initializer adds the Name entry to the mock's existing Properties
            // collection rather than replacing it.
            var propertiesProvider = new PropertiesProviderMock { Properties = { { "Name", projectName } } };
            service.Register(null, "Pressure 2051", propertiesProvider);
            // The registry key is the provider object itself, not the name string, so a second
            // provider with the same name would be a different key.
            CollectionAssert.Contains(PamDataSource.Projects.Keys, propertiesProvider,
                "The project should be registred");
        }

        /// <summary>
        /// Checks whether Register method throws on invalid project file
        /// </summary>
        [TestMethod, Description("Checks whether Register method throws on invalid project file"),
        ExpectedException(typeof(PamException), "The project file is invalid")]
        public void RegisterThrowsOnInvalidProjectFileTest()
        {
            // Both this test and the nonexistent-project test expect PamException. The exception
            // type alone therefore does not tell an unacceptable file apart from a missing one.
            var projectName = "InvalidProject";
            var propertiesProvider = new PropertiesProviderMock { Properties = { { "Name", projectName } } };
            service.Register(null, "InvalidProject", propertiesProvider);
        }

        /// <summary>
        /// Checks whether Register method throws on null project
        /// </summary>
        [TestMethod, Description("Checks whether Register method throws on null project"),
        ExpectedException(typeof(ArgumentNullException), "The project is null")]
        public void RegisterThrowsOnNullProjectTest()
        {
            // The name argument is non-null here, so the ArgumentNullException can only come from
            // the null provider.
            service.Register(null, "InvalidProject", null);
        }

        /// <summary>
        /// Checks whether Register method throws on non-existent project
        /// </summary>
        [TestMethod, Description("Checks whether Register method throws on non-existent project"),
        ExpectedException(typeof(PamException), "The project is not exists")]
        public void RegisterThrowsOnNotExistedProjectTest()
        {
            var projectName = "NonexistentProject";
            var propertiesProvider = new PropertiesProviderMock { Properties = { { "Name", projectName } } };
            service.Register(null, "NonexistentProject", propertiesProvider);
        }

        /// <summary>
        /// Checks whether .ctor throws on null repository
        /// </summary>
        [TestMethod, Description("Checks whether .ctor throws on null repository"),
        ExpectedException(typeof(ArgumentNullException), "The repositroy folder is null")]
        public void ConstructorThrowOnNullRepositoryTest()
        {
            // ExpectedException does not accept derived types by default, so the exception must be
            // exactly ArgumentNullException.
            new ProjectService(new SettingsSectionMock(), null, new LoggerMock());
        }

        /// <summary>
        /// Checks whether .ctor throws on null logger
        /// </summary>
        [TestMethod, Description("Checks whether .ctor throws on null logger"),
        ExpectedException(typeof(ArgumentNullException), "The logger is null")]
        public void ConstructorThrowsOnNullLoggerTest()
        {
            // The settings and repository arguments are valid here, so the null logger is the only
            // thing that can cause the exception.
            new ProjectService(new SettingsSectionMock(), repositoryPath, null);
        }

        /// <summary>
        /// Checks whether .ctor throws on null non-existent repository
        /// </summary>
        [TestMethod, Description("Checks whether .ctor throws on null non-existent repository"),
        ExpectedException(typeof(ArgumentException), "The repository folder is not exists")]
        public void ConstructorThrowsOnNonexistentRepositoryTest()
        {
            // A non-null path that does not exist must raise exactly ArgumentException.
            // ArgumentNullException, although derived from it, would fail this test.
            new ProjectService(new SettingsSectionMock(), "NonexistentRepository", new LoggerMock());
        }

        /// <summary>
        /// Checks whether Load method resets properties to default
        /// </summary>
        [TestMethod, Description("Checks whether Load method resets properties to default")]
        public void LoadProjectTest()
        {
            var projectName = "Pressure 2051";

            var propertiesProvider = new PropertiesProviderMock { Properties = { { "Name", projectName } } };
            // Load needs a registered provider (see the non-registered test), so registration
            // comes first.
            service.Register(null, "Pressure 2051", propertiesProvider);

            // The first Load fills Comment from the project file. The indexer on the next line
            // would throw KeyNotFoundException if Load had not added that key.
            service.Load(propertiesProvider, new[] { "Comment" });
            var oldComment = propertiesProvider.Properties["Comment"].ToString();
            var newComment = "My comment";
            var newName = "My name";
            // SetValue changes only the in-memory provider. Nothing is written back, because
            // Update is never called.
            propertiesProvider.SetValue("Comment", newComment);
            propertiesProvider.SetValue("Name", newName);
            Assert.AreNotEqual(oldComment, propertiesProvider.GetValue("Comment"), "This comment is the same with new");
            Assert.AreNotEqual(projectName, propertiesProvider.GetValue("Name"), "This name is the same with new");

            // Reloading both names restores the values from the file. For example, Name goes from
            // "My name" back to "Pressure 2051", which shows Load overwrites any in-memory edits
            // for the listed properties.
            service.Load(propertiesProvider, new[] { "Comment", "Name" });
            Assert.AreEqual(oldComment, propertiesProvider.GetValue("Comment"), "The comment is not reseted");
            Assert.AreEqual(projectName, propertiesProvider.GetValue("Name"), "The name is not reseted");
        }

        /// <summary>
        /// Checks whether Load method throws on null project
        /// </summary>
        [TestMethod, Description("Checks whether Load method throws on null project"),
        ExpectedException(typeof(ArgumentNullException), "The project is null")]
        public void LoadThrowsOnNullProjectTest()
        {
            // A null project fails with ArgumentNullException before any registration lookup could
            // report PamException.
            service.Load(null, new[] { "Comment" });
        }

        /// <summary>
        /// Checks whether Load method throws on null property names
        /// </summary>
        [TestMethod, Description("Checks whether Load method throws on null property names"),
        ExpectedException(typeof(ArgumentNullException), "The propertynames is null")]
        public void LoadThrowsOnNullPropertyNamesTest()
        {
            var projectName = "Pressure 2051";

            var propertiesProvider = new PropertiesProviderMock { Properties = { { "Name", projectName } } };
            service.Register(null, "Pressure 2051", propertiesProvider);

            // The provider is registered, so the only fault left is the null name list.
            service.Load(propertiesProvider, null);
        }

        /// <summary>
        /// Checks whether Load method throws on null item in the property names
        /// </summary>
        [TestMethod, Description("Checks whether Load method throws on null item in the property names"),
        ExpectedException(typeof(ArgumentNullException), "The item from propertynames is null")]
        public void LoadThrowsOnNullItemPropertyNamesTest()
        {
            var projectName = "Pressure 2051";

            var propertiesProvider = new PropertiesProviderMock { Properties = { { "Name", projectName } } };
            service.Register(null, "Pressure 2051", propertiesProvider);

            // The first name is valid and only the second is null, so each element is checked, not
            // just the list reference.
            service.Load(propertiesProvider, new[] { "Comment", null });
        }

        /// <summary>
        /// Checks whether Load method throws on unknown property name
        /// </summary>
        [TestMethod, Description("Checks whether Load method throws on unknown property name"),
        ExpectedException(typeof(PamException), "The item from propertynames is unknown")]
        public void LoadThrowsOnUnknownPropertyNameTest()
        {
            var projectName = "Pressure 2051";

            var propertiesProvider = new PropertiesProviderMock { Properties = { { "Name", projectName } } };
            service.Register(null, "Pressure 2051", propertiesProvider);

            // An unknown name is a PamException rather than an argument exception. A non-null
            // string therefore passes the null check and fails later.
            service.Load(propertiesProvider, new[] { "Comment", "Unknown" });
        }

        /// <summary>
        /// Checks whether Load method throws on non-registred project
        /// </summary>
        [TestMethod, Description("Checks whether Load method throws on non-registred project"),
        ExpectedException(typeof(PamException), "The project is not registered")]
        public void LoadThrowsOnNonRegisteredProjectTest()
        {
            var projectName = "Pressure 2051";

            var propertiesProvider = new PropertiesProviderMock { Properties = { { "Name", projectName } } };
            // The same name was registered in other tests, but TearDown cleared the registry and
            // this new provider instance was never registered, so Load has no entry for it.
            service.Load(propertiesProvider, new[] { "Comment" });
        }

        /// <summary>
        /// Checks whether Register method throws on already registred project
        /// </summary>
        [TestMethod, Description("Checks whether Register method throws on already registred project"),
        ExpectedException(typeof(PamException), "The project is already registered")]
        public void RegisterThrowsOnAlreadyRegistredProjectTest()
        {
            var projectName = "Pressure 2051";
            var propertiesProvider = new PropertiesProviderMock { Properties = { { "Name", projectName } } };

            service.Register(null, "Pressure 2051", propertiesProvider);
            // The second call uses the same provider instance that the first call registered.
            service.Register(null, "Pressure 2051", propertiesProvider);
        }

        /// <summary>
        /// Checks whether Load method resets only Comment property
        /// </summary>
        [TestMethod, Description("Checks whether Load method resets only Comment property")]
        public void LoadOnlyProjectCommentTest()
        {
            var projectName = "Pressure 2051";

            var propertiesProvider = new PropertiesProviderMock { Properties = { { "Name", projectName } } };
            service.Register(null, "Pressure 2051", propertiesProvider);

            service.Load(propertiesProvider, new[] { "Comment" });
            var oldComment = propertiesProvider.Properties["Comment"].ToString();
            var newComment = "My comment";
            var newName = "My name";
            propertiesProvider.SetValue("Comment", newComment);
            propertiesProvider.SetValue("Name", newName);
            Assert.AreNotEqual(oldComment, propertiesProvider.GetValue("Comment"), "This comment is the same with new");
            Assert.AreNotEqual(projectName, propertiesProvider.GetValue("Name"), "This name is the same with new");

            // Only Comment is listed this time, so the second assert expects Name to keep the
            // in-memory "My name" value. Load leaves unlisted properties alone.
            service.Load(propertiesProvider, new[] { "Comment" });
            Assert.AreEqual(oldComment, propertiesProvider.GetValue("Comment"), "The comment is not reseted");
            Assert.AreEqual(newName, propertiesProvider.GetValue("Name"), "The name is reseted");
        }

        /// <summary>
        /// Checks whether GetRelatedArtifacts method returns empty list
        /// </summary>
        [TestMethod, Description("Checks whether GetRelatedArtifacts method returns empty list")]
        public void GetRelatedArtifactsTest()
        {
            // The id is passed as a plain name string and the second argument is null. The result
            // must be an empty sequence, not null, because Any() on null would throw
            // ArgumentNullException.
            Assert.IsFalse(service.GetRelatedArtifacts("Pressure 2051", null).Any());
        }

        /// <summary>
        /// Checks whether Update method changes the properties of project according the PropertiesProvider
        /// </summary>
        [TestMethod, Description("Checks whether Update method changes the properties of project according the PropertiesProvider")]
        public void UpdateProjectTest()
        {
            var projectName = "Pressure 2051";

            var propertiesProvider = new PropertiesProviderMock { Properties = { { "Name", projectName } } };
            service.Register(null, "Pressure 2051", propertiesProvider);

            // Author is loaded first, so the indexer below has a value to read and there is a file
            // value to compare against.
            service.Load(propertiesProvider, new[] { "Author" });
            var oldAuthor = propertiesProvider.Properties["Author"].ToString();
            var newAuthor = "Ivan Ivanich";
            propertiesProvider.SetValue("Author", newAuthor);
            Assert.AreNotEqual(oldAuthor, propertiesProvider.GetValue("Author"), "This author is the same with new");

            // Update writes the listed property to the project file. The following Load rereads
            // it, so the final assert checks what was saved, not just the in-memory value.
            service.Update(propertiesProvider, new[] { "Author" });
            service.Load(propertiesProvider, new[] { "Author" });
            // The deployed project file now holds the new author, and TearDown does not undo this.
            Assert.AreEqual(newAuthor, propertiesProvider.GetValue("Author"), "The author is not applied");
        }

        /// <summary>
        /// Checks whether Add method correctly works
        /// </summary>
        [TestMethod, Description("Checks whether Add method correctly works")]
        public void AddProjectTest()
        {
            // The mock starts empty and every property is set through SetValue, unlike the
            // collection-initializer form used for registration.
            var propertiesProvider = new PropertiesProviderMock();
            var projectName = "NewProject";
            propertiesProvider.SetValue("Name", projectName);
            propertiesProvider.SetValue("Comment", "New comment");
            propertiesProvider.SetValue("Author", "Ivan Ivanich");
            propertiesProvider.SetValue("CreationDate", DateTime.Now);
            propertiesProvider.SetValue("LastModificationDate", DateTime.Now);

            // These preconditions make sure the later asserts prove that Add itself registered the
            // provider and created the folder and the file.
            CollectionAssert.DoesNotContain(PamDataSource.Projects.Keys, propertiesProvider);
            Assert.IsFalse(Directory.Exists(Path.Combine(repositoryPath, projectName)));
            // Path.ChangeExtension on Combine(repo, name, name) gives, for NewProject,
            // Repository\Projects\NewProject\NewProject.getsproj, which is one file named after
            // the project inside a folder of the same name.
            Assert.IsFalse(File.Exists(Path.ChangeExtension(Path.Combine(repositoryPath, projectName, projectName), ".getsproj")));

            // The related-artifacts list is empty, which the not-empty test below shows Add
            // requires.
            service.Add(null, propertiesProvider, new List<IPropertiesProvider>());
            // Add registers the new provider as well as creating it on disk, so no separate
            // Register call is needed.
            CollectionAssert.Contains(PamDataSource.Projects.Keys, propertiesProvider);
            Assert.IsTrue(Directory.Exists(Path.Combine(repositoryPath, projectName)));
            Assert.IsTrue(File.Exists(Path.ChangeExtension(Path.Combine(repositoryPath, projectName, projectName), ".getsproj")));
        }

        /// <summary>
        /// Checks whether Add method throws invalid project name
        /// </summary>
        [TestMethod, Description("Checks whether Add method throws invalid project name"),
        ExpectedException(typeof(PamException), "The project name is invalid")]
        public void AddThrowsOnInvalidPorjectNameTest()
        {
            var propertiesProvider = new PropertiesProviderMock();
            // The name contains characters such as '*', which Windows does not allow in file
            // names.
            var projectName = "HEllo*(*(%^$^%#%$@#@";
            propertiesProvider.SetValue("Name", projectName);
            propertiesProvider.SetValue("Comment", "New comment");
            propertiesProvider.SetValue("Author", "Ivan Ivanich");
            propertiesProvider.SetValue("CreationDate", DateTime.Now);
            propertiesProvider.SetValue("LastModificationDate", DateTime.Now);

            service.Add(null, propertiesProvider, new List<IPropertiesProvider>());
        }

        /// <summary>
        /// Checks whether Add method throws existent directory in the repository
        /// </summary>
        [TestMethod, Description("Checks whether Add method throws existent directory in the repository"),
        ExpectedException(typeof(PamException), "The directory with same name already exists")]
        public void AddThrowsOnExitentDirectoryTest()
        {
            var propertiesProvider = new PropertiesProviderMock();
            var projectName = "NewDirectory";
            var directory = Path.Combine(repositoryPath, projectName);
            // The folder is created only if it is missing, because it stays on disk between tests
            // and the rename-conflict test below creates the same folder.
            if (!Directory.Exists(directory))
            {
                Directory.CreateDirectory(directory);
            }

            propertiesProvider.SetValue("Name", projectName);
            propertiesProvider.SetValue("Comment", "New comment");
            propertiesProvider.SetValue("Author", "Ivan Ivanich");
            propertiesProvider.SetValue("CreationDate", DateTime.Now);
            propertiesProvider.SetValue("LastModificationDate", DateTime.Now);

            // The provider is not registered and the name is valid, so the conflict comes only
            // from the existing folder on disk.
            service.Add(null, propertiesProvider, new List<IPropertiesProvider>());
        }

        /// <summary>
        /// Checks whether Add method throws on not empty related artifacts
        /// </summary>
        [TestMethod, Description("Checks whether Add method throws on not empty related artifacts"),
        ExpectedException(typeof(PamException), "The related artifacts are not empty")]
        public void AddThrowsOnNotEmprtyRelatedArtifactsTest()
        {
            var propertiesProvider = new PropertiesProviderMock();
            var projectName = "NewProject";
            propertiesProvider.SetValue("Name", projectName);

            // The related list holds one empty mock, which is enough to make it non-empty for the
            // expected PamException.
            service.Add(null, propertiesProvider, new List<IPropertiesProvider> { new PropertiesProviderMock() });
        }

        /// <summary>
        /// Checks whether Update method renames the project according on property value
        /// </summary>
        [TestMethod, Description("Checks whether Update method renames the project according on property value")]
        public void UpdateRenamesProjectTest()
        {
            var provider = new PropertiesProviderMock();
            provider.SetValue("Name", "ProjectForRename");
            // ProjectForRename has to exist in the deployed repository, because the asserts before
            // the rename expect its folder and file to be there.
            service.Register(null, "ProjectForRename", provider);
            // Each Projects value is a tuple whose Item1 exposes Items. The first five items are
            // attached to entries in Groups, TestCases and TestSequences. If the project has fewer
            // than five items, First() throws InvalidOperationException.
            PamDataSource.Groups.Add(new PropertiesProviderMock(), PamDataSource.Projects[provider].Item1.Items.First());
            PamDataSource.Groups.Add(new PropertiesProviderMock(), PamDataSource.Projects[provider].Item1.Items.Skip(1).First());
            PamDataSource.TestCases.Add(new PropertiesProviderMock(), PamDataSource.Projects[provider].Item1.Items.Skip(2).First());
            PamDataSource.TestCases.Add(new PropertiesProviderMock(), PamDataSource.Projects[provider].Item1.Items.Skip(3).First());
            // The TestSequences value pairs the item with a null XElement, so only the item part
            // is filled in.
            PamDataSource.TestSequences.Add(new PropertiesProviderMock(), Tuple.Create(PamDataSource.Projects[provider].Item1.Items.Skip(4).First(), null as System.Xml.Linq.XElement));

            Assert.IsTrue(Directory.Exists(Path.Combine(repositoryPath, "ProjectForRename")));
            Assert.IsTrue(File.Exists(Path.ChangeExtension(Path.Combine(repositoryPath, "ProjectForRename", "ProjectForRename"), ".getsproj")));
            Assert.IsFalse(Directory.Exists(Path.Combine(repositoryPath, "RenamedProject")));
            Assert.IsFalse(File.Exists(Path.ChangeExtension(Path.Combine(repositoryPath, "RenamedProject", "RenamedProject"), ".getsproj")));
            // Directory.GetFiles lists only the top level by default, so subfolder contents are
            // not counted.
            var filesBeforeRenaming = Directory.GetFiles(Path.Combine(repositoryPath, "ProjectForRename")).Length;

            provider.SetValue("Name", "RenamedProject");
            // Only Name is listed, so Update treats this as a rename. The provider already holds
            // the new name from the line above.
            service.Update(provider, new List<string> { "Name" });

            // The old folder and file must be gone and the new ones present. This shows the rename
            // moves the folder and renames the project file to match the folder.
            Assert.IsFalse(Directory.Exists(Path.Combine(repositoryPath, "ProjectForRename")));
            Assert.IsFalse(File.Exists(Path.ChangeExtension(Path.Combine(repositoryPath, "ProjectForRename", "ProjectForRename"), ".getsproj")));
            Assert.IsTrue(Directory.Exists(Path.Combine(repositoryPath, "RenamedProject")));
            Assert.IsTrue(File.Exists(Path.ChangeExtension(Path.Combine(repositoryPath, "RenamedProject", "RenamedProject"), ".getsproj")));
            // An equal top-level file count before and after shows that no file was added to or
            // lost from the folder during the rename.
            Assert.AreEqual(filesBeforeRenaming, Directory.GetFiles(Path.Combine(repositoryPath, "RenamedProject")).Length, "Invalid files count");
        }

        /// <summary>
        /// Checks whether Update method throws invalid project name during renaming
        /// </summary>
        [TestMethod, Description("Checks whether Update method throws invalid project name during renaming"),
        ExpectedException(typeof(PamException), "The project name is invalid")]
        public void UpdateRenamesThrowsOnInvalidPorjectNameTest()
        {
            var projectName = "Pressure 2051";

            var propertiesProvider = new PropertiesProviderMock();
            propertiesProvider.SetValue("Name", projectName);
            // The provider is registered under the valid name first, so the failure can only come
            // from the new name passed to Update.
            service.Register(null, "Pressure 2051", propertiesProvider);

            var invalidProjectName = "HEllo*(*(%^$^%#%$@#@";
            propertiesProvider.SetValue("Name", invalidProjectName);
            // The same characters as in the Add test are rejected here. This shows the rename path
            // applies the same name check.
            service.Update(propertiesProvider, new[] { "Name" });
        }

        /// <summary>
        /// Checks whether Update method throws existent directory in the repository during renaming
        /// </summary>
        [TestMethod, Description("Checks whether Update method throws existent directory in the repository during renaming"),
        ExpectedException(typeof(PamException), "The directory with same name already exists")]
        public void UpdateRenamesThrowsOnExitentDirectoryTest()
        {
            var projectName = "Pressure 2051";

            var propertiesProvider = new PropertiesProviderMock();
            propertiesProvider.SetValue("Name", projectName);
            service.Register(null, "Pressure 2051", propertiesProvider);

            var directoryName = "NewDirectory";
            var directory = Path.Combine(repositoryPath, directoryName);
            // The folder is created only if it is missing, because the Add conflict test may
            // already have left it on disk.
            if (!Directory.Exists(directory))
            {
                Directory.CreateDirectory(directory);
            }

            propertiesProvider.SetValue("Name", directoryName);
            // The target name is valid but a folder of that name exists, so the rename must fail
            // instead of merging into it or overwriting it.
            service.Update(propertiesProvider, new[] { "Name" });
        }

        /// <summary>
        /// Checks whether Remove method removes the project
        /// </summary>
        [TestMethod, Description("Checks whether Remove method removes the project")]
        public void RemoveProjectsTest()
        {
            var propertiesProvider = new PropertiesProviderMock();
            propertiesProvider.SetValue("Name", "ProjectForRemove");
            // ProjectForRemove has to exist in the deployed repository, as the folder and file
            // asserts that follow confirm.
            service.Register(null, "ProjectForRemove", propertiesProvider);

            // Since TearDown cleared the registry, this registration is the only entry. That is
            // what lets the later Any() check prove the removal.
            Assert.IsTrue(PamDataSource.Projects.Any());
            Assert.IsTrue(Directory.Exists(Path.Combine(repositoryPath, "ProjectForRemove")));
            Assert.IsTrue(File.Exists(Path.ChangeExtension(Path.Combine(repositoryPath, "ProjectForRemove", "ProjectForRemove"), ".getsproj")));
            service.Remove(propertiesProvider);

            // Only the registry is checked after Remove. Whether the folder and file remain on
            // disk is not asserted.
            Assert.IsFalse(PamDataSource.Projects.Any());
        }

        /// <summary>
        /// Teardown method
        /// </summary>
        [TestCleanup]
        public void TearDown()
        {
            // Projects evaluated into the process-wide MSBuild collection outlive this test class
            // instance. Unloading them means the next test starts without projects left over from
            // this one.
            ProjectCollection.GlobalProjectCollection.UnloadAllProjects();
            // PamDataSource is static, so without this call a project registered here would make
            // the next Register of the same name behave as already registered, and the Remove
            // test's Any() check could not pass.
            PamDataSource.Clear();
        }
    }
}
