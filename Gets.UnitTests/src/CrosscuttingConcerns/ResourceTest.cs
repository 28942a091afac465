/*
 * Exercises a resource lock that belongs to the thread that took it and counts nested
 * acquisitions. Release must come from the owning thread while the lock is held, and HasOwnership
 * is true only for the owner while acquisitions outnumber releases. Cross-thread cases start a
 * second thread that runs lockMethod, which locks and returns without releasing. The tests expect
 * the lock to stay held after that thread ends, so the main thread can neither release nor acquire
 * it. Tests that must prove Lock returned throw InvalidOperationException afterwards, which
 * ExpectedException turns into a pass.
 */
namespace Gets.UnitTests.CrosscuttingConcerns
{
    using System;
    using System.Threading;
    using Gets.CrosscuttingConcerns;
    using Gets.UnitTests.CrosscuttingConcerns.Mocks;
    using Microsoft.VisualStudio.TestTools.UnitTesting;

    /// <summary>
    /// Class to encapsulate the unit tests for the <see cref="Gets.CrosscuttingConcerns.Resource"/> class.
    /// </summary>
    [TestClass]
    public class ResourceTest
    {
        /// <summary>
        /// A timeout equal to -4 (not <see cref="System.Threading.Timeout.Infinite"/>).
        /// </summary>
        private const int InvalidTimeout = -4;

        /// <summary>
        /// A timeout to use in the tests where the thread is expected to hold the resource for a certain amount of time.
        /// </summary>
        private const int LockTimeout = 1000;

        /// <summary>
        /// Amount of time the mock keep hold of resources from other threads.
        /// </summary>
        private const int ResourceHoldTime = 100;

        /// <summary>
        /// Tests whether the <see cref="Resource.Release"/> method is called without calling <see cref="Resource.Lock"/> in advance.
        /// </summary>
        [TestMethod]
        [ExpectedException(typeof(InvalidOperationException), "The resource is not locked")]
        public void ReleaseThrowsIfResourceNotLockedTest()
        {
            // arrange
            IResource resource = new ResourceDescendantToTest();

            // act
            resource.Release();
        }

        /// <summary>
        /// Tests whether releasing the Resource from a thread different from the one that locked it throws.
        /// </summary>
        [TestMethod]
        [ExpectedException(typeof(InvalidOperationException), "The calling thread does not have the ownership")]
        public void ReleaseThrowsIfCallingThreadDoesNotHaveOwnershipTest()
        {
            // arrange
            IResource resource = new ResourceDescendantToTest();

            // this other thread locks the resources, which means the main thread from this test does not have ownership anymore
            ParameterizedThreadStart otherThreadMethod = lockMethod;
            // lockMethod locks and ends without releasing, so once this thread finishes, the
            // resource is still held under its ownership.
            var otherThread = new Thread(otherThreadMethod);
            otherThread.Start(resource);
            // Join guarantees the other thread's Lock has completed before the main thread acts;
            // without it the main thread could take the lock first and its Release would succeed.
            otherThread.Join();

            // act
            resource.Release();
        }

        /// <summary>
        /// Tests whether <see cref="Resource.HasOwnership"/> returns false if <see cref="Resource.Lock"/> was not called on the
        /// instance.
        /// </summary>
        [TestMethod]
        public void HasOwnershipReturnsFalseIfResourceNotLockedTest()
        {
            // arrange
            IResource resource = new ResourceDescendantToTest();

            // act

            // assert
            Assert.IsFalse(resource.HasOwnership, "The resource is not locked");
        }

        /// <summary>
        /// Tests whether <see cref="Resource.HasOwnership"/> dont assires succes when lock is performed in
        /// different thread.
        /// </summary>
        [TestMethod]
        public void HasOwnershipReturnsFalseIfCallingThreadDoesNotHaveOwnershipTest()
        {
            // arrange
            IResource resource = new ResourceDescendantToTest();

            // this other thread locks the resources, which means the main thread from this test does not have ownership anymore
            ParameterizedThreadStart otherThreadMethod = lockMethod;
            var otherThread = new Thread(otherThreadMethod);
            otherThread.Start(resource);
            // Waiting for the other thread ensures the lock is taken before HasOwnership is read,
            // so false here reflects ownership by another thread rather than an unlocked resource.
            otherThread.Join();

            // assert
            Assert.IsFalse(resource.HasOwnership, "The calling thread does not have the ownership");
        }

        /// <summary>
        /// Tests whether <see cref="Resource.HasOwnership"/> returns true if the resource has been locked by the calling thread.
        /// </summary>
        [TestMethod]
        public void HasOwnershipReturnsTrueIfResourceLockedByCallingThreadTest()
        {
            // arrange
            IResource resource = new ResourceDescendantToTest();
            // A single Lock from the test thread brings the acquisition count to 1, which is
            // enough for HasOwnership to report true.
            resource.Lock();

            // assert
            Assert.IsTrue(resource.HasOwnership, "The resource is locked by the calling thread");
        }

        /// <summary>
        /// Tests the argument validation of the <see cref="Resource.Lock(Int32)"/> method.
        /// </summary>
        [TestMethod]
        [ExpectedException(typeof(ArgumentOutOfRangeException), "The specified timeout is negative and not equal to the Timeout.Infinite")]
        public void LockInt32ThrowsIfTimeoutNegativeNotInfiniteTest()
        {
            // arrange
            IResource resource = new ResourceDescendantToTest();

            // act
            resource.Lock(InvalidTimeout);
        }

        /// <summary>
        /// Tests whether the Resource.Lock(Int32) method fails when no locking is possible (called from two different threads)
        /// </summary>
        [TestMethod]
        public void LockInt32ReturnsFalseIfTimeoutElapsesTest()
        {
            // arrange
            IResource resource = new ResourceDescendantToTest();

            // this other thread locks the resources so the timeout mechanism needs to kick in for the main thread
            ParameterizedThreadStart otherThreadMethod = lockMethod;
            var otherThread = new Thread(otherThreadMethod);
            otherThread.Start(resource);
            // After the join the lock belongs to a finished thread that never releases it, so
            // Lock(LockTimeout) waits the full 1000 ms and then returns false; this test takes
            // about a second.
            otherThread.Join();

            // act
            bool actual = resource.Lock(LockTimeout);

            // assert
            Assert.IsFalse(actual, "The resource is locked by a different thread");
        }

        /// <summary>
        /// Tests whether <see cref="Resource.Lock(Int32)"/> returns <see langword="true"/> when <see cref="Resource"/> is released before the timeout elapsed.
        /// </summary>
        [TestMethod]
        public void LockInt32ReturnsTrueIfResourceReleasedBeforeTimeoutElapsesTest()
        {
            // arrange
            IResource resource = new ResourceDescendantToTest();

            // this other thread locks the resources for a short time
            ParameterizedThreadStart otherThreadMethod = (obj) =>
                {
                    // The resource arrives as the thread-start argument; the other thread takes
                    // it, holds it briefly and releases it, so the main thread's waiting Lock can
                    // succeed.
                    IResource resourceArg = obj as IResource;
                    resourceArg.Lock();
                    // Holding for ResourceHoldTime (100 ms) stays well inside LockTimeout (1000
                    // ms), so the main thread's wait ends with the lock acquired; if the main
                    // thread wins the race instead, its Lock returns true at once.
                    Thread.Sleep(ResourceHoldTime);
                    resourceArg.Release();
                };
            var otherThread = new Thread(otherThreadMethod);
            // No Join here: the main thread is meant to be waiting in Lock while the other thread
            // still holds the resource.
            otherThread.Start(resource);

            // act
            bool actual = resource.Lock(LockTimeout);

            // assert
            Assert.IsTrue(actual, "The resource was released sooner");
        }

        /// <summary>
        /// Tests whether <see cref="Resource.Lock()"/> returns when the resource is released.
        /// </summary>
        [TestMethod]
        [ExpectedException(typeof(InvalidOperationException), "The lock was released")]
        public void LockReturnsAfterResourceReleasedTest()
        {
            // arrange
            IResource resource = new ResourceDescendantToTest();

            // this other thread locks the resources for a short time
            ParameterizedThreadStart otherThreadMethod = (obj) =>
                {
                    IResource resourceArg = obj as IResource;
                    // Same hold-and-release pattern as the previous test, but the main thread
                    // calls Lock() with no timeout, so it waits until the other thread's Release.
                    resourceArg.Lock();
                    Thread.Sleep(ResourceHoldTime);
                    resourceArg.Release();
                };
            var otherThread = new Thread(otherThreadMethod);
            otherThread.Start(resource);

            // act
            resource.Lock();
            // Reached only after Lock() has returned; throwing the type named in ExpectedException
            // turns that into a pass, while a Lock that never returned would hang the test.
            throw new InvalidOperationException();
        }

        /// <summary>
        /// Tests the behavior of the Resource.Lock(Int32) method when called successively (possibly within the same thread)
        /// </summary>
        [TestMethod]
        public void LockInt32DoesNotBlockUponSubsequentCallsTest()
        {
            // arrange
            IResource resource = new ResourceDescendantToTest();

            // act
            resource.Lock();
            // A zero timeout allows no waiting, so true can only come from the calling thread
            // already owning the resource; the owner's second acquisition succeeds at once and
            // raises the count to 2.
            bool actual = resource.Lock(0);

            // assert
            Assert.IsTrue(actual, "The resource is locked by the current thread");
        }

        /// <summary>
        /// Tests the behavior of the Resource.Lock() method when called successively  (possibly within the same thread)
        /// </summary>
        [TestMethod]
        [ExpectedException(typeof(InvalidOperationException), "The resource is locked by the current thread")]
        public void LockDoesNotBlockUponSubsequentCallsTest()
        {
            // arrange
            IResource resource = new ResourceDescendantToTest();

            // act
            resource.Lock();
            // A second untimed Lock from the owning thread must return at once instead of waiting
            // on itself; reaching the throw that follows is the proof.
            resource.Lock();
            throw new InvalidOperationException();
        }

        /// <summary>
        /// Tests the behavior of <see cref="Resource.HasOwnership"/> when the number of calls
        /// to <see cref="Resource.Lock()" /> exceeds the number to
        /// <see cref="Resource.Release" />.
        /// </summary>
        [TestMethod]
        public void HasOwnershipReturnsTrueIfNumberOfLocksGreaterThanNumberOfReleasesTest()
        {
            // arrange
            IResource resource = new ResourceDescendantToTest();

            // act
            resource.Lock();
            // Four acquisitions and two releases leave a count of 4 - 2 = 2, still above zero, so
            // the thread keeps ownership.
            resource.Lock();
            resource.Lock();
            resource.Lock();
            resource.Release();
            resource.Release();

            // assert
            Assert.IsTrue(resource.HasOwnership, "The number of calls to Lock is greater than the number of calls to Release");
        }

        /// <summary>
        /// Tests the behavior of <see cref="Resource.HasOwnership"/> when the number of calls
        /// to <see cref="Resource.Lock()" /> equals the number to
        /// <see cref="Resource.Release" />.
        /// </summary>
        [TestMethod]
        public void HasOwnershipReturnsFalseIfNumberOfLocksEqualToNumberOfReleasesTest()
        {
            // arrange
            IResource resource = new ResourceDescendantToTest();

            // act
            resource.Lock();
            // Five acquisitions balanced by five releases bring the count back to 0; ownership
            // ends only with the last Release, not the first.
            resource.Lock();
            resource.Lock();
            resource.Lock();
            resource.Lock();
            resource.Release();
            resource.Release();
            resource.Release();
            resource.Release();
            // With one fewer Release the count would still be 1 and HasOwnership would stay true.
            resource.Release();

            // assert
            Assert.IsFalse(resource.HasOwnership, "The number of calls to Lock is equal to the number of calls to Release");
        }

        /// <summary>
        /// Locks the object passed in argument
        /// </summary>
        /// <param name="obj">The object to lock</param>
        private static void lockMethod(object obj)
        {
            (obj as IResource).Lock();
        }
    }
}
