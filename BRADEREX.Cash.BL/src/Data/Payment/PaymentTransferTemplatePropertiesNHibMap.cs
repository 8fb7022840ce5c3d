/*
 * Maps PaymentTransferTemplateProperties as an NHibernate component, giving short names through
 * BasePropName only to CntrvCcy and EconomicType; the other properties get no explicit setting
 * here.
 */
using BRADEREX.Cash.BL.Setup.Payment;
using BRADEREX.GeneralSetup.BL;
using BRADEREX.GeneralSetup.BL.EconomicType;
using MiroLin.BL;

namespace BRADEREX.Cash.BL.Data.Payment
{
    public class PaymentTransferTemplatePropertiesNHibMap : NHibernate.Mapping.ByCode.Conformist.ComponentMapping<PaymentTransferTemplateProperties>
    {
        public PaymentTransferTemplatePropertiesNHibMap()
        {
            this.BasePropName(x => x.CntrvCcy, "CNTVCCY");

            this.BasePropName(x => x.EconomicType, "ECOTYPE");

        }
    }
}
