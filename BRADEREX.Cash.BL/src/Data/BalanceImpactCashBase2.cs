using MiroLin.BL.Localization;
using MiroLin.Tech.BL.BalanceEngine;
using MiroLin.Tech.BL.RecEngine;
using System;

namespace BRADEREX.Cash.BL.Data
{
    /// <summary>
    /// Predek pro jinou bunkovou entitu balance engine k odvozeni entity bazove entity <see cref="IBalanceImpactBase2"/>
    /// </summary>
    [DisplayResource(typeof(SR))]
    public class BalanceImpactCashBase2<TAcc, TStatusEnum, TBalType> :
        BalanceImpactBase2<TAcc, TStatusEnum, TBalType>
        where TAcc : MiroLin.BL.IEntity<long>
        where TStatusEnum : struct, Enum
        where TBalType : struct, Enum
    {
        /// <summary>
        /// Nullable, so a row may carry only the date of its own balance dimension.
        /// </summary>
        public virtual DateTime? TrnDate { get; set; }
        public virtual DateTime? ValueDate { get; set; }
    }
}
