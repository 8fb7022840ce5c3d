using System;
using System.Collections.Generic;

namespace MiroLin.BL.ActionContext
{
	/// <summary>
	/// Holds context objects for an action. TryGetContext returns the instance that is actually
	/// stored.
	/// </summary>
	public interface IActionContextObserver : IDisposable
	{
		void AddContext(object context);
		void AddContexts(IEnumerable<object> contexts);
		void RemoveContexts(ICollection<object> contexts);
		bool HasContext(object context);
		bool HasAnyContext(IEnumerable<object> contexts);
		bool TryGetContext(object context, out object storedContext);
	}

	/// <summary>
	/// A component that carries an action context observer.
	/// </summary>
	public interface IBaseActionObserver
	{
		IActionContextObserver ActionContextObserver { get; set; }
	}

	/// <summary>
	/// Observer of the actions on entities of type TEntity, found by IocContainer.GetActionContextObserver.
	/// </summary>
	public interface IActionObserver<TEntity, TId> : IBaseActionObserver
	{
	}
}
