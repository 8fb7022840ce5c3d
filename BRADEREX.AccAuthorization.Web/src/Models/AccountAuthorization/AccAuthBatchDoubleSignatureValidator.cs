/*
 * Validates a batch double-signature authorization template. The constructor first registers
 * per-property rules: non-empty collections with valid elements, required signature types, and an
 * end date not before the start date. It then adds one instance-level rule. That rule checks, by
 * delegatee mode, that both signature slots are filled and share no employee or group, and it
 * requires the two signature types to have different Ids. Each failure adds a message to the
 * validation context against the offending property.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using BRADEREX.AccAuthorization.BL.Setup;
using NHibernate.Validator.Engine;
using MiroLin.BL.Validation;
using MiroLin.BL.Validation.CustomValidation.Core;

namespace BRADEREX.AccAuthorization.Web.Models.AccountAuthorization {
	public class AccAuthBatchDoubleSignatureValidator
		: ValidationDefEx<AccAuthBatchDoubleSignature> {
		public AccAuthBatchDoubleSignatureValidator() {
			// Delegators and Accounts must be non-empty, and each of their elements must pass its
			// own validation.
			Define(x => x.Delegators).HasValidElements().And.NotEmpty();
			Define(x => x.Accounts).HasValidElements().And.NotEmpty();
			Define(x => x.PackCode).NotNullableAndNotEmpty();

			Define(x => x.Types).NotEmpty().And.HasValidElements();
			Define(x => x.DelegateeFirstSignGroup).HasValidElements();
			Define(x => x.DelegateeSecondSignGroup).HasValidElements();

			Define(x => x.DelegateesFirstSingature).HasValidElements();
			Define(x => x.DelegateesSecondSignature).HasValidElements();
			Define(x => (Enum)x.DelegateeMode).NotNullable();
			Define(x => x.FirstSignatureType).NotNullable();
			Define(x => x.SecondSignatureType).NotNullable();

			// An EndDate equal to StartDate passes; only an end before the start fails.
			DefineRelation(x => x.EndDate, Relation.GreaterOrEqualTo, x => x.StartDate);

			ValidateInstance
				.By((template, validationContext) => {
					// isValid starts true and each failed check clears it, so every check still
					// runs and all applicable messages are reported rather than only the first.
					var isValid = true;

					switch (template.DelegateeMode) {
						case BatchDelegateeMode.Delegatee:
							// Overlap is tested only when both sets exist, and it is reported on
							// the second set. For example, an employee present in both sets yields
							// an error on DelegateesSecondSignature.
							if (template.DelegateesFirstSingature != null && template.DelegateesSecondSignature != null &&
								template.DelegateesFirstSingature
									.Any(fSign => template.DelegateesSecondSignature.Contains(fSign))) {
								validationContext.AddInvalid<AccAuthBatchDoubleSignature,
									ISet<Employee2Auth>>(
									SR.EmployeeAlreadyUsed, emp => emp.DelegateesSecondSignature);

								isValid = false;
							}

							// This check is independent of the overlap test, so two empty sets
							// produce two separate messages.
							if (template.DelegateesFirstSingature == null || template.DelegateesFirstSingature.Count == 0) {
								isValid = false;
								validationContext.AddInvalid<AccAuthBatchDoubleSignature,
									ISet<Employee2Auth>>
									(SR.BatchCreateDelagateeEmpty, emp => emp.DelegateesFirstSingature);
							}

							if (template.DelegateesSecondSignature == null || template.DelegateesSecondSignature.Count == 0) {
								isValid = false;
								validationContext.AddInvalid<AccAuthBatchDoubleSignature,
									ISet<Employee2Auth>>
									(SR.BatchCreateDelagateeEmpty, emp => emp.DelegateesSecondSignature);
							}

							break;
						case BatchDelegateeMode.Group:
							// This is the same overlap test for groups, reported on the
							// second-signature group.
							if (template.DelegateeFirstSignGroup != null && template.DelegateeSecondSignGroup != null &&
								template.DelegateeFirstSignGroup
									.Any(fSign => template.DelegateeSecondSignGroup.Contains(fSign))) {
								validationContext.AddInvalid<AccAuthBatchDoubleSignature,
									ISet<EmployeeGroup>>(
									SR.GroupAlreadyUsed, emp => emp.DelegateeSecondSignGroup);

								isValid = false;
							}

							if (template.DelegateeFirstSignGroup == null || template.DelegateeFirstSignGroup.Count == 0) {
								isValid = false;
								validationContext.AddInvalid<AccAuthBatchDoubleSignature,
									ISet<EmployeeGroup>>
									(SR.BatchCreateDelagateeGroupEmpty, emp => emp.DelegateeFirstSignGroup);
							}

							if (template.DelegateeSecondSignGroup == null || template.DelegateeSecondSignGroup.Count == 0) {
								isValid = false;
								validationContext.AddInvalid<AccAuthBatchDoubleSignature,
									ISet<EmployeeGroup>>
									(SR.BatchCreateDelagateeGroupEmpty, emp => emp.DelegateeSecondSignGroup);
							}

							break;
						default:
							// Any mode other than Delegatee or Group fails without adding a
							// message.
							isValid = false;
							break;
					}

					// Signature types are compared by Id. The check runs only when both are set,
					// since missing types are covered by the NotNullable rules above.
					if (template.SecondSignatureType != null && template.FirstSignatureType != null &&
						template.SecondSignatureType.Id == template.FirstSignatureType.Id) {
						isValid = false;
						validationContext.AddInvalid<AccAuthBatchDoubleSignature,
							SignatureType>(
							SR.SignaturesDifferent, deleg => deleg.SecondSignatureType);
					}

					return isValid;
				});
		}
	}
}
