/*
 * Holds an interest-rate setup as a component: a rate type, a fixed rate, an index rate, and
 * margin, floor, ceiling and coefficient fields, with its NHibernate component mapping, a
 * validator, an entity-tree comparer and an AutoMapper profile. The validator checks the index
 * rate and the coefficient only when the rate type is not Fixed. The comparer puts all rate fields
 * in one sort group registered before other groups. The profile maps the type onto itself.
 */
using System;
using System.Linq.Expressions;
using MiroLin.BL;
using MiroLin.BL.Localization;
using MiroLin.BL.Validation;
using NHibernate.Validator.Engine;
using MiroLin.Tech.BL.EntityTree;
using MiroLin.Tools;
using SR = RALRENEX.BL.SR;
using System.ComponentModel.DataAnnotations;
using AutoMapper;
using NHibernate.Mapping.ByCode.Conformist;
using IndexRate = BRADEREX.GeneralSetup.BL.IndexRate;

namespace RALRENEX.BL.Data.Transactions
{
    [DisplayResource(typeof(SR))]
    public class TrnRates : Cmp
    {
        [Display(Name = nameof(SR.VariableRate), ResourceType = typeof(SR))]
        public virtual IndexRate VarRate { get; set; }

        public virtual RateType RateType { get; set; }

        public virtual decimal FixedRate { get; set; }

        public virtual bool Predetermined { get; set; }

        public virtual decimal Margin { get; set; }

        public virtual decimal Floor { get; set; }

        public virtual decimal Ceiling { get; set; }

        /// <summary>
        /// Defaults to 100, which passes the validator's non-negative coefficient check for
        /// non-fixed rates.
        /// </summary>
        public virtual decimal Coefficient { get; set; } = 100.0m;

    }

    public class TrnRatesNHibMap : ComponentMapping<TrnRates>
    {
        public TrnRatesNHibMap()
        {
            // Each decimal rate field is mapped with a scale of six digits after the decimal
            // point.
            Property(entity => entity.FixedRate, map => { map.Scale(6); });
            Property(entity => entity.Margin, map => { map.Scale(6); });
            Property(entity => entity.Floor, map => { map.Scale(6); });
            Property(entity => entity.Ceiling, map => { map.Scale(6); });
            Property(entity => entity.Coefficient, map => { map.Scale(6); });
        }
    }


    public class TrnRatesValidator : ValidationDefEx<TrnRates>
    {
        public TrnRatesValidator()
        {
            ValidateInstance
                .By((TrnRates rate, IConstraintValidatorContext validationContext) =>
                {
                    bool result = true;
                    // A Fixed rate skips both checks, so a missing index rate or a negative
                    // coefficient is accepted when the type is Fixed.
                    if (rate.RateType != RateType.Fixed)
                    {
                        if (rate.VarRate == null)
                        {
                            // Both failures are added in the same pass instead of stopping at the
                            // first one.
                            result = false;
                            validationContext.AddInvalid(
                                string.Format(Cult.Inv(), MiroLin.Tech.BL.SR.FieldOfEntityIsMandatoryError, SR.VariableRate, SR.Rates),
                                (Expression<Func<TrnRates, IndexRate>>)(s => s.VarRate));
                        }

                        // Zero is allowed; only values below zero fail.
                        if (rate.Coefficient < 0)
                        {
                            result = false;
                            validationContext.AddInvalid(SR.ErrorInvalidRateCoefficient, (Expression<Func<TrnRates, decimal>>)(a => a.Coefficient));
                        }
                    }

                    return result;
                });
        }
    }

    public class TrnRatesTreeComparer : EntityTreeComparer<TrnRates>
    {
        protected override void Init()
        {
            // Places all eight rate fields in a single sort group, registered before any other
            // group.
            EntityTreeSortGroup<TrnRates> group = new EntityTreeSortGroup<TrnRates>();
            group.AddProperty(e => e.RateType);
            group.AddProperty(e => e.FixedRate);
            group.AddProperty(e => e.VarRate);
            group.AddProperty(e => e.Coefficient);
            group.AddProperty(e => e.Margin);
            group.AddProperty(e => e.Floor);
            group.AddProperty(e => e.Ceiling);
            group.AddProperty(e => e.Predetermined);

            AddBeforeOtherGroup(group);
        }
    }

    public class TrnRatesMapper : Profile
    {
        public TrnRatesMapper()
        {
            // A self map, which AutoMapper can use to copy property values from one instance to
            // another of the same type.
            CreateMap<TrnRates, TrnRates>();
        }
    }
}
