/*
 * Fakes a project repository for tests. Every method registers its call name through the inherited
 * call logger. Where a project is expected, each method hands back a fresh ProjectMock, so nothing
 * added, attached or saved is kept. QueryProjects always yields the fixed names "First" and
 * "Second". LoadProject's precondition checks the requested name against that list, so a load
 * request is judged against those two names alone. Projects always returns a new empty list.
 */
namespace Gets.UnitTests.BusinessLogic.ApplicationLogic.Mocks
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using Gets.BusinessLogic.Pam;
    using System.Diagnostics.Contracts;
    using Gets.CrosscuttingConcerns.Extensions;

    /// <summary>
    /// Implements an <see cref="IProjectRepository"/> and its members.
    ///     In this form it is a mock.
    /// </summary>
    internal class ProjectRepositoryMock : IncomingCallsLogger, IProjectRepository
    {
        /// <summary>
        /// Adds a new project to the repository.
        /// </summary>
        /// <param name="projectName">The name of the
        ///     new project to add.</param>
        /// <returns>A project object which represents the newly created project
        ///     object</returns>
        IProject IProjectRepository.AddProject(string projectName)
        {
            #region Implementation of Design by contract

            // Assert that projectName is valid
            Contract.Requires<ArgumentNullException>(projectName != null, "projectName");

            #endregion // Implementation of Design by contract


            // AddProject is an explicit interface member, so tests reach it only through an
            // IProjectRepository reference. The name must still pass the non-null precondition
            // above.
            this.registerCall("AddProject");
            // Each call creates a new ProjectMock, so two adds with the same name return two
            // different objects, and neither is kept by the repository.
            IProject project = new ProjectMock();

            return project;
        }
        
        /// <summary>
        /// Queries the available project descriptions.
        /// </summary>
        /// <returns>An enumeration of the available projects</returns>
        IEnumerable<string> IProjectRepository.QueryProjects()
        {
            #region Implementation of Design by contract

            // Assert that the returned enumerable is not null
            // and no projects appear more than once
            Contract.Ensures(
                Contract.Result<IEnumerable<string>>() != null &&
                Contract.Result <IEnumerable<string>>().Count() == 
                Contract.Result<IEnumerable<string>>().Distinct().Count());

            #endregion // Implementation of Design by contract

            
            // The call is logged as QueryProjectDescriptions rather than under the method name, so
            // call checks must look for that string.
            this.registerCall("QueryProjectDescriptions");

            // The two names are distinct, which satisfies the postcondition that the count equals
            // the distinct count. A repeated name here would fail it whenever contracts are
            // checked at run time.
            var projectDescriptions = new List<string>();
            projectDescriptions.Add("First");
            projectDescriptions.Add("Second");

            // The list is returned as it is, so each call builds and hands out its own two-element
            // list.
            var retValue = projectDescriptions as IEnumerable<string>;
            return retValue;
        }

        /// <summary>
        /// Saves a project in the repository.
        /// </summary>
        /// <param name="projectToSave">The project to save.</param>
        public void SaveProject(IProject projectToSave)
        {
            // This only registers the call. The passed project is neither stored nor inspected,
            // and no null check is made on it.
            this.registerCall("SaveProject");
        }
        
        /// <summary>
        /// Loads a project from a repository.
        /// </summary>
        /// <param name="projectName">The project id.</param>
        /// <returns>A <see cref="IProject"/>, the project.</returns>
        /// <exception cref="System.ArgumentException">Thrown if the specified
        /// project id does not exist</exception>
        public IProject LoadProject(string projectName)
        {
            #region Implementation of Design by contract

            // Assert that projectId is not null and is a member of the
            // current collection of projects
            Contract.Requires<ArgumentNullException>(projectName != null, "projectId");
            // QueryProjects is an explicit member, hence the cast. When this precondition is
            // evaluated, it also registers QueryProjectDescriptions before LoadProject is logged.
            // A name that ByOrdinal matches to neither "First" nor "Second" ends in
            // ArgumentException.
            Contract.Requires<ArgumentException>(
                ((IProjectRepository)this).QueryProjects().Any(pId => pId.ByOrdinal(projectName)));

            #endregion // Implementation of Design by contract

            this.registerCall("LoadProject");
            // The returned ProjectMock does not depend on projectName. Loading the same name twice
            // gives two separate objects.
            IProject project = new ProjectMock();

            return project;
        }

        /// <summary>
        /// Attaches the project.
        /// </summary>
        /// <param name="projectId">The project identifier.</param>
        /// <returns>A <see cref="IProject"/>, the project.</returns>
        /// <exception cref="System.ArgumentNullException">Thrown if the specified
        /// parameter is null</exception>
        /// <remarks>
        /// A <see cref="IProject"/> is created from the specified
        /// file.
        /// </remarks>
        public IProject AttachProject(string projectId)
        {
            #region Implementation of Design by contract

            // Assert that the specified is is not null
            Contract.Requires<ArgumentNullException>(projectId != null, "projectId");

            #endregion // Implementation of Design by contract

            // This only registers the call. The projectId is checked for null but otherwise
            // unused.
            this.registerCall("AttachProject");
            IProject project = new ProjectMock();

            return project;
        }

        /// <summary>
        /// Gets the available projects.
        /// </summary>
        /// <value>The projects.</value>
        public IEnumerable<IProject> Projects
        {
            get
            {
                // The list is built fresh on every read, so the result is never null and always
                // empty, and changes made to it are not seen by later reads.
                IEnumerable<IProject> projects = new List<IProject>();

                #region Implementation of Design by contract
                Contract.Ensures(Contract.Result<IEnumerable<IProject>>() != null);
                #endregion

                return projects;
            }            
        }
    }
}
