using MiroLin.BL.Localization;
using MiroLin.Tech.BL.BalanceEngine;
using MiroLin.Tech.BL.RecEngine;
using System;

namespace BRADEREX.Cash.BL.Data
{
    /// <summary>
    /// Predek pro jinou bunkovou entitu balance engine k odvozeni entity bazove entity <see cref="IBalanceImpactBase"/>
    /// </summary>
    [DisplayResource(typeof(SR))]
    public class BalanceImpactCashBase<TAcc, TOrigin, TStatusEnum, TBalType> : BalanceImpactBase<TAcc, TOrigin, TStatusEnum, TBalType>
        where TAcc : MiroLin.BL.IEntity<long>
        where TOrigin : IOrigin
        where TStatusEnum : struct, Enum 
        where TBalType : struct, Enum 
    {
        /// <summary>
        /// Nullable, so an impact row may carry only one of the two dates.
        /// </summary>
        public virtual DateTime? TrnDate { get; set; }
        public virtual DateTime? ValueDate { get; set; }
    }
}
