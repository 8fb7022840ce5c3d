/*
 * Extends transaction properties with a countervalue currency and the Route and VirtualRoute
 * strings from IInterco, which interco flow generation fills on cash flows.
 */
using BRADEREX.GeneralSetup.BL;
using BRADEREX.Cash.BL.Data;
using BRADEREX.Cash.BL.Data.Transaction;
using NHibernate.Mapping.ByCode.Conformist;
using MiroLin.BL;
using System.ComponentModel.DataAnnotations;

namespace BRADEREX.Cash.BL.Intercompany
{
    public class IntercoPaymentProperties : TransactionProperties, IInterco
    {
        public virtual Currency CntrvCcy { get; set; }

        public virtual string Route { get; set; }
        public virtual string VirtualRoute { get; set; }
    }

    public class IntercoPaymentPropertiesNHibMap : ComponentMapping<IntercoPaymentProperties>
    {
        public IntercoPaymentPropertiesNHibMap()
        {
            // VirtualRoute and CntrvCcy are excluded from the component mapping. Route is the only
            // new property not excluded.
            this.NotMapped(x => x.VirtualRoute);
            this.NotMapped(x => x.CntrvCcy);
        }
    }
}
