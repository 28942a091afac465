/*
 * Exercises ProjectRepository against a map of mocked services, one PamServiceMock per artifact
 * type, rebuilt before every test so no seeded data carries over. Tests that need an existing
 * project first seed an id list into the Project mock's QueryArtifactIdsField, keyed by the
 * repository's runtime type, then call LoadProject or QueryProjects; the others add or rename
 * projects directly. Failure cases rely on ExpectedException, so each passes when any line of the
 * method throws the named exception type.
 */
namespace Gets.UnitTests.BusinessLogic.Pam
{
  using System.Linq;
  using Gets.BusinessLogic.Pam;
  using Gets.BusinessLogic.Pam.InternalApi;
  using Gets.UnitTests.BusinessLogic.Pam.Mocks;
  using Microsoft.VisualStudio.TestTools.UnitTesting;
  using System;
  using System.Collections.Generic;
  using System.Diagnostics.CodeAnalysis;

  /// <summary>
  /// Unit tests for project repository
  /// </summary>
  [TestClass]
  public class ProjectRepositoryTest
  {
    #region Private fields

    /// <summary>
    /// Name of a project for test
    /// </summary>
    private const string projectName = "Project for test";

    /// <summary>
    /// List of available services
    /// </summary>
    private Dictionary<Type, IPamService> services;

    #endregion Private fields

    #region Initialization

    /// <summary>
    /// Create project repository and necessary collections for unit test
    /// </summary>
    [TestInitialize()]
    public void SetUpProjectForTests()
    {
      // Built in [TestInitialize], so each test gets fresh mocks and ids seeded by one test never
      // reach another; each artifact type is mapped to its own mock instance.
      this.services = new Dictionary<Type, IPamService>();
      this.services.Add(typeof(Project), new PamServiceMock());
      this.services.Add(typeof(Group), new PamServiceMock());
      this.services.Add(typeof(TestCase), new PamServiceMock());
      this.services.Add(typeof(TestSequence), new PamServiceMock());
      this.services.Add(typeof(TestSequenceItem), new PamServiceMock());
      this.services.Add(typeof(TestSequenceReport), new PamServiceMock());
      this.services.Add(typeof(TestOutput), new PamServiceMock());
    }
    #endregion Initialization
    #region Simple tests
    /// <summary>
    /// Add new project
    /// </summary>
    [TestMethod]
    public void AddProjectTest()
    {
      IProjectRepository projectRepository = new ProjectRepository(this.services);
      var result = projectRepository.AddProject(projectName);
      Assert.AreEqual(projectName, result.Name, "The name of project is not correct");
    }

    /// <summary>
    /// Load the project
    /// </summary>
    [TestMethod]
    public void LoadProjectTest()
    {
      IProjectRepository projectRepository = new ProjectRepository(this.services);
      PamServiceMock service = this.services[typeof(Project)] as PamServiceMock;
      // Seeds the only id the Project mock knows; the key is the runtime type of the repository,
      // ProjectRepository, not typeof(Project). The test then expects the loaded project to carry
      // that name and be in the Saved state.
      service.QueryArtifactIdsField.Add(projectRepository.GetType(), new List<string>() { "SomeProject"});
      IProject project = projectRepository.LoadProject("SomeProject");
      Assert.AreEqual(ProjectArtifactState.Saved, project.State);
      Assert.AreEqual("SomeProject", project.Name);
    }

    /// <summary>
    /// Checks that an id seeded into the Project mock shows up in the names returned by
    /// QueryProjects.
    /// </summary>
    [TestMethod]
    public void QueryProjectDescriptionsTest()
    {
      IProjectRepository projectRepository = new ProjectRepository(this.services);
      PamServiceMock service = this.services[typeof(Project)] as PamServiceMock;
      service.QueryArtifactIdsField.Add(projectRepository.GetType(), new List<string>() { "SomeProject" });
      projectRepository.QueryProjects();
      // ToList turns the query result into a collection that CollectionAssert.Contains can search;
      // only this second call's result is checked.
      CollectionAssert.Contains(projectRepository.QueryProjects().ToList(), "SomeProject");
    }

    #endregion Simple tests
    #region Exception tests

    /// <summary>
    /// Check exception handling on creating the service with wrong parameters
    /// </summary>
    [ExpectedException(typeof(ArgumentNullException), "An empty service parameter was specified")]
    [SuppressMessage("Microsoft.Usage", "CA1806:DoNotIgnoreMethodResults", MessageId = "Gets.BusinessLogic.Pam.ProjectRepository")]
    [SuppressMessage("Microsoft.Usage", "CA1806:DoNotIgnoreMethodResults", MessageId = "Gets.BusinessLogic.Pam.Implementation.ProjectRepository")]
    [TestMethod]
    public void ProjectRepositoryThrowsOnServiceEmptyTest()
    {
      // The constructed object is discarded, which is why the CA1806 warnings are suppressed; the
      // test passes only if the constructor throws ArgumentNullException for the null map.
      new ProjectRepository(null);
    }

    /// <summary>
    /// Check exception handling on loading the project which does not exist
    /// </summary>
    [ExpectedException(typeof(System.ArgumentException), "Project not exist", AllowDerivedTypes = true)]
    [TestMethod]
    public void WrongLoadingTest()
    {
      IProjectRepository projectRepository = new ProjectRepository(this.services);  
      // No ids were seeded, so this name is unknown; AllowDerivedTypes lets ArgumentException or
      // any subclass of it satisfy the test.
      projectRepository.LoadProject("Unknown project");
    }

    /// <summary>
    /// Exception should be thrown when project name is empty.
    /// </summary>
    [TestMethod]
    [ExpectedException(typeof(PamException), "Project name can't be empty")]
    public void AddingProjectWithEmptyNameTest()
    {
      IProjectRepository projectRepository = new ProjectRepository(this.services);  
      projectRepository.AddProject(string.Empty);
    }

    /// <summary>
    /// Exception should be thrown when project name is already in use
    /// </summary>
    [TestMethod]
    [ExpectedException(typeof(PamException), "Project name must be unique")]
    public void AddingProjectWithDuplicatedNameTest()
    {
      IProjectRepository projectRepository = new ProjectRepository(this.services);
      PamServiceMock service = this.services[typeof(Project)] as PamServiceMock;
      service.QueryArtifactIdsField.Add(projectRepository.GetType(), new List<string>() { "Project" });      
      // Loading the seeded name first gives the repository an existing project called Project, so
      // the following AddProject with the same name is expected to throw PamException.
      projectRepository.LoadProject("Project");
      projectRepository.AddProject("Project");
    }

    /// <summary>
    /// Try to set project name which is already in use by other projects
    /// Test should throw an exception
    /// </summary>
    [TestMethod]
    [ExpectedException(typeof(PamException), "Project name must be unique")]
    public void RenameProjectWithDuplicatedNameTest()
    {
      IProjectRepository projectRepository = new ProjectRepository(this.services);
      PamServiceMock service = this.services[typeof(Project)] as PamServiceMock;
      service.QueryArtifactIdsField.Add(projectRepository.GetType(), new List<string>() { "Project" });
      projectRepository.LoadProject("Project");
      var project = projectRepository.AddProject("Project 2");
      // Renaming through the Name setter must apply the same uniqueness rule as AddProject:
      // Project 2 is accepted, but taking the loaded project's name is expected to throw.
      project.Name = "Project";
    }
    #endregion Exception tests
  }
}
