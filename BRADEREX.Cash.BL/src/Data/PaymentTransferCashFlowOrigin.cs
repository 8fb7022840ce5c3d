/*
 * Origin container for payment-transfer cash flows that allows exactly four origin kinds, with
 * display text from the Cash resources.
 */
using System.Collections.Generic;
using MiroLin.BL.Localization;
using MiroLin.Tech.BL.RecEngine;

namespace BRADEREX.Cash.BL.Data
{
    [DisplayResource(typeof (SR))]
    public class PaymentTransferCashFlowOrigin : BaseOriginContainer
    {
        /// <summary>
        /// Replaces the base set rather than extending it, because base.InitOriginInstances is not
        /// called, so only the imported, manual, automatic balancing and ZBA origins are present.
        /// </summary>
        protected override ISet<IOriginInstance> InitOriginInstances()
        {
            return new HashSet<IOriginInstance>
                {
                    new ImportedOrigin(),
                    new ManualCreatedOrigin(),
                    new AutomaticBalancingOrigin(),
                    new ZBAOrigin()
                };
        }

        public PaymentTransferCashFlowOrigin () : base()
        {
        }

        public PaymentTransferCashFlowOrigin(byte id) : base(id)
        {
        }

        public PaymentTransferCashFlowOrigin(IOriginInstance origin) : base(origin)
        {
        }

        /// <summary>
        /// Shared default instance, created once from id 3.
        /// </summary>
        public static PaymentTransferCashFlowOrigin Default { get; } = new PaymentTransferCashFlowOrigin((byte)3);
    }
}
