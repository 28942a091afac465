/*
 * Tests how groups add, rename and remove child groups and test cases, and how their constructor
 * rejects null arguments. Before each test a fresh repository is built from one PamServiceMock per
 * model type, and it gets one project with five top-level groups, so no test sees another's
 * changes. The tests reach groups and test cases by position through ToList, so they rely on the
 * collections listing items in the order they were added. Tests marked with ExpectedException pass
 * only when their body throws an exception of that type.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.Linq;
using Gets.BusinessLogic.Pam;
using Gets.BusinessLogic.Pam.InternalApi;
using Gets.BusinessLogic.Pam.States;
using Gets.UnitTests.BusinessLogic.Pam.Mocks;
using Microsoft.VisualStudio.TestTools.UnitTesting;

namespace Gets.UnitTests.BusinessLogic.Pam
{
    [TestClass]
    public class GroupTest
    {
        /// <summary>
        /// Replaced by SetUpProjectForTests before every test method runs.
        /// </summary>
        private Project targetProject = null;

        [TestInitialize]
        public void SetUpProjectForTests()
        {
            // The repository gets its service for each model type by that type, so each type that
            // the tests create gets its own mock.
            var services = new Dictionary<Type, IPamService>();
            services.Add(typeof(Project), new PamServiceMock());
            services.Add(typeof(Group), new PamServiceMock());
            services.Add(typeof(TestCase), new PamServiceMock());
            services.Add(typeof(TestSequence), new PamServiceMock());
            services.Add(typeof(TestSequenceItem), new PamServiceMock());
            services.Add(typeof(TestSequenceReport), new PamServiceMock());
            services.Add(typeof(TestOutput), new PamServiceMock());

            IProjectRepository repository = new ProjectRepository(services);

            // If AddProject did not return a Project, the as-cast would give null and the next
            // line would throw a NullReferenceException.
            targetProject = repository.AddProject("FirstProject") as Project;
            // Later tests depend on these names and on this order: index 0 is "Parent group 1",
            // and "Parent group 2" is used as a name that already exists.
            targetProject.AddGroup("Parent group 1");
            targetProject.AddGroup("Parent group 2");
            targetProject.AddGroup("Parent group 3");
            targetProject.AddGroup("Parent group 4");
            targetProject.AddGroup("Parent group 5");
        }

        [TestMethod]
        public void AddChildGroupsTest()
        {
            var namePrefix = "Test group ";

            foreach (var group in targetProject.Groups)
            {
                // Each of the five groups gets 100 children. The count check before each add shows
                // that every call grows the list by exactly one and removes nothing already there.
                for (int index = 0; index < 100; index++)
                {
                    Assert.AreEqual(group.Groups.Count(), index);

                    // The names run from "Test group 0" to "Test group 99", so they are all
                    // different and the duplicate-name check never fires here.
                    var name = namePrefix + index.ToString(CultureInfo.CurrentCulture);
                    group.AddGroup(name);

                    // Reading the new item back at position index shows it was put at the end.
                    // Parent and host are compared by Name, not by reference.
                    Assert.AreEqual(name, group.Groups.ToList()[index].Name, "New group name is not correct");
                    Assert.AreEqual(group.Name, group.Groups.ToList()[index].ParentGroup.Name, "Parent group not set up correctly");
                    Assert.AreEqual(targetProject.Name, group.Groups.ToList()[index].HostProject.Name, "Host project not set up correctly");
                }
            }
        }

        [TestMethod]
        public void AddChildTestCasesTest()
        {
            var namePrefix = "Test case ";

            foreach (var group in targetProject.Groups)
            {
                for (int index = 0; index < 100; index++)
                {
                    Assert.AreEqual(group.TestCases.Count(), index);

                    var name = namePrefix + index.ToString(CultureInfo.CurrentCulture);
                    group.AddTestCase(name);

                    Assert.AreEqual(name, group.TestCases.ToList()[index].Name, "New test case name is not correct");
                    Assert.AreEqual(group.Name, group.TestCases.ToList()[index].ParentGroup.Name, "Parent group not set up correctly");
                    Assert.AreEqual(targetProject.Name, group.TestCases.ToList()[index].HostProject.Name, "Host project not set up correctly");
                }
            }
        }

        [TestMethod]
        [ExpectedException(typeof(PamException), "Group with the same name already exist")]
        public void AddChildGroupsWithDuplicatedNamesTest()
        {
            // The same name, trailing space included, is added twice under one parent, so the
            // second AddGroup call must throw.
            var name = "Test group ";
            targetProject.Groups.ToList()[0].AddGroup(name);
            targetProject.Groups.ToList()[0].AddGroup(name);
        }

        [TestMethod]
        [ExpectedException(typeof(PamException), "Test case with the same name already exist")]
        public void AddTestCaseWithDuplicatedNamesTest()
        {
            // The second add under the same group must throw.
            var name = "Test case";
            targetProject.Groups.ToList()[0].AddTestCase(name);
            targetProject.Groups.ToList()[0].AddTestCase(name);
        }

        [TestMethod]
        public void RenamingProjectWithValidNameTest()
        {
            var newName = "New group name for test";
            // The name is read back through a new ToList, so the check sees the stored name and
            // not just a local value.
            targetProject.Groups.ToList()[0].Name = newName;
            Assert.AreEqual(targetProject.Groups.ToList()[0].Name, newName, "Rename operation failed");
        }

        [TestMethod]
        [ExpectedException(typeof(PamException), "Group name can't be empty")]
        public void RenamingGroupWithDuplicatedNameTest1()
        {
            // "Parent group 2" is the name of a sibling from setup, so renaming the first group to
            // it must throw.
            targetProject.Groups.ToList()[0].Name = "Parent group 2";
        }

        [TestMethod]
        [ExpectedException(typeof(PamException), "Group name can't be empty")]
        public void RenamingGroupWithDuplicatedNameTest2()
        {
            targetProject.Groups.ToList()[0].AddGroup("Group 1-1");
            targetProject.Groups.ToList()[0].AddGroup("Group 1-2");
            // Renaming the first child to the second child's name shows that the duplicate check
            // also covers children of a nested group, not just top-level groups.
            targetProject.Groups.ToList()[0].Groups.ToList()[0].Name = "Group 1-2";
        }

        [TestMethod]
        [ExpectedException(typeof(PamException), "Group should be not empty")]
        public void RenamingGroupWithEmptyNameTest()
        {
            // Assigning an empty string through the Name setter must throw.
            targetProject.Groups.ToList()[0].Name = string.Empty;
        }

        [TestMethod]
        [ExpectedException(typeof(PamException), "Test case name should be not empty")]
        public void AddingTestCaseWithEmptyNameTest()
        {
            targetProject.Groups.ToList()[0].AddTestCase(string.Empty);
        }

        [TestMethod]
        public void RemovingTestCasesFromTheGroupTest()
        {
            targetProject.Groups.ToList()[0].AddTestCase("Test case 1");
            targetProject.Groups.ToList()[0].AddTestCase("Test case 2");
            targetProject.Groups.ToList()[0].AddTestCase("Test case 3");

            // Removes the middle item. The asserts check that the other two keep their order and
            // that the count falls to 2.
            targetProject.Groups.ToList()[0].TestCases.ToList()[1].Remove();

            Assert.AreEqual(targetProject.Groups.ToList()[0].TestCases.ToList()[0].Name, "Test case 1");
            Assert.AreEqual(targetProject.Groups.ToList()[0].TestCases.ToList()[1].Name, "Test case 3");
            Assert.AreEqual(targetProject.Groups.ToList()[0].TestCases.Count(), 2);
        }

        [TestMethod]
        public void RemovingGroupsFromTheGroupTest()
        {
            targetProject.Groups.ToList()[1].AddGroup("Group 2-1");
            targetProject.Groups.ToList()[1].AddGroup("Group 2-2");
            targetProject.Groups.ToList()[1].AddGroup("Group 2-3");

            // The same removal check for child groups, done on the second top-level group.
            targetProject.Groups.ToList()[1].Groups.ToList()[1].Remove();

            Assert.AreEqual(targetProject.Groups.ToList()[1].Groups.ToList()[0].Name, "Group 2-1");
            Assert.AreEqual(targetProject.Groups.ToList()[1].Groups.ToList()[1].Name, "Group 2-3");
            Assert.AreEqual(targetProject.Groups.ToList()[1].Groups.Count(), 2);
        }

        [TestMethod]
        [ExpectedException(typeof(ArgumentNullException), "An NULL factory parameter was specified")]
        [SuppressMessage("Microsoft.Usage", "CA1806:DoNotIgnoreMethodResults", MessageId = "Gets.BusinessLogic.Pam.Implementation.Group")]
        [SuppressMessage("Microsoft.Usage", "CA1806:DoNotIgnoreMethodResults", MessageId = "Gets.BusinessLogic.Pam.Group")]
        public void GroupThrowsOnFactoryEmptyTest()
        {
            // Only the constructor's side effect is tested, so the new object is thrown away,
            // which is why the unused-result warnings are suppressed. The parent, state and
            // factory are all passed as null.
            new Group(targetProject, (Group)null, (IState)null, (IProjectArtifactFactory)null);
        }

        [TestMethod]
        [ExpectedException(typeof(ArgumentNullException), "An NULL content parameter was specified")]
        [SuppressMessage("Microsoft.Usage", "CA1806:DoNotIgnoreMethodResults", MessageId = "Gets.BusinessLogic.Pam.Implementation.Group")]
        [SuppressMessage("Microsoft.Usage", "CA1806:DoNotIgnoreMethodResults", MessageId = "Gets.BusinessLogic.Pam.Group")]
        public void GroupThrowsOnContentEmptyTest()
        {
            // The project is passed as null while the parent is a real group from setup. The
            // as-cast gives null if the first group is not a Group.
            new Group((Project)null, targetProject.Groups.First() as Group, (IState)null, (IProjectArtifactFactory)null);
        }
    }
}
