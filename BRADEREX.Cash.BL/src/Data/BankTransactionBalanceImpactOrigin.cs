/*
 * Defines the origin container for bank-transaction balance impact, which takes the
 * bank-transaction origin set and adds one more origin instance.
 */
using System.Collections.Generic;
using System.Linq;
using MiroLin.BL.Localization;
using MiroLin.Tech.BL.RecEngine;
using BRADEREX.GeneralSetup.BL;

namespace BRADEREX.Cash.BL.Data
{
    public class BankTransactionBalanceImpactOrigin : BankTransactionOrigin
    {
        /// <summary>
        /// Builds a new set from the base container's instances plus an InitialOrCorrectionOrigin;
        /// Append and ToHashSet leave the base result itself untouched.
        /// </summary>
        protected override ISet<IOriginInstance> InitOriginInstances()
        {
            return base.InitOriginInstances().Append(new InitialOrCorrectionOrigin()).ToHashSet();
        }

        public BankTransactionBalanceImpactOrigin () : base()
        {
        }

        public BankTransactionBalanceImpactOrigin(byte id) : base(id)
        {
        }

        public BankTransactionBalanceImpactOrigin(IOriginInstance origin) : base(origin)
        {
        }

        /// <summary>
        /// The new modifier hides the base Default, so this Default has this type and is its own
        /// instance built from id 3, separate from BankTransactionOrigin.Default.
        /// </summary>
        new public static BankTransactionBalanceImpactOrigin Default { get; } = new BankTransactionBalanceImpactOrigin((byte)3);
    }
}
