/*
 * Maps the payment transfer entity, with its participants and properties parts, to the PAYTF table
 * through a generic base map that takes the table name. CreOccPrty is declared as not mapped.
 */
using NHibernate.Mapping.ByCode;
using MiroLin.BL;
using NHibernate.Mapping.ByCode.Conformist;
using System.Linq.Expressions;
using NHibernate.Mapping.ByCode.Impl.CustomizersImpl;
using System.ComponentModel.DataAnnotations;
using BRADEREX.GeneralSetup.BL;
using JetBrains.Annotations;
using MiroLin.Tools;

namespace BRADEREX.Cash.BL.Data.Payment
{
    public class PaymentTransferNhibMap : PaymentTransferBaseNhibMap<PaymentTransfer, PaymentTransferParticipants, PaymentTransferProperties>
    {
        public const string TABLE_NAME = "PAYTF";
        /// <summary>
        /// Table name plus an underscore, giving "PAYTF_".
        /// </summary>
        public const string TABLE_PREFIX = TABLE_NAME + "_";

        public PaymentTransferNhibMap()
            : base(TABLE_NAME)
        {
            this.NotMapped(x => x.CreOccPrty);
        }
    }
}
