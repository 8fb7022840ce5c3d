/*
 * Declares a predefined grid over AccAuth delegation records with the same ten columns, in the
 * same order, as the by-account view, but with rows grouped by Status. The constructor forwards
 * the path suffix to BasePredefinedView, and Code returns a resource string. FillView checks its
 * argument and then adds the columns and the grouping to it.
 */
using BRADEREX.AccAuthorization.BL;
using BRADEREX.AccAuthorization.BL.Delegation;
using MiroLin.BL;
using MiroLin.Tech.BL.CalcFields;
using MiroLin.Tech.BL.EntityProjectionSettings;
using System;
using System.Linq;
using System.Web;

namespace BRADEREX.AccAuthorization.Web.Models.AccountAuthorization
{
    [ViewApplicability(Id = "7")]
    public class ViewAccAuthDelegationsByStatus : BasePredefinedView<AccAuth, EntityViewParameters>
    {
        public ViewAccAuthDelegationsByStatus(string entityPathSuffix) : base(entityPathSuffix)
        {
        }

        protected override string Code => SR.DelegationsByStatus;

        protected override void FillView(EntityViewParameters parametersView, ICalcFieldsConfig calcFieldsConfig)
        {
            // A null argument throws ArgumentNullException before any column is added.
            if (parametersView is null)
                throw new ArgumentNullException(nameof(parametersView));

            parametersView.AddColumn<AccAuth, long>(entity => entity.Account.Master.Code);
            parametersView.AddColumn<AccAuth, long>(entity => entity.Delegatee.Master.Contact.Person.First);
            parametersView.AddColumn<AccAuth, long>(entity => entity.Delegatee.Master.Contact.Person.Last);
            parametersView.AddColumn<AccAuth, long>(entity => entity.OperationType.Code);
            parametersView.AddColumn<AccAuth, long>(entity => entity.LimitMin);
            parametersView.AddColumn<AccAuth, long>(entity => entity.LimitMax);
            parametersView.AddColumn<AccAuth, long>(entity => entity.Signature.Description);
            parametersView.AddColumn<AccAuth, long>(entity => entity.StartDate);
            parametersView.AddColumn<AccAuth, long>(entity => entity.EndDate);
            // Status is kept as a column as well, so each row still shows the value it is grouped
            // by.
            parametersView.AddColumn<AccAuth, long>(entity => entity.Status);
            // This AddGrouping overload is given no caption, unlike the account and branch
            // groupings.
            parametersView.AddGrouping<AccAuth, long>(entity => entity.Status);
        }
    }
}
