/*
 * Sets up a read-only grid of reconciliation engine statistics. The view hook turns paging off and
 * picks the plain grid type. It then adds columns for account, run, process and rule fields,
 * followed by numeric counters that each get a footer Sum total. The quick-filter hook offers
 * filters on account master code, run date and process code. The constructor adds no state of its
 * own; both hooks only change the parameter objects they are given.
 */
using System;
using System.Collections.Generic;
using Kendo.Mvc.UI.Fluent;
using MiroLin.BL;
using MiroLin.Tech.BL.EntityProjectionSettings;
using ALRIMEX.Web.Main.Models.ReadOnlyModel;

using AFunc = MiroLin.BL.AggregateFunction;

namespace BRADEREX.Reconciliation.Web.Models
{
    /// <summary>
    /// Model over BL.Setup.RcnEngineStat entities keyed by long; it only overrides the predefined
    /// view and quick-filter settings.
    /// </summary>
    public class RcnEngineStatIndexModel : BaseReadOnlyModel<BL.Setup.RcnEngineStat, long>
    {
        public RcnEngineStatIndexModel(string entityPathSuffix, IReadOnlyCollection<EntityFilterParameter> contextDependentFilters) : base(entityPathSuffix, contextDependentFilters)
        {
        }

        /// <summary>
        /// Fills the predefined view: grid options first, then columns in call order, each counter
        /// paired with its footer aggregate.
        /// </summary>
        protected override void FillPredefinedSettingsView(EntityViewParameters parametersView)
        {
            // A null parameter object fails fast here, before any setting is applied.
            if (parametersView == null) throw new ArgumentNullException("parametersView");

            // Paging is switched off, so the grid is not split into pages.
            parametersView.PagingDisabled = true;
            parametersView.GridType = GridControlType.Grid;

            // The plain column form, without extra arguments, is used for account and rule codes
            // and for every counter column.
            parametersView.AddColumn<BL.Setup.RcnEngineStat, long>(entity => entity.Account.Master.Code);
            // Run date, process code, run activity and start time pass null, AFunc.None and true,
            // unlike the other columns.
            parametersView.AddColumn<BL.Setup.RcnEngineStat, long>(entity => entity.Run.RunDate, null, AFunc.None, true);
            parametersView.AddColumn<BL.Setup.RcnEngineStat, long>(entity => entity.Process.Code, null, AFunc.None, true);
            parametersView.AddColumn<BL.Setup.RcnEngineStat, long>(entity => entity.Run.Activity, null, AFunc.None, true);
            parametersView.AddColumn<BL.Setup.RcnEngineStat, long>(entity => entity.Run.StartDateTime, null, AFunc.None, true);
            parametersView.AddColumn<BL.Setup.RcnEngineStat, long>(entity => entity.Rule.Code);
            // Each counter column from here on is followed at once by an AddAggregate call on the
            // same expression, with a one-item list holding Sum, as a Total shown in the footer; a
            // new counter needs both calls with matching expressions.
            parametersView.AddColumn<BL.Setup.RcnEngineStat, long>(entity => entity.RecResults);
            parametersView.AddAggregate<BL.Setup.RcnEngineStat, long>(entity => entity.RecResults, new List<AFunc>() { AFunc.Sum }, ColumnAggregateType.Total, ColumnAggregateDisplay.Footer);
            parametersView.AddColumn<BL.Setup.RcnEngineStat, long>(entity => entity.RecEnt1);
            parametersView.AddAggregate<BL.Setup.RcnEngineStat, long>(entity => entity.RecEnt1, new List<AFunc>() { AFunc.Sum }, ColumnAggregateType.Total, ColumnAggregateDisplay.Footer);            
            parametersView.AddColumn<BL.Setup.RcnEngineStat, long>(entity => entity.RecEnt2);
            parametersView.AddAggregate<BL.Setup.RcnEngineStat, long>(entity => entity.RecEnt2, new List<AFunc>() { AFunc.Sum }, ColumnAggregateType.Total, ColumnAggregateDisplay.Footer);
            parametersView.AddColumn<BL.Setup.RcnEngineStat, long>(entity => entity.RecEnt2Bal);
            parametersView.AddAggregate<BL.Setup.RcnEngineStat, long>(entity => entity.RecEnt2Bal, new List<AFunc>() { AFunc.Sum }, ColumnAggregateType.Total, ColumnAggregateDisplay.Footer);
            // TimeSpent is summed like the count columns, so its footer shows the total across the
            // listed rows.
            parametersView.AddColumn<BL.Setup.RcnEngineStat, long>(entity => entity.TimeSpent);
            parametersView.AddAggregate<BL.Setup.RcnEngineStat, long>(entity => entity.TimeSpent, new List<AFunc>() { AFunc.Sum }, ColumnAggregateType.Total, ColumnAggregateDisplay.Footer);
            parametersView.AddColumn<BL.Setup.RcnEngineStat, long>(entity => entity.ImpEnt1);
            parametersView.AddAggregate<BL.Setup.RcnEngineStat, long>(entity => entity.ImpEnt1, new List<AFunc>() { AFunc.Sum }, ColumnAggregateType.Total, ColumnAggregateDisplay.Footer);
            parametersView.AddColumn<BL.Setup.RcnEngineStat, long>(entity => entity.RejectEnt1);
            parametersView.AddAggregate<BL.Setup.RcnEngineStat, long>(entity => entity.RejectEnt1, new List<AFunc>() { AFunc.Sum }, ColumnAggregateType.Total, ColumnAggregateDisplay.Footer);
            parametersView.AddColumn<BL.Setup.RcnEngineStat, long>(entity => entity.ImpEnt2);
            parametersView.AddAggregate<BL.Setup.RcnEngineStat, long>(entity => entity.ImpEnt2, new List<AFunc>() { AFunc.Sum }, ColumnAggregateType.Total, ColumnAggregateDisplay.Footer);
            parametersView.AddColumn<BL.Setup.RcnEngineStat, long>(entity => entity.RejectEnt2);
            parametersView.AddAggregate<BL.Setup.RcnEngineStat, long>(entity => entity.RejectEnt2, new List<AFunc>() { AFunc.Sum }, ColumnAggregateType.Total, ColumnAggregateDisplay.Footer);

        }

        /// <summary>
        /// Quick filters cover three of the column paths: account master code, run date and process
        /// code.
        /// </summary>
        protected override void FillPredefinedQuickFilter(EntityFilterParameters parametersFilter)
        {
            // Same fail-fast guard as the view hook, applied before any filter is added.
            if (parametersFilter == null) throw new ArgumentNullException("parametersFilter");

            parametersFilter.AddFilter<BL.Setup.RcnEngineStat, long>(entity => entity.Account.Master.Code);
            parametersFilter.AddFilter<BL.Setup.RcnEngineStat, long>(entity => entity.Run.RunDate);
            parametersFilter.AddFilter<BL.Setup.RcnEngineStat, long>(entity => entity.Process.Code);
        }
    }
}
