/*
 * Checks how test sequences inside a project accept, reorder and remove test-case items, and which
 * names and arguments they reject with exceptions. Before every test the set-up builds a fresh
 * repository with five sequences and one group holding two test cases. The tests reach these
 * through First() and ToList() indexes, so they rely on sequences and test cases being listed in
 * the order they were added. Items are created only through a sequence's AddTestSequenceItem,
 * which returns the new item; later tests use that item's Index and Remove.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using Gets.BusinessLogic.Pam;
using Gets.BusinessLogic.Pam.InternalApi;
using Gets.BusinessLogic.Pam.States;
using Gets.UnitTests.BusinessLogic.Pam.Mocks;
using Microsoft.VisualStudio.TestTools.UnitTesting;

namespace Gets.UnitTests.BusinessLogic.Pam
{
    /// <summary>
    /// This test class verify the correctness of the TestSequence class implementation.
    /// </summary>
    [TestClass]
    public class TestSequenceTest
    {
        /// <summary>
        /// An IProject object.
        /// </summary>
        private IProject targetProject;
        /// <summary>
        /// The same repository object is also cast to IProjectArtifactFactory and passed to the
        /// TestSequence constructor in the constructor tests.
        /// </summary>
        private IProjectRepository repository;

        /// <summary>
        /// Initializes the TestSequence object.
        /// </summary>
        [TestInitialize]
        public void SetUpProjectForTests()
        {
            // Each artifact type gets its own mock service instance, keyed by the concrete type,
            // in the dictionary handed to the repository.
            Dictionary<Type, IPamService> services = new Dictionary<Type, IPamService>();
            services.Add(typeof(Project), new PamServiceMock());
            services.Add(typeof(Group), new PamServiceMock());
            services.Add(typeof(TestCase), new PamServiceMock());
            services.Add(typeof(TestSequence), new PamServiceMock());
            services.Add(typeof(TestSequenceItem), new PamServiceMock());
            services.Add(typeof(TestSequenceReport), new PamServiceMock());
            services.Add(typeof(TestOutput), new PamServiceMock());

            this.repository = new ProjectRepository(services);
            this.targetProject = this.repository.AddProject("FirstProject") as Project;

            // Five distinct names give the rename tests an existing name to collide with, and
            // leave sequences other than the first empty for the reorder test.
            this.targetProject.AddTestSequence("Test sequence 1");
            this.targetProject.AddTestSequence("Test sequence 2");
            this.targetProject.AddTestSequence("Test sequence 3");
            this.targetProject.AddTestSequence("Test sequence 4");
            this.targetProject.AddTestSequence("Test sequence 5");

            this.targetProject.TestSequences.First().Comment = "Some comment";

            this.targetProject.AddGroup("Group 1");
            // Both test cases keep the status they were created with, which AddTestSequenceItem
            // accepts in the tests below; only the draft test switches the second one to Draft.
            this.targetProject.Groups.First().AddTestCase("Test case 1");
            this.targetProject.Groups.First().AddTestCase("Test case 2");
        }

        /// <summary>
        /// Verifies the correctness functionality of adding a new sequence item to the TestSequence object.
        /// </summary>
        [TestMethod]
        public void AddTestSequenceItemsTest()
        {
            foreach (ITestSequence sequence in this.targetProject.TestSequences)
            {
                Assert.IsNotNull(sequence.HostProject);

                // Adding the same test case 100 times to every sequence checks two things:
                // duplicates are accepted, and each new item is appended at the end. Before the
                // add at step n the count is n, and the new item sits at index n; for example, the
                // third add finds 2 items and lands at index 2.
                for (int sequenceItemIndexToExpect = 0; sequenceItemIndexToExpect < 100; sequenceItemIndexToExpect++)
                {
                    Assert.AreEqual(sequence.SequenceItems.Count(), sequenceItemIndexToExpect);
                    sequence.AddTestSequenceItem(this.targetProject.Groups.First().TestCases.First());
                    Assert.AreEqual(
                        "Test case 1",
                        sequence.SequenceItems.ToList()[sequenceItemIndexToExpect].RelatedProjectArtifact.Name,
                        "New sequence item name is not correct");
                    // The item must point back to the sequence it was added to; comparing names is
                    // enough here because all five sequence names are distinct.
                    Assert.AreEqual(
                        sequence.Name,
                        sequence.SequenceItems.ToList()[sequenceItemIndexToExpect].ParentTestSequence.Name,
                        "Parent test sequence not set up correctly");
                }
            }

            this.targetProject.TestSequences.First().Clear();
        }

        /// <summary>
        /// Verifies the correctness functionality of renaming the TestSequence object.
        /// </summary>
        [TestMethod]
        public void RenamingTestSequenceWithValidNameTest()
        {
            string newName = "New test sequence name for test";
            this.targetProject.TestSequences.First().Name = newName;

            // The new name must be readable straight away through the same First() lookup used to
            // set it.
            Assert.AreEqual(this.targetProject.TestSequences.First().Name, newName, "Rename operation failed");
        }

        /// <summary>
        /// Verifies the correctness functionality of renaming the TestSequence object.
        /// </summary>
        [TestMethod]
        [ExpectedException(typeof(PamException), "Test sequence name can't be empty")]
        public void RenamingTestSequenceWithEmptyNameTest()
        {
            // An empty name is expected to raise PamException. MSTest requires exactly this
            // exception type, and the attribute's string is only the message it reports when
            // nothing is thrown.
            this.targetProject.TestSequences.First().Name = string.Empty;
        }

        /// <summary>
        /// Verifies the correctness functionality of renaming the TestSequence object.
        /// </summary>
        [TestMethod]
        [ExpectedException(typeof(PamException), "Test sequence name should be unique")]
        public void RenamingTestSequenceWithDuplicatedNameTest()
        {
            // Giving the first sequence the second sequence's name must fail, so names are
            // expected to be unique within the project.
            this.targetProject.TestSequences.First().Name = "Test sequence 2";
        }

        /// <summary>
        /// Verifies the correctness functionality of reordering the TestSequenceItem in TestSequence object.
        /// </summary>
        [TestMethod]
        public void ReorderingSequenceItemsInsideTheSequenceTest()
        {
            this.targetProject.TestSequences.First().AddTestSequenceItem(this.targetProject.Groups.First().TestCases.First());
            ITestSequenceItem target = this.targetProject.TestSequences.First().AddTestSequenceItem(this.targetProject.Groups.First().TestCases.ToList()[1]);
            // The second item sits at index 1, so moving it to index 0 swaps the two items. The
            // order becomes Test case 2, Test case 1, the count stays 2, and the sequence is
            // expected to report that its children changed.
            this.targetProject.TestSequences.First().MoveSequenceItem(target.Index, 0);

            Assert.AreEqual(this.targetProject.TestSequences.First().SequenceItems.First().RelatedProjectArtifact.Name, "Test case 2");
            Assert.AreEqual(this.targetProject.TestSequences.First().SequenceItems.ToList()[1].RelatedProjectArtifact.Name, "Test case 1");
            Assert.IsTrue((this.targetProject.TestSequences.First() as TestSequence).ChildrenChanged);
            Assert.AreEqual(this.targetProject.TestSequences.First().SequenceItems.Count(), 2);
        }

        /// <summary>
        /// Verifies the correctness functionality of reordering the TestSequenceItem with wrong parameters add TestSequence object.
        /// </summary>
        [TestMethod]
        [ExpectedException(typeof(ArgumentOutOfRangeException), "Reorder operation faild")]
        public void ReorderingNotExistingSequenceItemTest()
        {
            ITestSequenceItem target = this.targetProject.TestSequences.First().AddTestSequenceItem(this.targetProject.Groups.First().TestCases.First());
            // The item belongs to the first sequence, but the move is asked of the second
            // sequence, which has no items, so moving to index 2 is expected to throw
            // ArgumentOutOfRangeException.
            this.targetProject.TestSequences.ToList()[1].MoveSequenceItem(target.Index, 2);
        }

        /// <summary>
        /// Verifies the correctness functionality of removing a sequence item from TestSequence objects.
        /// </summary>
        [TestMethod]
        public void RemovingGroupsFromTheGroupTest()
        {
            this.targetProject.TestSequences.First().AddTestSequenceItem(this.targetProject.Groups.First().TestCases.First());
            ITestSequenceItem target = this.targetProject.TestSequences.First().AddTestSequenceItem(this.targetProject.Groups.First().TestCases.ToList()[1]);

            // Remove is called on the item itself rather than on the sequence, yet the sequence's
            // count must drop from 2 to 1, so the item has to detach from its parent.
            target.Remove();

            Assert.AreEqual(this.targetProject.TestSequences.First().SequenceItems.Count(), 1);
        }

        /// <summary>
        /// Verifies the correctness functionality TestSequence throws exception on wrong parameter - host project.
        /// </summary>
        [TestMethod]
        [ExpectedException(typeof(ArgumentNullException), "An NULL factory parameter was specified")]
        [SuppressMessage("Microsoft.Usage", "CA1806:DoNotIgnoreMethodResults", MessageId = "Gets.BusinessLogic.Pam.TestSequence")]
        [SuppressMessage("Microsoft.Usage", "CA1806:DoNotIgnoreMethodResults", MessageId = "Gets.BusinessLogic.Pam.Implementation.TestSequence")]
        public void TestSequenceThrowsOnFactoryEmptyTest()
        {
            // Each constructor test passes exactly one null argument and expects
            // ArgumentNullException; here the project is null. The object is built only to trigger
            // the throw, so the analysis warning about an unused result is suppressed.
            new TestSequence((Project)null, new DestroyedState(), (IProjectArtifactFactory)this.repository);
        }

        /// <summary>
        /// Verifies the correctness functionality TestSequence throws exception on wrong parameter - content.
        /// </summary>
        [TestMethod]
        [ExpectedException(typeof(ArgumentNullException), "An NULL content parameter was specified")]
        [SuppressMessage("Microsoft.Usage", "CA1806:DoNotIgnoreMethodResults", MessageId = "Gets.BusinessLogic.Pam.TestSequence")]
        [SuppressMessage("Microsoft.Usage", "CA1806:DoNotIgnoreMethodResults", MessageId = "Gets.BusinessLogic.Pam.Implementation.TestSequence")]
        public void TestSequenceThrowsOnContentEmptyTest()
        {
            // Here only the state argument is null, while the project and the factory are valid.
            new TestSequence(this.targetProject as Project, (IState)null, (IProjectArtifactFactory)this.repository);
        }

        /// <summary>
        /// Verifies the correctness functionality TestSequence throws exception on wrong parameter - artifact factory.
        /// </summary>
        [TestMethod]
        [ExpectedException(typeof(ArgumentNullException), "An NULL host project parameter was specified")]
        [SuppressMessage("Microsoft.Usage", "CA1806:DoNotIgnoreMethodResults", MessageId = "Gets.BusinessLogic.Pam.TestSequence")]
        [SuppressMessage("Microsoft.Usage", "CA1806:DoNotIgnoreMethodResults", MessageId = "Gets.BusinessLogic.Pam.Implementation.TestSequence")]
        public void TestSequenceThrowsOnHostProjectEmptyTest()
        {
            // Here only the artifact factory is null, while the project and state are valid.
            new TestSequence(this.targetProject as Project, new DestroyedState(), (IProjectArtifactFactory)null);
        }

        /// <summary>
        /// Verifies the correctness functionality of TestSequence object throws exception on wrong parameter.
        /// </summary>
        [TestMethod]
        [ExpectedException(typeof(ArgumentNullException), "An empty sequence item was specified")]
        public void TestSequenceThrowsOnEmptyParameterTest()
        {
            // A null test case must be rejected with ArgumentNullException; the cast gives the
            // null argument the ITestCase type.
            this.targetProject.TestSequences.First().AddTestSequenceItem((ITestCase)null);
        }

        /// <summary>
        /// Verifies the correctness functionality of TestSequence object throws exception on Draft parameter.
        /// </summary>
        [TestMethod]
        [ExpectedException(typeof(PamException), "An sequence item with draft state was specified")]
        public void TestSequenceThrowsOnDraftItemAddingTest()
        {
            // Once the test case is switched to Draft, adding it is expected to fail with
            // PamException, so a sequence only takes test cases that are not in draft status.
            this.targetProject.Groups.First().TestCases.ToList()[1].Status = TestCaseStatus.Draft;
            this.targetProject.TestSequences.First().AddTestSequenceItem(this.targetProject.Groups.First().TestCases.ToList()[1]);
        }

        /// <summary>
        /// Verifies the correctness functionality getting the properties of the TestSequenceItem.
        /// </summary>
        [TestMethod]
        public void TestSequenceItemGetsPropertiesTest()
        {
            ITestSequenceItem testSequenceItem = this.targetProject.TestSequences.First().AddTestSequenceItem(this.targetProject.Groups.First().TestCases.First());
            // A new item is expected to have a full path, and IsSkipped must keep the value
            // written to it.
            Assert.IsNotNull(testSequenceItem.FullPath);
            testSequenceItem.IsSkipped = true;
            Assert.IsTrue(testSequenceItem.IsSkipped);
        }
    }
}
