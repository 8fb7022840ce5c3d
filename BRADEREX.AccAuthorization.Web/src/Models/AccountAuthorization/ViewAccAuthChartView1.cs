/*
 * Defines a predefined AccAuth view with paging switched off. It shows each record's account owner
 * description and maximum limit, plus a pie chart of average LimitMax per owner.
 */
using BRADEREX.AccAuthorization.BL.Delegation;
using MiroLin.BL;
using MiroLin.Tech.BL.EntityProjectionSettings;

namespace BRADEREX.AccAuthorization.Web.Models.AccountAuthorization
{
    [ViewApplicability(Id = "1")]
    public class ViewAccAuthChartView1 : BasePredefinedView<AccAuth, EntityViewParameters>
    {
        public ViewAccAuthChartView1(string entityPathSuffix) : base(entityPathSuffix)
        { }

        protected override string Code =>  SR.ChartView1;

        protected override void FillView(EntityViewParameters parametersView, MiroLin.Tech.BL.CalcFields.ICalcFieldsConfig calcFieldsConfig)
        {
            if (parametersView == null)
                throw new System.ArgumentNullException("parametersView");

            parametersView.PagingDisabled = true;

            parametersView.AddColumn<AccAuth, long>(entity => entity.Account.Master.AccOwner.Description);
            parametersView.AddColumn<AccAuth, long>(entity => entity.LimitMax);

            // Slices are keyed by AccOwner.Description, the same path as the first column. Each
            // slice's value is the average of LimitMax over that owner's records.
            parametersView.AddChart<AccAuth>(SeriaType.Pie, entity => entity.LimitMax, entity => entity.Account.Master.AccOwner.Description, aggregateFunction: AggregateFunction.Average);
        }
    }
}
