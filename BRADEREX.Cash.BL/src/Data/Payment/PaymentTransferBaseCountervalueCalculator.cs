/*
 * Adapts a payment transfer to the applied-rate countervalue calculator base. Each Get...Impl
 * reads one value from the source's properties or its debit participant. The matching ...NameImpl
 * returns that value's dotted property path. The Set...Impl methods write the calculated rate,
 * countervalue amount, quotation place and rate date back onto the source. The source is fixed at
 * construction and every accessor reads it directly, so the calculator sees later edits to the
 * transfer.
 */
using BRADEREX.Cash.BL.Setup;
using BRADEREX.GeneralSetup.BL;
using MiroLin.BL;
using System;

namespace BRADEREX.Cash.BL.Data.Payment
{
    internal class PaymentTransferBaseCountervalueCalculator<T, TParticipants, TProperties, TAcc, TCreditAcc, TCreditAccIdentifier> :
        CountervalueCalculatorWithAppliedRateBase<T>
        where T : PaymentTransferBase<TParticipants, TProperties>
        where TParticipants : PaymentTransferBaseParticipants, IParticapants<TAcc, TCreditAcc, TCreditAccIdentifier>, new()
        where TProperties : PaymentTransferBaseProperties, new()
        where TAcc : AccountBase
        where TCreditAcc : EntityExtender<TAcc, long>
    {
        protected const string PROPERTIES = "Properties.";
        protected const string PARTICIPANTS = "Participants.";

        public PaymentTransferBaseCountervalueCalculator(T source)
        {
            Source = source;
        }

        protected override AccountBaseCompany GetAccountImpl()
        {
            Account2Cash accToDb = Source.Participants.AccToDb;

            // Returns null when there is no debit account. Otherwise the master is unproxied and
            // cast, so it must be an AccountBaseCompany or the cast throws.
            return accToDb != null ? (AccountBaseCompany)accToDb.Master?.GetUnproxied() : null;
        }

        protected override string GetAccountNameImpl()
        {
            return PARTICIPANTS + "AccToDb";
        }

        protected override decimal GetAppliedRateImpl()
        {
            return Source.Properties.AppliedRate;
        }

        protected override string GetAppliedRateNameImpl()
        {
            return PROPERTIES + "AppliedRate";
        }

        protected override decimal GetCountervalueAmountImpl()
        {
            return Source.Properties.CntrvAmount;
        }

        protected override string GetCountervalueAmountNameImpl()
        {
            return PROPERTIES + "CntrvAmount";
        }

        protected override QuotationPlace GetQuotationPlaceImpl()
        {
            return Source.Properties.QP;
        }

        protected override string GetQuotationPlaceNameImpl()
        {
            return PROPERTIES + "QP";
        }

        protected override  DateTime? GetRateDateImpl()
        {
            return Source.Properties.RateDate;
        }

        protected override string GetRateDateNameImpl()
        {
            return PROPERTIES + "RateDate";
        }

        protected override decimal GetTrnAmountImpl()
        {
            return Source.Properties.TrnAmount;
        }

        protected override string GetTrnAmountNameImpl()
        {
            return PROPERTIES + "TrnAmount";
        }

        protected override Currency GetTrnCcyImpl()
        {
            // A currency that is an NHibernate proxy is replaced by the result of loading its Id
            // from the currency repository; any other value is returned as it is.
            if(Source.Properties.TrnCcy is NHibernate.Proxy.INHibernateProxy)
                return IocContainer.Get<IRepository<Currency, string>>().Get(Source.Properties.TrnCcy?.Id);

            return Source.Properties.TrnCcy;
        }

        protected override string GetTrnCcyNameImpl()
        {
            return PROPERTIES + "TrnCcy";
        }

        protected override DateTime GetTrnDateImpl()
        {
            return Source.Properties.TrnDate;
        }

        protected override string GetTrnDateNameImpl()
        {
            return PROPERTIES + "TrnDate";
        }

        /// <summary>
        /// The setters below only write into Properties; nothing in this class persists the
        /// changes.
        /// </summary>
        protected override void SetAppliedRateImpl(decimal value)
        {
            Source.Properties.AppliedRate = value;
        }

        protected override void SetCountervalueAmountImpl(decimal value)
        {
            Source.Properties.CntrvAmount = value;
        }

        protected override void SetQuotationPlaceImpl(QuotationPlace value)
        {
            Source.Properties.QP = value;
        }

        protected override void SetRateDateImpl(DateTime? value)
        {
            Source.Properties.RateDate = value;
        }

        protected override bool IsCurrencyConversionNeeded()
        {
            // Compares currency ids with null propagation. An account in EUR against a transaction
            // in USD gives true. A missing account or account currency against a set TrnCcy also
            // gives true, while null on both sides gives false.
            return Account?.Currency?.Id != TrnCcy?.Id;
        }
    }
}
