/*
 * Defines eight decimal grid columns over Account2Cash rows, each computed per row from balance
 * lists held in a shared Account2CashCalcFieldData. Before any value is read, a column's pre-fill
 * action loads the balance lists it needs. The single-currency columns also load rates in that
 * step. ExecOncePerFlag with a DataFillTypes flag keeps a list from being fetched again when
 * several columns need it. The per-row functions then look up the row's Id in those lists, and a
 * missing list or account gives zero.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using BRADEREX.Cash.BL.Data;
using BRADEREX.Cash.BL.Setup;
using BRADEREX.GeneralSetup.BL;
using MiroLin.BL;
using MiroLin.BL.SlidingDate;
using MiroLin.Tech.BL.BalanceEngine;
using MiroLin.Tech.BL.CalcFields;

namespace BRADEREX.Cash.Web.Models.Setup
{
    /// <summary>
    /// Balance columns of the Account2Cash grids: bank (bank transactions) and cash (cash flows) balances by transaction
    /// and value date at the view's BalanceDate (latest when not set), their discrepancy, and amounts in the view's Currency.
    /// </summary>
    public class Account2CashCalcFieldConfig : BaseCalcFieldsConfig<Account2Cash, long, Account2CashCalcFieldData>
    {
        /// <summary>
        /// Each load has its own bit: Rates goes to the rate helper, and the four balance flags go
        /// to ExecOncePerFlag in FillBalances.
        /// </summary>
        [Flags]
        protected enum DataFillTypes { Rates = 1 << 0, BankByTrn = 1 << 1, BankByVal = 1 << 2, CashByTrn = 1 << 3, CashByVal = 1 << 4 }

        public IEntityViewColumnConfig BankBalanceByTransactionDate { get; }
        public IEntityViewColumnConfig BankBalanceByValueDate { get; }
        public IEntityViewColumnConfig CashBalanceByTransactionDate { get; }
        public IEntityViewColumnConfig CashBalanceByValueDate { get; }
        public IEntityViewColumnConfig DiscrepancyForTransactionDate { get; }
        public IEntityViewColumnConfig DiscrepancyForValueDate { get; }
        public IEntityViewColumnConfig BankBalanceByValueDateInSingleCurrency { get; }
        public IEntityViewColumnConfig CashBalanceByValueDateInSingleCurrency { get; }

        public override IEnumerable<IEntityViewColumnConfig> AllConfigs => new[] { BankBalanceByTransactionDate, BankBalanceByValueDate,
            CashBalanceByTransactionDate, CashBalanceByValueDate, DiscrepancyForTransactionDate, DiscrepancyForValueDate,
            BankBalanceByValueDateInSingleCurrency, CashBalanceByValueDateInSingleCurrency };

        public Account2CashCalcFieldConfig()
        {
            // After the caption come cash (false reads bank balances), byTrnDate, and the list the
            // value is read from; FillBalances uses the cash/byTrnDate pair to pick which list it
            // fills, so the pair must match that list.
            BankBalanceByTransactionDate = Column("BankBalanceByTransactionDate", SR.BalanceByDateBnkT, false, true, d => d.BankBalancesByTrnDate);
            BankBalanceByValueDate = Column("BankBalanceByValueDate", SR.BalanceByDateBnkV, false, false, d => d.BankBalancesByValueDate);
            CashBalanceByTransactionDate = Column("CashBalanceByTransactionDate", SR.BalanceByDateCashT, true, true, d => d.CashBalancesByTrnDate);
            CashBalanceByValueDate = Column("CashBalanceByValueDate", SR.BalanceByDateCashV, true, false, d => d.CashBalancesByValueDate);
            // Single-currency columns convert the value-date lists, so they share one load with
            // the plain value-date columns.
            BankBalanceByValueDateInSingleCurrency = Column("BankBalanceByValueDateInSingleCurrency", SR.BankBalanceByValueDateInSingleCurrency, false, false, d => d.BankBalancesByValueDate, true);
            CashBalanceByValueDateInSingleCurrency = Column("CashBalanceByValueDateInSingleCurrency", SR.CashBalanceByValueDateInSingleCurrency, true, false, d => d.CashBalancesByValueDate, true);
            DiscrepancyForTransactionDate = Discrepancy("DiscrepancyForTransactionDate", SR.DiscrByTrnDate, true);
            DiscrepancyForValueDate = Discrepancy("DiscrepancyForValueDate", SR.DiscrByValDate, false);
        }

        /// <summary>
        /// Returns the first entry whose AccId matches, or 0 when the list is null or has no such
        /// entry.
        /// </summary>
        private static decimal Balance(IEnumerable<BalanceResult> balances, long id) => balances?.FirstOrDefault(b => b.AccId == id)?.CurrentBalance ?? 0m;

        /// <summary>
        /// Each row supplies [Id, master currency id]; p[0] is cast to long and p[1] to string, so
        /// these sub-properties must keep this order. With inSingleCurrency the balance is
        /// converted from the row's currency using data.Rates.
        /// </summary>
        private IEntityViewColumnConfig Column(string name, string caption, bool cash, bool byTrnDate, Func<Account2CashCalcFieldData, IEnumerable<BalanceResult>> balances, bool inSingleCurrency = false) =>
            CalculatedColumnConfig<Account2Cash, long, Account2CashCalcFieldData>.Create(
                new[] { new SubPropertyConfig<Account2Cash>(e => e.Id), new SubPropertyConfig<Account2Cash>(e => e.Master.Currency.Id) },
                (p, data) => inSingleCurrency
                    ? CurrencyRateCalcFieldHelper.GetAvgAmountInOneCurrencyFromPreparedData(data.Rates, (string)p[1], Balance(balances(data), (long)p[0]))
                    : Balance(balances(data), (long)p[0]),
                name, caption, typeof(decimal)).SetPreFillAction((d, f, e) =>
                {
                    // Rates are loaded only for converted columns, with the source currency read
                    // from sub-property index 1.
                    if (inSingleCurrency)
                        CurrencyRateCalcFieldHelper.FillRatesBase(d, f, e, sourceCurrencyIndex: 1, mFlag: DataFillTypes.Rates);
                    FillBalances(d, f, e, cash, byTrnDate);
                });

        private IEntityViewColumnConfig Discrepancy(string name, string caption, bool byTrnDate) =>
            CalculatedColumnConfig<Account2Cash, long, Account2CashCalcFieldData>.Create(
                new[] { new SubPropertyConfig<Account2Cash>(e => e.Id) },
                (p, data) => Balance(byTrnDate ? data.BankBalancesByTrnDate : data.BankBalancesByValueDate, (long)p[0])
                    - Balance(byTrnDate ? data.CashBalancesByTrnDate : data.CashBalancesByValueDate, (long)p[0]),
                name, caption, typeof(decimal)).SetPreFillAction((d, f, e) =>
                {
                    // Both the bank and the cash list are needed because the value subtracts one
                    // from the other, so a discrepancy column shown alone still triggers both
                    // loads.
                    FillBalances(d, f, e, false, byTrnDate);
                    FillBalances(d, f, e, true, byTrnDate);
                });

        private static void FillBalances(Account2CashCalcFieldData data, IEnumerable<object[]> fieldValues, IDictionary<string, string> entityParams, bool cash, bool byTrnDate)
        {
            // For example, cash=true and byTrnDate=false gives CashByVal.
            var flag = cash ? (byTrnDate ? DataFillTypes.CashByTrn : DataFillTypes.CashByVal) : (byTrnDate ? DataFillTypes.BankByTrn : DataFillTypes.BankByVal);
            ExecOncePerFlag(flag, data, () =>
            {
                // Takes the Id (sub-property 0) of every row, so balances for all listed accounts
                // come from one repository call.
                var ids = fieldValues.Select(t => (long)t[0]).ToList();
                // No BalanceDate asks for the latest balances.
                var date = entityParams.TryGetValue("BalanceDate", out var d) && !string.IsNullOrEmpty(d) ? SlidingDateCalculator.CalculateDate(d) : DateTime.MaxValue;
                // Cash balances come from the cash flow balance repository and bank ones from the
                // bank balance repository; byTrnDate selects the date kind.
                var res = cash ? IocContainer.Get<IAccountCfBalanceRepository>().GetBalancesByDate(ids, date, byTrnDate)
                    : IocContainer.Get<IAccountBnkBalanceRepository>().GetBalancesByDate(ids, date, byTrnDate);
                // The result goes into the list that the per-row value functions read for this
                // flag.
                if (cash && byTrnDate) data.CashBalancesByTrnDate = res;
                else if (cash) data.CashBalancesByValueDate = res;
                else if (byTrnDate) data.BankBalancesByTrnDate = res;
                else data.BankBalancesByValueDate = res;
            });
        }
    }
}
