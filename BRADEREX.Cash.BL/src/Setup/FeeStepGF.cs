/*
 * Step of a general fee with a decimal ceiling, holding a fixed Amount, a Percentage, or both. Its
 * validator extends the ceiling check inherited from StepValidator. It requires each value that is
 * given to be positive and at least one of the two to be given. The class is the step type used by
 * FeeBL's step calculator for general fees.
 */
using System.Linq.Expressions;
using NHibernate.Validator.Engine;
using MiroLin.BL;
using MiroLin.BL.Localization;
using MiroLin.BL.Validation;
using MiroLin.BL.Validation.CustomValidation.Core;
using MiroLin.Tools;
using BRADEREX.GeneralSetup.BL;

namespace BRADEREX.Cash.BL.Setup
{
	using System.ComponentModel.DataAnnotations;
	using System.Linq.Expressions;
	using MiroLin.BL;

	[DisplayResource(typeof(SR))]
	[DisplayEntityName("FeeStep",typeof(SR))]
	[ClassId("7A3E40D4-7002-4D8B-A8BC-540BDF0B83BF")]
	public class FeeStepGF : FeeStep<int, GeneralFee, decimal>
    {
        #region Nhib: Properties

        [Display(Name = "Amount", ResourceType = typeof(BRADEREX.GeneralSetup.BL.SR))]
        public virtual decimal? Amount { get; set; }

        [Display(Name = "Percentage", ResourceType = typeof(MiroLin.BL.SR))]
        public virtual decimal? Percentage { get; set; }

        #endregion
    }

    public class FeeStepGFValidator : StepValidator<FeeStepGF,decimal>
    {
        public FeeStepGFValidator()
        {
            this.DefineComparison(e => e.Amount).Compare(Relation.GreaterThan, 0m);

            this.DefineComparison(e => e.Percentage).Compare(Relation.GreaterThan, 0m);

            // Only the case with neither value set is rejected. A step may carry both an Amount
            // and a Percentage.
            this.ValidateInstance.By((e, a) => e.Amount.HasValue || e.Percentage.HasValue)
                .WithMessage(BRADEREX.Cash.BL.SR.AmountPercentageNull);
        }
    }
}
