/*
 * Lets a request name a saved filter through the filterCode query parameter. ApplyQuery looks the
 * code up among the current user's filter settings for the queried element type and applies each
 * stored filter to the queryable in order. It then hands the narrowed queryable to the base class
 * for the usual query options. Without the parameter, or with no matching setting, the base
 * behaviour runs unchanged.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using Microsoft.AspNet.OData;
using Microsoft.AspNet.OData.Query;
using MiroLin.BL;
using MiroLin.OData.Extensions;
using MiroLin.Tech.BL.EntityProjectionSettings;

namespace MiroLin.OData.ActionFilters
{
    public sealed class ExtendedEnableQueryAttribute : EnableQueryAttribute
    {
        private const string FILTER_QUERY_OPTION = "filterCode";
        public override IQueryable ApplyQuery(IQueryable queryable, ODataQueryOptions queryOptions)
        {
            if (queryOptions == null)
                throw new ArgumentNullException(nameof(queryOptions));

            // The saved filter runs before the standard options, which then apply to its result.
            var queryableAfter = queryable;
            

            // Matching of the key is case-sensitive. SingleOrDefault throws if filterCode appears
            // more than once, and yields the default pair if it is absent.
            var filterPair = queryOptions.Request.GetQueryNameValuePairs()
                .SingleOrDefault(e => string.Equals(e.Key, FILTER_QUERY_OPTION, StringComparison.Ordinal));

            // A default KeyValuePair has a null key and value, so equality with it means the
            // parameter was not sent.
            if (Equals(filterPair, default(KeyValuePair<string, string>))) 
                return base.ApplyQuery(queryableAfter, queryOptions);

            var repository = IocContainer.Get<IEntityProjectionSettingsRepository<EntityFilterParameters>>();
            var parameters = repository.GetSettingsForCurrentUser();
            // A setting matches only when its code equals the parameter value and its entity path
            // equals the element type's full name; the first such setting wins.
            var parameter = parameters.FirstOrDefault(e => string.Equals(e.Code, filterPair.Value, StringComparison.Ordinal) && string.Equals(e.EntityPath, queryOptions.Context.ElementClrType.FullName, StringComparison.Ordinal));
            if(parameter == null)
                return base.ApplyQuery(queryableAfter, queryOptions);
            foreach (var filterParameter in parameter.Filters)
            {
                queryableAfter = filterParameter.ApplyTo(queryableAfter, queryOptions.Context.ElementClrType);
            }

            return base.ApplyQuery(queryableAfter, queryOptions);
        }

    }
}
