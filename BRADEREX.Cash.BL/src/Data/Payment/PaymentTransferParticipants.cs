/*
 * Defines the participants part of a payment transfer and its NHibernate map. The participants are
 * the company, the beneficiary counterparty, the credit account and the bank account identifier,
 * and the map gives each of the four references a short base name through BasePropName.
 */
using BRADEREX.Cash.BL.Setup.Accounts;
using BRADEREX.GeneralSetup.BL;
using MiroLin.BL;
using MiroLin.Tools;
using JetBrains.Annotations;

namespace BRADEREX.Cash.BL.Data.Payment
{
    [ClassId("6BA87B51-0CEA-4E68-A0BD-ADD515FFB17B")]
    public class PaymentTransferParticipants : PaymentTransferBaseParticipants
        , IParticapants<CounterPartyAccount,AccountCounterParty2Cash,BankAccountIdentifierCP>
        , IPaymentTransferParticipants
    {
        /// <summary>
        /// Company on the transfer; the participants validator requires it to be set.
        /// </summary>
        public virtual Company InPrty { get; set; }
        /// <summary>
        /// Beneficiary
        /// </summary>
        public virtual CounterParty BenPrty { get; set; }
        /// <summary>
        /// Aliasbeneficiary
        /// </summary>
        public virtual AccountCounterParty2Cash AccToCr { get; set; }
        /// <summary>
        /// BANKCI
        /// </summary>
        public virtual BankAccountIdentifierCP CreID { get; set; }
    }

    public class PaymentTransferParticipantsNHibMap : PaymentTransferBaseParticipantsNHibMap<PaymentTransferParticipants>
    {
        public PaymentTransferParticipantsNHibMap()
        {
            // The short names IPTY, BPTY, ACCR and CI are passed to BasePropName, one for each
            // reference.
            this.BasePropName(x => x.InPrty, "IPTY");
            this.BasePropName(x => x.BenPrty, "BPTY");
            this.BasePropName(x => x.AccToCr, "ACCR");
            this.BasePropName(x => x.CreID, "CI");
        }
    }
}
