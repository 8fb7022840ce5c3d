/*
 * Limits the listing of saved report filters to those the signed-in user may use. It adds two
 * conditions to whatever filters the caller passes, then leaves querying and paging to the base
 * DataProcessing.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MiroLin.BL;
using MiroLin.Tech.BL.CalcFields;
using MiroLin.Tech.BL.Data;
using MiroLin.Tech.BL.EntityProjectionSettings;
using MiroLin.Tech.BL.Users;

namespace MiroLin.Tech.BL.Reporting
{
    /// <summary>The saved report filters the signed-in user may use: those of his profiles (personal, group, public) and those without a profile
    /// (everyone's, as EntityProjectionSettingsRepository.ForCurrentUser takes them), in an OR group of their own.</summary>
    public class ReportsFilterDataProcessing<TFilter> : DataProcessing<TFilter, long>
        where TFilter : BaseEntityFilterParameters
    {
        public override (IReadOnlyList<object> DataObjects, int TotalItemsCount) GetEntitiesByParameters(Type entityType, EntityViewParameters viewParams,
            EntityFilterParameters filterParams, ICalcFieldsConfig calcFieldsConfig, int pageNum, IReadOnlyCollection<FilterParameter> additionalFilters = null,
            IReadOnlyCollection<AggregateFilterParameters> colsAggregateFilters = null, bool takeAll = false, short groupingLevel = 0,
            bool includeVerIfPossible = false, bool isForLookup = false, string autocompletePath = null)
        {
            // Without a signed-in user or user entity the id list is empty, so only filters with
            // no profile can match.
            var profileIds = IocContainer.Get<IUserSession>().CurrentUser?.Entity?.GetCurrentUserProfiles().Select(p => p.Id) ?? Enumerable.Empty<long>();
            // Both conditions share OR group int.MaxValue, so they combine as "profile in the
            // user's profiles OR no profile" and stay apart from OR groups with other numbers; the
            // In value is the ids joined by commas, e.g. "3,7,12".
            var ofUserProfiles = new FilterParameter(PropertyPathInfo.New<TFilter, long>(f => f.Profile.Id)) { Operator = FilterOperator.In, PropertyValue = string.Join(",", profileIds), IsInOrGroup = true, OrGroupNumber = int.MaxValue };
            var withoutProfile = new FilterParameter(PropertyPathInfo.New<TFilter, UserProfile>(f => f.Profile)) { Operator = FilterOperator.Null, IsInOrGroup = true, OrGroupNumber = int.MaxValue };
            return base.GetEntitiesByParameters(entityType, viewParams, filterParams, calcFieldsConfig, pageNum,
                (additionalFilters ?? Array.Empty<FilterParameter>()).Concat(new[] { ofUserProfiles, withoutProfile }).ToList(),
                colsAggregateFilters, takeAll, groupingLevel, includeVerIfPossible, isForLookup, autocompletePath);
        }
    }
}
