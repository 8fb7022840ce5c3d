using System.Collections.Concurrent;
using System.Collections.Generic;

namespace MiroLin.Tools
{
    /// <summary>
    /// Named process-wide cache ("Class#field"); a ConcurrentDictionary, so every access is thread safe.
    /// </summary>
    public class SimpleCache<TKey, TValue> : ConcurrentDictionary<TKey, TValue>
    {
        public string Name { get; }

        public SimpleCache(string name, bool isThreadSafe = false, bool useLockOnGet = false)
        {
            Name = name;
        }

        public IDictionary<TKey, TValue> AsDictionary() => this;
    }
}
