/*
 * A hand-written IResource double that counts calls to HasOwnership, Lock and Release, keeps the
 * last Lock timeout, and returns values the test sets. Both Lock overloads mark ownership as held,
 * which lets Release's precondition pass afterward. Without an earlier Lock, Release succeeds only
 * if HasOwnershipToRet was set to true.
 */
namespace Gets.UnitTests.CrosscuttingConcerns.Mocks
{
    using System;
    using System.Threading;
    using System.Diagnostics.Contracts;
    using Gets.CrosscuttingConcerns;

    /// <summary>
    /// Provides an testable interface for <see cref="IResource"/> interface.
    /// </summary>
    /// <remarks>
    /// Instance of this class repreasents a mock object 
    /// that is a resource. Use <see cref="ResourceMock"/> class within unit tests.
    /// </remarks>
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1812:AvoidUninstantiatedInternalClasses")]
    internal class ResourceMock : IResource
    {
        public ResourceMock() { }

        /// <summary> Gets or sets a value that indicates a nuber of calls to the Has Ownership getter.</summary>
        public int HasOwnershipCallCounter { get; set; }
        /// <summary> Gets or sets a value that indicates
        /// the value to be return by the Has Ownership getter.</summary>
        public bool HasOwnershipToRet { get; set; }
        /// <summary> Gets or sets a value that indicates a number of calls the Lock method.</summary>
        public int LockCallCounter { get; set; }
        /// <summary> Gets or sets a value that indicates a Timeout passed to the Lock method.</summary>
        public int LockTimeoutWasSet { get; set; }
        /// <summary> Gets or sets a value that indicates the value
        /// to be returned by Lock method.</summary>
        public bool LockToRet { get; set; }
        /// <summary> Gets or sets a value that indicates a number of calls of the Release method.</summary>
        public int ReleaseCallCounter { get; set; }

        /// <summary>
        /// Explicit implementation, so it can only be reached through an IResource reference. Every
        /// read adds one to HasOwnershipCallCounter.
        /// </summary>
        bool IResource.HasOwnership
        {
            get 
            {
                this.HasOwnershipCallCounter++;
                return this.HasOwnershipToRet;
            }
        }

        bool IResource.Lock(int millisecondsTimeout)
        {
            // Timeout.Infinite is -1, so values of 0 and above, or -1, pass. A value such as -5
            // raises ArgumentOutOfRangeException before any counter changes.
            Contract.Requires<ArgumentOutOfRangeException>(millisecondsTimeout >= 0 || 
                millisecondsTimeout == Timeout.Infinite);

            this.LockCallCounter += 1;
            this.LockTimeoutWasSet = millisecondsTimeout;
            // Ownership is set even when LockToRet is false.
            this.HasOwnershipToRet = true;

            return this.LockToRet;
        }

        void IResource.Lock()
        {
            this.LockCallCounter++;
            this.HasOwnershipToRet = true;
        }

        void IResource.Release()
        {
            // The cast is needed because HasOwnership is implemented explicitly. This check reads
            // the getter itself, so each Release also adds one to HasOwnershipCallCounter.
            Contract.Requires<InvalidOperationException>(((IResource)this).HasOwnership);
            this.ReleaseCallCounter++;
        }
    }
}
