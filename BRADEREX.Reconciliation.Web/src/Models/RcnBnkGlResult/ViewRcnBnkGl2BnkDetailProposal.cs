/*
 * Defines a non-paged predefined view of RcnBnkGl2Bnk rows, keyed by SR.BnkProposal. Its FillView
 * adds four visible columns reached through each row's Ent: the statement type code, the
 * transaction date, the CntrvAmountFormatted calculated field and the InstructionId of the bank
 * file entry details. The calculated field comes from the config object whose type the class
 * reports through CalcFieldsConfigType.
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
  [ViewApplicability(Id = "42")]
  public class ViewRcnBnkGl2BnkDetailProposal : BasePredefinedView<RcnBnkGl2Bnk, EntityViewParameters>
  {
    protected override string Code
    {
      get { return SR.BnkProposal; }
    }

    protected override System.Type CalcFieldsConfigType
    {
      get { return typeof(RcnBnkGl2BnkFileConfig); }
    }

    #region Constructors
    public ViewRcnBnkGl2BnkDetailProposal(string entityPathSuffix)
      : base(entityPathSuffix)
    {
    }
    #endregion Constructors

    protected override void FillView(EntityViewParameters parametersView, ICalcFieldsConfig calcFieldsConfig)
    {
      if (parametersView == null)
        throw new System.ArgumentNullException("parametersView");

      // Paging is switched off before any column is added, and nothing else in this view changes
      // it back.
      parametersView.PagingDisabled = true;
      parametersView.AddColumn<BRADEREX.Reconciliation.BL.Data.RcnBnkGl2Bnk, long>
        (
          e => e.Ent.StatementTp.Code,
          hidden: false
        );
      parametersView.AddColumn<BRADEREX.Reconciliation.BL.Data.RcnBnkGl2Bnk, long>
      (
        e => e.Ent.TrnDate,
        hidden: false
      );
      // The as-cast yields null when the supplied config is not an RcnBnkGl2BnkFileConfig, so this
      // cast and the type named by CalcFieldsConfigType above must stay in step.
      parametersView.AddCalcColumn<RcnBnkGl2BnkFileConfig>(calcFieldsConfig as RcnBnkGl2BnkFileConfig,
                                                            b => b.CntrvAmountFormatted, hidden: false);
      parametersView.AddColumn<BRADEREX.Reconciliation.BL.Data.RcnBnkGl2Bnk, long>
      (
         e => e.Ent.BnkFileEntryDetails.InstructionId,
         hidden: false
       );
    }
  }
}
