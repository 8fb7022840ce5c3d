/*
 * Builds on the session wrapper with session lifetime control, transaction helpers, wrappers that
 * run delegates in a transaction, LINQ eager-fetch helpers, Envers audit reading, first- and
 * second-level cache access, and database server details.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using NHibernate;
using NHibernate.Envers;
using NHibernate.Driver;
using MiroLin.BL.DB;
using MiroLin.BL.NHibSession;
using MiroLin.BL.NhibTune;

namespace MiroLin.BL
{
	public interface ISessionHelper : ISesWrapper
	{
		/// <summary> Открыть сессию с регистрацией в локальном контексте нити
		/// </summary>
		/// <returns></returns>
		IDisposable OpenSession(bool useFixedDBSession = false);

		/// <summary> Закрыть сессию с "растегиванием" догруженных в неё объектов.
		/// </summary>
		void EndSession();

		/// <summary>
		/// Takes the unit of work as an Action, with the same useFixedDBSession flag as
		/// OpenSession.
		/// </summary>
		void OpenSessionPerAction(Action action, bool useFixedDBSession = false);

		/// <summary> Проверка на наличие установленной активной сессии NHibernate.
		/// </summary>
		bool IsActive { get; }

		/// <summary>
		/// Each of these returns an ITransactionHelper, whose IsActive and
		/// IsRolbackedByExceptionOnCommit can be checked afterwards.
		/// </summary>
		ITransactionHelper BeginTransaction();

		ITransactionHelper CommitTransaction();

		ITransactionHelper RollbackTransaction();

		ITransactionHelper GetTransactionHelper();

		void DoInTransaction(Action action);

		void DoInTransaction(Action<ITransactionHelper> action);

		void DoInTransactionLazy(Action action);

		void DoInTransactionLazy(Action<ITransactionHelper> action);

		/// <summary>
		/// Up to three arguments go in as parameters, so the delegate need not capture locals; the
		/// Func forms also return TRes, and lazy defaults to false.
		/// </summary>
		void DoInTransaction<T>(Action<T> action, T prm, bool lazy = false);

		void DoInTransaction<T, T1>(Action<T, T1> action, T prm, T1 prm1, bool lazy = false);

		void DoInTransaction<T, T1, T2>(Action<T, T1, T2> action, T prm, T1 prm1, T2 prm2, bool lazy = false);

		TRes DoInTransaction<T, TRes>(Func<T, TRes> func, T prm, bool lazy = false);

		TRes DoInTransaction<T, T1, TRes>(Func<T, T1, TRes> func, T prm, T1 prm1, bool lazy = false);

		TRes DoInTransaction<T, T1, T2, TRes>(Func<T, T1, T2, TRes> func, T prm, T1 prm1, T2 prm2, bool lazy = false);

		bool IsInTransaction { get; }

		/// <summary>
		/// The key is a tuple of transaction id and wrapper type, so each wrapper type holds at
		/// most one AfterTransactionEventData entry per transaction.
		/// </summary>
		Dictionary<(Guid transactionId, Type wrapperType), AfterTransactionEventData> ActionsAfterTransactionEnds { get; }

		/// <summary>
		/// Chain these as in NHibernate.Linq: start with Fetch for a single reference or FetchMany
		/// for a collection, then go one level deeper with ThenFetch or ThenFetchMany on the
		/// returned IFetchRequest.
		/// </summary>
		IFetchRequest<TOriginating, TRelated> Fetch<TOriginating, TRelated>(
			IQueryable<TOriginating> query,
			Expression<Func<TOriginating, TRelated>> relatedObjectSelector);
		IFetchRequest<TOriginating, TRelated> FetchMany<TOriginating, TRelated>(
			IQueryable<TOriginating> query,
			Expression<Func<TOriginating, IEnumerable<TRelated>>> relatedObjectSelector);
		IFetchRequest<TQueried, TRelated> ThenFetch<TQueried, TFetch, TRelated>(
			IFetchRequest<TQueried, TFetch> query,
			Expression<Func<TFetch, TRelated>> relatedObjectSelector);
		IFetchRequest<TQueried, TRelated> ThenFetchMany<TQueried, TFetch, TRelated>(
			IFetchRequest<TQueried, TFetch> query, 
			Expression<Func<TFetch, IEnumerable<TRelated>>> relatedObjectSelector);
		IAuditReader AuditReader();

		/// <summary>
		/// In NHibernate terms, a transient entity has never been saved, while a detached entity is
		/// persisted but not held by this session.
		/// </summary>
		bool IsEntityDetached(IEntity entity);
		bool IsEntityTransient(IEntity entity);

		bool IsEntityDirty(IEntity ent);
		void Evict1stLevelCacheByType<TEntity>();
		void Evict1stLevelCacheByType(Type tp);
		void Evict(IEntityWithExtenders entity);
		void SetReadOnly(IEntityWithExtenders entity, bool readOnly);
		void Evict1stLevelCache();

		IEnumerable<T> EntitiesIn1stCache<T>();
		IEnumerable<IEntity> EntitiesIn1stCache(Type tp);

		T SearchIn1stCache<T>(object id) where T : class, IEntity;
		object SearchIn1stCache(string className, object id);

		/// <summary>
		/// Takes a region name such as CacheRegions.LONG_TERM.
		/// </summary>
		void Clear2LCache(string regionName);
		void AddDataToCache(string key, object value);
		object GetDataFromCache(string key);

		DatabaseCommand CreateCommand(string sql);

		DateTime GetServerDateTime();
		string DBServerName { get; }
		string DBName { get; }
		T Unproxy<T>(T proxy) where T : class;
		IDriver NhibDriver { get; }
		
	}
}
