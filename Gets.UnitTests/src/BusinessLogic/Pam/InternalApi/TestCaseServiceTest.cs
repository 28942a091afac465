/*
 * Runs the test-case service against a script repository deployed from the input-data folder,
 * where each test case is a .gts file under Repository\Projects\<project>\<group>. Before touching
 * a test case, every test builds the same chain: a project registered with a null parent through
 * the project service, then a group registered under that project through the group service, then
 * the test case registered or added under the group. The test-case service resolves a host only
 * through these registrations. They live in the static PamDataSource, so they outlive each
 * per-test class instance, and TearDown clears them along with the global MSBuild project
 * collection.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.VisualStudio.TestTools.UnitTesting;
using Gets.BusinessLogic.Pam.InternalApi;
using Gets.CrosscuttingConcerns;
using Gets.UnitTests.BusinessLogic.Pam.InternalApi.Mocks;
using System.IO;
using Gets.BusinessLogic.Pam;
using Gets.UnitTests.BusinessLogic.ApplicationLogic.Mocks;
using Gets.UnitTests.CrosscuttingConcerns.Mocks;
using Microsoft.Build.Evaluation;

namespace Gets.UnitTests.BusinessLogic.Pam.InternalApi
{
	/// <summary>
	/// This class contains unit tests for the test case hierarchy
	/// </summary>
	[TestClass()]
	[System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Maintainability", "CA1506")]
	[DeploymentItem(@"UnitTests\CoreUnitTests\InputData\")]
	public class TestCaseServiceTest
	{

		/// <summary>
		/// Repository Path
		/// </summary>
		private const string repositoryPath = @"Repository\Projects";

		/// <summary>
		/// The test case service
		/// </summary>
		private TestCaseService tcService = new TestCaseService(new LoggerMock());

		/// <summary>
		/// The group service
		/// </summary>
		private GroupService groupService = new GroupService(new LoggerMock());

		/// <summary>
		/// The project service
		/// </summary>
		private ProjectService projectService = new ProjectService(new SettingsSectionMock().FillFromDirectory(repositoryPath), "Repository\\Projects", new LoggerMock());
		#region QueryArtifactIds

		/// <summary>
		/// A test for QueryArtifactIds method
		/// </summary>
		[TestMethod()]
		[Description("Checks whether QueryArtifactIds method getting test case names from the InputData folder")]
		public void QueryArtifactIdsTest()
		{
			PropertiesProviderMock project = new PropertiesProviderMock("Pressure 2051");
			// A project has no parent, so null is passed as the parent. The id names the project's
			// folder under Repository\Projects.
			this.projectService.Register(null, "Pressure 2051", project);

			PropertiesProviderMock device = new PropertiesProviderMock("Analog output");
			// The group is registered under the project provider, so its folder resolves to
			// Repository\Projects\Pressure 2051\Analog output.
			this.groupService.Register(project, "Analog output", device);

			// QueryArtifactIds takes the group provider itself, not its id, and yields the same
			// names that Register later accepts as ids, such as "Alerts".
			List<string> path = this.tcService.QueryArtifactIds(device).ToList();
			CollectionAssert.Contains(path, "Alerts");
			CollectionAssert.Contains(path, "Damping");
			
			// checking the other projects
			CollectionAssert.DoesNotContain(path, "Reading values");
			CollectionAssert.DoesNotContain(path, "Set up scaled variable");
		}

		/// <summary>
		/// With MSTest's ExpectedException, the second argument is only the message reported when
		/// nothing is thrown. It is never compared with the thrown exception's message, so each
		/// such test in this class passes on any exception of the given type, whatever its cause.
		/// </summary>
		[TestMethod()]
		[Description("QueryArtifactIds method throws on invalid host")]
		[ExpectedException(typeof(PamException), "The host is unknown")]
		public void QueryArtifactIdsThrowsOnInvalidHostTest()
		{
			// The "SomeHost" mock was never registered with the group service. The service
			// therefore cannot resolve it, and the call is expected to throw PamException rather
			// than yield an empty sequence.
			tcService.QueryArtifactIds(new PropertiesProviderMock("SomeHost"));
		}

		/// <summary>
		/// A test for QueryArtifactIds method, false way
		/// </summary>
		[Description("Checks whether QueryArtifactIds method returns only existent test case")]
		[TestMethod()]
		public void QueryArtifactIdsReturnsOnlyExistentTestCaseTest()
		{
			// ProjectWithInvalidTestCase5 is the fixture used for rejected input. The assertion
			// below requires that nothing in its Battery folder is reported as a test case.
			PropertiesProviderMock project = new PropertiesProviderMock("ProjectWithInvalidTestCase5");
			this.projectService.Register(null, "ProjectWithInvalidTestCase5", project);

			PropertiesProviderMock device = new PropertiesProviderMock("Battery");
			this.groupService.Register(project, "Battery", device);

			List<string> path = this.tcService.QueryArtifactIds(device).ToList();
			Assert.AreEqual(0, path.Count, "The list of name test cases should be empty");
		}

		#endregion QueryArtifactIds

		#region Register
		/// <summary>
		/// A test for Register method
		/// </summary>
		[Description("Checks whether Register method add the test case from Parent group to DataSource")]
		[TestMethod()]
		public void RegisterAddTestCaseFromGroupTest()
		{
			PropertiesProviderMock project = new PropertiesProviderMock("Pressure 2051");
			this.projectService.Register(null, "Pressure 2051", project);

			PropertiesProviderMock device = new PropertiesProviderMock("Analog output");
			this.groupService.Register(project, "Analog output", device);

			// Register takes the parent group, the id and the provider to bind. The provider
			// object, not the id string, becomes the key in PamDataSource.TestCases, which is
			// exactly what the assertion looks up.
			PropertiesProviderMock testCase = new PropertiesProviderMock("Alerts");
			this.tcService.Register(device, "Alerts", testCase);
			CollectionAssert.Contains(PamDataSource.TestCases.Keys, testCase, "The test case should be registred");
		}

		/// <summary>
		/// A test for Register method, false way
		/// </summary>
		[Description("Checks whether Register method throws on invalid test case file")]
		[TestMethod()]
		[ExpectedException(typeof(PamException), "The test case file does not exists")]
		public void RegisterThrowsOnInvalidTestCaseTest()
		{
			PropertiesProviderMock project = new PropertiesProviderMock("ProjectWithInvalidTestCase5");
			this.projectService.Register(null, "ProjectWithInvalidTestCase5", project);

			PropertiesProviderMock device = new PropertiesProviderMock("Battery");
			this.groupService.Register(project, "Battery", device);

			PropertiesProviderMock testCase = new PropertiesProviderMock("Battery voltage");
			// The test above expects no test case to be listed in this group, so registering the
			// id "Battery voltage" here is expected to be rejected with PamException.
			this.tcService.Register(device, "Battery voltage", testCase);
		}

		/// <summary>
		/// A test for Register method, false way
		/// </summary>
		[Description("Checks whether Register method throws on null test case")]
		[TestMethod()]
		[ExpectedException(typeof(ArgumentNullException), "The test case is null")]
		public void RegisterThrowsOnNullGroupTest()
		{
			PropertiesProviderMock project = new PropertiesProviderMock("Pressure 2051");
			this.projectService.Register(null, "Pressure 2051", project);

			PropertiesProviderMock device = new PropertiesProviderMock("Analog output");
			this.groupService.Register(project, "Analog output", device);

			// Parent and id are both valid here, so only the null provider can cause the expected
			// ArgumentNullException, rather than a PamException.
			this.tcService.Register(device, "Alerts", null);
		}

		/// <summary>
		/// A test for Register method, false way
		/// </summary>
		[TestMethod()]
		[Description("Checks whether Register method throws on non-existent test case")]
		[ExpectedException(typeof(PamException), "The test case is not exists")]
		public void RegisterThrowsOnNotExistedTestCaseTest()
		{
			PropertiesProviderMock project = new PropertiesProviderMock("Pressure 2051");
			this.projectService.Register(null, "Pressure 2051", project);

			PropertiesProviderMock device = new PropertiesProviderMock("Analog output");
			this.groupService.Register(project, "Analog output", device);

			PropertiesProviderMock testCase = new PropertiesProviderMock("Alerts invalid");
			// "Alerts invalid" has no script in the Analog output group. Registration is therefore
			// expected to throw PamException instead of binding the provider.
			this.tcService.Register(device, "Alerts invalid", testCase);
		}

		#endregion Register

		#region ctor
		/// <summary>
		/// A test for TestCaseService ctor, false way, null logger
		/// </summary>
		[Description("Checks whether .ctor throws on null logger")]
		[TestMethod()]
		[ExpectedException(typeof(ArgumentNullException), "The logger is null")]
		public void ConstructorThrowsOnNullLoggerTest()
		{
			// The constructor itself rejects a null logger, so the test needs no other setup. The
			// created object is never used.
			new TestCaseService(null);
		}
		#endregion
		#region Load

		/// <summary>
		///A test for Load(PropertiesProvider project, IEnumerable<string> propertyNames) method
		///</summary>
		[TestMethod()]
		[Description("Checks whether Load method resets properties to default")]
		public void LoadProjectTest()
		{
			PropertiesProviderMock project = new PropertiesProviderMock("Pressure 2051");
			this.projectService.Register(null, "Pressure 2051", project);

			PropertiesProviderMock device = new PropertiesProviderMock("Analog output");
			this.groupService.Register(project, "Analog output", device);

			PropertiesProviderMock testCase = new PropertiesProviderMock("Alerts");
			this.tcService.Register(device, "Alerts", testCase);

			// The first Load fills Comment from the Alerts script, so the stored value can be
			// captured. Reading Properties["Comment"] directly relies on that key now being
			// present.
			tcService.Load(testCase, new string[] { "Comment" });
			PropertiesProviderMock propToChange = testCase;
			string oldComment = propToChange.Properties["Comment"].ToString();
			string newComment = "My comment";
			string newName = "My name";
			string newScriptBody = "CALL AP";
			// SetValue changes only the in-memory provider. The script file still holds the old
			// values, and the second Load must bring them back.
			propToChange.SetValue("Comment", newComment);
			propToChange.SetValue("Name", newName);
			propToChange.SetValue("ScriptBody", newScriptBody);
			Assert.AreNotEqual(
				oldComment,
				propToChange.GetValue("Comment"),
				"This comment is the same with new");
			Assert.AreNotEqual(
				"Alerts",
				 propToChange.GetValue("Name"),
				"This name is the same with new");
			
			// Reloading all three names re-reads them from the file and discards the edits:
			// Comment returns to oldComment and Name returns to "Alerts". ScriptBody is only
			// checked to differ from "CALL AP", because its stored text was never captured.
			tcService.Load(testCase, new string[] { "Comment", "Name", "ScriptBody" });
			Assert.AreEqual(oldComment, testCase.GetValue("Comment"), "The comment is not reseted");
			Assert.AreEqual("Alerts", testCase.GetValue("Name"), "The name is not reseted");
			Assert.AreNotEqual(newScriptBody, testCase.GetValue("ScriptBody"), "This ScriptBody is not reseted");
		}

		/// <summary>
		///A test for Load(PropertiesProvider project, IEnumerable<string> propertyNames) method, false way
		///</summary>
		[Description("Checks whether Load method throws on null test case")]
		[TestMethod()]
		[ExpectedException(typeof(ArgumentNullException), "The test case is null")]
		public void LoadThrowsOnNullProjectTest()
		{
			// No hierarchy is registered, so a null test case alone must give
			// ArgumentNullException, not a PamException for an unknown host.
			tcService.Load(null, new string[] { "Comment", "Name" });
		}

		/// <summary>
		///A test for Load(PropertiesProvider project, IEnumerable<string> propertyNames) method, false way
		///</summary>
		[Description("Checks whether Load method throws on null property names")]
		[TestMethod()]
		[ExpectedException(typeof(ArgumentNullException), "The propertynames is null")]
		public void LoadThrowsOnNullPropertyNamesTest()
		{
			PropertiesProviderMock project = new PropertiesProviderMock("Pressure 2051");
			this.projectService.Register(null, "Pressure 2051", project);

			PropertiesProviderMock device = new PropertiesProviderMock("Analog output");
			this.groupService.Register(project, "Analog output", device);

			PropertiesProviderMock testCase = new PropertiesProviderMock("Alerts");
			this.tcService.Register(device, "Alerts", testCase);

			// The test case is fully registered, so the null list is the only cause of the
			// expected ArgumentNullException.
			this.tcService.Load(testCase, null);
		}

		/// <summary>
		///A test for Load(PropertiesProvider project, IEnumerable<string> propertyNames) method, false way
		///</summary>
		[Description("Checks whether Load method throws on null item in the property names")]
		[TestMethod()]
		[ExpectedException(typeof(ArgumentNullException), "The item from propertynames is null")]
		public void LoadThrowsOnNullItemPropertyNamesTest()
		{
			PropertiesProviderMock project = new PropertiesProviderMock("Pressure 2051");
			this.projectService.Register(null, "Pressure 2051", project);

			PropertiesProviderMock device = new PropertiesProviderMock("Analog output");
			this.groupService.Register(project, "Analog output", device);

			PropertiesProviderMock testCase = new PropertiesProviderMock("Alerts");
			this.tcService.Register(device, "Alerts", testCase);

			// A null entry inside the list also gives ArgumentNullException, even when a valid
			// "Comment" entry comes before it. Whether "Comment" was loaded first is not checked.
			this.tcService.Load(testCase, new string[] { "Comment", null });
		}

		/// <summary>
		///A test for Load(PropertiesProvider project, IEnumerable<string> propertyNames) method, false way
		///</summary>
		[Description("Checks whether Load method throws on unknown property name")]
		[TestMethod()]
		[ExpectedException(typeof(PamException), "The item from propertynames is unknown")]
		public void LoadThrowsOnUnknownPropertyNameTest()
		{
			PropertiesProviderMock project = new PropertiesProviderMock("Pressure 2051");
			this.projectService.Register(null, "Pressure 2051", project);

			PropertiesProviderMock device = new PropertiesProviderMock("Analog output");
			this.groupService.Register(project, "Analog output", device);

			PropertiesProviderMock testCase = new PropertiesProviderMock("Alerts");
			this.tcService.Register(device, "Alerts", testCase);

			// An unknown property name raises PamException instead of being skipped. Callers may
			// pass only names the test-case provider defines, such as Comment, Name, Author or
			// ScriptBody.
			this.tcService.Load(testCase, new string[] { "Comment", "Unknown" });
		}

		/// <summary>
		///A test for Load(PropertiesProvider project, IEnumerable<string> propertyNames) method, false way
		///</summary>                                              
		[Description("Checks whether Load method throws on non-registred test case")]
		[TestMethod()]
		[ExpectedException(typeof(PamException), "The test case is not registered")]
		public void LoadThrowsOnNonRegisteredProjectTest()
		{
			PropertiesProviderMock device = new PropertiesProviderMock("Alerts");
			this.tcService.Load(device, new string[] { "Comment" });
		}
		#endregion

		#region Register

		/// <summary>
		/// A test for Register(PropertiesProvider parent, PropertiesProvider project) method
		/// </summary>
		[TestMethod()]
		[ExpectedException(typeof(PamException), "The test case is already registered")]
		[Description("Checks whether Register method throws on already registred test case")]
		public void RegisterThrowsOnAlreadyRegistredProjectTest()
		{
			PropertiesProviderMock project = new PropertiesProviderMock("Pressure 2051");
			this.projectService.Register(null, "Pressure 2051", project);

			PropertiesProviderMock device = new PropertiesProviderMock("Analog output");
			this.groupService.Register(project, "Analog output", device);

			PropertiesProviderMock testCase = new PropertiesProviderMock("Alerts");
			this.tcService.Register(device, "Alerts", testCase);
			// The second call with the same group, id and provider must fail. Registrations
			// persist in PamDataSource until TearDown calls Clear, which is why other tests that
			// also register Alerts start without this conflict.
			this.tcService.Register(device, "Alerts", testCase);
		}

		#endregion Register

		#region Load

		/// <summary>
		///A test for Load(PropertiesProvider project, IEnumerable<string> propertyNames) method
		///</summary>
		[TestMethod()]
		[Description("Checks whether Load method resets only Comment property")]
		public void LoadOnlyTestCaseCommentTest()
		{
			PropertiesProviderMock project = new PropertiesProviderMock("Pressure 2051");
			this.projectService.Register(null, "Pressure 2051", project);

			PropertiesProviderMock device = new PropertiesProviderMock("Analog output");
			this.groupService.Register(project, "Analog output", device);

			PropertiesProviderMock testCase = new PropertiesProviderMock("Alerts");
			this.tcService.Register(device, "Alerts", testCase);

			// Comment is loaded first so the stored value can be captured before it is edited.
			tcService.Load(testCase, new string[] { "Comment" });
			PropertiesProviderMock propToChange = testCase;
			string oldComment = propToChange.Properties["Comment"].ToString();
			string newComment = "My comment";
			string newName = "My name";
			propToChange.SetValue("Comment", newComment);
			propToChange.SetValue("Name", newName);
			Assert.AreNotEqual(oldComment, propToChange.GetValue("Comment"), "This comment is the same with new");
			Assert.AreNotEqual("Alerts", propToChange.GetValue("Name"), "This name is the same with new");

			// Loading only Comment restores it from the file but leaves the unsaved Name edit
			// untouched. Name stays "My name" while Comment is back to oldComment, so Load changes
			// only the listed properties.
			tcService.Load(testCase, new string[] { "Comment" });
			Assert.AreEqual(oldComment, testCase.GetValue("Comment"), "The comment is not reseted");
			Assert.AreEqual(newName, testCase.GetValue("Name"), "The name is reseted");
		}

		#endregion Load

		#region Relationship

		/// <summary>
		///A test for GetRelatedArtifacts(string id, PropertiesProvider project) method
		///</summary>
		[TestMethod()]
		[Description("Checks whether GetRelatedArtifacts method returns empty list")]
		public void GetRelatedArtifactsTest()
		{
			PropertiesProviderMock project = new PropertiesProviderMock("Pressure 2051");
			this.projectService.Register(null, "Pressure 2051", project);

			PropertiesProviderMock device = new PropertiesProviderMock("Analog output");
			this.groupService.Register(project, "Analog output", device);

			// GetRelatedArtifacts takes the test-case id and its group. A known script such as
			// Alerts has no related artifacts, so the sequence is empty.
			Assert.IsFalse(this.tcService.GetRelatedArtifacts("Alerts", device).Any());
		}

		/// <summary>
		///A test for GetRelatedArtifacts(string id, PropertiesProvider project) method, false way, invalid project Id
		///</summary>
		[TestMethod()]
		[Description("Checks whether GetRelatedArtifacts method throws on unknown Id")]
		[ExpectedException(typeof(PamException), "The name of test case is not exists in the repository")]
		public void GetRelatedArtifactsThrowsOnProjectUnknownIdTest()
		{
			PropertiesProviderMock project = new PropertiesProviderMock("Pressure 2051");
			this.projectService.Register(null, "Pressure 2051", project);

			PropertiesProviderMock device = new PropertiesProviderMock("Analog output");
			this.groupService.Register(project, "Analog output", device);

			// An id with no script in the group is expected to throw PamException, unlike Alerts,
			// which yields an empty sequence.
			this.tcService.GetRelatedArtifacts("UnknownId", device);
		}

		#endregion Relationship

		#region Update

		/// <summary>
		///A test for Update(PropertiesProvider project, IEnumerable<string> propertyNames) method
		///</summary>
		[TestMethod()]
		[Description("Checks whether Update method changes the properties of test case according the PropertiesProvider")]
		public void UpdateTestCaseTest()
		{
			PropertiesProviderMock project = new PropertiesProviderMock("Pressure 2051");
			this.projectService.Register(null, "Pressure 2051", project);

			PropertiesProviderMock device = new PropertiesProviderMock("Analog output");
			this.groupService.Register(project, "Analog output", device);

			PropertiesProviderMock testCase = new PropertiesProviderMock("Alerts");
			this.tcService.Register(device, "Alerts", testCase);

			// Author is loaded first so the stored value can be compared against the edit below.
			this.tcService.Load(testCase, new string[] { "Author" });
			PropertiesProviderMock propToChange = testCase;
			string oldAuthor = propToChange.GetValue("Author").ToString();
			string newAuthor = "Ivan Ivanich";
			propToChange.SetValue("Author", newAuthor);
			string newScriptBody = "CALL AP_fromUpdate";
			propToChange.SetValue("ScriptBody", newScriptBody);
			Assert.AreNotEqual(oldAuthor, propToChange.GetValue("Author"), "This author is the same with new");
			// Update writes the listed properties, Author and ScriptBody, back to the Alerts
			// script. Unlisted properties are not passed.
			tcService.Update(testCase, new string[] { "Author", "ScriptBody" });
			// Load re-reads Author from the file. Seeing the new value therefore proves that
			// Update persisted it, not merely that the in-memory edit survived.
			tcService.Load(testCase, new string[] { "Author" });
			Assert.AreEqual(newAuthor, testCase.GetValue("Author"), "The author is not applied");
		}

		#endregion

		#region Add

		/// <summary>
		///   A test for the Add method
		/// </summary>
		[TestMethod]
		[Description("Checks whether Add method add the new test case to Parent group")]
		public void AddTestCaseToGroupTest()
		{
			// ProjectWithValidTestCase\Battery is the fixture group where scripts are created,
			// renamed and removed. Each test there uses its own script name.
			PropertiesProviderMock project = new PropertiesProviderMock("ProjectWithValidTestCase");
			this.projectService.Register(null, "ProjectWithValidTestCase", project);

			PropertiesProviderMock device = new PropertiesProviderMock("Battery");
			this.groupService.Register(project, "Battery", device);

			PropertiesProviderMock testCase = new PropertiesProviderMock("Alerts");
			// Add receives only this provider and an empty child list. These values, with dates as
			// DateTime and Status as an int, are everything the test supplies for the new script.
			testCase.SetValue("Comment", "New comment");
			testCase.SetValue("Author", "Ivan Ivanich");
			testCase.SetValue("CreationDate", DateTime.Now);
			testCase.SetValue("LastModificationDate", DateTime.Now);
			testCase.SetValue("ScriptBody", "Call some");
			testCase.SetValue("Status", 0);
			// A provider that has not been registered or added is not yet a key in
			// PamDataSource.TestCases.
			CollectionAssert.DoesNotContain(PamDataSource.TestCases.Keys, testCase);

			// check that the file does not exist
			Assert.IsFalse(File.Exists(
				Path.Combine(
					repositoryPath,
					"ProjectWithValidTestCase",
					"Battery",
					"Alerts.gts")));

			// Add both registers the provider and writes the script file:
			// Repository\Projects\ProjectWithValidTestCase\Battery\Alerts.gts. The empty list
			// matters because a non-empty one is rejected, as the next test shows.
			this.tcService.Add(device, testCase, new List<IPropertiesProvider>());

			CollectionAssert.Contains(PamDataSource.TestCases.Keys, testCase);

			// check that the file exists
			Assert.IsTrue(File.Exists(
				Path.Combine(
					repositoryPath,
					"ProjectWithValidTestCase",
					"Battery",
					"Alerts.gts")));
		}

		/// <summary>
		///A test for Add(PropertiesProvider parent, PropertiesProvider siblingOrChild, IEnumerable<PropertiesProvider> children) method, false way.
		///The method throws when the related artifacts are not empty.
		///</summary>
		[TestMethod()]
		[Description("Checks whether Add method throws on not empty related artifacts")]
		[ExpectedException(typeof(PamException), "The related artifacts are not empty")]
		public void AddThrowsOnNotEmprtyRelatedArtifactsTest()
		{
			PropertiesProviderMock project = new PropertiesProviderMock("ProjectWithInvalidTestCase5");
			this.projectService.Register(null, "ProjectWithInvalidTestCase5", project);

			PropertiesProviderMock device = new PropertiesProviderMock("Battery");
			this.groupService.Register(project, "Battery", device);

			PropertiesProviderMock testCase = new PropertiesProviderMock("Alerts2");

			testCase.SetValue("Comment", "New comment");
			testCase.SetValue("Author", "Ivan Ivanich");
			testCase.SetValue("CreationDate", DateTime.Now);
			testCase.SetValue("LastModificationDate", DateTime.Now);
			testCase.SetValue("ScriptBody", "Call some");
			testCase.SetValue("Status", 0);

			// One child in the list is expected to make Add throw PamException, so a test case
			// accepts no related artifacts. Host, name and properties are set up the same way as
			// in the successful Add test.
			this.tcService.Add(device, testCase, new List<IPropertiesProvider>() { new PropertiesProviderMock() });
		}

		/// <summary>
		///A test for Add(PropertiesProvider parent, PropertiesProvider siblingOrChild, IEnumerable<PropertiesProvider> children) method, false way.
		///The method throws when the name test case is invalid
		///</summary>
		[TestMethod()]
		[Description("Checks whether Add method throws invalid test case name")]
		[ExpectedException(typeof(PamException), "The test case name is invalid")]
		public void AddThrowsOnInvalidTestCaseNameTest()
		{
			PropertiesProviderMock project = new PropertiesProviderMock("ProjectWithInvalidTestCase5");
			this.projectService.Register(null, "ProjectWithInvalidTestCase5", project);

			PropertiesProviderMock device = new PropertiesProviderMock("Battery");
			this.groupService.Register(project, "Battery", device);

			// This name contains characters expected to be refused as a test-case name. The
			// properties are still filled in, so the name is what differs from the successful Add
			// test.
			PropertiesProviderMock testCase = new PropertiesProviderMock("HEllo*(*(%^$^%#%$@#@");

			testCase.SetValue("Comment", "New comment");
			testCase.SetValue("Author", "Ivan Ivanich");
			testCase.SetValue("CreationDate", DateTime.Now);
			testCase.SetValue("LastModificationDate", DateTime.Now);
			testCase.SetValue("ScriptBody", "Call some");
			testCase.SetValue("Status", 0);

			this.tcService.Add(device, testCase, new List<IPropertiesProvider>());
		}

		/// <summary>
		///A test for Add method, 
		///The Add method throws when the file with same name already exist
		///</summary>
		[TestMethod()]
		[Description("Checks whether Add method throws on existent file in the repository")]
		[ExpectedException(typeof(PamException), "The file with same name already exists")]
		public void AddThrowsOnExitentScriptTest()
		{
			PropertiesProviderMock project = new PropertiesProviderMock("ProjectWithInvalidTestCase5");
			this.projectService.Register(null, "ProjectWithInvalidTestCase5", project);

			PropertiesProviderMock device = new PropertiesProviderMock("Battery");
			this.groupService.Register(project, "Battery", device);

			PropertiesProviderMock testCase = new PropertiesProviderMock("Battery");
			testCase.SetValue("Comment", "New comment");
			testCase.SetValue("Author", "Ivan Ivanich");
			testCase.SetValue("CreationDate", DateTime.Now);
			testCase.SetValue("LastModificationDate", DateTime.Now);
			testCase.SetValue("ScriptBody", "Call some");
			testCase.SetValue("Status", 0);
			// The new test case is named Battery inside the Battery group of
			// ProjectWithInvalidTestCase5. The test expects PamException for an existing script
			// file with that name.
			this.tcService.Add(device, testCase, new List<IPropertiesProvider>());
		}
		/// <summary>
		///A test for Add method
		///The method throws when the host is unknown
		///</summary>
		[TestMethod()]
		[ExpectedException(typeof(PamException), "The host is unknown")]
		[Description("Checks whether Add method throws on unknown host")]
		public void AddThrowsOnUnknownHostTest()
		{
			PropertiesProviderMock testCase = new PropertiesProviderMock("Battery");
			testCase.SetValue("Comment", "New comment");

			testCase.SetValue("Author", "Ivan Ivanich");
			testCase.SetValue("CreationDate", DateTime.Now);
			testCase.SetValue("LastModificationDate", DateTime.Now);
			testCase.SetValue("ScriptBody", "Call some");
			testCase.SetValue("Status", 0);
			// The parent mock was never registered with the group service, so Add cannot resolve
			// it and is expected to throw PamException.
			this.tcService.Add(new PropertiesProviderMock("InvalidHost"), testCase, new List<IPropertiesProvider>());
		}

		#endregion Add

		#region Update

		/// <summary>
		///A test for Update(PropertiesProvider project, IEnumerable<string> propertyNames) method
		///</summary>
		[TestMethod()]
		[Description("Checks whether Update method renames the test case according on property value")]
		public void UpdateRenamesTestCaseTest()
		{
			PropertiesProviderMock project = new PropertiesProviderMock("ProjectWithValidTestCase");
			this.projectService.Register(null, "ProjectWithValidTestCase", project);

			PropertiesProviderMock device = new PropertiesProviderMock("Battery");
			this.groupService.Register(project, "Battery", device);

			PropertiesProviderMock testCase = new PropertiesProviderMock("TestCaseForRename");
			this.tcService.Register(device, "TestCaseForRename", testCase);

			// The fixture file exists under the old name and not under the new one. Both checks
			// guard the assertions after the rename.
			Assert.IsTrue(File.Exists(Path.Combine(repositoryPath, "ProjectWithValidTestCase", "Battery", "TestCaseForRename.gts")));
			Assert.IsFalse(File.Exists(Path.Combine(repositoryPath, "ProjectWithValidTestCase", "Battery", "RenamedTestCase.gts")));

			// Changing Name and listing "Name" in Update turns the update into a file rename:
			// TestCaseForRename.gts in the Battery folder becomes RenamedTestCase.gts, and the old
			// path no longer exists.
			testCase.SetValue("Name", "RenamedTestCase");
			this.tcService.Update(testCase, new List<string> { "Name" });
			Assert.IsFalse(File.Exists(Path.Combine(repositoryPath, "ProjectWithValidTestCase", "Battery", "TestCaseForRename.gts")));
			Assert.IsTrue(File.Exists(Path.Combine(repositoryPath, "ProjectWithValidTestCase", "Battery", "RenamedTestCase.gts")));
		}

		/// <summary>
		///A test for Update(PropertiesProvider project, IEnumerable<string> propertyNames) method, false way
		///</summary>
		[Description("Checks whether Update method throws invalid test case name during renaming")]
		[TestMethod()]
		[ExpectedException(typeof(PamException), "The test case name is invalid")]
		public void UpdateRenamesThrowsOnInvalidTestCaseNameTest()
		{
			PropertiesProviderMock project = new PropertiesProviderMock("Pressure 2051");
			this.projectService.Register(null, "Pressure 2051", project);

			PropertiesProviderMock device = new PropertiesProviderMock("Analog output");
			this.groupService.Register(project, "Analog output", device);

			PropertiesProviderMock testCase = new PropertiesProviderMock("Alerts");
			this.tcService.Register(device, "Alerts", testCase);

			// Renaming checks the new name just as Add does, so this value is expected to throw
			// PamException from Update.
			testCase.SetValue("Name", "HEllo*(*(%^$^%#%$@#@");
			this.tcService.Update(testCase, new string[] { "Name" });
		}

		/// <summary>
		///A test for Update(PropertiesProvider project, IEnumerable<string> propertyNames) method, false way
		///</summary>
		[Description("Checks whether Update method throws existent file in the repository during renaming")]
		[TestMethod()]
		[ExpectedException(typeof(PamException), "The file with same name already exists")]
		public void UpdateRenamesThrowsOnExitentFileTest()
		{
			PropertiesProviderMock project = new PropertiesProviderMock("Pressure 2051");
			this.projectService.Register(null, "Pressure 2051", project);

			PropertiesProviderMock device = new PropertiesProviderMock("Analog output");
			this.groupService.Register(project, "Analog output", device);


			PropertiesProviderMock testCase = new PropertiesProviderMock("Alerts");
			this.tcService.Register(device, "Alerts", testCase);

			// Damping is another script in the same Analog output group. Renaming Alerts to it is
			// expected to throw PamException because a file with that name already exists.
			testCase.SetValue("Name", "Damping");
			this.tcService.Update(testCase, new string[] { "Name" });

		}

		#endregion Update

		#region Remove

		/// <summary>
		/// A test for the Remove(PropertiesProvider project) method
		/// </summary>
		[TestMethod()]
		[Description("Checks whether Remove method removes the test case")]
		public void RemoveTestCaseTest()
		{
			PropertiesProviderMock project = new PropertiesProviderMock("ProjectWithValidTestCase");
			this.projectService.Register(null, "ProjectWithValidTestCase", project);

			PropertiesProviderMock device = new PropertiesProviderMock("Battery");
			this.groupService.Register(project, "Battery", device);

			PropertiesProviderMock testCase = new PropertiesProviderMock("TestCaseForRemove");
			// Register needs the script to exist, so it is registered while the file is present.
			// Remove then deletes TestCaseForRemove.gts from disk.
			this.tcService.Register(device, "TestCaseForRemove", testCase);

			Assert.IsTrue(File.Exists(Path.Combine(repositoryPath, "ProjectWithValidTestCase", "Battery", "TestCaseForRemove.gts")));
			this.tcService.Remove(testCase);

			Assert.IsFalse(File.Exists(Path.Combine(repositoryPath, "ProjectWithValidTestCase", "Battery", "TestCaseForRemove.gts")));
		}

		/// <summary>
		/// A test for the Remove(PropertiesProvider project) method, false way, throws on not found test case
		/// </summary>
		[TestMethod()]
		[ExpectedException(typeof(PamException), "The test case is not defined")]
		[Description("Checks whether Remove method throws on not found test case")]
		public void RemoveThrowsOnNotFoundTestCaseTest()
		{
			PropertiesProviderMock project = new PropertiesProviderMock("ProjectWithValidTestCase");
			this.projectService.Register(null, "ProjectWithValidTestCase", project);

			PropertiesProviderMock device = new PropertiesProviderMock("Battery");
			this.groupService.Register(project, "Battery", device);

			PropertiesProviderMock testCase = new PropertiesProviderMock("Battery");
			// Battery.gts exists in this group at this point, so registration succeeds.
			this.tcService.Register(device, "Battery", testCase);

			// Deleting the file directly leaves a registered provider with no script behind it.
			// Remove is then expected to throw PamException.
			File.Delete(Path.Combine(repositoryPath, "ProjectWithValidTestCase", "Battery", "Battery.gts"));

			this.tcService.Remove(testCase);
		}

		/// <summary>
		/// Tears down.
		/// </summary>
		[TestCleanup]
		public void TearDown()
		{
			// Anything the services loaded into MSBuild's process-wide global project collection
			// would otherwise stay loaded into the next test, so it is all unloaded here.
			ProjectCollection.GlobalProjectCollection.UnloadAllProjects();

			// PamDataSource is static and outlives each test's class instance. Clearing it drops
			// every project, group and test-case registration, so the next test's Register calls
			// start from an empty registry.
			PamDataSource.Clear();
		}
		#endregion

	}
}
