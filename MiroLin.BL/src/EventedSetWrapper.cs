/*
 * Wraps an ISet so that each change passes the BeforeAdd or BeforeRemove veto and then fires
 * AfterAdd or AfterRemove. The after-hooks fire only when Internal reports a real change. The
 * set-algebra operations run on a copy and are then replayed one element at a time through Remove
 * and Add, so hooks fire for each element that changes. The boxed members let code without the
 * element type add, remove and query. Reads, Contains and the subset and superset tests go
 * straight to Internal without hooks.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using MiroLin.Tools;

namespace MiroLin.BL
{
    [Serializable]
    public class EventedSetWrapper<TElement>: IEventedCollection<TElement>, ISet<TElement>, IBoxedCollection
        where TElement: class
    {
        /// <summary>
        /// Backing set that every member dereferences. It must be assigned by the constructor or by
        /// setActual before use.
        /// </summary>
        internal ISet<TElement> Internal;

        public EventedSetWrapper()
        {
        }

        public EventedSetWrapper(ISet<TElement> @internal)
        {
            Internal = @internal;
        }

        IEnumerable IEventedCollection.InternalCol => InternalCol;
        public ICollection<TElement> InternalCol => Internal;

        /// <summary>
        /// The hook fields are filled lazily by their getters: a do-nothing action for the
        /// after-hooks, and a predicate that returns true for the before-hooks.
        /// </summary>
        private Action<IEnumerable<TElement>, TElement> _afterAdd;
        private Action<IEnumerable<TElement>, TElement> _afterRemove;
        private Func<IEnumerable<TElement>, TElement, bool> _beforeAdd;
        private Func<IEnumerable<TElement>, TElement, bool> _beforeRemove;

        public object Owner { get; set; }

        public Action<IEnumerable<TElement>, TElement> AfterAdd
        {
            get => _afterAdd ?? (_afterAdd = (_, __) => { });
            set => _afterAdd = value;
        }

        public Action<IEnumerable<TElement>, TElement> AfterRemove
        {
            get => _afterRemove ?? (_afterRemove = (_, __) => { });
            set => _afterRemove = value;
        }

        public Func<IEnumerable<TElement>, TElement, bool> BeforeAdd
        {
            get => _beforeAdd ?? (_beforeAdd = (_, __) => true);
            set => _beforeAdd = value;
        }

        public Func<IEnumerable<TElement>, TElement, bool> BeforeRemove
        {
            get => _beforeRemove ?? (_beforeRemove = (_, __) => true);
            set => _beforeRemove = value;
        }

        public IEnumerator<TElement> GetEnumerator()
        {
            return Internal.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        bool ISet<TElement>.Add(TElement item)
        {
            if (!BeforeAdd(this, item)) return false;
            // The after-hook fires only when Internal.Add returns true, so adding an element that
            // is already present does not re-run AfterAdd.
            var result = Internal.Add(item);
            if (result) AfterAdd(this, item);
            return result;
        }

        public void Add(TElement item)
        {
            // A null item is dropped here before any hook runs. AddBoxed calls ISet.Add directly,
            // so a null there does reach BeforeAdd.
            if (item == null) return;
            ((ISet<TElement>)this).Add(item);
        }

        public bool Remove(TElement item)
        {
            if (!BeforeRemove(this, item)) return false;
            var result = Internal.Remove(item);
            if (result) AfterRemove(this, item);
            return result;
        }

        public bool AddBoxed(object val)
        {
            // The boxed members cast the value to TElement, so a value of another type throws
            // InvalidCastException before any hook runs.
            return ((ISet<TElement>)this).Add((TElement)val);
        }

        public bool RemoveBoxed(object val)
        {
            return Remove((TElement)val);
        }

        public bool ContainsBoxed(object val)
        {
            return Contains((TElement)val);
        }

        public List<object> ToList()
        {
            // Returns a new list of boxed elements, so later changes to the set do not alter it.
            return Internal.Cast<object>().ToList();
        }

        public Type ItemType => typeof(TElement);

        public void UnionWith(IEnumerable<TElement> other)
        {
            SetOpsImpl(x => x.UnionWith(other));
        }

        public void IntersectWith(IEnumerable<TElement> other)
        {
            SetOpsImpl(x => x.IntersectWith(other));
        }

        public void ExceptWith(IEnumerable<TElement> other)
        {
            SetOpsImpl(x => x.ExceptWith(other));
        }

        public void SymmetricExceptWith(IEnumerable<TElement> other)
        {
            SetOpsImpl(x => x.SymmetricExceptWith(other));
        }

        private void SetOpsImpl(Action<HashSet<TElement>> doOperation)
        {
            // Applies the operation to a HashSet copy that uses the default equality comparer. It
            // then removes each element missing from the copy and adds each new one. With Internal
            // {a,b} and IntersectWith {b,c}, the copy becomes {b}, so a is removed and
            // AfterRemove(a) fires. With UnionWith {b,c}, only c is added. Vetoed elements are
            // left as they are, so the result can differ from the plain operation.
            var copy = new HashSet<TElement>(Internal);
            doOperation(copy);
            foreach (var p in Internal.ToList())
            {
                if (!copy.Contains(p)) Remove(p);
            }

            foreach (var p in copy)
            {
                if (!Internal.Contains(p)) Add(p);
            }
        }

        public bool IsSubsetOf(IEnumerable<TElement> other)
        {
            return Internal.IsSubsetOf(other);
        }

        public bool IsSupersetOf(IEnumerable<TElement> other)
        {
            return Internal.IsSupersetOf(other);
        }

        public bool IsProperSupersetOf(IEnumerable<TElement> other)
        {
            return Internal.IsProperSupersetOf(other);
        }

        public bool IsProperSubsetOf(IEnumerable<TElement> other)
        {
            return Internal.IsProperSubsetOf(other);
        }

        public bool Overlaps(IEnumerable<TElement> other)
        {
            return Internal.Overlaps(other);
        }

        public bool SetEquals(IEnumerable<TElement> other)
        {
            return Internal.SetEquals(other);
        }

        public void Clear()
        {
            // Iterates over a snapshot so that each element is removed through Remove, and the
            // hooks can veto or react per element.
            foreach (var r in Internal.ToList()) Remove(r); //remove with before/after actions invokation
        }

        public bool Contains(TElement item)
        {
            return Internal.Contains(item);
        }

        public int Count => Internal.Count;

        public void CopyTo(TElement[] array, int arrayIndex)
        {
            Internal.CopyTo(array, arrayIndex);
        }

        void ICollection.CopyTo(Array array, int index)
        {
            var copy = new TElement[Internal.Count];
            Internal.CopyTo(copy, 0);
            Array.Copy(copy, 0, array, index, Internal.Count);
        }

        private object _syncRoot;
        public object SyncRoot {
            get
            {
                // The lock object is created on first read. CompareExchange makes concurrent first
                // reads agree on a single object.
                if (_syncRoot == null) System.Threading.Interlocked.CompareExchange(ref _syncRoot, new object(), null);
                return _syncRoot;
            }
        }
        public bool IsSynchronized => false;
        public bool IsReadOnly => Internal.IsReadOnly;
    }
}
