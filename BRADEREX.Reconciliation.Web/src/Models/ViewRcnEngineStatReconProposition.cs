/*
 * Defines a predefined, unpaged statistics view of RcnEngineStat rows for reconciliation
 * proposals. It is registered under applicability Id "1" and labelled by the SR.ReconProposition
 * resource. Its leading columns match those of ViewRcnEngineStatCancellation. It differs only in
 * its five summed measures: PreResults, PreEnt1New, PreEnt2New, PreEnt2NewBal and TimeSpent.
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
        Id = "1")]
    public class ViewRcnEngineStatReconProposition : BasePredefinedView<RcnEngineStat, EntityViewParameters>
    {
        public ViewRcnEngineStatReconProposition(string entityPathSuffix) : base(entityPathSuffix)
        {
        }

        protected override string Code
        {
            get { return SR.ReconProposition; }
        }

        protected override void FillView(EntityViewParameters parametersView, ICalcFieldsConfig calcFieldsConfig)
        {
            // A null parametersView is rejected before paging is turned off or any column is
            // added.
            if (parametersView == null)
                throw new ArgumentNullException("parametersView");

            parametersView.PagingDisabled = true;



            parametersView.AddColumn<RcnEngineStat, long>(entity => entity.Account.Master.Code);

            // Run date, process code and run start time pass null, the default AggregateFunction
            // and true as extra arguments, unlike the account and rule code columns.
            parametersView.AddColumn<RcnEngineStat, long>(entity => entity.Run.RunDate,
                null, default(AggregateFunction), true);


            parametersView.AddColumn<RcnEngineStat, long>(entity => entity.Process.Code,
                null, default(AggregateFunction), true);
            parametersView.AddColumn<RcnEngineStat, long>(entity => entity.Rule.Code);


            parametersView.AddColumn<RcnEngineStat, long>(entity => entity.Run.StartDateTime,
                null, default(AggregateFunction), true);


            // Each measure is added as a column and then as a Sum aggregate of type Total shown in
            // the footer. Three rows with PreResults 2, 5 and 1 give a footer of 8.
            parametersView.AddColumn<RcnEngineStat, long>(entity => entity.PreResults);
            parametersView.AddAggregate<RcnEngineStat, long>(
                entity => entity.PreResults,
                new List<AggregateFunction>() {AggregateFunction.Sum},
                ColumnAggregateType.Total,
                ColumnAggregateDisplay.Footer);

            parametersView.AddColumn<RcnEngineStat, long>(entity => entity.PreEnt1New);
            parametersView.AddAggregate<RcnEngineStat, long>(
                entity => entity.PreEnt1New,
                new List<AggregateFunction>() {AggregateFunction.Sum},
                ColumnAggregateType.Total,
                ColumnAggregateDisplay.Footer);

            parametersView.AddColumn<RcnEngineStat, long>(entity => entity.PreEnt2New);
            parametersView.AddAggregate<RcnEngineStat, long>(
                entity => entity.PreEnt2New,
                new List<AggregateFunction>() {AggregateFunction.Sum},
                ColumnAggregateType.Total,
                ColumnAggregateDisplay.Footer);

            // PreEnt2NewBal is summed like the count columns, so its footer total is the plain sum
            // of the per-row values.
            parametersView.AddColumn<RcnEngineStat, long>(entity => entity.PreEnt2NewBal);
            parametersView.AddAggregate<RcnEngineStat, long>(
                entity => entity.PreEnt2NewBal,
                new List<AggregateFunction>() {AggregateFunction.Sum},
                ColumnAggregateType.Total,
                ColumnAggregateDisplay.Footer);

            // TimeSpent ends the column list and also gets a footer sum.
            parametersView.AddColumn<RcnEngineStat, long>(entity => entity.TimeSpent);
            parametersView.AddAggregate<RcnEngineStat, long>(
                entity => entity.TimeSpent,
                new List<AggregateFunction>() {AggregateFunction.Sum},
                ColumnAggregateType.Total,
                ColumnAggregateDisplay.Footer);
        }
    }
}
