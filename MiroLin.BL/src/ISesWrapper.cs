/*
 * Wraps an NHibernate session, covering connection and transaction access, flushing, the SQL, HQL,
 * named, Criteria, QueryOver and LINQ query styles, first-level cache control, and session-style
 * reads and writes; it is disposable.
 */
using System;
using System.Data;
using System.Linq;
using NHibernate;
using NHibernate.Engine;
using NHibernate.Stat;
using MiroLin.BL.NhibTune;

namespace MiroLin.BL
{
	/// <summary>
	/// Обертка хелпера для NH сессии
	/// </summary>
	public interface ISesWrapper : IDisposable {
		System.Data.Common.DbConnection Connection { get; }

		bool IsConnected { get; }

		/// <summary>
		/// Поддерживает ли драйвер запроса 2 уровня кэш базы
		/// </summary>
		bool Is2dCashSupported { get; }

		void Flush();
		
		ISessionFactory SessionFactory { get; }

		ISQLQuery CreateSQLQuery(string queryString);
		/// <summary>
		/// Returns NHibernate's own ITransaction, and the overload also takes an ADO.NET isolation
		/// level.
		/// </summary>
		ITransaction BeginNhibTransaction();

		ITransaction BeginNhibTransaction(IsolationLevel isolationLevel);

		ITransaction NhibTransaction { get; }

		IQueryable<TEntity> Query<TEntity>();
		IQuery CreateQuery(string hqlQuery);
		
		IQuery GetNamedQuery(string queryName);
		ICriteria CreateCriteria<T>() where T : class;
		ICriteria CreateCriteria<T>(string alias) where T : class;
		ICriteria CreateCriteria(System.Type persistentClass);
		ICriteria CreateCriteria(System.Type persistentClass, string alias);
		ICriteria CreateCriteria(string entityName);
		ICriteria CreateCriteria(string entityName, string alias);
		IQueryOver<T, T> QueryOver<T>() where T : class;
		IQueryOver<T, T> QueryOver<T>(System.Linq.Expressions.Expression<Func<T>> alias) where T : class;

		IStatistics SessionStatistics { get; }

		ISessionImplementor GetSessionImplementation();
		
		#region Key operstions: Contains, Evict, SetReadOnly, DefaultReadOnly
		/// <summary>
		/// In NHibernate, Evict detaches an object from the first-level cache and read-only
		/// entities skip dirty checking; DefaultReadOnly applies this to entities loaded later.
		/// </summary>
		bool Contains(object obj);
		void Evict(object obj);
		void SetReadOnly(object entityOrProxy, bool readOnly);
		bool DefaultReadOnly { get; set; }
		#endregion

		#region Session like operations
		void Clear();
		object Get(string entityName, object id);
		/// <summary>
		/// These match ISession, where Get returns null for an unknown id and Load may return an
		/// uninitialized proxy that fails only when accessed.
		/// </summary>
		T Get<T>(object id);
		T Get<T>(object id, LockMode lockMode);
		T Load<T>(object id);

		void SaveOrUpdate(object obj);
		void Save(object obj);
		void Delete(object obj);

		/// <summary>
		/// In ISession, Merge returns the persistent instance and leaves the passed object
		/// detached, so callers use the return value.
		/// </summary>
		object Merge(object obj);
		T Merge<T>(T entity) where T : class;

		FlushMode FlushMode { get; set; }
		#endregion
	}
}
