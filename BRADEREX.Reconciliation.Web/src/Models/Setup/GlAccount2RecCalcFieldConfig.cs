/*
 * Defines ten calculated columns for grid views of GlAccount2Rec rows: balance amounts, text
 * summaries of balances, and the same amounts converted into one currency. Each column names the
 * entity properties it reads, and its value function looks those values up in a
 * GlAccount2RecCalcFieldData object that a pre-fill action has filled in bulk beforehand. The
 * pre-fill actions wrap repository calls in ExecOncePerFlag with a DataFillTypes flag, and columns
 * that need the same data pass the same flag. Columns keyed by entity.Id read general-ledger
 * balances, and the theoretical columns key by entity.Account.Id and read theoretical balances. A
 * non-empty "BalanceDate" entity parameter sets the cutoff date for both loads.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using BRADEREX.GeneralSetup.BL;
using BRADEREX.Reconciliation.BL.Data;
using BRADEREX.Reconciliation.BL.Modularity;
using BRADEREX.Reconciliation.BL.Setup;
using MiroLin.BL;
using MiroLin.BL.SlidingDate;
using MiroLin.Tech.BL.BalanceEngine;
using MiroLin.Tech.BL.CalcFields;
using MiroLin.Tech.BL.EntityProjectionSettings;
using MiroLin.Tools;
using Newtonsoft.Json.Linq;

namespace BRADEREX.Reconciliation.Web.Models.Setup
{
  public class GlAccount2RecCalcFieldConfig : BaseCalcFieldsConfig<GlAccount2Rec, long, GlAccount2RecCalcFieldData>
  {
    /// <summary>
    /// Resolved once per instance from the container; it supplies the direction symbols used both
    /// in the text columns and in the display settings.
    /// </summary>
    private readonly IReconciliationDirectionConverter _converter = IocContainer.Get<IReconciliationDirectionConverter>();

    public IEntityViewColumnConfig BalanceStr { get; private set; }
    public IEntityViewColumnConfig TheoreticalBalanceStr { get; private set; }
    public IEntityViewColumnConfig CurrentBalance { get; private set; }
    public IEntityViewColumnConfig CurrentBalanceInSingleCurrency { get; private set; }
    public IEntityViewColumnConfig ReconciledBalance { get; private set; }
    public IEntityViewColumnConfig ReconciledBalanceInSingleCurrency { get; private set; }
    public IEntityViewColumnConfig NonReconciledBalance { get; private set; }
    public IEntityViewColumnConfig NonReconciledBalanceInSingleCurrency { get; private set; }
    public IEntityViewColumnConfig TheoreticalBalance { get; private set; }
    public IEntityViewColumnConfig TheoreticalBalanceInSingleCurrency { get; private set; }

    private IEnumerable<IEntityViewColumnConfig> _allConfigs;

    /// <summary>
    /// Built on first access and then reused; it is filled correctly only because the constructor
    /// has already assigned every column property through InitFields.
    /// </summary>
    public override IEnumerable<IEntityViewColumnConfig> AllConfigs => _allConfigs ??= new List<IEntityViewColumnConfig>
    {
      BalanceStr, TheoreticalBalanceStr, CurrentBalance, CurrentBalanceInSingleCurrency,
      ReconciledBalance, ReconciledBalanceInSingleCurrency, NonReconciledBalance, NonReconciledBalanceInSingleCurrency,
      TheoreticalBalance, TheoreticalBalanceInSingleCurrency
    };

    /// <summary>
    /// Cache for GetCustomDisplaySettingsForCalcProperties; once built, later calls return this
    /// same dictionary.
    /// </summary>
    private IDictionary<PropertyPathInfo, EntityViewColumnCustomDisplaySettings> _customCssForCalcProperties;

    public GlAccount2RecCalcFieldConfig()
    {
      // Must run in the constructor, because AllConfigs and the display settings read the column
      // properties and would otherwise capture nulls.
      InitFields();
    }

    /// <summary>
    /// Pre-fill for the columns keyed by entity.Id: every column that uses it lists Id as its first
    /// sub-property, so t[0] of each row is the id, and one repository call loads balances for all
    /// rows.
    /// </summary>
    private void FillLastBalances(GlAccount2RecCalcFieldData data, IEnumerable<object[]> fieldValues, IDictionary<string, string> entityParams)
    {
      ExecOncePerFlag((int)DataFillTypes.LastBalances, data, () =>
      {
        var ids = fieldValues.Select(t => t[0]);
        // Without a usable BalanceDate parameter, DateTime.MaxValue is passed as the cutoff date.
        var balanceLastDate = DateTime.MaxValue;
        if (entityParams.ContainsKey("BalanceDate") && !string.IsNullOrEmpty(entityParams["BalanceDate"]))
        {
          balanceLastDate = SlidingDateCalculator.CalculateDate(entityParams["BalanceDate"]);
        }

        // Results are keyed by AccId so the value functions can look rows up by entity.Id;
        // ToDictionary throws if two results share an AccId.
        var balances = IocContainer.Get<IAccountBalanceGlRepository>().GetBalancesByDate(ids.Cast<long>(), balanceLastDate, true, true).ToDictionary(t => t.AccId, t => t);

        data.BalancesForDateOrLast = balances;
      });
    }

    /// <summary>
    /// Pre-fill for the theoretical columns, whose first sub-property is Account.Id and can be
    /// null, so the ids are de-duplicated and nulls are dropped before the repository call.
    /// </summary>
    private void FillTheoreticalBalances(GlAccount2RecCalcFieldData data, IEnumerable<object[]> fieldValues, IDictionary<string, string> entityParams)
    {
      ExecOncePerFlag((int)DataFillTypes.TheoreticalBalances, data, () =>
      {
        var ids = fieldValues.Select(t => t[0]).Distinct().Where(t => t != null);

        // Same BalanceDate handling as FillLastBalances; an empty or missing value leaves
        // DateTime.MaxValue as the cutoff.
        var balanceLastDate = DateTime.MaxValue;
        if (entityParams.ContainsKey("BalanceDate") && !string.IsNullOrEmpty(entityParams["BalanceDate"]))
        {
          balanceLastDate = SlidingDateCalculator.CalculateDate(entityParams["BalanceDate"]);
        }

        // получаем все остатки которые нас инетресую на данный момент
        var balances = IocContainer.Get<IAccountBalanceRepository>().GetTheoreticalBalancesForDate(ids.Cast<long>(), balanceLastDate, false, true).ToDictionary(t => t.AccId, t => t);

        data.TheorBalancesForDateOrLast = balances;
      });
    }

    /// <summary>
    /// Maps each of the eight numeric columns to amount-with-direction display settings; the two
    /// text columns are left out because they already put direction symbols into their own strings.
    /// </summary>
    public override IDictionary<PropertyPathInfo, EntityViewColumnCustomDisplaySettings> GetCustomDisplaySettingsForCalcProperties()
    {
      // The symbols are read on every call, but only the values from the first call end up in the
      // cached dictionary.
      var symbolIncome = _converter.GetDirectionIncomeSymbol();
      var symbolExpense = _converter.GetDirectionExpenseSymbol();

      return _customCssForCalcProperties ??= new Dictionary<PropertyPathInfo, EntityViewColumnCustomDisplaySettings>
      {
        {CurrentBalance.Column.GetPropertyPathInfo(), EntityViewColumnCustomDisplaySettingsHelper.AmountWithDirectionCustomSettings(symbolIncome, symbolExpense)},
        {
          CurrentBalanceInSingleCurrency.Column.GetPropertyPathInfo(),
          EntityViewColumnCustomDisplaySettingsHelper.AmountWithDirectionCustomSettings(symbolIncome, symbolExpense)
        },
        {ReconciledBalance.Column.GetPropertyPathInfo(), EntityViewColumnCustomDisplaySettingsHelper.AmountWithDirectionCustomSettings(symbolIncome, symbolExpense)},
        {
          ReconciledBalanceInSingleCurrency.Column.GetPropertyPathInfo(),
          EntityViewColumnCustomDisplaySettingsHelper.AmountWithDirectionCustomSettings(symbolIncome, symbolExpense)
        },
        {NonReconciledBalance.Column.GetPropertyPathInfo(), EntityViewColumnCustomDisplaySettingsHelper.AmountWithDirectionCustomSettings(symbolIncome, symbolExpense)},
        {
          NonReconciledBalanceInSingleCurrency.Column.GetPropertyPathInfo(),
          EntityViewColumnCustomDisplaySettingsHelper.AmountWithDirectionCustomSettings(symbolIncome, symbolExpense)
        },
        {TheoreticalBalance.Column.GetPropertyPathInfo(), EntityViewColumnCustomDisplaySettingsHelper.AmountWithDirectionCustomSettings(symbolIncome, symbolExpense)},
        {
          TheoreticalBalanceInSingleCurrency.Column.GetPropertyPathInfo(),
          EntityViewColumnCustomDisplaySettingsHelper.AmountWithDirectionCustomSettings(symbolIncome, symbolExpense)
        },
      };
    }

    private void InitFields()
    {
      // Builds text such as "Cur: 10; NR: 4; R: 6" (with direction symbols from the converter);
      // when the balance is not Inited, SR.BalNotInitialized and a space come first through
      // placeholder {3}.
      BalanceStr = CalculatedColumnConfig<GlAccount2Rec, long, GlAccount2RecCalcFieldData>
        .Create(new[] {
          new SubPropertyConfig<GlAccount2Rec>(entity => entity.Id)
        }, (p, data) =>
        {
          var id = (long)p[0];
          // An id missing from the loaded dictionary gets a fresh BalanceResult instead of
          // throwing, so a row with no stored balance still renders.
          var balance = data.BalancesForDateOrLast.GetValueOrDefault(id, new BalanceResult());

          return EntityViewParameters.GetJsonValue(string.Format(Cult.Inv(), "{3}Cur: {0}; NR: {1}; R: {2}", 
            _converter.GetAmountWithDirectionSymbol(balance.CurrentBalance),
            _converter.GetAmountWithDirectionSymbol(balance.NonReconciledBalance),
            _converter.GetAmountWithDirectionSymbol(balance.ReconciledBalance),
            balance.Inited ? string.Empty : SR.BalNotInitialized + " "), p[0]);
        }, nameof(BalanceStr), SR.Balance, typeof(string)).SetPreFillAction(FillLastBalances);

      // The plain amount columns share FillLastBalances, so showing several of them together loads
      // balances through the same flag.
      CurrentBalance = CalculatedColumnConfig<GlAccount2Rec, long, GlAccount2RecCalcFieldData>
        .Create(new[] {
          new SubPropertyConfig<GlAccount2Rec>(entity => entity.Id)
        }, (p, data) =>
        {
          var id = (long)p[0];
          return data.BalancesForDateOrLast.GetValueOrDefault(id, new BalanceResult()).CurrentBalance;
        }, nameof(CurrentBalance), SR.CurrentBalance, typeof(decimal))
        .SetPreFillAction(FillLastBalances);

      // The second sub-property, Master.Currency.Id, is passed as a string to choose the rate for
      // converting the current balance into the single currency.
      CurrentBalanceInSingleCurrency = CalculatedColumnConfig<GlAccount2Rec, long, GlAccount2RecCalcFieldData>
        .Create(new[] {
          new SubPropertyConfig<GlAccount2Rec>(entity => entity.Id),
          new SubPropertyConfig<GlAccount2Rec>(entity => entity.Master.Currency.Id)
        }, (p, data) =>
        {
          var id = (long)p[0];
          var balance = data.BalancesForDateOrLast.GetValueOrDefault(id, new BalanceResult());
          return CurrencyRateCalcFieldHelper.GetAvgAmountInOneCurrencyFromPreparedData(data.Rates, p[1].ToString(), balance.CurrentBalance);

        }, nameof(CurrentBalanceInSingleCurrency), SR.CurrentBalanceInSingleCurrency, typeof(decimal))
        .SetPreFillAction((d, f, e) =>
        {
          // The data object must implement ICalcFieldDataWithRates or the cast throws; the 1
          // passed here is the position at which Currency.Id sits in this column's sub-properties.
          CurrencyRateCalcFieldHelper.FillRatesBase((ICalcFieldDataWithRates)d, f, e, 1,
            DataFillTypes.Rates);
          FillLastBalances(d, f, e);
        });

      ReconciledBalance = CalculatedColumnConfig<GlAccount2Rec, long, GlAccount2RecCalcFieldData>
        .Create(new[] {
          new SubPropertyConfig<GlAccount2Rec>(entity => entity.Id)
        }, (p, data) =>
        {
          var id = (long)p[0];
          return data.BalancesForDateOrLast.GetValueOrDefault(id, new BalanceResult()).ReconciledBalance;
        }, nameof(ReconciledBalance), SR.ReconciledBalance, typeof(decimal))
        .SetPreFillAction(FillLastBalances);

      // Same pattern as CurrentBalanceInSingleCurrency, but it converts the reconciled balance.
      ReconciledBalanceInSingleCurrency = CalculatedColumnConfig<GlAccount2Rec, long, GlAccount2RecCalcFieldData>
        .Create(new[] {
          new SubPropertyConfig<GlAccount2Rec>(entity => entity.Id),
          new SubPropertyConfig<GlAccount2Rec>(entity => entity.Master.Currency.Id)
        }, (p, data) =>
        {
          var id = (long)p[0];
          var balance = data.BalancesForDateOrLast.GetValueOrDefault(id, new BalanceResult());
          return CurrencyRateCalcFieldHelper.GetAvgAmountInOneCurrencyFromPreparedData(data.Rates, p[1].ToString(), balance.ReconciledBalance);

        }, nameof(ReconciledBalanceInSingleCurrency), SR.ReconciledBalanceInSingleCurrency, typeof(decimal))
        .SetPreFillAction((d, f, e) =>
        {
          CurrencyRateCalcFieldHelper.FillRatesBase((ICalcFieldDataWithRates)d, f, e, 1,
            DataFillTypes.Rates);
          FillLastBalances(d, f, e);
        });

      NonReconciledBalance = CalculatedColumnConfig<GlAccount2Rec, long, GlAccount2RecCalcFieldData>
        .Create(new[] {
          new SubPropertyConfig<GlAccount2Rec>(entity => entity.Id)
        }, (p, data) =>
        {
          var id = (long)p[0];
          return data.BalancesForDateOrLast.GetValueOrDefault(id, new BalanceResult()).NonReconciledBalance;
        }, nameof(NonReconciledBalance), SR.NonReconciledBalance, typeof(decimal))
        .SetPreFillAction(FillLastBalances);

      // Same pattern again, converting the non-reconciled balance.
      NonReconciledBalanceInSingleCurrency = CalculatedColumnConfig<GlAccount2Rec, long, GlAccount2RecCalcFieldData>
        .Create(new[] {
          new SubPropertyConfig<GlAccount2Rec>(entity => entity.Id),
          new SubPropertyConfig<GlAccount2Rec>(entity => entity.Master.Currency.Id)
        }, (p, data) =>
        {
          var id = (long)p[0];
          var balance = data.BalancesForDateOrLast.GetValueOrDefault(id, new BalanceResult());
          return CurrencyRateCalcFieldHelper.GetAvgAmountInOneCurrencyFromPreparedData(data.Rates, p[1].ToString(), balance.NonReconciledBalance);

        }, nameof(NonReconciledBalanceInSingleCurrency), SR.NonReconciledBalanceInSingleCurrency, typeof(decimal))
        .SetPreFillAction((d, f, e) =>
        {
          CurrencyRateCalcFieldHelper.FillRatesBase((ICalcFieldDataWithRates)d, f, e, 1,
            DataFillTypes.Rates);
          FillLastBalances(d, f, e);
        });

      // Keyed by Account.Id rather than Id, so it reads TheorBalancesForDateOrLast, which
      // FillTheoreticalBalances fills.
      TheoreticalBalance = CalculatedColumnConfig<GlAccount2Rec, long, GlAccount2RecCalcFieldData>
        .Create(new[] {
          new SubPropertyConfig<GlAccount2Rec>(entity => entity.Account.Id)
        }, (p, data) =>
        {
          // A null Account.Id becomes key 0; FillTheoreticalBalances never queries null ids, so
          // such a row falls back to a default TheoreticalBalanceResult unless an account with id
          // 0 was loaded.
          var id = (long?)p[0] ?? 0;
          return data.TheorBalancesForDateOrLast.GetValueOrDefault(id, new TheoreticalBalanceResult()).GLBalance;
        }, nameof(TheoreticalBalance), SR.TheoreticalBalance, typeof(decimal))
        .SetPreFillAction(FillTheoreticalBalances);

      TheoreticalBalanceStr = CalculatedColumnConfig<GlAccount2Rec, long, GlAccount2RecCalcFieldData>
        .Create(new[] {
          new SubPropertyConfig<GlAccount2Rec>(entity => entity.Account.Id)
        }, (p, data) =>
        {
          var id = (long?)p[0] ?? 0;
          var balance = data.TheorBalancesForDateOrLast.GetValueOrDefault(id, new TheoreticalBalanceResult());

          // Returns "NA" when the balance is not Acceptable; otherwise the format prints GL ({1})
          // before B ({0}), for example "GL: 5; B: 7;", with the not-initialized prefix in {2}.
          return EntityViewParameters.GetJsonValue(!balance.Acceptable ? "NA" :
            string.Format(Cult.Inv(), "{2}GL: {1}; B: {0};",
            _converter.GetAmountWithDirectionSymbol(balance.BankBalance),
            _converter.GetAmountWithDirectionSymbol(balance.GLBalance),
            balance.Inited ? string.Empty : SR.BalNotInitialized+" "), p[0]);
        }, nameof(TheoreticalBalanceStr), SR.TheorBalance, typeof(string))
        .SetPreFillAction(FillTheoreticalBalances);

      TheoreticalBalanceInSingleCurrency = CalculatedColumnConfig<GlAccount2Rec, long, GlAccount2RecCalcFieldData>
        .Create(new[] {
          new SubPropertyConfig<GlAccount2Rec>(entity => entity.Account.Id),
          new SubPropertyConfig<GlAccount2Rec>(entity => entity.Master.Currency.Id)
        }, (p, data) =>
        {
          // Same null-to-0 mapping as TheoreticalBalance, and the GL part of the theoretical
          // balance is converted using the master currency rate.
          var id = (long?)p[0] ?? 0;
          var balance = data.TheorBalancesForDateOrLast.GetValueOrDefault(id, new TheoreticalBalanceResult());
          return CurrencyRateCalcFieldHelper.GetAvgAmountInOneCurrencyFromPreparedData(data.Rates, p[1].ToString(), balance.GLBalance);
        }, nameof(TheoreticalBalanceInSingleCurrency), SR.TheoreticalBalanceInSingleCurrency, typeof(decimal))
        .SetPreFillAction((d, f, e) =>
        {
          // Rates are loaded under their own flag, then theoretical balances rather than last
          // balances, matching the Account.Id key used above.
          CurrencyRateCalcFieldHelper.FillRatesBase((ICalcFieldDataWithRates)d, f, e, 1,
            DataFillTypes.Rates);
          FillTheoreticalBalances(d, f, e);
        });
    }

    /// <summary>
    /// Each member is a separate bit (1, 2, 4, 8), so ExecOncePerFlag receives a distinct flag for
    /// each kind of data it loads.
    /// </summary>
    [System.Flags]
    protected enum DataFillTypes
    {
      Rates               = 1 << 0,
      TodayBalances       = 1 << 1,
      LastBalances        = 1 << 2,
      TheoreticalBalances = 1 << 3
    }
  }
}
