/*
 * Stands in for one entry of a test sequence. It points to its parent sequence and a test case,
 * carries a skip flag, and registers each property access under its own name. Index is computed
 * from the parent sequence's SequenceItems, so the parent must be set, and must contain this item,
 * for a meaningful position.
 */
namespace Gets.UnitTests.BusinessLogic.ApplicationLogic.Mocks
{
    using System;
    using System.Linq;
    using Gets.BusinessLogic.Pam;

    /// <summary>
    /// <para>Represents a test step mock. </para>   
    /// </summary>
    internal class TestSequenceItemMock : ProjectArtifactMock, ITestSequenceItem
    {
        /// <summary>
        /// The TestCase.
        /// </summary>
        private ITestCase testCaseMock = new TestCaseMock();

        /// <summary>
        /// The <see cref="ITestSequence"/> that holds this instance.
        /// </summary>
        private ITestSequence ts;

        /// <summary>
        /// True if the TestCase has been never navigated to.
        /// </summary>
        private bool isSkipped = false;

        /// <summary>
        /// Gets the <see cref="ITestSequence"/> in which this <see cref="ITestSequenceItem"/> resides.
        /// </summary>
        /// <value>The host Project.</value>
        public ITestSequence ParentTestSequence
        {
            get
            {
                // The call is registered as get_HostTestSequence, not under the property name, so
                // call checks must use that string.
                this.registerCall("get_HostTestSequence");
                return this.ts;
            }

            set
            {
                this.registerCall("set_HostTestSequence");
                this.ts = value;
            }
        }

        /// <summary>
        /// Gets or sets if this TestCase has to be executed 
        /// or skipped.
        /// </summary>
        /// <value>The value indicating that this <see cref="TestSequenceItem"/> is 
        /// not yet navigated.</value>
        public bool IsSkipped
        {
            get
            {
                this.registerCall("get_IsSkipped");
                return this.isSkipped;
            }

            set
            {
                // The value is stored before the call is registered.
                this.isSkipped = value;
                this.registerCall("set_IsSkipped");
            }
        }

        /// <summary>
        /// Gets or sets the test case.
        /// </summary>
        /// <value>The test case.</value>
        public ITestCase RelatedProjectArtifact
        {
            get
            {
                this.registerCall("get_RelatedProjectArtifact");
                return this.testCaseMock;
            }

            set
            {
                this.registerCall("set_RelatedProjectArtifact");
                this.testCaseMock = value;
            }
        }

        /// <summary>
        /// Gets the index of this <see cref="ITestSequenceItem"/> inside the <see cref="ITestSequence"/>.
        /// </summary>
        public int Index
        {
            get 
            {
                // The items are copied into a list and searched with IndexOf, which uses Equals.
                // For an item third in the sequence this gives 2, and for an item not in it, -1.
                // Reading this while ParentTestSequence is null throws NullReferenceException.
                return this.ts.SequenceItems.ToList().IndexOf(this);
            }
        }
    }
}
