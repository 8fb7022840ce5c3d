/*
 * Repository for types that may be screen models wrapping a stored entity. Each call is redirected
 * through RepositoryHelper to the mapped stored type, and the results are wrapped back. On reads,
 * the stored entity is loaded and, when T implements IViewModel<>, a fresh T template is
 * initialized from it. Update, Delete and Validate first map the screen model back to its stored
 * entity. Extenders whose type has a registered view model are likewise replaced by that view
 * model. ModelType is resolved on first use and cached.
 */
namespace MiroLin.Web.ViewModels {
	using System;
	using System.Linq;
	using System.Reflection;
	using System.Web;

	using MiroLin.BL;
	using MiroLin.Tech.BL;
	using MiroLin.Tech.BL.Security;
	using MiroLin.Tools;
	using MiroLin.Web.Extenders;
	using MiroLin.Web.ViewModelConfiguration;
	using MiroLin.Web.ViewModelConfiguration.Metadata;

	using TypeExtensions = MiroLin.Web.ViewModelConfiguration.Metadata.TypeExtensions;

	public class ViewRepository<T,TId> : RepositorySecured<T, TId>, IViewRepository<T, TId> 
		where T:class,IEntity<TId>,new()
		where TId: IEquatable<TId> {
		/// <summary>
		/// Computed once per instance; decides whether Get and the template methods wrap results in
		/// a view model.
		/// </summary>
		private readonly bool IsEntityViewModel = TypeExtensions.IsInstanceOfGenericInterface(typeof(T), typeof(IViewModel<>));

		private Type _mModelType;
		// mapped type
		private Type ModelType {
			get {
				if(_mModelType != null) {
					return _mModelType;
				}
				// For T implementing IViewModel<TModel>, ModelType is TModel; otherwise it is T
				// itself.
				var mappingInterface = typeof(T).ExtractGenericInterface(typeof(IViewModel<>));
				_mModelType = mappingInterface == null ? typeof(T) 
					: mappingInterface.GetGenericArguments()[0];
				return _mModelType;
			}
		}

		public override T Get(TId id, EagerLoadingMode eagerLoading = EagerLoadingMode.None) {
			var entity = RepositoryHelper.Get(ModelType, id, eagerLoading) as IEntity;
			if(!IsEntityViewModel) {
				return entity as T;
			}
			if(entity == null) {
				return null;
			}
			var vm = (IViewModel)CreateNewTemplate();
			vm.Initialize(entity);
			return vm as T;
		}

		public override EntityWithExtenders<T, TId> GetWithExtenders(TId id, EagerLoadingMode eagerLoading = EagerLoadingMode.None) {
			EntityWithExtenders<T, TId> ewe = null;
			var toDetach = eagerLoading.HasFlags(EagerLoadingMode.None);
			try {
				ewe = ViewEntityWithExtenders<T, TId>.Get(RepositoryHelper.GetWithExtenders(ModelType, id, eagerLoading));
			} finally {
				// for autologout
				if(toDetach && ewe != null) {
					ViewRepositoryHelper.DetachFromDBSession(ewe.Entity);
				}
			}
			return ewe;
		}

		protected override bool TrySetEntityToEntityWithExtenders(EntityWithExtenders<T, TId> entityWithExtender, T entity) {
			if(entityWithExtender == null) {
				throw new ArgumentNullException(nameof(entityWithExtender));
			}
			// A screen-model input is replaced with a new T initialized from it, keeping its
			// Owner; a plain entity is stored as is. Returns false when the stored result is null.
			entityWithExtender.Entity = entity is IViewModel ? (T) GetViewModelByModel(entity) : entity;
			return entityWithExtender.Entity != null;
		}

		protected override void AddExtenderToEntity(
			EntityWithExtenders<T, TId> entity, Type extType, EntityExtender<T, TId> extender) {
			if(entity == null) {
				throw new ArgumentNullException(nameof(entity));
			}
			// An extender type with a registered view model gets that view model, bound to the
			// master record. A null extender still records its type as a key, with a null value.
			if(IocContainerExt.TryGetViewModelForType(extType, out var vm)) {
				var ext = (IEntityExtender) vm;
				ext.Master = entity.Entity;
				if(extender == null) {
					entity.Extenders.Add(ext.GetType(), null);
					return;
				}
				vm.Initialize(extender);
				entity.Extenders.Add(ext.GetType(), ext);
			} else {
				base.AddExtenderToEntity(entity, extType, extender);
			}
		}

		// Initialize ewe entity version
		protected EntityWithExtenders<T, TId> GetViewEntityWithExtenders(IEntityWithExtenders ewe) {
			if(ewe == null) {
				throw new ArgumentNullException(nameof(ewe));
			}
			// When neither the record nor any extender has a screen model, the result is used as
			// is, with a fresh template of the stored type as its record when it has none.
			if(!IsEntityViewModel && !ewe.Extenders.Any(kv => kv.Key.IsViewModelRegistered())) {
				var vewe = (EntityWithExtenders<T, TId>) ewe;
				if(vewe.Entity == null) {
					TrySetEntityToEntityWithExtenders(vewe, RepositoryHelper.CreateNewTemplate(ModelType) as T);
				}
				return vewe;
			}
			var ewe2 = ViewEntityWithExtenders<T, TId>.Get(ewe);
			ewe2.InitUDFsForNewEntity();
			return ewe2;
		}

		public override EntityWithExtenders<T, TId> CreateNewTemplateWithAllExtenders(bool isWoExtendersInitialization = false) {
			var ewe = RepositoryHelper.CreateNewTemplateWithAllExtenders(ModelType, isWoExtendersInitialization);
			return GetViewEntityWithExtenders(ewe);
		}

		public override EntityWithExtenders<T, TId> CreateNewByTemplateWithAllExtenders(int templateId) {
			var ewe = RepositoryHelper.CreateNewByTemplateWithAllExtenders(ModelType, templateId);
			return GetViewEntityWithExtenders(ewe);
		}

		// mapping time
		protected IEntityWithExtenders GetMappedFromVm(EntityWithExtenders<T, TId> entityWithExtenders) {
			if(entityWithExtenders == null) {
				throw new ArgumentNullException(nameof(entityWithExtenders));
			}
			// viewentity was not created in controller
			if(!HasViewModel(entityWithExtenders)) {
				return entityWithExtenders;
			}
			// A null mapping means no stored counterpart exists. It is reported as HTTP 404, so
			// Update, Delete and Validate never pass null to RepositoryHelper.
			var target = ViewEntityWithExtenders<T, TId>.GetMappedFromVM(entityWithExtenders, ModelType);
			if(target == null) {
				throw new HttpException(404, Tech.BL.SR.EntityNotFound);
			}
			return target;
		}

		public void Update(EntityWithExtenders<T, TId> entityWithExtenders) {
			var target = GetMappedFromVm(entityWithExtenders);
			RepositoryHelper.Update(ModelType, target);
		}

		public void Delete(EntityWithExtenders<T, TId> entityWithExtenders) {
			var target = GetMappedFromVm(entityWithExtenders);
			RepositoryHelper.Delete(ModelType, target);
		}

		/// <summary>
		/// True when the record itself, or any extender key type, is a screen model; only then is
		/// mapping back needed.
		/// </summary>
		private static bool HasViewModel(EntityWithExtenders<T, TId> entityWithExtenders) {
			if(entityWithExtenders.Entity is IViewModel) {
				return true;
			}
			foreach(var ext in entityWithExtenders.Extenders.Keys) {
				if(ext.IsInstanceOfGenericInterface(typeof(IViewModel<>))) {
					return true;
				}
			}
			return false;
		}

		public void Validate(EntityWithExtenders<T, TId> entityWithExtenders) {
			var target = GetMappedFromVm(entityWithExtenders);
			RepositoryHelper.Validate(ModelType, target);
		}

		// ONLY for EntityWithExtenders
		// initialization EntityWithExtenders can be from another EntityWithExtenders with TEntity type
		public EntityWithExtenders<T, TId> CreateNewTemplateWithExtenders<TEntity>(EntityWithExtenders<TEntity, TId> eweToInit) 
			where TEntity: class, IEntity<TId> {
			EntityWithExtenders<T, TId> res = null;
			// OnRefresh for ISession call further
			Ses.DoInTransactionLazy(() => { res = ViewEntityWithExtenders<T, TId>.Get(eweToInit); res.InitUDFsForNewEntity(); });
			return res;
		}

		private IViewModel GetViewModelByModel(IEntity entity) {
			var vm = (IViewModel)CreateNewTemplate();
			vm.Initialize(entity);
			// Owner is defined by mapped view model concrete type
			var viewModel = entity as IViewModel;
			// A plain entity becomes the new view model's owner. A view model passes on its own
			// owner when it has one; otherwise vm keeps whatever Initialize set.
			if(viewModel == null) {
				vm.Owner = entity;
			} else if(viewModel.Owner != null) {
				vm.Owner = viewModel.Owner;
			}
			return vm;
		}

		// only for GridController.LoadExtendersForEntity
		// in main repository this method is used (non-static)
		public EntityWithExtenders<T, TId> LoadExtendersForEntity(T entity, EagerLoadingMode eagerLoading) {
			// Delegates to the base loader with a factory that returns the given entity.
			// ViewRepositoryHelper.LoadExtendersForEntity calls this by reflection.
			return base.LoadExtendersForEntity(() => entity, eagerLoading);
		}
	}
}
