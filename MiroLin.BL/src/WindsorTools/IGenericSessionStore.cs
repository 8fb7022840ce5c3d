using System.Collections;

namespace MiroLin.BL.WindsorTools
{
	/// <summary>
	/// Key/value store of a user session; lock on SyncRoot around compound changes.
	/// </summary>
	public interface IGenericSessionStore : ICollection
	{
		object this[string name] { get; set; }
		bool IsReadOnly { get; }
		void Set(string key, object val);
		void Set<T>(string key, T val);
		object Get(string key);
		T Get<T>(string key);
		void Remove(string key);
		void Clear();
	}

	/// <summary>Session store of the MVC web session.</summary>
	public interface IMvcSessionStorage : IGenericSessionStore { }

	/// <summary>Session store bound to the current request's session.</summary>
	public interface IPerReqGenericSessionStorage : IGenericSessionStore { }

	/// <summary>Store used where there is no session (background work, unhandled requests).</summary>
	public interface ITransientGenericSessionStorage : IGenericSessionStore { }

	public interface IMvcSessionManager
	{
		IGenericSessionStore GetStorage();
		IEnumerable GetTrackedObjects();
	}
}
