/*
 * Builds a predefined pivot view of account authorizations. FillView checks its argument, turns
 * paging off, selects the pivot grid, then adds three columns and a footer average of the maximum
 * limit.
 */
using BRADEREX.AccAuthorization.BL.Delegation;
using MiroLin.BL;
using MiroLin.Tech.BL.EntityProjectionSettings;
using System.Collections.Generic;
using static MiroLin.Tech.BL.EntityProjectionSettings.ChartDisplayType;
using static MiroLin.Tech.BL.EntityProjectionSettings.ColumnAggregateDisplay;
using static MiroLin.Tech.BL.EntityProjectionSettings.ColumnAggregateType;
using static MiroLin.BL.AggregateFunction;
using static MiroLin.Tech.BL.EntityProjectionSettings.SeriaType;

namespace BRADEREX.AccAuthorization.Web.Models.AccountAuthorization
{
    /// <summary>
    /// Pivot layout of maximum limits by account and delegatee first name.
    /// </summary>
    [ViewApplicability(Id = "2")]
    public class ViewAccAuthPivotView : BasePredefinedView<AccAuth, EntityViewParameters>
    {
        public ViewAccAuthPivotView(string entityPathSuffix) : base(entityPathSuffix)
        { }

        /// <summary>
        /// The view's code is the localized resource text, so it changes with the resource string.
        /// </summary>
        protected override string Code => SR.PivotView;

        protected override void FillView(EntityViewParameters parametersView, MiroLin.Tech.BL.CalcFields.ICalcFieldsConfig calcFieldsConfig)
        {
            // The null check runs before any setting is written, so a null argument leaves no view
            // half-filled.
            if (parametersView == null)
                throw new System.ArgumentNullException("parametersView");

            // Paging is off so the pivot covers every row.
            parametersView.PagingDisabled = true;
            // Selects the pivot grid control for this view instead of a plain grid.
            parametersView.GridType = GridControlType.PivotGrid;

            // Columns are added in this order: account code, delegatee first name, then the
            // maximum limit that the footer averages.
            parametersView.AddColumn<AccAuth, long>(entity => entity.Account.Master.Code);
            parametersView.AddColumn<AccAuth, long>(entity => entity.Delegatee.Master.Contact.Person.First);
            parametersView.AddColumn<AccAuth, long>(entity => entity.LimitMax);

            // Average maximum limit is shown in the pivot footer.
            parametersView.AddAggregate<AccAuth, long>(entity => entity.LimitMax, new List<AggregateFunction> { Average }, Total, Footer);
        }
    }
}
