/*
 * Maps the six participant properties of PaymentTransferTemplateParticipants as an NHibernate
 * component by pairing each property with its own short name through BasePropName, all inside the
 * constructor.
 */
using BRADEREX.Cash.BL.Setup;
using BRADEREX.Cash.BL.Setup.Accounts;
using BRADEREX.Cash.BL.Setup.Payment;
using BRADEREX.GeneralSetup.BL;
using NHibernate;
using MiroLin.BL;

namespace BRADEREX.Cash.BL.Data.Payment
{
    public class PaymentTransferTemplateParticipantsNHibMap : NHibernate.Mapping.ByCode.Conformist.ComponentMapping<PaymentTransferTemplateParticipants>
    {
        public PaymentTransferTemplateParticipantsNHibMap()
        {
            this.BasePropName(x => x.AccToDb, "ACDB");
            this.BasePropName(x => x.DebID, "DBID");
            this.BasePropName(x => x.InPrty, "IPTY");
            this.BasePropName(x => x.BenPrty, "BPTY");
            this.BasePropName(x => x.AccToCr, "ACCR");
            this.BasePropName(x => x.CreID, "CI");
        }
    }
}
