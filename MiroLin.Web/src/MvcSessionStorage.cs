/*
 * Adapter that forwards each member to one HttpSessionState, held until Dispose, so reads and
 * writes go straight to the request's ASP.NET session.
 */
using System;
using System.Collections;
using System.Linq;
using System.Web.SessionState;
using MiroLin.BL.WindsorTools;

namespace MiroLin.Web
{
	/// <summary>
	/// Wraps HttpSessionState as IMvcSessionStorage (and as the per-web-session lifestyle's storage). Set and Remove throw on a read-only session;
	/// reads do not.
	/// </summary>
	public sealed class MvcSessionStorage : IMvcSessionStorage, IPerReqGenericSessionStorage, IDisposable
	{
		private HttpSessionState _session;

		public MvcSessionStorage(HttpSessionState session)
		{
			_session = session ?? throw new ArgumentNullException(nameof(session));
		}

		/// <summary>
		/// True when the request's session state behavior is ReadOnly, which is when Set and Remove
		/// throw.
		/// </summary>
		public bool IsReadOnly => _session.IsReadOnly;

		public int Count => _session.Count;

		public object SyncRoot => _session.SyncRoot;

		public bool IsSynchronized => _session.IsSynchronized;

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

		public void Set(string key, object val)
		{
			if (_session.IsReadOnly)
			{
				throw new InvalidOperationException("Session is readonly");
			}

			_session[key] = val;
		}

		public void Set<T>(string key, T val)
		{
			Set(key, (object)val);
		}

		public object Get(string key)
		{
			return _session[key];
		}

		public T Get<T>(string key)
		{
			// Casts directly, so a missing key throws for a value type T.
			return (T)_session[key];
		}

		public void Remove(string key)
		{
			if (_session.IsReadOnly)
			{
				throw new InvalidOperationException("Session is readonly");
			}

			_session.Remove(key);
		}

		public void Clear()
		{
			_session.Clear();
		}

		public void Dispose()
		{
			// Drops the session. Afterwards only GetEnumerator copes, and it yields nothing.
			_session = null;
		}

		public void CopyTo(Array array, int index)
		{
			_session.CopyTo(array, index);
		}

		public IEnumerator GetEnumerator()
		{
			// HttpSessionState enumerates key names, not the key/value pairs that
			// InMemorySessionStorage yields.
			return _session?.GetEnumerator() ?? Enumerable.Empty<object>().GetEnumerator();
		}
	}
}
