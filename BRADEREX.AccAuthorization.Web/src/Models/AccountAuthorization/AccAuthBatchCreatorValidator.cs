/*
 * Builds the validation rules for the batch-creation model. Delegators, Accounts and Types must be
 * non-empty and contain valid elements, PackCode is required, and EndDate may not precede
 * StartDate. The delegatee side is checked according to DelegateeMode, and it is checked twice.
 * The conditional rules compare the mode by its string form, while the instance callback at the
 * end compares the enum directly and attaches each error to the matching collection.
 */
using BRADEREX.AccAuthorization.BL.Setup;
using NHibernate.Validator.Engine;
using MiroLin.BL.Validation;
using MiroLin.BL.Validation.CustomValidation.ComparisonValidation;
using MiroLin.BL.Validation.CustomValidation.ConditionalValidation;
using MiroLin.BL.Validation.CustomValidation.Core;
using MiroLin.BL.Validation.CustomValidation.EmptinessValidation;
using MiroLin.Tools;
using System.Collections.Generic;
using Resources = BRADEREX.AccAuthorization.Web.SR;
using MiroLin.BL;
using BRADEREX.GeneralSetup.BL;
using System.Linq.Expressions;

namespace BRADEREX.AccAuthorization.Web.Models.AccountAuthorization
{
	public class AccAuthBatchCreatorValidator : ValidationDefEx<AccAuthBatchCreator>
	{
		public AccAuthBatchCreatorValidator()
			: base()
		{
			Define(x => x.Delegators).HasValidElements().And.NotEmpty();
			Define(x => x.Accounts).HasValidElements().And.NotEmpty();
			Define(x => x.PackCode).NotNullableAndNotEmpty();
			Define(x => x.Types).NotEmpty().And.HasValidElements();
			// Equal dates satisfy GreaterOrEqualTo, so a batch may start and end on the same date.
			DefineRelation(x => x.EndDate, Relation.GreaterOrEqualTo, x => x.StartDate);
			// This rule compares DelegateeMode with the Group value's ToStringEnum() string and
			// pairs that with an emptiness rule on DelegateeGroups. It is the conditional
			// counterpart of the Group branch in the instance check below.
			DefineConditional
				(
					x => x.DelegateeMode,
					ConditionalChain.Create()
						.AndCondition(new ComparisonRule<AccAuthBatchCreator, BatchDelegateeMode>(x => x.DelegateeMode, Relation.EqualTo, BatchDelegateeMode.Group.ToStringEnum()))
						.OrCondition(new EmptyRule<AccAuthBatchCreator, ISet<EmployeeGroup>>(x => x.DelegateeGroups, false))
				)
				.WithMessage(Resources.BatchCreateDelagateeGroupEmpty);
			DefineConditional
				(
					x => x.DelegateeMode,
					ConditionalChain.Create()
					.AndCondition(new ComparisonRule<AccAuthBatchCreator, BatchDelegateeMode>(x => x.DelegateeMode, Relation.EqualTo, BatchDelegateeMode.Delegatee.ToStringEnum()))
					.OrCondition(new EmptyRule<AccAuthBatchCreator, ISet<Employee2Auth>>(x => x.Delegatees, false))
				)
				.WithMessage(Resources.BatchCreateDelagateeEmpty);
			// The instance check treats a null set and an empty set alike. For example, with mode
			// Delegatee and Delegatees null, res becomes false and an error is added for
			// Delegatees, while DelegateeGroups is not examined.
			ValidateInstance.By
				(
					(aa, validationContext) =>
					{
						bool res = true;
						if (aa.DelegateeMode == BatchDelegateeMode.Group)
							if (aa.DelegateeGroups == null || aa.DelegateeGroups.Count == 0)
							{
								res = false;
								// The property expression keys this error to DelegateeGroups
								// rather than to the whole object.
								validationContext.AddInvalid<AccAuthBatchCreator, ISet<EmployeeGroup>>(Resources.BatchCreateDelagateeGroupEmpty, deleg => deleg.DelegateeGroups);
							}
						if (aa.DelegateeMode == BatchDelegateeMode.Delegatee)
							if (aa.Delegatees == null || aa.Delegatees.Count == 0)
							{
								res = false;
								validationContext.AddInvalid<AccAuthBatchCreator, ISet<Employee2Auth>>(Resources.BatchCreateDelagateeEmpty, deleg => deleg.Delegatees);
							}
						// The result is false if either branch added an error. Modes other than
						// Group and Delegatee always pass.
						return res;
					}
				);
		}
	}
}
