/*
 * Maps the economic type and fee account of payment transfer properties as an NHibernate
 * component, binding them through BasePropName to the names ECOTYPE and FACID.
 */
using NHibernate.Mapping.ByCode.Conformist;
using MiroLin.BL;

namespace BRADEREX.Cash.BL.Data.Payment
{
    public class BasePaymentTransferPropertiesNHibMap<TProperties>
        : ComponentMapping<TProperties>
        where TProperties : PaymentTransferBaseProperties, new()
    {
        public BasePaymentTransferPropertiesNHibMap()
        {
            this.BasePropName(x => x.EconomicType, "ECOTYPE");
            this.BasePropName(x => x.FeeAccID, "FACID");
        }
    }
}
