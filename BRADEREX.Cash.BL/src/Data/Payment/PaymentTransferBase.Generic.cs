/*
 * Gives the payment transfer typed participant and property sections, each created with new() on
 * first read, so the getters never return null; assigning null only makes the next read build a
 * fresh empty section.
 */
using BRADEREX.Cash.BL.Data.Transaction;
using BRADEREX.Cash.BL.Setup.Transaction;
using MiroLin.BL;

namespace BRADEREX.Cash.BL.Data.Payment
{
    [NotEntity]
    public class PaymentTransferBase<TParticipants, TProperties> : PaymentTransferBase, IBaseTransaction<PaymentTransferGeneralInfo, TParticipants, TProperties, TransactionAdditionalInfo, CashTransactionType>
        where TParticipants : PaymentTransferBaseParticipants, new()
        where TProperties : PaymentTransferBaseProperties, new()
    {
        /// <summary>
        /// Backing fields stay null until a getter or setter touches them.
        /// </summary>
        private TParticipants _participants;
        private TProperties _properties;

        public virtual TParticipants Participants
        {
            get { return _participants ?? (_participants = new TParticipants()); }
            set { _participants = value; }
        }

        public virtual TProperties Properties
        {
            get { return _properties ?? (_properties = new TProperties()); }
            set { _properties = value; }
        }
    }
}
