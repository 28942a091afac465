/*
 * Declares a lock with blocking or timed acquisition, release, and a check of whether the calling
 * thread holds it.
 */
using System.Threading;

namespace Gets.CrosscuttingConcerns
{
  /// <summary>
  /// Provides a common interface to synchronize thread access to a resource or critical section.
  /// </summary>
  public interface IResource
  {
    bool HasOwnership { get; }
    bool Lock(int millisecondsTimeout);
    void Lock();
    void Release();
  }
}
