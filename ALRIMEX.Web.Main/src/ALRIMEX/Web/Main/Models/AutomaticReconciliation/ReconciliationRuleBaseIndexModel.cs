/*
 * Base index grid for reconciliation rule types, tying a rule view model to its rule, parameter,
 * element, process and process-to-rule types through the generic constraints. Derived models
 * inherit a predefined view of six rule columns, sorted by Code ascending, and a quick filter on
 * Code and Description. The constructor only passes its arguments to BaseReadOnlyModel.
 */
using System;
using System.Collections.Generic;
using System.Linq.Expressions;

using MiroLin.BL;
using MiroLin.Tech.BL.EntityProjectionSettings;
using MiroLin.Tech.BL.RecEngine;
using ALRIMEX.Web.Main.Models.ReadOnlyModel;

namespace ALRIMEX.Web.Main.Models.AutomaticReconciliation
{
    public abstract class ReconciliationRuleBaseIndexModel<TRuleVM, TRule, TId, TPrm, TRuleElement, TProcess, TProcess2Rule>
        : BaseReadOnlyModel<TRuleVM, TId>
        where TRuleVM : Entity<TId>, new()
        where TRule : RcnRuleBase<TRule, TPrm, TRuleElement, TProcess, TProcess2Rule>
        where TId : IEquatable<TId>
        where TPrm : RcnRuleParamBase<TPrm, TRule>
        where TRuleElement : RcnRuleElementBase<TRule>
        where TProcess : RcnProcessBase<TProcess, TRule, TProcess2Rule>
        where TProcess2Rule : RcnProc2RuleBase<TProcess, TRule>
    {
        protected ReconciliationRuleBaseIndexModel(string entityPathSuffix, IReadOnlyCollection<EntityFilterParameter> contextDependentFilters)
            : base(entityPathSuffix, contextDependentFilters)
        {
        }

        /// <summary>
        /// A null view throws before any column is added. The columns go in this order: Code,
        /// Description, RuleType, IsMetaRule, IsSimplifiedRule, StatementRelation. The sort uses
        /// Code ascending.
        /// </summary>
        protected override void FillPredefinedSettingsView(EntityViewParameters parametersView)
        {
            if (parametersView == null)
            {
                throw new ArgumentNullException(nameof(parametersView));
            }

            parametersView.AddColumn<TRule, long>(entity => entity.Code);
            parametersView.AddColumn<TRule, long>(entity => entity.Description);

            parametersView.AddColumn<TRule, long>(entity => (object)entity.RuleType);
            parametersView.AddColumn<TRule, long>(entity => (object)entity.IsMetaRule);
            parametersView.AddColumn<TRule, long>(entity => (object)entity.IsSimplifiedRule);

            parametersView.AddColumn<TRule, long>(entity => (object)entity.StatementRelation);

            parametersView.AddSorting<TRule, long>(entity => entity.Code, OrderDirection.Asc);
        }

        /// <summary>
        /// Code is filtered by exact match and Description by substring; both filters start with an
        /// empty value.
        /// </summary>
        protected override void FillPredefinedQuickFilter(EntityFilterParameters parametersFilter)
        {
            if (parametersFilter == null)
            {
                throw new ArgumentNullException(nameof(parametersFilter));
            }

            parametersFilter.AddFilter<TRule, long>(entity => entity.Code, FilterOperator.Equal, string.Empty);
            parametersFilter.AddFilter<TRule, long>(entity => entity.Description, FilterOperator.Contains, string.Empty);
        }
    }
}
