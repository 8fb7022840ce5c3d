/*
 * Defines the read-only grid for reconciliation engine statistics of type CashRcnEngineStat, keyed
 * by long. FillPredefinedSettingsView builds the column set: it starts with descriptive columns
 * taken from the account, run, process and rule. It then adds each count or time column together
 * with a footer Sum total. FillPredefinedQuickFilter gives the quick filter three text-match
 * fields. The constructor only passes the path suffix and the context filters to the base model.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using BRADEREX.Cash.BL.Setup.AutoRec;
using MiroLin.BL;
using MiroLin.Tech.BL.EntityProjectionSettings;
using MiroLin.Web.Models;
using ALRIMEX.Web.Main.Models.ReadOnlyModel;

namespace BRADEREX.Cash.Web.Models
{
    public class CashRcnEngineStatIndexModel : BaseReadOnlyModel<CashRcnEngineStat,
        long>
    {
        public CashRcnEngineStatIndexModel(string entityPathSuffix,
            IReadOnlyCollection<EntityFilterParameter> contextDependentFilters) :
            base(entityPathSuffix, contextDependentFilters)
        {
        }

        /// <summary>
        /// Sets up the grid layout; a null argument throws ArgumentNullException before any setting
        /// is changed.
        /// </summary>
        protected override void FillPredefinedSettingsView(EntityViewParameters parametersView)
        {
            if (parametersView == null)
            {
                throw new ArgumentNullException(nameof(parametersView));
            }

            // Paging is switched off for this grid, and it uses the plain grid control rather than
            // another GridControlType.
            parametersView.PagingDisabled = true;
            parametersView.GridType = GridControlType.Grid;
            // These descriptive columns reach through the navigation properties Account.Master,
            // Run, Process and Rule, so each shown row depends on those related entities.
            parametersView.AddColumn<CashRcnEngineStat>(entity => entity.Account.Master.Code);
            parametersView.AddColumn<CashRcnEngineStat>(entity => entity.Run.RunDate);
            parametersView.AddColumn<CashRcnEngineStat>(entity => entity.Process.Code);
            parametersView.AddColumn<CashRcnEngineStat>(entity => entity.Run.Activity);
            parametersView.AddColumn<CashRcnEngineStat>(entity => entity.Run.StartDateTime);
            parametersView.AddColumn<CashRcnEngineStat>(entity => entity.Rule.Code);
            // From here on each numeric column is followed directly by an AddAggregate call on the
            // same property. The aggregate has the Sum function, the Total type and Footer
            // display, and it is typed as long.
            parametersView.AddColumn<CashRcnEngineStat>(entity => entity.RecResults);
            // For example, if the shown rows have RecResults values of 4, 0 and 9, the footer
            // total for this column is 13.
            parametersView.AddAggregate<CashRcnEngineStat, long>(x => x.RecResults, new List<AggregateFunction>
            {
                AggregateFunction.Sum
            }, ColumnAggregateType.Total, ColumnAggregateDisplay.Footer);
            parametersView
                .AddColumn<CashRcnEngineStat>(entity => entity.RecEnt1);
            parametersView.AddAggregate<CashRcnEngineStat, long>(x => x.RecEnt1, new List<AggregateFunction>
            {
                AggregateFunction.Sum
            }, ColumnAggregateType.Total, ColumnAggregateDisplay.Footer);
            parametersView
                .AddColumn<CashRcnEngineStat>(entity => entity.RecEnt2);
            parametersView.AddAggregate<CashRcnEngineStat, long>(x => x.RecEnt2, new List<AggregateFunction>
            {
                AggregateFunction.Sum
            }, ColumnAggregateType.Total, ColumnAggregateDisplay.Footer);
            // TimeSpent is totalled in the footer like the count columns, with a long-typed Sum.
            parametersView
                .AddColumn<CashRcnEngineStat>(entity => entity.TimeSpent);
            parametersView.AddAggregate<CashRcnEngineStat, long>(x => x.TimeSpent, new List<AggregateFunction>
            {
                AggregateFunction.Sum
            }, ColumnAggregateType.Total, ColumnAggregateDisplay.Footer);
            // The import and reject columns alternate, entity 1 first and then entity 2, and each
            // has its own footer Sum.
            parametersView
                .AddColumn<CashRcnEngineStat>(entity => entity.ImpEnt1);
            parametersView.AddAggregate<CashRcnEngineStat, long>(x => x.ImpEnt1, new List<AggregateFunction>
            {
                AggregateFunction.Sum
            }, ColumnAggregateType.Total, ColumnAggregateDisplay.Footer);
            parametersView
                .AddColumn<CashRcnEngineStat>(entity => entity.RejectEnt1);
            parametersView.AddAggregate<CashRcnEngineStat, long>(x => x.RejectEnt1, new List<AggregateFunction>
            {
                AggregateFunction.Sum
            }, ColumnAggregateType.Total, ColumnAggregateDisplay.Footer);
            parametersView
                .AddColumn<CashRcnEngineStat>(entity => entity.ImpEnt2);
            parametersView.AddAggregate<CashRcnEngineStat, long>(x => x.ImpEnt2, new List<AggregateFunction>
            {
                AggregateFunction.Sum
            }, ColumnAggregateType.Total, ColumnAggregateDisplay.Footer);
            parametersView
                .AddColumn<CashRcnEngineStat>(entity => entity.RejectEnt2);
            parametersView.AddAggregate<CashRcnEngineStat, long>(x => x.RejectEnt2, new List<AggregateFunction>
            {
                AggregateFunction.Sum
            }, ColumnAggregateType.Total, ColumnAggregateDisplay.Footer);
        }
        
        /// <summary>
        /// Sets up the quick-filter fields; a null argument throws ArgumentNullException.
        /// </summary>
        protected override void FillPredefinedQuickFilter(EntityFilterParameters parametersFilter)
        {
            if (parametersFilter == null)
            {
                throw new ArgumentNullException(nameof(parametersFilter));
            }

            // Each of the three filters uses FilterOperator.Contains, including the one on
            // Run.RunDate.
            parametersFilter.AddFilter<CashRcnEngineStat>(entity => entity.Account.Master.Code, FilterOperator.Contains);
            parametersFilter.AddFilter<CashRcnEngineStat>(entity => entity.Run.RunDate, FilterOperator.Contains);
            parametersFilter.AddFilter<CashRcnEngineStat>(entity => entity.Process.Code, FilterOperator.Contains);
        }
    }
}
