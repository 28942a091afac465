/*
 * Fakes a project group that keeps child groups and test cases in two lists and logs each member
 * access through registerCall. AddGroup and AddTestCase create new mocks that share this group's
 * host project and point back to it as parent, so tests can build a tree and walk it in either
 * direction. Insert, remove and reorder calls are only logged and leave both lists unchanged.
 */
using System;
using Gets.BusinessLogic.Pam;
using System.Collections.Generic;
using System.Diagnostics.Contracts;

namespace Gets.UnitTests.BusinessLogic.ApplicationLogic.Mocks
{
    internal class GroupMock : ProjectArtifactMock, IGroup
    {
        /// <summary>
        /// Each group starts with its own new ProjectMock, and the Add methods hand it down, so
        /// every node added under one root shares that root's project.
        /// </summary>
        private IProject hostProject = new ProjectMock();
        private List<IGroup> groups = new List<IGroup>();
        private List<ITestCase> testCases = new List<ITestCase>();
        /// <summary>
        /// Stays null for a root group; only AddGroup, or a test through the setter, sets it.
        /// </summary>
        private IGroup parentGroup = null;
        #region IGroup Members

        public IEnumerable<IGroup> Groups
        {
            get
            {
                // Reading Groups or TestCases is logged too, so exact call-list assertions see
                // get_ entries whenever a caller enumerates them. The backing list itself is
                // returned, not a copy.
                this.registerCall("get_Groups");
                IEnumerable<IGroup> result = groups; 
                Contract.Ensures(Contract.Result<IEnumerable<IGroup>>() != null);
                return result;
            }
        }

        public IEnumerable<ITestCase> TestCases
        {
            get
            {
                this.registerCall("get_TestCases");
                IEnumerable<ITestCase> result = testCases; 
                Contract.Ensures(Contract.Result<IEnumerable<ITestCase>>() != null);
                return result;
            }
        }

        public IProject HostProject
        {
            get
            {
                this.registerCall("get_HostProject");
                IProject result = hostProject; 
                Contract.Ensures(Contract.Result<IProject>() != null);
                return result;
            }
            // The setter accepts null, but the getter promises a non-null result, so tests must
            // not assign null.
            set 
            {
                this.registerCall("set_HostProject");
                this.hostProject = value;
            }
        }

        public IGroup ParentGroup
        {
            get
            {
                this.registerCall("get_ParentGroup");
                return this.parentGroup;
            }
            set
            {
                this.registerCall("set_ParentGroup");
                this.parentGroup = value;
            }
        }

        public IGroup AddGroup(string groupName)
        {
            Contract.Requires<ArgumentNullException>(groupName != null, "groupName");
            this.registerCall("AddGroup");
            // Reading this.HostProject logs get_HostProject here, after AddGroup. Setting
            // HostProject and ParentGroup logs set_HostProject and set_ParentGroup on the new
            // child.
            GroupMock newGroup = new GroupMock();
            newGroup.HostProject = this.HostProject;
            newGroup.ParentGroup = this;
            this.groups.Add(newGroup);
            IGroup result = newGroup;
            Contract.Ensures(Contract.Result<IGroup>() != null);
            return result;
        }

        public void InsertGroup(int index, IGroup group)
        {
            this.registerCall("InsertGroup");
        }

        public ITestCase AddTestCase(string testCaseName)
        {
            Contract.Requires<ArgumentNullException>(testCaseName != null, "testCaseName");
            this.registerCall("AddTestCase");
            // Follows the same pattern as AddGroup: the new test case shares this group's project
            // and records this group as its parent.
            TestCaseMock newTestCase = new TestCaseMock();
            newTestCase.HostProject = this.HostProject;
            newTestCase.ParentGroup = this;
            this.testCases.Add(newTestCase);
            ITestCase result = newTestCase;
            Contract.Ensures(Contract.Result<ITestCase>() != null);
            return result;
        }

        public void InsertTestCase(int index, ITestCase testCase)
        {
            this.registerCall("InsertTestCase");
        }

        public void RemoveGroup(IGroup group)
        {
            this.registerCall("RemoveGroup");
        }

        public void RemoveTestCase(ITestCase testCase)
        {
            this.registerCall("RemoveTestCase");
        }
         
        public void Rename(string newGroupName)
        {
            this.registerCall("Rename");
            // Unlike the Add methods, Rename has no contract, so any name, null included, reaches
            // the inherited Name property.
            this.Name = newGroupName;
        }

        public void ReorderGroup(IGroup group, int newIndex)
        {
            this.registerCall("ReorderGroup");
        }

        public void ReorderTestCase(ITestCase testCase, int newIndex)
        {
            this.registerCall("ReorderTestCase");
        }

        #endregion

    }
}
