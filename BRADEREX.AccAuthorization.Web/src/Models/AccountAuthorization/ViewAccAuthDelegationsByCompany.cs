/*
 * Defines a predefined AccAuth view, grouped by the account owner's code, that lists one row per
 * authorization. Each row shows account code, delegatee name, operation type, limit range,
 * signature, validity dates and status. Paging is not set here, and no charts or aggregates are
 * added.
 */
using BRADEREX.AccAuthorization.BL.Delegation;
using MiroLin.BL;
using MiroLin.Tech.BL.EntityProjectionSettings;

namespace BRADEREX.AccAuthorization.Web.Models.AccountAuthorization
{
    [ViewApplicability(Id = "4")]
    public class ViewAccAuthDelegationsByCompany : BasePredefinedView<AccAuth, EntityViewParameters>
    {
        public ViewAccAuthDelegationsByCompany(string entityPathSuffix) : base(entityPathSuffix)
        { }

        protected override string Code => SR.DelegationsByCompany;

        protected override void FillView(EntityViewParameters parametersView, MiroLin.Tech.BL.CalcFields.ICalcFieldsConfig calcFieldsConfig)
        {
            if (parametersView == null)
                throw new System.ArgumentNullException("parametersView");

            parametersView.AddColumn<AccAuth, long>(entity => entity.Account.Master.Code);
            parametersView.AddColumn<AccAuth, long>(entity => entity.Delegatee.Master.Contact.Person.First);
            parametersView.AddColumn<AccAuth, long>(entity => entity.Delegatee.Master.Contact.Person.Last);
            parametersView.AddColumn<AccAuth, long>(entity => entity.OperationType.Code);
            // LimitMin and LimitMax sit side by side, so a record's allowed range reads across one
            // row.
            parametersView.AddColumn<AccAuth, long>(entity => entity.LimitMin);
            parametersView.AddColumn<AccAuth, long>(entity => entity.LimitMax);
            parametersView.AddColumn<AccAuth, long>(entity => entity.Signature.Description);
            parametersView.AddColumn<AccAuth, long>(entity => entity.StartDate);
            parametersView.AddColumn<AccAuth, long>(entity => entity.EndDate);
            parametersView.AddColumn<AccAuth, long>(entity => entity.Status);
            
            // The grouping key AccOwner.Code is not among the columns, so the company shows only
            // as the group header. The label comes from the BL-level SR class, named in full.
            parametersView.AddGrouping<AccAuth, long>(entity => entity.Account.Master.AccOwner.Code, BRADEREX.AccAuthorization.BL.SR.Company);
        }
    }
}
