/*
 * Tests the project model through projects created by a ProjectRepository that sits on per-type
 * PamServiceMock instances, rebuilt before every test. Each test adds a project with AddProject
 * and then works on it: adding groups and test sequences, renaming it or removing a child,
 * checking counts, order and names, or expecting a PamException for empty or repeated names. The
 * last two tests build Project directly with one null argument to confirm the constructor rejects
 * it with ArgumentNullException.
 */
namespace Gets.UnitTests.BusinessLogic.Pam
{
  using System;
  using System.Diagnostics.CodeAnalysis;
  using System.Globalization;
  using System.Linq;
  using Gets.BusinessLogic.Pam;
  using Gets.BusinessLogic.Pam.InternalApi;
  using Gets.BusinessLogic.Pam.States;
  using Gets.UnitTests.BusinessLogic.Pam.Mocks;
  using Microsoft.VisualStudio.TestTools.UnitTesting;

  /// <summary>
  /// Unit tests for Project model class
  /// </summary>
  [TestClass]
  public class ProjectTest
  {
    #region Private fields

    /// <summary>
    /// Name of test group
    /// </summary>
    private const string groupName = "Test group ";

    /// <summary>
    /// Name of test sequence
    /// </summary>
    private const string sequenceName = "Test sequence";

    /// <summary>
    /// Project repository instance which is use to create projects
    /// </summary>
    private ProjectRepository repository;
    #endregion Private fields

    #region Initialization

    /// <summary>
    /// Create repository and necessary collections for unit tests
    /// </summary>
    [TestInitialize()]
    public void SetUpProjectForTests()
    {
      var services = new System.Collections.Generic.Dictionary<Type, IPamService>();
      services.Add(typeof(Project), new PamServiceMock());
      services.Add(typeof(Group), new PamServiceMock());
      services.Add(typeof(TestCase), new PamServiceMock());
      services.Add(typeof(TestSequence), new PamServiceMock());
      services.Add(typeof(TestSequenceItem), new PamServiceMock());
      services.Add(typeof(TestSequenceReport), new PamServiceMock());
      services.Add(typeof(TestOutput), new PamServiceMock());
      // A single repository per test holds every project that test creates, so the duplicate-name
      // rename test compares projects held by the same instance.
      this.repository = new ProjectRepository(services);
    }

    #endregion Initialization

    #region Simple tests

    /// <summary>
    /// Add many different groups and check for action result.
    /// Expected results: number of groups, group names
    /// </summary>
    [TestMethod]
    public void AddingManyDifferentGroupsTest()
    {
      var project = this.repository.AddProject("Project1");
      project.Comment = "Hello";
      Assert.AreEqual(project.Groups.Count(), 0);
      for (int i = 0; i < 100; i++)
      {
        // Checking the count before each add proves every AddGroup grows the collection by exactly
        // one; after 100 passes the project holds 100 groups.
        Assert.AreEqual(project.Groups.Count(), i, "Count() of groups is not equal to expected value");
        // The local groupName hides the constant, which is reached as ProjectTest.groupName; its
        // trailing space gives names such as Test group 7 for i = 7, with the number formatted in
        // the current culture.
        string groupName = ProjectTest.groupName + i.ToString(CultureInfo.CurrentCulture);
        project.AddGroup(groupName);
        // Reading index i right after the add expects groups to be enumerated in the order they
        // were added.
        Assert.AreEqual(groupName, project.Groups.ToList()[i].Name, "Group name is not correct");
      }
    }

    /// <summary>
    /// Expected an exception when adding two groups with the same names
    /// </summary>
    [TestMethod]
    [ExpectedException(typeof(PamException), "Group with the same name already exist")]
    public void AddingTwoGroupsWithEqualNamesTest()
    {
      var project = this.repository.AddProject("Project1");
      project.AddGroup(ProjectTest.groupName);
      // The first add with this name succeeds; the second, with an identical string, is expected
      // to throw PamException.
      project.AddGroup(ProjectTest.groupName);
    }

    /// <summary>
    /// Add many different test sequences and check for action result.
    /// Expected results: number of test sequences, test sequences names
    /// </summary>
    [TestMethod]
    public void AddingManyDifferentTestSequencesTest()
    {
      var project = this.repository.AddProject("Project1");
      Assert.AreEqual(project.TestSequences.Count(), 0);
      for (int i = 0; i < 100; i++)
      {
        Assert.AreEqual(project.TestSequences.Count(), i, "Count() of test sequences is not equal to expected value");
        // Unlike the group constant, sequenceName has no trailing space, so i = 7 gives Test
        // sequence7.
        string sequenceName = ProjectTest.sequenceName + i.ToString(CultureInfo.CurrentCulture);
        project.AddTestSequence(sequenceName);
        // As with groups, the new sequence must appear at index i, so insertion order is expected
        // to be kept.
        Assert.AreEqual(sequenceName, project.TestSequences.ToList()[i].Name, "Test sequence name is not correct");
      }
    }

    /// <summary>
    /// Expected an exception when adding two test sequences with the same names
    /// </summary>
    [TestMethod]
    [ExpectedException(typeof(PamException), "Test sequence with the same name already exist")]
    public void AddingTwoTestSequenceWithEqualNamesTest()
    {
      var project = this.repository.AddProject("Project1");
      project.AddTestSequence(ProjectTest.sequenceName);
      project.AddTestSequence(ProjectTest.sequenceName);
    }

    #endregion Simple tests

    #region Exception tests

    /// <summary>
    /// Expected an exception when adding test sequence with an empty name.
    /// </summary>
    [TestMethod]
    [ExpectedException(typeof(PamException), "Test sequence name can't be empty")]
    public void AddingTestSequenceWithEmptyNameTest()
    {
      var project = this.repository.AddProject("Project1");
      // An empty string as sequence name is expected to be rejected with PamException.
      project.AddTestSequence(string.Empty);
    }

    /// <summary>
    /// Expected an exception when adding group with empty name.
    /// </summary>
    [TestMethod]
    [ExpectedException(typeof(PamException), "Group name can't be empty")]
    public void AddingGroupWithEmptyNameTest()
    {
      var project = this.repository.AddProject("Project1");
      // Same rule as for sequences: string.Empty as group name is expected to throw PamException.
      project.AddGroup(string.Empty);
    }

    /// <summary>
    /// Renaming project to valid name
    /// </summary>
    [TestMethod]
    public void RenamingProjectWithValidNameTest()
    {
      var project = this.repository.AddProject("Project1");
      string newName = "New project name for test";
      // Setting a name no other project in the repository uses is expected to succeed and be read
      // back unchanged.
      project.Name = newName;
      Assert.AreEqual(project.Name, newName, "Rename operation failed");
    }

    /// <summary>
    /// Expected an exception while assigning project name
    /// </summary>
    [TestMethod]
    [ExpectedException(typeof(PamException), "Project name can't be empty")]
    public void RenamingProjectWithWrongNameTest()
    {
      var project = this.repository.AddProject("Project1");
      // Renaming goes through the same empty-name rule as creation, so the setter itself must
      // throw.
      project.Name = string.Empty;
    }

    /// <summary>
    /// Test for removing of test sequence from the project
    /// </summary>
    [TestMethod]
    public void RemovingTestSequenceFromTheProjectTest()
    {
      var project = this.repository.AddProject("Project1");
      var child = project.AddTestSequence("Test sequence 1");
      project.AddTestSequence("Test sequence 2");
      Assert.AreEqual(project.TestSequences.Count(), 2);
      // Remove is called on the sequence, not on the project, yet the project's count must drop
      // from 2 to 1, so the child's removal has to update its parent's collection.
      child.Remove();
      Assert.AreEqual(project.TestSequences.Count(), 1);
    }

    /// <summary>
    /// Try to set project name which is already in use by other projects
    /// Test should throw an exception
    /// </summary>
    [TestMethod]
    [DeploymentItem(@"UnitTests\CoreUnitTests\InputData\")]
    [ExpectedException(typeof(PamException), "Project name should be unique")]
    public void RenamingProjectWithDuplicatedNameTest()
    {
      var project1 = this.repository.AddProject("Project 1");
      var project2 = this.repository.AddProject("Project 2");
      // This rename succeeds because no other project holds Project 3; the next line must then see
      // the new name, so giving project1 the same name is expected to throw PamException.
      project2.Name = "Project 3";
      project1.Name = "Project 3";
    }

    /// <summary>
    /// Check exception handling during object instance creation
    /// </summary>
    [TestMethod]
    [ExpectedException(typeof(ArgumentNullException), "An NULL service parameter was specified")]
    [SuppressMessage("Microsoft.Usage", "CA1806:DoNotIgnoreMethodResults", MessageId = "Gets.BusinessLogic.Pam.Project")]
    [SuppressMessage("Microsoft.Usage", "CA1806:DoNotIgnoreMethodResults", MessageId = "Gets.BusinessLogic.Pam.Implementation.Project")]
    public void ProjectThrowsOnServiceEmptyTest()
    {
      // The repository object fills both the first and the third argument; only the second, which
      // the next test fills with a DestroyedState, is null here, so that argument alone must
      // trigger ArgumentNullException.
      new Project(this.repository, null, this.repository);
    }

    /// <summary>
    /// Check exception handling during object instance creation
    /// </summary>
    [TestMethod]
    [ExpectedException(typeof(ArgumentNullException), "An NULL factory parameter was specified")]
    [SuppressMessage("Microsoft.Usage", "CA1806:DoNotIgnoreMethodResults", MessageId = "Gets.BusinessLogic.Pam.Project")]
    [SuppressMessage("Microsoft.Usage", "CA1806:DoNotIgnoreMethodResults", MessageId = "Gets.BusinessLogic.Pam.Implementation.Project")]
    public void ProjectThrowsOnFactoryEmptyTest()
    {
      // Here the state argument is valid and the third argument is null; the object is discarded,
      // hence the CA1806 suppressions.
      new Project(this.repository, new DestroyedState(), null);
    }

    #endregion Exception tests
  }
}
