/*
 * Wraps an IList so that every change made through it first passes a veto hook and then a
 * notification hook. Add, Insert, Remove, RemoveAt, Clear and the indexer setter all ask BeforeAdd
 * or BeforeRemove whether to go ahead, then change Internal, then call AfterAdd or AfterRemove.
 * Reads and searches go straight to Internal, which must be assigned before any member is used.
 * The extension methods in the document set AfterAdd and AfterRemove so that they link each
 * element to Owner or unlink it.
 */
using MiroLin.Tools;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace MiroLin.BL
{
    /// <summary>
    /// Используем именно list-ы, потому что set-wrapper плохо выглядит в логах, из-за того что компилируется как
    /// ISet`1[[EventedSetWrapper`1[[Core.Domain.UI.AspNetUser, Core.Domain, Version=6.18.1.0, Culture=neutral, PublicKeyToken=null]], Core.BL, Version=5.1206.14.5, Culture=neutral, PublicKeyToken=null]]
    /// 
    /// Не следует перекрывать AddRange и прочие вещи, так как для NHibernate сразу свойство должно быть как можно более простым
    /// (под капотом то, что возвращается getter-ом, должно реализовывать при загрузке IList, ISet или IDictionary
    /// </summary>
    [Serializable]
    public class EventedListWrapper<TElement> : IEventedCollection<TElement>, IList<TElement>, IList where TElement : class
    {
        /// <summary>
        /// Backing list for every member. It stays null until the constructor or the extensions'
        /// setActual assigns it, and until then any read or write throws.
        /// </summary>
        internal IList<TElement> Internal;

        public EventedListWrapper()
        {
        }

        public EventedListWrapper(IList<TElement> @internal)
        {
            Internal = @internal;
        }

        IEnumerable IEventedCollection.InternalCol => InternalCol;
        public ICollection<TElement> InternalCol => Internal;

        /// <summary>
        /// The hook fields stay null until their getter is first read. The getter then stores a
        /// do-nothing action, or a predicate that returns true, so callers can invoke a hook
        /// without checking for null.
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

        public void Add(TElement item)
        {
            // A false result from BeforeAdd drops the item silently. AfterAdd runs only after
            // Internal.Add, so the hook already sees the element in the list.
            if (!BeforeAdd(this, item)) return;
            Internal.Add(item);
            AfterAdd(this, item);
        }

        public bool Remove(TElement item)
        {
            if (!BeforeRemove(this, item)) return false;
            var result = Internal.Remove(item);
            // AfterRemove fires only when the item was actually in the list.
            if (result) AfterRemove(this, item);
            return result;
        }

        public void Insert(int index, TElement item)
        {
            if (!BeforeAdd(this, item)) return;
            Internal.Insert(index, item);
            AfterAdd(this, item);
        }

        public void RemoveAt(int index)
        {
            // The element is read before BeforeRemove so the hook gets the actual item. A bad
            // index throws here, from Internal, before any hook runs.
            var obj = Internal[index];
            if (!BeforeRemove(this, obj)) return;
            Internal.RemoveAt(index);
            AfterRemove(this, obj);
        }

        public void Clear()
        {
            // Iterates over a snapshot because Remove changes Internal during the loop. Each
            // element still passes BeforeRemove, so vetoed elements stay in the list.
            foreach (var r in Internal.ToList()) Remove(r); //remove with before/after actions invokation
        }

        public bool Contains(TElement item)
        {
            return Internal.Contains(item);
        }

        public void CopyTo(TElement[] array, int arrayIndex)
        {
            Internal.CopyTo(array, arrayIndex);
        }

        public int Count => Internal.Count;

        void ICollection.CopyTo(Array array, int index)
        {
            // Copies into a typed array first, then uses Array.Copy to move the elements into the
            // untyped target at the given index.
            var copy = new TElement[Internal.Count];
            Internal.CopyTo(copy, 0);
            Array.Copy(copy, 0, array, index, Internal.Count);
        }

        public void Remove(object value)
        {
            Remove((TElement) value);
        }

        object IList.this[int index]
        {
            get => this[index];
            set => this[index] = (TElement) value;
        }

        public int Add(object value)
        {
            Add((TElement) value);
            // Returns the first index of the value after the add. If the list already holds that
            // value, the result is the earlier position: adding a to [a] appends it at 1 but
            // returns 0. If BeforeAdd refused and the value is absent, the result is -1.
            return IndexOf((TElement) value);
        }

        public bool Contains(object value)
        {
            return Contains((TElement) value);
        }

        public int IndexOf(object value)
        {
            return IndexOf((TElement) value);
        }

        public void Insert(int index, object value)
        {
            Insert(index, (TElement) value);
        }

        public object SyncRoot => ((ICollection) Internal).SyncRoot;
        public bool IsSynchronized => ((ICollection) Internal).IsSynchronized;
        public bool IsReadOnly => Internal.IsReadOnly;
        public bool IsFixedSize { get; }

        public int IndexOf(TElement item)
        {
            return Internal.IndexOf(item);
        }

        public TElement this[int index]
        {
            get => Internal[index];
            set
            {
                // BeforeAdd gets a copy with the target slot removed, so a duplicate check does
                // not count the element being replaced. Setting index 1 of [a,b,c] to d shows the
                // hook [a,c]. AfterAdd gets the wrapper itself.
                var list = new List<TElement>(Internal);
                list.RemoveAt(index); //emulate what is being removed
                if (!BeforeAdd(list, value)) return;
                Internal[index] = value;
                AfterAdd(this, value);
            }
        }
    }
}
