/*
 * Exercises the group service against a folder-based project repository deployed from InputData.
 * Each test first registers a project mock through the project service, which puts it into the
 * shared static PamDataSource. Only then does it call the group service with that same mock as
 * host or parent, and registered groups are keyed in PamDataSource.Groups by the mock instance
 * itself. Several tests create, rename or delete folders under the repository. TearDown unloads
 * every MSBuild project from the global collection and clears PamDataSource, so no registration
 * carries over into the next test.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.IO;
using System.Linq;
using Gets.BusinessLogic.Pam;
using Gets.BusinessLogic.Pam.InternalApi;
using Gets.CrosscuttingConcerns.Extensions;
using Gets.UnitTests.BusinessLogic.ApplicationLogic.Mocks;
using Gets.UnitTests.BusinessLogic.Pam.InternalApi.Mocks;
using Gets.UnitTests.CrosscuttingConcerns.Mocks;
using Microsoft.Build.Evaluation;
using Microsoft.VisualStudio.TestTools.UnitTesting;

namespace Gets.UnitTests.BusinessLogic.Pam.InternalApi
{
    /// <summary>
    ///     This is a test class for GroupService and is intended
    ///     to contain all GroupService Unit Tests
    /// </summary>
    [TestClass]
    [DeploymentItem(@"UnitTests\CoreUnitTests\InputData\")]
    public class GroupServiceTest
    {
        // Sets full path to project files repository
        private const string repositoryPath = @"Repository\Projects";

        /// <summary>
        /// MSTest creates a fresh test-class object for each test method, so every test gets a new
        /// service. The logger mock is there to satisfy the constructor, which rejects null as
        /// ConstructorThrowsOnNullLoggerTest shows.
        /// </summary>
        private readonly GroupService groupService = new GroupService(new LoggerMock());

        /// <summary>
        /// Used only to register projects. It is a separate object from groupService, so the two
        /// meet only through the static PamDataSource: a project registered here is found there by
        /// the group service, as the PamDataSource.Projects[project] lookups below show. The
        /// settings mock is filled from the same relative repository path that is passed as the
        /// second argument.
        /// </summary>
        private readonly ProjectService pamService = new ProjectService(
            new SettingsSectionMock().FillFromDirectory(repositoryPath), repositoryPath, new LoggerMock());

        /// <summary>
        ///     Checks whether QueryArtifactIds method getting group names from the InputData folder
        /// </summary>
        [Description(@"Checks whether QueryArtifactIds method getting group names from the InputData folder")]
        [TestMethod]
        public void QueryArtifactIdsTest()
        {
            // arrange
            var project = new PropertiesProviderMock();
            // Every test keeps the Name value equal to the id passed to Register; the mock
            // instance is what later identifies the registered project.
            project.SetValue("Name", "Pressure 2051");
            // The parent is null for a top-level project. This registration must come before any
            // group call, otherwise the mock is an unknown host, as
            // QueryArtifactIdsThrowsOnInvalidHostTest shows.
            this.pamService.Register(null, "Pressure 2051", project);

            // act
            // gets groups names from the InputData directory
            IEnumerable<string> actual = this.groupService.QueryArtifactIds(project);
            // Turned into a list because CollectionAssert works on ICollection and does not accept
            // the lazy sequence.
            var names = actual.ToList();

            // assert
            CollectionAssert.Contains(names, "Analog output");
            CollectionAssert.Contains(names, "Scaled variable");
            // The two names absent from the project make the test fail if the query returns names
            // beyond those present for Pressure 2051.
            CollectionAssert.DoesNotContain(names, "SomeGroupName");
            CollectionAssert.DoesNotContain(names, "AnotherGroupName");
        }

        /// <summary>
        ///     QueryArtifactIds method throws on invalid host
        /// </summary>
        [TestMethod]
        [Description(@"QueryArtifactIds method throws on invalid host")]
        [ExpectedException(typeof (PamException), "The host is unknown")]
        public void QueryArtifactIdsThrowsOnInvalidHostTest()
        {
            // The mock was never registered and has no Name, so the service cannot find it as a
            // host. The second ExpectedException argument is only the message MSTest reports when
            // nothing is thrown; it is not compared with the exception's own message.
            this.groupService.QueryArtifactIds(new PropertiesProviderMock());
        }

        /// <summary>
        ///     Checks whether QueryArtifactIds method returns only existent group
        /// </summary>
        [Description(@"Checks whether QueryArtifactIds method returns only existent group")]
        [TestMethod]
        public void QueryArtifactIdsReturnsOnlyExistentGroupTest()
        {
            // arrange
            var project = new PropertiesProviderMock();
            // The same project as in RegisterThrowsOnInvalidGroupTest, where registering its
            // Battery group is expected to throw; here the query must return no names at all for
            // it.
            project.SetValue("Name", "ProjectWithInvalidGroup");
            this.pamService.Register(null, "ProjectWithInvalidGroup", project);

            // act
            IEnumerable<string> actual = this.groupService.QueryArtifactIds(project);
            var names = actual.ToList();

            // assert
            Assert.AreEqual(0, names.Count, @"The list of name groups should be empty");
        }

        /// <summary>
        ///     Checks whether Register method add the group from Parent project to DataSource
        /// </summary>
        [TestMethod]
        [Description(@"Checks whether Register method add the group from Parent project to DataSource")]
        public void RegisterAddGroupFromProjectTest()
        {
            // arrange
            var project = new PropertiesProviderMock();
            project.SetValue("Name", "Pressure 2051");
            // After Register this very mock instance becomes a key of PamDataSource.Groups, so the
            // assertion checks for the object, not for its name.
            var group = new PropertiesProviderMock();
            group.SetValue("Name", "Analog output");
            // The mocks are built before the project is registered; only the order of the service
            // calls matters, project first and group second.
            this.pamService.Register(null, "Pressure 2051", project);

            // act
            this.groupService.Register(project, "Analog output", group);

            // assert
            CollectionAssert.Contains(PamDataSource.Groups.Keys, group, @"The group should be registred");
        }

        /// <summary>
        ///     Checks whether Register method add the group from Parent group to DataSource
        /// </summary>
        [TestMethod]
        [Description(@"Checks whether Register method add the group from Parent group to DataSource")]
        public void RegisterAddGroupFromGroupTest()
        {
            // arrange
            var project = new PropertiesProviderMock();
            project.SetValue("Name", "ProjectWithValidGroups");
            var group = new PropertiesProviderMock();
            group.SetValue("Name", "Communication");
            this.pamService.Register(null, "ProjectWithValidGroups", project);
            // The parent group must be registered first, because the subgroup call below passes
            // this group mock, not the project, as its parent.
            this.groupService.Register(project, "Communication", group);

            // act
            // add subgroup
            var subgroup = new PropertiesProviderMock();
            subgroup.SetValue("Name", "Battery");
            // The parent here is a group, so Battery is looked up under Communication rather than
            // directly under the project.
            this.groupService.Register(group, "Battery", subgroup);

            // assert
            CollectionAssert.Contains(PamDataSource.Groups.Keys, subgroup, @"The group should be registred");
        }

        /// <summary>
        ///     Checks whether Register method throws on invalid group file
        /// </summary>
        [TestMethod]
        [Description(@"Checks whether Register method throws on invalid group file")]
        [ExpectedException(typeof (PamException), @"The group file does not exists")]
        public void RegisterThrowsOnInvalidGroupTest()
        {
            // arrange
            var project = new PropertiesProviderMock();
            // ProjectWithInvalidGroup itself registers without error; only its Battery group is
            // expected to fail.
            project.SetValue("Name", "ProjectWithInvalidGroup");
            this.pamService.Register(null, "ProjectWithInvalidGroup", project);
            var group = new PropertiesProviderMock();
            group.SetValue("Name", "Battery");

            // act
            // assert
            this.groupService.Register(project, "Battery", group);
        }

        /// <summary>
        ///     Checks whether Register method throws on null group
        /// </summary>
        [TestMethod]
        [Description(@"Checks whether Register method throws on null group")]
        [ExpectedException(typeof (ArgumentNullException), "The group is null")]
        public void RegisterThrowsOnNullGroupTest()
        {
            // arrange
            var project = new PropertiesProviderMock();
            // The project is valid, so the null group is the only bad input, and it must raise
            // ArgumentNullException rather than PamException.
            project.SetValue("Name", "Pressure 2051");
            this.pamService.Register(null, "Pressure 2051", project);

            // act
            // assert
            this.groupService.Register(project, "Analog output", null);
        }

        /// <summary>
        ///     Checks whether Register method throws on non-existent group
        /// </summary>
        [Description(@"Checks whether Register method throws on non-existent group")]
        [ExpectedException(typeof (PamException), "The group is not exists")]
        [TestMethod]
        public void RegisterThrowsOnNotExistedGroupTest()
        {
            // arrange
            var project = new PropertiesProviderMock();
            project.SetValue("Name", "Pressure 2051");
            this.pamService.Register(null, "Pressure 2051", project);

            // NonexistentGroup is not among the groups of Pressure 2051, unlike Analog output, so
            // registration must fail with PamException.
            var group = new PropertiesProviderMock();
            group.SetValue("Name", "NonexistentGroup");

            // act
            // assert
            this.groupService.Register(project, "NonexistentGroup", group);
        }

        /// <summary>
        ///     Checks whether .ctor throws on null logger
        /// </summary>
        [Description(@"Checks whether .ctor throws on null logger")]
        [ExpectedException(typeof (ArgumentNullException), "The logger is null")]
        [TestMethod]
        public void ConstructorThrowsOnNullLoggerTest()
        {
            // act
            // assert
            var unused = new GroupService(null);
        }

        /// <summary>
        ///     Checks whether Load method resets properties to default
        /// </summary>
        [TestMethod]
        [Description(@"Checks whether Load method resets properties to default")]
        public void LoadProjectTest()
        {
            // arrange
            var project = new PropertiesProviderMock();
            project.SetValue("Name", "Pressure 2051");
            this.pamService.Register(null, "Pressure 2051", project);

            var group = new PropertiesProviderMock();
            group.SetValue("Name", "Analog output");
            this.groupService.Register(project, "Analog output", group);
            // Loading only Comment fills that property from storage, which gives the baseline
            // value read on the next line.
            this.groupService.Load(group, new List<string> {"Comment"});
            // Calling ToString on a null value would throw, so the test also relies on Load having
            // given Comment a value.
            string expected = group.Properties["Comment"].ToString();

            // change the comment and name
            string newComment = "My comment";
            string newName = "My name";
            // Only the in-memory mock changes here. Nothing is written back, so Load below can
            // restore both values from storage.
            group.SetValue("Comment", newComment);
            group.SetValue("Name", newName);

            // These preconditions make the later checks meaningful: if the new values matched the
            // stored ones, the test would pass without Load doing anything.
            Assert.AreNotEqual(expected, group.GetValue("Comment"), "This comment is the same with new");
            Assert.AreNotEqual("Analog output", group.GetValue("Name"), "This name is the same with new");

            // act
            this.groupService.Load(group, new List<string> {"Comment", "Name"});

            // assert
            Assert.AreEqual(expected, group.GetValue("Comment"), "The comment is not reseted");
            // Load still finds the group after its Name became My name, which fits Groups being
            // keyed by the mock instance rather than by the name. Name is then reset along with
            // Comment.
            Assert.AreEqual("Analog output", group.GetValue("Name"), "The name is not reseted");
        }

        /// <summary>
        ///     Checks whether Load method throws on null group
        /// </summary>
        [TestMethod]
        [Description(@"Checks whether Load method throws on null group")]
        [ExpectedException(typeof (ArgumentNullException), "The group is null")]
        public void LoadThrowsOnNullProjectTest()
        {
            // The null group fails before anything else, so no project registration is needed
            // here.
            this.groupService.Load(null, new List<string> {"Comment", "Name"});
        }

        /// <summary>
        ///     Checks whether Load method throws on null property names
        /// </summary>
        [TestMethod]
        [Description(@"Checks whether Load method throws on null property names")]
        [ExpectedException(typeof (ArgumentNullException), "The propertynames is null")]
        public void LoadThrowsOnNullPropertyNamesTest()
        {
            // arrange
            var project = new PropertiesProviderMock();
            project.SetValue("Name", "Pressure 2051");
            this.pamService.Register(null, "Pressure 2051", project);

            var group = new PropertiesProviderMock();
            group.SetValue("Name", "Analog output");
            // The group is fully registered, so the null list passed next is the only possible
            // cause of the ArgumentNullException.
            this.groupService.Register(project, "Analog output", group);

            // act
            this.groupService.Load(group, null);
        }

        /// <summary>
        ///     Checks whether Load method throws on null item in the property names
        /// </summary>
        [TestMethod]
        [Description(@"Checks whether Load method throws on null item in the property names")]
        [ExpectedException(typeof (ArgumentNullException), "The item from propertynames is null")]
        public void LoadThrowsOnNullItemPropertyNamesTest()
        {
            // arrange
            var project = new PropertiesProviderMock();
            project.SetValue("Name", "Pressure 2051");
            this.pamService.Register(null, "Pressure 2051", project);

            var group = new PropertiesProviderMock();
            group.SetValue("Name", "Analog output");
            // A null element inside the list is reported with ArgumentNullException, the same type
            // as for a null list, even though Comment before it is valid.
            this.groupService.Register(project, "Analog output", group);

            // act
            this.groupService.Load(group, new[] {"Comment", null});
        }

        /// <summary>
        ///     Checks whether Load method throws on unknown property name
        /// </summary>
        [TestMethod]
        [Description(@"Checks whether Load method throws on unknown property name")]
        [ExpectedException(typeof (PamException), "The item from propertynames is unknown")]
        public void LoadThrowsOnUnknownPropertyNameTest()
        {
            // arrange
            var project = new PropertiesProviderMock();
            project.SetValue("Name", "Pressure 2051");
            this.pamService.Register(null, "Pressure 2051", project);

            var group = new PropertiesProviderMock();
            group.SetValue("Name", "Analog output");
            // Unknown is not a property the service can load, and it yields PamException rather
            // than an argument exception. The valid Comment listed first shows that one bad name
            // fails the whole call.
            this.groupService.Register(project, "Analog output", group);

            // act & assert
            this.groupService.Load(group, new[] {"Comment", "Unknown"});
        }

        /// <summary>
        ///     Checks whether Load method throws on non-registred group
        /// </summary>
        [TestMethod]
        [Description(@"Checks whether Load method throws on non-registred group")]
        [ExpectedException(typeof (PamException), "The group is not registered")]
        public void LoadThrowsOnNonRegisteredProjectTest()
        {
            var project = new PropertiesProviderMock();
            project.SetValue("Name", "Analog output");
            // Analog output exists in Pressure 2051, but neither the project nor the group was
            // registered, so Load must reject the group as unregistered.
            this.groupService.Load(project, new[] {"Comment"});
        }

        /// <summary>
        ///     Checks whether Register method throws on already registred group
        /// </summary>
        [TestMethod]
        [Description(@"Checks whether Register method throws on already registred group")]
        [ExpectedException(typeof (PamException), "The group is already registered")]
        public void RegisterThrowsOnAlreadyRegistredProjectTest()
        {
            // arrange
            var project = new PropertiesProviderMock();
            project.SetValue("Name", "Pressure 2051");
            this.pamService.Register(null, "Pressure 2051", project);

            var group = new PropertiesProviderMock();
            group.SetValue("Name", "Analog output");
            // The first registration succeeds. The second call, with the same mock instance and
            // id, is the one expected to throw.
            this.groupService.Register(project, "Analog output", group);

            // act
            // the group hs already registred
            this.groupService.Register(project, "Analog output", group);
        }

        /// <summary>
        ///     Checks whether Load method resets only Comment property
        /// </summary>
        [TestMethod]
        [Description(@"Checks whether Load method resets only Comment property")]
        public void LoadOnlyGroupCommentTest()
        {
            // arrange
            var project = new PropertiesProviderMock();
            project.SetValue("Name", "Pressure 2051");
            this.pamService.Register(null, "Pressure 2051", project);

            var group = new PropertiesProviderMock();
            group.SetValue("Name", "Analog output");
            this.groupService.Register(project, "Analog output", group);
            this.groupService.Load(group, new[] {"Comment"});
            // The stored Comment is read as the baseline before the in-memory values change.
            string comment = group.Properties["Comment"].ToString();

            // change the comment and name
            string newComment = "My comment";
            string newName = "My name";
            group.SetValue("Comment", newComment);
            // Both properties change in memory, but only Comment is listed for reloading below.
            group.SetValue("Name", newName);

            Assert.AreNotEqual(comment, group.GetValue("Comment"), "This comment is the same with new");
            Assert.AreNotEqual("Analog output", group.GetValue("Name"), "This name is the same with new");

            // act
            this.groupService.Load(group, new[] {"Comment"});

            // assert
            Assert.AreEqual(comment, group.GetValue("Comment"), "The comment is not reseted");
            // Name keeps the in-memory My name because only Comment was listed; Load leaves
            // properties outside the list untouched.
            Assert.AreEqual(newName, group.GetValue("Name"), "The name is reseted");
        }

        /// <summary>
        ///     Checks whether GetRelatedArtifacts method returns empty list
        /// </summary>
        [TestMethod]
        [Description(@"Checks whether GetRelatedArtifacts method returns empty list")]
        public void GetRelatedArtifactsTest()
        {
            // arrange
            var project = new PropertiesProviderMock();
            project.SetValue("Name", "Pressure 2051");
            // Analog output exists in this project but has no related artifacts, so the call
            // returns an empty sequence instead of throwing.
            this.pamService.Register(null, "Pressure 2051", project);

            // act
            IEnumerable<IPropertiesProvider> actual = this.groupService.GetRelatedArtifacts("Analog output",
                                                                                            project);

            // assert
            Assert.IsFalse(actual.Any());
        }

        /// <summary>
        ///     Checks whether GetRelatedArtifacts method throws on unknown Id
        /// </summary>
        [TestMethod]
        [Description(@"Checks whether GetRelatedArtifacts method throws on unknown Id")]
        [ExpectedException(typeof (PamException), "The name of group is not exists in the repository")]
        public void GetRelatedArtifactsThrowsOnProjectUnknownIdTest()
        {
            // arrange
            var project = new PropertiesProviderMock();
            project.SetValue("Name", "Pressure 2051");
            // The project is registered, so the host is valid. UnknownId is not a group name in
            // Pressure 2051, so the lookup fails with PamException.
            this.pamService.Register(null, "Pressure 2051", project);

            // act
            this.groupService.GetRelatedArtifacts("UnknownId", project);
        }

        /// <summary>
        ///     Checks whether Update method changes the properties of group according the PropertiesProvider
        /// </summary>
        [TestMethod]
        [Description(@"Checks whether Update method changes the properties of group according the PropertiesProvider")]
        public void UpdateGroupTest()
        {
            // arrange
            var project = new PropertiesProviderMock();
            project.SetValue("Name", "Pressure 2051");
            this.pamService.Register(null, "Pressure 2051", project);

            var group = new PropertiesProviderMock();
            group.SetValue("Name", "Analog output");
            this.groupService.Register(project, "Analog output", group);
            // Loading Author gives the stored value before the change.
            this.groupService.Load(group, new[] {"Author"});
            string author = group.GetValue("Author").ToString();

            // change author
            string newAuthor = "Test Author";
            group.SetValue("Author", newAuthor);
            // If the new author already matched the stored one, the final check would pass even
            // without Update.
            Assert.AreNotEqual(author, group.GetValue("Author"), "This author is the same with new");

            // act
            this.groupService.Update(group, new[] {"Author"});

            // Reloading overwrites the in-memory Author with whatever is stored. The assertion
            // therefore passes only if Update wrote Test Author to storage; without this reload
            // the check would only see the value set above.
            this.groupService.Load(group, new[] {"Author"});

            // assert
            Assert.AreEqual(newAuthor, group.GetValue("Author"), "The author is not applied");
        }

        /// <summary>
        ///     Checks whether Add method add the new group to Parent project
        /// </summary>
        [TestMethod]
        [Description(@"Checks whether Add method add the new group to Parent project")]
        public void AddGroupToProjectTest()
        {
            // arrange
            var project = new PropertiesProviderMock();
            project.SetValue("Name", "Pressure 2051");
            this.pamService.Register(null, "Pressure 2051", project);

            var group = new PropertiesProviderMock();
            // Add is given a full set of properties, and Name also becomes the new folder's name
            // under the project directory, as the final assertion checks.
            group.SetValue("Name", "New Group");
            group.SetValue("Comment", "New comment");
            group.SetValue("Author", "Test Author");
            group.SetValue("CreationDate", DateTime.Now);
            group.SetValue("LastModificationDate", DateTime.Now);

            // Preconditions: the mock is not yet a group key and no folder of that name exists. If
            // such a folder already existed, Add would be expected to throw, as in
            // AddThrowsOnExitentDirectoryTest.
            CollectionAssert.DoesNotContain(PamDataSource.Groups.Keys, group);
            Assert.IsFalse(Directory.Exists(Path.Combine(repositoryPath, "Pressure 2051", "New Group")));

            // act
            this.groupService.Add(project, group, new List<PropertiesProviderMock>());
            // assert
            CollectionAssert.Contains(PamDataSource.Groups.Keys, group);
            // Add both registers the mock in PamDataSource.Groups and creates the folder under the
            // project's directory. It was given an empty related-artifact list, which it requires;
            // see AddThrowsOnNotEmprtyRelatedArtifactsTest.
            Assert.IsTrue(Directory.Exists(Path.Combine(repositoryPath, "Pressure 2051", "New Group")));
        }

        /// <summary>
        ///     Checks whether Add method add the new group to Parent group
        /// </summary>
        [TestMethod]
        [Description(@"Checks whether Add method add the new group to Parent group")]
        public void AddGroupToGroupTest()
        {
            // arrange
            var project = new PropertiesProviderMock();
            project.SetValue("Name", "ProjectWithValidGroups");
            var group = new PropertiesProviderMock();
            group.SetValue("Name", "Communication");
            this.pamService.Register(null, "ProjectWithValidGroups", project);
            // Communication must be registered so that it can be passed as the parent of the new
            // subgroup.
            this.groupService.Register(project, "Communication", group);

            var subgroup = new PropertiesProviderMock();
            // The folder path of the new subgroup is repository, project, parent group and then
            // this name, as the directory checks below spell out.
            subgroup.SetValue("Name", "NewGroup");
            subgroup.SetValue("Comment", "New comment");
            subgroup.SetValue("Author", "Test Author");
            subgroup.SetValue("CreationDate", DateTime.Now);
            subgroup.SetValue("LastModificationDate", DateTime.Now);

            CollectionAssert.DoesNotContain(PamDataSource.Groups.Keys, subgroup, @"Key is not exists: NewGroup");
            // The failure message carries the full path, so a failing run shows which folder was
            // already there.
            Assert.IsFalse(Directory.Exists(Path.Combine(repositoryPath,
                                                         "ProjectWithValidGroups", "Communication",
                                                         "NewGroup")),
                           @"Path {0} is exists".AsFormat(Path.Combine(repositoryPath,
                                                                       "ProjectWithValidGroups", "Communication",
                                                                       "NewGroup")));

            // act
            this.groupService.Add(group, subgroup, new List<PropertiesProviderMock>());
            // assert
            CollectionAssert.Contains(PamDataSource.Groups.Keys, subgroup);
            // The folder is created inside the parent group's folder, not beside it at project
            // level.
            Assert.IsTrue(Directory.Exists(Path.Combine(repositoryPath,
                                                        "ProjectWithValidGroups", "Communication",
                                                        "NewGroup")),
                          @"Path {0} is not exists".AsFormat(Path.Combine(repositoryPath,
                                                                          "ProjectWithValidGroups", "Communication",
                                                                          "NewGroup")));
        }

        /// <summary>
        ///     Checks whether Add method throws on not empty related artifacts
        /// </summary>
        [TestMethod]
        [Description(@"Checks whether Add method throws on not empty related artifacts")]
        [ExpectedException(typeof (PamException), "The related artifacts are not empty")]
        public void AddThrowsOnNotEmprtyRelatedArtifactsTest()
        {
            // arrange
            var project = new PropertiesProviderMock();
            project.SetValue("Name", "Pressure 2051");
            this.pamService.Register(null, "Pressure 2051", project);

            var group = new PropertiesProviderMock();
            // Only Name is set; the call must fail on the related-artifact list passed below,
            // which holds one blank mock.
            group.SetValue("Name", "New Group");

            // act
            // assert
            this.groupService.Add(project, group, new List<PropertiesProviderMock> {new PropertiesProviderMock()});
        }

        /// <summary>
        ///     Checks whether Add method throws invalid group name
        /// </summary>
        [Description(@"Checks whether Add method throws invalid group name")]
        [ExpectedException(typeof (PamException), "The group name is invalid")]
        [TestMethod]
        public void AddThrowsOnInvalidPorjectNameTest()
        {
            // arrange
            var project = new PropertiesProviderMock();
            project.SetValue("Name", "Pressure 2051");
            this.pamService.Register(null, "Pressure 2051", project);

            var group = new PropertiesProviderMock();
            // This name contains characters such as '*' that Windows does not allow in folder
            // names, and Add must reject it with PamException.
            group.SetValue("Name", "HEllo*(*(%^$^%#%$@#@");
            group.SetValue("Comment", "New comment");
            group.SetValue("Author", "Test Author");
            group.SetValue("CreationDate", DateTime.Now);
            group.SetValue("LastModificationDate", DateTime.Now);

            // act and assert
            this.groupService.Add(project, group, new List<PropertiesProviderMock>());
        }

        /// <summary>
        ///     Checks whether Add method throws on existent directory in the repository
        /// </summary>
        [TestMethod]
        [Description(@"Checks whether Add method throws on existent directory in the repository")]
        [ExpectedException(typeof (PamException), "The directory with same name already exists")]
        public void AddThrowsOnExitentDirectoryTest()
        {
            // arrange
            var project = new PropertiesProviderMock();
            project.SetValue("Name", "Pressure 2051");
            this.pamService.Register(null, "Pressure 2051", project);

            var group = new PropertiesProviderMock();
            // Creates the clashing folder under the project first. It is created only when
            // missing, so the test starts from the same state on every run.
            string path = Path.Combine(repositoryPath, "Pressure 2051", "ExistentDirectory");
            if (!Directory.Exists(path))
            {
                Directory.CreateDirectory(path);
            }

            // The group's Name equals the folder just created, so Add finds a folder of that name
            // already present and must throw PamException.
            group.SetValue("Name", "ExistentDirectory");
            group.SetValue("Comment", "New comment");
            group.SetValue("Author", "Test Author");
            group.SetValue("CreationDate", DateTime.Now);
            group.SetValue("LastModificationDate", DateTime.Now);

            // act and assert
            this.groupService.Add(project, group, new List<PropertiesProviderMock>());
        }

        /// <summary>
        ///     Checks whether Add method throws on unknown host
        /// </summary>
        [Description(@"Checks whether Add method throws on unknown host")]
        [ExpectedException(typeof (PamException), "The host is unknown")]
        [TestMethod]
        public void AddThrowsOnUnknownHostTest()
        {
            // arrange
            var group = new PropertiesProviderMock();
            // The group is complete and valid. The failing part is the host, a fresh unregistered
            // mock passed as the parent below.
            group.SetValue("Name", "New Group");
            group.SetValue("Comment", "New comment");
            group.SetValue("Author", "Test Author");
            group.SetValue("CreationDate", DateTime.Now);
            group.SetValue("LastModificationDate", DateTime.Now);

            // act and assert
            this.groupService.Add(new PropertiesProviderMock(), group, new List<PropertiesProviderMock>());
        }

        /// <summary>
        ///     Checks whether Update method renames the group according on property value
        /// </summary>
        [TestMethod]
        [Description(@"Checks whether Update method renames the group according on property value")]
        public void UpdateRenamesGroupTest()
        {
            // arrange
            var project = new PropertiesProviderMock();
            project.SetValue("Name", "ProjectWithValidGroups");
            this.pamService.Register(null, "ProjectWithValidGroups", project);

            var group = new PropertiesProviderMock();
            group.SetValue("Name", "GroupForRename");
            this.groupService.Register(project, "GroupForRename", group);
            // Adds a test case keyed by a new mock and bound to the project item whose include is
            // GroupForRename\Check.gts, so the rename runs with a registered test case inside the
            // group. Single throws unless the project holds exactly one such item, which also
            // checks the input data.
            PamDataSource.TestCases.Add(new PropertiesProviderMock(), PamDataSource.Projects[project].Item1.Items.Single(pi => pi.UnevaluatedInclude.ByOrdinal(@"GroupForRename\Check.gts")));


            // The source folder must exist and the target must not, so the assertions after Update
            // prove that a move took place.
            Assert.IsTrue(Directory.Exists(Path.Combine(repositoryPath, "ProjectWithValidGroups", "GroupForRename")));
            Assert.IsFalse(Directory.Exists(Path.Combine(repositoryPath, "ProjectWithValidGroups", "RenamedGroup")));

            // Number of files in the old folder, compared after the rename to show that the files
            // moved with it.
            int filesCount =
                Directory.GetFiles(Path.Combine(repositoryPath, "ProjectWithValidGroups", "GroupForRename")).Length;
            // Only the mock's Name changes here; the rename on disk happens in Update because Name
            // is the listed property.
            group.SetValue("Name", "RenamedGroup");

            // act
            this.groupService.Update(group, new List<string> {"Name"});

            // assert
            // the old folder is no longer exist
            Assert.IsFalse(Directory.Exists(Path.Combine(repositoryPath, "ProjectWithValidGroups", "GroupForRename")));
            // there is a new folder with the new name
            Assert.IsTrue(Directory.Exists(Path.Combine(repositoryPath, "ProjectWithValidGroups", "RenamedGroup")));
            // the count of files are the same
            Assert.AreEqual(filesCount,
                            Directory.GetFiles(Path.Combine(repositoryPath, "ProjectWithValidGroups", "RenamedGroup"))
                                     .Length, "Invalid files count");
        }

        /// <summary>
        ///     Checks whether Update method throws invalid group name during renaming
        /// </summary>
        [TestMethod]
        [Description(@"Checks whether Update method throws invalid group name during renaming")]
        [ExpectedException(typeof (PamException), "The group name is invalid")]
        public void UpdateRenamesThrowsOnInvalidGroupNameTest()
        {
            // arrange
            var project = new PropertiesProviderMock();
            project.SetValue("Name", "ProjectWithValidGroups");
            // Communication is registered so that the rename attempt is the only step meant to
            // fail.
            this.pamService.Register(null, "ProjectWithValidGroups", project);

            var group = new PropertiesProviderMock();
            group.SetValue("Name", "Communication");
            this.groupService.Register(project, "Communication", group);

            // The same invalid name as in AddThrowsOnInvalidPorjectNameTest; Update must reject it
            // with PamException because Name is listed.
            group.SetValue("Name", "HEllo*(*(%^$^%#%$@#@");

            // act and assert
            this.groupService.Update(group, new[] {"Name"});
        }

        /// <summary>
        ///     Checks whether Update method throws existent directory in the repository during renaming
        /// </summary>
        [TestMethod]
        [Description(@"Checks whether Update method throws existent directory in the repository during renaming")]
        [ExpectedException(typeof (PamException), "The directory with same name already exists")]
        public void UpdateRenamesThrowsOnExitentDirectoryTest()
        {
            // arrange
            var project = new PropertiesProviderMock();
            project.SetValue("Name", "Pressure 2051");
            this.pamService.Register(null, "Pressure 2051", project);

            var group = new PropertiesProviderMock();
            group.SetValue("Name", "Analog output");
            this.groupService.Register(project, "Analog output", group);

            // Scaled variable is another existing group of Pressure 2051 (see
            // QueryArtifactIdsTest), so renaming Analog output to it must fail because the target
            // folder already exists.
            group.SetValue("Name", "Scaled variable");
            // act and assert
            this.groupService.Update(group, new[] {"Name"});
        }

        /// <summary>
        ///     Checks whether Remove method removes the group
        /// </summary>
        [TestMethod]
        [Description(@"Checks whether Remove method removes the group")]
        public void RemoveGroupTest()
        {
            // arrange
            var project = new PropertiesProviderMock();
            project.SetValue("Name", "Pressure 2051");
            this.pamService.Register(null, "Pressure 2051", project);

            var group = new PropertiesProviderMock();
            group.SetValue("Name", "GroupForRemove");
            this.groupService.Register(project, "GroupForRemove", group);

            // Confirms the folder exists, so the final assertion proves that Remove deleted it
            // rather than that it was never there.
            Assert.IsTrue(Directory.Exists(Path.Combine(repositoryPath, "Pressure 2051", "GroupForRemove")));
            // Deletes this file from the group folder before Remove runs. File.Delete does not
            // throw when the file is already gone, so the step also holds on a rerun.
            File.Delete(Path.Combine(repositoryPath, "Pressure 2051", "GroupForRemove", "FileToRemove.txt"));

            // act
            this.groupService.Remove(group);

            // assert
            Assert.IsFalse(Directory.Exists(Path.Combine(repositoryPath, "Pressure 2051", "GroupForRemove")));
        }

        /// <summary>
        ///     Checks whether Remove method throws on not found group
        /// </summary>
        [TestMethod]
        [Description(@"Checks whether Remove method throws on not found group")]
        [ExpectedException(typeof (PamException), "The group is not defined")]
        public void RemoveThrowsOnNotFoundGroupTest()
        {
            // arrange
            var project = new PropertiesProviderMock();
            project.SetValue("Name", "Pressure 2051");
            this.pamService.Register(null, "Pressure 2051", project);

            var group = new PropertiesProviderMock();
            group.SetValue("Name", "InnerFolder");
            // Puts the group into PamDataSource.Groups directly, bypassing Register, bound to the
            // project item whose include lies inside Analog output. Remove must then throw
            // PamException for this group. Single requires exactly one matching item in the
            // project.
            PamDataSource.Groups.Add(group, PamDataSource.Projects[project].Item1.Items.Single(pi => pi.UnevaluatedInclude.ByOrdinal(@"Analog output\InnerFolder")));

            // act and assert
            this.groupService.Remove(group);
        }

        /// <summary>
        ///     Release all overhead memory allocation
        /// </summary>
        [TestCleanup]
        public void TearDown()
        {
            // unload all loaded projects
            ProjectCollection.GlobalProjectCollection.UnloadAllProjects();

            // cleanup data source
            PamDataSource.Clear();
        }
    }
}
