using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using MiroLin.BL.NhibTune;
using MiroLin.BL.UDF;

namespace MiroLin.BL {

	/// <summary>
	/// Shared base for repositories; only the clearing of the current session state is declared
	/// here.
	/// </summary>
	public interface IRepositoryStub {

		/// <summary> Очищает данные, хранящиеся в текущем сессионном объекте
		/// Этот метод можно использовать в случае, когда состояние сессии больше не нужно
		/// и его очистка разгружает сессию или тот объект где она
		/// хранится в текущий момент.
		/// </summary>
		void Clear();
	}

	/// <summary>
	/// Repository contract keyed by TId; the members here return untyped objects so callers that do
	/// not know the entity type can still load by id.
	/// </summary>
	public interface IRepositoryInt<TId>: IRepository where TId: System.IEquatable<TId>
		{

		/// <summary>
		/// Same loading as the typed Get, but the result comes back as object. The eager loading
		/// mode defaults to None.
		/// </summary>
		object GetOT(TId id, EagerLoadingMode eagerLoading= EagerLoadingMode.None);

		/// <summary> 
		/// Возвращает ленивый лоадер для сущности, поддержанный открытой сессией. 
		/// Сессия не закрывается. Для закрытия сессии нужно использовать какой либо
		/// из методов Dispose, EndSession или аналогичный.
		/// Иначе к этому времени появятся незавершенные транзакции, а скорее всего еще и
		/// внешние таймауты коннекшена.
		/// </summary>
		/// <param name="id"></param>
		/// <param name="eagerLoading"></param>
		/// <param name="noMasterMode">Флаг нужен для обработки загрузки 
		/// конфигурации в фильтрах - независимо от IConfigFilter - может быть нужен
		/// код, который загружает больше данных чем в IConfigFilter, например, для удаления элементов 
		/// из коллекций было бы плохо, что коллекция в памяти пополняется справочными лидерами, а из БД
		/// конфигурации справочных лидеров не загружались. Для них иначе отработала бы схема удаления
		/// каскадная.</param>
		/// <returns></returns>
		System.Func<object> GetLazyLoader(object id, EagerLoadingMode eagerLoading= EagerLoadingMode.None, bool noMasterMode = false);

		/// <summary>
		/// TId-typed counterpart of GetLazyLoader. The returned delegate keeps relying on the open
		/// session, so the session must still be alive when it is invoked.
		/// </summary>
		System.Func<object> GetLazyLoaderOT(TId id, EagerLoadingMode eagerLoading= EagerLoadingMode.None, bool noMasterMode = false);

		/// <summary>
		/// Получает коллекцию для объектов типа TEntityType, полученную с
		/// учетом eagerLoading и  возможности отложенной загрузки
		/// для остальных объектов.
		/// </summary>
		/// <param name="ids"></param>
		/// <param name="eagerLoading"></param>
		/// <param name="noMasterMode">Для _ErrAppSchMan при удалении схемы аналитики
		/// без указания <br>DeleteOptionEnum.DELETE_ALL</br></param>
		/// <returns></returns>
		IList GetLoaderOT(IReadOnlyCollection<TId> ids, EagerLoadingMode eagerLoading= EagerLoadingMode.None, bool noMasterMode = false);
	}
	/// <summary>
	/// Typed repository for entities of T whose identifier is TId. Most operations come in plain,
	/// extender-aware and batch forms.
	/// </summary>
	public interface IRepository<T, TId>: IRepositoryInt<TId> where T: class, IEntity<TId> where TId: System.IEquatable<TId>{

		/// <summary> 
		/// Возвращает ленивый лоадер для сущности, поддержанный открытой сессией. 
		/// Сессия не закрывается. Для закрытия сессии нужно использовать какой либо
		/// из методов Dispose, EndSession или аналогичный.
		/// Иначе к этому времени появятся незавершенные транзакции, а скорее всего еще и
		/// внешние таймауты коннекшена.
		/// </summary>
		/// <param name="id"></param>
		/// <param name="eagerLoading"></param>		
		/// <returns></returns>
		T Get(TId id, EagerLoadingMode eagerLoading= EagerLoadingMode.None);

		/// <summary>
		/// Loads several entities at once; the read-only list suits a single batched query rather
		/// than one lookup per id.
		/// </summary>
		IReadOnlyList<T> GetByIds(IReadOnlyCollection<TId> ids);

		/// <summary>
		/// Returns a proxy for the id. It is typed as T, so callers can use it wherever an entity
		/// reference is needed.
		/// </summary>
		T GetProxy(TId id);

		/// <summary>
		/// Takes an entity the caller already holds and returns a T for the same entity again.
		/// </summary>
		T ReGet(T entity);

		/// <summary> 
		/// Вернуть все объекты данного типа из БД. 
		/// </summary>
		/// <returns>Коллекция объектов. В случае если объект по id не найден в БД
		/// будет запись null.</returns>
		IReadOnlyCollection<T> GetAll();
		/// <summary>
		/// Exposes the entity set as IQueryable, so LINQ filters are composed before any data is
		/// fetched.
		/// </summary>
		IQueryable<T> Queryable { get; }
		/// <summary>
		/// Saves the entity and returns a T. Callers should continue with the returned instance.
		/// </summary>
		T Update(T entity);

		/// <summary>
		/// Validates the entity together with its extenders, so extender data is checked along with
		/// the main entity.
		/// </summary>
		void Validate(EntityWithExtenders<T, TId> entityWithExtenders);

		/// <summary>
		/// Batch form of Update. It returns nothing, so there is no per-entity result to pick up.
		/// </summary>
		void Update(IEnumerable<T> entities);

		/// <summary> 
		/// Удалить объект данного типа из базы данных по уникальному идентификатору.
		/// </summary>
		void Delete(T entity);
		/// <summary> 
		/// Удалить объекты данного типа из базы данных по уникальным идентификаторам.
		/// </summary>
		void Delete(IEnumerable<T> entities);

		/// <summary>
		/// Deletes without touching extenders and without writing audit records, as the name
		/// states.
		/// </summary>
		void DeleteWOExtendersNoAudit(IEnumerable<T> entities);

		/// <summary>
		/// Deletes entities and their extenders in one call, again without writing audit records.
		/// </summary>
		void DeleteWithExtendersNoAudit(IEnumerable<EntityWithExtenders<T, TId>> entitiesWithExtenders);

		/// <summary>
		/// Id-based delete, for callers that have no loaded entity.
		/// </summary>
		void Delete(TId id);
		
		/// <summary> Создать объект данного типа с иницированными дефолтными значениями.
		/// </summary>
		T CreateNewTemplate();

		/// <summary> Создать объект данного типа со всеми минимально необходимыми инициализациями,
		/// например для сохранения объекта через метод Update.
		/// </summary>
		T CreateEmptyEntity();

		/// <summary>
		/// Makes a copy of the entity only; extenders are copied by the EntityWithExtenders
		/// overload.
		/// </summary>
		T Clone(T entity);

		/// <summary>
		/// Copies the entity together with its extenders.
		/// </summary>
		EntityWithExtenders<T, TId> Clone(EntityWithExtenders<T, TId> entityWithExtenders);
		
		/// <summary>
		/// Loads the entity together with its extender data. Eager loading defaults to None.
		/// </summary>
		EntityWithExtenders<T, TId> GetWithExtenders(TId id, EagerLoadingMode eagerLoading= EagerLoadingMode.None);

		/// <summary>
		/// Batch form of GetWithExtenders for a collection of ids.
		/// </summary>
		IReadOnlyList<EntityWithExtenders<T, TId>> GetWithExtenders(IReadOnlyCollection<TId> ids, EagerLoadingMode eagerLoading= EagerLoadingMode.None);

		/// <summary>
		/// Saves the entity together with its extenders.
		/// </summary>
		void Update(EntityWithExtenders<T, TId> entityWithExtenders);

		/// <summary>
		/// Batch form of the extender-aware Update.
		/// </summary>
		void Update(IEnumerable<EntityWithExtenders<T, TId>> entitiesWithExtenders);

		/// <summary>
		/// Deletes the entity and its extenders in one call.
		/// </summary>
		void Delete(EntityWithExtenders<T, TId> entityWithExtenders);

		/// <summary>
		/// Batch form of the extender-aware Delete.
		/// </summary>
		void Delete(IEnumerable<EntityWithExtenders<T, TId>> entitiesWithExtenders);

		#region GetForUI
		/// <summary> 
		/// Создать объект данного типа с иницированными дефолтными значениями
		/// и подтянуть данные для всех поддерживаемых плагинов-экстендеров
		/// </summary>
		/// <param name="isWoExtendersInitialization">выставляет свойство <see cref="EntityWithExtenders{T, TId}.IsWOExtendersInitialization"/> у созданного экземпляра</param>
		EntityWithExtenders<T, TId> CreateNewTemplateWithAllExtenders(bool isWoExtendersInitialization = false);

		/// <summary>
		/// Builds a new instance, with all extenders, from the stored template whose id is
		/// templateId.
		/// </summary>
		EntityWithExtenders<T, TId> CreateNewByTemplateWithAllExtenders(int templateId);
		
		/// <summary>
		/// Each SerializeToJson overload returns the JSON as a string, either for given entities or
		/// for entities looked up by id.
		/// </summary>
		string SerializeToJson(T entity);

		string SerializeToJson(IEnumerable<T> entities);

		string SerializeToJson(TId id);

		string SerializeToJson(IEnumerable<TId> ids);
		
		/// <summary>
		/// Reverse of SerializeToJson for one entity; DeSerializeManyFromJson handles a collection.
		/// </summary>
		T DeSerializeFromJson(string serializedStr);
		IEnumerable<T> DeSerializeManyFromJson(string serializedStr);

		#endregion

		#region Импорт-эспорт
		/// <summary>
		/// Import returns a T. PostImport later needs the mapping from old ids to the entities that
		/// were created.
		/// </summary>
		T Import(T entity);

		/// <summary>
		/// Runs after the whole batch is imported. oldIdsToNewEntities maps each id from the source
		/// to its new entity so references can be reconnected.
		/// </summary>
		void PostImport(IEnumerable<T> importedEntities, IDictionary<TId, T> oldIdsToNewEntities);

		#endregion

		#region GetUniqueValue

		/// <summary>
		/// Builds a unique code, starting from guess. suffixBuilder receives the guess and a
		/// counter number and returns a candidate. suffixRequiredAlways makes it add a suffix even
		/// when the guess is already free.
		/// </summary>
		string GetUniqueCodeValue(string guess = null, 
			Expression<System.Func<T, bool>> additionalPredicate = null, 
			System.Func<(string guess, int number), string> suffixBuilder = null,
			bool suffixRequiredAlways = false);

		/// <summary>
		/// Same as GetUniqueCodeValue, but works on any string property chosen by prop.
		/// additionalPredicate narrows the set of rows the uniqueness is checked against.
		/// </summary>
		string GetUniqueStringValue(Expression<System.Func<T, string>> prop,
			 string guess = null,
			Expression<System.Func<T, bool>> additionalPredicate = null, 
			System.Func<(string guess, int number), string> suffixBuilder = null,
			bool suffixRequiredAlways = false);

		#endregion GetUniqueValue

		/// <summary>
		/// Sets up the UDF storage on an entity that carries extenders.
		/// </summary>
		void InitializeUdfStorage(EntityWithExtenders<T, TId> entity);

		/// <summary>
		/// Gives deferred UDF loading for a single id; the UDFs are read only when the delegate is
		/// called.
		/// </summary>
		System.Func<IEnumerable<IEntityUDFBase<T,TId>>> GetUDFLazyLoader(TId id);
		/// <summary>
		/// Loads UDFs for several ids in one call.
		/// </summary>
		IEnumerable<IEntityUDFBase<T,TId>> GetUDFs(IReadOnlyCollection<TId> ids);
		/// <summary>
		/// Loads extender entities for several ids in one call.
		/// </summary>
		IEnumerable<IEntity<TId>> GetExtenders(IReadOnlyCollection<TId> ids);
	}
}
