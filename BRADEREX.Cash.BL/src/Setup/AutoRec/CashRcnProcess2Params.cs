/*
 * Links cash reconciliation processes to their parameter sets, with the entity, persistence
 * mapping and validator all specialised from generic reconciliation bases over CashRcnProcess and
 * CashRcnProcessParams.
 */
using MiroLin.Tech.BL.BalanceEngine;
using MiroLin.Tech.BL.RecEngine;
using MiroLin.Tools;
using MiroLin.BL;
using MiroLin.BL.EntityUsage;
using MiroLin.BL.Localization;

namespace BRADEREX.Cash.BL.Setup.AutoRec
{
  /// <summary>
  /// Declares no members of its own, so all link data and behaviour come from RcnProc2ParamsBase.
  /// </summary>
  [DisplayResource(typeof(SR))]
  [ClassId("210ADC17-3945-3061-8FCF-5FA641794601")]
  [EntityCategory(typeof(BRADEREX.Cash.BL.Modularity.SetupRecCategoryCash), EntityUsage.AllPossible)]
  public class CashRcnProcess2Params : RcnProc2ParamsBase<CashRcnProcess, CashRcnProcessParams>
  {
    
  }

  public class CashRcnProcess2ParamsNhibMap: RcnProc2ParamsBaseNhibMap<CashRcnProcess2Params, CashRcnProcess, CashRcnProcessParams>
  {
    /// <summary>
    /// "CPRCS2PRM" is passed to the base mapping as the storage name for the link.
    /// </summary>
    public CashRcnProcess2ParamsNhibMap() : base("CPRCS2PRM")
    {
    }
  }

  /// <summary>
  /// The empty body adds no rules; validation comes only from the base validator.
  /// </summary>
  public class CashRcnProcess2ParamsValidator : RcnProcess2ParamsBaseValidator<CashRcnProcess2Params, CashRcnProcess, CashRcnProcessParams> { }

}
