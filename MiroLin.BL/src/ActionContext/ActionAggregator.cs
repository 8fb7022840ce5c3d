/*
 * Registers context objects with action-context observers and undoes that registration on
 * disposal. Each NotifyObserver or NotifyObservers overload adds the contexts to every given
 * observer, or to the observers the IoC container returns for an entity type. It then returns an
 * aggregator that holds those observers weakly and the contexts strongly. It returns null on null
 * or empty input, or when no observer is found. Disposing calls RemoveContexts with the same
 * contexts on each observer still alive, so a using block scopes the registration. A null result
 * is harmless there, because using skips Dispose on null.
 */
using System.Collections.Generic;
using System.Linq;

namespace MiroLin.BL.ActionContext
{

	public class ActionAggregator : System.IDisposable
	{
        /// <summary>
        /// Resolves the observers registered for entityType and hands those implementing
        /// IBaseActionObserver to NotifyObservers; with none registered nothing is added and null
        /// comes back.
        /// </summary>
        public static ActionAggregator NotifyObserver(System.Type entityType, object context)
		{
			if (entityType == null || context == null)
			{
				return null;
			}

            var actionObserver = IocContainer.GetActionContextObserver(entityType);

            return actionObserver.Count > 0 ? NotifyObservers(actionObserver.OfType<IBaseActionObserver>().ToList(), context) : null;
        }

        public static ActionAggregator NotifyObserver(System.Type entityType, IReadOnlyCollection<object> contexts)
        {
            if (entityType == null || contexts == null || contexts.Count == 0)
            {
                return null;
            }

            var actionObserver = IocContainer.GetActionContextObserver(entityType);

            return actionObserver.Count > 0 ? NotifyObservers(actionObserver.OfType<IBaseActionObserver>().ToList(), contexts) : null;
        }

        public static ActionAggregator NotifyObserver(IBaseActionObserver observer, object context)
        {
            if (observer == null || context == null)
            {
                return null;
            }

            var result = new ActionAggregator
            {
                Contexts = new System.Collections.Generic.List<object> {context}, 
                Observers = new List<System.WeakReference<IActionContextObserver>> { new System.WeakReference<IActionContextObserver>(observer.ActionContextObserver) }
            };
            observer.ActionContextObserver.AddContext(context);      

            return result;
        }

        public static ActionAggregator NotifyObserver(IBaseActionObserver observer, IReadOnlyCollection<object> contexts)
        {
            if (observer == null || contexts == null || contexts.Count == 0)
            {
                return null;
            }

            // Copies the caller's collection, so later changes to it don't change what Dispose
            // removes.
            var result = new ActionAggregator
            {
                Contexts = new System.Collections.Generic.List<object>(contexts),
                Observers = new List<System.WeakReference<IActionContextObserver>> { new System.WeakReference<IActionContextObserver>(observer.ActionContextObserver) }
            };
            observer.ActionContextObserver.AddContexts(contexts);

            return result;
        }

        public static ActionAggregator NotifyObservers(IReadOnlyCollection<IBaseActionObserver> observers, object context)
		{
			if (observers == null || observers.Count == 0 || context == null)
			{
				return null;
			}

			var result = new ActionAggregator {Contexts = new List<object> {context}, Observers = new List<System.WeakReference<IActionContextObserver>>()};
			foreach (var observer in observers)
			{
				// An observer listed twice gets the context added twice and receives
				// RemoveContexts twice on dispose.
				result.Observers.Add(new System.WeakReference<IActionContextObserver>(observer.ActionContextObserver));
				observer.ActionContextObserver.AddContext(context);
			}
			return result;
		}

        public static ActionAggregator NotifyObservers(IReadOnlyCollection<IBaseActionObserver> observers, IReadOnlyCollection<object> contexts)
        {
            if (observers == null || observers.Count == 0 || contexts == null || contexts.Count == 0)
            {
                return null;
            }

            var result = new ActionAggregator { Contexts = new List<object>(contexts), Observers = new List<System.WeakReference<IActionContextObserver>>() };
            foreach (var observer in observers)
            {
                result.Observers.Add(new System.WeakReference<IActionContextObserver>(observer.ActionContextObserver));
                observer.ActionContextObserver.AddContexts(contexts);
            }
            return result;
        }
    
        /// <summary>
        /// Weak, so an undisposed aggregator doesn't keep observers reachable; observers collected
        /// before Dispose are simply skipped.
        /// </summary>
        private System.Collections.Generic.List<System.WeakReference<IActionContextObserver>> Observers { get; set; }

		/// <summary>
		/// Strong references: while the aggregator is reachable the contexts stay alive, so the
		/// observers' weak entries for them can't go dead before Dispose.
		/// </summary>
		private System.Collections.Generic.List<object> Contexts { get; set; }

		public void Dispose()
		{
			if (Observers == null)
			{
				return;
			}

			foreach (var observerWeakReference in Observers)
			{
				IActionContextObserver observer;
				if (observerWeakReference.TryGetTarget(out observer) && observer != null)
				{
					observer.RemoveContexts(Contexts);
				}
			}
			// Clearing makes a second Dispose remove nothing; Contexts itself is kept.
			Observers.Clear();
		}
	}
}
