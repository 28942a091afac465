/*
 * Wraps a private Monitor in a re-entrant lock that records which thread holds it and how deeply,
 * logging every acquisition, release and timed-out attempt through the injected ILogger. The same
 * thread must pair Lock with Release. Each successful Lock raises the count; each Release lowers
 * it and exits the monitor once, so the monitor is freed only when the count returns to zero.
 */
using System;
using System.Diagnostics.Contracts;
using System.Threading;

namespace Gets.CrosscuttingConcerns
{
  /// <summary>
  /// Contains a lock (critical section) object to synchronize thread access
  /// to a resource or critical section.
  /// </summary>
  public class Resource : IResource
  {
    private const string infiniteString = "Infinite";
    private const string millisecondsString = "ms";

    private object syncRoot;
    /// <summary>
    /// Recursion depth of the holding thread, changed only while the monitor is held; it is
    /// volatile so that HasOwnership called on other threads reads a current value.
    /// </summary>
    private volatile int lockCount;
    private volatile int owningThreadId;

    /// <summary>
    /// Initializes a new instance of the <see cref="Resource"/> class.
    /// </summary>
    /// <param name="logger">A logger to logging information about resource.</param>
    public Resource(ILogger logger)
    {
      Contract.Requires<ArgumentNullException>(logger != null);

      this.Logger = logger;
      this.syncRoot = new object();
      this.lockCount = 0;
      this.owningThreadId = 0;
    }

    /// <summary>
    /// Gets a value indicating whether this <see cref="IResource"/> has own the lock.
    /// </summary>
    public bool HasOwnership
    {
      get
      {
        // Both conditions are needed because owningThreadId is not cleared on a full release.
        // Example: thread 5 locks twice (count 2) and releases twice (count 0); HasOwnership is
        // then false even on thread 5.
        return this.lockCount > 0 && this.owningThreadId == Thread.CurrentThread.ManagedThreadId;
      }
    }

    /// <summary>
    /// Gets a logger to be able to logging information about resource.
    /// </summary>
    protected ILogger Logger { get; private set; }

    /// <summary>
    /// Blocks the current thread until it can enter the lock.
    /// </summary>
    public void Lock()
    {
      // Waits with no limit, so the overload always returns true here and its result is dropped.
      this.Lock(Timeout.Infinite);
    }

    /// <summary>
    /// Releases the lock object.
    /// </summary>
    /// <exception cref="InvalidOperationException">Current thread is not a owner.</exception>
    public void Release()
    {
      Contract.Requires<InvalidOperationException>(this.HasOwnership, Localization.strCurrentThreadDoesNotHaveResourceOwnership);

      // The count drops before Monitor.Exit so that it changes while this thread still holds the
      // monitor.
      this.lockCount--;
      Monitor.Exit(this.syncRoot);

      Logger.Debug(Localization.strResourceIsReleased, Thread.CurrentThread.ManagedThreadId, lockCount);
    }

    /// <summary>
    /// Attempts, for the specified number of milliseconds, to enter the lock.
    /// </summary>
    /// <param name="millisecondsTimeout">The number of milliseconds to wait for the lock.</param>
    /// <returns><c>true</c> if the current thread successfully enters the lock; otherwise, <c>false</c>.</returns>
#pragma warning disable 1573
    /// <exception cref="ArgumentOutOfRangeException"><paramref name="millisecondsTimeout"/> is a negative number other than -1, which represents an infinite time-out.</exception>
#pragma warning restore 1573
    public bool Lock(int millisecondsTimeout)
    {
      Contract.Requires<ArgumentOutOfRangeException>(millisecondsTimeout >= 0 || millisecondsTimeout == Timeout.Infinite, Localization.strTimeoutNegativeAndNotEqualToInfinite);

      bool result = Monitor.TryEnter(this.syncRoot, millisecondsTimeout);

      string getTimeString = string.Empty;
      // The wait is rendered only for the log text. Example: 500 becomes "500ms" and -1 becomes
      // "Infinite".
      if (millisecondsTimeout == Timeout.Infinite)
      {
        getTimeString = infiniteString;
      }
      else
      {
        getTimeString = millisecondsTimeout + millisecondsString;
      }

      if (result)
      {
        // Only the first entry records the owner; nested entries by the same thread skip this and
        // only deepen the count.
        if (lockCount == 0)
        {
          owningThreadId = Thread.CurrentThread.ManagedThreadId;
        }
        lockCount = lockCount + 1;

        Logger.Debug(Localization.strResourceIsLocked, Thread.CurrentThread.ManagedThreadId, getTimeString, lockCount);
      }
      else
      {
        // On timeout no state changes; the log reports the thread that last took ownership and the
        // current depth.
        Logger.Debug(Localization.strResourceLockIsFailed, Thread.CurrentThread.ManagedThreadId, getTimeString, owningThreadId, lockCount);
      }

      return result;
    }
  }
}
