/*
 * Stands in for a test sequence in unit tests, holding its items in a list and registering most
 * calls with the inherited logger. The parameterless constructor chains to the count constructor,
 * then seeds three items whose test cases differ by skip flag and status, and gives the sequence a
 * new host project. Add, Clear and AddDraftItem change the list in ways tests can rely on, while
 * MoveSequenceItem only checks its indices and records the call without reordering.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Gets.BusinessLogic.Pam;
namespace Gets.UnitTests.BusinessLogic.ApplicationLogic.Mocks
{
    internal class TestSequenceMock : ProjectArtifactMock, ITestSequence
    {
        public IProject HostProject
        {
            get
            {
                registerCall("get_HostProject");
                var __returnStatement = this.hostProject;
                System.Diagnostics.Contracts.Contract.Ensures(__returnStatement != null);
                return __returnStatement;
            }
            set
            {
                registerCall("set_HostProject");
                this.hostProject = value;
            }
        }

        /// <summary>
        /// The count the parameterless constructor passes to the Int32 constructor, which only
        /// validates and stores it.
        /// </summary>
        public const Int32 ItemsCountDefault = 8;

        /// <summary>
        /// Create mock test sequence with predefined items.
        /// </summary>
        /// <param name="items">predefined items</param>
        public TestSequenceMock(params TestSequenceItemMock[] items)
        {
            // AddRange throws ArgumentNullException if the array itself is null; each passed item
            // is then pointed back at this sequence so its parent is set.
            this.items.AddRange(items);
            items.ToList().ForEach(i => i.ParentTestSequence = this);
        }

        /// <summary>
        /// The field initializers run first, then the Int32 constructor stores 8, then this body
        /// appends an unskipped item, a skipped item and an unskipped item whose test case is
        /// Correct, giving three items.
        /// </summary>
        public TestSequenceMock() : this(ItemsCountDefault)
        {
            
            items.Add(new TestSequenceItemMock
                          {
                              ParentTestSequence = this,
                              RelatedProjectArtifact = new TestCaseMock(),
                              IsSkipped = false
                          });
            items.Add(new TestSequenceItemMock
                          {
                              ParentTestSequence = this,
                              RelatedProjectArtifact = new TestCaseMock(),
                              IsSkipped = true
                          });

            items.Add(new TestSequenceItemMock
                          {
                              ParentTestSequence = this,
                              RelatedProjectArtifact = new TestCaseMock() { Status = TestCaseStatus.Correct },
                              IsSkipped = false
                          });

            hostProject = new ProjectMock();
        }

        public TestSequenceMock(Int32 itemsCount)
        {
            // Rejects negative counts; zero is accepted.
            if (itemsCount < 0)
            {
                throw new ArgumentOutOfRangeException("itemsCount", "Items count is negative");
            }

            this.itemsCount = itemsCount;
        }

        #region ITestSequence Members
        List<ITestSequenceItem> items = new List<ITestSequenceItem>();
        IProject hostProject = new ProjectMock();
        /// <summary>
        /// Explicit implementation returning the live list; every read registers get_SequenceItems.
        /// </summary>
        IEnumerable<ITestSequenceItem> ITestSequence.SequenceItems
        {
            get 
            {
                registerCall("get_SequenceItems");
                var __returnStatement = this.items;
                System.Diagnostics.Contracts.Contract.Ensures(__returnStatement != null);
                return __returnStatement; 
            }
        }
        /// <summary>
        /// The argument is only checked for null; the new item gets this sequence as parent, is
        /// appended at the end and returned.
        /// </summary>
        public ITestSequenceItem AddTestSequenceItem(ITestCase artifactDescription)
        {
            System.Diagnostics.Contracts.Contract.Requires<ArgumentNullException>((artifactDescription != null), "testCase");
            registerCall("AddTestSequenceItem");

            var testSequenceItem = new TestSequenceItemMock
                                       {ParentTestSequence = this, RelatedProjectArtifact = artifactDescription};
            testSequenceItem.ParentTestSequence = this;

            items.Add(testSequenceItem);

            var __returnStatement = testSequenceItem;
            System.Diagnostics.Contracts.Contract.Ensures(__returnStatement != null);
            return __returnStatement;
        }

        /// <summary>
        /// Both indices must lie between 0 and count minus one, so with the three default items 0,
        /// 1 and 2 pass and 3 fails; each bound check reads SequenceItems and so registers
        /// get_SequenceItems too. The list order is left unchanged.
        /// </summary>
        public void MoveSequenceItem(Int32 oldIndex, Int32 newIndex)
        {
            System.Diagnostics.Contracts.Contract.Requires<ArgumentOutOfRangeException>((oldIndex >= 0
        && oldIndex < ((ITestSequence)this).SequenceItems.Count()));
            System.Diagnostics.Contracts.Contract.Requires<ArgumentOutOfRangeException>((newIndex >= 0
        && newIndex < ((ITestSequence)this).SequenceItems.Count()));
            registerCall("MoveSequenceItem");
        }
        #endregion

        #region ITestSequence Members


        /// <summary>
        /// After Clear the sequence still holds one skipped item, so its count is 1, not 0.
        /// </summary>
        public void Clear()
        {
            registerCall("Clear");
            items.Clear();
            items.Add(new TestSequenceItemMock
            {
                ParentTestSequence = this,
                RelatedProjectArtifact = new TestCaseMock(),
                IsSkipped = true
            });
        }

        /// <summary>
        /// Does not register a call; it replaces every item with a single one whose test case has
        /// Draft status and whose skip flag is left at its default.
        /// </summary>
        public void AddDraftItem()
        {
            items.Clear();
            items.Add(new TestSequenceItemMock
            {
                ParentTestSequence = this,
                RelatedProjectArtifact = new TestCaseMock() { Status = TestCaseStatus.Draft }
            });
        }

        #endregion
        private Int32 itemsCount;
    }
}
