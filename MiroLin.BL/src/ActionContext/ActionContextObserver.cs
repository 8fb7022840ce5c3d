/*
 * Keeps a weakly referenced list of context objects for one observer, so registering a context
 * doesn't keep it alive. Lookups compare with Equals and prune dead entries as they pass them.
 * RemoveContexts and Dispose also dispose affected contexts that implement IDisposable, so removal
 * here ends a context's life, not just its registration.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace MiroLin.BL.ActionContext
{
    public class ActionContextObserver : IActionContextObserver
    {
        /// <summary>
        /// May hold duplicates and dead entries; only the pruning in lookups, RemoveContexts and
        /// Dispose removes them.
        /// </summary>
        private List<WeakReference<object>> ContextList { get; } = new List<WeakReference<object>>();

        public void AddContext(object context)
        {
            ContextList.Add(new WeakReference<object>(context));
        }

        public void AddContexts(IEnumerable<object> contexts)
        {
            if (contexts == null)
            {
                throw new ArgumentNullException(nameof(contexts));
            }

            foreach (var context in contexts)
            {
                ContextList.Add(new WeakReference<object>(context));
            }
        }

        /// <summary>
        /// Disposes every live context implementing IDisposable, then forgets all entries, live or
        /// dead.
        /// </summary>
        public void Dispose()
        {
            foreach (var contextWeakReference in ContextList)
            {
                object context;
                if (contextWeakReference.TryGetTarget(out context))
                {
                    (context as IDisposable)?.Dispose();
                }
            }
            ContextList.Clear();
        }

        public bool HasContext(object context)
        {
            // Iterates a copy so dead entries can be removed from ContextList mid-loop; pruning
            // stops at the first match, so dead entries after it stay.
            foreach (var contextWeakReference in ContextList.ToArray())
            {
                object outContext;
                contextWeakReference.TryGetTarget(out outContext);
                if (outContext == null)
                {
                    ContextList.Remove(contextWeakReference);
                    continue;
                }
                // Uses the stored object's Equals: for BaseObjectActionContext any instance of a
                // class with the same name matches.
                if (Equals(outContext, context))
                {
                    return true;
                }
            }
            return false;
        }

        public bool HasAnyContext(IEnumerable<object> contexts)
        {
            if (contexts == null)
            {
                throw new ArgumentNullException(nameof(contexts));
            }

            foreach (var context in contexts)
            {
                if (HasContext(context))
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Gives back the stored instance equal to the probe, which may be a different object, e.g.
        /// an earlier BaseObjectActionContext of the same class.
        /// </summary>
        public bool TryGetContext(object context, out object storedContext)
        {
            storedContext = null;
            foreach (var contextWeakReference in ContextList.ToArray())
            {
                object outContext;
                contextWeakReference.TryGetTarget(out outContext);
                if (outContext == null)
                {
                    ContextList.Remove(contextWeakReference);
                    continue;
                }
                if (Equals(outContext, context))
                {
                    storedContext = outContext;
                    return true;
                }
            }
            return false;
        }

        public void RemoveContexts(ICollection<object> contexts)
        {
            if (contexts == null)
            {
                throw new ArgumentNullException(nameof(contexts));
            }

            foreach (var contextWeakReference in ContextList.ToArray())
            {
                object context;
                contextWeakReference.TryGetTarget(out context);
                // Dead entries go along with matches; Contains uses Equals, so passing one
                // BaseObjectActionContext removes and disposes every stored instance of that
                // class, including ones added by other aggregators.
                if (context == null || contexts.Contains(context))
                {
                    (context as IDisposable)?.Dispose();
                    ContextList.Remove(contextWeakReference);
                }
            }
        }
    }
}
