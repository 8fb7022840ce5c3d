/*
 * Maps and validates commission rules and defines the step entities that belong to a commission. A
 * commission rule links to flow codes through a many-to-many join table. It must name a
 * commission, at least one flow code, an end date after its start date, and at least one of
 * account, bank branch, bank or company. RateStep carries a decimal rate, while FixedStep and
 * UnitStep share ValueStep's decimal Value and differ only by type, so each can map to its own set
 * on Commission.
 */
using MiroLin.BL.EntityConfiguration.Attributes;
using MiroLin.BL.EntityUsage;
using MiroLin.BL.Localization;
using static MiroLin.BL.EntityUsage.EntityUsage;
using MiroLin.Tools;
using MiroLin.Tech.BL.Security.Rights;
using MiroLin.BL.Validation;
using MiroLin.BL;
using BRADEREX.Cash.BL.Modularity;
using System;
using System.ComponentModel.DataAnnotations;
using NHibernate.Validator.Engine;
using NHibernate.Validator.Cfg.Loquacious;
using BRADEREX.Cash.BL.Helpers;
using NHibernate.Mapping.ByCode.Conformist;
using NHibernate.Mapping.ByCode;
using MiroLin.Tech.BL.EntityTree;
using System.Linq.Expressions;
using BRADEREX.GeneralSetup.BL;
using MiroLin.Tech.BL.Security;
using MiroLin.Tech.BL;
using FastEnumUtility;
using AutoMapper;
using NHibernate.Validator.Cfg.Loquacious.Collection;
using MiroLin.BL.Validation.CustomValidation;
using MiroLin.BL.Validation.CustomValidation.Core;
using NHibernate;
using System.Transactions;
using BRADEREX.GeneralSetup.BL.BMT;

#pragma warning disable 661,660

namespace BRADEREX.Cash.BL.Setup
{
    public class CommissionRuleNhibMap : ClassMapping<CommissionRule>
    {
        /// <summary>
        /// The table name is a public constant so that other code can refer to the rule table by
        /// name.
        /// </summary>
        public const string TABLE_NAME = "CMSNRL";
        public CommissionRuleNhibMap()
        {
            Table(TABLE_NAME);
            // The join table is named before the FlowCodes set is mapped as many-to-many to
            // FlowCode.
            this.TableName(x => x.FlowCodes, "CMSNRL_2_FC");
            Set<FlowCode>(x => x.FlowCodes,
                _ => { },
                map => map.ManyToMany());
            Cache(c =>
            {
                c.Usage(CacheUsage.ReadWrite);
            });
        }
    }

    public class CommissionRuleValidator : BestMatchTriangleValidator<CommissionRule, int, Account2Cash>
    {
        public CommissionRuleValidator()
        {
            Define(x => x.Commission).NotNullable();
            Define(x => x.FlowCodes).NotNullableAndNotEmpty();
            // DateEnd must be strictly greater than StartDate, so equal dates fail.
            DefineRelation(x => x.DateEnd, Relation.GreaterThan, x => x.StartDate);
            ValidateInstance.By((rule, validationContext) =>
            {
                bool isValid = true;
                // A rule must be tied to at least one of these four levels; when all four are
                // null, the same message is attached to each of the four properties so every field
                // shows it.
                if (rule.Account == null
                    && rule.BankBranch == null
                    && rule.Bank == null
                    && rule.Company == null)
                {
                    isValid = false;
                    validationContext.AddInvalid<CommissionRule, object>(SR.ValidationErrAccNotFilled, pp => pp.Account);
                    validationContext.AddInvalid<CommissionRule, object>(SR.ValidationErrAccNotFilled, pp => pp.BankBranch);
                    validationContext.AddInvalid<CommissionRule, object>(SR.ValidationErrAccNotFilled, pp => pp.Company);
                    validationContext.AddInvalid<CommissionRule, object>(SR.ValidationErrAccNotFilled, pp => pp.Bank);
                }
                return isValid;
            });
        }
    }


    /// <summary>
    /// RateStep uses decimal as its FeeStep step type, which matches the decimal order check
    /// applied to AmountSteps.
    /// </summary>
    [DisplayResource(typeof(SR))]
    [DisplayEntityName("FeeAmount", typeof(SR))]
    [ClassId("6DC45FBB-BEAF-4E55-AF0D-5392AFFB38BF")]
    public class RateStep : FeeStep<int, Commission, decimal>
    {
        public virtual decimal Rate { get; set; }
    }

    /// <summary>
    /// This base fixes the FeeStep step type to int, which matches the int order checks for fixed
    /// and unit steps, while Value itself is decimal.
    /// </summary>
    public class ValueStep<TId, TOwner> : FeeStep<TId, TOwner, int>
        where TId : IEquatable<TId>
    {
        [Display(Name = "StepFee", ResourceType = typeof(SR))]
        public virtual decimal Value { get; set; }
    }

    [DisplayResource(typeof(SR))]
    [DisplayEntityName("FixedCost", typeof(SR))]
	[ClassId("24A6A1A0-FB61-439D-810B-DA9142FED2A4")]
	public class FixedStep : ValueStep<int, Commission>
    {
        
    }

    [DisplayResource(typeof(SR))]
    [DisplayEntityName("UnitCost", typeof(SR))]
    [ClassId("0DDEFF63-F960-4D2D-842C-0DCE25081FDD")]
    public class UnitStep : ValueStep<int, Commission>
    {
        
    }


    public class RateStepNhibMap : ClassMapping<RateStep>
    {
        public RateStepNhibMap()
        {
            // Rate is mapped with a scale of six decimal places.
            Property(x=>x.Rate, m=>m.Scale(6));
        }
    }

    /// <summary>
    /// These validators are empty and only bind StepValidator to each step type and its step type
    /// argument.
    /// </summary>
    public class RateStepValidator : StepValidator<RateStep, decimal>
    {

    }

    public class FixedStepValidator : StepValidator<FixedStep, int>
    {

    }

    public class UnitStepValidator : StepValidator<UnitStep, int>
    {

    }

}
