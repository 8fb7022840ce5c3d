/*
 * Session storage that has no session behind it and implements the per-request, transient, MVC and
 * generic storage interfaces at once. It reports itself as writable, empty and synchronized, and
 * it tracks no objects.
 */
using System;
using System.Collections;
using System.Linq;

namespace MiroLin.BL.WindsorTools
{
	public class FakeSessionStorage : IMvcSessionStorage, IPerReqGenericSessionStorage, IGenericSessionStore, ICollection, IEnumerable, ITransientGenericSessionStorage
	{
		public bool IsReadOnly => false;

		public static IEnumerable GetTrackedObjects()
		{
			return Enumerable.Empty<object>();
		}
		
		/// <summary>
		/// A new object is returned on every read, so two lock statements on SyncRoot lock
		/// different objects and do not block each other.
		/// </summary>
		public object SyncRoot => new object();

        /// <summary>
        /// Reads and writes through the string indexer go to Get and Set.
        /// </summary>
        public object this[string name] { get => this.Get(name); set => this.Set(name, value); }

        public void Set(string key, object val)
		{
			throw new NotImplementedException();
		}

		public void Set<T>(string key, T val)
		{
			throw new NotImplementedException();
		}

		public object Get(string key)
		{
			throw new NotImplementedException();
		}

		public T Get<T>(string key)
		{
			throw new NotImplementedException();
		}

		public void Remove(string key)
		{
			throw new NotImplementedException();
		}

        public void Clear()
		{
			throw new NotImplementedException();
		}

        /// <summary>
        /// Count is fixed at 0, so any caller that looks at the size sees an empty store.
        /// </summary>
        public int Count => 0;

        public void CopyTo(Array array, int index)
		{
			throw new NotImplementedException();
		}

        public bool IsSynchronized => true;

        public IEnumerator GetEnumerator()
		{
			throw new NotImplementedException();
		}
	}
}
