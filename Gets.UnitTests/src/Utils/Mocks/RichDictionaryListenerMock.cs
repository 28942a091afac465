/*
 * Records whether a RichDictionary told its listener of an addition, a change or a removal.
 */
namespace Gets.UnitTests.Utils.Mocks
{
    using Gets.Utils;

    /// <summary>
    /// A listener that notes which notifications came.
    /// </summary>
    public class RichDictionaryListenerMock<TKey, TValue> : IRichDictionaryListener<TKey, TValue>
    {
        public bool AddedCalls { get; private set; }

        public bool ChangedCalls { get; private set; }

        public bool RemovedCalls { get; private set; }

        public void Adding(TKey key, TValue value) { }

        public void Added(TKey key, TValue value) { AddedCalls = true; }

        public void Removing(TKey key) { }

        public void Removed(TKey key) { RemovedCalls = true; }

        public void Changing(TKey key, TValue value) { }

        public void Changed(TKey key, TValue value) { ChangedCalls = true; }
    }
}
