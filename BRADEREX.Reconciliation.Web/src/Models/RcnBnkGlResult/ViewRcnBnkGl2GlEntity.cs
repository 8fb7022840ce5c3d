/*
 * Defines the predefined view of RcnBnkGl2Gl rows. It follows the column layout of the
 * RcnBnkGl2Bnk entity view but uses GL fields. FillView lists the linked entry's GL type code,
 * transaction and value dates, and a formatted amount from the RcnBnkGl2GlFileConfig calculated
 * fields. It then adds the description, the voucher number and the account code.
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
  [ViewApplicability(Id = "3")]
  public class ViewRcnBnkGl2GlEntity : BasePredefinedView<BRADEREX.Reconciliation.BL.Data.RcnBnkGl2Gl, EntityViewParameters>
  {
      protected override string Code
	{
	 get { return MiroLin.BL.SR.Entity; }
	}
	
    protected override System.Type CalcFieldsConfigType
    {
      get { return typeof(RcnBnkGl2GlFileConfig); }
    }

    #region Constructors
    public ViewRcnBnkGl2GlEntity(string entityPathSuffix)
      : base(entityPathSuffix)
    {
    }
    #endregion Constructors

    protected override void FillView(EntityViewParameters parametersView, ICalcFieldsConfig calcFieldsConfig)
    {
      if (parametersView == null)
        throw new System.ArgumentNullException("parametersView");

        // The GL type code is the only column here added with neither a caption nor a hidden flag,
        // so it takes AddColumn's defaults for both.
        parametersView.AddColumn<BRADEREX.Reconciliation.BL.Data.RcnBnkGl2Gl, long>(entity => entity.Ent.GlTp.Code);
        parametersView.AddColumn<BRADEREX.Reconciliation.BL.Data.RcnBnkGl2Gl, long>(entity => entity.Ent.TrnDate, BRADEREX.GeneralSetup.BL.SR.TransactionDate);
        parametersView.AddColumn<BRADEREX.Reconciliation.BL.Data.RcnBnkGl2Gl, long>(entity => entity.Ent.ValueDate, BRADEREX.GeneralSetup.BL.SR.ValueDate);

        // Casting to RcnBnkGl2GlFileConfig matches CalcFieldsConfigType; a config of any other
        // type arrives here as null.
        parametersView.AddCalcColumn<RcnBnkGl2GlFileConfig>(calcFieldsConfig as RcnBnkGl2GlFileConfig,
                                                            b => b.CntrvAmountFormatted,
                                                                hidden: false
                                                            );

        parametersView.AddColumn<BRADEREX.Reconciliation.BL.Data.RcnBnkGl2Gl, long>(entity => entity.Ent.Description, BRADEREX.GeneralSetup.BL.SR.Description);
        parametersView.AddColumn<BRADEREX.Reconciliation.BL.Data.RcnBnkGl2Gl, long>(entity => entity.Ent.VoucherNB, BRADEREX.GeneralSetup.BL.SR.VoucherNB);
        // Captioned with SR.GLAccount, whereas the bank-side entity view uses SR.Account for the
        // same Ent.Account.Master.Code path.
        parametersView.AddColumn<BRADEREX.Reconciliation.BL.Data.RcnBnkGl2Gl, long>(entity => entity.Ent.Account.Master.Code, BRADEREX.GeneralSetup.BL.SR.GLAccount);
    }
 }
}
