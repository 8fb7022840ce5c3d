/*
 * Declares a predefined grid over AccAuth delegation records grouped by the branch of each
 * record's account. Its columns match the by-account view except that the account code moves to
 * the end. The constructor and Code follow the same pattern: the suffix goes to the base type and
 * the display code comes from SR.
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
    [ViewApplicability(Id = "5")]
    public class ViewAccAuthDelegationsByBranch : BasePredefinedView<AccAuth, EntityViewParameters>
    {
        public ViewAccAuthDelegationsByBranch(string entityPathSuffix) : base(entityPathSuffix)
        {
        }

        protected override string Code => SR.DelegationsByBranch;

        protected override void FillView(EntityViewParameters parametersView, ICalcFieldsConfig calcFieldsConfig)
        {
            // Rejecting null here means FillView never adds part of a layout to a missing object.
            if (parametersView is null)
                throw new ArgumentNullException(nameof(parametersView));

            parametersView.AddColumn<AccAuth, long>(entity => entity.Delegatee.Master.Contact.Person.First);
            parametersView.AddColumn<AccAuth, long>(entity => entity.Delegatee.Master.Contact.Person.Last);
            parametersView.AddColumn<AccAuth, long>(entity => entity.OperationType.Code);
            parametersView.AddColumn<AccAuth, long>(entity => entity.LimitMin);
            parametersView.AddColumn<AccAuth, long>(entity => entity.LimitMax);
            parametersView.AddColumn<AccAuth, long>(entity => entity.Signature.Description);
            parametersView.AddColumn<AccAuth, long>(entity => entity.StartDate);
            parametersView.AddColumn<AccAuth, long>(entity => entity.EndDate);
            parametersView.AddColumn<AccAuth, long>(entity => entity.Status);
            // The account code stays as an ordinary column because the grouping below uses the
            // branch code, so rows of several accounts can fall into one group.
            parametersView.AddColumn<AccAuth, long>(entity => entity.Account.Master.Code);
            // The group caption names the resource class in full, unlike the bare SR used for
            // Code.
            parametersView.AddGrouping<AccAuth, long>(entity => entity.Account.Master.Branch.Code, BRADEREX.AccAuthorization.BL.SR.Branch);
        }
    }
}
