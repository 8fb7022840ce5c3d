/*
 * Helpers for OData requests. They pull a single key value out of an entity URI by parsing it
 * against the current route's service root. They build query options for an element type and check
 * them against a fixed, narrow set of validation rules. They also copy a request onto a new URI.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using Microsoft.AspNet.OData;
using Microsoft.AspNet.OData.Extensions;
using Microsoft.AspNet.OData.Query;
using Microsoft.AspNet.OData.Routing;
using Microsoft.AspNet.OData.Routing.Template;
using Microsoft.OData;
using Microsoft.OData.UriParser;

namespace MiroLin.OData.Extensions
{
    public static class HttpRequestMessageExtensions
    {
        /// <summary>
        /// Allows only $top, $skip, $count, $filter and $orderby, with contains as the only
        /// function and expand depth 1. So "$filter=contains(Name,'a')&amp;$top=10" passes, while
        /// "$select=Name" or startswith fails validation.
        /// </summary>
        private static readonly ODataValidationSettings _funcSettings = new ODataValidationSettings()
        {
            AllowedQueryOptions = AllowedQueryOptions.Top | AllowedQueryOptions.Skip | AllowedQueryOptions.Count | AllowedQueryOptions.Filter | AllowedQueryOptions.OrderBy,
            AllowedArithmeticOperators = AllowedArithmeticOperators.Add | AllowedArithmeticOperators.Subtract | AllowedArithmeticOperators.Multiply | AllowedArithmeticOperators.Divide | AllowedArithmeticOperators.Modulo,
            AllowedFunctions = AllowedFunctions.Contains,
            AllowedLogicalOperators = AllowedLogicalOperators.And | AllowedLogicalOperators.Or | AllowedLogicalOperators.Not | AllowedLogicalOperators.GreaterThan | AllowedLogicalOperators.GreaterThanOrEqual | AllowedLogicalOperators.Equal | AllowedLogicalOperators.NotEqual | AllowedLogicalOperators.LessThan | AllowedLogicalOperators.LessThanOrEqual | AllowedLogicalOperators.Has,
            MaxExpansionDepth = 1,
            MaxAnyAllExpressionDepth = 1,
        };

        internal static object GetKeyFromUri(this HttpRequestMessage request, Uri uri)
        {
            if (uri == null)
            {
                throw new ArgumentNullException("uri");
            }

            // Falls back to a fresh UrlHelper when the request holds none.
            var urlHelper = request.GetUrlHelper() ?? new System.Web.Http.Routing.UrlHelper(request);
            var routeName = request.ODataProperties().RouteName;
            var pathHandler = request.GetPathHandler();

            // Create Url that represents this request. The Url requires to be not null, if passed.
            string uriString = urlHelper.CreateODataLink(
                routeName,
                pathHandler,
                new List<ODataPathSegment>());

            // Parse the uri relative to the link that we just created.
            // Getting the key from uri is used by relatedlinks and links action/functions.
            var path = pathHandler.Parse(uriString, uri.ToString(), request.GetRequestContainer());
            // The path must contain exactly one key segment with exactly one key; a composite key
            // or a URI with no key makes Single throw.
            var keyValuePair = path.Segments.OfType<KeySegment>().Single().Keys.Single();
            var keyValue = keyValuePair.Value;

            // The parsed key is rendered back as a URI literal and then converted to a CLR value.
            // Strings are quoted with apostrophes doubled, so O'Neil becomes 'O''Neil' and then
            // "O'Neil". Other values use ToString, so 42 becomes "42" and then an Int32.
            return ODataUriUtils.ConvertFromUriLiteral(keyValue is string ? $"'{((string)keyValue).Replace("'", "''")}'" : keyValue.ToString(), ODataVersion.V4);
        }

        private static ODataQueryOptions<T> GetODataQueryOptions<T>(this HttpRequestMessage request)
        {
            // Returns null when the query string is empty, so callers of
            // GetValidFunctionODataQueryOptions must handle null. Any parameter, such as ?foo=1,
            // still yields options.
            if (!request.GetQueryNameValuePairs().Any())
                return null;

            // The context uses the request's model, T as the element type and the current OData
            // path.
            var odataContext = new ODataQueryContext(request.GetModel(), typeof(T), request.ODataProperties().Path);
            return new ODataQueryOptions<T>(odataContext, request);
        }

        public static ODataQueryOptions<T> GetValidFunctionODataQueryOptions<T>(this HttpRequestMessage request)
        {
            ODataQueryOptions<T> odataQueryOptions = request.GetODataQueryOptions<T>();

            odataQueryOptions?.Validate(_funcSettings);

            return odataQueryOptions;
        }

        /// <summary>
        /// Copies the method, version, properties and request headers, but not the content or its
        /// headers. Property values are added as the same object references, and headers skip
        /// revalidation.
        /// </summary>
        public static HttpRequestMessage Clone(this HttpRequestMessage req, string newUri)
        {
            HttpRequestMessage clone = new HttpRequestMessage(req.Method, newUri) { Version = req.Version };
            foreach (KeyValuePair<string, object> prop in req.Properties)
                clone.Properties.Add(prop);

            foreach (var header in req.Headers)
                clone.Headers.TryAddWithoutValidation(header.Key, header.Value);

            return clone;
        }
    }
}
