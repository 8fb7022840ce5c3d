/*
 * Defines a predefined AccAuth view with paging off, grouped by account code. Its columns are
 * account code, delegatee first and last name, operation type code, maximum limit and a distinct
 * count of delegators. It adds the Delegators detail, an average of LimitMax in the total footer
 * and per group, and a column chart of average LimitMax per account code. The static usings let
 * the aggregate, display and chart enum members be written without their type names.
 */
using BRADEREX.AccAuthorization.BL.Delegation;
using BRADEREX.AccAuthorization.BL.Setup;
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
    [ViewApplicability(Id = "3")]
    public class ViewAccAuthDefaultComplex : BasePredefinedView<AccAuth, EntityViewParameters>
    {
        public ViewAccAuthDefaultComplex(string entityPathSuffix) : base(entityPathSuffix)
        { }

        protected override string Code => SR.DefaultComplex;

        protected override void FillView(EntityViewParameters parametersView, MiroLin.Tech.BL.CalcFields.ICalcFieldsConfig calcFieldsConfig)
        {
            if (parametersView == null)
                throw new System.ArgumentNullException("parametersView");

            parametersView.PagingDisabled = true;

            parametersView.AddColumn<AccAuth, long>(entity => entity.Account.Master.Code);
            parametersView.AddColumn<AccAuth, long>(entity => entity.Delegatee.Master.Contact.Person.First);
            parametersView.AddColumn<AccAuth, long>(entity => entity.Delegatee.Master.Contact.Person.Last);
            parametersView.AddColumn<AccAuth, long>(entity => entity.OperationType.Code);
            parametersView.AddColumn<AccAuth, long>(entity => entity.LimitMax);
            // Counts distinct Employee2Auth Id values within each record's Delegators collection,
            // so a delegator listed twice counts once. The int type argument matches the type of
            // that Id.
            parametersView.AddColumnDetailAggregate<AccAuth, long, Employee2Auth, int>(entity => entity.Delegators, detail => detail.Id, SR.Delegators, CountDistinct);

            // The grouping key is the same Account.Master.Code path as the first column and the
            // chart category, so groups, column values and chart bars line up by account.
            parametersView.AddGrouping<AccAuth, long>(entity => entity.Account.Master.Code, SR.Account);

            parametersView.AddDetail<AccAuth, long>(entity => entity.Delegators);

            // Average LimitMax is shown once for the whole result in the footer, and again for
            // each account group on the next line.
            parametersView.AddAggregate<AccAuth, long>(entity => entity.LimitMax, new List<AggregateFunction> { Average }, Total, Footer);
            parametersView.AddGroupingAggregate<AccAuth, long>(entity => entity.LimitMax, new List<AggregateFunction> { Average }, false);

            parametersView.AddChart<AccAuth>(Column, entity => entity.LimitMax, entity => entity.Account.Master.Code, aggregateFunction: Average);
        }
    }
}
