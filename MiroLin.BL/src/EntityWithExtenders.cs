/*
 * Wraps an entity with a dictionary of extenders keyed by type and with its UDF set. UDFStore
 * holds the stored UDF rows, which are loaded lazily through the repository or started empty for a
 * transient entity. _udfs is the complete set that the UDF manager builds from the entity and that
 * store. SaveUDFs queues the wrapper in the session's ActionsAfterTransactionEnds, so values for
 * every queued entity of that type are calculated and saved together by EventAction. UDFs must
 * have been read for SaveUDFs to save anything.
 */
using MiroLin.BL.UDF;
using MiroLin.Tools;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace MiroLin.BL
{
    public class EntityWithExtenders<TEntity, TId> : IEntityWithExtenders<TEntity>, IEntityWithExtendersInt
        where TEntity : class, IEntity<TId>
        where TId : IEquatable<TId>
    {
        /// <summary>
        /// Complete UDF set, built once by the UDFs getter and cached.
        /// </summary>
        protected ISet<IEntityUDFBase<TEntity, TId>> _udfs;
        /// <summary>
        /// Stored UDF rows; null until the UDFs getter, InitUDFsForNewEntity or SaveUDFs sets it.
        /// </summary>
        internal ISet<IEntityUDFBase<TEntity, TId>> UDFStore;
        private ToBaseSetWrapper<IEntityUDFBase<TEntity, TId>, IEntityUDFBase> _udfsWrapper;

        public virtual TEntity Entity { get; set; }
        IEntity IEntityWithExtenders.Entity { get { return Entity; } set { Entity = (TEntity)value; } }

        [Newtonsoft.Json.JsonIgnore]
        public IEntity MasterEntity { get { return Entity; } set { Entity = (TEntity)value; } }

        private readonly Dictionary<Type, IEntityExtender> _extenders = new Dictionary<Type, IEntityExtender>();

        public virtual IDictionary<Type, IEntityExtender> Extenders { get { return _extenders; } }

        public IEntityWithExtenders AddExtender(Type extType, IEntityExtender extender)
        {
            // Dictionary.Add throws ArgumentException when an extender of that type is already
            // present.
            Extenders.Add(extType, extender);
            return this;
        }

        public EntityWithExtenders<TEntity, TId> AddExtender<T>(T extender) where T : EntityExtender<TEntity, TId>
        {
            Extenders.Add(typeof(T), extender);
            return this;
        }

        public Type GetUDFsType()
        {
            return typeof(IEntityUDFBase<TEntity, TId>);
        }

        /// <remarks>Don't use it as an emumeration, better use <c>UDFStore</c> for existing rows; it's better cause it's a common interface for all exts </remarks>
        /// <remarks>Wrapper - not that cool, be accurate and don't forget that the list sometimes will be empty by accident!</remarks>
        /// <returns>null if none</returns>
        /// <returns>Always returns previously initialized (cached) set of udfs for enitities with some udfs configured</returns>
        public virtual ISet<IEntityUDFBase<TEntity, TId>> UDFs
        {
            get
            {
                // The store is loaded only while it is still null and UDFs are configured for
                // TEntity; otherwise it stays as it is.
                if (UDFStore == null && UDFManagerBase.Instance.IsUDFsConfiguredForEntity(typeof(TEntity)))
                {
                    if (_udfs != null)
                    {
                        return _udfs;
                    }

                    // True for a null Entity as well as a transient one, so both start with an
                    // empty store instead of querying the repository.
                    if (Entity?.IsTransient() != false)
                    {
                        UDFStore = new HashSet<IEntityUDFBase<TEntity, TId>>();
                    }
                    else
                    {
                        var lazyLoader = IocContainer.Get<IRepository<TEntity, TId>>().GetUDFLazyLoader(Entity.Id);
                        // A null lazy loader means there are no stored rows, so the store starts
                        // empty.
                        UDFStore = lazyLoader == null ? new HashSet<IEntityUDFBase<TEntity, TId>>() : new HashSet<IEntityUDFBase<TEntity, TId>>(lazyLoader());
                    }
                }
                return _udfs ?? (_udfs = UDFManagerBase.Instance.GetCompleteUDFsSet<TEntity, TId>(Entity, UDFStore));
            }
        }

        IEnumerable<IEntityUDFBase> IEntityWithExtendersInt.UDFStore
        {
            get { return UDFStore; } // covariance
        }

        ISet<IEntityUDFBase> IEntityWithExtenders.UDFs
        {
            get
            {
                // The wrapper is built over _udfs after UDFs has filled it, and is cached. When
                // UDFs is null, null is returned and nothing is cached.
                return _udfsWrapper ??
                    (UDFs == null ? null : (ISet<IEntityUDFBase>)(_udfsWrapper = new ToBaseSetWrapper<IEntityUDFBase<TEntity, TId>, IEntityUDFBase>(_udfs)));
            }
        }

        public IReadOnlyList<string> GetUDFCodes()
        {
            return UDFs?.Select(u => u.Code).ToList();
        }

        /// <returns>null if not found </returns>
        public IEntityUDFBase<TEntity, TId> GetUDFByCode(string code)
        {
            return UDFs?.FirstOrDefault(x => x.Code == code);
        }

        public IEntityUDFBase GetUDFObjectByCode(string code)
        {
            return GetUDFByCode(code);
        }

        public bool RemoveUDFObject(IEntityUDFBase udfObj)
        {
            // False when udfObj has another generic UDF type, when UDFs is null or when the set
            // did not contain it.
            return udfObj is IEntityUDFBase<TEntity, TId> udf && UDFs?.Remove(udf) == true;
        }

        public void AddUDFObject(IEntityUDFBase udfObj)
        {
            if (udfObj is IEntityUDFBase<TEntity, TId> udf)
            {
                UDFs?.Add(udf);
                // Owner is set even when UDFs is null and the object was not added.
                udfObj.Owner = MasterEntity;
            }
        }

        /// <returns>null if udf by such code was not found </returns>
        public object GetUDFValueByCode(string code)
        {
            return GetUDFByCode(code)?.Value;
        }

        public void SetUDFByCode(string code, object value)
        {
            var udf = GetUDFByCode(code);
            if (udf != null)
            {
                udf.Value = value;
            }
        }

        public void InitUDFsForNewEntity()
        {
            // An empty store stops the UDFs getter from loading stored rows; the manager then
            // applies the defaults.
            UDFStore = new HashSet<IEntityUDFBase<TEntity, TId>>();
            UDFManagerBase.Instance.SetUDFDefaults<TEntity, TId>(this);
        }

        /// <returns>
        /// false - if no there were no udfs configured for the entity OR all udf were not modified (no need to update). 
        /// true - if there udfs were configured for the entity and at least one were changed (updated or deleted or inserted)
        /// </returns>
        public bool SaveUDFs(bool isNew, IRepository<TEntity, TId> repo)
        {
            // UDFs was never built, so nothing was loaded or changed and there is nothing to save.
            if (UDFStore == null || _udfs == null)
            {
                return false;
            }

            var udfManager = UDFManagerBase.Instance;
            // The fixed GUID plus the entity type make every wrapper of the same TEntity saved in
            // one session share a single pending action and list.
            var evKey = (new Guid("FC88AD09-BF08-4860-9DA9-8D70507E1A51"), typeof(TEntity));
            var ses = (repo as RepositoryBase) switch
            {
                null => IocContainer.Get<ISessionHelper>(),
                var rb => rb.Ses
            };

            // actions for all
            if (!ses.ActionsAfterTransactionEnds.TryGetValue(evKey, out var pendingActData))
            {
                pendingActData = new NHibSession.AfterTransactionEventData(EventAction, new List<EntityWithExtenders<TEntity, TId>>());
                ses.ActionsAfterTransactionEnds.Add(evKey, pendingActData);
            }
            ((List<EntityWithExtenders<TEntity, TId>>)pendingActData.Data).Add(this);

            // A new entity has no stored rows, so its store is reset. An existing entity has its
            // store refilled by the repository before the manager saves _udfs against it.
            if (isNew)
            {
                UDFStore = new HashSet<IEntityUDFBase<TEntity, TId>>();
            }
            else
            {
                repo.InitializeUdfStorage(this);
            }

            return udfManager.SaveCompleteUDFsSet<TEntity, TId>(Entity, _udfs, UDFStore, ses);
        }

        internal void DeleteUDFs(IRepository<TEntity, TId> repo)
        {
            if (UDFStore != null)
            {
                // The repository must be a RepositoryBase, because its session is taken through a
                // cast.
                UDFManagerBase.Instance.DeleteCompleteUDFsSet<TEntity, TId>(Entity, UDFStore, ((RepositoryBase)repo).Ses);
            }
        }

        private void EventAction(object data)
        {
            var lst = (List<EntityWithExtenders<TEntity, TId>>)data;
            // distinct refs only
            lst = lst.GroupBy(p => p.Entity.Id)
                     .Select(h => h.First())
                     .ToList();
            var ses = IocContainer.Get<ISessionHelper>();
            // Values are calculated for the whole list before any set is saved, all in one
            // transaction.
            ses.DoInTransaction(() =>
            {
                UDFManagerBase.Instance.CalcUDFValues(lst);
                foreach (var item in lst)
                {
                    UDFManagerBase.Instance.SaveCompleteUDFsSet(item.Entity, item.UDFs, item.UDFStore, ses);
                }
            });
        }
    }
}
