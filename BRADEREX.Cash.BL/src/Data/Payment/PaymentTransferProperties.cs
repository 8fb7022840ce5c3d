using BRADEREX.GeneralSetup.BL;
using MiroLin.BL;
using MiroLin.Tools;
using JetBrains.Annotations;

namespace BRADEREX.Cash.BL.Data.Payment
{
    /// <summary>
    /// Extra properties of a payment transfer, kept apart from the base properties.
    /// </summary>
    public class PaymentTransferProperties : PaymentTransferBaseProperties
    {
        private PaymentTransferOrigin _transactionType;

        public PaymentTransferProperties()
        {
            // A new transfer is of the payment origin, the one its origin container holds (a manually created
            // transfer is told by Origin, not by this type).
            _transactionType = new PaymentTransferOrigin(new PaymentOrigin());
        }

        public virtual PaymentTransferOrigin TransactionType
        {
            get => _transactionType;
            set => _transactionType = value;
        }

        public virtual Setup.Payment.PaymenttTransferPurposeType Purpose { get; set; }

        /// <summary>
        /// DbFlBdCd and its import flag map to columns DBBUDGC and DBBCIMP.
        /// </summary>
        public virtual BudgetCode DbFlBdCd { get; set; }
        public virtual bool DbFlBdCdIsImported { get; set; }
    }

    public class PaymentTransferPropertiesNHibMap : BasePaymentTransferPropertiesNHibMap<PaymentTransferProperties>
    {
        public PaymentTransferPropertiesNHibMap() : base()
        {
            this.BasePropName(x => x.DbFlBdCd, "DBBUDGC");
            this.BasePropName(x => x.DbFlBdCdIsImported, "DBBCIMP");
        }
    }
}
