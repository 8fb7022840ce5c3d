/*
 * Declares a predefined grid over AccAuth delegation records. Each row shows the account code, the
 * delegatee's name, the operation type, the limit range, the signature, the validity dates and the
 * status, and rows are grouped under their account code. The class holds no state: the constructor
 * passes the path suffix to BasePredefinedView, Code supplies a resource string, and FillView
 * writes columns and a grouping into the parameters object it receives.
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
    /// <summary>
    /// The applicability id "6" sets this view apart from its sibling views, which use "5", "7",
    /// "8" and "9".
    /// </summary>
    [ViewApplicability(Id = "6")]
    public class ViewAccAuthDelegationsByAccount : BasePredefinedView<AccAuth, EntityViewParameters>
    {
        public ViewAccAuthDelegationsByAccount(string entityPathSuffix) : base(entityPathSuffix)
        {
        }

        protected override string Code => SR.DelegationsByAccount;

        protected override void FillView(EntityViewParameters parametersView, ICalcFieldsConfig calcFieldsConfig)
        {
            // A null parameters object is rejected at once instead of failing inside the first
            // AddColumn call.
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
            parametersView.AddColumn<AccAuth, long>(entity => entity.Status);
            parametersView.AddGrouping<AccAuth, long>(entity => entity.Account.Master.Code, SR.Account);
        }
    }
}
