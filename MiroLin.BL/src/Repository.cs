/*
 * Loads, validates, saves, deletes, clones and serializes an NHibernate-mapped entity T together
 * with its extender entities, which share the master's id, and its UDF rows. Eager loads become
 * memoized fetch-join HQL strings that run as session futures, and the entity, UDF and extender
 * loaders are registered first so one enumeration executes them together. Writes split entities
 * into new and stored ones, validate each group under ValidationScope contexts pushed on
 * OperationCtx, then save all of them in one transaction through SaveOrUpdateImpl, which records
 * changes and fires events and notificators. Instance fields act as scratch buffers between the
 * steps of a call, and static fields cache per-T metadata.
 */
namespace MiroLin.BL
{
	using System;
	using System.Collections;
	using System.Collections.Generic;
	using System.Linq;
	using System.Linq.Expressions;
	using System.Reflection;
	using System.Text;

	using NHibernate;
	using NHibernate.Linq;
	using NHibernate.Mapping;
	using NHibernate.Persister.Entity;
	using NHibernate.Properties;
	using NHibernate.Type;

	using MiroLin.BL.EntityConfiguration;
	using MiroLin.BL.EntityConfiguration.Attributes;
	using MiroLin.BL.EntityTemplates;
	using MiroLin.BL.Localization;
	using MiroLin.BL.NhibTune;
	using MiroLin.BL.Serialization;
	using MiroLin.BL.ShadowCopy;
	using MiroLin.BL.UDF;
	using MiroLin.BL.Validation;
	using MiroLin.Tools;

	/// <summary>
	/// Generic base repository. Its virtual hooks for saving, deleting, rights checks, validation
	/// tags and copy rules let subclasses change behaviour without reordering the load, validate
	/// and save steps. T needs a public parameterless constructor because new entities, templates
	/// and clones are created with new T().
	/// </summary>
	public class Repository<T, TId> : RepositoryBase, IRepository<T, TId> where T : class, IEntity<TId>, new() where TId : IEquatable<TId>
	{
		#region Fields and prop.-s

		/// <summary>
		/// Message of the aggregate ValidationException built when the master, its extenders or its
		/// UDFs fail; the per-entity details go into InvalidEntities, not into this text.
		/// </summary>
		protected const string VALIDATION_ERRORS = "Validation errors.";

		/// <summary>
		/// One list reused by every GetWithEagerDetailsBuilder call: each call clears it, refills
		/// it and returns this same instance, so a caller must read the queries it needs before the
		/// builder runs again.
		/// </summary>
		private List<IEnumerable<T>> _futureQueries;

		/// <summary>
		/// Hands the result from the collection Update to Update(T). It holds what the last
		/// SaveOrUpdateImpl returned (the merged session instance for a detached entity), and
		/// Update(T) reads and then clears it.
		/// </summary>
		private T _lastUpdated;

		/// <summary>
		/// Last wrapper saved by the extender-aware Update; the plain collection Update copies its
		/// Entity into _lastUpdated when it was routed through wrappers.
		/// </summary>
		private EntityWithExtenders<T, TId> _lastUpdatedExt;

		#region Validatable Entities List

		/// <summary>
		/// Scratch lists for splitting one Update call into new and stored entities.
		/// InitValidateListAndAddElement rebuilds them on each call, and they are only used when
		/// the call holds more than one element.
		/// </summary>
		private List<T> _toInsertValidation;
		private List<T> _toUpdateValidation;
		private List<EntityWithExtenders<T, TId>> _toInsertValidationExt;
		private List<EntityWithExtenders<T, TId>> _toUpdateValidationExt;

		#endregion Validatable Entities List

		#region EntArrays

		/// <summary>
		/// Lazily created single-element wrappers that let the single-entity overloads pass one
		/// item to code that takes a collection; each use sits inside a using block.
		/// </summary>
		private OneElementArray<T> _entArray;

		private OneElementArray<IEntity> _entArrayIEnt;

		private OneElementArray<EntityWithExtenders<T, TId>> _entArrayExt;

		/// <summary>
		/// Validation managers cached per unproxied entity type for the lifetime of this repository
		/// instance.
		/// </summary>
		private Dictionary<Type, IEntityValidationManager> _vlaMgrs;

		/// <summary>
		/// Extender repositories are resolved once per extender type and repository instance
		/// through a local memoizer, then cast to the TId-typed interface, since an extender shares
		/// its master's id type.
		/// </summary>
		private readonly Func<Type, IRepositoryInt<TId>> _getExtenderRepositoryByType = CacheHelper.MemoizeLocal((Type t) => (IRepositoryInt<TId>)RepositoryHelper.GetRepositoryByType(t));

		#endregion EntArrays

		#region IEntityRepositoryUpdateNotificator

		/// <summary>
		/// Notificators fetched from the container on the first save. The static flag next to them
		/// lets every instance for this T skip the container once a lookup found none.
		/// </summary>
		private IReadOnlyCollection<IEntityRepositoryUpdateNotificator<T, TId>> _updateNotificators;
		private static bool? _hasUpdateNotificators;
		private static IReadOnlyCollection<Type> _dependentExtenderTypes;

		#endregion IEntityRepositoryUpdateNotificator

		#region Extenders

		/// <summary>
		/// Static fields of a generic class exist once per closed Repository&lt;T, TId&gt;, so
		/// these caches are shared by all instances for the same T.
		/// </summary>
		private static IList<Type> _extendersTypes;
		private static bool? _isAllExtendersOptional;
		/// <summary>
		/// Loader slots for the eager GetWithExtenders: index 0 is the entity, 1 the UDFs (null
		/// when none are configured), and 2 onward one per ExtendersTypes entry in the same order.
		/// The many-id array holds loaded lists instead of delegates.
		/// </summary>
		private Func<object>[] _ldrsWithExt;
		private object[] _ldrsWithExtMult;

		#endregion Extenders

		#region ToFutureLoaders

		/// <summary>
		/// Pending deferred loads: DoToFuterLoads invokes each key once and then hands back the
		/// values.
		/// </summary>
		private Dictionary<Func<bool>, object> _toFutures;

		#endregion ToFutureLoaders

		#endregion Fields and prop.-s

		#region Repository

		#region Loads

		/// <summary>
		/// Casts each boxed id to TId, so an id of another type throws InvalidCastException, and
		/// then defers to the typed overload.
		/// </summary>
		public IReadOnlyList<IEntity> GetByIds(IReadOnlyCollection<object> ids) => GetByIds(ids.Select(s => (TId)s).AsReadOnlyCollection());

		/// <summary>
		/// Returns the stored entities among ids, in whatever order the queries yield them, and
		/// skips ids that have no row. Null throws; an empty collection still runs one query.
		/// </summary>
		public IReadOnlyList<T> GetByIds(IReadOnlyCollection<TId> ids)
		{
			if (ids == null)
			{
				throw new ArgumentNullException(nameof(ids));
			}

			var result = new List<T>(ids.Count);

			// Each batch runs in its own DoInTransaction call and appends to the shared result
			// list.
			void LoadBatch(List<T> res, IReadOnlyCollection<TId> idsToLoad)
			{
				Ses.DoInTransaction(() =>
				{
					res.AddRange(this.Queryable.Where(t => idsToLoad.Contains(t.Id)));
				});
			}

			// Ids are cut into chunks of RepoBatchSize to bound the IN list. With 2500 ids and a
			// batch size of 1000 the loop loads 1000, 1000 and 500, advancing i by the smaller of
			// the batch size and what remains.
			if (ids.Count < RepoBatchSize)
			{
				LoadBatch(result, ids);
			}
			else
			{
				for (var i = 0; i < ids.Count;)
				{
					var x = ids
						.Skip(i)
						.Take(RepoBatchSize)
						.ToList();

					LoadBatch(result, x);
					i += ids.Count <= i + RepoBatchSize ? ids.Count - i : RepoBatchSize;
				}
			}

			return result;
		}

		public object Get(object id, EagerLoadingMode eagerLoading = EagerLoadingMode.None)
		{
			return Get((TId)id, eagerLoading);
		}

		public object GetOT(TId id, EagerLoadingMode eagerLoading = EagerLoadingMode.None)
		{
			return Get(id, eagerLoading);
		}

		/// <summary>
		/// EagerLoadingMode.None maps to a plain ISession.Get, which yields null when there is no
		/// row; any other mode goes through the fetch-join queries of GetWithEagerDetails. The
		/// repository and the arguments are passed into the transaction lambda as parameters.
		/// </summary>
		public virtual T Get(TId id, EagerLoadingMode eagerLoading = EagerLoadingMode.None)
		{
			return Ses.DoInTransaction((repo, pid, peagerLoading) =>
				 peagerLoading.HasFlags(EagerLoadingMode.None) ? repo.Ses.Get<T>(pid) : repo.GetWithEagerDetails(pid, peagerLoading), this, id, eagerLoading);
		}

		public System.Func<object> GetLazyLoader(object id, EagerLoadingMode eagerLoading = EagerLoadingMode.None, bool noMasterMode = false)
		{
			return GetLazyLoader((TId)id, eagerLoading, noMasterMode);
		}

		public System.Func<object> GetLazyLoaderOT(TId id, EagerLoadingMode eagerLoading = EagerLoadingMode.None, bool noMasterMode = false)
		{
			return GetLazyLoader(id, eagerLoading, noMasterMode);
		}

		/// <summary>
		/// Returns a delegate instead of an entity. For eager modes the HQL futures are registered
		/// now, so they run together with the session's other pending futures when the delegate
		/// first enumerates q. qs[0] carries the root rows; the remaining queries fill fetched
		/// collections on the same session instances.
		/// </summary>
		public System.Func<T> GetLazyLoader(TId id, EagerLoadingMode eagerLoading = EagerLoadingMode.None, bool noMasterMode = false)
		{
			if (eagerLoading.HasFlags(EagerLoadingMode.None))
			{
				return () => this.Get(id, EagerLoadingMode.None);
			}

			// Translates the public EagerLoadingMode into the private EagareLoadMode flags, which
			// key the memoized HQL set; noMasterMode drops an extender's Master relation from the
			// fetch joins.
			var mode = EagareLoadMode.None;
			AddFlag(ref mode, EagareLoadMode.eagerLoadCascadeDetails, eagerLoading.HasFlags(EagerLoadingMode.CascadeDetails));
			AddFlag(ref mode, EagareLoadMode.eagerLoadFirstLevelRelations, eagerLoading.HasFlags(EagerLoadingMode.FirstLevelRelations));
			AddFlag(ref mode, EagareLoadMode.noMasterMode, noMasterMode);

			IReadOnlyList<IEnumerable<T>> qs = GetWithEagerDetailsBuilder(id, mode);
			if (qs.Count > 0)
			{
				IEnumerable<T> q = qs[0];
				return () => q.FirstOrDefault();
			}

			// No HQL was produced for this mode, so the delegate falls back to a plain Get.
			return () => this.Get(id, EagerLoadingMode.None);
		}

		public IList GetLoaderOT(IReadOnlyCollection<TId> ids, EagerLoadingMode eagerLoading = EagerLoadingMode.None, bool noMasterMode = false)
		{
			return GetLoaderImpl(ids, eagerLoading, noMasterMode);
		}

		public IList<T> GetLoader(IReadOnlyCollection<TId> ids, EagerLoadingMode eagerLoading = EagerLoadingMode.None, bool noMasterMode = false)
		{
			return GetLoaderImpl(ids, eagerLoading, noMasterMode);
		}

		/// <summary>
		/// Unlike the lazy loader, this runs the first query at once with ToList, which also
		/// executes the other pending futures. Fetch joins over collections can repeat a root
		/// entity, and DoLoadWithExtendersMult drops those repeats by id.
		/// </summary>
		private List<T> GetLoaderImpl(IReadOnlyCollection<TId> ids, EagerLoadingMode eagerLoading = EagerLoadingMode.None, bool noMasterMode = false)
		{
			if (eagerLoading.HasFlags(EagerLoadingMode.None))
			{
				return GetByIds(ids).ToList();
			}

			var mode = EagareLoadMode.None;
			AddFlag(ref mode, EagareLoadMode.eagerLoadCascadeDetails, eagerLoading.HasFlags(EagerLoadingMode.CascadeDetails));
			AddFlag(ref mode, EagareLoadMode.eagerLoadFirstLevelRelations, eagerLoading.HasFlags(EagerLoadingMode.FirstLevelRelations));
			AddFlag(ref mode, EagareLoadMode.noMasterMode, noMasterMode);

			IReadOnlyList<IEnumerable<T>> qs = GetWithEagerDetailsBuilder(ids, mode);
			if (qs.Count > 0)
			{
				return qs[0].ToList();
			}

			return GetByIds(ids).ToList();
		}

		/// <summary>
		/// Used by Get for eager modes. noOnnlyRootHql keeps GetWithEagerDetailsHqlsImpl from
		/// adding a bare root query when no relation qualifies, so that case falls back to
		/// ISession.Get.
		/// </summary>
		private T GetWithEagerDetails(TId id, EagerLoadingMode eagerLoading = EagerLoadingMode.FirstLevelRelations)
		{
			var mode = EagareLoadMode.None;
			AddFlag(ref mode, EagareLoadMode.eagerLoadCascadeDetails, eagerLoading.HasFlags(EagerLoadingMode.CascadeDetails));
			AddFlag(ref mode, EagareLoadMode.eagerLoadFirstLevelRelations, eagerLoading.HasFlags(EagerLoadingMode.FirstLevelRelations));
			AddFlag(ref mode, EagareLoadMode.noOnnlyRootHql, true);

			IReadOnlyList<IEnumerable<T>> qs = GetWithEagerDetailsBuilder(id, mode);
			if (qs.Count > 0)
			{
				return qs[0].FirstOrDefault();
			}

			return Ses.Get<T>(id);
		}

		/// <summary>
		/// Sets val when toAdd is true and otherwise leaves flags as they are, so a flag is never
		/// cleared here. The XOR yields val for a clear flag with toAdd true (0 becomes val), and
		/// also for a set flag with toAdd false, where OR-ing an already set bit changes nothing.
		/// </summary>
		private static void AddFlag(ref EagareLoadMode flags, EagareLoadMode val, bool toAdd)
		{
			flags |= flags.HasFlags(val) ^ toAdd ? val : EagareLoadMode.None;
		}

		[Flags]
		private enum EagareLoadMode
		{
			None = 0,
			eagerLoadCascadeDetails = 0x01,
			eagerLoadFirstLevelRelations = 0x02,
			noMasterMode = 0x04,
			noOnnlyRootHql = 0x08
		}

		private IReadOnlyList<IEnumerable<T>> GetWithEagerDetailsBuilder(TId id, EagareLoadMode mode)
		{
			return GetWithEagerDetailsBuilder(new List<TId> { id }.AsReadOnly(), mode);
		}

		/// <summary>
		/// Builds one future per HQL string, each bound to the whole id collection as the :id list.
		/// An empty HQL set returns an empty array and leaves _futureQueries untouched.
		/// </summary>
		private IReadOnlyList<IEnumerable<T>> GetWithEagerDetailsBuilder(IReadOnlyCollection<TId> id, EagareLoadMode mode)
		{
			IReadOnlyCollection<string> qs = _getWithEagerDetailsHqls(mode);

			if (qs.Count == 0)
			{
				return System.Array.Empty<IEnumerable<T>>();
			}

			if (_futureQueries == null)
			{
				_futureQueries = new List<IEnumerable<T>>(qs.Count);
			}
			else
			{
				_futureQueries.Clear();
			}

			_futureQueries.AddRange(qs.Select(q =>
				Ses.CreateQuery(q).SetParameterList("id", id).Future<T>()));

			return _futureQueries;
		}

		/// <summary>
		/// Memoized globally per mode under a key that names T, so the metadata walk happens once
		/// per entity type and mode. The HQL strings hold no ids, only the :id parameter.
		/// </summary>
		private static readonly Func<EagareLoadMode, IReadOnlyCollection<string>> _getWithEagerDetailsHqls =
			CacheHelper.MemoizeGlobal<EagareLoadMode, IReadOnlyCollection<string>>(GetWithEagerDetailsHqls, $"{nameof(Repository<T, TId>)}<{typeof(T).Name}>#_getWithEagerDetailsHqls", true);

		/// <summary>
		/// Looks up the NHibernate persister for T to get the identifier property name used in the
		/// WHERE clause. Without a persister there is no HQL, and callers fall back to a plain Get.
		/// </summary>
		private static IReadOnlyCollection<string> GetWithEagerDetailsHqls(EagareLoadMode mode)
		{
			IEntityPersister prs = NHibSession.SessionExtentions.GetEntityPersister(IocContainer.Get<ISessionHelper>().GetSessionImplementation(), typeof(T));

			if (prs == null)
			{
				return System.Array.Empty<string>();
			}

			return new List<string>(GetWithEagerDetailsHqlsImpl(null, null, typeof(T), prs.IdentifierPropertyName, mode));
		}

		/// <summary>
		/// Walks the relations of entType and, by recursion, of its base classes, sharing qs and
		/// refRels across levels. Each non-Ref relation gets its own fetch-join query, so two
		/// joined collections never multiply rows in one result. All Ref relations are combined
		/// into one query placed first. For example, a Ref Currency and a Detail Lines with both
		/// flags give FROM T x LEFT JOIN FETCH x.Currency y0 WHERE x.Id IN (:id), followed by FROM
		/// T x LEFT JOIN FETCH x.Lines y WHERE x.Id IN (:id).
		/// </summary>
		private static IList<string> GetWithEagerDetailsHqlsImpl(IList<string> qs, List<Tuple<string, bool>> refRels, Type entType, string idName, EagareLoadMode mode)
		{
			// Decides how one qualifying relation is fetched. An extender's Master relation is
			// skipped in noMasterMode. When the related type is itself an extender, a non-Ref role
			// gets its own query that also fetches that extender's Master, and a Ref is marked so
			// the combined Ref query fetches its Master too.
			void AddRel(KeyValuePair<string, EntityMapMetaDataRel> rel)
			{
				var toProcess = rel.Key != "Master" ||
					!typeof(IEntityExtender).IsAssignableFrom(entType) || !mode.HasFlags(EagareLoadMode.noMasterMode);

				bool isMasterMetaDataHint = false;
				if (typeof(IEntityExtender).IsAssignableFrom(rel.Value.MetaData.EntityType))
				{
					switch (rel.Value.Role)
					{
						case EntityRelRole.Relation:
						case EntityRelRole.Detail:
						case EntityRelRole.Many2Many:
							AddHql(rel.Key, true, idName);
							toProcess = false;
							break;
						case EntityRelRole.Ref:
							isMasterMetaDataHint = true;
							break;
					}
				}

				if (!toProcess)
				{
					return;
				}

				if (rel.Value.Role == EntityRelRole.Ref)
				{
					refRels.Add(new Tuple<string, bool>(rel.Key, isMasterMetaDataHint));
				}
				else
				{
					AddHql(rel.Key, false, idName);
				}
			}

			// An empty toJoin builds the bare root query. Otherwise the query LEFT JOIN FETCHes
			// the relation as y, and also y.Master as z when joinMaster is set.
			void AddHql(string toJoin, bool joinMaster, string idPropName)
			{
				string q;

				if (string.IsNullOrEmpty(toJoin))
				{
					q = "FROM " + typeof(T).FullName + " x " + "WHERE x." + idPropName + " IN (:id)";
				}
				else
				{
					string refEnt = string.Empty;
					if (joinMaster)
					{
						refEnt = "LEFT JOIN FETCH y.Master z";
					}

					q = "FROM " + typeof(T).FullName + " x LEFT JOIN FETCH x." + toJoin + " y " + refEnt + " WHERE x." + idPropName + " IN (:id)";
				}

				qs.Add(q);
			}

			// Aliases are numbered by position (y0, y1 and z0, z1 for their Masters) so several
			// Ref joins can share one query. Insert(0) makes this query qs[0], the one whose
			// results callers read.
			void AddRefRelsHql(string idPropName)
			{
				StringBuilder q = PooledStringBuilder.Get(512)
					.Append("FROM ")
					.Append(typeof(T).FullName)
					.Append(" x ");

				for (int i = 0; i < refRels.Count; i++)
				{
					Tuple<string, bool> refRel = refRels[i];
					string iString = i.ToStringInvariant();
					q.Append(" LEFT JOIN FETCH x.")
						.Append(refRel.Item1)
						.Append(" y")
						.Append(iString);
					if (refRel.Item2)
					{
						q.Append(" LEFT JOIN FETCH y")
						.Append(iString)
						.Append(".Master z")
						.Append(iString);
					}
				}

				q.Append(" WHERE x.")
					.Append(idPropName)
					.Append(" IN (:id)");
				qs.Insert(0, PooledStringBuilder.GetStringAndRelease(q));
			}

			if (qs == null)
			{
				qs = new List<string>();
			}

			// Only the outermost call creates refRels, so only that call emits the combined Ref
			// query, after the base classes have added their Refs.
			bool refRelsIsNull = false;
			if (refRels == null)
			{
				refRels = new List<Tuple<string, bool>>();
				refRelsIsNull = true;
			}

			EntityMapMetaData md = EntityMetaDataManager.EntityMetaData(entType);
			foreach (KeyValuePair<string, EntityMapMetaDataRel> rel in md.Relations)
			{
				// Details qualify under eagerLoadCascadeDetails; Ref, Relation and Many2Many
				// qualify under eagerLoadFirstLevelRelations. A Detail without the cascade flag
				// falls into the else branch, is not listed there, and is not fetched.
				if (rel.Value.Role == EntityRelRole.Detail && mode.HasFlags(EagareLoadMode.eagerLoadCascadeDetails))
				{
					AddRel(rel);
				}
				else
				{
					if (rel.Value.Role == EntityRelRole.Ref || rel.Value.Role == EntityRelRole.Relation || rel.Value.Role == EntityRelRole.Many2Many)
					{
						if (mode.HasFlags(EagareLoadMode.eagerLoadFirstLevelRelations))
						{
							AddRel(rel);
						}
					}
				}
			}

			if (md.IsInherited)
			{
				GetWithEagerDetailsHqlsImpl(qs, refRels, md.BaseClass, idName, mode);
			}

			if (refRelsIsNull && refRels.Count > 0)
			{
				AddRefRelsHql(idName);
			}

			// When nothing qualified, a root-only query keeps qs[0] usable for loaders, unless
			// noOnnlyRootHql asks for an empty result.
			if (qs.Count == 0 && !mode.HasFlags(EagareLoadMode.noOnnlyRootHql))
			{
				AddHql(string.Empty, false, idName);
			}

			return qs;
		}

		public IEntityWithExtenders GetWithExtenders(object id, EagerLoadingMode eagerLoading = EagerLoadingMode.None)
		{
			return GetWithExtenders((TId)id, eagerLoading);
		}

		/// <summary>
		/// For eager modes, registers futures for the entity, its UDFs and every extender before
		/// entering the transaction, so the first delegate invoked in DoLoadWithExtenders executes
		/// them together. Extenders load in noMasterMode because slot 0 already supplies the
		/// master. A missing entity yields null instead of an exception.
		/// </summary>
		public virtual EntityWithExtenders<T, TId> GetWithExtenders(TId id, EagerLoadingMode eagerLoading = EagerLoadingMode.None)
		{
			if (eagerLoading.HasFlags(EagerLoadingMode.None))
			{
				// Without eager loading, LoadExtendersForEntity attaches the extenders and UDFs
				// and may defer them.
				return LoadExtendersForEntity(() => this.Get(id, EagerLoadingMode.None), EagerLoadingMode.None);
			}

			IList<Type> exts = ExtendersTypes;

			// The slot array is sized once. ExtendersTypes is a static per-T cache, so its Count
			// does not change between calls.
			if (_ldrsWithExt == null)
			{
				_ldrsWithExt = new Func<object>[exts.Count + 2];
			}

			_ldrsWithExt[0] = GetLazyLoader(id, eagerLoading, false);
			_ldrsWithExt[1] = GetUDFLazyLoader(id);
			for (var i = 0; i < exts.Count; i++)
			{
				IRepositoryInt<TId> extensionRepository = GetExtenderRepositoryByType(exts[i]);
				_ldrsWithExt[i + 2] = extensionRepository.GetLazyLoaderOT(id, eagerLoading, true);
			}

			try
			{
				return Ses.DoInTransaction((repo, pid) =>
				{
					var res = new EntityWithExtenders<T, TId>();
					try
					{
						repo.DoLoadWithExtenders(pid, res);
					}
					catch (EntityNotFoundException)
					{
						res = null;
					}

					return res;
				}, this, id);
			}
			finally
			{
				// Clears the slots even when loading throws, so the array keeps no delegates or
				// query results after the call.
				System.Array.Clear(this._ldrsWithExt, 0, this._ldrsWithExt.Length);
			}
		}

		private void DoLoadWithExtenders(TId id, EntityWithExtenders<T, TId> res)
		{
			// Invoking slot 0 enumerates the root future, which runs the session's batched
			// futures.
			T entity = (T)this._ldrsWithExt[0]();
			if (entity == null)
			{
				throw new EntityNotFoundException(id, typeof(T));
			}

			// An override that returns false stops here, leaving res with whatever the override
			// set and without UDFs or extenders.
			if (!TrySetEntityToEntityWithExtenders(res, entity))
			{
				return;
			}

			if (this._ldrsWithExt[1] != null)
			{
				var q = (IEnumerable<IEntityUDFBase<T, TId>>)this._ldrsWithExt[1]();
				res.UDFStore = new HashSet<IEntityUDFBase<T, TId>>(q);
			}

			// Slot i + 2 belongs to ExtendersTypes[i]; a null extender result is stored as a null
			// entry.
			for (int i = 0; i < Repository<T, TId>.ExtendersTypes.Count; ++i)
			{
				AddExtenderToEntity(res, Repository<T, TId>.ExtendersTypes[i], (IEntityExtender)this._ldrsWithExt[i + 2]());
			}
		}

		public IList GetWithExtenders(IReadOnlyCollection<object> ids, EagerLoadingMode eagerLoading = EagerLoadingMode.None)
		{
			return GetWithExtendersImpl(ids.Select(s => (TId)s).AsReadOnlyCollection(), eagerLoading);
		}

		public IReadOnlyList<EntityWithExtenders<T, TId>> GetWithExtenders(IReadOnlyCollection<TId> ids, EagerLoadingMode eagerLoading = EagerLoadingMode.None)
		{
			return GetWithExtendersImpl(ids, eagerLoading);
		}

		/// <summary>
		/// Many-id version: the loads are materialized lists rather than delegates, and UDFs and
		/// extenders are picked out per entity in DoLoadWithExtendersMult. Null ids throw; an empty
		/// collection returns an empty list without querying. With EagerLoadingMode.None each
		/// entity goes through LoadExtendersForEntity separately.
		/// </summary>
		protected virtual List<EntityWithExtenders<T, TId>> GetWithExtendersImpl(IReadOnlyCollection<TId> ids, EagerLoadingMode eagerLoading = EagerLoadingMode.None)
		{
			if (ids == null)
			{
				throw new ArgumentNullException(nameof(ids));
			}

			var res = new List<EntityWithExtenders<T, TId>>(ids.Count);

			if (ids.Count == 0)
			{
				return res;
			}

			if (eagerLoading.HasFlags(EagerLoadingMode.None))
			{
				foreach (T entity in GetByIds(ids))
				{
					res.Add(
						LoadExtendersForEntity(
							// ReSharper disable once ImplicitlyCapturedClosure
							() => entity, EagerLoadingMode.None
						)
					);
				}

				return res;
			}

			IList<Type> exts = ExtendersTypes;

			if (_ldrsWithExtMult == null)
			{
				_ldrsWithExtMult = new object[exts.Count + 2];
			}

			// Slot 0 is already a list. Slot 1 and the extender slots hold the rows of the whole
			// batch, not of one entity.
			_ldrsWithExtMult[0] = GetLoaderImpl(ids, eagerLoading, false);
			_ldrsWithExtMult[1] = GetUDFLoaderImpl(ids);
			for (var i = 0; i < exts.Count; i++)
			{
				IRepositoryInt<TId> extensionRepository = GetExtenderRepositoryByType(exts[i]);
				_ldrsWithExtMult[i + 2] = extensionRepository.GetLoaderOT(ids, eagerLoading, true);
			}

			try
			{
				res = Ses.DoInTransaction((repo, pids, pres) =>
				{
					try
					{
						repo.DoLoadWithExtendersMult(pids, pres);
					}
					catch (EntityNotFoundException)
					{
						// A missing root result turns the whole return value into null, not an
						// empty list.
						pres = null;
					}

					return pres;
				}, this, ids, res);
			}
			finally
			{
				System.Array.Clear(this._ldrsWithExtMult, 0, this._ldrsWithExtMult.Length);
			}

			return res;
		}

		private void DoLoadWithExtendersMult(IReadOnlyCollection<TId> ids, List<EntityWithExtenders<T, TId>> res)
		{
			IEnumerable<T> ents = (IEnumerable<T>)_ldrsWithExtMult[0];
			if (ents == null)
			{
				throw new EntityNotFoundException(ids, typeof(T));
			}

			// Fetch joins over collections return a root entity once per joined row, so toSkip
			// keeps only its first occurrence: ids 5, 5, 7 give two results.
			var toSkip = new HashSet<TId>(ids.Count);
			foreach (T entity in ents)
			{
				if (entity == null || toSkip.Contains(entity.Id))
				{
					continue;
				}

				toSkip.Add(entity.Id);
				var e = new EntityWithExtenders<T, TId>();
				if (!TrySetEntityToEntityWithExtenders(e, entity))
				{
					return;
				}

				if (this._ldrsWithExtMult[1] != null)
				{
					// The UDF rows hold the whole batch: the entity keeps those it owns.
					var q = (IEnumerable<IEntityUDFBase<T, TId>>)this._ldrsWithExtMult[1];
					e.UDFStore = new HashSet<IEntityUDFBase<T, TId>>(q.Where(x => entity.Id.Equals(x.Owner.Id)));
				}

				var idOfEntity = entity.Id;
				for (int i = 0; i < Repository<T, TId>.ExtendersTypes.Count; ++i)
				{
					// Each extender is picked from the batch by matching its Id to the master's
					// id, since an extender shares its master's id. When none matches, a null
					// entry is stored.
					AddExtenderToEntity(e, Repository<T, TId>.ExtendersTypes[i], ((IEnumerable<IEntityExtender>)this._ldrsWithExtMult[i + 2]).FirstOrDefault(x => x.Id.Equals(idOfEntity)));
				}

				res.Add(e);
			}

			toSkip.Clear();
		}

		/// <summary>
		/// With nothing pending, returns an empty array. Otherwise invokes every registered loader
		/// inside one transaction and then detaches the map, so the next call starts empty. The
		/// returned value collection stays readable because it belongs to the detached dictionary.
		/// </summary>
		public IEnumerable<object> DoToFuterLoads()
		{
			if (this._toFutures == null)
			{
				return _emptyObjectArray;
			}

			Ses.DoInTransaction(repo =>
			{
				foreach (var load in repo._toFutures.Keys)
				{
					load();
				}
			}, this);

			Dictionary<Func<bool>, object>.ValueCollection res = this._toFutures.Values;
			this._toFutures = null;
			return res;
		}

		private IRepositoryInt<TId> GetExtenderRepositoryByType(Type t)
		{
			return this._getExtenderRepositoryByType(t);
		}

		/// <summary>
		/// Subclass hook: the base only sets Entity and reports true, and both arguments must be
		/// non-null.
		/// </summary>
		protected virtual bool TrySetEntityToEntityWithExtenders(EntityWithExtenders<T, TId> entityWithExtender, T entity)
		{
			if (entityWithExtender == null)
			{
				throw new ArgumentNullException(nameof(entityWithExtender));
			}

			if (entity == null)
			{
				throw new ArgumentNullException(nameof(entity));
			}

			entityWithExtender.Entity = entity;
			return true;
		}

		/// <summary>
		/// Both overloads only check their arguments and add an Extenders entry keyed by extType. A
		/// null value is accepted and means the extender is absent:
		/// SaveOrUpdateImpl(EntityWithExtenders) deletes a stored one for it.
		/// </summary>
		protected virtual void AddExtenderToEntity(EntityWithExtenders<T, TId> entity, Type extType, EntityExtender<T, TId> extender)
		{
			if (entity == null)
			{
				throw new ArgumentNullException(nameof(entity));
			}

			if (extType == null)
			{
				throw new ArgumentNullException(nameof(extType));
			}

			entity.Extenders.Add(extType, extender);
		}

		protected virtual void AddExtenderToEntity(EntityWithExtenders<T, TId> entity, Type extType, IEntityExtender extender)
		{
			if (entity == null)
			{
				throw new ArgumentNullException(nameof(entity));
			}

			if (extType == null)
			{
				throw new ArgumentNullException(nameof(extType));
			}

			entity.Extenders.Add(extType, extender);
		}

		/// <summary>
		/// Builds the wrapper inside a transaction. The lazy wrapper is used when
		/// LazyExtendersAndUdfs is requested or when every extender type is optional, which
		/// includes a T with no extenders, since All over an empty list is true. Extenders then
		/// load on ExtendersInit, while only the LazyExtendersAndUdfs flag defers UDFs. A null
		/// entity returns the wrapper with nothing loaded.
		/// </summary>
		protected EntityWithExtenders<T, TId> LoadExtendersForEntity(Func<T> loadEntity, EagerLoadingMode eagerLoading)
		{
			return Ses.DoInTransaction((repo, ploadEntity, peagerLoading) =>
			{
				bool lazy = peagerLoading.HasFlags(EagerLoadingMode.LazyExtendersAndUdfs);
				bool optionalExtenders = Repository<T, TId>.IsAllExtendersOptional;

				EntityWithExtenders<T, TId> res = lazy | optionalExtenders ? new EntityWithExtendersLazy<T, TId>() : new EntityWithExtenders<T, TId>();

				res.Entity = ploadEntity();
				if (res.Entity == null)
				{
					return res;
				}

				var resl = lazy | optionalExtenders ? (EntityWithExtendersLazy<T, TId>)res : null;

				if (lazy | optionalExtenders)
				{
					// The delegate captures res and peagerLoading, so the deferred load uses the
					// same mode as the original call.
					resl.ExtendersInit = () =>
					{
						repo.LoadExtenders(res, peagerLoading);
					};
				}
				else
				{
					repo.LoadExtenders(res, peagerLoading);
				}

				if (lazy)
				{
					resl.UdfInit = () =>
					{
						repo.LoadUDFs(res);
					};
				}
				else
				{
					repo.LoadUDFs(res);
				}

				return res;
			}, this, loadEntity, eagerLoading);
		}

		/// <summary>
		/// Loads each extender by the master's id through its own repository and stores whatever
		/// GetOT returns, null included; res.Entity must already be set.
		/// </summary>
		protected void LoadExtenders(EntityWithExtenders<T, TId> res, EagerLoadingMode eagerLoading)
		{
			if (res == null)
			{
				throw new ArgumentNullException(nameof(res));
			}

			TId entityId = res.Entity.Id;
			foreach (Type extType in ExtendersTypes)
			{
				IRepositoryInt<TId> extensionRepository = this.GetExtenderRepositoryByType(extType);
				object entityExtension = extensionRepository.GetOT(entityId, eagerLoading);

				res.Extenders.Add(extType, (IEntityExtender)entityExtension);
			}
		}

		/// <summary>
		/// Получает расширения сущностей. Расширения тех типов, что отсутствуют,
		/// возвращены не будут, т.е. кол-во возвращенных расширений м.б. меньше кол-ва
		/// входящих id.
		/// </summary>
		public IEnumerable<IEntity<TId>> GetExtenders(IReadOnlyCollection<TId> ids)
		{
			if (ids == null)
			{
				throw new ArgumentNullException(nameof(ids));
			}

			IList<Type> exts = ExtendersTypes;
			if (exts.Count == 0 || ids.Count == 0)
			{
				return System.Array.Empty<IEntity<TId>>();
			}

			// No extender types or no ids return an empty array without queries. Otherwise each
			// extender type costs one Contains query, executed as AddRange enumerates it.
			var res = new List<IEntity<TId>>(ids.Count * exts.Count);

			foreach (Type extType in exts)
			{
				IRepositoryInt<TId> extensionRepository = GetExtenderRepositoryByType(extType);
				IQueryable<IEntity<TId>> q = (IQueryable<IEntity<TId>>)extensionRepository.Queryable;

				res.AddRange(q.Where(x => ids.Contains(x.Id)));
			}

			return res;
		}

		public Func<IEnumerable<IEntityUDFBase<T, TId>>> GetUDFLazyLoader(TId id)
		{
			return GetUDFLazyLoaderImpl(new[] { id });
		}

		public IEnumerable<IEntityUDFBase<T, TId>> GetUDFs(IReadOnlyCollection<TId> ids)
		{
			return GetUDFLazyLoaderImpl(ids)();
		}

		/// <summary>
		/// Returns null when T has no UDFs configured. Otherwise registers a future over the UDF
		/// entity, whose composite Id holds the owner, and returns a delegate that yields it, so
		/// the query runs with the session's next batch of futures.
		/// </summary>
		protected virtual Func<IEnumerable<IEntityUDFBase<T, TId>>> GetUDFLazyLoaderImpl(IReadOnlyCollection<TId> ids)
		{
			if (!UDFManagerBase.Instance.IsUDFsConfiguredForEntity(typeof(T)))
			{
				return null;
			}

			EntityMapMetaData md = EntityMetaDataManager.GetUDFMetaData(typeof(T));
			IFutureEnumerable<IEntityUDFBase<T, TId>> q = Ses
				.CreateQuery("FROM " + md.EntityType.FullName + " x WHERE x.Id.UDFOwnr.Id IN (:ids)")
				.SetParameterList("ids", ids)
				.Future<IEntityUDFBase<T, TId>>();

			return () => q;
		}

		/// <summary>
		/// Same query as the lazy loader, but executed at once with ToList.
		/// </summary>
		protected virtual IEnumerable<IEntityUDFBase<T, TId>> GetUDFLoaderImpl(IReadOnlyCollection<TId> ids)
		{
			if (!UDFManagerBase.Instance.IsUDFsConfiguredForEntity(typeof(T)))
			{
				return null;
			}

			EntityMapMetaData md = EntityMetaDataManager.GetUDFMetaData(typeof(T));
			return Ses
				.CreateQuery("FROM " + md.EntityType.FullName + " x WHERE x.Id.UDFOwnr.Id IN (:ids)")
				.SetParameterList("ids", ids)
				.Future<IEntityUDFBase<T, TId>>().ToList();
		}

		/// <summary>
		/// A transient entity gets fresh UDFs from InitUDFsForNewEntity without a query. With
		/// reloadLoaded false an existing UDFStore is kept, which is what the delete paths pass;
		/// otherwise the store is replaced from the database.
		/// </summary>
		protected void LoadUDFs(EntityWithExtenders<T, TId> res, bool reloadLoaded = true)
		{
			if (res == null)
			{
				throw new ArgumentNullException(nameof(res));
			}

			if (!UDFManagerBase.Instance.IsUDFsConfiguredForEntity(typeof(T)))
			{
				return;
			}

			if (res.Entity.IsTransient(Ses))
			{
				res.InitUDFsForNewEntity();
				return;
			}

			if (!reloadLoaded && res.UDFStore != null)
			{
				return;
			}

			Func<IEnumerable<IEntityUDFBase<T, TId>>> f = this.GetUDFLazyLoader(res.Entity.Id);
			res.UDFStore = new HashSet<IEntityUDFBase<T, TId>>(f());
		}

		#endregion Loads

		#region Validation

		/// <summary>
		/// When true, the public Validate methods and the collection and wrapper DoValidation
		/// overloads return early and report no results.
		/// </summary>
		public bool ValidationDisabled { get; set; }

		public void Validate(IEntityWithExtenders entityWithExtenders)
		{
			if (ValidationDisabled)
			{
				return;
			}

			Validate((EntityWithExtenders<T, TId>)entityWithExtenders);
		}

		public void ValidateWithExtenders(IEntityWithExtenders entityWithExtenders)
		{
			if (ValidationDisabled)
			{
				return;
			}

			Validate((EntityWithExtenders<T, TId>)entityWithExtenders);
		}

		public void Validate(EntityWithExtenders<T, TId> entityWithExtenders)
		{
			if (entityWithExtenders == null)
			{
				throw new ArgumentNullException(nameof(entityWithExtenders));
			}

			if (ValidationDisabled)
			{
				return;
			}

			ValidationException exc = ValidateWithExtendersImpl(entityWithExtenders);
			if (exc != null)
			{
				throw exc;
			}
		}

		/// <summary>
		/// Returns results instead of throwing: an empty list when everything is valid, otherwise
		/// the results stored under the first entry of InvalidEntities.
		/// </summary>
		public IReadOnlyCollection<IValidationResult> ValidateEntityWithExtenders(IEntityWithExtenders entityWithExtenders)
		{
			if (entityWithExtenders == null)
			{
				throw new ArgumentNullException(nameof(entityWithExtenders));
			}

			if (ValidationDisabled)
			{
				return Validator._noResults;
			}

			ValidationException exc = ValidateWithExtendersImpl((EntityWithExtenders<T, TId>)entityWithExtenders);
			if (exc == null)
			{
				return new List<IValidationResult>();
			}

			return exc.InvalidEntities.First().Value;
		}

		/// <summary>
		/// The scope follows the master's persistence state: a transient master validates as
		/// Insert, a stored one as Update.
		/// </summary>
		private ValidationException ValidateWithExtendersImpl(EntityWithExtenders<T, TId> entityWithExtenders)
		{
			ValidationScope scope = Ses.IsEntityTransient(entityWithExtenders.Entity) ? ValidationScope.Insert : ValidationScope.Update;
			return DoPersistenceValidationInContext(scope, this, entityWithExtenders, (repo, prm) => repo.DoValidation((EntityWithExtenders<T, TId>)prm));
		}

		public IReadOnlyCollection<IValidationResult> ValidateEntity(object entity)
		{
			if (!ValidationDisabled)
			{
				return DoValidation((T)entity);
			}

			return Validator._noResults;
		}

		/// <summary>
		/// Validates each entity and throws one ValidationException that holds all failures keyed
		/// by entity. An entity listed twice that fails both times makes Dictionary.Add throw
		/// ArgumentException instead.
		/// </summary>
		protected void DoValidation(IReadOnlyCollection<T> entities)
		{
			if (entities == null)
			{
				throw new ArgumentNullException(nameof(entities));
			}

			// EntityValidationContext.Disable (the schema tools' data initialization) turns it off for the operation.
			if (ValidationDisabled || OperationCtx.IsContextActive<EntityValidationContext>(EntityValidationContext.Disable))
			{
				return;
			}

			// Rights are checked once for the whole collection before any per-entity validation;
			// DoValidationImpl checks again for each entity with a single-element list.
			CheckFuncRightsForTopContext(entities);

			Dictionary<object, IReadOnlyCollection<IValidationResult>> invalidEntities = null;
			foreach (T entity in entities)
			{
				IReadOnlyCollection<IValidationResult> r = DoValidation(entity);
				if (r.Count == 0)
				{
					continue;
				}

				if (invalidEntities == null)
				{
					invalidEntities = new Dictionary<object, IReadOnlyCollection<IValidationResult>>();
				}

				invalidEntities.Add(entity, r);
			}

			if (invalidEntities == null)
			{
				return;
			}

			// The message counts and lists only results tied to a property; the others stay in
			// InvalidEntities only. Numbering stops after ten: with 12 property errors, n reaches
			// 11 on the eleventh, and " Err..." is appended in its place.
			List<IValidationResult> results = invalidEntities.SelectMany(p => p.Value).ToList();
			StringBuilder sb = PooledStringBuilder.Get(512);
			sb.AppendFormat(Cult.Inv(), SR.ValidationOfEntityNErrors, LocalizationHelper.GetEntityCaption(typeof(T)),
				results.Count(vr => !string.IsNullOrEmpty(vr.PropertyName)).ToStringInvariant());

			int n = 0;
			foreach (IValidationResult vr in results)
			{
				if (string.IsNullOrEmpty(vr.PropertyName))
				{
					continue;
				}

				if (++n > 10)
				{
					sb.Append(" Err...");
					break;
				}

				sb.Append(' ').Append(ValidationMessageHelper.GetErrorMessage(vr, n));
			}

			throw new ValidationException(PooledStringBuilder.GetStringAndRelease(sb)) { InvalidEntities = invalidEntities };
		}

		protected IReadOnlyCollection<IValidationResult> DoValidation(IEntity entity)
		{
			return DoValidationImpl(entity);
		}

		protected IReadOnlyCollection<IValidationResult> DoValidationWithExtenders(IEntityWithExtenders entity)
		{
			return DoValidationImpl(entity);
		}

		/// <summary>
		/// Tags handed to the validation manager. The base passes every active operation context;
		/// overrides can narrow them by entity or by new-state.
		/// </summary>
		protected virtual IReadOnlyCollection<object> GetValidationTags(IEntity entity, bool isNewEntity)
		{
			return OperationCtx.ActiveContexts;
		}

		/// <summary>
		/// Runs doValidation with a BusinessLogicOnlyValidationContext for the scope, and then the
		/// scope itself, pushed on OperationCtx. For any scope but Delete, the string context
		/// "ForBusinessLogicOnly" is pushed around both. The using blocks pop them in reverse order
		/// even when validation throws, and DoValidation(EntityWithExtenders) reads TopContext and
		/// the active contexts they set.
		/// </summary>
		protected virtual ValidationException DoPersistenceValidationInContext(ValidationScope context, Repository<T, TId> repo, object prm, Func<Repository<T, TId>, object, ValidationException> doValidation)
		{
			ValidationException DoInContext(Repository<T, TId> r, object p)
			{
				using (OperationCtx.AddContext(new BusinessLogicOnlyValidationContext<ValidationScope>(context)))
				using (OperationCtx.AddContext(context))
				{
					return doValidation(r, p);
				}
			}

			if (doValidation == null)
			{
				throw new ArgumentNullException(nameof(doValidation));
			}

			if (context == ValidationScope.Delete)
			{
				return DoInContext(repo, prm);
			}

			using (OperationCtx.AddContext("ForBusinessLogicOnly"))
			{
				return DoInContext(repo, prm);
			}
		}

		protected virtual IReadOnlyCollection<IValidationResult> DoValidationImpl(object entityObj)
		{
			if (entityObj == null)
			{
				throw new ArgumentNullException(nameof(entityObj));
			}

			if (ValidationDisabled)
			{
				return Validator._noResults;
			}

			// A wrapper is validated through its master entity only;
			// DoValidation(EntityWithExtenders) handles extenders and UDFs.
			return DoValidationImpl(entityObj is IEntityWithExtenders ewe ? ewe.MasterEntity : (IEntity)entityObj);
		}

		/// <summary>
		/// isDelete comes from the top operation context, so a Delete scope pushed by the caller
		/// decides it. The manager is chosen from the runtime type, so extenders and UDFs validated
		/// through here get their own managers.
		/// </summary>
		protected virtual IReadOnlyCollection<IValidationResult> DoValidationImpl(IEntity entity)
		{
			if (entity == null)
			{
				throw new ArgumentNullException(nameof(entity));
			}

			// Rights are checked for this one entity through the reused single-element array.
			using (EntArrayIEnt)
			{
				CheckFuncRightsForTopContext(EntArrayIEnt.GetAndSet(entity));
			}

			bool isNew = Ses.IsEntityTransient(entity);
			bool isDelete = OperationCtx.TopContext is ValidationScope scope && scope == ValidationScope.Delete;
			object[] tags = GetValidationTags(entity, isNew).AsArray();

			return GetValidationManager(entity.GetType(), MappingConvention.GetIdType(entity.GetType())).Validate(entity, tags, isDelete);
		}

		protected OneElementArray<IEntity> EntArrayIEnt => _entArrayIEnt ?? (_entArrayIEnt = new OneElementArray<IEntity>());

		/// <summary>
		/// NHibernate proxies are subclasses of the mapped type, so a proxy type is replaced by its
		/// BaseType and shares one cache entry and manager with the real class.
		/// </summary>
		protected IEntityValidationManager GetValidationManager(Type entityType, Type idType)
		{
			if (entityType == null)
			{
				throw new ArgumentNullException(nameof(entityType));
			}

			if (_vlaMgrs == null)
			{
				_vlaMgrs = new Dictionary<Type, IEntityValidationManager>();
			}

			if (NhibTune.TypeExtentions.IsNHibProxy(entityType))
			{
				entityType = entityType.BaseType;
			}

			if (_vlaMgrs.TryGetValue(entityType ?? throw new ArgumentNullException(nameof(entityType)), out IEntityValidationManager mgr))
			{
				return mgr;
			}

			mgr = EntityValidationManagerHelper.GetEntityValidationManager(entityType, idType);
			_vlaMgrs.Add(entityType, mgr);
			return mgr;
		}

		/// <summary>
		/// Validates every wrapper and merges all per-entity failures into one exception thrown
		/// after the loop, so the caller sees every invalid wrapper at once.
		/// </summary>
		protected void DoValidation(IEnumerable<EntityWithExtenders<T, TId>> entitiesWithExtenders)
		{
			if (entitiesWithExtenders == null)
			{
				throw new ArgumentNullException(nameof(entitiesWithExtenders));
			}

			if (ValidationDisabled)
			{
				return;
			}

			ValidationException exc = null;
			foreach (EntityWithExtenders<T, TId> entityWithExtenders in entitiesWithExtenders)
			{
				ValidationException exc1 = this.DoValidation(entityWithExtenders);
				if (exc1 != null)
				{
					if (exc == null)
					{
						exc = new ValidationException(Repository<T, TId>.VALIDATION_ERRORS);
					}

					exc1.InvalidEntities.ForEach(p => exc.InvalidEntities.Add(p.Key, p.Value));
				}
			}

			if (exc != null)
			{
				throw exc;
			}
		}

		/// <summary>
		/// Returns the exception instead of throwing it. The master is validated under the caller's
		/// context. Each extender is then validated in the scope that matches what saving will do
		/// to it: a null entry with a stored row is validated as a Delete, because SaveOrUpdateImpl
		/// deletes that row, and a transient extender of an updated master is validated as an
		/// Insert. UDFs are validated last.
		/// </summary>
		protected virtual ValidationException DoValidation(EntityWithExtenders<T, TId> entityWithExtenders)
		{
			if (entityWithExtenders == null)
			{
				throw new ArgumentNullException(nameof(entityWithExtenders));
			}

			if (ValidationDisabled)
			{
				return null;
			}

			ValidationException res = null;

			IReadOnlyCollection<IValidationResult> r = DoValidation(entityWithExtenders.Entity);
			if (r.Count > 0)
			{
				res = new ValidationException(Repository<T, TId>.VALIDATION_ERRORS);
				res.InvalidEntities.Add(entityWithExtenders.Entity, r);
			}

			// TopContext is expected to be the ValidationScope pushed by
			// DoPersistenceValidationInContext; businessLogicUpdate finds the business-logic
			// context of an Update even when it is not on top.
			var s = OperationCtx.TopContext as ValidationScope?;
			bool delete = s == ValidationScope.Delete;
			bool update = s == ValidationScope.Update;
			bool businessLogicUpdate = OperationCtx.ActiveContexts.FirstOrDefault(c => c is BusinessLogicOnlyValidationContext<ValidationScope>) is BusinessLogicOnlyValidationContext<ValidationScope> vc && vc.ValidationContext == ValidationScope.Update;

			TId id = entityWithExtenders.Entity.Id;
			foreach (Type extType in entityWithExtenders.Extenders.Keys)
			{
				IRepositoryInt<TId> extensionRepository = this.GetExtenderRepositoryByType(extType);
				IEntityExtender entityExtension = entityWithExtenders.Extenders[extType];

				bool deleteSaved = delete;
				if (entityExtension == null)
				{
					entityExtension = extensionRepository.GetOT(id, EagerLoadingMode.None) as IEntityExtender;
					if (entityExtension == null)
					{
						continue;
					}
					// delete is switched on only for this extender; the finally block restores the
					// saved value so later extenders use the caller's scope.
					delete = true;
				}

				IOprnContextHelper c1 = null;
				IOprnContextHelper c2 = null;
				IOprnContextHelper c3 = null;

				if (delete)
				{
					c1 = OperationCtx.AddContext(ValidationScope.Delete, true);
				}
				else if (update && Ses.IsEntityTransient(entityExtension))
				{
					c1 = OperationCtx.AddContext(ValidationScope.Insert, true);
				}
				else if (businessLogicUpdate && Ses.IsEntityTransient(entityExtension))
				{
					// For a business-logic-only update, these three Insert contexts mirror, in the
					// same nesting order, what DoPersistenceValidationInContext pushes for an
					// insert.
					c3 = OperationCtx.AddContext("ForBusinessLogicOnly");
					c2 = OperationCtx.AddContext(new BusinessLogicOnlyValidationContext<ValidationScope>(ValidationScope.Insert));
					c1 = OperationCtx.AddContext(ValidationScope.Insert, true);
				}

				try
				{
					r = DoValidation(entityExtension);
				}
				finally
				{
					// The contexts are removed in finally, so a throwing validation does not leave
					// an Insert or Delete scope active for the next extender.
					if (c1 != null)
					{
						OperationCtx.RemoveContext(c1);
					}
					if (c2 != null)
					{
						OperationCtx.RemoveContext(c2);
					}
					if (c3 != null)
					{
						OperationCtx.RemoveContext(c3);
					}

					delete = deleteSaved;
				}

				if (r.Count == 0)
				{
					continue;
				}

				if (res == null)
				{
					res = new ValidationException(Repository<T, TId>.VALIDATION_ERRORS);
				}

				res.InvalidEntities.Add(entityExtension, r);
			}

			if (entityWithExtenders.UDFs == null)
			{
				return res;
			}

			foreach (IEntityUDFBase<T, TId> udf in entityWithExtenders.UDFs)
			{
				r = DoValidation(udf);
				if (r.Count == 0)
				{
					continue;
				}

				if (res == null)
				{
					res = new ValidationException(Repository<T, TId>.VALIDATION_ERRORS);
				}

				res.InvalidEntities.Add(udf, r);
			}

			return res;
		}

		#endregion Validation

		#region Update

		public void Update(IEnumerable entities)
		{
			Update(((IEnumerable<object>)entities).Select(e => (T)e));
		}

		/// <summary>
		/// With extenders or UDFs configured, each entity is wrapped and saved through the wrapper
		/// path, so extender validation and saving also apply. Otherwise entities are split by
		/// transience, new ones are activated, both groups are validated in their scopes, and all
		/// are saved in one transaction. A validation failure throws before anything is saved.
		/// </summary>
		public void Update(IEnumerable<T> entities)
		{
			IReadOnlyCollection<T> roColl = entities.AsReadOnlyCollection();

			if (ExtendersTypes.Count > 0 || UDFManagerBase.Instance.IsUDFsConfiguredForEntity(typeof(T)))
			{
				Ses.DoInTransaction(() =>
				{
					var withExtenders = new List<EntityWithExtenders<T, TId>>(roColl.Count);
					foreach (T e in roColl)
					{
						withExtenders.Add(LoadExtendersForEntity(() => e, EagerLoadingMode.None));
					}

					Update(withExtenders);
					this._lastUpdated = _lastUpdatedExt?.Entity;
				});

				return;
			}

			bool toValidateAsNewInserted = false;
			bool toValidateAsExistingUpdated = false;

			// Both groups start as the whole collection, which is correct for a single entity
			// because only one flag becomes true. For several entities, for example [new A, stored
			// B, new C], the scratch lists become [A, C] and [B].
			IReadOnlyCollection<T> toInsertValidation = roColl;
			IReadOnlyCollection<T> toUpdateValidation = roColl;
			foreach (T entity in roColl)
			{
				if (Ses.IsEntityTransient(entity))
				{
					// BeforeUpdate runs for every entity before any validation, so overrides can
					// change what gets validated.
					this.BeforeUpdate(entity, true);
					if (roColl.Count > 1)
					{
						toInsertValidation = Repository<T, TId>.InitValidateListAndAddElement(ref _toInsertValidation, entity, toValidateAsNewInserted);
					}

					toValidateAsNewInserted = true;
				}
				else
				{
					this.BeforeUpdate(entity, false);
					if (roColl.Count > 1)
					{
						toUpdateValidation = Repository<T, TId>.InitValidateListAndAddElement(ref _toUpdateValidation, entity, toValidateAsExistingUpdated);
					}

					toValidateAsExistingUpdated = true;
				}
			}

			if (toValidateAsNewInserted)
			{
				foreach (T newEntity in toInsertValidation)
				{
					// New entities are activated before Insert validation, so validators see
					// Active set.
					this.OnCreateNewEntity(newEntity);
				}

				DoPersistenceValidationInContext(ValidationScope.Insert, this, toInsertValidation, (repo, prm) => { repo.DoValidation((IReadOnlyCollection<T>)prm); return null; });
			}

			if (toValidateAsExistingUpdated)
			{
				DoPersistenceValidationInContext(ValidationScope.Update, this, toUpdateValidation, (repo, prm) => { repo.DoValidation((IReadOnlyCollection<T>)prm); return null; });
			}

			// The value kept is the last entity's saved form, which Update(T) returns as its
			// result.
			this._lastUpdated = Ses.DoInTransaction((repo, coll) =>
			{
				T last = null;
				foreach (T entity in coll)
				{
					last = repo.SaveOrUpdateImpl(entity);
				}

				return last;
			}, this, roColl);
		}

		/// <summary>
		/// flag is false for the first element of its kind in this call; that element creates the
		/// list or clears the previous call's content, and later elements are appended.
		/// </summary>
		private static List<TL> InitValidateListAndAddElement<TL>(ref List<TL> col, TL element, bool flag)
		{
			if (!flag)
			{
				if (col == null)
				{
					col = new List<TL>();
				}
				else
				{
					col.Clear();
				}
			}

			col.Add(element);
			return col;
		}

		public object Update(object entity)
		{
			return Update((T)entity);
		}

		/// <summary>
		/// Routes one entity through the collection Update via the shared one-element array and
		/// returns the saved form recorded there. For a detached entity that is the instance Merge
		/// returned, not the argument. The field is then cleared so it no longer holds the entity.
		/// </summary>
		public T Update(T entity)
		{
			using (EntArray)
			{
				this.Update(EntArray.GetAndSet(entity));
			}

			T res = _lastUpdated;
			_lastUpdated = null;
			return res;
		}

		protected OneElementArray<T> EntArray => _entArray ?? (_entArray = new OneElementArray<T>());

		public void Update(IEnumerable<IEntityWithExtenders> entitiesWithExtenders)
		{
			Update((IEnumerable<EntityWithExtenders<T, TId>>)entitiesWithExtenders);
		}

		/// <summary>
		/// Same split, activation, validation and single-transaction save as the plain collection
		/// Update, but on wrappers: OnCreateNewEntity also activates extenders, validation covers
		/// extenders and UDFs, and saving goes through SaveOrUpdateImpl(EntityWithExtenders).
		/// </summary>
		public void Update(IEnumerable<EntityWithExtenders<T, TId>> entitiesWithExtenders)
		{
			IReadOnlyCollection<EntityWithExtenders<T, TId>> roColl = entitiesWithExtenders.AsReadOnlyCollection();

			bool toValidateAsNewInserted = false;
			bool toValidateAsExistingUpdated = false;

			IReadOnlyCollection<EntityWithExtenders<T, TId>> toInsertValidation = roColl;
			IReadOnlyCollection<EntityWithExtenders<T, TId>> toUpdateValidation = roColl;
			foreach (EntityWithExtenders<T, TId> entity in roColl)
			{
				if (Ses.IsEntityTransient(entity.Entity))
				{
					this.BeforeUpdate(entity.Entity, true);
					if (roColl.Count > 1)
					{
						toInsertValidation = Repository<T, TId>.InitValidateListAndAddElement(ref _toInsertValidationExt, entity, toValidateAsNewInserted);
					}

					toValidateAsNewInserted = true;
				}
				else
				{
					this.BeforeUpdate(entity.Entity, false);
					if (roColl.Count > 1)
					{
						toUpdateValidation = Repository<T, TId>.InitValidateListAndAddElement(ref _toUpdateValidationExt, entity, toValidateAsExistingUpdated);
					}

					toValidateAsExistingUpdated = true;
				}
			}

			if (toValidateAsNewInserted)
			{
				foreach (EntityWithExtenders<T, TId> newEntityWithExtenders in toInsertValidation)
				{
					this.OnCreateNewEntity(newEntityWithExtenders);
				}

				DoPersistenceValidationInContext(ValidationScope.Insert, this, toInsertValidation, (repo, prm) => { repo.DoValidation((IEnumerable<EntityWithExtenders<T, TId>>)prm); return null; });
			}

			if (toValidateAsExistingUpdated)
			{
				DoPersistenceValidationInContext(ValidationScope.Update, this, toUpdateValidation, (repo, prm) => { repo.DoValidation((IEnumerable<EntityWithExtenders<T, TId>>)prm); return null; });
			}

			// The last saved wrapper is kept in _lastUpdatedExt, which the plain Update reads when
			// it delegated here.
			this._lastUpdatedExt = Ses.DoInTransaction((repo, proColl) =>
			{
				EntityWithExtenders<T, TId> extx = null;
				foreach (EntityWithExtenders<T, TId> entityWithExtenders in proColl)
				{
					extx = repo.SaveOrUpdateImpl(entityWithExtenders);
				}

				return extx;
			}, this, roColl);
		}

		/// <summary>
		/// Hook called with the entities being validated, before the per-entity rules run; the base
		/// allows everything.
		/// </summary>
		protected virtual void CheckFuncRightsForTopContext(IReadOnlyCollection<IEntity> entities)
		{
		}

		public void Update(IEntityWithExtenders entityWithExtenders)
		{
			if (entityWithExtenders == null)
			{
				throw new ArgumentNullException(nameof(entityWithExtenders));
			}

			this.Update((EntityWithExtenders<T, TId>)entityWithExtenders);
		}

		public void Update(EntityWithExtenders<T, TId> entityWithExtenders)
		{
			if (entityWithExtenders == null)
			{
				throw new ArgumentNullException(nameof(entityWithExtenders));
			}

			using (EntArrayExt)
			{
				this.Update(EntArrayExt.GetAndSet(entityWithExtenders));
			}
		}

		protected OneElementArray<EntityWithExtenders<T, TId>> EntArrayExt => _entArrayExt ?? (_entArrayExt = new OneElementArray<EntityWithExtenders<T, TId>>());

		object IRepository.SaveOrUpdateImpl(object entity)
		{
			return SaveOrUpdateImpl((T)entity);
		}

		/// <summary>
		/// Saves one entity and returns the instance the session now tracks. New entities use Save,
		/// attached ones SaveOrUpdate, and detached stored ones Merge, whose returned instance
		/// becomes the result. BeforeSaveEntityToDb may replace entity or flip isNew. A flip makes
		/// the result the session's copy by id, or the argument when there is none, and skips the
		/// change record, events and notificators. Without a flip, res stays the argument even if
		/// the hook swapped entity.
		/// </summary>
		protected internal virtual T SaveOrUpdateImpl(T entity)
		{
			if (entity == null)
			{
				throw new ArgumentNullException(nameof(entity));
			}

			T res = entity;
			bool isNew = Ses.IsEntityTransient(entity);
			// Transience and detachment are read before BeforeSaveToDb and the hook run, so they
			// describe the entity as it was passed in.
			bool isDetached = Ses.IsEntityDetached(entity);
			entity.BeforeSaveToDb();

			bool wasNew = isNew;
			bool isPrevStateDeclineCreation = false;
			BeforeSaveEntityToDb(ref entity, ref isNew, ref isPrevStateDeclineCreation);

			bool newStateChanged = isNew != wasNew;
			if (newStateChanged)
			{
				res = Ses.Get<T>(res.Id) ?? res;
			}

			if (isNew || !isDetached)
			{
				if (isNew)
				{
					Ses.Save(entity);
				}
				else
				{
					Ses.SaveOrUpdate(entity);
				}
			}
			else
			{
				// Merge copies state onto the session's instance. When T has Many2Many relations,
				// or another instance with the same id already sits in the first-level cache, the
				// collection properties are read first. For Many2Many, elements missing from the
				// detached entity are removed from the loaded copy, so the merge carries removals
				// over.
				EntityMapMetaData md = EntityMetaDataManager.EntityMetaData(typeof(T));
				bool hasM2M = md.Relations.Any(x => x.Value.Role == EntityRelRole.Many2Many);
				TId eid = entity.Id;
				if (hasM2M || Ses.EntitiesIn1stCache<T>().Any(x => x.Id.Equals(eid) && !ReferenceEquals(x, entity)))
				{
					Prepare2Merge(entity);
					if (hasM2M)
					{
						T existing = Get(entity.Id, EagerLoadingMode.None);
						if (existing != null)
						{
							MergeM2MDelitions(md, entity, existing);
						}
					}
				}

				res = Ses.Merge<T>(entity);
			}

			// A new extender brings up the dependent extenders declared by AutoExtendersAttribute
			// on T. Each one is created empty for the same Master and saved through its own
			// repository.
			if (isNew && entity is IEntityExtender extender)
			{
				foreach (Type depType in DependentExtenderTypes)
				{
					IRepositoryInt<TId> depRepository = GetExtenderRepositoryByType(depType);
					var dependent = (IEntityExtender)depRepository.CreateEmptyEntity();
					dependent.Master = extender.Master;
					depRepository.SaveOrUpdateImpl(dependent);
				}
			}

			AfterSaveEntityToDb(entity, isNew, isPrevStateDeclineCreation);

			if (newStateChanged)
			{
				return res;
			}

			// Notifications use res, the tracked instance: first a change record on the
			// transaction helper, then TransactionEvents, then each notificator's OnInsert or
			// OnUpdate.
			IReadOnlyCollection<IEntityRepositoryUpdateNotificator<T, TId>> notificators = UpdateNotificators;
			var transactionHelper = (TransactionHelper)Ses.GetTransactionHelper();
			if (isNew)
			{
				transactionHelper.AddChangedEntity(res, EntityChangeType.Inserted);
				TransactionEvents.DoAfterInsert(res);
				foreach (IEntityRepositoryUpdateNotificator<T, TId> notificator in notificators)
				{
					notificator.OnInsert(res);
				}
			}
			else
			{
				transactionHelper.AddChangedEntity(res, EntityChangeType.Updated);
				TransactionEvents.DoAfterUpdate(res);
				foreach (IEntityRepositoryUpdateNotificator<T, TId> notificator in notificators)
				{
					notificator.OnUpdate(res);
				}
			}

			return res;
		}

		/// <summary>
		/// Saves the master, UDFs and extenders in one transaction and writes the saved instances
		/// back into the wrapper. isNew is read before saving because the save makes the entity
		/// persistent. A null extender entry deletes the stored extender with that id, if there is
		/// one. A non-null extender is saved and replaced in the dictionary when the save returned
		/// another instance.
		/// </summary>
		protected virtual EntityWithExtenders<T, TId> SaveOrUpdateImpl(EntityWithExtenders<T, TId> entityWithExtenders)
		{
			return Ses.DoInTransaction((repo, pentityWithExtenders) =>
			{
				bool isNew = pentityWithExtenders.Entity.IsTransient(repo.Ses);
				pentityWithExtenders.Entity = repo.SaveOrUpdateImpl(pentityWithExtenders.Entity);
				pentityWithExtenders.SaveUDFs(isNew, repo);
				TId id = pentityWithExtenders.Entity.Id;
				// The keys are copied to an array because the loop may assign entries of the same
				// dictionary.
				foreach (Type extType in pentityWithExtenders.Extenders.Keys.ToArray())
				{
					IEntityExtender extender = pentityWithExtenders.Extenders[extType];
					IRepositoryInt<TId> extensionRepository = repo.GetExtenderRepositoryByType(extType);
					if (extender == null)
					{
						extender = extensionRepository.GetOT(id, EagerLoadingMode.None) as IEntityExtender;
						if (extender != null)
						{
							extensionRepository.Delete(extender);
						}
					}
					else
					{
						var savedExtender = extensionRepository.SaveOrUpdateImpl(extender) as IEntityExtender;
						if (savedExtender != extender)
						{
							pentityWithExtenders.Extenders[extType] = savedExtender;
						}
					}
				}

				return pentityWithExtenders;
			}, this, entityWithExtenders);
		}

		#endregion Update

		#region Delete

		public void Delete(IEnumerable entities)
		{
			Delete((IEnumerable<T>)entities);
		}

		/// <summary>
		/// An empty collection does nothing. With extenders, each entity is wrapped with its
		/// extenders loaded and passed to the wrapper Delete, which validates and deletes the
		/// extenders and UDFs too. Otherwise all entities are validated in Delete scope first and
		/// then deleted one by one in one transaction, with BeforeDeleteEntityFromDb before each.
		/// </summary>
		public void Delete(IEnumerable<T> entities)
		{
			IReadOnlyCollection<T> roColl = entities.AsReadOnlyCollection();
			if (roColl.Count == 0)
			{
				return;
			}

			if (ExtendersTypes.Count > 0)
			{
				Delete(roColl.Select(x =>
				{
					var entityWithExtenders = new EntityWithExtenders<T, TId> { Entity = x };
					LoadExtenders(entityWithExtenders, EagerLoadingMode.None);
					return entityWithExtenders;
				}));

				return;
			}

			DoPersistenceValidationInContext(ValidationScope.Delete, this, roColl, (repo, prm) => { repo.DoValidation((IReadOnlyCollection<T>)prm); return null; });

			Ses.DoInTransaction((repo, proColl) =>
			{
				foreach (T entity in proColl)
				{
					repo.BeforeDeleteEntityFromDb(entity);
					repo.DoDelete(entity);
				}
			}, this, roColl);
		}

		public void DeleteWOExtendersNoAudit(IEnumerable entities)
		{
			if (entities == null)
			{
				throw new ArgumentNullException(nameof(entities));
			}

			DeleteWOExtendersNoAudit(entities.Cast<T>());
		}

		/// <summary>
		/// Bulk removal: validates in Delete scope, then issues LINQ Delete statements straight to
		/// the database by id batches, with no TransactionEvents or change records. Entity types
		/// that have extenders are refused with a ValidationException.
		/// </summary>
		public void DeleteWOExtendersNoAudit(IEnumerable<T> entities)
		{
			if (entities == null)
			{
				throw new ArgumentNullException(nameof(entities));
			}

			IReadOnlyCollection<T> roColl = entities.AsReadOnlyCollection();
			if (roColl.Count == 0)
			{
				return;
			}

			if (ExtendersTypes.Count > 0)
			{
				throw new ValidationException(string.Format("Entity {0} has extender(s)", typeof(T)));
			}

			DoPersistenceValidationInContext(ValidationScope.Delete, this, roColl, (repo, prm) => { repo.DoValidation((IReadOnlyCollection<T>)prm); return null; });

			List<TId> roCollsIds = roColl.Select(x => x.Id).ToList();
			Ses.DoInTransaction(() =>
			{
				// batchSize is the smaller of the id count and RepoBatchSize; with 2500 ids and a
				// size of 1000, the statements cover 1000, 1000 and 500 ids. idsToLoad is a lazy
				// Skip/Take, and the Delete consumes it before i advances.
				int batchSize = roCollsIds.Count < RepoBatchSize ? roCollsIds.Count : RepoBatchSize;
				for (int i = 0; i < roCollsIds.Count;)
				{
					IEnumerable<TId> idsToLoad = roCollsIds.Skip(i).Take(batchSize);
					this.Queryable.Where(e => idsToLoad.Contains(e.Id)).Delete();
					i += roCollsIds.Count <= i + batchSize ? roCollsIds.Count - i : batchSize;
				}
			});
		}

		public void DeleteWithExtendersNoAudit(IEnumerable entitiesWithExtenders)
		{
			if (entitiesWithExtenders == null)
			{
				throw new ArgumentNullException(nameof(entitiesWithExtenders));
			}

			DeleteWithExtendersNoAudit(entitiesWithExtenders.Cast<EntityWithExtenders<T, TId>>());
		}

		/// <summary>
		/// Validates the masters in Delete scope and deletes each wrapper's UDFs, loading them only
		/// when missing. Then, for each id batch, it removes the extender rows through each
		/// extender repository's bulk delete and finally the master rows.
		/// </summary>
		public void DeleteWithExtendersNoAudit(IEnumerable<EntityWithExtenders<T, TId>> entitiesWithExtenders)
		{
			if (entitiesWithExtenders == null)
			{
				throw new ArgumentNullException(nameof(entitiesWithExtenders));
			}

			IReadOnlyCollection<EntityWithExtenders<T, TId>> roColl = entitiesWithExtenders.AsReadOnlyCollection();
			if (roColl.Count == 0)
			{
				return;
			}

			DoPersistenceValidationInContext(ValidationScope.Delete, this, roColl.Select(x => x.Entity).AsReadOnlyCollection(), (repo, prm) => { repo.DoValidation((IReadOnlyCollection<T>)prm); return null; });

			List<TId> roCollsIds = roColl.Select(x => x.Entity.Id).ToList();
			Ses.DoInTransaction(() =>
			{
				roColl.ForEach(ewe =>
				{
					LoadUDFs(ewe, false);
					ewe.DeleteUDFs(this);
				});
				// Flush sends the UDF deletes to the database before the bulk statements, which
				// bypass the session.
				Ses.Flush();

				int batchSize = roCollsIds.Count < RepoBatchSize ? roCollsIds.Count : RepoBatchSize;
				for (int i = 0; i < roCollsIds.Count;)
				{
					IEnumerable<TId> idsToLoad = roCollsIds.Skip(i).Take(batchSize);
					IReadOnlyCollection<object> batchIds = idsToLoad.Cast<object>().AsReadOnlyCollection();
					foreach (Type extType in ExtendersTypes)
					{
						IRepository extensionRepository = RepositoryHelper.GetRepositoryByType(extType);
						IReadOnlyList<IEntity> extenders = extensionRepository.GetByIds(batchIds);
						// The extender repository's bulk delete throws if that extender type has
						// extenders of its own.
						extensionRepository.DeleteWOExtendersNoAudit(extenders);
					}

					this.Queryable.Where(e => idsToLoad.Contains(e.Id)).Delete();
					i += roCollsIds.Count <= i + batchSize ? roCollsIds.Count - i : batchSize;
				}
			});
		}

		/// <summary>
		/// Ses.Load gives a proxy without a query. The delete goes through the IRepository&lt;T,
		/// TId&gt; resolved from the container, so whatever that registration adds around Delete
		/// also applies.
		/// </summary>
		public void Delete(TId id)
		{
			Ses.DoInTransaction((r, pid) =>
			{
				T entity = r.Ses.Load<T>(pid);
				IocContainer.Get<IRepository<T, TId>>().Delete(entity);
			}, this, id);
		}

		public void Delete(object entity)
		{
			Delete((T)entity);
		}

		/// <summary>
		/// IsDeleteEntityPossible vetoes silently: a false result skips the delete without an
		/// exception.
		/// </summary>
		public void Delete(T entity)
		{
			Ses.DoInTransaction((repo, ent) =>
			{
				if (repo.IsDeleteEntityPossible(ent))
				{
					repo.DeleteEntityImpl(ent);
				}
			}, this, entity);
		}

		/// <summary>
		/// Types with extenders or UDFs take the wrapper path, which covers those too. Otherwise,
		/// for an extender entity, the dependent extenders named by AutoExtendersAttribute on its
		/// runtime type are deleted first through their repositories. The entity is then validated
		/// in Delete scope and deleted.
		/// </summary>
		protected virtual void DeleteEntityImpl(T entity)
		{
			if (ExtendersTypes.Count > 0 || UDFManagerBase.Instance.IsUDFsConfiguredForEntity(typeof(T)))
			{
				EntityWithExtenders<T, TId> entityWithExtenders = LoadExtendersForEntity(() => entity, EagerLoadingMode.None);
				Delete(entityWithExtenders);
				return;
			}

			if (entity is IEntityExtender)
			{
				IReadOnlyCollection<Type> dependentExtenders = TypeReflection.GetCustomAttribute<AutoExtendersAttribute>(entity.GetType())?.DependentExtenders;
				if (dependentExtenders != null)
				{
					TId id = entity.Id;
					foreach (Type depType in dependentExtenders)
					{
						IRepositoryInt<TId> depRepository = GetExtenderRepositoryByType(depType);
						if (depRepository.GetOT(id, EagerLoadingMode.None) is IEntityExtender dependent)
						{
							depRepository.Delete(dependent);
						}
					}
				}
			}

			DoPersistenceValidationInContext(ValidationScope.Delete, this, entity, (repo, prm) =>
			{
				using (EntArray)
				{
					repo.DoValidation(EntArray.GetAndSet((T)prm));
				}

				return null;
			});

			DoDelete(entity);
		}

		/// <summary>
		/// The before-delete event runs ahead of ISession.Delete, and the change is then recorded
		/// on the transaction helper as Deleted.
		/// </summary>
		protected virtual void DoDelete(T entity)
		{
			Ses.DoInTransaction((ITransactionHelper t) =>
			{
				TransactionEvents.DoBeforeDelete(entity);
				Ses.Delete(entity);
				((TransactionHelper)t).AddChangedEntity(entity, EntityChangeType.Deleted);
			});
		}

		public void Delete(IEnumerable<IEntityWithExtenders> entitiesWithExtenders)
		{
			this.Delete((IEnumerable<EntityWithExtenders<T, TId>>)entitiesWithExtenders);
		}

		/// <summary>
		/// All wrappers are validated together before any deletion, so one invalid wrapper stops
		/// the whole batch; IsDeleteEntityPossible then gates each one.
		/// </summary>
		public void Delete(IEnumerable<EntityWithExtenders<T, TId>> entitiesWithExtenders)
		{
			IReadOnlyCollection<EntityWithExtenders<T, TId>> roColl = entitiesWithExtenders.AsReadOnlyCollection();

			DoPersistenceValidationInContext(ValidationScope.Delete, this, roColl, (repo, prm) => { repo.DoValidation((IEnumerable<EntityWithExtenders<T, TId>>)prm); return null; });

			Ses.DoInTransaction((repo, pentitiesWithExtenders) =>
			{
				foreach (EntityWithExtenders<T, TId> entityWithExtenders in pentitiesWithExtenders)
				{
					if (repo.IsDeleteEntityPossible(entityWithExtenders.Entity))
					{
						repo.DeleteEntityImpl(entityWithExtenders);
					}
				}
			}, this, roColl);
		}

		public void Delete(IEntityWithExtenders entityWithExtenders)
		{
			this.Delete((EntityWithExtenders<T, TId>)entityWithExtenders);
		}

		public void Delete(EntityWithExtenders<T, TId> entityWithExtenders)
		{
			using (EntArrayExt)
			{
				this.Delete(EntArrayExt.GetAndSet(entityWithExtenders));
			}
		}

		/// <summary>
		/// Deletes in this order: the BeforeDeleteEntityFromDb hook; each non-null extender through
		/// its own repository's Delete, which applies that repository's validation and dependents;
		/// the UDFs, kept if already loaded; then the master.
		/// </summary>
		protected virtual void DeleteEntityImpl(EntityWithExtenders<T, TId> entityWithExtenders)
		{
			if (entityWithExtenders == null)
			{
				throw new ArgumentNullException(nameof(entityWithExtenders));
			}

			this.BeforeDeleteEntityFromDb(entityWithExtenders.Entity);

			foreach (Type extType in entityWithExtenders.Extenders.Keys)
			{
				IEntityExtender entityExtension = entityWithExtenders.Extenders[extType];
				if (entityExtension != null)
				{
					this.GetExtenderRepositoryByType(extType).Delete(entityExtension);
				}
			}

			this.LoadUDFs(entityWithExtenders, false);
			entityWithExtenders.DeleteUDFs(this);

			this.DoDelete(entityWithExtenders.Entity);
		}

		#endregion Delete

		#region Create New

		/// <summary>
		/// Starting point for new entities; overrides can prefill defaults. CreateEmptyEntity stays
		/// a bare instance and is what dependent-extender creation uses.
		/// </summary>
		public virtual T CreateNewTemplate()
		{
			return new T();
		}

		object IRepository.CreateNewTemplate()
		{
			return CreateNewTemplate();
		}

		public virtual T CreateEmptyEntity()
		{
			return new T();
		}

		object IRepository.CreateEmptyEntity()
		{
			return CreateEmptyEntity();
		}

		public void InitializeUdfStorage(EntityWithExtenders<T, TId> entity)
		{
			LoadUDFs(entity, true);
		}

		IEntityWithExtenders IRepository.CreateNewTemplateWithAllExtenders(bool isWoExtendersInitialization)
		{
			return this.CreateNewTemplateWithAllExtenders(isWoExtendersInitialization);
		}

		IEntityWithExtenders IRepository.CreateNewByTemplateWithAllExtenders(int templateId)
		{
			return this.CreateNewByTemplateWithAllExtenders(templateId);
		}

		/// <summary>
		/// Runs under DoInTransactionLazy. With isWoExtendersInitialization, every extender type
		/// gets a null entry; otherwise each gets its repository's template with Master set to the
		/// new entity. UDFs are initialized for a new entity in both cases.
		/// </summary>
		public virtual EntityWithExtenders<T, TId> CreateNewTemplateWithAllExtenders(bool isWoExtendersInitialization = false)
		{
			var res = new EntityWithExtenders<T, TId>();
			Ses.DoInTransactionLazy(() =>
			{
				res.Entity = CreateNewTemplate();

				if (res.Entity != null)
				{
					foreach (Type extType in Repository<T, TId>.ExtendersTypes)
					{
						IRepositoryInt<TId> extensionRepository = this.GetExtenderRepositoryByType(extType);

						if (isWoExtendersInitialization)
						{
							res.Extenders.Add(extType, null);
						}
						else
						{
							var entityExtension = (IEntityExtender)extensionRepository.CreateNewTemplate();
							entityExtension.Master = res.Entity;
							this.AddExtenderToEntity(res, extType, entityExtension);
						}
					}
				}

				res.InitUDFsForNewEntity();
			});

			return res;
		}

		/// <summary>
		/// Finds the IEntityCreatableWithTemplate&lt;&gt; interface on T and takes the template
		/// type from its argument. Template templateId is then loaded from that type's repository,
		/// unproxied, which must be an IEntityTemplateRepositoryBase. If any of these steps finds
		/// nothing, including an unknown template id, the wrapper returns with null extender
		/// entries.
		/// </summary>
		public virtual EntityWithExtenders<T, TId> CreateNewByTemplateWithAllExtenders(int templateId)
		{
			EntityWithExtenders<T, TId> res = CreateNewTemplateWithAllExtenders(true);
			Type t = typeof(T).GetImplementedGenericInterface(typeof(IEntityCreatableWithTemplate<>));
			if (t == null)
			{
				return res;
			}
			var _siteRepository = Castle.DynamicProxy.ProxyUtil.GetUnproxiedInstance(RepositoryHelper.GetRepositoryByType(t.GetGenericArguments()[0])) as IEntityTemplateRepositoryBase;
			if (_siteRepository == null)
			{
				return res;
			}

			IEntityWithExtenders tmpl = _siteRepository.GetWithExtenders(templateId, EagerLoadingMode.None);
			if (tmpl != null)
			{
				return (EntityWithExtenders<T, TId>)EntityTemplateHelper.GetEntityWithExtendersFromTemplate(tmpl, res);
			}

			return res;
		}

		#endregion Create New

		#region Clone

		/// <summary>
		/// Клонирует объект, используя мета-данные Nhibernate.
		/// Генериует исключение для нархушений типов или
		/// неподдерживаемых маппингов.
		/// </summary>
		public virtual void CopyBasedOnNhibClassMapping(object from, object to)
		{
			if (from == null)
			{
				throw new ArgumentNullException(nameof(from));
			}

			if (to == null)
			{
				throw new ArgumentNullException(nameof(to));
			}

			if (from.GetType() != to.GetType())
			{
				throw new ArgumentException("Object types must be the same");
			}

			// Mapping metadata comes from the runtime type, so a subclass instance copies its own
			// properties.
			Type tp = from.GetType();
			PersistentClass metadadaNhib = EntityMetaDataManager.EntityMetaData(tp).NhibMap;
			CopyBasedOnNhibClassMapping(tp, metadadaNhib, from, to, null, null);
		}

		/// <summary>
		/// Copies every mapped property of the class and its superclasses from from to to.
		/// fromOwner and toOwner name the parent being cloned, so a child's reference to that
		/// parent is rewired to the new parent.
		/// </summary>
		protected void CopyBasedOnNhibClassMapping(Type tp, PersistentClass metaDataNhib, object from, object to, object fromOwner, object toOwner, Action<object, object> afterAddCollectionValue = null)
		{
			if (to == null)
			{
				throw new ArgumentNullException(nameof(to));
			}

			for (PersistentClass pc = metaDataNhib; pc != null; pc = pc.Superclass)
			{
				foreach (Property p in pc.PropertyIterator)
				{
					if (!IsPropertyCopyable(p))
					{
						continue;
					}

					IGetter valueGetter = p.GetGetter(tp);
					ISetter valueSetter = p.GetSetter(tp);

					if (valueGetter == null || valueSetter == null)
					{
						continue;
					}

					// The simple-value handler always reports the property as done, so only
					// properties whose Value is not a SimpleValue, such as collections, reach the
					// collection branch.
					if (p.Value is SimpleValue simpleValue && CopyBasedOnNhibClassMappingSimpleValue(pc, p, simpleValue, valueGetter, valueSetter, from, to, fromOwner, toOwner))
					{
						continue;
					}

					if (p.Value is Collection collValue)
					{
						CopyBasedOnNhibClassMappingCollectionValue(tp, p, collValue, valueGetter, from, to, afterAddCollectionValue);
					}
				}
			}
		}

		/// <summary>
		/// The identifier and version are left alone, and components are copied field by field. A
		/// many-to-one that points at the source parent gets the target parent. An entity whose
		/// type carries CloneableAttribute is deep-cloned with from and to as its new owners. Any
		/// other value or reference is assigned as is.
		/// </summary>
		private bool CopyBasedOnNhibClassMappingSimpleValue(PersistentClass metadadaNhib, Property p, SimpleValue simpleValue, IGetter propGetter, ISetter propSetter, object from, object to, object fromOwner, object toOwner)
		{
			if (simpleValue == metadadaNhib.Identifier)
			{
				return true;
			}

			if (metadadaNhib.Version != null && simpleValue == metadadaNhib.Version.Value)
			{
				return true;
			}

			if (p.Value is Component cmp)
			{
				this.CloneComponentProp(p, cmp, from, to);
				return true;
			}

			object fromObjPropVal = propGetter.Get(from);
			if (p.Value is ToOne && fromObjPropVal == fromOwner)
			{
				propSetter.Set(to, toOwner);
				return true;
			}

			if (p.Type.IsEntityType)
			{
				Type pType = p.Type.ReturnedClass;
				if (pType.HasAttribute<CloneableAttribute>() && fromObjPropVal != null)
				{
					PersistentClass pClassNhb = EntityMetaDataManager.EntityMetaData(pType).NhibMap;
					var clonedObj = Activator.CreateInstance(pType);
					this.CopyBasedOnNhibClassMapping(pType, pClassNhb, fromObjPropVal, clonedObj, from, to);
					propSetter.Set(to, clonedObj);
					return true;
				}
			}

			propSetter.Set(to, fromObjPropVal);

			return true;
		}

		/// <summary>
		/// Detail collections are cloned element by element; for other relations the elements stay
		/// shared references.
		/// </summary>
		protected virtual bool IsRelationClonable(EntityMapMetaDataRel rel)
		{
			if (rel == null)
			{
				throw new ArgumentNullException(nameof(rel));
			}

			return rel.Role == EntityRelRole.Detail;
		}

		/// <summary>
		/// Hook to exclude properties from copying; the base copies all of them.
		/// </summary>
		protected virtual bool IsPropertyCopyable(Property property)
		{
			if (property == null)
			{
				throw new ArgumentNullException(nameof(property));
			}

			return true;
		}

		/// <summary>
		/// Finds the property's relation by name, walking up joined-subclass bases or BaseClass. A
		/// relation that is neither clonable nor Many2Many is not copied; a property with no
		/// relation at any level is copied without cloning. A null source copies nothing. An empty
		/// source leaves a new target untouched and empties a stored one. A new target receives
		/// every element, a stored target with entity elements is synchronized, and plain values
		/// replace the target's.
		/// </summary>
		private void CopyBasedOnNhibClassMappingCollectionValue
		(Type tp, Property p, Collection collValue, IGetter propGetter, object from, object to,
			Action<object, object> afterAddValue = null)
		{
			EntityMapMetaData md = EntityMetaDataManager.EntityMetaData(tp);

			bool toClone = false;
			while (md != null)
			{
				string pName = p.Name;
				KeyValuePair<string, EntityMapMetaDataRel> relKvp = md.Relations.FirstOrDefault(x => x.Value.PropertyName == pName);
				EntityMapMetaDataRel rel = relKvp.Value;

				if (rel != null)
				{
					toClone = IsRelationClonable(rel);
					if (toClone || rel.Role == EntityRelRole.Many2Many)
					{
						break;
					}

					return;
				}

				if (MappingConvention.IsJoinedSubClass(md.EntityType))
				{
					md = MappingConvention.GetBaseClassMetaDataForJoinedSubclass(md.EntityType);
					continue;
				}

				md = md.BaseClass == null ? null : EntityMetaDataManager.EntityMetaData(md.BaseClass);
			}

			var fromCollObj = propGetter.Get(from) as IEnumerable;
			if (fromCollObj == null)
			{
				return;
			}

			object[] toCollValues = fromCollObj.Cast<object>().ToArray();

			if (toCollValues.Length == 0 && ((IEntity)to).IsTransient(this.Ses))
			{
				return;
			}

			// The target collection is read through GetProp, so a null result from the NHibernate
			// getter falls back to the CLR property of the target's type.
			object toCollObj = GetProp(p, propGetter, to, to.GetType());
			ICollectionHelper collToMdf = CollectionHelperFabric.CreateModifier(toCollObj);
			Type itemTp = collValue.Element.Type.ReturnedClass;
			var eltpNhib = collValue.Element.Type.IsEntityType ? EntityMetaDataManager.EntityMetaData(itemTp).NhibMap : null;
			if (((IEntity)to).IsTransient(this.Ses))
			{
				// The plain values a new target starts with (a new pooling term's adjustment order) give way to the source's.
				if (!collValue.Element.Type.IsEntityType)
				{
					collToMdf.DeleteElements(((IEnumerable)toCollObj).Cast<object>().ToArray());
				}

				foreach (object toCollValue in toCollValues)
				{
					AddCollectionElement(collValue, from, to, collToMdf, toCollValue, itemTp, eltpNhib, toClone, afterAddValue);
				}

				return;
			}

			if (toCollValues.Length == 0)
			{
				collToMdf.DeleteElements(((IEnumerable)toCollObj).Cast<object>().ToArray());
				return;
			}

			if (collValue.Element.Type.IsEntityType)
			{
				IEnumerable<IEntity> toTranslate = toCollValues.Cast<IEntity>();
				IReadOnlyCollection<IEntity> existing = ((IEnumerable)toCollObj).Cast<IEntity>().ToList(); // the target's rows as they were before the copy: a file's new rows (id 0) added below are not matched
				var processed = new List<IEntity>();
				IShadowCopyManager scm = IocContainer.Get<IShadowCopyManager>();
				foreach (IEntity toTraslateEnt in toTranslate)
				{
					// Source elements are matched to existing target elements through the
					// shadow-copy correspondence id, else a detail row by its own id (a stored record's
					// row in its JSON export, which was added beside it). A matched element is updated
					// in place, and any other element is added.
					object correspId = scm.GetCorrespondanceId(toTraslateEnt.Id, itemTp) ?? (toClone ? toTraslateEnt.Id : null);
					IEntity editingExisting = existing.FirstOrDefault(x => x.Id.Equals(correspId));
					if (editingExisting != null)
					{
						this.CopyBasedOnNhibClassMapping(itemTp, eltpNhib,
							collToMdf.ExtractValueFromElement(toTraslateEnt), editingExisting, from, to);
						processed.Add(editingExisting);
					}
					else
					{
						AddCollectionElement(collValue, from, to, collToMdf, toTraslateEnt, itemTp, eltpNhib, toClone, afterAddValue);
						processed.Add(toTraslateEnt);
					}
				}

				// Stored target elements that matched no source element are removed; elements that
				// are still transient, such as those just added, are kept.
				List<IEntity> toBeDeleted = existing.Where(x => !processed.Contains(x) && !x.IsTransient(Ses)).ToList();
				collToMdf.DeleteElements(toBeDeleted);

				return;
			}

			// assume: copy simple values!
			collToMdf.DeleteElements(((IEnumerable)toCollObj).Cast<object>().ToArray());
			foreach (object toCollValue in toCollValues)
			{
				AddCollectionElement(collValue, from, to, collToMdf, toCollValue, itemTp, eltpNhib, toClone, afterAddValue);
			}
		}

		/// <summary>
		/// When toClone is set, entity elements are cloned into new instances owned by to;
		/// otherwise they are added as the same references. Component and simple elements are
		/// always copied as values, and reaching them without toClone throws BLException.
		/// Extracting and adjusting elements goes through the collection helper.
		/// </summary>
		private void AddCollectionElement(Collection collValue, object from, object to, ICollectionHelper collToMdf, object el, Type elTp, PersistentClass eltpNhib, bool toClone, Action<object, object> afterAddElement)
		{
			if (collValue.Element.Type.IsEntityType)
			{
				if (toClone)
				{
					var newCollItem = Activator.CreateInstance(elTp);
					CopyBasedOnNhibClassMapping(elTp, eltpNhib, collToMdf.ExtractValueFromElement(el), newCollItem, from, to);
					collToMdf.AddElementWithAdjustment(newCollItem, el);
					afterAddElement?.Invoke(newCollItem, el);
				}
				else
				{
					collToMdf.AddElementWithAdjustment(collToMdf.ExtractValueFromElement(el), el);
				}
			}
			else if (collValue.Element.Type.IsComponentType)
			{
				if (!toClone)
				{
					throw new BLException("Not possible copy ref to Component in details collection");
				}

				var cmpType = (NHibernate.Type.ComponentType)collValue.Element.Type;
				object value = cmpType.Instantiate();
				cmpType.SetPropertyValues(value, cmpType.GetPropertyValues(collToMdf.ExtractValueFromElement(el)));
				collToMdf.AddElementWithAdjustment(value, el);
			}
			else if (collValue.Element.IsSimpleValue)
			{
				if (!toClone)
				{
					throw new BLException("Not possible copy ref to SimpleValue in details collection");
				}

				collToMdf.AddElementWithAdjustment(el, el);
			}
		}

		/// <summary>
		/// Получает значение свойства с помощью getter-а Nhibernate.
		/// Если значение не получено, получает его с помощью рефлексии
		/// из типа <c>containerType</c> (или из <c>T</c>).
		/// </summary>
		/// <param name="p">
		/// Nhibernate-свойство, откуда получается имя свойства, если
		/// необходимо получить значения рефлексивно.
		/// </param>
		/// <param name="optionalPropertyGetter">
		/// Функтор getter, переданный Nhibernate-ом.
		/// </param>
		/// <param name="from">
		/// Объект, из которого извлекается значение Nhibernate-свойства.
		/// </param>
		/// <param name="containerType">
		/// Тип объекта, свойство которого проверяется.
		/// </param>
		private static object GetProp(Property p, IGetter optionalPropertyGetter, object from, Type containerType = null)
		{
			if (optionalPropertyGetter == null)
			{
				optionalPropertyGetter = p.GetGetter(p.PersistentClass.MappedClass);
			}

			if (optionalPropertyGetter == null)
			{
				return null;
			}

			var res = optionalPropertyGetter.Get(from);
			if (res != null)
			{
				return res;
			}

			PropertyInfo pi = (containerType ?? typeof(T)).GetProperty(p.Name, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.FlattenHierarchy);
			if (pi != null)
			{
				res = pi.GetValue(from, RepositoryBase._emptyObjectArray);
			}

			return res;
		}

		/// <summary>
		/// Copies a component property into the target's component, creating and assigning one when
		/// the target has none. For a stored target the component type's values are used; a new
		/// target is read by reflection, property by property. Collection members are rebuilt: a
		/// stored target's elements are cleared, and each source element is cloned by its own class
		/// mapping and added.
		/// </summary>
		private void CloneComponentProp(Property p, Component cmp, object from, object to)
		{
			IGetter fromGetter = p.GetGetter(p.PersistentClass.MappedClass);

			if (fromGetter == null)
			{
				return;
			}

			ISetter toSetter = p.GetSetter(p.PersistentClass.MappedClass);

			if (toSetter == null)
			{
				return;
			}

			object fromVal = fromGetter.Get(from);

			if (fromVal == null)
			{
				return;
			}

			object toVal = GetProp(p, fromGetter, to);
			var cmpType = (NHibernate.Type.ComponentType)cmp.Type;
			if (toVal == null)
			{
				toVal = cmpType.Instantiate();
				toSetter.Set(to, toVal);
			}

			string[] propNames = cmpType.PropertyNames;
			var propVals = new object[propNames.Length];
			IType[] subTps = cmpType.Subtypes;
			object[] fromPropVals = cmpType.GetPropertyValues(fromVal);
			object[] toPropVals = cmpType.GetPropertyValues(toVal);

			for (var i = 0; i < propNames.Length; i++)
			{
				string propName = propNames[i];
				object fromPropVal, toPropVal;
				if (!((IEntity)to).IsTransient(this.Ses))
				{
					fromPropVal = fromPropVals[i];
					toPropVal = toPropVals[i];
				}
				else
				{
					fromPropVal = fromVal.GetType().GetPropertyOrRaise(propName).GetValue(fromVal, null);
					toPropVal = toVal.GetType().GetPropertyOrRaise(propName).GetValue(toVal, null);
				}

				if (subTps[i].IsCollectionType)
				{
					var fromPropColl = (IEnumerable<object>)fromPropVal;
					var toPropColl = (IEnumerable<object>)toPropVal;
					var collToMdf = CollectionHelperFabric.CreateModifier(toPropColl);

					if (!((IEntity)to).IsTransient(this.Ses))
					{
						collToMdf.DeleteElements(toPropColl.ToArray());
					}

					foreach (object x in fromPropColl)
					{
						Type t = x.GetType();
						PersistentClass metaDataNhib = IocContainer.Get<INhibConfigurationFactory>().Create().GetClassMapping(t);
						var pc = Activator.CreateInstance(t);
						CopyBasedOnNhibClassMapping(t, metaDataNhib, x, pc, from, to, null);
						collToMdf.AddElement(pc);
					}

					propVals[i] = toPropColl;
				}
				else
				{
					propVals[i] = fromPropVal;
				}
			}

			cmpType.SetPropertyValues(toVal, propVals);
		}

		/// <summary>
		/// Клонирует объект, используя мета-данные Nhibernate.
		/// Генериует исключение для нархушений типов или
		/// неподдерживаемых маппингов.
		/// </summary>
		public object Clone(object entity)
		{
			// A wrapper takes the wrapper clone; anything else is cast to T.
			return entity is EntityWithExtenders<T, TId> wex ? this.Clone(wex) : this.Clone((T)entity);
		}

		/// <summary>
		/// Клонирует объект, используя мета-данные Nhibernate.
		/// Генериует исключение для нархушений типов или
		/// неподдерживаемых маппингов.
		/// </summary>
		public T Clone(T entity)
		{
			return this.CloneImpl(entity);
		}

		/// <summary>
		/// Клонирует объект, используя мета-данные Nhibernate.
		/// Генериует исключение для нархушений типов или
		/// неподдерживаемых маппингов.
		/// </summary>
		public IEntityWithExtenders Clone(IEntityWithExtenders entityWithExtenders)
		{
			return CloneEntityWithExtenders((EntityWithExtenders<T, TId>)entityWithExtenders);
		}

		/// <summary>
		/// Клонирует объект, используя мета-данные Nhibernate.
		/// Генериует исключение для нархушений типов или
		/// неподдерживаемых маппингов.
		/// </summary>
		public EntityWithExtenders<T, TId> Clone(EntityWithExtenders<T, TId> entityWithExtenders)
		{
			return CloneEntityWithExtenders(entityWithExtenders);
		}

		/// <summary>
		/// Клонирует объект, используя мета-данные Nhibernate.
		/// Генериует исключение для нархушений типов или
		/// неподдерживаемых маппингов.
		/// </summary>
		public virtual EntityWithExtenders<T, TId> CloneEntityWithExtenders(EntityWithExtenders<T, TId> entity)
		{
			if (entity == null)
			{
				throw new ArgumentNullException(nameof(entity));
			}

			var res = new EntityWithExtenders<T, TId>
			{
				Entity = this.CloneImpl(entity.Entity)
			};

			// Each extender is cloned by its own repository and attached to the cloned master;
			// null entries stay null.
			foreach (Type key in entity.Extenders.Keys)
			{
				IRepositoryInt<TId> repository = this.GetExtenderRepositoryByType(key);
				IEntityExtender entityTermExtension = entity.Extenders[key];
				if (entityTermExtension != null)
				{
					var et = (IEntityExtender)repository.Clone(entityTermExtension);
					et.Master = res.Entity;
					res.Extenders.Add(key, et);
				}
				else
				{
					res.Extenders.Add(key, null);
				}
			}

			if (!EntityMetaDataManager.IsUDFSupported(typeof(T)) || entity.UDFs == null)
			{
				return res;
			}

			// Each UDF value is written to the result's UDF with the same Code; First throws
			// InvalidOperationException when the result has no such code.
			foreach (IEntityUDFBase<T, TId> udf in entity.UDFs)
			{
				string oCode = udf.Code;
				res.UDFs.First(udf1 => udf1.Code == oCode).Value = udf.Value;
			}

			return res;
		}

		/// <summary>
		/// The clone starts as new T, so its identifier stays at the default and it is transient.
		/// Activable clones are reset to active with no CloseDate.
		/// </summary>
		protected virtual T CloneImpl(T entity)
		{
			var res = new T();
			Type tp = typeof(T);
			PersistentClass metadadaNhib = EntityMetaDataManager.EntityMetaData(tp).NhibMap;
			this.CopyBasedOnNhibClassMapping(tp, metadadaNhib, entity, res, null, null, null);
			if (res is IEntityActivable act)
			{
				act.Active = true;
				act.CloseDate = null;
			}

			return res;
		}

		#endregion Clone

		#region Loads

		object IRepository.GetProxy(object id)
		{
			return Ses.Load<T>(id);
		}

		/// <summary>
		/// Load returns a proxy without querying; a missing row only surfaces when the proxy is
		/// initialized.
		/// </summary>
		public virtual T GetProxy(TId id)
		{
			return Ses.Load<T>(id);
		}

		public object ReGet(object entity)
		{
			return this.ReGet((T)entity);
		}

		/// <summary>
		/// Evicts the instance so Get does not hand back the same session instance. The instance
		/// passed in is no longer tracked by the session afterwards.
		/// </summary>
		public virtual T ReGet(T entity)
		{
			if (entity == null)
			{
				throw new ArgumentNullException(nameof(entity));
			}

			TId id = entity.Id;
			Ses.Evict(entity);

			return this.Get(id, EagerLoadingMode.None);
		}

		IEnumerable IRepository.GetAll()
		{
			return this.GetAll();
		}

		/// <summary>
		/// Loads every row inside a transaction.
		/// </summary>
		public virtual IReadOnlyCollection<T> GetAll()
		{
			return Ses.DoInTransaction(repo => repo.Queryable.ToList(), this);
		}

		/// <summary>
		/// Each access builds a new LINQ query on the current session.
		/// </summary>
		public virtual IQueryable<T> Queryable => Ses.Query<T>();

		System.Linq.IQueryable IRepository.Queryable => this.Queryable;

		#endregion Loads

		#region Serialization

		public virtual string SerializeToJson(T entity)
		{
			return JSON.ToJson(entity, true, true, 10, false, true, true, false, true);
		}

		public virtual string SerializeToJson(IEnumerable<T> entities)
		{
			return JSON.ToJson(entities, true, true, 10, false, true, true, false, true);
		}

		public virtual string SerializeToJson(TId id)
		{
			// Loads with cascade details and first-level relations, so the JSON includes them.
			return JSON.ToJson(Get(id, EagerLoadingMode.CascadeDetails | EagerLoadingMode.FirstLevelRelations), true, true, 10, false, true, true, false, true);
		}

		public virtual string SerializeToJson(IEnumerable<TId> ids)
		{
			// ids becomes the Contains list of a single query.
			return SerializeToJson(this.Queryable.Where(entity => ids.Contains(entity.Id)).ToList());
		}

		public virtual T DeSerializeFromJson(string serializedStr)
		{
			return JSON.ToEntity<T, TId>(serializedStr);
		}

		public virtual IEnumerable<T> DeSerializeManyFromJson(string serializedStr)
		{
			return JSON.ToEntityCollection<T, TId>(serializedStr);
		}

		/// <summary>
		/// Import saves through Update(T) and returns the saved form.
		/// </summary>
		public virtual T Import(T entity)
		{
			return Update(entity);
		}

		public virtual void PostImport(IEnumerable<T> importedEntities, IDictionary<TId, T> oldIdsToNewEntities)
		{
		}

		#endregion Serialization

		#region Unique values

		/// <summary>
		/// T must implement IEntityWithCode; otherwise this throws BLException.
		/// </summary>
		public virtual string GetUniqueCodeValue(string guess = null, Expression<Func<T, bool>> additionalPredicate = null, Func<(string, int), string> suffixBuilder = null, bool suffixRequiredAlways = false)
		{
			if (!typeof(IEntityWithCode).IsAssignableFrom(typeof(T)))
			{
				throw new BLException(typeof(T).FullName + " do not support IEntityWithCode");
			}

			return GetUniqueStringValue(x => ((IEntityWithCode)x).Code, guess, additionalPredicate, suffixBuilder, suffixRequiredAlways);
		}

		/// <summary>
		/// Loads the existing values that start with the base (guess, else the property's caption)
		/// under additionalPredicate, sorts them, and binary-searches candidates. Without
		/// suffixRequiredAlways, the base itself is tried first. Trace with existing [Code, Code1]:
		/// Code is found at 0, Code1 at 1, and Code2 is missing, leaving suffix at 3, so Candidate
		/// returns builder((Code, 2)) = Code2. With suffixRequiredAlways and nothing stored, the
		/// result is Code0.
		/// </summary>
		public virtual string GetUniqueStringValue(Expression<Func<T, string>> prop, string guess = null, Expression<Func<T, bool>> additionalPredicate = null, Func<(string, int), string> suffixBuilder = null, bool suffixRequiredAlways = false)
		{
			string value = guess ?? LocalizationHelper.GetPropertyCaption(new PropertyPathInfo(prop), false, -1, -1);
			Func<(string, int), string> builder = suffixBuilder ?? (state => state.Item1 + state.Item2.ToStringInvariant());
			additionalPredicate = additionalPredicate ?? (_ => true);

			List<string> existing = this.Queryable
				.Where(additionalPredicate)
				.Select(prop)
				.Where(x => SqlMethods.Like(x, value + "%"))
				.OrderBy(x => x)
				.ToList();

			int suffix = 1;

			string Candidate() => suffix != 1 || suffixRequiredAlways ? builder((value, suffix - 1)) : value;

			int index = existing.BinarySearch(Candidate());
			if (index >= 0)
			{
				int count = existing.Count;
				do
				{
					// Each search covers only the entries after the previous match; suffix++
					// passes the current number to the builder and then advances it.
					index = existing.BinarySearch(index + 1, count - index - 1, builder((value, suffix++)), null);
				}
				while (index >= 0 && index < count);
			}

			if (index >= 0)
			{
				return builder((value, suffix));
			}

			return Candidate();
		}

		#endregion Unique values

		#region Dirty state

		/// <summary>
		/// A transient entity always counts as dirty; otherwise dirtiness comes from comparing
		/// against the session's loaded state.
		/// </summary>
		protected bool IsEntityDirty(IEntity ent, DirtyAnalysisMode analysisMode = DirtyAnalysisMode.CmpSimple)
		{
			return Ses.IsEntityTransient(ent) || EntityDirtyStateHelper.IsDirtyEntity(Ses, ent, analysisMode);
		}

		protected bool CheckTimeStampsModifed(IEntity ent, bool restoreIfModified = false)
		{
			return EntityDirtyStateHelper.CheckTimeStampsModified(Ses, ent, restoreIfModified);
		}

		/// <summary>
		/// Proxies are unwrapped because the persistence context tracks the real instance; an
		/// entity the session does not track is reported as not marked for delete.
		/// </summary>
		protected bool IsEntityMarkedForDelete(IEntity ent)
		{
			if (ent == null)
			{
				throw new ArgumentNullException(nameof(ent));
			}

			NHibernate.Engine.IPersistenceContext persistenceContext = Ses.GetSessionImplementation().PersistenceContext;
			object entity = ent;
			if (NhibTune.TypeExtentions.IsNHibProxy(ent.GetType()))
			{
				entity = NhibTune.TypeExtentions.UnProxy(ent);
			}

			NHibernate.Engine.EntityEntry entry = persistenceContext.GetEntry(entity);
			if (entry == null)
			{
				return false;
			}

			return entry.Status == NHibernate.Engine.Status.Deleted;
		}

		protected bool IsEntityPropDirty(IEntity ent, string prpName)
		{
			return EntityDirtyStateHelper.IsDirtyProperty(Ses, ent, prpName, DirtyAnalysisMode.ColElementsState | DirtyAnalysisMode.CmpSimple);
		}

		protected bool IsEntityPropsDirty(IEntity ent, IReadOnlyCollection<string> propertyNames)
		{
			return EntityDirtyStateHelper.IsDirtyProperties(Ses, ent, propertyNames, DirtyAnalysisMode.CmpSimple);
		}

		public IReadOnlyCollection<string> DirtyPropertiesNames(object ent, bool excludeModificationTimeStamps = true)
		{
			return EntityDirtyStateHelper.GetDirtyPropNames(Ses, ent, excludeModificationTimeStamps, DirtyAnalysisMode.CmpSimple);
		}

		protected object GetOriginalEntityProperty<TEnt>(TEnt ent, string propertyName, DirtyAnalysisMode analysisMode = DirtyAnalysisMode.CmpSimple) where TEnt : class
		{
			return EntityDirtyStateHelper.GetOriginalEntityProperty(Ses, ent, propertyName, analysisMode);
		}

		protected object GetOriginalEntityProperty(IEntity ent, string propertyName, DirtyAnalysisMode analysisMode = DirtyAnalysisMode.CmpSimple)
		{
			return EntityDirtyStateHelper.GetOriginalEntityProperty(Ses, ent, propertyName, analysisMode);
		}

		protected IEnumerable<(string, object)> GetOriginalEntityProperties(IEntity ent, IReadOnlyCollection<string> propertyNames, DirtyAnalysisMode analysisMode = DirtyAnalysisMode.CmpSimple)
		{
			return EntityDirtyStateHelper.GetOriginalEntityProperties(Ses, ent, propertyNames, analysisMode);
		}

		#endregion Dirty state

		#region Statics

		#region Extenders

		/// <summary>
		/// Resolved once per closed generic type by MappingConvention and shared by all instances;
		/// its order defines the loader slot layout.
		/// </summary>
		protected static IList<Type> ExtendersTypes => _extendersTypes ?? (_extendersTypes = MappingConvention.GetExtendesTypes(typeof(T)));

		/// <summary>
		/// All over an empty list is true, so a T without extenders counts as all optional and gets
		/// the lazy wrapper in LoadExtendersForEntity.
		/// </summary>
		protected static bool IsAllExtendersOptional
		{
			get
			{
				return Repository<T, TId>._isAllExtendersOptional ??
					(Repository<T, TId>._isAllExtendersOptional = Repository<T, TId>.ExtendersTypes.All
						(t => t.GetCustomAttribute<OptionalExtenderAttribute>() != null)).Value;
			}
		}

		#endregion Extenders

		#region Other static stuff

		/// <summary>
		/// For each Many2Many property, removes from to's collection every element whose Id is
		/// absent from from's collection: stored {1, 2, 3} against detached {1, 3} loses 2.
		/// Properties that reflection cannot find, or whose collection is null, are skipped.
		/// </summary>
		private static void MergeM2MDelitions(EntityMapMetaData md, T from, T to)
		{
			Type tp = typeof(T);
			foreach (KeyValuePair<string, EntityMapMetaDataRel> relation in md.Relations)
			{
				if (relation.Value.Role == EntityRelRole.Many2Many)
				{
					PropertyInfo propInfo = tp.GetProperty(relation.Value.PropertyName, BindingFlags.Public | BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.FlattenHierarchy);
					if (propInfo == null)
					{
						continue;
					}

					var fromColl = propInfo.GetValue(from, RepositoryBase._emptyObjectArray) as IEnumerable;
					if (fromColl == null)
					{
						continue;
					}

					var toColl = propInfo.GetValue(to, RepositoryBase._emptyObjectArray);
					if (toColl == null)
					{
						continue;
					}

					ICollectionHelper chl = CollectionHelperFabric.CreateModifier(toColl);

					var lstFromIds = fromColl.Cast<IEntity>().Select(x => x.Id).ToList();
					IEnumerable forDelete = chl.SelectElements(x => !lstFromIds.Any(y => y.Equals(((IEntity)x).Id)));

					chl.DeleteElements(forDelete);
				}
			}
		}

		/// <summary>
		/// Проверяет, что все многие-ко-многим ссылки init.
		/// </summary>
		private static void Prepare2Merge(T entity)
		{
			PersistentClass metadadaNhib = EntityMetaDataManager.EntityMetaData(typeof(T)).NhibMap;
			if (metadadaNhib == null)
			{
				return;
			}

			// Each mapped collection is read through GetProp and the value is discarded, so only
			// the getters' own effects count. The mapped class's getter is used first, and
			// reflection only when that getter returns null.
			foreach (Property p in metadadaNhib.PropertyIterator)
			{
				if (p.Value is Collection)
				{
					GetProp(p, null, entity);
				}
			}
		}

		#endregion Other static stuff

		#endregion Statics

		#region Eventing

		#region IEntityRepositoryUpdateNotificator

		/// <summary>
		/// The static flag is null until the first lookup. Once any instance finds no notificators,
		/// every instance for this T returns an empty array without asking the container; otherwise
		/// each instance resolves and keeps its own collection.
		/// </summary>
		private IReadOnlyCollection<IEntityRepositoryUpdateNotificator<T, TId>> UpdateNotificators
		{
			get
			{
				if (Repository<T, TId>._hasUpdateNotificators == false)
				{
					return System.Array.Empty<IEntityRepositoryUpdateNotificator<T, TId>>();
				}

				if (this._updateNotificators != null)
				{
					return this._updateNotificators;
				}

				this._updateNotificators = IocContainer.GetAll<IEntityRepositoryUpdateNotificator<T, TId>>().AsReadOnlyCollection();
				Repository<T, TId>._hasUpdateNotificators = this._updateNotificators.Count > 0;

				return this._updateNotificators;
			}
		}

		/// <summary>
		/// Read once per T from AutoExtendersAttribute on T; when the attribute is absent, the
		/// result is an empty array.
		/// </summary>
		private static IReadOnlyCollection<Type> DependentExtenderTypes => _dependentExtenderTypes ?? (Repository<T, TId>._dependentExtenderTypes =
			typeof(T).GetCustomAttribute<AutoExtendersAttribute>()?.DependentExtenders ?? System.Array.Empty<Type>());

		#endregion

		#region Creation, Updating and Deletion

		/// <summary>
		/// Вызывается перед обновлением сущности в БД.
		/// Подклассы могут переопределить метод.
		/// </summary>
		protected virtual void BeforeUpdate(T entity, bool isNew)
		{
		}

		/// <summary>
		/// Вызывается перед сохранением сущности в БД.
		/// Подклассы могут переопределить метод.
		/// </summary>
		protected virtual void BeforeSaveEntityToDb(ref T entity, ref bool isNew, ref bool isPrevStateDeclineCreation)
		{
		}

		/// <summary>
		/// Вызывается после сохранения сущности в БД.
		/// Подклассы могут переопределить метод.
		/// </summary>
		protected virtual void AfterSaveEntityToDb(T entity, bool isNew, bool isPrevStateDeclineCreation)
		{
		}

		/// <summary>
		/// Проверка возможности удаления сущности из БД.
		/// Подклассы могут переопределить метод.
		/// </summary>
		protected virtual bool IsDeleteEntityPossible(T entity)
		{
			return true;
		}

		/// <summary>
		/// Вызывается непосредственно перед удалением сущности из БД.
		/// Подклассы могут переопределить метод.
		/// </summary>
		protected virtual void BeforeDeleteEntityFromDb(T entity)
		{
		}

		/// <summary>
		/// New entities that implement IEntityActivableModel start active; other types are left
		/// untouched.
		/// </summary>
		protected virtual void OnCreateNewEntity<TEntity>(TEntity entity)
		{
			if (entity is IEntityActivableModel act)
			{
				act.Active = true;
			}
		}

		/// <summary>
		/// Activates the master and every non-null extender.
		/// </summary>
		protected virtual void OnCreateNewEntity(EntityWithExtenders<T, TId> entityWithExtenders)
		{
			if (entityWithExtenders == null)
			{
				throw new ArgumentNullException(nameof(entityWithExtenders));
			}

			this.OnCreateNewEntity(entityWithExtenders.Entity);

			foreach (IEntityExtender ext in entityWithExtenders.Extenders.Values)
			{
				if (ext != null)
				{
					this.OnCreateNewEntity(ext);
				}
			}
		}

		#endregion

		#endregion

		#endregion Repository
	}
}
