/*
 * Adds AddRange and RemoveRange to ObservableCollection, so a bulk change raises one Reset
 * notification instead of one per item. Both methods set suspendCollectionChangeNotification while
 * they call the base InsertItem or RemoveItem, and the OnCollectionChanged override drops events
 * while that flag is set. A finally block then clears the flag and raises the Reset, even if the
 * loop throws.
 */
namespace Gets.Utils
{
  using System;
  using System.Collections.Generic;
  using System.Collections.ObjectModel;
  using System.Collections.Specialized;
  using System.Diagnostics.CodeAnalysis;

  /// <summary>
  /// The observable collection, which can be expanded by the range with single call of event <see cref="INotifyCollectionChanged.CollectionChanged"/>.
  /// </summary>
  /// <typeparam name="T">
  /// Collection item type.
  /// </typeparam>
  public class ObservableRangeCollection<T> : ObservableCollection<T>
  {
    #region Fields

    /// <summary>
    /// The flag determines that notification about collection changing must be suspended.
    /// </summary>
    private bool suspendCollectionChangeNotification;

    #endregion

    #region Constructors and Destructors

    /// <summary>
    /// Initializes a new instance of the <see cref="ObservableRangeCollection{T}"/> class.
    /// </summary>
    public ObservableRangeCollection()
    {
      this.suspendCollectionChangeNotification = false;
    }

    #endregion

    #region Public Methods and Operators

    /// <summary>
    /// Adds the elements of the specified collection to the end of the current collection.
    /// </summary>
    /// <param name="items">
    /// Collection, which contains elements for adding.
    /// </param>
    public void AddRange(IEnumerable<T> items)
    {
      if (items == null)
      {
        throw new ArgumentNullException("items");
      }

      // While this flag is set, per-item CollectionChanged events are dropped. Property-change
      // notifications for Count and the indexer are not overridden and still fire for each item.
      this.suspendCollectionChangeNotification = true;

      try
      {
        foreach (var i in items)
        {
          // Inserting at Count appends, which keeps the input order.
          this.InsertItem(this.Count, i);
        }
      }
      finally
      {
        this.suspendCollectionChangeNotification = false;
        var arg = new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Reset);
        // Raised even when items is empty or when enumeration throws partway; items added before
        // the throw stay in the collection.
        this.OnCollectionChanged(arg);
      }
    }

    /// <summary>
    /// Removes a range of elements from the current collection.
    /// </summary>
    /// <param name="index">
    /// The zero-based starting index of the range of elements to remove.
    /// </param>
    /// <param name="count">
    /// The number of elements to remove.
    /// </param>
    public void RemoveRange(int index, int count)
    {
      // Example: with 5 items, index 3 and count 3 leave only 2 items to remove, so this throws.
      if (this.Count - index < count)
      {
        throw new ArgumentException(Localization.strIncorrectParametersForRemoveRangeCall);
      }

      // A zero or negative count removes nothing and raises no Reset.
      if (count > 0)
      {
        this.suspendCollectionChangeNotification = true;

        try
        {
          for (var i = 0; i < count; i++)
          {
            // Removing at the same index each time works because every removal shifts the later
            // items down. For [a, b, c, d], index 1 and count 2 removes b and then c.
            this.RemoveItem(index);
          }
        }
        finally
        {
          this.suspendCollectionChangeNotification = false;
          var arg = new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Reset);
          this.OnCollectionChanged(arg);
        }
      }
    }

    #endregion

    #region Methods

    /// <summary>
    /// Fires the NotifyCollectionChanged event if <see cref="suspendCollectionChangeNotification" /> is false; 
    /// otherwise does nothing.
    /// </summary>
    /// <param name="e">
    /// Event data for the event.
    /// </param>
    protected override void OnCollectionChanged(NotifyCollectionChangedEventArgs e)
    {
      // Outside AddRange and RemoveRange the flag is false, so single-item changes notify as
      // usual.
      if (!this.suspendCollectionChangeNotification)
      {
        base.OnCollectionChanged(e);
      }
    }

    #endregion
  }
}
