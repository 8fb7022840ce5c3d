/*
 * Turns entities or enum values into MVC select-list items and caches the result in _selectList
 * until a transaction commit reports a change to the entity type. The static constructor hooks the
 * commit event once per process. Each instance whose list came from an accessor registers itself
 * by entity type through a weak reference. On commit, the handler clears the cache of every live
 * registered instance, so the next SelectList read calls the accessor again. It also drops
 * registrations whose instances have been collected.
 */
using System;
using System.Collections;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Web.Mvc;
using MiroLin.BL;
using MiroLin.BL.NhibTune;
using MiroLin.BL.NHibSession;
using MiroLin.Tools;
using MiroLin.Web.ViewModelConfiguration.ComponentBuilders;
using MiroLin.Web.ViewModelConfiguration.Metadata;

// ReSharper disable once CheckNamespace
namespace MiroLin.Web.ViewModelConfiguration.ComponentBuilders {
    public class BaseListEntityBase {
        protected const string LIST_NAME = "BaseList";
        protected internal const string ENT_LIST_SHOULD_BE_NOT_EMPTY = "entityList should be not empty.";

        /// <summary>
        /// Keyed by entity type. Weak references let registered list entities be garbage-collected
        /// even though this static map outlives them.
        /// </summary>
        private static readonly ConcurrentDictionary<Type, List<WeakReference<BaseListEntityBase>>> _subscribers;
        protected IList<SelectListItem> _selectList;

        protected BaseListEntityBase() {
        }

        static BaseListEntityBase() {
            _subscribers = new ConcurrentDictionary<Type, List<WeakReference<BaseListEntityBase>>>();
            TransactionEvents.OnCommitIsFlushNeeded += OnTransactionEndIsFlashNeeded;
        }

        /// <summary>
        /// Runs for each commit that asks whether a flush is needed. It only nulls caches and does
        /// not rebuild them, so the accessor cost is paid lazily on the next read.
        /// </summary>
        private static void OnTransactionEndIsFlashNeeded(OnCommitBehaviorEventArgs args,
            IReadOnlyDictionary<Type, IReadOnlyCollection<ChangedEntityDescr>> changedEntities) {
            foreach (var type in changedEntities.Keys) {
                if (_subscribers.TryGetValue(type, out var listEnts)) {
                    lock (listEnts) {
                    List<WeakReference<BaseListEntityBase>> collected = null;
                    foreach (var weakRef in listEnts) {
                        if (weakRef.TryGetTarget(out var ent)) {
                            ent._selectList = null;
                        } else {
                            (collected = collected ?? new List<WeakReference<BaseListEntityBase>>()).Add(weakRef);
                        }
                    }

                    if (collected != null) {
                        // Subscription and pruning on the same type are guarded by locking the list.
                        listEnts.RemoveAll(collected.Contains);
                    }
                    }
                }
            }
        }

        /// <summary>
        /// GetOrAdd may run the factory more than once under contention, but only one list is
        /// stored per type. The lock matches the one in the commit handler, so adding and pruning
        /// never overlap.
        /// </summary>
        protected void SubscribeOnSelectListCleaning(Type entType, BaseListEntityBase listEnt) {
            var listEs = _subscribers.GetOrAdd(entType, _ => new List<WeakReference<BaseListEntityBase>>());
            lock (listEs) {
                listEs.Add(new WeakReference<BaseListEntityBase>(listEnt));
            }
        }
    }

    public class BaseListEntity<T> : BaseListEntityBase, ISelectListEntity {

        /// <summary>
        /// Ensures each instance is registered at most once, however often its cache is cleared and
        /// rebuilt.
        /// </summary>
        private bool _subscribedOnTrEnd;

        #region Properties

        protected Type EntityType { get; set; }
        protected IEnumerable<T> EntityList { get; set; }
        private IList<SelectListItem> EnumList { get; set; }

        public void SetEntityListAccessor(Func<Type, Type, IEnumerable> accessor) {
            EntityListAccessor = accessor;
        }

        private Func<Type, Type, IEnumerable> EntityListAccessor { get; set; }

        public string Name { get; set; }


        public IList<SelectListItem> SelectList {
            get {
                // A cached list, including one assigned through the internal setter, is returned
                // without calling the accessor.
                if (_selectList != null) return _selectList;

                if (EntityListAccessor != null) {
                    if (EntityType.IsEnum) {
                        // For enums the accessor gets a null id type and must return ready-made
                        // items. Any other result type makes the as-cast yield null, and the list
                        // falls back to the single placeholder item.
                        EnumList = EntityListAccessor.Invoke(EntityType, null) as IList<SelectListItem>;
                    }
                    else {
                        // Non-enum types without an entity id type skip the accessor and are built
                        // from whatever EntityList already holds.
                        if (EntityType.TryGetEntityIdType(out var idType)) {
                            // Only this branch registers for commit clearing; enum lists and fixed
                            // entity lists stay cached for the instance's lifetime.
                            EntityList = EntityListAccessor.Invoke(EntityType, idType) as IEnumerable<T>;

                            if (!_subscribedOnTrEnd) {
                                SubscribeOnSelectListCleaning(EntityType, this);
                                _subscribedOnTrEnd = true;
                            }
                        }
                    }
                }
                _selectList = GetSelectListFromEntityType();

                return _selectList;
            }
            internal set => _selectList = value;
        }

        public string OptionLabel { get; set; }

        #endregion

        #region ListRegion

        private IList<SelectListItem> GetSelectListFromEntityType() {
            if (EntityType.IsEnum) return GetSelectListFromEnumList();

            return GetSelectListFromEntityList();
        }

        /// <summary>
        /// Every entity-based list starts with this selected placeholder, whose value is "-1".
        /// </summary>
        private static SelectListItem GetEmptyListItem() {
            return new SelectListItem {
                Text = "<Null>",
                Value = "-1",
                Selected = true
            };
        }

        private IList<SelectListItem> GetSelectListFromEnumList() {
            var list = new List<SelectListItem>();

            // Unlike entity lists, a non-null enum list gets no placeholder prepended.
            if (EnumList == null) list.Add(GetEmptyListItem());
            else list.AddRange(EnumList);

            return list;
        }

        private IList<SelectListItem> GetSelectListFromEntityList() {
            var list = new List<SelectListItem> { GetEmptyListItem() };

            if (EntityList == null || !EntityList.Any())
                return list;

            string text = string.Empty;
            string value = string.Empty;

            // The Where predicate writes text and value through captured locals, and Select reads
            // them right after. This works because LINQ streams one element through Where and then
            // Select before moving to the next. Entities that are null or yield no text and value
            // are skipped.
            list.AddRange(EntityList
                .Where(entity => entity != null && TryGetIdTextAndValueByEntity(entity, out text, out value))
                .Select(_ => new SelectListItem { Text = text, Value = value })
            );

            return list;
        }

        private bool TryGetIdTextAndValueByEntity(T entity, out string text, out string value) {
            text = value = string.Empty;

            if (entity == null)
                return false;

            // String-keyed entities use their Id as both the shown text and the submitted value.
            if (entity is IEntity<string> idEnt) {
                text = value = idEnt.Id;

                return true;
            }

            if (!(entity is IListEntity listEnt))
                return false;

            // For IListEntity, the option shows Code but submits the Id read by reflection.
            value = GetIdBy(entity);
            text = listEnt.Code;

            return true;
        }

        private string GetIdBy(T entity) {
            // The check is made against EntityType's interfaces, not the runtime type of the
            // entity. If EntityType does not implement IEntity<>, the value is empty.
            if (Array.Find(EntityType.GetInterfaces(), i => i.IsGenericTypeOf(typeof(IEntity<>))) == null)
                return string.Empty;

            return EntityType.GetPropertyOrRaise("Id").GetValue(entity, null).ToString();
        }

        #endregion ListRegion
    }
}
