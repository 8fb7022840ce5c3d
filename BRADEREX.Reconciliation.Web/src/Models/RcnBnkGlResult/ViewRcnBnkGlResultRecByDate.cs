/*
 * Defines the predefined view of RcnBnkGlResult rows keyed by SR.RecByDate, grouped by
 * reconciliation date and then by account code. Each result row shows its type and manual flag,
 * the counts of its bank and GL statement details, and the rule and process codes. It also shows
 * three formatted amounts from the RcnBnkGlResultFileConfig calculated fields and the run, job,
 * user and start-time data. The two detail collections, Entities1 of BnkStatement and Entities2 of
 * GlStatement, are each counted in a column and also attached as details.
 */
#region Using Directives
using BRADEREX.Reconciliation.BL;
using BRADEREX.Reconciliation.BL.Data;

using MiroLin.BL;
using MiroLin.Tech.BL.CalcFields;
using MiroLin.Tech.BL.EntityProjectionSettings;

#endregion

namespace BRADEREX.Reconciliation.Web.Models.RcnBnkGlResult
{
  [ViewApplicability(Id = "1")]
  public class ViewRcnBnkGlResultRecByDate : BasePredefinedView<BRADEREX.Reconciliation.BL.Data.RcnBnkGlResult, EntityViewParameters>
  {
    #region Constructors
    public ViewRcnBnkGlResultRecByDate(string entityPathSuffix)
      : base(entityPathSuffix)
    {
    }
    #endregion Constructors

    protected override string Code
    {
      get { return SR.RecByDate; }
    }
    protected override System.Type CalcFieldsConfigType
    {
      get { return typeof(RcnBnkGlResultFileConfig); }
    }

    protected override void FillView(EntityViewParameters parametersView, ICalcFieldsConfig calcFieldsConfig)
    {
      if (parametersView == null)
        throw new System.ArgumentNullException("parametersView");

      // Cast once and reused for the three calculated columns below. It is null when the supplied
      // config is not an RcnBnkGlResultFileConfig, the type CalcFieldsConfigType reports.
      var calcFieldsConfigRef = calcFieldsConfig as RcnBnkGlResultFileConfig;

      parametersView.AddColumn<BRADEREX.Reconciliation.BL.Data.RcnBnkGlResult, long>(entity => entity.ResTp, hidden: false);
      parametersView.AddColumn<BRADEREX.Reconciliation.BL.Data.RcnBnkGlResult, long>(entity => entity.IsManual, hidden: false);

      // Counts the Id of each BnkStatement in Entities1 under the SR.BankStatementsNumber caption;
      // for example, a result linked to three bank statements shows 3.
      parametersView.AddColumnDetailAggregate<BRADEREX.Reconciliation.BL.Data.RcnBnkGlResult, long, BRADEREX.Reconciliation.BL.Data.BnkStatement, long>(entity => entity.Entities1, detail => detail.Id, SR.BankStatementsNumber, AggregateFunction.Count);
      parametersView.AddColumnDetailAggregate<BRADEREX.Reconciliation.BL.Data.RcnBnkGlResult, long, BRADEREX.Reconciliation.BL.Data.GlStatement, long>(entity => entity.Entities2, detail => detail.Id, SR.GlStatementsNumber, AggregateFunction.Count);


      parametersView.AddColumn<BRADEREX.Reconciliation.BL.Data.RcnBnkGlResult, long>(entity => entity.Rule.Code, hidden: false);
      parametersView.AddColumn<BRADEREX.Reconciliation.BL.Data.RcnBnkGlResult, long>(entity => entity.Process.Code, hidden: false);

      parametersView.AddCalcColumn<RcnBnkGlResultFileConfig>(calcFieldsConfigRef, t => t.DiscrepancyFormatted, hidden: false);

      parametersView.AddCalcColumn<RcnBnkGlResultFileConfig>(calcFieldsConfigRef, t => t.TotalBankFormatted, hidden: false);

      parametersView.AddCalcColumn<RcnBnkGlResultFileConfig>(calcFieldsConfigRef, t => t.TotalGLFormatted, hidden: false);

      parametersView.AddColumn<BRADEREX.Reconciliation.BL.Data.RcnBnkGlResult, long>(entity => entity.Run.Job.Id, hidden: false);
      parametersView.AddColumn<BRADEREX.Reconciliation.BL.Data.RcnBnkGlResult, long>(entity => entity.Run.Id, hidden: false);
      parametersView.AddColumn<BRADEREX.Reconciliation.BL.Data.RcnBnkGlResult, long>(entity => entity.ResNum, hidden: false);
      parametersView.AddColumn<BRADEREX.Reconciliation.BL.Data.RcnBnkGlResult, long>(entity => entity.Run.Activity, hidden: false);
      parametersView.AddColumn<BRADEREX.Reconciliation.BL.Data.RcnBnkGlResult, long>(entity => entity.Run.Job.ExecuteUser.Code, hidden: false);
      parametersView.AddColumn<BRADEREX.Reconciliation.BL.Data.RcnBnkGlResult, long>(entity => entity.Run.StartDateTime, hidden: false);

      // Grouping is added date first and account code second, so the rows of one reconciliation
      // date are split further by account.
      parametersView.AddGrouping<BRADEREX.Reconciliation.BL.Data.RcnBnkGlResult, long>(entity => entity.ReconciliationDate);	   
	      parametersView.AddGrouping<BRADEREX.Reconciliation.BL.Data.RcnBnkGlResult, long>(entity => entity.Account.Master.Code);
      // LoadImmediately is false for the details added next, which reuse the two collections
      // already counted in the aggregate columns.
      parametersView.DetailConfiguration = new DetailConfiguration { LoadImmediately = false };
      parametersView.AddDetail<BRADEREX.Reconciliation.BL.Data.RcnBnkGlResult, long>(entity => entity.Entities1, 1);
      parametersView.AddDetail<BRADEREX.Reconciliation.BL.Data.RcnBnkGlResult, long>(entity => entity.Entities2, 1);
    }
  }
}
