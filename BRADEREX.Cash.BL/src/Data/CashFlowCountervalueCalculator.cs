/*
 * Binds a CashFlow to the shared countervalue calculation in CountervalueCalculatorBase. Each
 * Get…Impl or Set…Impl reads or writes one CashFlow property, and each …NameImpl returns that
 * property's name as a string. The static SetRateProperties builds a calculator over the flow and
 * runs the base rate setup, so callers never keep an instance. IsCurrencyConversionNeeded decides
 * from the account's quotation-place rules and the two currencies whether any conversion applies.
 */
using BRADEREX.GeneralSetup.BL;
using MiroLin.BL;

namespace BRADEREX.Cash.BL.Data
{
    public class CashFlowCountervalueCalculator : CountervalueCalculatorBase<CashFlow>
    {
        /// <summary>
        /// The calculator holds nothing but Source, so a new instance per call is enough. isDebit
        /// is true when the caller leaves it out.
        /// </summary>
        public static void SetRateProperties(CashFlow source, bool isTransient, System.Collections.Generic.IList<string> dirtyProperties, bool isDebit = true)
        {
            new CashFlowCountervalueCalculator(source).SetRateProperties(isTransient, dirtyProperties, isDebit);
        }

        public CashFlowCountervalueCalculator(CashFlow source)
        {
            this.Source = source;
        }

        protected override AccountBaseCompany GetAccountImpl()
        {
            // No account (a card posted without it) gives none; the cast needs the unproxied account to be an
            // AccountBaseCompany.
            return (AccountBaseCompany)this.Source.Account?.Master.GetUnproxied();
        }

        protected override string GetAccountNameImpl()
        {
            return "Account";
        }

        /// <summary>
        /// Amount serves as the countervalue and TrnAmount as the transaction amount;
        /// SetCountervalueAmountImpl and SetTrnAmountImpl write back to these same two properties.
        /// </summary>
        protected override decimal GetCountervalueAmountImpl()
        {
            return this.Source.Amount;
        }

        protected override string GetCountervalueAmountNameImpl()
        {
            return "Amount";
        }

        protected override QuotationPlace GetQuotationPlaceImpl()
        {
            return this.Source.QuotationPlace;
        }

        protected override string GetQuotationPlaceNameImpl()
        {
            return "QuotationPlace";
        }

        protected override System.DateTime? GetRateDateImpl()
        {
            return this.Source.RateDate;
        }

        protected override string GetRateDateNameImpl()
        {
            return "RateDate";
        }

        protected override decimal GetTrnAmountImpl()
        {
            return this.Source.TrnAmount;
        }

        protected override void SetTrnAmountImpl(decimal value)
        {
            this.Source.TrnAmount = value;
        }

        protected override string GetTrnAmountNameImpl()
        {
            return "TrnAmount";
        }

        protected override Currency GetTrnCcyImpl()
        {
            return this.Source.TrnCurrency;
        }

        protected override string GetTrnCcyNameImpl()
        {
            return "TrnCurrency";
        }

        protected override System.DateTime GetTrnDateImpl()
        {
            return this.Source.TrnDate;
        }

        protected override string GetTrnDateNameImpl()
        {
            return "TrnDate";
        }

        protected override void SetCountervalueAmountImpl(decimal value)
        {
            this.Source.Amount = value;
        }

        protected override void SetQuotationPlaceImpl(QuotationPlace value)
        {
            this.Source.QuotationPlace = value;
        }

        protected override void SetRateDateImpl(System.DateTime? value)
        {
            this.Source.RateDate = value;
        }

        protected override bool IsCurrencyConversionNeeded()
        {
            // Without an account no rule lookup is made and the default quotation place stays
            // null.
            QuotationPlace defaultQuotationPlace = this.Account == null ? null : IocContainer.Get<IQuotationPlaceIdentificationRuleRepository>().GetQuotationPlaceFromRules(this.Account)?.QuotationPlace;

            // Both conditions must hold. An account in one currency, a transaction currency with
            // another id and a matching rule give true. Equal ids, or no rule match, give false.
            // If both currencies are null, the null ids compare equal and the result is false.
            return defaultQuotationPlace != null && this.Account?.Currency?.Id != this.TrnCcy?.Id;
        }
    }
}
