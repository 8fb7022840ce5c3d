/*
 * Converts between stored entities with extenders and the view-model copies that cards display and
 * post. Get wraps a loaded record: the master becomes a view model when T is one, each extender is
 * wrapped by a custom or registered view model where one exists, and UDFs are copied.
 * GetMappedFromVM goes the other way: it loads or creates the stored record for the posted card
 * and has Inititalize map the posted master and extenders onto it.
 * TrySetEntityToEntityWithExtendersVM and the two Add methods do the per-item work for Get.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MiroLin.BL;
using MiroLin.BL.UDF;
using MiroLin.Tech.BL.UDF;
using MiroLin.Tools;
using MiroLin.Web.Extenders;
using MiroLin.Web.ViewModelConfiguration;

namespace MiroLin.Web.ViewModels
{
    /// <summary>
    /// Holds a view-side copy of an entity with extenders; Source keeps the object it was built
    /// from, which is the stored record in Get and the posted card in Inititalize.
    /// </summary>
    public class ViewEntityWithExtenders<T, TId> : EntityWithExtenders<T, TId>, IViewEntityWithExtenders<TId>
        where T : class, IEntity<TId>, new()
        where TId : IEquatable<TId>
    {
        public IEntityWithExtenders Source { get; internal set; }

        /// <summary>
        /// Maps a posted card onto the stored record dbEwe, and both arguments are required. The
        /// extender set follows dbEwe, so any extender type posted in source but absent from dbEwe
        /// is dropped.
        /// </summary>
        public void Inititalize<TEntity>(IEntityWithExtenders dbEwe, EntityWithExtenders<TEntity, TId> source)
            where TEntity : class, IEntity<TId>
        {
            if (dbEwe == null)
                throw new ArgumentNullException(nameof(dbEwe));
            if (source == null)
                throw new ArgumentNullException(nameof(source));
            
            Source = source;

            // A view-model master is mapped onto its own Owner when it has one, otherwise onto the
            // stored master, and the mapped business object becomes Entity; a plain master is used
            // directly, and Entity is null if it is not a T.
            var vm = source.Entity as IViewModel;
            if (vm != null)
            {
                Entity = (T)vm.GetBaseBusinessModel(vm.Owner ?? dbEwe.MasterEntity);
            }
            else 
                Entity = source.Entity as T;
            
            ViewEntityWithExtendersHelper.SetUdf(this, source.UDFs);

            // A view model that declares no extenders stops here, so this method adds no extender
            // entries.
            if (vm != null && !vm.WithExtenders)
                return;

            // The loop enumerates a copy of the stored extenders rather than dbEwe's own
            // dictionary.
            var extenders = new Dictionary<Type, IEntityExtender>(dbEwe.Extenders);
            foreach (var ext in extenders)
            {
                var extType = ext.Key;
                // When the same type was posted, the posted extender is reused as it is and, if
                // not null, re-pointed at the mapped master; a posted null stays null.
                if (source.Extenders.ContainsKey(extType))
                {
                    var srcExt = source.Extenders[extType];
                    if (srcExt != null)
                    {
                        srcExt.Master = Entity;
                    }
                    Extenders.Add(extType, srcExt);
                }
                else
                {
                    // Otherwise the loop looks for a posted view model whose business type is this
                    // stored type; when none matches, FirstOrDefault returns a default pair with a
                    // null Value, and the type is added with null.
                    var ewev = source.Extenders.FirstOrDefault(e => e.Key.GetBusinessEntityTypeFromViewModel() == extType);
                    if (ewev.Value != null)
                    {
                        // A matched value must implement IViewModel, or this cast throws.
                        var evm = (IViewModel) ewev.Value;

                        // The view model is mapped onto the stored extender, or onto a new
                        // instance from the type's parameterless constructor when the stored slot
                        // is null.
                        var entity = ext.Value ?? extType.GetConstructorOrRaise(Type.EmptyTypes).Invoke(Type.EmptyTypes);
                        
                        IEntityExtender extNewEth = (IEntityExtender) evm.GetBaseBusinessModel((IEntity) entity);
                        extNewEth.Master = Entity;
                        Extenders.Add(extType, extNewEth);
                    }
                    else
                    {
                        Extenders.Add(extType, null);
                    }
                }
            }
        }

        /// <summary>
        /// Builds the view copy of a stored entity; null gives null, and a null master gives an
        /// instance with only Source set. Extenders are filled only when the master is a plain
        /// model or a view model with WithExtenders set; UDFs are copied in either case.
        /// </summary>
        public static EntityWithExtenders<T, TId> Get(IEntityWithExtenders source)
        {
            if (source == null)
                return null;

            ViewEntityWithExtenders<T, TId> ret = new ViewEntityWithExtenders<T, TId> { Source = source };

            var entity = source.MasterEntity;
            if (!TrySetEntityToEntityWithExtendersVM(ret, entity))
                return ret;

            var viewEntity = ret.Entity;
            if (viewEntity == null)
                return ret;

            var viewModel = viewEntity as IViewModel;

            if (viewModel == null || viewModel.WithExtenders)
            {
                // Custom extenders are those registered in the container for ICustomExtender of
                // the view master's runtime type. A custom extender replaces the default mapping
                // of a stored extender when its IViewModel generic argument equals that extender's
                // key type.
                var customExtenders = IocContainer.GetAll(typeof(ICustomExtender<>).MakeGenericType(viewEntity.GetType())).OfType<IEntityExtender>().ToList();
                bool hasCustomExtenders = customExtenders.Count > 0;
                foreach (var extender in source.Extenders)
                {
                    var extViewModel = hasCustomExtenders 
                        ? customExtenders.Find(v => v.GetType().GetImplementedGenericInterface(typeof(IViewModel<>)).GetGenericArguments()[0] == extender.Key)
                        : null;
                    if (extViewModel == null)
                    {
                        AddExtenderToEntityVM(ret, extender.Key, extender.Value);
                    }
                    else
                    {
                        AddExtenderToEntityVMwithExtenders(ret, extender.Key, extender.Value, extViewModel);
                    }
                }
            }

            InitUDFs(source, ret);

            return ret;
        }

        /// <summary>
        /// Rebuilds the stored form of a posted card as modelType with extenders; it returns null
        /// for a null source or when the chosen load finds nothing.
        /// </summary>
        public static IEntityWithExtenders GetMappedFromVM(EntityWithExtenders<T, TId> source, Type modelType)
        {
            if (source == null)
                return null;

            TId id = source.Entity.Id;

            // The mapping back reads through repositories, whose transactions commit: it runs without flushing (the stored record's read too: the
            // card's rows are bound onto the session's stored ones), so that only the save writes what the card posts, and a refused save nothing.
            var sessionHelper = IocContainer.Get<ISessionHelper>();
            var prevFlushMode = sessionHelper.FlushMode;
            sessionHelper.FlushMode = NHibernate.FlushMode.Never;
            IEntityWithExtenders dbEntity;
            // A default id, or version 0 on a versioned entity, marks a record not yet saved, so a
            // fresh template with every extender is built; an int TId of 0, for example, takes
            // this branch.
            if (EqualityComparer<TId>.Default.Equals(default(TId), id) || (source.Entity as EntityVersioned<TId>)?.Ver == 0)
            {
                dbEntity = RepositoryHelper.CreateNewTemplateWithAllExtenders(modelType);
            }
            else if ((source.Entity as IViewModel)?.Owner != null)
            {
                // A view model bound to an Owner has its extenders loaded for that owner instead
                // of by id.
                dbEntity = ViewRepositoryHelper.LoadExtendersForEntity(modelType, ((IViewModel) source.Entity).Owner);
            }
            else
            {
                dbEntity = RepositoryHelper.GetWithExtenders(modelType, id);
            }

            // The result type is closed over modelType at run time because it is known only as a
            // Type; MakeGenericType throws if modelType does not meet T's constraints.
            IViewEntityWithExtenders<TId> ret = dbEntity == null ? null :
                (IViewEntityWithExtenders<TId>) Activator.CreateInstance(typeof(ViewEntityWithExtenders<,>).MakeGenericType(modelType, typeof(TId)));
            
            ret?.Inititalize(dbEntity, source);
            sessionHelper.FlushMode = prevFlushMode;

            return ret;
        }


        /// <summary>
        /// Replaces the target's UDF set with one built from the source's UDFs; when the source has
        /// none, the target's UDFs are left as they were. Each source UDF must be an IEntityUDF.
        /// </summary>
        private static void InitUDFs(IEntityWithExtenders source, ViewEntityWithExtenders<T, TId> target)
        {
            var udfs = source.UDFs;
            if (udfs == null)
                return;

            // no need in UDF in View-Entity if no udfs in source entity
            ISet<IEntityUDFBase<T, TId>> _udfs = target.UDFs;
            // Because the set starts empty, InitUdf can match only UDFs added earlier in this
            // loop: two source UDFs with the same code yield one entry that carries the later
            // one's version and value.
            target._udfs = new HashSet<IEntityUDFBase<T, TId>>();
            var _target_udfs = target._udfs;

            foreach (IEntityUDFBase udf in udfs)
            {
                InitUdf((IEntityUDF)udf, _target_udfs, target.Entity);
            }
        }

        /// <summary>
        /// Finds the entry by code, compared ordinally and so case-sensitively, and creates it when
        /// absent. It then sets the id from the UDF's definition and the target entity and copies
        /// the version and value.
        /// </summary>
        private static void InitUdf(IEntityUDF udf, ISet<IEntityUDFBase<T, TId>> _udfs, T entity)
        {
            var code = udf.Code;
            IEntityUDFBase newEwUdf = _udfs.FirstOrDefault(u => string.CompareOrdinal(u.Code, code) == 0);

            if (newEwUdf == null)
            {
                // no corresponding UDF in target - create new
                Type udfType = udf.GetType();
                // A source that is already an EntityUDF of T keeps its exact runtime type, which
                // may be a subclass; anything else becomes a plain EntityUDF of T.
                newEwUdf = udf is EntityUDF<T, TId> ? (IEntityUDFBase)Activator.CreateInstance(udfType) : Activator.CreateInstance<EntityUDF<T, TId>>();
                _udfs.Add((IEntityUDFBase<T, TId>) newEwUdf);
            }

            // NHibernate set the same id and version to UDF object (the object from cash) either way
            // so this is just reset for object Id - 'code' to ViewModel comparison compatibility

            newEwUdf.Id = new UdfId<UDFDef, T>(udf.Def, entity);

            newEwUdf.Ver = udf.Ver;
            newEwUdf.Value = udf.Value;
        }

        /// <summary>
        /// Sets the master from entity: for a view-model T this is a new T initialized from entity,
        /// otherwise entity cast to T, which throws when it is not a T. It returns false, leaving
        /// Entity unchanged, only for a null entity; a null target throws.
        /// </summary>
        public static bool TrySetEntityToEntityWithExtendersVM(EntityWithExtenders<T, TId> entityWithExtender, IEntity entity)
        {
	        if (entityWithExtender == null)
		        throw new ArgumentNullException(nameof(entityWithExtender));

	        if (entity == null)
	        {
		        return false;
	        }

			if (typeof(IViewModel).IsAssignableFrom(typeof(T)))
			{
				IViewModel ent = (IViewModel)new T();
				ent.Initialize(entity);
				entityWithExtender.Entity = (T)ent;
			}
			else
			{
				entityWithExtender.Entity = (T)entity;
			}

			return true;
		}

        /// <summary>
        /// When vmExtender is an IViewModel, it takes the stored extender's Master (null if there
        /// is no stored extender) and is keyed by its own runtime type rather than extType, with a
        /// null value when the stored extender is null. Otherwise the stored extender is added
        /// under extType.
        /// </summary>
        public static void AddExtenderToEntityVMwithExtenders(EntityWithExtenders<T, TId> entity, Type extType,
            IEntityExtender extender, IEntityExtender vmExtender)
        {
            if (entity == null)
                throw new ArgumentNullException(nameof(entity));

            if (vmExtender is IViewModel vmExt)
            {
                vmExtender.Master = extender?.Master;
                
                if (extender == null)
                {
                    entity.Extenders.Add(vmExtender.GetType(), null);
                }
                else
                {
                    vmExt.Initialize(extender);
                    entity.Extenders.Add(vmExtender.GetType(), vmExtender);
                }
            }
            else
            {
                // type cannot be mapped -> vmExtender == null
                if (extender != null)
                    extender.Master = extender.Master;
                entity.Extenders.Add(extType, extender);
            }
        }

        /// <summary>
        /// Wraps the extender in the view model registered for extType unless it already is a view
        /// model. Unlike the custom path, Master is set to the target's master entity. A null
        /// extender still triggers the lookup and adds the view model's type with a null value.
        /// </summary>
        public static void AddExtenderToEntityVM(EntityWithExtenders<T, TId> entity, Type extType, IEntityExtender extender)
        {
            if (entity == null)
                throw new ArgumentNullException(nameof(entity));

            if (!(extender is IViewModel) && IocContainerExt.TryGetViewModelForType(extType, out IViewModel vmExtender))
            {
                IEntityExtender vmExt = (IEntityExtender) vmExtender;
                vmExt.Master = entity.Entity;

                if (extender == null)
                {
                    entity.Extenders.Add(vmExt.GetType(), null);
                }
                else
                {
                    vmExtender.Initialize(extender);
                    entity.Extenders.Add(vmExt.GetType(), vmExt);
                }
            }
            else
            {
                // type cannot be mapped -> vmExtender == null
                if (extender != null)
                    extender.Master = entity.Entity;
                entity.Extenders.Add(extType, extender);
            }
        }
    }
}
