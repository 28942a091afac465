/*
 * Reentrant lock over a private Monitor object. It also counts how deeply the owning thread has
 * nested, so that HasOwnership can tell whether the current thread holds the lock. Each successful
 * Lock must be matched by one Release on the same thread.
 */
namespace ModbusSolution.CrosscuttingConcerns
{
   using System.Threading;

   using Gets.CrosscuttingConcerns;

   public class ThreadResource : IResource
   {
      #region Constants and Fields

      private const string infiniteString = "Infinite";

      private const string millisecondsString = "ms";

      private object syncRoot;

      private volatile int lockCount;

      private volatile int owningThreadId; // Thread with lock on syncObject

      #endregion

      #region Constructors and Destructors

      public ThreadResource()
      {
         this.syncRoot = new object();
         this.lockCount = 0;
         this.owningThreadId = 0;
      }

      #endregion

      #region Properties

      public bool HasOwnership
      {
         get
         {
            // The owner id is not cleared on release; the lockCount test stops a leftover id from
            // reporting ownership. For example, two Locks give a count of 2, and after two
            // Releases the count is 0, so this returns false although the id still matches.
            return (this.lockCount > 0) && (this.owningThreadId == Thread.CurrentThread.ManagedThreadId);
         }
      }

      #endregion

      #region Public Methods

      public void Lock()
      {
         this.Lock(-1);
      }

      /// <summary>
      /// Releases the lock on an object. 
      /// </summary>
      public void Release()
      {
         lockCount--;
         Monitor.Exit(this.syncRoot);
      }
      #endregion

      #region Implemented Interfaces

      #region IResource

      /// <summary>
      /// A timeout of -1 waits forever and 0 tries only once; a false result changes nothing. The
      /// count and the owner id are written only while the monitor is held.
      /// </summary>
      public bool Lock(int millisecondsTimeout)
      {
         bool ret = Monitor.TryEnter(this.syncRoot, millisecondsTimeout);

         if (ret == true)
         {
            if (this.lockCount == 0)
            {
               this.owningThreadId = Thread.CurrentThread.ManagedThreadId;
            }
            this.lockCount++;
         }

         return ret;
      }
      #endregion

      #endregion
   }
}
