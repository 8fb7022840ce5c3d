/*
 * Defines a commission setup entity that holds fee steps of three kinds, together with its access
 * rights, NHibernate mapping, validation and tree sorting. Each of the three step sets is exposed
 * through a property whose getter and setter route the private backing set and its evented wrapper
 * through EventedCollectionExtensions, with the commission as owner. The validator ties Fees to
 * the steps: Number needs fixed or unit steps, Amount needs amount steps, and the steps that are
 * present must pass an order check. The mapping stores each step set in its own collection table.
 */
using MiroLin.BL.EntityConfiguration.Attributes;
using MiroLin.BL.EntityUsage;
using MiroLin.BL.Localization;
using static MiroLin.BL.EntityUsage.EntityUsage;
using MiroLin.Tools;
using MiroLin.Tech.BL.Security.Rights;
using MiroLin.BL.Validation;
using MiroLin.BL;
using System.Collections.Generic;
using BRADEREX.Cash.BL.Modularity;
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
using NH = MiroLin.BL.Validation.CustomValidation.Core;
using MiroLin.BL.Validation.CustomValidation.Core;

#pragma warning disable 661,660

namespace BRADEREX.Cash.BL.Setup
{
    [DisplayResource(typeof(SR))]
    [LookupEntity(false)]
    [ClassId("C4E70219-45EB-413B-B1FF-F1922272904C")]
    [EntityCategory(typeof(BankConditionCategory))]
    public class Commission : EntityVersioned<int>
    {
        public virtual string Code { get; set; }
        public virtual string Description { get; set; }
        public virtual AccountFeeAnalysis AccFee { get; set; }
        /// <summary>
        /// Fees selects which step sets the validator requires; AmountCalcType takes no part in
        /// validation and is used only for tree sorting.
        /// </summary>
        public virtual CommissionFeeType Fees { get; set; }
        public virtual Currency Currency { get; set; }
        public virtual FeeCalculationType AmountCalcType { get; set; }
        public virtual ISet<RateStep> AmountSteps
        {
            get
            {
                // Both the backing set and its wrapper are passed by reference, so the helper can
                // assign either field, and the getter returns whatever the helper gives back.
                return EventedCollectionExtensions.ConfigureRelationForMasterDetail<RateStep, int, Commission>(ref _amountSteps, ref _wrappedAmountSteps, this);
            }
            set
            {
                // Assignments also go through the helper with this as owner, so code should
                // replace the set through this property rather than by writing _amountSteps
                // directly.
                EventedCollectionExtensions.SetContainer(ref _amountSteps, ref _wrappedAmountSteps, value, this);
            }
        }
        /// <summary>
        /// Backing set and wrapper for AmountSteps; in this class only the property helpers above
        /// touch them.
        /// </summary>
        private ISet<RateStep> _amountSteps;
        private EventedSetWrapper<RateStep> _wrappedAmountSteps;

        /// <summary>
        /// FixedSteps and UnitSteps follow the same pattern as AmountSteps; the three differ only
        /// in step type, RateStep versus FixedStep and UnitStep.
        /// </summary>
        public virtual ISet<FixedStep> FixedSteps
        {
            get
            {
                return EventedCollectionExtensions.ConfigureRelationForMasterDetail<FixedStep, int, Commission>(ref _fixedSteps, ref _wrappedFixedSteps, this);
            }
            set
            {
                EventedCollectionExtensions.SetContainer(ref _fixedSteps, ref _wrappedFixedSteps, value, this);
            }
        }
        private ISet<FixedStep> _fixedSteps;
        private EventedSetWrapper<FixedStep> _wrappedFixedSteps;

        public virtual ISet<UnitStep> UnitSteps
        {
            get
            {
                return EventedCollectionExtensions.ConfigureRelationForMasterDetail<UnitStep, int, Commission>(ref _unitSteps, ref _wrappedUnitSteps, this);
            }
            set
            {
                EventedCollectionExtensions.SetContainer(ref _unitSteps, ref _wrappedUnitSteps, value, this);
            }
        }
        
        private ISet<UnitStep> _unitSteps;
        private EventedSetWrapper<UnitStep> _wrappedUnitSteps;
        public virtual FlowSubcategory FlowSubcategory { get; set; }
    }

    [ClassId("F389053B-8025-4020-BD45-4C913A5BC1E4")]
    public class CommissionRights : CrudRights<Commission>
    {
        public override string NodeName
        {
            get
            {
                // The node label comes from the SR resources, so it follows the current
                // localization.
                return SR.Commission;
            }
        }
    }

    /// <summary>
    /// The body is empty because the repository type, key type and rights class are all supplied
    /// through the generic arguments.
    /// </summary>
    public class CommissionRightDef : RepositoryFunctionalRightDef<Commission, int, IRepositoryExtended<Commission, int>, CommissionRights>
    {

    }

    #region Nhiberate mapping

    public class CommissionNhibMap : ClassMapping<Commission>
    {
        public CommissionNhibMap()
        {
            Table("CMSN");
            // Each step set gets its own collection table, so amount, fixed and unit steps are
            // never stored together.
            Set(e => e.AmountSteps, c => c.Table("CMSN_AMS"));
            Set(e => e.FixedSteps, c => c.Table("CMSN_FXS"));
            Set(e => e.UnitSteps, c => c.Table("CMSN_UNS"));
            Cache(c =>
            {
                // Commissions use a read-write second-level cache.
                c.Usage(CacheUsage.ReadWrite);
            });
        }
    }

    #endregion

    #region Validation

    public class CommissionValidator : ValidationDefEx<Commission>
    {
        public CommissionValidator()
        {
            // Code must be unique and non-empty; FlowSubcategory and Currency are required
            // whatever Fees is set to.
            DefineUniqueIndex(x => x.Code);
            Define(x => x.Code).NotNullableAndNotEmpty();
            Define(x => x.FlowSubcategory).NotNullable();
            Define(x => x.Currency).NotNullable();
            ValidateInstance.By((newCommission, validationContext) =>
            {
                bool isValid = true;
                // Fee types other than Number and Amount match no case, so isValid stays true and
                // no step set is required for them.
                switch (newCommission.Fees)
                {
                    case CommissionFeeType.Number:
                        // Number passes the presence check when either the fixed or the unit set
                        // has at least one step; the error is added only when both are null or
                        // empty.
                        if (newCommission.FixedSteps == null || newCommission.FixedSteps.Count == 0)
                        {
                            if (newCommission.UnitSteps == null || newCommission.UnitSteps.Count == 0)
                            {
                                validationContext.AddInvalid(SR.ValidationErrFeeNumber);
                                isValid = false;
                                // This break leaves the switch, so the order checks below are
                                // skipped once the missing-steps error has been recorded.
                                break;
                            }
                        }
                        // Fixed and unit steps are checked with the int helper; because of &&, the
                        // unit set is not checked in a run where the fixed set already failed.
                        isValid = StepsValidationHelper<int>.ValidateOrder(newCommission.FixedSteps, validationContext)
                            && StepsValidationHelper<int>.ValidateOrder(newCommission.UnitSteps, validationContext);
                        break;
                    case CommissionFeeType.Amount:
                        if (newCommission.AmountSteps == null || newCommission.AmountSteps.Count == 0)
                        {
                            // The message is the generic required-property text with FeeAmount as
                            // its argument, formatted with Cult.Inv().
                            validationContext.AddInvalid(string.Format(Cult.Inv(), SR.ValidationErrPropRequired, SR.FeeAmount));
                            isValid = false;
                        }
                        else
                        {
                            // RateStep uses decimal as its FeeStep step type, hence the decimal
                            // helper here.
                            isValid = StepsValidationHelper<decimal>.ValidateOrder(newCommission.AmountSteps, validationContext);
                        }
                        break;
                }
                return isValid;
            });
        }
    }

    #endregion

    #region Tree

    public class CommissionTreeComparer : EntityTreeComparer<Commission>
    {
        protected override void Init()
        {
            // All seven properties go into one group in the order they are added, with Currency
            // first and UnitSteps last.
            var group = new EntityTreeSortGroup<Commission>();
            group.AddProperty(e => e.Currency);
            group.AddProperty(e => e.FlowSubcategory);
            group.AddProperty(e => e.Fees);
            group.AddProperty(e => e.AmountCalcType);
            group.AddProperty(e => e.FixedSteps);
            group.AddProperty(e => e.AmountSteps);
            group.AddProperty(e => e.UnitSteps);
            AddBeforeOtherGroup(group);
        }
    }
    #endregion
}
