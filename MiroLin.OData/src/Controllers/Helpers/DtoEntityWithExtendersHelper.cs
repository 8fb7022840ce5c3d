/*
 * Turns a request aimed at a DTO with extenders into OData query options for the underlying entity
 * type. It rewrites the request URI so the DTO name becomes the entity name, and drops $expand and
 * $select. It also removes every query option whose value mentions a user-defined field code, an
 * extender type name or a property declared directly on the DTO. The cleaned URI is cloned into a
 * new request and paired with the model's entity set for the entity type.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Reflection;
using System.Web;
using Microsoft.AspNet.OData;
using Microsoft.AspNet.OData.Extensions;
using Microsoft.AspNet.OData.Query;
using Microsoft.AspNet.OData.Routing;
using Microsoft.OData.Edm;
using Microsoft.OData.UriParser;
using ODataPath = Microsoft.AspNet.OData.Routing.ODataPath;
using MiroLin.BL;
using MiroLin.OData.Edm;
using MiroLin.OData.Extensions;
using MiroLin.Tech.BL.UDF;

namespace MiroLin.OData.Controllers.Helpers
{
    public class DtoEntityWithExtendersHelper<TEntity, TDto, TId>
        : IDtoEntityWithExtendersHelper<TEntity, TDto, TId>
        where TEntity : Entity<TId>
        where TDto : class
        where TId : IEquatable<TId>
    {
        private readonly IRepository<UDFType, long> _udfRepository;
        private const string QUERY_OPTION_EXPAND = "$expand";
        private const string QUERY_OPTION_SELECT = "$select";

        public DtoEntityWithExtendersHelper(
            IRepository<UDFType, long> udfRepository)
        {
            _udfRepository = udfRepository;
        }

        public ODataQueryOptions<TEntity> CreateQueryOptionsForDtoUnderlyingType(HttpRequestMessage request)
        {
            if (request == null)
                throw new ArgumentNullException(nameof(request));

            // Replace works on plain substrings: every occurrence of the DTO class name anywhere
            // in the URI becomes the entity name, and "Entity/" is removed wherever it appears.
            var newUri = string.Copy(request.RequestUri.AbsoluteUri);
            var entityType = typeof(TEntity);
            var dtoType = typeof(TDto);
            newUri = newUri.Replace(dtoType.Name, entityType.Name);
            newUri = newUri.Replace("Entity/", "");
            newUri = RemoveQueryStringByKey(newUri, QUERY_OPTION_EXPAND);
            newUri = RemoveQueryStringByKey(newUri, QUERY_OPTION_SELECT);

            // Every UDF type code is read from the repository on each call.
            var udfsList = _udfRepository.Queryable.Select(x => x.Code).ToList();
            var extendsTypes = MappingConvention.GetExtendesTypes(typeof(TEntity));
            var extendsTypesNames = extendsTypes.Select(x => x.Name);

            // DeclaredOnly limits the list to properties declared on TDto itself, leaving out
            // those inherited from its base types.
            var propertyNames = dtoType
                     .GetProperties(BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly)
                     .Select(x => x.Name)
                     ;

            foreach (var udf in udfsList)
            {
                newUri = RemoveQueryStringBySubstring(newUri, udf);
            }
            foreach (var et in extendsTypesNames)
            {
                newUri = RemoveQueryStringBySubstring(newUri, et);
            }

            foreach (var name in propertyNames)
            {
                newUri = RemoveQueryStringBySubstring(newUri, name);
            }

            var cloneRequest = request.Clone(newUri);
            var model = request.GetModel();
            var entitySet = model.EntityContainer.FindEntitySet(entityType.GetConventionEntitySetName());
            var dataPath = new ODataPath(new EntitySetSegment(entitySet));

            return new ODataQueryOptions<TEntity>(
                    new ODataQueryContext(model, entityType, dataPath),
                    cloneRequest);
        }

        private static string RemoveQueryStringByKey(string url, string key)
        {
            var u = new Uri(url);
            var qscoll = HttpUtility.ParseQueryString(u.Query);
            qscoll.Remove(key);
            return UpdateUriQueryString(u, qscoll);
        }

        /// <summary>
        /// Removal is by value, not by key. With the substring "Price", "$filter=Price gt 5" is
        /// removed entirely, and so is "$orderby=UnitPrice", because its value merely contains the
        /// text.
        /// </summary>
        private static string RemoveQueryStringBySubstring(string url, string substring)
        {
            var uri = new Uri(url);
            var qscoll = HttpUtility.ParseQueryString(uri.Query);
            var deleteAble = new List<string>();
            // Keys are gathered first and removed afterwards, because the collection cannot be
            // modified while it is being enumerated.
            foreach (string key in qscoll)
            {
                if (qscoll[key].Contains(substring))
                {
                    deleteAble.Add(key);
                }
            }
            foreach (var deleteable in deleteAble)
            {
                qscoll.Remove(deleteable);
            }
            return UpdateUriQueryString(uri, qscoll);
        }

        /// <summary>
        /// GetLeftPart(Path) keeps the scheme, host and path and drops the query. The collection's
        /// ToString re-encodes the remaining pairs, and an empty collection leaves no trailing "?".
        /// </summary>
        private static string UpdateUriQueryString(Uri uri, System.Collections.Specialized.NameValueCollection newQueryString)
        {
            var urlWithoutQuery = uri.GetLeftPart(UriPartial.Path);
            return newQueryString.Count > 0
                ? $"{urlWithoutQuery}?{newQueryString}"
                : urlWithoutQuery;
        }
    }
}
