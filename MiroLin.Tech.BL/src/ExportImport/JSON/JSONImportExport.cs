using System;
using System.Collections;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using MiroLin.BL;
using MiroLin.BL.Serialization;
using MiroLin.Tech.BL.ExportImport.Excel;
using MiroLin.Tools;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;

namespace MiroLin.Tech.BL.ExportImport.JSON
{
    public enum JsonImportResult { NoChanges, Succeeded, Failed }

    public enum JSONExportImportAvailability { No, Available }

    /// <summary>What to do with one exported entity (keyed by its source id) and how its import went.</summary>
    public class JsonImportDetailsModelItem
    {
        public string Code { get; set; }
        public ImportActionEnum ActionForEntity { get; set; } = ImportActionEnum.Replace;
        public string NewCode { get; set; }
        public JsonImportResult ImportResult { get; set; }
        public string ImportResultId { get; set; }
        public List<string> ImportErrorMessages { get; set; } = new List<string>();
    }

    public class JsonImportDetailsModel
    {
        public JsonImportDetailsModel()
        {
        }

        /// <summary>Items for the exported ids (to codes): entities whose code (or natural id) exists already are replaced, the others added.</summary>
        public JsonImportDetailsModel(Type entityType, IDictionary<string, string> importedEntities)
        {
            ContainerType = entityType?.FullName;
            HasCodes = typeof(IEntityWithCode).IsAssignableFrom(entityType) && importedEntities.Values.Any(c => c != null);
            var codes = HasCodes ? importedEntities.Values.Where(c => c != null).ToList() : new List<string>();
            var existing = HasCodes
                ? RepositoryHelper.GetRepositoryByType(entityType).Queryable.Cast<IEntityWithCode>().Where(e => codes.Contains(e.Code)).Select(e => e.Code).ToList()
                : new List<string>();
            // an entity whose id is its code (a currency) exists under its id
            bool naturalIds = typeof(IEntityWithNaturalId).IsAssignableFrom(entityType);
            foreach (var kv in importedEntities)
            {
                bool exists = kv.Value != null && existing.Contains(kv.Value) || naturalIds && RepositoryHelper.GetRepositoryByType(entityType).Get(kv.Key) != null;
                Items[kv.Key] = new JsonImportDetailsModelItem { Code = kv.Value, ActionForEntity = exists ? ImportActionEnum.Replace : ImportActionEnum.New };
                if (exists) ExistingIdsToCodes[kv.Key] = kv.Value;
            }
        }

        /// <summary>One item: the entity is imported with the given action, and with newCode as its code when given.</summary>
        public JsonImportDetailsModel(IEntityWithExtenders entity, ImportActionEnum action, string newCode)
        {
            ContainerType = entity.Entity.GetTypeUnproxied().FullName;
            Items[Convert.ToString(entity.Entity.Id, System.Globalization.CultureInfo.InvariantCulture)] =
                new JsonImportDetailsModelItem { Code = (entity.Entity as IEntityWithCode)?.Code, ActionForEntity = action, NewCode = newCode };
        }

        public string ContainerId { get; set; }
        public string ContainerType { get; set; }
        public bool HasCodes { get; set; }
        public Dictionary<string, string> ExistingIdsToCodes { get; set; } = new Dictionary<string, string>();
        public Dictionary<string, JsonImportDetailsModelItem> Items { get; set; } = new Dictionary<string, JsonImportDetailsModelItem>();
    }

    public interface IJSONImportExportProcessor
    {
        string ExportChecked(IEnumerable ids, JSONStorage storage = null);
        void ImportEntitiesWithExtendersJSON(JSONStorage storage, JsonImportDetailsModel importModel, ImportContext importContext);
    }

    /// <summary>
    /// Exports entities of T with their extenders into a JSONStorage and imports them back: each item's action says
    /// whether the entity replaces or merges into the one with its code (or id), comes as a new one, or is ignored.
    /// </summary>
    public class JSONImportExportProcessor<T, TId> : IJSONImportExportProcessor where T : class, IEntity<TId> where TId : IEquatable<TId>
    {
        protected IRepository<T, TId> Repo => IocContainer.Get<IRepository<T, TId>>();

        public string ExportChecked(IEnumerable ids, JSONStorage storage = null) => ExportCheckedImpl(ids.Cast<object>().Select(i => (TId)Convert.ChangeType(i, typeof(TId), System.Globalization.CultureInfo.InvariantCulture)).ToList(), storage ?? new JSONStorage());

        protected virtual string ExportCheckedImpl(IEnumerable<TId> ids, JSONStorage storage)
        {
            if (ids == null) throw new ArgumentNullException(nameof(ids));
            if (storage == null) throw new ArgumentNullException(nameof(storage));
            storage.AddManyExt(typeof(T), ids.Select(id => Repo.GetWithExtenders(id, EagerLoadingMode.CascadeDetails)).Where(e => e != null).Select(PrepareEntityWithExtendersForJsonExport).ToList());
            return JSONImportExportHelper.Serialize(storage, true);
        }

        protected virtual EntityWithExtenders<T, TId> PrepareEntityWithExtendersForJsonExport(EntityWithExtenders<T, TId> entity) => entity;

        public void ImportEntitiesWithExtendersJSON(JSONStorage storage, JsonImportDetailsModel importModel, ImportContext importContext) =>
            ImportEntitiesWithExtendersJSONImpl(storage, importModel, importContext);

        /// <summary>The type the export writes to the storage and the import reads from it: the entity, or a model of it.</summary>
        public virtual Type JsonImportExportModelType => typeof(T);

        protected virtual void ImportEntitiesWithExtendersJSONImpl(JSONStorage storage, JsonImportDetailsModel importModel, ImportContext importContext)
        {
            if (storage == null) throw new ArgumentNullException(nameof(storage));
            var inv = System.Globalization.CultureInfo.InvariantCulture;
            // the records with extenders, then those the file holds as such (a processor's own export, a model of the entity): by their exported ids
            var stored = (JsonImportExportModelType == typeof(T)
                ? storage.GetContainerCollectionWithExtenders<T, TId>().Select(e => (Key: Convert.ToString(e.Entity.Id, inv), Code: (e.Entity as IEntityWithCode)?.Code, Obj: (object)e))
                : Enumerable.Empty<(string Key, string Code, object Obj)>())
                .Concat(storage.GetContainerCollection(JsonImportExportModelType).Cast<object>().Select((m, i) => (Key: Convert.ToString((m as IEntity)?.Id ?? i, inv), Code: (m as IEntityWithCode)?.Code, Obj: m)));
            foreach (var (key, code, obj) in stored.ToList())
            {
                if (importModel != null && !importModel.Items.ContainsKey(key))
                    importModel.Items[key] = new JsonImportDetailsModelItem { Code = code };
                var item = importModel?.Items[key] ?? new JsonImportDetailsModelItem();
                item.ImportErrorMessages = item.ImportErrorMessages ?? new List<string>();
                if (item.ActionForEntity != ImportActionEnum.Replace && item.ActionForEntity != ImportActionEnum.Merge && item.ActionForEntity != ImportActionEnum.New)
                {
                    item.ImportResult = JsonImportResult.NoChanges;
                    continue;
                }
                try
                {
                    if (obj is EntityWithExtenders<T, TId> ext)
                        ResolveOrCreateReferencedEntitiesForImport(ext, item, storage, importModel, importContext);
                    var saved = (IEntity)ImportEntityJSONImpl(obj, item, storage, importModel, importContext);
                    item.ImportResult = JsonImportResult.Succeeded;
                    item.ImportResultId = Convert.ToString(saved?.Id, System.Globalization.CultureInfo.InvariantCulture);
                }
                catch (Exception e)
                {
                    item.ImportResult = JsonImportResult.Failed;
                    item.ImportErrorMessages.Add(e.Message);
                }
            }
        }

        /// <summary>Points the references of the imported entity at the entities of this database.</summary>
        protected virtual void ResolveOrCreateReferencedEntitiesForImport(EntityWithExtenders<T, TId> entityWithExtenders, JsonImportDetailsModelItem importConfigItem,
            JSONStorage storage, JsonImportDetailsModel importModel, ImportContext importContext)
        {
            importContext.ResolveEntityPropsForJsonImport(entityWithExtenders.Entity);
            foreach (var ext in entityWithExtenders.Extenders.Values) importContext.ResolveEntityPropsForJsonImport(ext);
            ResolveOrCreateReferencedEntitiesForImportEntity(entityWithExtenders.Entity, importContext);
        }

        protected virtual void ResolveOrCreateReferencedEntitiesForImportEntity(T entity, ImportContext importContext)
        {
        }

        /// <summary>Saves the imported entity as its item says and returns the saved entity.</summary>
        protected virtual object ImportEntityJSONImpl(object entity, JsonImportDetailsModelItem importConfigItem, JSONStorage storage, JsonImportDetailsModel importModel, ImportContext importContext)
        {
            var ext = (EntityWithExtenders<T, TId>)entity;
            var imported = ext.Entity;
            if (!string.IsNullOrEmpty(importConfigItem.NewCode) && imported is IEntityWithCode wc) wc.Code = importConfigItem.NewCode;
            else if (!string.IsNullOrEmpty(importConfigItem.NewCode) && imported is IEntityWithNaturalId)
                imported.Id = (TId)Convert.ChangeType(importConfigItem.NewCode, typeof(TId), System.Globalization.CultureInfo.InvariantCulture);
            else if (!string.IsNullOrEmpty(importConfigItem.NewCode)) imported.GetType().GetProperty(nameof(IEntityWithCode.Code))?.SetValue(imported, importConfigItem.NewCode); // a policy's, a role's code
            var existing = importConfigItem.ActionForEntity == ImportActionEnum.New ? null : FindExisting(imported);
            if (existing == null) // a record of its own: its detail rows copied as new ones, not the exported (stored) rows
            {
                var own = (T)Activator.CreateInstance(imported.GetType());
                Repo.CopyBasedOnNhibClassMapping(imported, own);
                own.Id = imported.Id;
                ext.Entity = imported = own;
            }
            var target = existing == null ? ext : Repo.GetWithExtenders(existing.Id, EagerLoadingMode.CascadeDetails);
            // The exported extenders (written without their master) go to the saved entity: onto its stored ones, else as new ones.
            foreach (var kv in ext.Extenders.Where(kv => kv.Value != null).ToList())
            {
                kv.Value.Master = target.Entity;
                if (target != ext && target.Extenders.TryGetValue(kv.Key, out var stored) && stored != null)
                    Repo.CopyBasedOnNhibClassMapping(kv.Value, stored);
                else
                {
                    ((IEntity<TId>)kv.Value).Id = default(TId);
                    if (kv.Value is IEntityVersioned ev) ev.Ver = 0;
                    target.Extenders[kv.Key] = kv.Value;
                }
            }
            if (existing == null)
            {
                if (!(imported is IEntityWithNaturalId)) imported.Id = default(TId); // a natural id is the code it is added under
                if (imported is IEntityVersioned v) v.Ver = 0;
                Repo.Update(ext);
                return ext.Entity;
            }
            var session = IocContainer.Get<ISessionHelper>();
            var flushMode = session.FlushMode;
            session.FlushMode = NHibernate.FlushMode.Never; // the reads until its rules pass (their transactions) don't write what the file changes
            try
            {
                if (importConfigItem.ActionForEntity == ImportActionEnum.Merge)
                    MergeNotNull(imported, target.Entity);
                else
                    Repo.CopyBasedOnNhibClassMapping(imported, target.Entity);
                Repo.Validate(target);
            }
            catch // refused: the stored record, its rows and extenders stay as stored, not written with the file's other items
            {
                target.Extenders.Values.Where(e => e != null).ForEach(session.Evict);
                session.Evict(target.Entity);
                throw;
            }
            finally { session.FlushMode = flushMode; }
            try { Repo.Update(target); }
            catch { session.EndSession(); throw; } // refused by the database (its transaction rolled back): its session ended now, not under the reads of the file's next item
            return target.Entity;
        }

        /// <summary>The entity of this database with the imported one's code, else with its id.</summary>
        protected virtual T FindExisting(T imported)
        {
            if (imported is IEntityWithCode wc)
            {
                string code = wc.Code;
                return Repo.Queryable.Cast<IEntityWithCode>().Where(e => e.Code == code).Cast<T>().FirstOrDefault();
            }
            return imported.Id.Equals(default(TId)) ? null : Repo.Get(imported.Id);
        }

        private static void MergeNotNull(object from, object to)
        {
            foreach (var p in from.GetType().GetProperties().Where(p => p.CanRead && p.CanWrite && p.GetGetMethod().IsVirtual && p.Name != "Id" && p.Name != "Ver"))
            {
                var val = p.GetValue(from);
                if (val is Cmp && p.GetValue(to) is Cmp stored) MergeNotNull(val, stored); // a component (a company's contact, holding its phones) merged into the stored one
                else if (val != null && !(val is IEnumerable && !(val is string))) p.SetValue(to, val);
            }
        }
    }

    /// <summary>Says whether entities of T may be exported and imported as JSON; subclasses set it in Init.</summary>
    public abstract class JSONExportImportConfiguration<T>
    {
        protected JSONExportImportConfiguration() { Init(); }

        public JSONExportImportAvailability ExportAvailability { get; private set; }
        public JSONExportImportAvailability ImportAvailability { get; private set; }

        public virtual void Init() { }

        private readonly List<PropertyPathInfo> _excluded = new List<PropertyPathInfo>();

        /// <summary>Properties of T left out of the JSON export.</summary>
        public IReadOnlyCollection<PropertyPathInfo> ExcludedProperties => _excluded;

        protected void Exclude(System.Linq.Expressions.Expression<Func<T, object>> property) => _excluded.Add(PropertyPathInfo.New(property));

        protected void SetExportAvailability(JSONExportImportAvailability availability) => ExportAvailability = availability;

        protected void SetImportAvailability(JSONExportImportAvailability availability) => ImportAvailability = availability;
    }

    public static class JSONExportImportConfigurationHelper
    {
        public static bool IsExportAvailable(Type entityType) => Get(entityType, "ExportAvailability");

        public static bool IsImportAvailable(Type entityType) => Get(entityType, "ImportAvailability");

        private static bool Get(Type entityType, string prop)
        {
            var cfg = JSONImportExportHelper.FindSubclass(typeof(JSONExportImportConfiguration<>).MakeGenericType(entityType));
            return cfg != null && (JSONExportImportAvailability)cfg.GetProperty(prop).GetValue(Activator.CreateInstance(cfg)) == JSONExportImportAvailability.Available;
        }
    }

    public static class JSONImportExportHelper
    {
        private static readonly ConcurrentDictionary<Type, Type> _subclasses = new ConcurrentDictionary<Type, Type>();
        private static readonly Lazy<Type[]> _concreteTypes = new Lazy<Type[]>(() => MiroLin.BL.Model.GetAssemblyTypesToInspectDef(t => !t.IsAbstract).ToArray());

        /// <summary>referencesByKey: the references read through proxies are written by their keys, as the import resolves them.</summary>
        public static string Serialize(JSONStorage storage, bool referencesByKey = false) =>
            JsonConvert.SerializeObject(storage, MiroLin.BL.Serialization.JSON.GetSettings(new List<ErrorEventArgs>(), true, true, 10, false, true, false, true, referencesByKey));

        /// <summary>The entities as JSON; storage, when given, keeps what was exported.</summary>
        public static string ExportEntitiesJSON(Type entityType, IEnumerable ids, JSONStorage storage = null) => GetProcessor(entityType).ExportChecked(ids, storage);

        public static void ImportEntitiesJSON(Type entityType, string json, JsonImportDetailsModel importModel, ImportContext importContext) =>
            GetProcessor(entityType).ImportEntitiesWithExtendersJSON(JSONStorage.ParseJSON(json), importModel, importContext);

        /// <summary>The entity type's own processor if one is declared, else the default one.</summary>
        public static IJSONImportExportProcessor GetProcessor(Type entityType)
        {
            var baseType = typeof(JSONImportExportProcessor<,>).MakeGenericType(entityType, MappingConvention.GetIdType(entityType));
            return (IJSONImportExportProcessor)Activator.CreateInstance(FindSubclass(baseType) ?? baseType);
        }

        /// <summary>A subclass among the model's assemblies (the site's others hold types that don't load under Mono: System.Web.Helpers' chart),
        /// scanned once: a card asking for each entity type (the converter's) outran the request when each asking scanned them.</summary>
        internal static Type FindSubclass(Type baseType) =>
            _subclasses.GetOrAdd(baseType, b => _concreteTypes.Value.FirstOrDefault(t => b.IsAssignableFrom(t) && t != b));
    }
}
