/*
 * Defines a predefined grid view over CashRcnEngineStat rows, applicable under id 1 and titled by
 * the ReconProposition resource string. It lists each row's account master code, run date, process
 * code, rule code and run start time. Four numeric columns follow, PreResults, PreEnt1New,
 * PreEnt2New and TimeSpent, and each is paired with a sum shown in the footer. Paging is turned
 * off and a plain grid is used.
 */
using System.Collections.Generic;

using MiroLin.BL;
using MiroLin.Tech.BL.CalcFields;
using MiroLin.Tech.BL.EntityProjectionSettings;

using BRADEREX.Cash.BL.Setup.AutoRec;

namespace BRADEREX.Cash.Web.Models
{
    [ViewApplicability(Id = "1")]
    public class ViewCashRcnEngineStatReconProposition : BasePredefinedView<CashRcnEngineStat, EntityViewParameters>
    {
        public ViewCashRcnEngineStatReconProposition(string entityPathSuffix) : base(entityPathSuffix) { }

        protected override string Code => BRADEREX.Cash.BL.SR.ReconProposition;

        protected override void FillView(EntityViewParameters parametersView, ICalcFieldsConfig calcFieldsConfig)
        {
            if (parametersView == null)
            {
                throw new System.ArgumentNullException(nameof(parametersView));
            }
            parametersView.PagingDisabled = true;
            parametersView.GridType = GridControlType.Grid;
            parametersView.AddColumn<CashRcnEngineStat, long>(entity => entity.Account.Master.Code);
            // Run date, process code and run start time pass true as the fourth argument, after a
            // null and the default aggregate function; the other columns use the one-argument
            // form.
            parametersView.AddColumn<CashRcnEngineStat, long>(entity => entity.Run.RunDate, null, default(AggregateFunction), true);
            parametersView.AddColumn<CashRcnEngineStat, long>(entity => entity.Process.Code, null, default(AggregateFunction), true);
            parametersView.AddColumn<CashRcnEngineStat, long>(entity => entity.Rule.Code);
            parametersView.AddColumn<CashRcnEngineStat, long>(entity => entity.Run.StartDateTime, null, default(AggregateFunction), true);
            parametersView.AddColumn<CashRcnEngineStat, long>(entity => entity.PreResults);
            // Each aggregate follows its own column and sums it into a total shown in the footer:
            // for PreResults values of 3, 0 and 7 the footer shows 10.
            parametersView.AddAggregate<CashRcnEngineStat, long>(entity => entity.PreResults, new List<AggregateFunction>() { AggregateFunction.Sum }, ColumnAggregateType.Total, ColumnAggregateDisplay.Footer);
            parametersView.AddColumn<CashRcnEngineStat, long>(entity => entity.PreEnt1New);
            parametersView.AddAggregate<CashRcnEngineStat, long>(entity => entity.PreEnt1New, new List<AggregateFunction>() { AggregateFunction.Sum }, ColumnAggregateType.Total, ColumnAggregateDisplay.Footer);
            parametersView.AddColumn<CashRcnEngineStat, long>(entity => entity.PreEnt2New);
            parametersView.AddAggregate<CashRcnEngineStat, long>(entity => entity.PreEnt2New, new List<AggregateFunction>() { AggregateFunction.Sum }, ColumnAggregateType.Total, ColumnAggregateDisplay.Footer);
            parametersView.AddColumn<CashRcnEngineStat, long>(entity => entity.TimeSpent);
            parametersView.AddAggregate<CashRcnEngineStat, long>(entity => entity.TimeSpent, new List<AggregateFunction>() { AggregateFunction.Sum }, ColumnAggregateType.Total, ColumnAggregateDisplay.Footer);
        }
    }
}
