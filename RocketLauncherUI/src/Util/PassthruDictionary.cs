using System.Collections.Generic;

namespace RocketLauncher.UI.Util
{
    /// <summary>
    /// Dictionary whose indexer passes a missing key through as the type's default value (null
    /// for strings) instead of throwing, so a lookup of a key the file lacks does not fail.
    /// </summary>
    public class PassthruDictionary<TKey, TValue>
    {
        private Dictionary<TKey, TValue> data = new Dictionary<TKey, TValue>();

        public TValue this[TKey key]
        {
            get
            {
                TValue value;
                data.TryGetValue(key, out value);
                return value;
            }
        }

        /// <summary>
        /// Like Dictionary.Add, a key already present throws.
        /// </summary>
        public void Add(TKey key, TValue value)
        {
            data.Add(key, value);
        }

        public void Clear()
        {
            data.Clear();
        }
    }
}
