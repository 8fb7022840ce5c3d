/*
 * Origin container for payment transfers, with display text from the Cash resources.
 */
using System.Collections.Generic;
using MiroLin.BL.Localization;
using MiroLin.Tech.BL.RecEngine;

namespace BRADEREX.Cash.BL.Data
{
    [DisplayResource(typeof (SR))]
    public class PaymentTransferOrigin : BaseOriginContainer
    {
        /// <summary>
        /// Returns a fresh set that holds only a PaymentOrigin; none of the base container's
        /// instances are included, because base.InitOriginInstances is not called.
        /// </summary>
        protected override ISet<IOriginInstance> InitOriginInstances()
        {
            return new HashSet<IOriginInstance>
                {
                    new PaymentOrigin()
                };
        }

        public PaymentTransferOrigin () : base()
        {
        }

        public PaymentTransferOrigin(byte id) : base(id)
        {
        }

        public PaymentTransferOrigin(IOriginInstance origin) : base(origin)
        {
        }
    }
}
