/*
 * Static entry points that resolve IViewRepository<T, TId> from the IoC container by runtime type,
 * with TId taken from GetIdType. Loading, empty-entity creation and extender loading are forwarded
 * to it, and entities can be evicted from the database session.
 */
namespace MiroLin.Web.ViewModels {
	using System;
	using MiroLin.BL;
	using MiroLin.Tools;
	
	public static class ViewRepositoryHelper {
		public static IRepository GetViewRepositoryByType(Type t) {
			var repType = typeof(IViewRepository<,>).MakeGenericType(t, t.GetIdType());
			return (IRepository)IocContainer.Get(repType);
		}

		public static IEntityWithExtenders GetWithExtenders(Type vmEntityType, dynamic id, EagerLoadingMode eagerLoading = EagerLoadingMode.None) {
			var rep = GetViewRepositoryByType(vmEntityType);
			return rep.GetWithExtenders(id, eagerLoading);
		}

		internal static IEntityWithExtenders LoadExtendersForEntity(Type t, IEntity entity) {
			var repType = typeof(ViewRepository<,>).MakeGenericType(t, t.GetIdType());
			// The resolved repository is unproxied, and LoadExtendersForEntity is invoked by
			// reflection on the concrete ViewRepository type, because the entity type is known
			// only at runtime.
			var rep = IocContainer.UnProxy(GetViewRepositoryByType(t));
			return repType.GetMethodOrRaise("LoadExtendersForEntity").Invoke(rep, new object[] {
					entity, EagerLoadingMode.None
				}) as IEntityWithExtenders;
		}

		public static object CreateEmptyEntity(Type entityType, Type nonViewType) {
			var rep = GetViewRepositoryByType(entityType);
			return rep != null ? rep.CreateEmptyEntity() : RepositoryHelper.CreateEmptyEntity(entityType);
		}

		// used for autoLogout - detach from DBSession after query is executed
		public static void DetachFromDBSession(IEntity entity) {
			if(entity == null) {
				return;
			}
			// Evict with VM is not allowed
			var target = !(entity is IViewModel vm) ? entity : vm.Owner;
			IocContainer.Get<ISessionHelper>().Evict(target);
		}
	}
}
