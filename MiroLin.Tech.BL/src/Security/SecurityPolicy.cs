using System.Collections.Generic;
using System.Linq;
using MiroLin.BL;
using MiroLin.BL.EntityUsage;
using MiroLin.BL.Localization;
using MiroLin.Tech.BL.Condition;
using MiroLin.Tools;

namespace MiroLin.Tech.BL.Security
{
    /// <summary>A set of functional rights granted to the roles that hold the policy.</summary>
    [DisplayResource(typeof(SR))]
    [ClassId("2B6E9D14-7A3C-4F0B-8E52-C4D1A9F7B063")]
    [MiroLin.BL.EntityConfiguration.Attributes.LookupEntity]
    [EntityCategory(typeof(UndefinedCategory), default(EntityUsage), false, 100)]
    public class SecurityPolicy : EntityVersioned<long>, IHasPredefined
    {
        public virtual string Code { get; set; }
        public virtual string Description { get; set; }
        public virtual string Notes { get; set; }
        public virtual bool IsPredefined { get; set; }
        /// <summary>The policy applies to every user.</summary>
        public virtual bool IsGlobal { get; set; }
        /// <summary>The policy only takes rights away.</summary>
        public virtual bool IsDenyOnly { get; set; }
        public virtual ISet<FunctionalRight> FunctionalRights { get; set; } = new HashSet<FunctionalRight>();
        public virtual ISet<FunctionalRightForPolicyCond> Conds { get; set; } = new HashSet<FunctionalRightForPolicyCond>();
        [SkipPropertyInMapping] public virtual ISet<SByDefForPolicy> SecuritiesBy { get; set; } = new HashSet<SByDefForPolicy>();
        /// <summary>The granted rights with this policy's conditions on them (the card's rights tree): a right added or removed is granted or taken
        /// away with its conditions.</summary>
        [SkipPropertyInMapping] public virtual ISet<FunctionalRightForPolicy> Rights
        {
            get => new EventedSetWrapper<FunctionalRightForPolicy>(new HashSet<FunctionalRightForPolicy>(FunctionalRights.Select(r => new FunctionalRightForPolicy(this, r))))
            {
                AfterAdd = (_, r) => { FunctionalRights.Add(r.Right); foreach (var c in r.Conds) { c.Owner = this; Conds.Add(c); } },
                AfterRemove = (_, r) => { FunctionalRights.Remove(r.Right); foreach (var c in r.Conds) Conds.Remove(c); },
            };
            set { var rights = Rights; rights.Clear(); rights.UnionWith(value); }
        }
    }

    /// <summary>A deny-only condition of a policy on one right: denies when Applic and Avail hold.</summary>
    [ClassId("9D3F7B28-1E6A-4C85-A0B9-5F2E8C4D7A16")]
    [EntityCategory(typeof(UndefinedCategory), default(EntityUsage), false, 100)]
    public class FunctionalRightForPolicyCond : Entity<long>
    {
        public virtual SecurityPolicy Owner { get; set; }
        public virtual FunctionalRight FunctionalRight { get; set; }
        public virtual CheckType CheckType { get; set; }
        public virtual string CustomTZId { get; set; }
        public virtual EntityCondition Applic { get; set; }
        public virtual bool IsApplicAlwaysTrue { get; set; }
        public virtual bool IsNotApplic { get; set; }
        public virtual EntityCondition Avail { get; set; }
        public virtual bool IsAvailAlwaysTrue { get; set; }
        public virtual bool IsNotAvail { get; set; }
    }

    /// <summary>Conditions of the user's policies on one right; Conds is loaded lazily in CondsIds order.</summary>
    public class SecPolFuncRightConds
    {
        public List<(long Id, string PolicyCode)> CondsIds { get; } = new List<(long Id, string PolicyCode)>();
        public List<FunctionalRightForPolicyCond> Conds { get; } = new List<FunctionalRightForPolicyCond>();
    }
}
