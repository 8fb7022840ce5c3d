/*
 * Supplies the hooks that CashFlowAmountImportCalculator uses to compute an imported cash flow's
 * TrnAmount. The calculated field is TrnAmount, and the existing amount it starts from is Amount.
 * The currencies run from the account master's currency to the transaction currency, and
 * IsOppositeRateValues is true. RejectStringParams gives the labels of the inputs for the
 * rejection text.
 */
namespace BRADEREX.Cash.BL.Setup
{
    using MiroLin.BL;
    using MiroLin.BL.Localization;
    using MiroLin.Tools;
    using MiroLin.Tech.BL;
    using MiroLin.Tech.BL.ExportImport;
    using System.Linq.Expressions;
    using System.Dynamic;
    using GeneralSetup.BL;
    using BRADEREX.Cash.BL.Data;
    using SR = BRADEREX.Cash.BL.SR;

    [DisplayEntityName("CalculateBySystem", typeof(SR))]
    public class CashFlowTransactionAmountImportCalculator :
        CashFlowAmountImportCalculator
    {
        /// <summary>
        /// Four localized labels joined with commas into one string: account, amount, transaction
        /// date and transaction currency.
        /// </summary>
        protected override string RejectStringParams => $"{ SR.Account }, { SR.Amount }, { SR.TrnDate }, { SR.TrnCcy }";

        protected override bool IsOppositeRateValues => true;

        protected override Expression<System.Func<CashFlow, decimal>> CalculatedAmountField =>
            e => e.TrnAmount;

        protected override Expression<System.Func<CashFlow, object>> ExistingAmountField =>
            e => e.Amount;

        /// <summary>
        /// The value returned here is the amount taken from the Amount field named by
        /// ExistingAmountField.
        /// </summary>
        protected override decimal GetExistingAmount(CashFlow cashFlow)
        {
            if (cashFlow == null)
            {
                throw new System.ArgumentNullException(nameof(cashFlow));
            }

            return cashFlow.Amount;
        }

        protected override Currency GetCurrencyFrom(CashFlow cashFlow)
        {
            if (cashFlow == null)
            {
                throw new System.ArgumentNullException(nameof(cashFlow));
            }

            // A missing account or master yields a null currency rather than an exception; only a
            // null cash flow throws.
            return cashFlow.Account?.Master?.Currency;
        }

        protected override Currency GetCurrencyTo(CashFlow cashFlow)
        {
            if (cashFlow == null)
            {
                throw new System.ArgumentNullException(nameof(cashFlow));
            }

            return cashFlow.TrnCurrency;
        }
    }
}
