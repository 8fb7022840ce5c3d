using BRADEREX.Cash.BL.Data.Transaction;
using BRADEREX.Cash.BL.Setup;
using BRADEREX.GeneralSetup.BL;
using MiroLin.BL;
using MiroLin.BL.Localization;
using NHibernate.Mapping.ByCode.Conformist;

namespace BRADEREX.Cash.BL.Data.Payment
{
    /// <summary>
    /// The debit side every payment transfer shares: the cash account debited and its identifier;
    /// each transfer type adds its credit side.
    /// </summary>
    [DisplayResource(typeof(SR))]
    [DisplayEntityName("TransactionParticipants", typeof(SR))]
    public abstract class PaymentTransferBaseParticipants : TransactionParticipants
    {
        public virtual Account2Cash AccToDb { get; set; }

        /// <summary>Must belong to AccToDb; the participants validator checks this.</summary>
        public virtual BankAccountIdentifierC DebID { get; set; }
    }

    public abstract class PaymentTransferBaseParticipantsNHibMap<T> : ComponentMapping<T> where T : PaymentTransferBaseParticipants
    {
        protected PaymentTransferBaseParticipantsNHibMap()
        {
            // Column base names for the debit account and the debit identifier.
            this.BasePropName(x => x.AccToDb, "ACDB");
            this.BasePropName(x => x.DebID, "DBID");
        }
    }
}
