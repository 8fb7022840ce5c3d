/*
 * Builds Json.NET settings and wraps JsonConvert for entities and view data. GetSettings is the
 * hub: ToJson, ToEntity and ToEntityCollection go through it, and it always adds
 * ExtendersByClassIdConverter, so extender dictionaries are keyed by class id. With
 * ignoreEagerLoadingLists, LoadedOnlyContractResolver skips NHibernate values that are not yet
 * loaded. With referencesByKey, it also wraps entity-typed properties in
 * ReferenceByKeyValueProvider, so a proxy is written as a small key dictionary. The Error handler
 * marks each error handled, so serialization goes on past failing members.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using Newtonsoft.Json.Serialization;
using NHibernate;

namespace MiroLin.BL.Serialization
{
    /// <summary>JSON of entities and view data (Json.NET); errors are collected into the given list instead of thrown.</summary>
    public static partial class JSON
    {
        /// <summary>
        /// Prefix lengths map to parts of the format: 10 keeps "yyyy-MM-dd", 19 adds the time, 23
        /// adds milliseconds, and 24 includes the K offset.
        /// </summary>
        private const string ISO_DATE_TIME_FORMAT = "yyyy-MM-ddTHH:mm:ss.fffK";

        /// <summary>
        /// <paramref name="dateTimeIsoFormat"/> &gt; 0 writes dates in that many leading characters of the ISO format
        /// (10: "yyyy-MM-dd", 19: "yyyy-MM-ddTHH:mm:ss").
        /// </summary>
        public static JsonSerializerSettings GetSettings(List<ErrorEventArgs> errors, bool ignoreLoops = true, bool ignoreEagerLoadingLists = false,
            int dateTimeIsoFormat = 0, bool indented = false, bool ignoreNulls = false, bool enumsAsStrings = false, bool isoDates = false, bool referencesByKey = false)
        {
            var settings = new JsonSerializerSettings
            {
                ReferenceLoopHandling = ignoreLoops ? ReferenceLoopHandling.Ignore : ReferenceLoopHandling.Error,
                Formatting = indented ? Formatting.Indented : Formatting.None,
                NullValueHandling = ignoreNulls ? NullValueHandling.Ignore : NullValueHandling.Include,
                DateFormatHandling = isoDates ? DateFormatHandling.IsoDateFormat : DateFormatHandling.MicrosoftDateFormat,
                ContractResolver = ignoreEagerLoadingLists ? new LoadedOnlyContractResolver { ReferencesByKey = referencesByKey } : new DefaultContractResolver(),
                Error = (s, e) =>
                {
                    // ToJson, ToEntity and ToEntityCollection pass a null list, so their errors
                    // are dropped. Marking the error handled makes Json.NET skip the failing
                    // member instead of throwing, so the output can be partial.
                    errors?.Add(e);
                    e.ErrorContext.Handled = true;
                }
            };
            // Math.Min clamps the length to the format's 24 characters, so a value such as 100
            // yields the full format instead of a Substring exception.
            if (dateTimeIsoFormat > 0)
                settings.DateFormatString = ISO_DATE_TIME_FORMAT.Substring(0, Math.Min(dateTimeIsoFormat, ISO_DATE_TIME_FORMAT.Length));
            if (enumsAsStrings)
                settings.Converters.Add(new StringEnumConverter());
            // Matches only IDictionary<Type, IEntityExtender> values, so other members are
            // unaffected.
            settings.Converters.Add(new ExtendersByClassIdConverter());
            return settings;
        }

        public static string ToJson(object obj, bool ignoreLoops = true, bool ignoreEagerLoadingLists = false, int dateTimeIsoFormat = 0, bool indented = false,
            bool ignoreNulls = false, bool enumsAsStrings = false, bool isoDates = false, bool escapeHtml = false)
        {
            // referencesByKey is not passed here, so it stays false. HTML escaping is set
            // afterwards because GetSettings has no parameter for it.
            var settings = GetSettings(null, ignoreLoops, ignoreEagerLoadingLists, dateTimeIsoFormat, indented, ignoreNulls, enumsAsStrings, isoDates);
            if (escapeHtml)
                settings.StringEscapeHandling = StringEscapeHandling.EscapeHtml;
            return JsonConvert.SerializeObject(obj, settings);
        }

        public static string SerializeObject(object obj, params JsonConverter[] converters) => JsonConvert.SerializeObject(obj, converters);

        public static string SerializeObject(object obj, JsonSerializerSettings settings) => JsonConvert.SerializeObject(obj, settings);

        public static object DeserializeObject(string json) => JsonConvert.DeserializeObject(json);

        public static T DeserializeObject<T>(string json) => JsonConvert.DeserializeObject<T>(json);
        public static T DeserializeObject<T>(string json, JsonSerializerSettings settings) => JsonConvert.DeserializeObject<T>(json, settings);

        public static T DeserializeAnonymousType<T>(string json, T prototype) => JsonConvert.DeserializeAnonymousType(json, prototype);

        /// <summary>
        /// Uses the default GetSettings: loops are ignored, there is no NHibernate-aware resolver,
        /// and errors are swallowed with nothing collected.
        /// </summary>
        public static T ToEntity<T, TId>(string json) where T : IEntity<TId> => JsonConvert.DeserializeObject<T>(json, GetSettings(null));

        public static IEnumerable<T> ToEntityCollection<T, TId>(string json) where T : IEntity<TId> =>
            JsonConvert.DeserializeObject<List<T>>(json, GetSettings(null));

        /// <summary>Writes an entity's extenders under their types' class ids, as <see cref="JSONStorage.ParseJSON"/> reads them back (not under their names).</summary>
        private class ExtendersByClassIdConverter : JsonConverter
        {
            /// <summary>
            /// With CanRead false, Json.NET never calls ReadJson and reads these dictionaries with
            /// its default handling.
            /// </summary>
            public override bool CanRead => false;

            public override bool CanConvert(Type objectType) => typeof(IDictionary<Type, IEntityExtender>).IsAssignableFrom(objectType);

            /// <summary>
            /// The new dictionary has JSONTypeSerializationStub keys, so CanConvert no longer
            /// matches it and this call does not recurse into the converter.
            /// </summary>
            public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer) =>
                serializer.Serialize(writer, ((IDictionary<Type, IEntityExtender>)value).ToDictionary(e => new JSONTypeSerializationStub(e.Key), e => e.Value));

            public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer) => throw new NotSupportedException();
        }

        /// <summary>Writes only what is loaded: lazy collections and proxies not yet fetched are left out; with ReferencesByKey a
        /// reference read through a proxy is written by its key (its Id, and its Code), as an import reads a reference.</summary>
        private class LoadedOnlyContractResolver : DefaultContractResolver
        {
            public bool ReferencesByKey { get; set; }

            protected override JsonProperty CreateProperty(MemberInfo member, MemberSerialization memberSerialization)
            {
                var property = base.CreateProperty(member, memberSerialization);
                // The test uses the declared property type, not the runtime value. The wrapping
                // happens before provider is read, so ShouldSerialize sees the key form.
                if (ReferencesByKey && typeof(IEntity).IsAssignableFrom(property.PropertyType))
                    property.ValueProvider = new ReferenceByKeyValueProvider(property.ValueProvider);
                var provider = property.ValueProvider;
                // provider is captured so the lambda reads through any wrapper. Through
                // ReferenceByKeyValueProvider a proxy comes back as a plain Dictionary, which
                // IsInitialized treats as loaded, so such references are written by key instead of
                // being left out.
                property.ShouldSerialize = o => NHibernateUtil.IsInitialized(provider.GetValue(o));
                return property;
            }
        }

        private class ReferenceByKeyValueProvider : IValueProvider
        {
            private readonly IValueProvider _provider;

            public ReferenceByKeyValueProvider(IValueProvider provider) => _provider = provider;

            public object GetValue(object target)
            {
                var value = _provider.GetValue(target);
                // Every proxy, loaded or not, becomes a key. Plain entities and null are returned
                // as they are.
                if (!(value is NHibernate.Proxy.INHibernateProxy proxy))
                    return value;
                // The Id comes from the lazy initializer. For example, a proxy with identifier 7
                // and Code "A" yields {"Id":7,"Code":"A"}.
                var key = new Dictionary<string, object> { [nameof(IEntity.Id)] = proxy.HibernateLazyInitializer.Identifier };
                if (value is IEntityWithCode || value is IListEntity)
                    key[nameof(IEntityWithCode.Code)] = (value as IEntityWithCode)?.Code ?? ((IListEntity)value).Code;
                return key;
            }

            /// <summary>
            /// Writes pass through unchanged, so deserializing gets no key-to-reference conversion.
            /// </summary>
            public void SetValue(object target, object value) => _provider.SetValue(target, value);
        }
    }
}
