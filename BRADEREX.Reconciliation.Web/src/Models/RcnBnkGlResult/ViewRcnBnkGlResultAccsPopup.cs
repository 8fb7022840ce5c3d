/*
 * Defines a popup view over RcnBnkGlResult rows, keyed by SR.Accounts2RecPopup, that lists the
 * account behind each result. The columns are the master id and code, the branch code, the owner
 * code and the reconciliation date. FillView sets ForeverScroll and PagingDisabled and sorts rows
 * by the account code.
 */
#region Using Directives
using BRADEREX.GeneralSetup.BL;
using BRADEREX.Reconciliation.BL;
using BRADEREX.Reconciliation.BL.Data;

using MiroLin.BL;
using MiroLin.Tech.BL.CalcFields;
using MiroLin.Tech.BL.EntityProjectionSettings;

#endregion

namespace BRADEREX.Reconciliation.Web.Models.RcnBnkGlResult
{
  [ViewApplicability(Id = "4")]
  public class ViewRcnBnkGlResultAccsPopup : BasePredefinedView<BRADEREX.Reconciliation.BL.Data.RcnBnkGlResult, EntityViewParameters>
  {
    protected override string Code
    {
      get { return SR.Accounts2RecPopup; }
    }

    #region Constructors
    public ViewRcnBnkGlResultAccsPopup(string entityPathSuffix)
      : base(entityPathSuffix)
    {
    }
    #endregion Constructors


    protected override void FillView(EntityViewParameters parametersView, ICalcFieldsConfig calcFieldsConfig)
    {
      if (parametersView == null)
        throw new System.ArgumentNullException("parametersView");

      // Both flags are set true here; no other view in this document sets ForeverScroll.
      parametersView.ForeverScroll = true;
      parametersView.PagingDisabled = true;
      parametersView.AddColumn<BRADEREX.Reconciliation.BL.Data.RcnBnkGlResult, long>(entity => entity.Account.Master.Id, hidden: false);
      parametersView.AddColumn<BRADEREX.Reconciliation.BL.Data.RcnBnkGlResult, long>(entity => entity.Account.Master.Code, hidden: false);
      parametersView.AddColumn<BRADEREX.Reconciliation.BL.Data.RcnBnkGlResult, long>(entity => entity.Account.Master.Branch.Code, hidden: false);
      parametersView.AddColumn<BRADEREX.Reconciliation.BL.Data.RcnBnkGlResult, long>(entity => entity.Account.Master.AccOwner.Code, hidden: false);
      // This is the only column in the popup that passes an explicit resource caption alongside
      // hidden: false.
      parametersView.AddColumn<BRADEREX.Reconciliation.BL.Data.RcnBnkGlResult, long>(entity => entity.ReconciliationDate, BRADEREX.GeneralSetup.BL.SR.ReconciliationDate, hidden: false);
      // The sort key is the same account code shown in the second column, so rows come in
      // account-code order.
      parametersView.AddSorting<BRADEREX.Reconciliation.BL.Data.RcnBnkGlResult, long>(entity => entity.Account.Master.Code);


    }
  }
}
