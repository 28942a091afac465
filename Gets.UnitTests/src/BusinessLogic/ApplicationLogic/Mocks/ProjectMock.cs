/*
 * Stands in for a project in unit tests by keeping groups, test sequences and reports in in-memory
 * lists. Each Add method checks its name for null, registers the call, builds a new mock, appends
 * it and returns it; the name itself is not stored. The collection getters register their own call
 * and hand back the live list, so a caller holding it sees later additions. Because it derives
 * from ProjectArtifactMock, construction also raises that class's change events.
 */
using System;
using System.Collections.Generic;
using System.Dynamic;
namespace Gets.UnitTests.BusinessLogic.ApplicationLogic.Mocks
{
    internal class ProjectMock : ProjectArtifactMock, Gets.BusinessLogic.Pam.IProject
    {
        internal ProjectMock()
        {
        }

        #region IProject Members
        List<Gets.BusinessLogic.Pam.IGroup> groups = new List<Gets.BusinessLogic.Pam.IGroup>();
        /// <summary>
        /// Returns the backing list itself rather than a copy, so groups added later through
        /// AddGroup appear in an enumerable already obtained.
        /// </summary>
        public IEnumerable<Gets.BusinessLogic.Pam.IGroup> Groups
        {
            get
            {
                registerCall("get_Groups");
                var __returnStatement = this.groups;
                System.Diagnostics.Contracts.Contract.Ensures(__returnStatement != null);
                return __returnStatement;
            }
        }
        List<Gets.BusinessLogic.Pam.ITestSequence> testSequences = new List<Gets.BusinessLogic.Pam.ITestSequence>();
        public IEnumerable<Gets.BusinessLogic.Pam.ITestSequence> TestSequences
        {
            get 
            {
                registerCall("get_TestSequences");
                var __returnStatement = this.testSequences;
                System.Diagnostics.Contracts.Contract.Ensures(__returnStatement != null);
                return __returnStatement; 
            }
        }
        List<Gets.BusinessLogic.Pam.ITestSequenceReport> reports = new List<Gets.BusinessLogic.Pam.ITestSequenceReport>();
        public IEnumerable<Gets.BusinessLogic.Pam.ITestSequenceReport> TestSequenceReports
        {
            get
            {
                registerCall("get_TestSequenceReports");
                var __returnStatement = this.reports;
                System.Diagnostics.Contracts.Contract.Ensures(__returnStatement != null);
                return __returnStatement;
            }
        }
        /// <summary>
        /// Implemented explicitly, so it is reachable only through an IProject reference; the new
        /// group's HostProject points back at this project.
        /// </summary>
        Gets.BusinessLogic.Pam.IGroup Gets.BusinessLogic.Pam.IProject.AddGroup(string groupName)
        {
            System.Diagnostics.Contracts.Contract.Requires<ArgumentNullException>((groupName != null), "groupName");
            registerCall("AddGroup");

            var group = new GroupMock()
                            {
                                HostProject = this,
            };

            this.groups.Add(group);
            var __returnStatement = group;
            System.Diagnostics.Contracts.Contract.Ensures(__returnStatement != null);
            return __returnStatement;
        }
        public Gets.BusinessLogic.Pam.ITestSequence AddTestSequence(string sequenceName)
        {
            System.Diagnostics.Contracts.Contract.Requires<ArgumentNullException>((sequenceName != null), "sequenceName");
            registerCall("AddTestSequence");
            // The default constructor runs first and gives the sequence three items and its own
            // fresh ProjectMock; the initializer then replaces that host with this project, which
            // the sequence registers as set_HostProject.
            var testSequence = new TestSequenceMock()
            {
                HostProject = this
            };
            this.testSequences.Add(testSequence);
            var __returnStatement = testSequence;
            System.Diagnostics.Contracts.Contract.Ensures(__returnStatement != null);
            return __returnStatement;
        }
        public Gets.BusinessLogic.Pam.ITestSequenceReport AddTestSequenceReport(string reportName)
        {
            System.Diagnostics.Contracts.Contract.Requires<ArgumentNullException>((reportName != null), "reportName");
            registerCall("AddTestSequenceReport");
            // Unlike groups and sequences, the report is not linked back to this project.
            var report = new TestSequenceReportMock();
            this.reports.Add(report);
            var __returnStatement = report;
            System.Diagnostics.Contracts.Contract.Ensures(__returnStatement != null);
            return __returnStatement;
        }

        /// <summary>
        /// Builds a new empty dictionary on every read, so entries added through one read are not
        /// seen on the next.
        /// </summary>
        public IDictionary<string, object> CustomProperties
        {
            get
            {
                var result = new Dictionary<string, object>();
                var __returnStatement = result;
                System.Diagnostics.Contracts.Contract.Ensures(__returnStatement != null);
                return __returnStatement;
            }
        }

        #endregion
    }
}
