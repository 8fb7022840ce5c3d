/*
 * Configures the read-only grid for reconciliation processes; the model type is RcnProcessVM,
 * while columns, sorting and filters are declared against RcnProcess. The grid shows code and
 * description plus a count of the linked rules, sorts by code ascending and offers quick filters
 * on code and description.
 */
using System;
using System.Linq.Expressions;

using MiroLin.Tech.BL.EntityProjectionSettings;
using MiroLin.BL;

using BRADEREX.Reconciliation.BL;
using BRADEREX.Reconciliation.BL.Setup;
using ALRIMEX.Web.Main.Models.ReadOnlyModel;

namespace BRADEREX.Reconciliation.Web.Models
{
    public class RcnProcessIndexModel : BaseReadOnlyModel<RcnProcessVM, long>
    {
        public RcnProcessIndexModel(string entityPathSuffix, System.Collections.Generic.IReadOnlyCollection<EntityFilterParameter> contextDependentFilters) : base(entityPathSuffix, contextDependentFilters)
        {
        }

        protected override void FillPredefinedSettingsView(EntityViewParameters parametersView)
        {
            if (parametersView == null)
                throw new ArgumentNullException("parametersView");

            parametersView.AddColumn<RcnProcess, long>((Expression<Func<RcnProcess, object>>)(entity => entity.Code));
            parametersView.AddColumn<RcnProcess, long>((Expression<Func<RcnProcess, object>>)(entity => entity.Description));
            // Counts the Id of each RcnProcess2Rule in the Rules collection and titles the column
            // with SR.Rules, so a process with three linked rules shows 3.
            parametersView.AddColumnDetailAggregate<RcnProcess, long, RcnProcess2Rule, long>((Expression<Func<RcnProcess, object>>)(entity => entity.Rules), (Expression<Func<RcnProcess2Rule, object>>)(detail => detail.Id), SR.Rules, AggregateFunction.Count);

            parametersView.AddSorting<RcnProcess, long>((Expression<Func<RcnProcess, object>>)(entity => entity.Code), OrderDirection.Asc);
        }

        protected override void FillPredefinedQuickFilter(EntityFilterParameters parametersFilter)
        {
            if (parametersFilter == null)
                throw new ArgumentNullException("parametersFilter");

            // Both quick filters use the Equal operator rather than a partial match.
            parametersFilter.AddFilter<RcnProcess, long>((Expression<Func<RcnProcess, object>>)(entity => entity.Code), FilterOperator.Equal, "");
            parametersFilter.AddFilter<RcnProcess, long>((Expression<Func<RcnProcess, object>>)(entity => entity.Description), FilterOperator.Equal, "");
        }
    }
}
