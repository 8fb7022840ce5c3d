/*
 * Combines cash-flow balances with bank balances for the same accounts, columns, date type, codes,
 * groupings, rate settings and decimals. The constructor builds one bank loader from the config
 * and, only for EstimatedTreasury, a second one limited to not-reconciled bank transactions.
 * PrepareData loads the cash-flow data first and then prepares and loads both bank loaders, whose
 * getters read that loaded data. For EstimatedTreasury the initial balances and totals are summed
 * element by element with the second loader's figures. The main bank loader's figures are reached
 * only through the two Bnk getters. Code filtering is switched off for the cash-flow rows.
 */
#region

using System;
using System.Collections.Generic;
using System.Linq;
using BRADEREX.Cash.BL.Data.CPW;
using BRADEREX.Cash.BL.Reporting.Filters;
using BRADEREX.GeneralSetup.BL;
using MiroLin.Tech.BL.BalanceEngine;

#endregion

namespace BRADEREX.Cash.BL.Data.Balances
{

  /// <summary>
  /// Cash-flow balance loader that also owns bank balance loaders. For EstimatedTreasury it adds
  /// unreconciled bank transactions to the cash-flow balances.
  /// </summary>
  public class CfBnkBalanceDataLoader : FlowBalanceDataLoader
  {
    /// <summary>
    /// Always created. Its figures never enter the cash-flow totals here and are returned only by
    /// GetInitialBnkBalance and GetInitialBnkData.
    /// </summary>
    private readonly BankBalanceDataLoader _bnkDataLoader;
    private readonly CashBalanceType _cashBalanceType;
    /// <summary>
    /// Null unless the balance type is EstimatedTreasury. Each use is guarded by a check on
    /// _cashBalanceType, which is set from the same constructor argument, so the guards keep it
    /// from being dereferenced while null.
    /// </summary>
    private readonly BankBalanceDataLoader _bnkDataLoaderForEstimatedTreasury;

    public CfBnkBalanceDataLoader(
      BaseDataLoaderConfig<CashFlowStatus> config
    , bool loadAllRows
    , BankBalanceProvider bankBalanceProvider
    , CashBalanceType cashBalanceType
    )
    : base(config, loadAllRows, false)
    {
      if(config == null)
      {
        throw new ArgumentNullException(nameof(config));
      }

      // Fixed for the lifetime of the loader. GetInitialBalance and GetInitialData use it to
      // decide whether the estimated bank figures are added.
      _cashBalanceType = cashBalanceType;
      // The main bank loader counts statements in status None and Confirmed.
      _bnkDataLoader = new BankBalanceDataLoader( 
                                                 new BaseDataLoaderConfig<ReconciledEntityDefStatus>( 
                                                                                                     config.Accounts
                                                                                                   , config.Columns
                                                                                                   , config.DateType
                                                                                                   , config.Codes
                                                                                                   , new List<ReconciledEntityDefStatus>()
                                                                                                     {
                                                                                                       ReconciledEntityDefStatus.NotReconciled
                                                                                                       , ReconciledEntityDefStatus.Reconciled
                                                                                                     }
                                                                                                   , config.Groupings
                                                                                                   , config.RateProvider
                                                                                                   , config.DecimalsNumber
                                                                                                   , config.RateType
                                                                                                    )
                                               , bankBalanceProvider
                                               , isForEstimatedTreasury: false
                                                );

      // For the estimated treasury only status None transactions are added, so transactions
      // already reflected as confirmed are not counted twice. It always uses CalculatedBalance so
      // that LoadRawData takes the aggregated path.
      _bnkDataLoaderForEstimatedTreasury = _cashBalanceType == CashBalanceType.EstimatedTreasury
                                             ? new BankBalanceDataLoader(  
                                                                         new BaseDataLoaderConfig<ReconciledEntityDefStatus>(
                                                                                                                             config.Accounts
                                                                                                                           , config.Columns
                                                                                                                           , config.DateType
                                                                                                                           , config.Codes
                                                                                                                           , new List<ReconciledEntityDefStatus>()
                                                                                                                             {
                                                                                                                               ReconciledEntityDefStatus.NotReconciled
                                                                                                                             }
                                                                                                                           , config.Groupings
                                                                                                                           , config.RateProvider
                                                                                                                           , config.DecimalsNumber
                                                                                                                           , config.RateType
                                                                                                                            )
                                                                       , BankBalanceProvider.CalculatedBalance   
                                                                       , isForEstimatedTreasury: true
                                                                        ) 
                                             : null;
    }

    /// <summary>
    /// Call this before any of the initial balance or data getters. They read the raw data that the
    /// LoadRawData calls below fill.
    /// </summary>
    public override void PrepareData(DateTime fromDate, DateTime toDate)
    {
      // The bank impacts must be prepared before LoadRawData reads them.
      base.PrepareData(fromDate, toDate);
      // Only the main loader is prepared. The estimated loader's PrepareImapactsForCube would
      // return at once, because it reads bank transactions directly.
      _bnkDataLoader.PrepareImapactsForCube( fromDate, toDate);
      _bnkDataLoader.LoadRawData();
      // The estimated loader always takes the CalculatedBalance path. This loads its period rows
      // and then the signed sum of transactions dated before the first column.
      _bnkDataLoaderForEstimatedTreasury?.LoadRawData();
    }

    public override IReadOnlyList<decimal> GetInitialBalance(string key, bool loadFull)
    {
      // Example: a cash-flow balance of [100, 120, 90] and an estimated bank value of [-30] give
      // [70]. A bank value of [null] gives [100].
      var cfBalance = base.GetInitialBalance(key, loadFull);
      // The estimated bank loader in CalculatedBalance mode returns a single value, so Zip keeps
      // only the first cash-flow entry when cfBalance is longer. A null bank value counts as 0.
      return _cashBalanceType == CashBalanceType.EstimatedTreasury
               ? cfBalance.Zip(_bnkDataLoaderForEstimatedTreasury.GetInitialBalance(key, loadFull),
                                        (cashBal, bankBal) => cashBal + bankBal.GetValueOrDefault()
                                        )
                          .ToArray()
               : cfBalance;
    }

    public override CashGridDataItem GetInitialData(string key, TrxDirection direction, IReadOnlyList<string> codes, bool onlyHeader)
    {
      // The base item is changed in place and returned. For other balance types it comes back
      // untouched.
      var cfData = base.GetInitialData(key, direction, codes, onlyHeader);
      if(_cashBalanceType == CashBalanceType.EstimatedTreasury)
      {
        // Relies on the bank item being non-null, which holds only while Accounts is not empty.
        // Zip truncates to the shorter Totals.
        var estBankData = _bnkDataLoaderForEstimatedTreasury.GetInitialData(key, codes, onlyHeader);
        // Example: cash-flow totals [50, 60] and bank totals [10, 20] give [60, 80]. With
        // onlyHeader the bank totals are all zero, so only the length can change.
        cfData.Totals = cfData.Totals.Zip(estBankData.Totals,
                                          (cashBal, bankBal) => cashBal + bankBal
                                         )
                          .ToArray();
      }

      return cfData;
    }

    public decimal?[] GetInitialBnkBalance(string key, bool loadFull)
    {
      // One aggregated value under CalculatedBalance. Otherwise one nullable entry per column,
      // null where no statement falls in that period. With no accounts it returns a single zero.
      return _bnkDataLoader.GetInitialBalance(key, loadFull);
    }

    public CashGridDataItem GetInitialBnkData(string key, IReadOnlyList<string> codes, bool onlyHeader)
    {
      // Returns null when there are no accounts. Otherwise the key must be the code of a loaded
      // account, or First throws.
      return _bnkDataLoader.GetInitialData(key, codes, onlyHeader);
    }

    protected override IQueryable<CashGridRawData<CashFlowStatus>> GetFilteredByCodes(
        IQueryable<CashGridRawData<CashFlowStatus>> q
      , IReadOnlyList<string> codes
      )
    {
      // Codes do not narrow the cash-flow rows of this loader, so the query passes through
      // unchanged.
      return q;
    }

    protected override string GetCodesSQLFilter(IReadOnlyList<string> codes, bool includeSysCode = false)
    {
      // Adds no code condition to the cash-flow SQL. This matches the pass-through filter above.
      return string.Empty;
    }
  }

}
