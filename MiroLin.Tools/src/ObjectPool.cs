using System;
using System.Threading;

namespace MiroLin.Tools
{
    /// <summary>
    /// Thread-safe pool of reusable objects. Allocate takes a pooled object or creates one with the
    /// factory; Free puts it back while the pool holds fewer than its size, otherwise drops it.
    /// </summary>
    public class ObjectPool<T> where T : class
    {
        private readonly Func<T> _factory;
        private readonly T[] _items;

        public ObjectPool(Func<T> factory, int size)
        {
            _factory = factory;
            _items = new T[size];
        }

        public T Allocate()
        {
            for (var i = 0; i < _items.Length; i++)
            {
                var item = _items[i];
                if (item != null && Interlocked.CompareExchange(ref _items[i], null, item) == item)
                    return item;
            }
            return _factory();
        }

        public void Free(T obj)
        {
            for (var i = 0; i < _items.Length; i++)
            {
                if (_items[i] == null && Interlocked.CompareExchange(ref _items[i], obj, null) == null)
                    return;
            }
        }
    }
}
