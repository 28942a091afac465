/*
 * Exercises the test sequence item service against a repository that the deployment attribute
 * copies from the InputData folder. Most tests first build the same chain of registrations: the
 * project service registers a host under a null parent, the sequence service registers a sequence
 * under that host, the group service registers a group under the host, and the test case service
 * registers a test case under that group. Only after that can the item service register or add
 * items under the sequence. Every service records its registrations in the static PamDataSource,
 * which the assertions read directly and which TearDown empties after every test.
 * Property-provider mocks serve as the registered objects, and logger and settings mocks feed the
 * services.
 */
namespace Gets.UnitTests.BusinessLogic.Pam.InternalApi
{
    #region Using

    using System;
    using System.Collections.Generic;
    using System.Linq;
    using Gets.BusinessLogic.Pam;
    using Gets.BusinessLogic.Pam.InternalApi;
    using Gets.CrosscuttingConcerns;
    using Gets.UnitTests.BusinessLogic.Pam.InternalApi.Mocks;
    using Gets.UnitTests.BusinessLogic.ApplicationLogic.Mocks;
    using Gets.UnitTests.CrosscuttingConcerns.Mocks;
    using Microsoft.Build.Evaluation;
    using Microsoft.VisualStudio.TestTools.UnitTesting;
    #endregion  

    /// <summary>
    /// This class contains properties of test sequence item unit-test methods
    /// </summary>
    [TestClass]
    [DeploymentItem(@"UnitTests\CoreUnitTests\InputData\")]
    public class TestSequenceItemServiceTest
    {
        /// <summary>
        /// Builds the project service from a settings mock filled from the repository folder, and
        /// also passes it the same folder directly. The field initializer can use repositoryPath
        /// even though it is declared further down, because a const is resolved at compile time and
        /// does not depend on initializer order. MSTest creates a new class instance for each test
        /// method, so every test gets fresh service objects. What those services register still
        /// lands in the static PamDataSource, which is why TearDown has to clear it.
        /// </summary>
        private ProjectService projectService = new ProjectService(SettingsMockExtension.FillFromDirectory(new SettingsSectionMock(), repositoryPath), repositoryPath, new LoggerMock());

        /// <summary>
        /// Registers sequences under a host that the project service has already registered. The
        /// tests name the resulting mock "project", and that mock becomes the parent of every test
        /// sequence item.
        /// </summary>
        private TestSequenceService sequenceService = new TestSequenceService(new LoggerMock());

        /// <summary>
        /// Service under test. Unlike the other services it takes no logger. It depends on the
        /// host, sequence, group and test case registrations made through the other fields before
        /// an item can be registered, added or linked.
        /// </summary>
        private TestSequenceItemService itemService = new TestSequenceItemService();

        /// <summary>
        /// Registers groups under a host. A group has to exist before the test case service can
        /// register a test case in it, and item registration resolves its test case through that
        /// group.
        /// </summary>
        private GroupService groupService = new GroupService(new LoggerMock());

        /// <summary>
        /// Registers test cases under a registered group. The Register, Add and GetRelatedArtifacts
        /// tests rely on the test case being registered before the item, so that the item's link to
        /// it can be resolved.
        /// </summary>
        private TestCaseService tcService = new TestCaseService(new LoggerMock());

        /// <summary>
        /// Relative path of the repository's project folder. It is resolved against the directory
        /// the tests run in, where the deployment attribute places the copied InputData content.
        /// </summary>
        private const string repositoryPath = "Repository\\Projects";

        /// <summary>
        /// Checks whether QueryArtifactIds method getting test sequence item names from the InputData folder
        /// </summary>
        [Description("Checks whether QueryArtifactIds method getting test sequence item names from the InputData folder")]
        [TestMethod]
        public void QueryArtifactIdsTest()
        {
            //// Arrange

            // Create new mock object as a host
            var host = new PropertiesProviderMock("Pressure 2051");

            // Register the host in the project service
            this.projectService.Register(null, "Pressure 2051", host);

            // Create new mock object as a project
            var project = new PropertiesProviderMock();

            // Register the project in the project service
            this.sequenceService.Register(host, "All project tests", project);

            //// Act

            // Getting the test sequence item names
            List<string> result = this.itemService.QueryArtifactIds(project).ToList();

            //// Assert

            // Should be contained the first test sequence item name of the project
            CollectionAssert.Contains(result, "1");

            // Should not be contained the last test case item name of the project
            CollectionAssert.DoesNotContain(result, "6");
        }

        /// <summary>
        /// QueryArtifactIds method throws on invalid host
        /// </summary>
        [Description("QueryArtifactIds method throws on invalid host")]
        [TestMethod]
        [ExpectedException(typeof(PamException), "The host is unknown")]
        public void QueryArtifactIdsThrowsOnInvalidHostTest()
        {
            //// Arrange
            // Create new mock object as a item with invalid host
            var item = new PropertiesProviderMock("SomeHost");

            //// Act | Assert
            this.itemService.QueryArtifactIds(item);
        }

        /// <summary>
        /// Checks whether Register method add the test sequence item from Parent group to DataSource
        /// </summary>
        [Description("Checks whether Register method add the test sequence item from Parent group to DataSource")]
        [TestMethod]
        public void RegisterAddSequenceItemFromGroupTest()
        {
            //// Arrange
            
            // Create new mock object as a host
            var host = new PropertiesProviderMock();

            // Register the host in the project service
            this.projectService.Register(null, "Pressure 2051", host);

            // Create new mock object as a project
            var project = new PropertiesProviderMock();

            // Register the project in the project service
            this.sequenceService.Register(host, "All project tests", project);

            // Create new mock object as a group
            var group = new PropertiesProviderMock();

            // Register the parent group in the group service
            this.groupService.Register(host, "Analog output", group);

            // Create new mock object as a parent test case
            var parentTestCase = new PropertiesProviderMock();

            // Register the parent test case in the test case service
            this.tcService.Register(group, "Damping", parentTestCase);

            // Create new mock object as a test sequence item. This item is register test case of project group.
            var newItem = new PropertiesProviderMock();

            //// Act
            this.itemService.Register(project, "0", newItem);

            /// Assert

            // Should be registered the test sequence item
            CollectionAssert.Contains(PamDataSource.TestSequenceItems.Keys, newItem, "The test sequence item should be registred");
        }

        /// <summary>
        /// Checks whether Register method throws on null test sequence item
        /// </summary>
        [Description("Checks whether Register method throws on null test sequence item")]
        [TestMethod]
        [ExpectedException(typeof(ArgumentNullException), "The test sequence item is null")]
        public void RegisterThrowsOnNullSequenceItemTest()
        {
            //// Arrange
            
            // Create new mock object as a host
            var host = new PropertiesProviderMock();

            // Register the host in the project service
            this.projectService.Register(null, "Pressure 2051", host);

            // Create new mock object as a project
            var project = new PropertiesProviderMock();

            // Register the project in the project service
            this.sequenceService.Register(host, "All project tests", project);

            // Create new mock object as a group
            var group = new PropertiesProviderMock();

            // Register the parent group in the group service
            this.groupService.Register(host, "Analog output", group);

            // Create new mock object as a parent test case
            var parentTestCase = new PropertiesProviderMock();

            // Register the parent test case in the test case service
            this.tcService.Register(group, "Damping", parentTestCase);

            //// Act

            // Register the null test sequence item
            this.itemService.Register(project, "23", null);
        }

        /// <summary>
        /// Checks whether Register method throws on non-existent test sequence item
        /// </summary>
        [Description("Checks whether Register method throws on non-existent test sequence item")]
        [TestMethod]
        [ExpectedException(typeof(PamException), "The test sequence item is not exists")]
        public void RegisterThrowsOnNotExistedTestSequenceItemTest()
        {
            //// Arrange

            // Create new mock object as a host
            var host = new PropertiesProviderMock();

            // Register the host in the project service
            this.projectService.Register(null, "Pressure 2051", host);

            // Create new mock object as a project
            var project = new PropertiesProviderMock();

            // Register the project in the project service
            this.sequenceService.Register(host, "All project tests", project);

            // Create new mock object as a group
            var group = new PropertiesProviderMock();

            // Register the parent group in the group service
            this.groupService.Register(host, "Analog output", group);

            // Create new mock object as a parent test case
            var parentTestCase = new PropertiesProviderMock();

            // Register the parent test case in the test case service
            this.tcService.Register(group, "Damping", parentTestCase);

            // Create new mock object as a test sequence item. This item is not exists in the project
            var newItem = new PropertiesProviderMock();

            //// Act | Assert
            this.itemService.Register(project, "23", newItem);
        }

        /// <summary>
        /// Checks whether Load method resets properties to default
        /// </summary>
        [Description("Checks whether Load method resets properties to default")]        
        [TestMethod]
        public void LoadItemTest()
        {
            //// Arrange
            
            // Create new mock object as a host
            var host = new PropertiesProviderMock();

            // Register the host in the project service
            this.projectService.Register(null, "Pressure 2051", host);

            // Create new mock object as a project
            var project = new PropertiesProviderMock();

            // Register the project in the project service
            this.sequenceService.Register(host, "All project tests", project);

            // Create new mock object as a group
            var group = new PropertiesProviderMock();

            // Register the parent group in the group service
            this.groupService.Register(host, "Analog output", group);

            // Create new mock object as a parent test case
            var parentTestCase = new PropertiesProviderMock();

            // Register the parent test case in the test case service
            this.tcService.Register(group, "Damping", parentTestCase);

            // Create new mock object as a test sequence item. This item will be register test case of project group.
            var newItem = new PropertiesProviderMock();
            // Registers the item under id "0" before any Load call.
            // LoadThrowsOnNonRegisteredProjectTest shows that Load on an unregistered item throws
            // PamException. The first Load then fills IsSkipped with the value stored in the
            // repository, and skipping1 captures that value as the baseline the final assertion
            // expects Load to restore.
            this.itemService.Register(project, "0", newItem);

            // Load the skipping
            this.itemService.Load(newItem, new string[] { "IsSkipped" });

            // Save the current skipping
            var skipping1 = newItem.Properties["IsSkipped"].ToString();

            // Change the skipping to true
            var skipping2 = "true";
            // Overwrites IsSkipped only on the in-memory mock, as the string "true". Nothing is
            // written back to the repository here, so the second Load has to bring back the stored
            // value rather than keep this one.
            newItem.SetValue("IsSkipped", skipping2);
            // Guards the test's meaning. If the stored value already matched "true", the later
            // reset would be invisible and the final assertion would pass even if Load did
            // nothing. The test therefore fails here before the Act step is reached.
            Assert.AreNotEqual(skipping1, newItem.GetValue("IsSkipped"), "This skipping is the same with new");

            //// Act
            this.itemService.Load(newItem, new string[] { "IsSkipped" });

            //// Assert
            Assert.AreEqual(skipping1, newItem.GetValue("IsSkipped"), "The skipping is not reseted");
        }

        /// <summary>
        /// Checks whether Load method throws on null test sequence item
        /// </summary>
        [TestMethod]
        [ExpectedException(typeof(ArgumentNullException), "The test sequence item is null")]
        [Description("Checks whether Load method throws on null test sequence item")]
        public void LoadThrowsOnNullProjectTest()
        {
            //// Act | Assert
            this.itemService.Load(null, new string[] { "Comment", "Name" });
        }

        /// <summary>
        /// Checks whether Load method throws on null property names
        /// </summary>
        [TestMethod]
        [ExpectedException(typeof(ArgumentNullException), "The propertynames is null")]
        [Description("Checks whether Load method throws on null property names")]
        public void LoadThrowsOnNullPropertyNamesTest()
        {
            //// Arrange
            // Create new mock object as a project
            var item = new PropertiesProviderMock();

            //// Act | Assert
            this.itemService.Load(item, null);
        }

        /// <summary>
        /// Checks whether Load method throws on null item in the property names
        /// </summary>
        [Description("Checks whether Load method throws on null item in the property names")]
        [TestMethod]
        [ExpectedException(typeof(ArgumentNullException), "The item from propertynames is null")]
        public void LoadThrowsOnNullItemPropertyNamesTest()
        {
            //// Arrange 
            // Create new mock object as a test sequence
            var sequence = new PropertiesProviderMock();

            //// Act | Assert
            this.itemService.Load(sequence, new string[] { "Comment", null });
        }

        /// <summary>
        /// Checks whether Load method throws on unknown property name
        /// </summary>
        [Description("Checks whether Load method throws on unknown property name")]
        [TestMethod]
        [ExpectedException(typeof(PamException), "The item from propertynames is unknown")]
        public void LoadThrowsOnUnknownPropertyNameTest()
        {
            //// Arrange
            
            // Create new mock object as a host
            var host = new PropertiesProviderMock();

            // Register the host in the project service
            this.projectService.Register(null, "Pressure 2051", host);

            // Create new mock object as a project
            var project = new PropertiesProviderMock();

            // Register the project in the project service
            this.sequenceService.Register(host, "All project tests", project);

            // Create new mock object as a group
            var group = new PropertiesProviderMock();

            // Register the parent group in the group service
            this.groupService.Register(host, "Analog output", group);

            // Create new mock object as a parent test case
            var parentTestCase = new PropertiesProviderMock();

            // Register the parent test case in the test case service
            this.tcService.Register(group, "Damping", parentTestCase);

            // Create new mock object as a test sequence item. This item will be register test case of project group.
            var newItem = new PropertiesProviderMock();
            // Registers the item so that the only invalid input left for Load is the property name
            // "Unknown". Without this step Load would fail on the unregistered item instead. That
            // would also raise PamException and let the test pass for the wrong reason.
            this.itemService.Register(project, "0", newItem);


            //// Act | Assert
            this.itemService.Load(newItem, new string[] { "Unknown" });
        }

        /// <summary>
        /// Checks whether Load method throws on non-registred test sequence item
        /// </summary>
        [TestMethod]
        [Description("Checks whether Load method throws on non-registred test sequence item")]
        [ExpectedException(typeof(PamException), "The test sequence item is not registered")]
        public void LoadThrowsOnNonRegisteredProjectTest()
        {
            //// Arrange
            var item = new PropertiesProviderMock();

            //// Act | Assert
            this.itemService.Load(item, new string[] { "IsSkipped" });
        }

        /// <summary>
        /// Checks whether Register method throws on already registred test sequence item
        /// </summary>
        [Description("Checks whether Register method throws on already registred test sequence item")]
        [TestMethod]
        [ExpectedException(typeof(PamException), "The test sequence item is already registered")]
        public void RegisterThrowsOnAlreadyRegistredProjectTest()
        {
            //// Arrange
            
            // Create new mock object as a host
            var host = new PropertiesProviderMock();

            // Register the host in the project service
            this.projectService.Register(null, "Pressure 2051", host);

            // Create new mock object as a project
            var project = new PropertiesProviderMock();

            // Register the project in the project service
            this.sequenceService.Register(host, "All project tests", project);

            // Create new mock object as a group
            var group = new PropertiesProviderMock();

            // Register the parent group in the group service
            this.groupService.Register(host, "Analog output", group);

            // Create new mock object as a parent test case
            var parentTestCase = new PropertiesProviderMock();

            // Register the parent test case in the test case service
            this.tcService.Register(group, "Damping", parentTestCase);

            // Create new mock object as a test sequence item. This item will be register test case of project group.
            var newItem = new PropertiesProviderMock();

            // Register the test sequence item in the project
            this.itemService.Register(project, "0", newItem);

            //// Act | Assert
            this.itemService.Register(project, "0", newItem);
        }

        /// <summary>
        /// Checks whether GetRelatedArtifacts method returns the related test case
        /// </summary>
        [Description("Checks whether GetRelatedArtifacts method returns empty list")]
        [TestMethod]
        public void GetRelatedArtifactsTest()
        {
            //// Arrange
            
            // Create new mock object as a host
            var host = new PropertiesProviderMock();

            // Register the host in the project service
            this.projectService.Register(null, "Pressure 2051", host);

            // Create new mock object as a project
            var project = new PropertiesProviderMock();

            // Register the project in the project service
            this.sequenceService.Register(host, "All project tests", project);

            // Create new mock object as a group
            var group = new PropertiesProviderMock();

            // Register the parent group in the group service
            this.groupService.Register(host, "Analog output", group);

            // Create new mock object as a test case
            var testCase = new PropertiesProviderMock();

            // Register the test case in the group
            this.tcService.Register(group, "Damping", testCase);

            //// Assert
            Assert.AreEqual<IPropertiesProvider>(testCase, this.itemService.GetRelatedArtifacts("0", project).Single(), "Expected Damping test case is related artifact");
        }

        /// <summary>
        /// Checks whether GetRelatedArtifacts method throws on unknown Id
        /// </summary>
        [TestMethod]
        [Description("Checks whether GetRelatedArtifacts method throws on unknown Id")]
        [ExpectedException(typeof(PamException), "The name of test sequence item is not exists in the repository")]
        public void GetRelatedArtifactsThrowsOnProjectUnknownIdTest()
        {
            //// Arrange
            
            // Create new mock object as a host
            var host = new PropertiesProviderMock();

            // Register the host in the project service
            this.projectService.Register(null, "Pressure 2051", host);

            // Create new mock object as a project
            var project = new PropertiesProviderMock();

            // Register the project in the project service
            this.sequenceService.Register(host, "All project tests", project);

            //// Act | Assert
            this.itemService.GetRelatedArtifacts("UnknownId", project);
        }

        /// <summary>
        /// Checks whether Update method changes the properties of test sequence item according the PropertiesProvider
        /// </summary>
        [Description("Checks whether Update method changes the properties of test sequence item according the PropertiesProvider")]
        [TestMethod]
        public void UpdateTestSequenceItemTest()
        {
            //// Arrange
            
            // Create new mock object as a host
            var host = new PropertiesProviderMock();

            // Register the host in the project service
            this.projectService.Register(null, "Pressure 2051", host);

            // Create new mock object as a project
            var project = new PropertiesProviderMock();

            // Register the project in the project service
            this.sequenceService.Register(host, "All project tests", project);

            // Create new mock object as a group
            var group = new PropertiesProviderMock();

            // Register the parent group in the group service
            this.groupService.Register(host, "NV memory", group);

            // Create new mock object as a parent test case
            var parentTestCase = new PropertiesProviderMock();

            // Register the parent test case in the test case service
            this.tcService.Register(group, "Reading values", parentTestCase);

            // Create new mock object as a test sequence item. This item is register test case of project group.
            var newItem = new PropertiesProviderMock();

            // Register the test sequence item in the project
            this.itemService.Register(project, "1", newItem);

            // Load the skipping - skipping is not selected, it's false
            this.itemService.Load(newItem, new string[] { "IsSkipped" });

            // Select the skipping
            bool skipping = true;
            // Confirms that the value just loaded from the repository is false before the change.
            // This way the later assertion can only pass if Update really persisted the new value.
            // Convert.ToBoolean accepts either a bool or the strings "true" and "false", so the
            // check holds whichever form the stored value arrives in.
            Assert.AreNotEqual(skipping, Convert.ToBoolean(newItem.GetValue("IsSkipped")), "This skipping is the same with new");
            // Changes IsSkipped on the mock only. Update then writes the named property back, and
            // the Load that follows rereads it from storage. The assertion therefore checks the
            // persisted value, not the one set here. Without the reload, this in-memory value
            // alone would satisfy the assertion.
            newItem.SetValue("IsSkipped", skipping);

            //// Act
            this.itemService.Update(newItem, new string[] { "IsSkipped" });
 
            // Load proceeded skipping
            this.itemService.Load(newItem, new string[] { "IsSkipped" });
            //// Assert
            Assert.AreEqual(skipping, Convert.ToBoolean(newItem.GetValue("IsSkipped")), "The skipping is not applied");
        }

        /// <summary>
        /// Checks whether Add method add the new test sequence item to Parent project
        /// </summary>
        [Description("Checks whether Add method add the new test sequence item to Parent project")]
        [TestMethod]
        public void AddTestSequenceItemTest()
        {
            //// Arrange
            
            // Create new mock object as a host
            var host = new PropertiesProviderMock();

            // Register the host in the project service
            this.projectService.Register(null, "Wireless 702", host);

            // Create new mock object as a project
            var project = new PropertiesProviderMock();

            // Register the project in the project service
            this.sequenceService.Register(host, "HART tests", project);

            // Create new mock object as a group
            var group = new PropertiesProviderMock();

            // Register the parent group in the group service
            this.groupService.Register(host, "Communication", group);

            // Create new mock object as a parent test case
            var parentTestCase = new PropertiesProviderMock();

            // Register the parent test case in the test case service
            this.tcService.Register(group, "Wireless HART test", parentTestCase);

            // Create new mock object
            var newItem = new PropertiesProviderMock();

            // Set current values properties
            newItem.SetValue("IsSkipped", true);
            // Only the item's presence in TestSequenceItems and its link to the test case are
            // asserted afterwards. None of these property values are compared later; they give Add
            // a fully populated item to store.
            newItem.SetValue("Comment", "New comment");
            // Author value given to the new item before Add. The test makes no assertion on it
            // after the call.
            newItem.SetValue("Author", "Test Author");
            // DateTime.Now is read separately here and on the next line, so the two timestamps can
            // differ by a few ticks. No assertion depends on either of them.
            newItem.SetValue("CreationDate", DateTime.Now);
            // Modification timestamp supplied together with the creation timestamp. It is read at
            // a slightly later moment than the one above and is not checked after Add.
            newItem.SetValue("LastModificationDate", DateTime.Now);
            // Index is supplied as a string, just as item ids are passed as strings to Register.
            // Its stored form is not asserted here.
            newItem.SetValue("Index", "1");

            // Should not be register the test sequence item
            CollectionAssert.DoesNotContain(PamDataSource.TestSequenceItems.Keys, newItem);

            //// Act
            this.itemService.Add(project, newItem, new List<IPropertiesProvider>() { parentTestCase });

            /// Assert
            CollectionAssert.Contains(PamDataSource.TestSequenceItems.Keys, newItem);
            // Add records which test case the new item belongs to in
            // TestSequenceItemsLinkToTestCase, keyed by the item itself. With a single related
            // artifact in the list, that entry has to be the "Wireless HART test" case registered
            // above.
            Assert.AreEqual<IPropertiesProvider>(parentTestCase, PamDataSource.TestSequenceItemsLinkToTestCase[newItem]);
        }

        /// <summary>
        /// Checks whether Add method throws on empty related artifacts
        /// </summary>
        [ExpectedException(typeof(PamException), "The related artifacts are empty")]
        [TestMethod]
        [Description("Checks whether Add method throws on empty related artifacts")]
        public void AddThrowsOnEmprtyRelatedArtifactsTest()
        {
            //// Arrange
            
            // Create new mock object as a host
            var host = new PropertiesProviderMock();

            // Register the host in the project service
            this.projectService.Register(null, "Pressure 2051", host);

            // Create new mock object as a project
            var project = new PropertiesProviderMock();

            // Register the project in the project service
            this.sequenceService.Register(host, "All project tests", project);

            // Create new mock object as a group
            var group = new PropertiesProviderMock();

            // Register the parent group in the group service
            this.groupService.Register(host, "NV memory", group);

            // Create new mock object as a parent test case
            var parentTestCase = new PropertiesProviderMock();

            // Register the parent test case in the test case service
            this.tcService.Register(group, "Reading values", parentTestCase);

            // Create new mock object
            var newItem = new PropertiesProviderMock();

            // Set current values properties
            newItem.SetValue("IsSkipped", true);
            // The item is fully populated here so that the empty related-artifacts list is the
            // only invalid input. The expected PamException is then attributed to that list rather
            // than to missing item data.
            newItem.SetValue("Comment", "New comment");
            // Author value matching the successful Add test. This keeps the item valid so that
            // only the empty artifact list can make Add fail.
            newItem.SetValue("Author", "Test Author");
            // Creation timestamp taken at call time. It exists so the item carries the same set of
            // properties as in the successful Add test.
            newItem.SetValue("CreationDate", DateTime.Now);
            // Modification timestamp taken at call time. Like the other properties, it is not what
            // this test expects Add to reject.
            newItem.SetValue("LastModificationDate", DateTime.Now);
            // Index "4" is passed as a string. Only the empty related-artifacts list is meant to
            // trigger the expected exception.
            newItem.SetValue("Index", "4");

            //// Act | Assert
            this.itemService.Add(project, newItem, new List<IPropertiesProvider>() { });
        }

        /// <summary>
        /// Checks whether Add method throws on unknown host
        /// </summary>
        [TestMethod]
        [ExpectedException(typeof(PamException), "The host is unknown")]
        [Description("Checks whether Add method throws on unknown host")]
        public void AddThrowsOnUnknownHostTest()
        {
            //// Arrange
            
            // Create new mock object as a host
            var host = new PropertiesProviderMock();

            // Register the host in the project service
            this.projectService.Register(null, "Pressure 2051", host);

            // Create new mock object as a group
            var group = new PropertiesProviderMock();

            // Register the parent group in the group service
            this.groupService.Register(host, "NV memory", group);

            // Create new mock object as a parent test case
            var parentTestCase = new PropertiesProviderMock();

            // Register the parent test case in the test case service
            this.tcService.Register(group, "Reading values", parentTestCase);

            // Create new mock object
            var newItem = new PropertiesProviderMock();

            // Set current values properties
            newItem.SetValue("IsSkipped", true);
            // No sequence is registered in this test, and the parent passed to Add is a new mock
            // named "InvalidHost" that no service knows. The item and its related test case are
            // valid, so the failure is expected to come from that unknown parent.
            newItem.SetValue("Comment", "New comment");
            // Author value copied from the successful Add setup, so that the item's own data is
            // not the input under test.
            newItem.SetValue("Author", "Test Author");
            // Creation timestamp read at call time. It plays no part in which exception Add
            // raises.
            newItem.SetValue("CreationDate", DateTime.Now);
            // Modification timestamp read at call time, kept consistent with the other Add tests.
            newItem.SetValue("LastModificationDate", DateTime.Now);
            // Index "4" is given as a string. This is the last of the properties that keep the new
            // item identical in shape to the successful Add case.
            newItem.SetValue("Index", "4");

            //// Act | Assert
            this.itemService.Add(
                new PropertiesProviderMock("InvalidHost"), 
                newItem, 
                new List<IPropertiesProvider>() { parentTestCase });
        }

        /// <summary>
        /// Checks whether Remove method removes the test sequence item
        /// </summary>
        [Description("Checks whether Remove method removes the test sequence item")]
        [TestMethod]
        public void RemoveTestSequenceItemTest()
        {
            //// Arrange
            
            // Create new mock object as a host
            var host = new PropertiesProviderMock();

            // Register the host in the project service
            this.projectService.Register(null, "Pressure 2051", host);

            // Create new mock object as a project
            var project = new PropertiesProviderMock();

            // Register the project in the project service
            this.sequenceService.Register(host, "All project tests", project);

            // Create new mock object as a group
            var group = new PropertiesProviderMock();

            // Register the parent group in the group service
            this.groupService.Register(host, "Analog output", group);

            // Create new mock object as a parent test case
            var parentTestCase = new PropertiesProviderMock();

            // Register the parent test case in the test case service
            this.tcService.Register(group, "Damping", parentTestCase);

            // Create new mock object as a test sequence item. This item is register test case of project group.
            var item = new PropertiesProviderMock();

            // Register the test sequence item in the project
            this.itemService.Register(project, "2", item);

            // The project should be contained the test sequence item
            CollectionAssert.Contains(PamDataSource.TestSequenceItems.Keys, item);

            //// Act
            this.itemService.Remove(item);


            //// Assert
            // The project should be removed the test sequence item
            CollectionAssert.DoesNotContain(PamDataSource.TestSequenceItems.Keys, item);
        }

        /// <summary>
        /// Clear up after unit-test
        /// </summary>
        [TestCleanup]
        public void TearDown()
        {
            // Loading the repository goes through MSBuild evaluation. Projects loaded that way
            // stay in the process-wide global collection after the test instance is gone.
            // Unloading them lets the next test load the same project files again without running
            // into copies still held from this test.
            ProjectCollection.GlobalProjectCollection.UnloadAllProjects();
            // Empties the static registry that every service wrote to during the test. If it were
            // left in place, the next test's Register of the same host, sequence, group or item
            // could throw "already registered". Assertions on TestSequenceItems.Keys would also
            // see objects left over from earlier tests.
            PamDataSource.Clear();
        }
    }
}
