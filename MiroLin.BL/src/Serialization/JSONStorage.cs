/*
 * Collects entities for export into one JSON document, grouped in containers keyed by a Guid
 * derived from each entity's type, with one list for plain entities and one for entities carrying
 * extenders and UDFs. Add methods create containers on demand, Get methods read them back, and
 * ParseJSON rebuilds a storage from text. Json.NET first fills the object lists with raw JToken
 * items, so ParseJSON walks every container afterwards and replaces each token with an object of
 * the container's type. The constructor stamps the export time and the assembly version.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json.Serialization;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System.Linq;
using System.Reflection;
using System.Collections;
using MiroLin.BL.Localization;
using MiroLin.BL.UDF;
using MiroLin.Tools;

namespace MiroLin.BL.Serialization
{
    public class JSONStorage
    {
        private Dictionary<Guid, JSONStorageEntitiesContainer> _containers;

        public JSONStorage()
        {
            // The timestamp keeps seven fractional-second digits and the K time-zone specifier, so
            // the offset or UTC marker travels with the text.
            ExportDate = DateTimeHelper.Now.ToString("yyyy-MM-ddTHH:mm:ss.fffffffK");
            // GetType() reads the runtime type, so a derived class in another assembly records
            // that assembly's version.
            AppVersion = GetType().Assembly.GetName().Version.ToString();
        }

        public string ExportDate { get; set; }

        public string AppVersion { get; set; }

        public Dictionary<Guid, JSONStorageEntitiesContainer> Containers
        {
            // This is created lazily and is never null; with no setter, deserialization has to
            // fill the instance returned here.
            get { return _containers ?? (_containers = new Dictionary<Guid, JSONStorageEntitiesContainer>()); }
        }

        [JsonIgnore]
        public IEnumerable<Type> ContainersTypes { get {  return Containers.Select(c => c.Value.GetEntityType() ?? (Type)(SafeSerializedType)c.Key).Distinct(); } }

        public void Add<T>(T entity)
        {
            // The container is chosen by the static type argument, so Add<Base>(derived) puts the
            // object in the Base container, not in one for its runtime type.
            Containers[CheckContainerPresent(typeof(T))].Entities.Add(entity);
        }

        public void AddExt(Type entitiesType, object entityWithExtenders)
        {
            // Items go to EntitiesWithExtenders, which ParseJSON reads back through their Entity,
            // Extenders and UDFs members.
            Containers[CheckContainerPresent(entitiesType)].EntitiesWithExtenders.Add(entityWithExtenders);
        }

        public void AddMany<T>(IEnumerable<T> entities)
        {
            Containers[CheckContainerPresent(typeof(T))].Entities.AddRange(entities.Select(e => (object)e).ToList());
        }

        public void AddMany(Type entitiesType, IEnumerable entities)
        {
            Containers[CheckContainerPresent(entitiesType)].Entities.AddRange(entities.Cast<object>().ToList());
        }

        public void AddManyExt(Type entitiesType, IEnumerable entitiesWithExtenders)
        {
            Containers[CheckContainerPresent(entitiesType)].EntitiesWithExtenders.AddRange(entitiesWithExtenders.Cast<object>());
        }

        /// <summary>
        /// The type is converted to its key, and an empty container is added when none exists, so
        /// callers can index Containers with the returned key without a second check.
        /// </summary>
        private SafeSerializedType CheckContainerPresent(Type entitiesType)
        {
            var key = (SafeSerializedType)entitiesType;
            if (!Containers.ContainsKey(key))
                Containers.Add(key, new JSONStorageEntitiesContainer(entitiesType));
            return key;
        }

        public bool HasContainer<T>()
        {
            return HasContainer(typeof(T));
        }

        public bool HasContainer(Type type)
        {
            // This is true only when a container exists and holds at least one item in either
            // list; a container that CheckContainerPresent created empty still gives false.
            return Containers.ContainsKey((SafeSerializedType)type) && Containers[(SafeSerializedType)type].Entities.Count + Containers[(SafeSerializedType)type].EntitiesWithExtenders.Count > 0;
        }

        public IList<T> GetContainerCollection<T>()
        {
            // This builds a new list, and Cast throws InvalidCastException if any stored item is
            // not a T.
            return GetContainerCollection(typeof(T)).Cast<T>().ToList();
        }

        public JSONStorageEntitiesCol GetContainerCollection(Type type)
        {
            JSONStorageEntitiesCol result = new JSONStorageEntitiesCol();
            var key = (SafeSerializedType)type;
            if (Containers.ContainsKey(key))
                result = Containers[key].Entities ?? result;
            return result;
        }

        public IList<EntityWithExtenders<T, TId>> GetContainerCollectionWithExtenders<T, TId>() where T : class, IEntity<TId> where TId : IEquatable<TId>
        {
            return GetContainerCollectionWithExtenders(typeof(T)).Cast<EntityWithExtenders<T, TId>>().ToList();
        }

        public JSONStorageEntitiesExtCol GetContainerCollectionWithExtenders(Type type)
        {
            JSONStorageEntitiesExtCol result = new JSONStorageEntitiesExtCol();
            var key = (SafeSerializedType)type;
            if (Containers.ContainsKey(key))
                result = Containers[key].EntitiesWithExtenders ?? result;
            return result;
        }

        #region Static Methods

        public static JSONStorage ParseJSON(string str, JsonSerializerSettings settings = null, Type udfType = null)
        {
            List<ErrorEventArgs> errors = new List<ErrorEventArgs>();
            // Caller-supplied settings are not copied, so the next line sets DefaultValueHandling
            // on that same object.
            var settingsJSON = settings ?? JSON.GetSettings(errors, true, true, 10, false, true, false, true);
            settingsJSON.DefaultValueHandling = DefaultValueHandling.Populate;

            var jSONStorage = JsonConvert.DeserializeObject<JSONStorage>(str, settingsJSON);
            // Because the Containers getter never yields null, this branch runs only when the text
            // deserialized to null, and an empty storage is then returned.
            if (jSONStorage?.Containers == null)
                return jSONStorage ?? new JSONStorage();
            foreach (var keyype in jSONStorage.Containers.Keys)
            {
                var container = jSONStorage.Containers[keyype];

                if (container.Entities != null)
                {
                    // Each item is a JToken here; it is turned back into text and read again as
                    // the type recovered from the key, replacing the token in place.
                    for (int i = 0; i < jSONStorage.Containers[keyype].Entities.Count; i++)
                    {
                        container.Entities[i] =
                            JsonConvert.DeserializeObject(((JToken)container.Entities[i]).ToString(), (Type)(SafeSerializedType)keyype,
                                settingsJSON);
                    }
                }

                if (container.EntitiesWithExtenders != null)
                {
                    var entWithExtType = ((SafeSerializedType)keyype).GetEntityWithExtendersType();
                    for (int i = 0; i < jSONStorage.Containers[keyype].EntitiesWithExtenders.Count; i++)
                    {
                        JToken jsonItem = (JToken) container.EntitiesWithExtenders[i];
                        JToken entityJson = jsonItem["Entity"];
                        JToken extendersJson = jsonItem["Extenders"];
                        JToken udfsJson = jsonItem["UDFs"];
                        // The whole item is first read as the wrapper type; extenders and UDFs are
                        // then added from their own JSON members, each read as a type chosen at
                        // run time.
                        var entExt =
                            (IEntityWithExtenders)JsonConvert.DeserializeObject(((JToken)container.EntitiesWithExtenders[i]).ToString(), entWithExtType, settingsJSON);
                        if (extendersJson != null)
                        {
                            // Extenders arrive as a map from a type key to raw JSON; each value is
                            // read as its key's type and attached with AddExtender.
                            JsonConvert.DeserializeObject<IDictionary<SafeSerializedType, JToken>>(extendersJson.ToString(), settingsJSON)
                                .ForEach(kvp =>
                                {
                                    entExt.AddExtender(
                                        kvp.Key,
                                        (IEntityExtender)JsonConvert.DeserializeObject(kvp.Value.ToString(), kvp.Key, settingsJSON));
                                });
                        }
                        if (EntityMetaDataManager.IsUDFSupported((Type)(SafeSerializedType)keyype))
                        {
                            // An explicit udfType overrides the metadata type for every container
                            // in this call.
                            var entUdfType = udfType ?? EntityMetaDataManager.GetEntityUdfType((Type)(SafeSerializedType)keyype);
                            // Any UDFs filled while reading the wrapper are cleared, so only the
                            // list rebuilt below remains; when udfsJson or entUdfType is null, the
                            // entity ends up with no UDFs.
                            entExt.UDFs?.Clear();
                            Type udfDefType = ClassesByIdRegistry.GetTypeById("1D128579-8C0B-4FC6-97C6-C18525BC4558");
                            if (udfsJson != null && entUdfType != null)
                            {
                                foreach (var item in (IEnumerable<JToken>)udfsJson)
                                {
                                    var udf = (IEntityUDFBase) JsonConvert.DeserializeObject(item.ToString(), entUdfType, settingsJSON);
                                    // A member named Def is found by reflection; when it is a
                                    // property still null after reading, the item's Def JSON is
                                    // read as the registry type and assigned to it.
                                    if (udf.GetType().GetMember("Def").FirstOrDefault() is PropertyInfo prop)
                                    {
                                        var udfDef = prop.GetValue(udf);
                                        if (udfDef == null)
                                        {
                                            udfDef= JsonConvert.DeserializeObject(item["Def"].ToString(), udfDefType, settingsJSON);
                                            prop.SetValue(udf, udfDef);
                                        }
                                    }
                                    entExt.AddUDFObject(udf);
                                }
                            }

                        }
                        JsonConvert.DeserializeObject(entityJson.ToString(), (Type)(SafeSerializedType)keyype, settingsJSON);
                        container.EntitiesWithExtenders[i] = entExt;
                    }
                }
            }

            return jSONStorage;
        }

        #endregion
    }

    public class JSONStorageEntitiesContainer
    {
        private JSONStorageEntitiesContainer() { }

        public JSONStorageEntitiesContainer(Type entitiesType)
        {
            EntityType = entitiesType;
            EntityTypeName = entitiesType?.Name;
            Entities = new JSONStorageEntitiesCol();
            EntitiesWithExtenders = new JSONStorageEntitiesExtCol();
        }

        public string EntityTypeName { get; set; }

        public JSONStorageEntitiesCol Entities { get; set; }

        public JSONStorageEntitiesExtCol EntitiesWithExtenders { get; set; }

        /// <summary>
        /// This is reachable only through GetEntityType and, being non-public and get-only, is
        /// skipped by default Json.NET serialization, which is why ContainersTypes can fall back to
        /// the key.
        /// </summary>
        Type EntityType { get; }

        public Type GetEntityType()
        {
            return EntityType;
        }
    }

    /// <summary>
    /// Right after Json.NET reads the document its items are JToken values, and ParseJSON replaces
    /// them with typed entities.
    /// </summary>
    public class JSONStorageEntitiesCol : List<object>
    {
        public JSONStorageEntitiesCol() { }
    }

    public class JSONStorageEntitiesExtCol : List<object>
    {
        public JSONStorageEntitiesExtCol() { }
    }
}
