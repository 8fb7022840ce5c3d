using System;
using MiroLin.BL;
using MiroLin.Tech.BL.RecEngine;

namespace MiroLin.Tech.BL.BalanceEngine
{
    /// <summary>What a statement of an account adds to a balance: credit, debit and signed amount, by origin, status and balance type.</summary>
    public class BalanceImpactBase<TAcc, TOrigin, TStatusEnum, TBalType> : BalanceImpactBase2<TAcc, TStatusEnum, TBalType>
        where TAcc : IEntity<long>
        where TOrigin : IOrigin
        where TStatusEnum : struct, Enum
        where TBalType : struct, Enum
    {
        public virtual TOrigin Origin { get; set; }
    }

    /// <summary>A balance impact with no origin.</summary>
    public class BalanceImpactBase2<TAcc, TStatusEnum, TBalType> : Entity<long>
        where TAcc : IEntity<long>
        where TStatusEnum : struct, Enum
        where TBalType : struct, Enum
    {
        public virtual TAcc Acc { get; set; }
        public virtual TBalType BalType { get; set; }
        public virtual TStatusEnum? Status { get; set; }
        public virtual decimal AmountC { get; set; }
        public virtual decimal AmountD { get; set; }
        public virtual decimal AmountAgr { get; set; }
    }
}
