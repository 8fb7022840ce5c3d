/*
 * Defines an interest-rate step, generic over its id and owner types, with a fixed amount, a
 * markup percentage, an index rate with the portion of it that applies, and an optional ceiling. A
 * generic NHibernate mapping sets the decimal scale of two fields and enables read-write caching.
 * Two closed variants, one owned by CreditInt and one by DebitInt, each get a ClassId, a
 * StepValidator over decimal and a mapping derived from the generic one.
 */
namespace BRADEREX.Cash.BL.Setup
{
    using System.Linq.Expressions;
    using NHibernate.Mapping.ByCode;
    using NHibernate.Mapping.ByCode.Conformist;
    using MiroLin.BL;
    using MiroLin.BL.Localization;
    using MiroLin.Tools;
    using BRADEREX.Cash.BL.Helpers;
    using GeneralSetup.BL;
    using SR = BRADEREX.Cash.BL.SR;


    /// <summary>
    /// Step for interest calculation
    /// </summary>
    [DisplayResource(typeof(SR))]
    [DisplayEntityName("InterestRateStep", typeof(SR))]
    public class InterestRateStep<TId, TOwner> : CmpPsevdoOwned<TId, TOwner>,
        IInterestRateStep, IStepWithCeiling<decimal>
        where TId: System.IEquatable<TId> 
    {

        /// <summary>
        /// Members are virtual so that NHibernate can proxy the entity for lazy loading.
        /// </summary>
        public virtual decimal FixedAmount { get; set; }

        public virtual decimal MarkupPercentage { get; set; }

        public virtual IndexRate IndexRate { get; set; }

        public virtual decimal RateIndexPart { get; set; }

        /// <summary>
        /// Null means the step has no ceiling; this property satisfies
        /// IStepWithCeiling&lt;decimal&gt;.
        /// </summary>
        public virtual decimal? Ceiling { get; set; }
    }

    public class InterestRateStepNhibMap<T, TId, TOwner> : ClassMapping<T>
        where T : InterestRateStep<TId, TOwner>
        where TId : System.IEquatable<TId>
    {
        /// <summary>
        /// Only MarkupPercentage and RateIndexPart get an explicit scale of 6 here; the other
        /// properties get no mapping customization in this class.
        /// </summary>
        public InterestRateStepNhibMap()
        {
            Property(x => x.MarkupPercentage, m => m.Scale(6));
            Property(x => x.RateIndexPart, m => m.Scale(6));
            Cache(c => c.Usage(CacheUsage.ReadWrite));
        }
    }

    /// <summary>
    /// The ClassId attribute gives this closed type its own fixed GUID, separate from the debit
    /// variant's.
    /// </summary>
    [ClassId("919E7C8B-094F-4F3A-9207-D7298E32E7EC")]
    public class InterestRateStepC : InterestRateStep<int, CreditInt>
    { }

    public class InterestRateStepSValidator : StepValidator<InterestRateStepC, decimal>
    { }

    public class InterestRateStepSDNhibMap : InterestRateStepNhibMap<InterestRateStepC, int, CreditInt>
    { }

    [ClassId("B5790E15-BB28-471A-932B-6E0A593B7C2E")]
    public class InterestRateStepD : InterestRateStep<int, DebitInt>
    { }

    public class InterestRateStepDValidator : StepValidator<InterestRateStepD, decimal>
    { }

    public class InterestRateStepDNhibMap : InterestRateStepNhibMap<InterestRateStepD, int, DebitInt>
    { }
}
