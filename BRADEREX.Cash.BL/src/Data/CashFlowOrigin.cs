/*
 * Declares the origin container for cash flows with its persistence map and validator, plus a
 * variant whose allowed origin instances also include the initial-or-correction origin.
 */
using System.Collections.Generic;
using System.Linq;
using BRADEREX.GeneralSetup.BL;
using MiroLin.BL.Localization;
using MiroLin.BL.Validation;
using MiroLin.Tech.BL.RecEngine;

namespace BRADEREX.Cash.BL.Data
{
    [DisplayResource(typeof(SR), typeof(BRADEREX.GeneralSetup.BL.SR))]
    public class CashFlowOrigin : BaseOriginContainer
    {
        public CashFlowOrigin()
        {
        }

        public CashFlowOrigin(byte id)
            : base(id)
        {
        }

        public CashFlowOrigin(IOriginInstance origin)
            : base(origin)
        {
        }

        /// <summary>
        /// One shared instance built with id 3. The derived class below hides it with its own
        /// Default of the same id.
        /// </summary>
        public static CashFlowOrigin Default { get; } = new CashFlowOrigin((byte) 3);
    }

    public class CashFlowOriginNHibMap : BaseOriginNHibMap<CashFlowOrigin>
    {
    }

    public class CashFlowOriginValidator : BaseOriginValidator<CashFlowOrigin>
    {
    }

    public class CashFlowBalanceImpactOrigin : CashFlowOrigin
    {
        public CashFlowBalanceImpactOrigin() { }

        public CashFlowBalanceImpactOrigin(byte id) : base(id) { }

        public CashFlowBalanceImpactOrigin(IOriginInstance origin) : base(origin) { }

        protected override ISet<IOriginInstance> InitOriginInstances()
        {
            // Takes the base set, appends the extra instance and rebuilds a hash set, so the
            // override still returns an ISet.
            return base.InitOriginInstances().Append(new InitialOrCorrectionOrigin()).ToHashSet();
        }

        public static new CashFlowBalanceImpactOrigin Default { get; } = new CashFlowBalanceImpactOrigin((byte) 3);
    }
}
