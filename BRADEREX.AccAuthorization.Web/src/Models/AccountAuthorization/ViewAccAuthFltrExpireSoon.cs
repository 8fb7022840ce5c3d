/*
 * Declares a compact predefined view of AccAuth records that shows only the account code, the
 * operation type and the end date, five rows per page. The constructor and Code follow the pattern
 * of the other delegation views.
 */
using BRADEREX.AccAuthorization.BL;
using BRADEREX.AccAuthorization.BL.Delegation;
using MiroLin.BL;
using MiroLin.Tech.BL.CalcFields;
using MiroLin.Tech.BL.EntityProjectionSettings;
using System;
using System.Web;

namespace BRADEREX.AccAuthorization.Web.Models.AccountAuthorization
{
    [ViewApplicability(Id = "9")]
    public class ViewAccAuthFltrExpireSoon : BasePredefinedView<AccAuth, EntityViewParameters>
    {
        public ViewAccAuthFltrExpireSoon(string entityPathSuffix) : base(entityPathSuffix)
        {
        }

        protected override string Code => SR.FltrExpireSoon;

        protected override void FillView(EntityViewParameters parametersView, ICalcFieldsConfig calcFieldsConfig)
        {

            if (parametersView is null)
                throw new ArgumentNullException(nameof(parametersView));

            // FillView adds no filter or sorting, so this method does not decide which records
            // appear or in what order.
            parametersView.PageSize = 5;
            parametersView.AddColumn<AccAuth, long>(entity => entity.Account.Master.Code);
            parametersView.AddColumn<AccAuth, long>(entity => entity.OperationType.Code);
            parametersView.AddColumn<AccAuth, long>(entity => entity.EndDate);

        }
    }
}
