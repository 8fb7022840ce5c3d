/*
 * Declares two predefined views over RcnBnkGl2Bnk rows that show different sides of the row.
 * ViewRcnBnkGl2BnkEntity lists fields of the linked entry under Ent, with resource captions and
 * one formatted amount from the RcnBnkGl2BnkFileConfig calculated fields. ViewRcnBnkGl2BnkInEnt
 * lists fields of the linked Result and its run, rule and process. Both reject a null parameters
 * object before they change it.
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
  [ViewApplicability(Id = "21")]
  public class ViewRcnBnkGl2BnkEntity : BasePredefinedView<BRADEREX.Reconciliation.BL.Data.RcnBnkGl2Bnk, EntityViewParameters>
  {
    protected override string Code
	{
	 get { return MiroLin.BL.SR.Entity; }
	}
	
    protected override System.Type CalcFieldsConfigType
    {
      get { return typeof(RcnBnkGl2BnkFileConfig); }
    }

    #region Constructors
    public ViewRcnBnkGl2BnkEntity(string entityPathSuffix)
      : base(entityPathSuffix)
    {
    }
    #endregion Constructors

    protected override void FillView(EntityViewParameters parametersView, ICalcFieldsConfig calcFieldsConfig)
    {
      // Checked first, so a null argument fails with ArgumentNullException instead of a
      // NullReferenceException on the first AddColumn call.
      if (parametersView == null)
        throw new System.ArgumentNullException("parametersView");

      parametersView.AddColumn<BRADEREX.Reconciliation.BL.Data.RcnBnkGl2Bnk, long>(entity => entity.Ent.StatementTp.Code, BRADEREX.GeneralSetup.BL.SR.BnkStatementType);
      parametersView.AddColumn<BRADEREX.Reconciliation.BL.Data.RcnBnkGl2Bnk, long>(entity => entity.Ent.TrnDate, BRADEREX.GeneralSetup.BL.SR.TransactionDate);
      parametersView.AddColumn<BRADEREX.Reconciliation.BL.Data.RcnBnkGl2Bnk, long>(entity => entity.Ent.ValueDate, BRADEREX.GeneralSetup.BL.SR.ValueDate);

      // The as-cast gives null if the caller passes a config of a type other than the one
      // CalcFieldsConfigType reports. In the call sequence, the formatted amount sits between the
      // value date and description columns.
      parametersView.AddCalcColumn<RcnBnkGl2BnkFileConfig>(calcFieldsConfig as RcnBnkGl2BnkFileConfig,
                                                                          b => b.CntrvAmountFormatted, hidden: false);

      parametersView.AddColumn<BRADEREX.Reconciliation.BL.Data.RcnBnkGl2Bnk, long>(entity => entity.Ent.Description, BRADEREX.GeneralSetup.BL.SR.Description);
	  
      parametersView.AddColumn<BRADEREX.Reconciliation.BL.Data.RcnBnkGl2Bnk, long>(entity => entity.Ent.ChequeNB, BRADEREX.GeneralSetup.BL.SR.ChequeNB);
	  
      // Reaches the account code through Ent.Account.Master, two navigation steps beyond the entry
      // itself.
      parametersView.AddColumn<BRADEREX.Reconciliation.BL.Data.RcnBnkGl2Bnk, long>(entity => entity.Ent.Account.Master.Code, BRADEREX.GeneralSetup.BL.SR.Account);
	   
    }
 }
  
 /// <summary>
 /// Uses the same entity type and config type as the class above but shows the Result side, and
 /// carries its own ViewApplicability Id.
 /// </summary>
 [ViewApplicability(Id = "22")]
  public class ViewRcnBnkGl2BnkInEnt : BasePredefinedView<BRADEREX.Reconciliation.BL.Data.RcnBnkGl2Bnk, EntityViewParameters>
  {
     protected override string Code
	{
	 // A literal code rather than an SR resource, unlike the other views in this file.
	 get { return "In_Entry"; }
	}
	
    protected override System.Type CalcFieldsConfigType
    {
      get { return typeof(RcnBnkGl2BnkFileConfig); }
    }

    #region Constructors
    public ViewRcnBnkGl2BnkInEnt(string entityPathSuffix)
      : base(entityPathSuffix)
    {
    }
    #endregion Constructors

    protected override void FillView(EntityViewParameters parametersView, ICalcFieldsConfig calcFieldsConfig)
    {
      if (parametersView == null)
        throw new System.ArgumentNullException("parametersView");

	parametersView.AddColumn<BRADEREX.Reconciliation.BL.Data.RcnBnkGl2Bnk, long>(entity => entity.Result.ResTp, hidden: false);
      parametersView.AddColumn<BRADEREX.Reconciliation.BL.Data.RcnBnkGl2Bnk, long>(entity => entity.Result.IsManual, hidden: false);
       // Run.Activity and Run.Id get explicit BL.SR captions, while the other Result columns here
       // only pass hidden: false.
       parametersView.AddColumn<BRADEREX.Reconciliation.BL.Data.RcnBnkGl2Bnk, long>(entity => entity.Result.Run.Activity, BL.SR.ReconciliationResultActivity);
       parametersView.AddColumn<BRADEREX.Reconciliation.BL.Data.RcnBnkGl2Bnk, long>(entity => entity.Result.Run.Job.Id, hidden: false);
      parametersView.AddColumn<BRADEREX.Reconciliation.BL.Data.RcnBnkGl2Bnk, long>(entity => entity.Result.Run.Id, BL.SR.ReconciliationResultId);
      parametersView.AddColumn<BRADEREX.Reconciliation.BL.Data.RcnBnkGl2Bnk, long>(entity => entity.Result.ResNum, hidden: false);
      parametersView.AddColumn<BRADEREX.Reconciliation.BL.Data.RcnBnkGl2Bnk, long>(entity => entity.Result.Rule.Code, hidden: false);
      parametersView.AddColumn<BRADEREX.Reconciliation.BL.Data.RcnBnkGl2Bnk, long>(entity => entity.Result.Process.Code, hidden: false);
      parametersView.AddColumn<BRADEREX.Reconciliation.BL.Data.RcnBnkGl2Bnk, long>(entity => entity.Result.Sum1, hidden: false);
      parametersView.AddColumn<BRADEREX.Reconciliation.BL.Data.RcnBnkGl2Bnk, long>(entity => entity.Result.Sum2, hidden: false);
	  // Selects Result.Process.Code a second time, here through the positional arguments null,
	  // default(AggregateFunction), false and false instead of the named hidden flag.
	  parametersView.AddColumn<BRADEREX.Reconciliation.BL.Data.RcnBnkGl2Bnk, long>(entity => entity.Result.Process.Code, null, default(AggregateFunction), false, false);
	   
    }
 }
}
