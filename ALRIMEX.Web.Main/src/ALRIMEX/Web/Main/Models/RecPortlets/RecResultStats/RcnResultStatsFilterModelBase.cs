/*
 * Converts a reconciliation result statistics filter between its string form, as held by a form
 * model, and its filter entity. FillFilterEntity lets the base build or fill the entity first. It
 * then turns comma-separated rule and process ids into entity proxies and turns the period name
 * into an RcnStatsPeriod. SetRegularValues works the other way: the base copies its own values
 * first, and then the rules, processes and period are written back as strings.
 */
using System;
using FastEnumUtility;
using MiroLin.BL;
using MiroLin.Tech.BL.RecEngine;
using MiroLin.Tools;
using MiroLin.Tech.BL.Security;

namespace ALRIMEX.Web.Main.Models.RecPortlets.RecResultStats
{
    public abstract class RcnResultStatsFilterModelBase
        <
            TFilter, 
            TAccount, 
            TRule, TPrm, TElement, TProcess, TProc2Rule, 
            TRcnFilterType, 
            TFRContainer
        > 
        : RcnStatsFilerModelBase<TFilter, TAccount, TRcnFilterType, TFRContainer>
        where TFilter :
            RcnResultStatsFilterBase
            <
                TAccount, 
                TRule, TPrm, TElement, TProcess, TProc2Rule, 
                TRcnFilterType, 
                TFRContainer
            >, new()
        where TAccount : Entity<long>, IEntityExtender
        where TRule : RcnRuleBase<TRule, TPrm, TElement, TProcess, TProc2Rule>
        where TPrm : RcnRuleParamBase<TPrm, TRule>
        where TElement : RcnRuleElementBase<TRule>
        where TProcess : RcnProcessBase<TProcess, TRule, TProc2Rule>
        where TProc2Rule : RcnProc2RuleBase<TProcess, TRule>
        where TRcnFilterType : struct, Enum
        where TFRContainer : FunctionalRightsContainer
    {
        public string RuleIds { get; set; }
        public string ProcessIds { get; set; }
        public string Period { get; set; }

        /// <summary>
        /// A blank or whitespace-only RuleIds, ProcessIds or Period leaves that part of the entity
        /// as the base produced it.
        /// </summary>
        protected override TFilter FillFilterEntity(TFilter dest = default)
        {
            var result = base.FillFilterEntity(dest);
            if (!string.IsNullOrWhiteSpace(RuleIds))
            {
                // Only the ends of the whole string are trimmed. For example, "3,7" yields proxies
                // for ids 3 and 7, and each piece goes to GetEntityProxyById as it stands.
                var elementIds = RuleIds.Trim().Split(',');
                foreach (var id in elementIds)
                {
                    result.Rules.Add(GetEntityProxyById<TRule, long>(id));
                }
            }

            if (!string.IsNullOrWhiteSpace(ProcessIds))
            {
                var elementIds = ProcessIds.Trim().Split(',');
                foreach (var id in elementIds)
                {
                    result.Processes.Add(GetEntityProxyById<TProcess, long>(id));
                }
            }
            if (!string.IsNullOrWhiteSpace(Period))
            {
                result.Period = FastEnum.Parse<RcnStatsPeriod>(Period);
            }

            return result;
        }

        protected override void SetRegularValues<T>(T filter)
        {
            if (filter == null)
                throw new ArgumentNullException(nameof(filter));

            base.SetRegularValues(filter);

            // The cast goes through object because T is generic here, so a filter of any other
            // type fails with an InvalidCastException.
            var typedFilter = (TFilter)(object)filter;

            RuleIds = FromListToStringIds(typedFilter.Rules.AsReadOnlyCollection());
            ProcessIds = FromListToStringIds(typedFilter.Processes.AsReadOnlyCollection());
            Period = typedFilter.Period.ToStringEnum();
        }
    }
}
