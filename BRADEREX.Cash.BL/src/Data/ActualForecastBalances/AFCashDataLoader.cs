/*
 * Two concrete loaders specialise the generic actual/forecast cash loader: one is keyed by budget
 * codes and the other by flow codes. Each supplies the category metadata, the filter over CashFlow
 * rows and the transaction direction that the base class needs.
 */
#region

using System;
using System.Collections.Generic;
using System.Linq;
using BRADEREX.Cash.BL.Setup;
using BRADEREX.GeneralSetup.BL;
using MiroLin.BL;

#endregion

namespace BRADEREX.Cash.BL.Data.ActualForecastBalances
{

  public class AFBudgetCashDataLoader : BaseAFCashDataLoader<BudgetCode, int>
  {

    public AFBudgetCashDataLoader(CPW.BaseDataLoaderConfig<CashFlowStatus> config, bool loadAllRows, bool showCodeDescr)
    : base(config, loadAllRows, showCodeDescr)
    {
    }

    protected override MiroLin.BL.EntityMapMetaData GetCodeCategoryMetadata()
    {
      return MiroLin.BL.EntityMetaDataManager.EntityMetaData(typeof(BudgetCategory));
    }

    protected override IQueryable<CashFlow> GetFilteredByCodes(
      IQueryable<CashFlow> q
    , IReadOnlyList<string> codes
    )
    {
      // If "CPW_BC_EMPTY" is among the codes, cash flows with no budget code also pass. Otherwise
      // only flows whose budget code is listed are kept.
      return codes.Any(c => c == "CPW_BC_EMPTY")
           ? q.Where(c => c.BudgetCode == null || codes.Contains(c.BudgetCode.Code))
           : q.Where(c => codes.Contains(c.BudgetCode.Code));
    }

    protected override TrxDirection GetCodeDirection(IQueryable<BudgetCode> q)
    {
      // Only the first code's category decides the direction. An empty query or any non-Debit
      // category gives Credit.
      return q.FirstOrDefault()?.Category.Direction == BudgetCategoryDirection.Debit
           ? TrxDirection.Debit
           : TrxDirection.Credit;
    }
  }

  public class AFFlowCashDataLoader : BaseAFCashDataLoader<FlowCode, int>
  {

    public AFFlowCashDataLoader(CPW.BaseDataLoaderConfig<CashFlowStatus> config, bool loadAllRows, bool showCodeDescr)
    : base(config, loadAllRows, showCodeDescr)
    {
    }

    protected override EntityMapMetaData GetCodeCategoryMetadata()
    {
      return EntityMetaDataManager.EntityMetaData(typeof(FlowSubcategory));
    }

    protected override IQueryable<CashFlow> GetFilteredByCodes(
      IQueryable<CashFlow> q
    , IReadOnlyList<string> codes
    )
    {
      return q.Where(c => codes.Contains(c.FlowCode.Code));
    }

    protected override TrxDirection GetCodeDirection(IQueryable<FlowCode> q)
    {
      // The first flow code's subcategory direction is used as is. An empty query yields null,
      // which falls back to Credit.
      return q.FirstOrDefault()
               ?.FlowSubcategory.Direction ?? TrxDirection.Credit;
    }
  }

}
