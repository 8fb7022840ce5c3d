/*
 * Holds one NHibernate session per helper and creates it lazily: InitSession installs a
 * Lazy<ISesWrapper> factory, and that factory opens and configures the session the first time
 * SesWrapper is read. Flush mode and default read-only values set while no session exists are kept
 * in nullable fields, applied by the factory, and then cleared. Every transaction goes through a
 * single TransactionHelper that lasts as long as this object. The DoInTransaction overloads begin
 * a transaction, run the delegate, commit, and on an exception roll back, unless the exception
 * came from the commit itself. Query, criteria, get and save calls are passed to the wrapper,
 * while eviction, read-only and first-level-cache scans check _sesWrapper.IsValueCreated first so
 * they never open a session just to do nothing.
 */
using Castle.Core.Logging;
using log4net;
using NHibernate;
using NHibernate.Driver;
using NHibernate.Engine;
using NHibernate.Envers;
using NHibernate.Persister.Collection;
using NHibernate.Persister.Entity;
using NHibernate.Proxy;
using MiroLin.BL.DB;
using MiroLin.BL.NHibSession;
using MiroLin.BL.NhibTune;
using MiroLin.BL.WindsorTools;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Runtime.CompilerServices;
using MiroLin.BL.Logging;
using MiroLin.Tools;
using MiroLin.BL.NHibSession;
using MiroLin.BL.UDF;
using NHibernate.Linq;

namespace MiroLin.BL
{
	[SuppressMessage("Microsoft.Performance", "CA1001:TypesThatOwnDisposableFieldsShouldBeDisposable")]
	public sealed class SessionHelper : INHibSessionHelper
	{
		/// <summary>
		/// Not readonly because Dispose sets it to null.
		/// </summary>
		private Lazy<INhibConfigurationFactory> _configurationFactory;
		private readonly Lazy<IConectionContext> _connectionContext;
		/// <summary>
		/// Static, so it is shared by every instance. It is read once from the first session
		/// factory used by any helper, and fixed-connection sessions then use it to create their
		/// own connections.
		/// </summary>
		private static IDriver _driver;
		/// <summary>
		/// Maps each unproxied entity type to its persister for IsEntityTransient. Only entries are
		/// added, so the cache lasts across session rebuilds.
		/// </summary>
		readonly Dictionary<Type, IEntityPersister> _persistersCache = new Dictionary<Type, IEntityPersister>();
		/// <summary>
		/// Keyed by transaction id and wrapper type. In this class only Clear empties it.
		/// </summary>
		public Dictionary<(Guid transactionId, Type wrapperType), AfterTransactionEventData> ActionsAfterTransactionEnds { get; } = new Dictionary<(Guid tranid, Type tp), AfterTransactionEventData>();

		INhibConfigurationFactory ConfigurationFactory => _configurationFactory.Value;
		IConectionContext ConnectionContext => _connectionContext.Value;

		/// <summary>
		/// EndSession runs first so that an active transaction is rolled back before the
		/// transaction helper is disposed.
		/// </summary>
		public void Dispose()
		{
			
			EndSession();
			_transHelper?.Dispose();
			_configurationFactory = null;
		}

		public SessionHelper(Lazy<INhibConfigurationFactory> nHibConfigurationFactory,
						Lazy<IConectionContext> connectionCntx)
		{
			// Created once for each SessionHelper and kept through every InitSession. It receives
			// this helper so it can reach the current session.
			_transHelper = new TransactionHelper(this);
			_configurationFactory = nHibConfigurationFactory;
			_connectionContext = connectionCntx;
			// Only installs the lazy factory. No session or connection is opened until SesWrapper
			// is first read.
			InitSession(false);
		}

		/// <summary>
		/// On the constructor's first call _sesWrapper is null, so the teardown is skipped. On
		/// later calls a session that was already created is disposed and replaced by a fresh lazy
		/// factory that takes the given connection mode.
		/// </summary>
		private void InitSession(bool useFixedDBSession)
		{
			// ReSharper disable once UseNullPropagation
			if (_sesWrapper?.IsValueCreated ?? false)
			{
				// Transaction locals and the broken flag are reset first, so the next session does
				// not inherit the state of a failed transaction.
				_transHelper.ClearLocals();
				_transHelper.IsSesBroken = false;
				_sesWrapper.Value.Dispose();
				if (_dbConn != null)
				{
					// A connection opened in fixed mode belongs to this class, not to NHibernate,
					// so it must be closed here after its session is disposed.
					_dbConn.Close();
					_dbConn = null;
				}
			}

			// Runs on the first SesWrapper access and captures useFixedDBSession from this
			// InitSession call.
			_sesWrapper = new Lazy<ISesWrapper>(() =>
			{
				var sf = ConfigurationFactory.GetSessionFactory(ConnectionContext);

				// A throwaway session is opened only to read the driver, and because _driver is
				// static this happens once per process.
				if (_driver == null)
				{
					var s = sf.OpenSession();
					// ReSharper disable once AccessToDisposedClosure
					InitDriver(s);
					s.Close();
				}


				ISession s1;
				if (useFixedDBSession)
				{
					// In fixed mode the helper opens its own connection and passes it to the
					// session, so the session stays on one physical connection until InitSession
					// closes it.
					_dbConn = _driver.CreateConnection();
					_dbConn.ConnectionString = ConnectionContext.GetConnectionString();
					_dbConn.Open();

					s1 = sf.WithOptions().Connection(_dbConn).OpenSession();
				}
				else
					s1 = sf.OpenSession();

				// Deferred values are used once and then cleared. For example, setting FlushMode
				// to Auto before the first access gives this session Auto, but the next rebuilt
				// session goes back to Commit unless the value is set again.
				s1.FlushMode = _deferredFlushMode ?? FlushMode.Commit;
				_deferredFlushMode = null;
				// The session is read-only if the operation context has the ReadOnly context
				// active, or if DefaultReadOnly was set to true before the session existed.
				s1.DefaultReadOnly = (IocContainer.Get<IOprnContext>().IsContextActive(SesionContext.ReadOnly)) || (_defaultReadOnly ?? false);
				_defaultReadOnly = null;
				// The configurers run while holding the SyncRoot of the MVC session storage, so
				// they never run at the same time as other code that locks that storage.
				lock (IocContainer.Get<IMvcSessionManager>().GetStorage().SyncRoot)
				{
					foreach (var elem in IocContainer.GetAll<ISessionConfigurerNhib>()) elem.Configure(s1);
				}
				return new NSesWrapper { Ses = s1 };
			});
			// The audit reader is bound to the previous ISession, so it is dropped here and
			// AuditReader builds a new one on its next call.
			_auditReader = null;
		}

		/// <summary>
		/// If no session has filled the static driver yet, the driver is read from the current
		/// session, which creates that session.
		/// </summary>
		public IDriver NhibDriver => _driver ?? GetSessionImplementation().Factory.ConnectionProvider.Driver;

		private static void InitDriver(ISession s)
		{
			if(_driver != null)return;
			// The static logger object serves as a lock for the whole process. The second check
			// inside the lock makes sure only the first thread assigns the driver.
			lock(_log)
			{
				if (_driver != null) return;
				_driver = s.GetSessionImplementation().Factory.ConnectionProvider.Driver;
			}
		}

		readonly TransactionHelper _transHelper;
		/// <summary>
		/// Reading this creates the session. Members that must not open a session test
		/// _sesWrapper.IsValueCreated instead.
		/// </summary>
		internal ISesWrapper SesWrapper => _sesWrapper.Value;
		private Lazy<ISesWrapper> _sesWrapper;
		/// <summary>
		/// The cast relies on the lazy factory, which only ever produces an NSesWrapper.
		/// </summary>
		public ISession NhibSession => ((NSesWrapper) SesWrapper).Ses;

		private DbConnection _dbConn;

		public DbConnection Connection => SesWrapper.Connection;

		/// <summary>
		/// Returns false without creating a session when none exists yet.
		/// </summary>
		public bool IsConnected => _sesWrapper.IsValueCreated && SesWrapper.IsConnected;

		/// <summary>
		/// Rolls back an active transaction, rebuilds the session only if one was created, and
		/// clears the per-session data cache in both cases.
		/// </summary>
		public void EndSession()
		{
			if (IsInTransaction)
				RollbackTransaction();
			if (_sesWrapper.IsValueCreated)
				InitSession(false);
			_cache?.Clear();
		}

		/// <summary>
		/// The return value is this helper, so disposing it, for example in a using block, runs
		/// Dispose and with it EndSession.
		/// </summary>
		public IDisposable OpenSession(bool useFixedDBSession = false)
		{
			if (_sesWrapper.IsValueCreated)
				InitSession(useFixedDBSession);
			_cache?.Clear();
			return this;
		}

		/// <summary>
		/// A null action opens nothing. EndSession runs in finally, so an exception from the action
		/// rolls back any open transaction and discards the session.
		/// </summary>
		public void OpenSessionPerAction(Action action, bool useFixedDBSession = false)
		{
			if (action == null)
				return;
			OpenSession(useFixedDBSession);
			try
			{
				action();
			}
			finally
			{
				EndSession();
			}
		}

		public void Flush()
		{
			SesWrapper.Flush();
		}

		public ISessionFactory SessionFactory => SesWrapper.SessionFactory;

		public ISQLQuery CreateSQLQuery(string queryString)
		{
			return SesWrapper.CreateSQLQuery(queryString);
		}


		/// <summary>
		/// Same test as IsConnected, exposed through ISessionHelper.
		/// </summary>
		bool ISessionHelper.IsActive => _sesWrapper.IsValueCreated && SesWrapper.IsConnected;

		public bool Is2dCashSupported => SesWrapper.Is2dCashSupported;

		public ITransaction BeginNhibTransaction()
		{
			return SesWrapper.BeginNhibTransaction();
		}


		public ITransaction BeginNhibTransaction(IsolationLevel isolationLevel)
		{
			return SesWrapper.BeginNhibTransaction(isolationLevel);
		}


		/// <summary>
		/// В случае если нестед транзакция создана перед этим с параметром lazy = false, то при переходе
		/// нестед транзакции в состояние сломанной индикация будет записана в <see cref="ISessionHelper.IsSesBroken"/>
		/// Поэтому будьте аккуратны с невозвращаемой ссылкой в этом случае сброса IsSesBroken не будет из-за того что ITransactionHelper
		/// берется в методе и больше нигде не запоминается.
		/// </summary>
		/// <returns></returns>
		public ITransactionHelper BeginTransaction()
		{
			return BeginTransactionImpl(false);
		}

		public ITransactionHelper BeginTransactionLazy()
		{
			return BeginTransactionImpl(true);
		}

		/// <summary>
		/// While the broken flag is set, IsInTransaction is false, so EndSession does not roll back
		/// here. It only replaces the session, and InitSession clears the flag. Both modes return
		/// the same shared helper.
		/// </summary>
		private ITransactionHelper BeginTransactionImpl(bool lazy)
		{
			if (!lazy && SesWrapper == null)
				throw new NoSessionException();
			if (_transHelper.IsSesBroken)
				EndSession();
			if (lazy)
				_transHelper.BeginLazy();
			else
				_transHelper.Begin();
			return _transHelper;
		}

		public ITransactionHelper CommitTransaction()
		{
			// Commit, rollback and GetTransactionHelper all require a session that already exists,
			// and throw NoSessionException otherwise.
			if (!_sesWrapper.IsValueCreated)
				throw new NoSessionException();
			_transHelper.Commit();
			return _transHelper;
		}

		public ITransactionHelper RollbackTransaction()
		{
			if (!_sesWrapper.IsValueCreated)
				throw new NoSessionException();
			_transHelper.Rollback();
			return _transHelper;
		}

		public ITransactionHelper GetTransactionHelper()
		{
			if (!_sesWrapper.IsValueCreated)
				throw new NoSessionException();
			return _transHelper;
		}

		/// <summary>
		/// Begins the transaction in its constructor. _onCommit is set before Commit is called, so
		/// if the commit itself throws, OnException skips the rollback.
		/// </summary>
		private struct TrHlp
		{
			internal readonly ITransactionHelper _tr;
			public TrHlp(SessionHelper ses, bool lazy)
			{
				_tr = ses.BeginTransactionImpl(lazy);
				_onCommit = false;
			}
			bool _onCommit;
			public void Commit()
			{
				_onCommit = true;
				_tr.Commit();
			}

			public void OnException()
			{
				if (!_onCommit)
					_tr.Rollback();
			}
		}

		/// <summary>
		/// All the generic overloads follow the same pattern: check the delegate, begin, invoke,
		/// commit, and on an exception roll back unless the commit had started, then rethrow.
		/// </summary>
		public void DoInTransaction<T>(Action<T> action, T prm, bool lazy = false)
		{
			if (action == null) throw new ArgumentNullException(nameof(action));
			var tr = new TrHlp(this, lazy);
			try
			{
				action(prm);
				tr.Commit();
			}
			catch (Exception)
			{
				tr.OnException();
				throw;
			}
		}

		public void DoInTransaction<T, T1>(Action<T, T1> action, T prm, T1 prm1, bool lazy = false)
		{
			if (action == null) throw new ArgumentNullException(nameof(action));
			var tr = new TrHlp(this, lazy);
			try
			{
				action(prm, prm1);
				tr.Commit();
			}
			catch (Exception)
			{
				tr.OnException();
				throw;
			}
		}

		public void DoInTransaction<T, T1, T2>(Action<T, T1, T2> action, T prm, T1 prm1, T2 prm2, bool lazy = false)
		{
			if (action == null) throw new ArgumentNullException(nameof(action));
			var tr = new TrHlp(this, lazy);
			try
			{
				action(prm, prm1, prm2);
				tr.Commit();
			}
			catch (Exception)
			{
				tr.OnException();
				throw;
			}
		}



		public TRes DoInTransaction<T, TRes>(Func<T, TRes> func, T prm, bool lazy = false)
		{
			if (func == null) throw new ArgumentNullException(nameof(func));
			var tr = new TrHlp(this, lazy);
			try
			{
				var ret = func(prm);
				tr.Commit();
				return ret;
			}
			catch (Exception)
			{
				tr.OnException();
				throw;
			}
		}

		public TRes DoInTransaction<T, T1, TRes>(Func<T, T1, TRes> func, T prm, T1 prm1, bool lazy = false)
		{
			if (func == null) throw new ArgumentNullException(nameof(func));
			var tr = new TrHlp(this, lazy);
			try
			{
				var ret = func(prm, prm1);
				tr.Commit();
				return ret;
			}
			catch (Exception)
			{
				tr.OnException();
				throw;
			}
		}

		public TRes DoInTransaction<T, T1, T2, TRes>(Func<T, T1, T2, TRes> func, T prm, T1 prm1, T2 prm2,
			bool lazy = false)
		{
			if (func == null) throw new ArgumentNullException(nameof(func));
			var tr = new TrHlp(this, lazy);
			try
			{
				var ret = func(prm, prm1, prm2);
				tr.Commit();
				return ret;
			}
			catch (Exception)
			{
				tr.OnException();
				throw;
			}
		}

		public void DoInTransaction(Action action)
		{
			DoInTransactionImpl(null, action, false);
		}

		public void DoInTransaction(Action<ITransactionHelper> action)
		{
			DoInTransactionImpl(action, null, false);
		}

		public void DoInTransactionLazy(Action action)
		{
			DoInTransactionImpl(null, action, true);
		}

		public void DoInTransactionLazy(Action<ITransactionHelper> action)
		{
			DoInTransactionImpl(action, null, true);
		}

		/// <summary>
		/// Both delegates are optional. The one taking the transaction helper runs first. If both
		/// are null, an empty transaction is begun and committed.
		/// </summary>
		public void DoInTransactionImpl(Action<ITransactionHelper> action, Action action1, bool lazy)
		{
			var tr = new TrHlp(this, lazy);
			try
			{
				action?.Invoke(tr._tr);
				action1?.Invoke();
				tr.Commit();
			}
			catch (Exception)
			{
				tr.OnException();
				throw;
			}
		}

		/// <summary>
		/// True only when a session exists, its NHibernate transaction is active, and the helper
		/// has not marked the session as broken.
		/// </summary>
		public bool IsInTransaction => _sesWrapper.IsValueCreated && (SesWrapper.NhibTransaction?.IsActive ?? false)
		                                                     && !_transHelper.IsSesBroken;


		public ITransaction NhibTransaction => !_sesWrapper.IsValueCreated ? null : SesWrapper.NhibTransaction;

		public IQueryable<TEntity> Query<TEntity>()
		{
			return SesWrapper.Query<TEntity>();
		}

		private IAuditReader _auditReader;

		/// <summary>
		/// Created once per session. InitSession resets it to null.
		/// </summary>
		public IAuditReader AuditReader()
		{
			return _auditReader ?? (_auditReader = AuditReaderFactory.Auditer(NhibSession));
		}

		#region IFetchRequest Methods

		public IFetchRequest<TOriginating, TRelated> Fetch<TOriginating, TRelated>(IQueryable<TOriginating> query, 
			System.Linq.Expressions.Expression<Func<TOriginating, TRelated>> relatedObjectSelector)
		{
			// Wraps NHibernate's fetch request so that ThenFetch and ThenFetchMany can unwrap it
			// again.
			return new FetchRequest<TOriginating, TRelated>(EagerFetchingExtensionMethods.Fetch(query, relatedObjectSelector));
		}

		public IFetchRequest<TOriginating, TRelated> FetchMany<TOriginating, TRelated>(IQueryable<TOriginating> query,
			System.Linq.Expressions.Expression<Func<TOriginating, IEnumerable<TRelated>>> relatedObjectSelector)
		{
			return new FetchRequest<TOriginating, TRelated>(EagerFetchingExtensionMethods.FetchMany(query, relatedObjectSelector));
		}

		public IFetchRequest<TQueried, TRelated> ThenFetch<TQueried, TFetch, TRelated>(IFetchRequest<TQueried, TFetch> query,
			System.Linq.Expressions.Expression<Func<TFetch, TRelated>> relatedObjectSelector)
		{
			if (query == null) throw new ArgumentNullException("query");

			// Only accepts requests built by these methods. Any other IFetchRequest implementation
			// makes the cast throw InvalidCastException.
			return new FetchRequest<TQueried, TRelated>(((FetchRequest<TQueried, TFetch>) query).NhFetchRequest.ThenFetch(relatedObjectSelector));
		}

		public IFetchRequest<TQueried, TRelated> ThenFetchMany<TQueried, TFetch, TRelated>(IFetchRequest<TQueried, TFetch> query, 
			System.Linq.Expressions.Expression<Func<TFetch, IEnumerable<TRelated>>> relatedObjectSelector)
		{
			if (query == null) throw new ArgumentNullException("query");

			return new FetchRequest<TQueried, TRelated>(((FetchRequest<TQueried, TFetch>)query).NhFetchRequest.ThenFetchMany(relatedObjectSelector));
		}
		#endregion

		public IQuery CreateQuery(string hqlQuery)
		{
			return SesWrapper.CreateQuery(hqlQuery);
		}

		public IQuery GetNamedQuery(string queryName)
		{
			return SesWrapper.GetNamedQuery(queryName);
		}

		public ICriteria CreateCriteria<T>()
			where T : class
		{
			return SesWrapper.CreateCriteria<T>();
		}

		public ICriteria CreateCriteria<T>(string alias)
			where T : class
		{
			return SesWrapper.CreateCriteria<T>(alias);
		}

		public ICriteria CreateCriteria(Type persistentClass)
		{
			return SesWrapper.CreateCriteria(persistentClass);
		}

		public ICriteria CreateCriteria(Type persistentClass, string alias)
		{
			return SesWrapper.CreateCriteria(persistentClass, alias);
		}

		public ICriteria CreateCriteria(string entityName)
		{
			return SesWrapper.CreateCriteria(entityName);
		}

		public ICriteria CreateCriteria(string entityName, string alias)
		{
			return SesWrapper.CreateCriteria(entityName, alias);
		}

		public IQueryOver<T, T> QueryOver<T>() where T : class
		{
			return SesWrapper.QueryOver<T>();
		}

		public IQueryOver<T, T> QueryOver<T>(System.Linq.Expressions.Expression<Func<T>> alias) where T : class
		{
			return SesWrapper.QueryOver(alias);
		}

		public NHibernate.Stat.IStatistics SessionStatistics => SesWrapper.SessionStatistics;

		public ISessionImplementor GetSessionImplementation()
		{
			return SesWrapper.GetSessionImplementation();
		}

		/// <summary>
		/// A null entity, or a helper with no session, counts as detached. A transient entity
		/// counts as not detached. Otherwise the entity is detached when the session does not
		/// contain it.
		/// </summary>
		public bool IsEntityDetached(IEntity entity)
		{
			if (entity == null)
				return true;
			if (!_sesWrapper.IsValueCreated)
				return true;
			if (IsEntityTransient(entity))
				return false;
			return !SesWrapper.Contains(entity);
		}

		/// <summary>
		/// With no session, the entity counts as transient when its Id is null or equals
		/// GetDefault() of the id's own type. With a session, the persister decides, and ById is
		/// used when no persister is found.
		/// </summary>
		public bool IsEntityTransient(IEntity entity)
		{
			if (entity == null) throw new ArgumentNullException("entity");
			if (!_sesWrapper.IsValueCreated)
				return ById(entity);
			// Keying on the unproxied type lets a proxy and its real entity share one cache entry.
			var type = entity.GetTypeUnproxied();
			if (!_persistersCache.TryGetValue(type, out var persister))
			{
				persister = GetSessionImplementation().GetEntityPersister(entity);
				_persistersCache.Add(type, persister);
			}

			// IsTransient may return null when NHibernate cannot decide (an assigned key, as a currency's code):
			// then, as NHibernate's own save decides, an entity neither in the session nor in the database is new
			// (a key made of its owner's references, as an extender's, stays taken as persistent).
			return persister != null ? persister.IsTransient(entity, GetSessionImplementation()) ?? (!persister.IdentifierType.IsComponentType && !SesWrapper.Contains(entity) && GetSessionImplementation().PersistenceContext.GetDatabaseSnapshot(entity.Id, persister) == null) : ById(entity);


			bool ById(IEntity ent)
			{
				var id = ent.Id;
				if (id == null) return true;
				return id.Equals(id.GetType().GetDefault());
			}
		}

		/// <summary>
		/// Transient entities always count as dirty. For all others a simple comparison of their
		/// state decides.
		/// </summary>
		public bool IsEntityDirty(IEntity ent)
		{
			return IsEntityTransient(ent) || EntityDirtyStateHelper.IsDirtyEntity(this, ent, DirtyAnalysisMode.CmpSimple);

		}
		
		/// <summary>
		/// Remove this instance from the session cache. Changes to the instance will not be synchronized with the database. This operation cascades to associated instances if the association is mapped with <c>cascade="evict"</c>.
		/// </summary>
		/// <param name="obj"></param>
		public void Evict(object obj)
		{
			// With no session there is nothing to evict. Entities with extenders go to the
			// overload that also evicts their extenders and UDF groups.
			if (!_sesWrapper.IsValueCreated) return;
			if (obj is IEntityWithExtenders en)
			{
				Evict(en);
				return;
			}
			SesWrapper.Evict(obj);
		}

		/// <summary>
		/// Разорвать ассоциацию между сущностью и NHibernate сессией и всеми присоенительными объектами <see cref="IEntityWithExtenders"/>
		/// </summary>
		/// <param name="entity"></param>

		public void Evict(IEntityWithExtenders entity)
		{
			DoWithAllEntWithExtMemebers(entity, x => SesWrapper.Evict(x));
		}



		public void SetReadOnly(object entityOrProxy, bool readOnly)
		{
			if (!_sesWrapper.IsValueCreated) return;
			if (entityOrProxy is IEntityWithExtenders en)
			{
				SetReadOnly(en, readOnly);
				return;
			}

			SesWrapper.SetReadOnly(entityOrProxy, readOnly);
		}

		public void SetReadOnly(IEntityWithExtenders entity, bool readOnly)
		{
			// Members that the session does not hold are skipped. The others are set to the
			// requested read-only state.
			DoWithAllEntWithExtMemebers(entity, x =>
			{
				if (SesWrapper.Contains(x))
					SesWrapper.SetReadOnly(x, readOnly);
			});

		}

		/// <summary>
		/// Applies the action in a fixed order: non-null extenders first, then each UDF group, and
		/// the entity itself last. With no session or a null entity it does nothing.
		/// </summary>
		private void DoWithAllEntWithExtMemebers(IEntityWithExtenders entity, Action<object> action)
		{
			if (!_sesWrapper.IsValueCreated || entity == null) return;
			foreach (var extGr in entity.Extenders)
			{
				if (extGr.Value==null)
					continue;
				action(extGr.Value);
			}

			var udfStore = ((IEntityWithExtendersInt)entity).UDFStore;
			if (udfStore != null)
				foreach (var udfGr in udfStore)
					action(udfGr);
			action(entity);
		}

		public bool Contains(object obj)
		{
			return _sesWrapper.IsValueCreated && SesWrapper.Contains(obj);
		}

		public bool DefaultReadOnly
		{
			// With no session, the getter returns the deferred value, with unset meaning false,
			// and the setter stores the value for InitSession to apply.
			get => !_sesWrapper.IsValueCreated ? _defaultReadOnly == true : SesWrapper.DefaultReadOnly;
			set
			{
				if (_sesWrapper.IsValueCreated) SesWrapper.DefaultReadOnly = value;
				else _defaultReadOnly = value;
			}
		}

		/// <summary>
		/// Created on first use through Cache. OpenSession and EndSession clear it, but Clear does
		/// not.
		/// </summary>
		Dictionary<string, object> _cache;

		/// <summary>
		/// The after-transaction actions are cleared even when no session exists.
		/// </summary>
		public void Clear()
		{
			if (_sesWrapper.IsValueCreated) SesWrapper.Clear();
			ActionsAfterTransactionEnds.Clear();
		}

		public void Evict1stLevelCacheByType<TEntity>()
		{
			if (!_sesWrapper.IsValueCreated) return;
			// ToArray takes a snapshot because evicting changes EntityEntries, which would
			// otherwise be modified while being enumerated.
			foreach (var entity in EntitiesIn1stCache<TEntity>().ToArray())
				SesWrapper.Evict(entity);
		}

		public void Evict1stLevelCacheByType(Type tp)
		{
			if (!_sesWrapper.IsValueCreated) return;
			foreach (var entity in EntitiesIn1stCache(tp).ToArray())
				SesWrapper.Evict(entity);
		}

		public void Evict1stLevelCache()
		{
			if (!_sesWrapper.IsValueCreated) return;
			foreach (var entity in EntitiesIn1stCache().ToArray())
				SesWrapper.Evict(entity);
		}

		public IEnumerable<T> EntitiesIn1stCache<T>()
		{
			if (!_sesWrapper.IsValueCreated) yield break;
			var pc = GetSessionImplementation().PersistenceContext;
			if (pc == null)
				yield break;
			foreach (var entity in pc.EntityEntries.Keys.OfType<T>())
				yield return entity;
		}

		/// <summary>
		/// Matches the exact runtime type, so subclasses and proxy types of tp are not returned.
		/// </summary>
		public IEnumerable<IEntity> EntitiesIn1stCache(Type tp)
		{
			if (!_sesWrapper.IsValueCreated) yield break;
			var pc = GetSessionImplementation().PersistenceContext;
			if (pc == null)
				yield break;
			foreach (var entity in pc.EntityEntries.Keys.OfType<IEntity>())
			{
				if (entity.GetType() == tp)
					yield return entity;
			}
		}

		public IEnumerable<object> EntitiesIn1stCache()
		{
			if (!_sesWrapper.IsValueCreated) yield break;
			// ReSharper disable once UseNullPropagation
			var pc = GetSessionImplementation().PersistenceContext;
			if (pc == null)
				yield break;
			foreach (var entity in pc.EntityEntries.Keys)
				yield return entity;
		}


		/// <summary>
		/// With no session, returns null before the name is resolved. The full name is tried before
		/// the short name, and an unknown name throws. Ids are compared with Equals on boxed
		/// values, so a long 5 does not match a stored int 5.
		/// </summary>
		public object SearchIn1stCache(string className, object id)
		{
			if (!_sesWrapper.IsValueCreated) return null;
			var tp = EntityMetaDataManager.EntityTypeByFullName(className) ??
			         EntityMetaDataManager.EntityTypeByShortName(className);

			if (tp == null) throw new BLException("Mapping not found for: " + className);

			var pc = GetSessionImplementation().PersistenceContext;
			if (pc == null)
				return null;

			return pc.EntityEntries.Keys.OfType<IEntity>().Where(x => x.GetType() == tp).FirstOrDefault(x => x.Id.Equals(id));
		}


		public T SearchIn1stCache<T>(object id) where T : class, IEntity
		{
			if (!_sesWrapper.IsValueCreated) return default;
			var pc = GetSessionImplementation().PersistenceContext;
			if (pc == null)
				return default;

			// Ids are compared with Equals on the boxed values, so the argument must have the same
			// type as the entity's id.
			return pc.EntityEntries.Keys.OfType<T>().FirstOrDefault(x => x.Id.Equals(id));
		}


		/// <summary>
		/// Эта операция чистит кэши запросов, а также "сбрасывает" гетты из регионов
		/// </summary>
		/// <param name="regionName"></param>
		public void Clear2LCache(string regionName)
		{
			// Reads the factory through SesWrapper, so this creates a session if none exists.
			var factory = (ISessionFactoryImplementor) SesWrapper.SessionFactory;
			factory.EvictQueries(regionName);
			// With prefix "app" and region "ref", the name compared against cache regions is
			// "app.ref".
			var fullRegionName = string.IsNullOrEmpty(factory.Settings.CacheRegionPrefix)
				? regionName
				: factory.Settings.CacheRegionPrefix + '.' + regionName;
			foreach (var role in factory.GetAllCollectionMetadata().Values)
			{
				var persister = role as ICollectionPersister;
				if (persister?.Cache != null && persister.Cache.RegionName == fullRegionName)
					factory.EvictCollection(persister.Role);
			}

			foreach (var entityName in factory.GetAllClassMetadata().Values)
			{
				IEntityPersister persister = entityName as IEntityPersister;
				if (persister?.Cache != null && persister.Cache.RegionName == fullRegionName)
					factory.EvictEntity(persister.EntityName);
			}
		}

		public DatabaseCommand CreateCommand(string sql)
		{
			if (sql == null) throw new ArgumentNullException(nameof(sql));
			// The SQL is parsed for parameters before the command is built.
			var commandParameters = ParametrizedDBCommandBuilder.ParseParametrizedSQL(sql);
			return new DatabaseCommand(commandParameters);
		}

		[SuppressMessage("ReSharper", "UnusedMember.Global")]
		public DateTime GetServerDateTime()
		{
			// Reads the first column of the single row that SQL Server's getdate() returns.
			using (var reader = CreateCommand("SELECT getdate() AS DT").ExecuteReader())
			{
				reader.Read();
				return reader.GetDateTime(0);
			}
		}

		public string DBServerName
		{
			get
			{
				// The cast requires a Microsoft.Data.SqlClient connection. The result has the form
				// "server | VER:" followed by the @@VERSION text.
				var serverName = ((Microsoft.Data.SqlClient.SqlConnection) SesWrapper.Connection).DataSource;
				using (var reader = CreateCommand("select @@VERSION").ExecuteReader())
				{
					reader.Read();
					string version = reader.GetString(0);
					reader.Close();
					return serverName + " | VER:" + version;
				}
			}
		}

		public string DBName => SesWrapper.Connection.Database;

		public T Unproxy<T>(T proxy) where T : class
		{
			// Only uninitialized proxies are resolved through the persistence context. Initialized
			// proxies and plain entities are returned unchanged.
			return proxy == null ? null : (proxy.GetType().IsNHibProxy() && ((INHibernateProxy)proxy).HibernateLazyInitializer.IsUninitialized
				? GetSessionImplementation().PersistenceContext.UnproxyAndReassociate(proxy)
				: proxy) as T;
		}

		#region INHibSessionHelper members

		public object Get(string entityName, object id)
		{
			return SesWrapper.Get(entityName, id);
		}

		public T Get<T>(object id)
		{
			return SesWrapper.Get<T>(id);
		}

		public T Get<T>(object id, LockMode lockMode)
		{
			return SesWrapper.Get<T>(id, lockMode);
		}

		public T Load<T>(object id)
		{
			return SesWrapper.Load<T>(id);
		}

		public void SaveOrUpdate(object obj)
		{
			SesWrapper.SaveOrUpdate(obj);
		}

		public void Save(object obj)
		{
			SesWrapper.Save(obj);
		}

		public void Delete(object obj)
		{
			SesWrapper.Delete(obj);
		}

		public object Merge(object obj)
		{
			return SesWrapper.Merge(obj);
		}

		public T Merge<T>(T entity) where T : class
		{
			return SesWrapper.Merge(entity);
		}

		#endregion

		#region Cache Members

		/// <summary>
		/// Created on first access.
		/// </summary>
		private Dictionary<string, object> Cache => _cache ?? (_cache = new Dictionary<string, object>());

		public void AddDataToCache(string key, object value)
		{
			// Dictionary.Add throws ArgumentException when the key is already present.
			Cache.Add(key, value);
		}

		public object GetDataFromCache(string key)
		{
			// Returns null for a missing key.
			return Cache.TryGetValue(key, out var msc) ? msc : default;
		}

		#endregion

		private FlushMode? _deferredFlushMode;

		public FlushMode FlushMode
		{
			// With no session, returns the deferred value, or Commit when none is set. The setter
			// stores the value for InitSession to apply.
			get => !_sesWrapper.IsValueCreated ? _deferredFlushMode??FlushMode.Commit : SesWrapper.FlushMode;
			set
			{
				if (_sesWrapper.IsValueCreated) SesWrapper.FlushMode = value;
				else _deferredFlushMode = value;
			}
		}

		private bool? _defaultReadOnly;
		/// <summary>
		/// Also serves as the lock object in InitDriver.
		/// </summary>
		private static readonly ILogger _log = LogTools.GetCurrentClassLogger();
	}
}
