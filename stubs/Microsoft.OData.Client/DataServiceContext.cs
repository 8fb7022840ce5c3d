// Stand-in for Microsoft.OData.Client.DataServiceContext: reads entity sets and saves entities as OData v4 JSON over HTTP.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Reflection;
using System.Text;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Newtonsoft.Json.Serialization;

namespace Microsoft.OData.Client
{
    public class QueryOperationResponse
    {
        public QueryOperationResponse(int statusCode) { StatusCode = statusCode; }
        public int StatusCode { get; }
    }

    /// <summary>A request the service answered with a failure status.</summary>
    public class DataServiceQueryException : InvalidOperationException
    {
        public DataServiceQueryException(string message, QueryOperationResponse response) : base(message) { Response = response; }
        public QueryOperationResponse Response { get; }
    }

    public class DataServiceContext
    {
        private readonly List<KeyValuePair<string, object>> _pending = new List<KeyValuePair<string, object>>();
        private readonly Dictionary<object, string> _sets = new Dictionary<object, string>();

        /// <summary>
        /// The maximum protocol version is ignored in this stub, while the real context keeps it as
        /// MaxProtocolVersion.
        /// </summary>
        public DataServiceContext(Uri serviceRoot, ODataProtocolVersion maxProtocolVersion) { BaseUri = serviceRoot; }

        public Uri BaseUri { get; set; }
        public ICredentials Credentials { get; set; }
        public MergeOption MergeOption { get; set; }
        public Func<Type, string> ResolveName { get; set; }
        public Func<string, Type> ResolveType { get; set; }
        public DataServiceClientFormat Format { get; } = new DataServiceClientFormat();

        internal JsonSerializer Json { get; } = JsonSerializer.Create(new JsonSerializerSettings { ContractResolver = new OriginalNameResolver(), ReferenceLoopHandling = ReferenceLoopHandling.Ignore });

        public DataServiceQuery<T> CreateQuery<T>(string entitySetName) => new DataServiceQuery<T>(this, entitySetName, true);

        public void AddObject(string entitySetName, object entity) { _sets[entity] = entitySetName; _pending.Add(new KeyValuePair<string, object>("POST", entity)); }
        public void AttachTo(string entitySetName, object entity) => _sets[entity] = entitySetName;
        /// <summary>
        /// The real context throws InvalidOperationException for an entity it is not tracking. This
        /// stub queues the entity anyway, and SaveChanges then fails when it looks up the entity's
        /// set name.
        /// </summary>
        public void UpdateObject(object entity) => _pending.Add(new KeyValuePair<string, object>("PATCH", entity));

        /// <summary>Sends the queued changes in order: POST to the set, PATCH to set(key); the answer is copied back into the entity.</summary>
        public void SaveChanges()
        {
            // Unlike the real SaveChanges, this one returns no response object. A failed request
            // surfaces as the DataServiceQueryException thrown by Send rather than as
            // DataServiceRequestException.
            foreach (var change in _pending.ToList())
            {
                _pending.Remove(change);
                var entity = change.Value;
                var set = _sets[entity];
                var path = change.Key == "POST" ? set : set + "(" + KeyOf(entity) + ")";
                var body = JObject.FromObject(entity, Json);
                // An update carries the entity's own values: not its navigation properties (the client sends links apart), nor a null collection (it refuses one).
                if (change.Key == "PATCH")
                    foreach (var p in entity.GetType().GetProperties().Where(p => IsEntity(p.PropertyType) || IsList(p.PropertyType) && (IsEntity(p.PropertyType.GetGenericArguments().FirstOrDefault()) || p.GetValue(entity) == null)))
                        body.Remove(p.GetCustomAttribute<OriginalNameAttribute>()?.OriginalName ?? p.Name);
                var answer = Send(new HttpMethod(change.Key), path, body.ToString());
                if (!string.IsNullOrWhiteSpace(answer))
                    using (var reader = new JsonTextReader(new System.IO.StringReader(answer))) Json.Populate(reader, entity);
                if (MergeOption == MergeOption.NoTracking) _sets.Remove(entity);
            }
        }

        private static bool IsEntity(Type type) => type != null && typeof(BaseEntityType).IsAssignableFrom(type) && (type.IsDefined(typeof(KeyAttribute), true) || type.GetProperty("Id") != null);
        private static bool IsList(Type type) => type != typeof(string) && type != typeof(byte[]) && typeof(System.Collections.IEnumerable).IsAssignableFrom(type);

        private static string KeyOf(object entity)
        {
            var names = entity.GetType().GetCustomAttribute<KeyAttribute>(true)?.KeyNames ?? new[] { "Id" };
            return Serializer.GetKeyString(null, names.ToDictionary(n => n, n => entity.GetType().GetProperty(n).GetValue(entity)));
        }

        /// <summary>One request to BaseUri + path; returns the answer's text, throws on a failed status.</summary>
        internal string Send(HttpMethod method, string path, string json)
        {
            using (var handler = new HttpClientHandler { Credentials = Credentials })
            using (var client = new HttpClient(handler))
            using (var request = new HttpRequestMessage(method, new Uri(BaseUri.ToString().TrimEnd('/') + "/" + path)))
            {
                request.Headers.TryAddWithoutValidation("Accept", "application/json;odata.metadata=minimal");
                request.Headers.TryAddWithoutValidation("OData-Version", "4.0");
                if (json != null)
                {
                    request.Headers.TryAddWithoutValidation("Prefer", "return=representation");
                    request.Content = new StringContent(json, Encoding.UTF8, "application/json");
                }
                using (var response = client.SendAsync(request).Result)
                {
                    var text = response.Content.ReadAsStringAsync().Result;
                    if (!response.IsSuccessStatusCode)
                        throw new DataServiceQueryException($"{(int)response.StatusCode} {response.ReasonPhrase}: {text}", new QueryOperationResponse((int)response.StatusCode));
                    return text;
                }
            }
        }

        internal List<T> Get<T>(string pathAndQuery)
        {
            var token = JToken.Parse(Send(HttpMethod.Get, pathAndQuery, null));
            var items = token is JObject o && o["value"] is JArray a ? a : new JArray(token);
            var result = items.Select(i => i.ToObject<T>(Json)).ToList();
            if (MergeOption != MergeOption.NoTracking)
                foreach (var e in result) _sets[e] = pathAndQuery.Split('(', '?', '/')[0];
            return result;
        }

        /// <summary>Properties travel under their OriginalName.</summary>
        private sealed class OriginalNameResolver : DefaultContractResolver
        {
            protected override JsonProperty CreateProperty(MemberInfo member, MemberSerialization memberSerialization)
            {
                var p = base.CreateProperty(member, memberSerialization);
                p.PropertyName = member.GetCustomAttribute<OriginalNameAttribute>()?.OriginalName ?? p.PropertyName;
                return p;
            }
        }
    }
}
