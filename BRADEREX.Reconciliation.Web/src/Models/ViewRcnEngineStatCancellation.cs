/*
 * Defines a predefined, unpaged statistics view of RcnEngineStat rows for cancellation results. It
 * is registered under applicability Id "2" and labelled by the SR.Cancellation resource. FillView
 * first lays out identifying columns: account master code, run date, process, rule and run start
 * time. Five numeric columns follow, and each is paired with a summed footer total.
 */
using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using BRADEREX.Reconciliation.BL;
using BRADEREX.Reconciliation.BL.Setup;
using MiroLin.BL;
using MiroLin.Tech.BL.CalcFields;
using MiroLin.Tech.BL.EntityProjectionSettings;
using SR = BRADEREX.Reconciliation.Web.SR;

namespace BRADEREX.Reconciliation.Web.Models
{
    [ViewApplicability(
        Id = "2")]
    public class ViewRcnEngineStatCancellation : BasePredefinedView<RcnEngineStat, EntityViewParameters>
    {
        public ViewRcnEngineStatCancellation(string entityPathSuffix) : base(entityPathSuffix)
        {
        }

        protected override string Code
        {
            get { return SR.Cancellation; }
        }

        protected override void FillView(EntityViewParameters parametersView, ICalcFieldsConfig calcFieldsConfig)
        {
            if (parametersView == null)
                throw new ArgumentNullException("parametersView");

            // Paging is turned off, so the view is not split into pages.
            parametersView.PagingDisabled = true;



            parametersView.AddColumn<RcnEngineStat, long>(entity => entity.Account.Master.Code);

            // Run date, process code and run start time pass null, the default AggregateFunction
            // and true as extra arguments. The account and rule code columns take only the
            // selector.
            parametersView.AddColumn<RcnEngineStat, long>(entity => entity.Run.RunDate,
                null, default(AggregateFunction), true);


            parametersView.AddColumn<RcnEngineStat, long>(entity => entity.Process.Code,
                null, default(AggregateFunction), true);
            parametersView.AddColumn<RcnEngineStat, long>(entity => entity.Rule.Code);


            parametersView.AddColumn<RcnEngineStat, long>(entity => entity.Run.StartDateTime,
                null, default(AggregateFunction), true);
            // Each numeric column is followed by an AddAggregate that sums it into a Total shown
            // in the footer. For rows with Cncl1Results 4, 0 and 6, the footer reads 10.
            parametersView.AddColumn<RcnEngineStat, long>(entity => entity.Cncl1Results);
            parametersView.AddAggregate<RcnEngineStat, long>(
                entity => entity.Cncl1Results,
                new List<AggregateFunction>() {AggregateFunction.Sum},
                ColumnAggregateType.Total,
                ColumnAggregateDisplay.Footer);

            // CnclEnt1, and CnclEnt2 below it, follow the same column-plus-summed-footer pattern
            // as the result counts.
            parametersView.AddColumn<RcnEngineStat, long>(entity => entity.CnclEnt1);
            parametersView.AddAggregate<RcnEngineStat, long>(
                entity => entity.CnclEnt1,
                new List<AggregateFunction>() {AggregateFunction.Sum},
                ColumnAggregateType.Total,
                ColumnAggregateDisplay.Footer);


            parametersView.AddColumn<RcnEngineStat, long>(entity => entity.Cncl2Results);
            parametersView.AddAggregate<RcnEngineStat, long>(
                entity => entity.Cncl2Results,
                new List<AggregateFunction>() {AggregateFunction.Sum},
                ColumnAggregateType.Total,
                ColumnAggregateDisplay.Footer);

            parametersView.AddColumn<RcnEngineStat, long>(entity => entity.CnclEnt2);
            parametersView.AddAggregate<RcnEngineStat, long>(
                entity => entity.CnclEnt2,
                new List<AggregateFunction>() {AggregateFunction.Sum},
                ColumnAggregateType.Total,
                ColumnAggregateDisplay.Footer);

            // TimeSpent is also summed into a footer Total.
            parametersView.AddColumn<RcnEngineStat, long>(entity => entity.TimeSpent);
            parametersView.AddAggregate<RcnEngineStat, long>(
                entity => entity.TimeSpent,
                new List<AggregateFunction>() {AggregateFunction.Sum},
                ColumnAggregateType.Total,
                ColumnAggregateDisplay.Footer);
        }
    }
}
