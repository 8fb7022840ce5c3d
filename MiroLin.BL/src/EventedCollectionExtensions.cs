using System;
using System.Collections.Generic;
using System.Linq;
using NHibernate.Collection;
using NHibernate.Collection.Generic;

namespace MiroLin.BL
{
    /// <summary>
    /// В обязательном порядке возвращаем обёртку (чтобы нhb было за что зацепиться)!
    /// </summary>
    public static partial class EventedCollectionExtensions
    {
        /// <summary>
        /// Hook target for AfterAdd; the collection argument is ignored and only the owner-setting
        /// callback runs.
        /// </summary>
        private static void AfterAddItem<TElement>(IEnumerable<TElement> a, TElement item, Action<TElement> setParent) where TElement : class
        {
            setParent(item);
        }

        /// <summary>
        /// Hook target for AfterRemove; runs the detaching callback for the removed item regardless
        /// of which collection raised it.
        /// </summary>
        private static void AfterRemoveItem<TElement>(IEnumerable<TElement> a, TElement item, Action<TElement> setParentToNull) where TElement : class
        {
            setParentToNull(item);
        }

        /// <summary>
        /// Wires the after-hooks to read w.Owner at call time, so an owner assigned or changed
        /// later on the wrapper takes effect. Before-hooks are left at their always-true defaults.
        /// </summary>
        private static void SetupBeforeAndAfterActionsImpl<TElement, TEventedWrapper, TOwner>(TEventedWrapper w, Action<TElement, TOwner> setParent,
            Action<TElement, TOwner> setParentToNull) where TElement : class where TEventedWrapper : class, IEventedCollection<TElement> where TOwner : class
        {
            w.AfterAdd = (l, x) => AfterAddItem(l, x, y => setParent(y, (TOwner) w.Owner));
            w.AfterRemove = (l, x) => AfterRemoveItem(l, x, y => setParentToNull(y, (TOwner) w.Owner));
        }

        private static TOriginalCol SetupRelationImpl<TElement, TEventedWrapper, TOwner, TOriginalCol, TNhibWrapper>(ref TOriginalCol container, 
            ref TEventedWrapper wrapper, TOwner owner, Action<TElement, TOwner> setParent, Action<TElement, TOwner> setParentToNull, Action<TEventedWrapper, TOriginalCol> setActual, Func<TOriginalCol> newContainer)
            where TElement : class where TEventedWrapper : class, IEventedCollection<TElement>, new() where TOwner : class where TOriginalCol : class, ICollection<TElement>
            where TNhibWrapper : AbstractPersistentCollection
        {
            // First access with nothing stored: build an empty backing collection, wrap it, and
            // hand the wrapper back as the stored value. Any other combination is delegated to
            // ConfigureRelationImpl.
            if (container == null && wrapper == null)
            {
                container = newContainer();
                wrapper = new TEventedWrapper {Owner = owner};
                // Bind the wrapper to the backing collection before wiring the hooks. The returned
                // value is the wrapper, never the raw container.
                setActual(wrapper, container);
                SetupBeforeAndAfterActionsImpl<TElement, TEventedWrapper, TOwner>(wrapper, setParent, setParentToNull);
                // The wrapper replaces the raw container in the caller's field, so later adds and
                // removes go through the hooks.
                container = wrapper as TOriginalCol;
                return container;
            }
            return ConfigureRelationImpl<TElement, TEventedWrapper, TOwner, TOriginalCol, TNhibWrapper>(container, ref wrapper, owner, setParent, setParentToNull, setActual);
        }

        /// <summary>
        /// A stored wrapper is handed out as it is; a backing collection set from outside (NHibernate's
        /// TNhibWrapper after a load, or a new collection) is put under the wrapper, made on first use.
        /// </summary>
        private static TOriginalCol ConfigureRelationImpl<TElement, TEventedWrapper, TOwner, TOriginalCol, TNhibWrapper>(TOriginalCol container,
            ref TEventedWrapper wrapper, TOwner owner, Action<TElement, TOwner> setParent, Action<TElement, TOwner> setParentToNull, Action<TEventedWrapper, TOriginalCol> setActual)
            where TElement : class where TEventedWrapper : class, IEventedCollection<TElement>, new() where TOwner : class where TOriginalCol : class, ICollection<TElement>
            where TNhibWrapper : AbstractPersistentCollection
        {
            if (container is TEventedWrapper stored)
            {
                wrapper = stored;
                return container;
            }
            // Saved with field access, NHibernate's collection wraps the wrapper the field held: putting it under
            // that wrapper would make a loop, and adds through it already pass the wrapper's hooks.
            if (container is TNhibWrapper && wrapper != null && wrapper.InternalCol != container)
                return container;
            if (wrapper == null)
            {
                wrapper = new TEventedWrapper {Owner = owner};
                SetupBeforeAndAfterActionsImpl<TElement, TEventedWrapper, TOwner>(wrapper, setParent, setParentToNull);
            }
            if (container != null)
                setActual(wrapper, container);
            return wrapper as TOriginalCol;
        }

        private static void DoIf(Func<bool> ifFunc, Action doAction)
        {
            if (ifFunc()) doAction();
        }

        /// <summary>
        /// Assigning a different list drops a cached wrapper whose Internal is not that list, so
        /// the next configure call re-wraps it. Assigning the same reference is a no-op.
        /// </summary>
        public static void SetContainer<TElement>(ref IList<TElement> storage, ref EventedListWrapper<TElement> wrapper, IList<TElement> newValue)
            where TElement : class
        {
            if (storage == newValue) return;
            storage = newValue;
            if (wrapper != null && wrapper.Internal != newValue) wrapper = null;
        }
        
        /// <summary>
        /// Инвариант: value должен быть инициализирован желаемым list-ом или пустым list-ом
        /// (главное чтобы это была сущность хранитель в оригинале)
        /// Есть случаи, когда это по какой-либо причине нельзя устроить; тогда владение отношением следует делить с парным отношением.
        /// Если же все отношение целиком не оформляется таким способом (или это чревато глюками для дочернего объекта)
        /// то надо поискать подходящий метод в QueryTools и использовать его, вместо оборачивания и дёрганья ConfigureRelation !!!
        /// </summary>
        public static IList<TElement> ConfigureRelationForPureMN<TElement, TOwner>(ref IList<TElement> value,
            ref EventedListWrapper<TElement> wrapper, TOwner owner, Func<TElement, IList<TOwner>> pairAccess)
            where TElement : class where TOwner : class
        {
            // Many-to-many: adding or removing here mirrors the owner into or out of the element's
            // paired list, so both sides stay in step.
            return SetupRelationImpl<TElement, EventedListWrapper<TElement>, TOwner, IList<TElement>,
                PersistentGenericBag<TElement>>(ref value, ref wrapper, owner, (x, o) => pairAccess(x).Add(o),
                (x, o) => pairAccess(x).Remove(o), (x, y) => DoIf(() => x.Internal != y, () => x.Internal = y), () => new List<TElement>());
        }

        public static IList<TElement> ConfigureRelationForMasterDetail<TElement, TId, TOwner>(this IList<TElement> value, TOwner owner,
            ref EventedListWrapper<TElement> wrapper) where TElement : CmpPsevdoOwned<TId, TOwner> where TId : IEquatable<TId> where TOwner : class
        {
            // Master-detail: adding sets the element's Owner, and removing sets it to null.
            return SetupRelationImpl<TElement, EventedListWrapper<TElement>, TOwner, IList<TElement>,
                PersistentGenericBag<TElement>>(ref value, ref wrapper, owner, (x, o) => x.Owner = o,
                (x, _) => x.Owner = null, (x, y) => DoIf(() => x.Internal != y, () => x.Internal = y), () => new List<TElement>());
        }
        
        public static IList<TElement> ConfigureRelation<TElement, TOwner>(ref IList<TElement> value,
            ref EventedListWrapper<TElement> wrapper, Action<TElement, TOwner> setParent,
            Action<TElement, TOwner> setParentToNull)
            where TElement: class where TOwner : class
        {
            // Passes a null owner, so the callbacks receive null unless Owner is assigned on the
            // wrapper afterwards.
            return SetupRelationImpl<TElement, EventedListWrapper<TElement>, TOwner, IList<TElement>,
                PersistentGenericBag<TElement>>(ref value, ref wrapper, null, setParent, setParentToNull,
                (x, y) => DoIf(() => x.Internal != y, () => x.Internal = y), () => new List<TElement>());
        }

        /// <summary>
        /// Set variant. If the new value is itself a wrapper, it is adopted.
        /// </summary>
        public static void SetContainer<TElement, TOwner>(ref ISet<TElement> storage, ref EventedSetWrapper<TElement> wrapper,
            ISet<TElement> newValue, TOwner owner) where TElement: class where TOwner : class
        {
            // The getter's own wrapper given back (a card's binding) keeps the stored set: NHibernate reads the field.
            if (storage == newValue || newValue == wrapper && wrapper.Internal == storage) return;
            storage = newValue;
            if (storage is EventedSetWrapper<TElement> r)
            {
                wrapper = r;
                // When the adopted wrapper belongs to another owner, every element is removed and
                // re-added so the after-hooks reparent each item to the new owner.
                if (wrapper.Owner != owner)
                {
                    // Snapshot before Clear, since Clear empties the set being re-filled.
                    var local = wrapper.ToArray();
                    // Cleared under the old owner, so the remove hooks detach that one.
                    wrapper.Clear();
                    wrapper.Owner = owner;
                    foreach (var v in local) wrapper.Add(v);
                }
            }
            // A wrapper whose Internal differs from the new value is dropped, forcing a re-wrap on
            // the next configure call.
            if (wrapper != null && wrapper.Internal != newValue) wrapper = null;
        }
        
        /// <summary>
        /// Инвариант: value должен быть инициализирован желаемым list-ом или пустым list-ом
        /// (главное чтобы это была сущность хранитель в оригинале)
        /// Есть случаи, когда это по какой-либо причине нельзя устроить; тогда владение отношением следует делить с парным отношением.
        /// </summary>
        public static ISet<TElement> ConfigureRelationForPureMN<TElement, TOwner>(ref ISet<TElement> value,
            ref EventedSetWrapper<TElement> wrapper, TOwner owner, Func<TElement, ISet<TOwner>> pairAccess)
            where TElement : class where TOwner : class
        {
            return SetupRelationImpl<TElement, EventedSetWrapper<TElement>, TOwner, ISet<TElement>,
                PersistentGenericSet<TElement>>(ref value, ref wrapper, owner, (x, o) => pairAccess(x).Add(o),
                (x, o) => pairAccess(x).Remove(o), (x, y) => DoIf(() => x.Internal != y, () => x.Internal = y), () => new HashSet<TElement>());
        }

        public static ISet<TElement> ConfigureRelationForMasterDetail<TElement, TId, TOwner>(ref ISet<TElement> value, ref EventedSetWrapper<TElement> wrapper,
            TOwner owner) where TElement : CmpPsevdoOwned<TId, TOwner> where TId : IEquatable<TId> where TOwner : class
        {
            return SetupRelationImpl<TElement, EventedSetWrapper<TElement>, TOwner, ISet<TElement>,
                PersistentGenericSet<TElement>>(ref value, ref wrapper, owner, (x, o) => x.Owner = o,
                (x, _) => x.Owner = null, (x, y) => DoIf(() => x.Internal != y, () => x.Internal = y), () => new HashSet<TElement>());
        }
        
        public static ISet<TElement> ConfigureRelation<TElement, TOwner>(ref ISet<TElement> value,
            ref EventedSetWrapper<TElement> wrapper, Action<TElement, TOwner> setParent,
            Action<TElement, TOwner> setParentToNull)
            where TElement: class where TOwner : class
        {
            return SetupRelationImpl<TElement, EventedSetWrapper<TElement>, TOwner, ISet<TElement>,
                PersistentGenericSet<TElement>>(ref value, ref wrapper, null, setParent, setParentToNull,
                (x, y) => DoIf(() => x.Internal != y, () => x.Internal = y), () => new HashSet<TElement>());
        }
    }

}
