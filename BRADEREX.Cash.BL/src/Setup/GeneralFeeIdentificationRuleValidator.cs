/*
 * Validates a GeneralFeeIdentificationRule. It requires Fee, FlowCode and RetCode, and it relates
 * StartDate and EndDate through NullableLessOrEqualToNullable. An instance check then requires the
 * fee and the return code to share a flow subcategory, and the flow code to differ from the return
 * code.
 */
using MiroLin.BL;
using MiroLin.BL.Validation;
using MiroLin.BL.Validation.CustomValidation.Core;
using NHibernate.Validator.Engine;
using MiroLin.Tools;
using BRADEREX.GeneralSetup.BL;

namespace BRADEREX.Cash.BL.Setup
{
	/// <summary>
	/// Валидатор описаний правил к сборам.
	/// </summary>
	public class GeneralFeeIdentificationRuleValidator : ValidationDefEx<GeneralFeeIdentificationRule>
	{
		/// <summary>
		/// Конструктор.
		/// </summary>
		public GeneralFeeIdentificationRuleValidator()
		{
			Define(e => e.Fee).NotNullable();
			Define(e => e.FlowCode).NotNullable();
			Define(e => e.RetCode).NotNullable();
			
			DefineRelation(e => e.StartDate,
				Relation.NullableLessOrEqualToNullable,
				e => e.EndDate
			);

			ValidateInstance.By((GeneralFeeIdentificationRule e, IConstraintValidatorContext context) =>
			{
				// If both Fee and RetCode are null, both sides are null and the check passes; if
				// only one of them is null, the ids differ and the rule is rejected.
				if (e.Fee?.FlowSubcategory.Id != e.RetCode?.FlowSubcategory.Id)
				{
					context.AddInvalid(string.Format(Cult.Inv(),
						BRADEREX.GeneralSetup.BL.SR.Entity1PropertyValueDoesntMatchToEntity2PropertyValue,
						SR.Fee,
						SR.FlowSubcategory,
						SR.RetCode,
						SR.FlowSubcategory
						)
					);
					// Returning here stops after the first failure, so the flow code check is not
					// reported in the same pass.
					return false;
				}

				// The FlowCode null guard stops two null ids from counting as equal; a set
				// FlowCode with a null RetCode passes.
				if (e.FlowCode != null && e.FlowCode?.Id == e.RetCode?.Id)
				{
					context.AddInvalid(string.Format(Cult.Inv(), MiroLin.BL.SR.NotEqualMessage, SR.FlowCode,
						SR.RetCode)
					);
					return false;
				}
				return true;
			});
		}
	}
}
