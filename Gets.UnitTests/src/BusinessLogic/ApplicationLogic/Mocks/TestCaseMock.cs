/*
 * Stands in for a test case. HostProject, ParentGroup, ScriptBody and Status read and write
 * private fields and register each access by name through the inherited logger, so tests can check
 * which members were used. The members are marked new, hiding same-named ones in
 * ProjectArtifactMock. Because the class lists ITestCase again, calls made through an ITestCase
 * reference reach these versions. The constructor supplies a non-null host project, group and
 * name, which the getters' non-null postconditions rely on from the start.
 */
namespace Gets.UnitTests.BusinessLogic.ApplicationLogic.Mocks
{
    using System;
    using System.Diagnostics.Contracts;

    using Gets.BusinessLogic.Pam;

    /// <summary>
    /// A mock-up <see cref="ITestCase"/>
    /// </summary>
    internal class TestCaseMock : ProjectArtifactMock, ITestCase
    {

        /// <summary>
        /// Backs HostProject. It starts as a new ProjectMock and can be replaced through the
        /// setter.
        /// </summary>
        private IProject prj;
        
        /// <summary>
        /// The group this project artifact belongs to.
        /// </summary>
        private IGroup gr;

        /// <summary>
        /// The body of the <see cref="ITestCase"/>
        /// </summary>
        private string scriptBody = string.Empty;

        /// <summary>
        /// The status of the test
        /// </summary>
        private TestCaseStatus statusOfTest = TestCaseStatus.NotDefined;

        /// <summary>
        /// Inits the <see cref="TestCaseMock"/> class.
        /// </summary>
        internal TestCaseMock()
        {
            // Filling these here keeps HostProject and ParentGroup non-null until a caller assigns
            // something else.
            this.prj = new ProjectMock();
            this.gr = new GroupMock();
            // Name is inherited and is set to an empty string rather than left null.
            this.Name = string.Empty;
        }
                
        /// <summary>
        /// Gets the the <see cref="IProject"/>
        ///     this project artifact resides in.
        /// </summary>
        /// <value>The host project.</value>
        new public IProject HostProject
        {
            get
            {
                // The call is registered before the value is read, so each read appears in the log
                // even when nothing else changes.
                this.registerCall("get_HostProject");
                var hostProject = this.prj;

                #region Implementation of Desig By Contract
                Contract.Ensures(Contract.Result<IProject>() != null);
                #endregion // Implementation of Desig By Contract

                return hostProject;
            }

            set
            {
                this.registerCall("set_HostProject");
                this.prj = value;
            }
        }

        /// <summary>
        /// Gets the group in which this project artifact resides.
        /// </summary>
        /// <value>The group.</value>
        new public IGroup ParentGroup 
        { 
            get
            {
                this.registerCall("get_ParentGroup");
                var returnValue = this.gr;

                #region Implementation of Desig By Contract
                Contract.Ensures(Contract.Result<IGroup>() != null);
                #endregion // Implementation of Desig By Contract

                return returnValue;
            }

            set
            {
                this.registerCall("set_ParentGroup");
                this.gr = value;
            } 
        }

        /// <summary>
        /// Gets or sets the body of a <see cref="ITestCase"/> -
        ///     the code to run in a GECKO execution engine context.
        /// </summary>
        /// <value>The body of the script.</value>
        new public string ScriptBody
        {
            get
            {
                this.registerCall("get_ScriptBody");
                string value = this.scriptBody;
                
                #region Implementation of Get By Contract
                Contract.Ensures(Contract.Result<string>() != null);
                #endregion // Implementation of Get By Contract

                return value;
            }

            set
            {
                #region Implementation of Set By Contract
                // A null value is rejected with ArgumentNullException before the field changes.
                // The call is registered only after the store succeeds.
                Contract.Requires<ArgumentNullException>(value != null, "value");
                #endregion // Implementation of Set By Contract

                this.scriptBody = value;
                this.registerCall("set_ScriptBody");
            }
        }

        /// <summary>
        /// Gets or sets the status of the test case.
        /// </summary>
        /// <value>The status of the test.</value>
        new public TestCaseStatus Status 
        { 
            get
            {
                this.registerCall("get_Status");
                // The status starts as TestCaseStatus.NotDefined until it is set through Status or
                // ChangeStatus.
                return this.statusOfTest;
            }

            set
            {
                this.registerCall("set_Status");
                this.statusOfTest = value;
            } 
        }

        /// <summary>
        /// Renames the project artifact.
        /// </summary>
        /// <param name="newTestCaseName">The new name.</param>
        new public void Rename(string newTestCaseName)
        {
            this.registerCall("Rename");
            // This sets the inherited Name. No check is made on the new name, and it is registered
            // as Rename rather than as a Name setter.
            this.Name = newTestCaseName;
        }

        new public void Save()
        {
            // This only registers the call. Nothing is written anywhere.
            this.registerCall("Save");
        }

        new public void ChangeScriptBody(string scriptBody)
        {
            // A null body is rejected with ArgumentNullException before the field changes, and the
            // call is registered after the store succeeds.
            Contract.Requires<ArgumentNullException>(scriptBody != null, "scriptBody");

            this.scriptBody = scriptBody;
            this.registerCall("ChangeScriptBody");
        }

        new public void ChangeStatus(TestCaseStatus status)
        {
            // This registers under the same name as the Status setter, so a call log cannot tell
            // the two paths apart.
            this.registerCall("set_Status");
            this.statusOfTest = status;
        }
    }
}
