/*
 * Defines the rolling steps of an availability condition. A generic validator requires each step's
 * Formula to be neither null nor empty. A generic NHibernate mapping gives steps a read-write
 * second-level cache. Empty subclasses bind both of these to AvailabilityCondition as the owner.
 */
using NHibernate.Mapping.ByCode.Conformist;
using MiroLin.BL;
using MiroLin.BL.SlidingDate;
using MiroLin.Tools;
using System;
using System.Linq.Expressions;

namespace BRADEREX.Cash.BL.Setup
{
    public class RollingStepValidatorBase<T, TOwner> : MiroLin.BL.Validation.ValidationDefEx<T> where T : RollingStep<TOwner>
    {
        public RollingStepValidatorBase()
        {
            var x = Expression.Parameter(typeof (T), "x");
            // The Formula getter is taken from RollingStep<TOwner> rather than from T, so the same
            // rule applies to any step subclass; the lambda built here is x => x.Formula.
            Define(Expression.Lambda<Func<T, string>>(Expression.Property(x, typeof(RollingStep<TOwner>).GetMethod("get_Formula", new Type[0])), x)).NotNullableAndNotEmpty();
        }
    }

    public class RollingStepNhibMap<TOwner> : ClassMapping<RollingStep<TOwner>>
    {
        public RollingStepNhibMap()
        {
            Cache(c => c.Usage(NHibernate.Mapping.ByCode.CacheUsage.ReadWrite));
        }
    }

    [MiroLin.BL.Localization.DisplayResourceAttribute(typeof(SR)), MiroLin.Tools.ClassIdAttribute("653FE295-865B-497C-914C-245260D61496")]
    public class AvailabCondRollingStep : RollingStep<AvailabilityCondition>
    { }

    public class AvailabCondRollingStepValidator : RollingStepValidatorBase<AvailabCondRollingStep, AvailabilityCondition>
    { }

    public class AvailabCondRollingStepNhibMap : RollingStepNhibMap<AvailabilityCondition>
    { }
}
