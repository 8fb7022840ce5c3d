/*
 * Keeps per-session key/value data in a static cache keyed by session id, with one
 * ConcurrentDictionary per session. An instance is only a view bound to one id, so instances
 * created with the same id share the same dictionary, and the data outlives the instances. Set
 * creates a session's dictionary on demand. Count, Get, Remove and GetEnumerator leave a missing
 * session absent, and Clear drops the session. GetTrackedObjects scans every session at once.
 */
using System;
using System.Collections;
using System.Collections.Concurrent;
using System.Collections.Generic;
using MiroLin.BL.WindsorTools;
using MiroLin.Tools;

namespace MiroLin.Web
{
    public class InMemorySessionStorage : IMvcSessionStorage
    {
        /// <summary>
        /// Shared by all instances. The outer key is the session id and the inner key is the item
        /// name.
        /// </summary>
        private static readonly SimpleCache<string, ConcurrentDictionary<string, object>> _allSessionsData = new SimpleCache<string, ConcurrentDictionary<string, object>>(nameof(InMemorySessionStorage) + "#_" + nameof(_allSessionsData), true);

        private readonly string _currentSessionId;

        private readonly bool _isSessionRequired;

        public bool IsReadOnly
        {
            get
            {
                return false;
            }
        }

        public object SyncRoot
        {
            get
            {
                // Reading SyncRoot creates an empty session entry if none exists. Callers locking
                // on it then hold the same dictionary that a later Set updates in place.
                return _allSessionsData.GetOrAdd(_currentSessionId, new ConcurrentDictionary<string, object>());
            }
        }

        public int Count
        {
            get
            {
                if (!_allSessionsData.TryGetValue(_currentSessionId, out ConcurrentDictionary<string, object> ses))
                {
                    return 0;
                }

                return ses.Count;
            }
        }

        public bool IsSynchronized
        {
            get
            {
                return true;
            }
        }
        
        /// <summary>
        /// Rejects null or empty ids, so every instance is bound to a non-empty key in the shared
        /// cache.
        /// </summary>
        public InMemorySessionStorage(string currentSessionId, bool isSessionRequired)
        {
            if (string.IsNullOrEmpty(currentSessionId))
            {
                throw new ArgumentException("sessionid is absent", nameof(currentSessionId));
            }
            _currentSessionId = currentSessionId;
            _isSessionRequired = isSessionRequired;
        }

        /// <summary>
        /// Yields the key/value pairs from all sessions whose key is listed in
        /// CustomPerWebSessionLifestyleManager.SesionBasedTypes. Because this is an iterator, the
        /// lock on the shared cache is taken on the first MoveNext. It is held until enumeration
        /// ends or the enumerator is disposed.
        /// </summary>
        public static IEnumerable GetTrackedObjects()
        {
			lock (_allSessionsData)
			{
				foreach (var entry in _allSessionsData)
				{
					foreach (var d in entry.Value)
					{
						if (CustomPerWebSessionLifestyleManager.SesionBasedTypes.ContainsKey(d.Key))
						{
							yield return d;
						}
					}
				}
			}
		}

		public object this[string name]
        {
            get
            {
                return Get(name);
            }
            set
            {
                Set(name, value);
            }
        }

        #region Modification methods
        public void Set(string key, object val)
        {
            ReadWriteCheck();

            // If the session is absent, a new dictionary seeded with this one entry is added.
            // Otherwise the existing dictionary is updated in place and returned, so earlier
            // references to it stay valid.
            _allSessionsData.AddOrUpdate(_currentSessionId, 
                _ => new ConcurrentDictionary<string, object>{ [key] = val},
                (_, previousSession) => {
                    previousSession.AddOrUpdate(key, val, (__, ___)=> val);
                    return previousSession;
            });
        }

        public void Set<T>(string key, T val)
        {
            Set(key, (object)val);
        }

        #endregion
        #region Query methods
        public object Get(string key)
        {
            ReadWriteCheck();
            // Returns null when either the session or the key is missing, and the session is not
            // created.
            return _allSessionsData.TryGetValue(_currentSessionId, out var ses) && ses.TryGetValue(key, out object result)
                ? result
                : null;
        }

        public T Get<T>(string key)
        {
            // Casts directly. A missing key gives null, which throws for a value type T and yields
            // null for a reference type.
            return (T)Get(key);
        }
        #endregion
        #region Remove methods

        public void Remove(string key)
        {
            ReadWriteCheck();
            if (_allSessionsData.TryGetValue(_currentSessionId, out var ses))
            {
                ses.TryRemove(key, out var _);
            }
        }

        public void Clear()
        {
            ReadWriteCheck();
			MvcSessionManager.WriteDbg("Clear current ses");
			// Removes the whole session from the cache, then empties the removed dictionary so
			// references taken earlier through SyncRoot see no entries. The next Set starts a new
			// dictionary.
			if (_allSessionsData.TryRemove(_currentSessionId, out var ses))
            {
                ses.Clear();
            }
        }
        #endregion

        #region Copy2Array
        public void CopyTo(Array array, int index)
        {
            throw new NotSupportedException();
        }
        #endregion

        public IEnumerator GetEnumerator()
        {
           // Enumerates only the current session's entries. A missing session yields nothing and is not created.
           if (!_allSessionsData.TryGetValue(_currentSessionId, out ConcurrentDictionary<string, object> ses))
           {
               return new Dictionary<string, object>().GetEnumerator();
           }
           // ConcurrentDictionary enumeration takes no lock, so entries changed during iteration
           // may or may not appear.
           return ses.GetEnumerator();
		}

        private void ReadWriteCheck()
        {
        }
    }
}
