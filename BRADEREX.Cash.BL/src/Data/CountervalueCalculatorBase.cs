using System;
using System.Collections.Generic;
using BRADEREX.GeneralSetup.BL;
using MiroLin.BL;

namespace BRADEREX.Cash.BL.Data
{
    /// <summary>
    /// Fills the rate fields of an entity with a transaction amount in a transaction currency and a countervalue in the
    /// account currency: the quotation place (from the account's rules), the rate date (the transaction date) and the
    /// countervalue (transaction amount times the rate of the day, rounded to the account currency's decimals).
    /// Each getter is paired with the name of the property it reads, as the dirty-property list names it.
    /// </summary>
    public abstract class CountervalueCalculatorBase<T> where T : class
    {
        protected T Source { get; set; }

        protected AccountBaseCompany Account => GetAccountImpl();
        protected Currency TrnCcy => GetTrnCcyImpl();

        protected abstract AccountBaseCompany GetAccountImpl();
        protected abstract string GetAccountNameImpl();
        protected abstract decimal GetCountervalueAmountImpl();
        protected abstract string GetCountervalueAmountNameImpl();
        protected abstract void SetCountervalueAmountImpl(decimal value);
        protected abstract QuotationPlace GetQuotationPlaceImpl();
        protected abstract string GetQuotationPlaceNameImpl();
        protected abstract void SetQuotationPlaceImpl(QuotationPlace value);
        protected abstract DateTime? GetRateDateImpl();
        protected abstract string GetRateDateNameImpl();
        protected abstract void SetRateDateImpl(DateTime? value);
        protected abstract decimal GetTrnAmountImpl();
        protected abstract string GetTrnAmountNameImpl();
        protected abstract Currency GetTrnCcyImpl();
        protected abstract string GetTrnCcyNameImpl();
        protected abstract DateTime GetTrnDateImpl();
        protected abstract string GetTrnDateNameImpl();
        protected abstract bool IsCurrencyConversionNeeded();

        /// <summary>Entities whose transaction amount follows an entered countervalue override this.</summary>
        protected virtual void SetTrnAmountImpl(decimal value)
        {
        }

        public void SetRateProperties(bool isTransient, IList<string> dirtyProperties, bool isDebit = true)
        {
            var dirty = dirtyProperties ?? Array.Empty<string>();
            bool IsDirty(string name) => isTransient || dirty.Contains(name);
            // A new entity's countervalue counts as entered when it holds one (the card's default is none).
            var cntrvEntered = isTransient ? GetCountervalueAmountImpl() != 0 : dirty.Contains(GetCountervalueAmountNameImpl());
            var trnChanged = IsDirty(GetTrnAmountNameImpl()) || IsDirty(GetTrnCcyNameImpl()) || IsDirty(GetAccountNameImpl());

            if (!IsCurrencyConversionNeeded())
            {
                // Same currency (or no rate to apply): the two amounts are one.
                if (Account != null && TrnCcy != null && Account.Currency?.Id != TrnCcy.Id)
                    return;
                if (cntrvEntered && !trnChanged)
                    SetTrnAmountImpl(GetCountervalueAmountImpl());
                else if (trnChanged)
                    SetCountervalueAmountImpl(GetTrnAmountImpl());
                ApplyRate(1m, false);
                return;
            }

            if (GetQuotationPlaceImpl() == null && Account != null)
                SetQuotationPlaceImpl(IocContainer.Get<IQuotationPlaceIdentificationRuleRepository>().GetQuotationPlaceFromRules(Account)?.QuotationPlace);
            if (GetRateDateImpl() == null || (IsDirty(GetTrnDateNameImpl()) && !dirty.Contains(GetRateDateNameImpl())))
                SetRateDateImpl(GetTrnDateImpl());

            if (!trnChanged && !IsDirty(GetQuotationPlaceNameImpl()) && !IsDirty(GetRateDateNameImpl()) && !IsDirty(GetTrnDateNameImpl()) && !cntrvEntered
                && !IsRateDirty(dirty))
                return;
            if (Account == null || TrnCcy == null || Account.Currency == null)
                return;

            if (cntrvEntered && (isTransient || !trnChanged))
            {
                ApplyRate(GetTrnAmountImpl() == 0 ? 0 : GetCountervalueAmountImpl() / GetTrnAmountImpl(), true);
                return;
            }

            var rate = GetRateToApply(dirty) ?? CurrencyRateQuoteHelper.GetRate(Account, TrnCcy, Account.Currency,
                isDebit ? RateDirection.Debit : RateDirection.Credit, GetRateDateImpl() ?? GetTrnDateImpl(), GetQuotationPlaceImpl(), false);
            SetCountervalueAmountImpl(Math.Round(GetTrnAmountImpl() * rate, Account.Currency.DecimalsNumber, MidpointRounding.AwayFromZero));
            ApplyRate(rate, false);
        }

        /// <summary>A rate entered by hand, where the entity keeps one.</summary>
        protected virtual decimal? GetRateToApply(IList<string> dirtyProperties) => null;

        protected virtual bool IsRateDirty(IList<string> dirtyProperties) => false;

        /// <summary>Keeps the rate the countervalue was computed with, where the entity has a field for it.</summary>
        protected virtual void ApplyRate(decimal rate, bool fromCountervalue)
        {
        }
    }

    /// <summary>Countervalue calculation that keeps the applied rate: a rate entered by hand is used as it is, an entered countervalue gives the rate.</summary>
    public abstract class CountervalueCalculatorWithAppliedRateBase<T> : CountervalueCalculatorBase<T> where T : class
    {
        protected abstract decimal GetAppliedRateImpl();
        protected abstract string GetAppliedRateNameImpl();
        protected abstract void SetAppliedRateImpl(decimal value);

        protected override bool IsRateDirty(IList<string> dirtyProperties) => dirtyProperties.Contains(GetAppliedRateNameImpl());

        protected override decimal? GetRateToApply(IList<string> dirtyProperties) =>
            dirtyProperties.Contains(GetAppliedRateNameImpl()) ? GetAppliedRateImpl() : (decimal?)null;

        protected override void ApplyRate(decimal rate, bool fromCountervalue) => SetAppliedRateImpl(rate);
    }
}
