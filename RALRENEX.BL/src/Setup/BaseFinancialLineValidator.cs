/*
 * Validates financial lines and their fees, details and links to transactions, reporting every
 * broken rule to the validation context rather than stopping at the first. The constructor
 * declares simple property rules and one instance rule that runs the cross-field checks in
 * sequence, calling ValidateFinLineFees partway through and threading a single isValid flag
 * through every step. The instance rule returns early in two places: when any detail has no
 * currency, and when the line is not linked to a transaction. Only after that second exit does it
 * compare the line with its persisted state and with transactions that use it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using BRADEREX.GeneralSetup.BL;
using NHibernate.Validator.Engine;
using MiroLin.BL;
using MiroLin.BL.Localization;
using MiroLin.BL.Validation;
using MiroLin.Tech.BL.Localization;
using MiroLin.Tools;
using RALRENEX.BL.Data.Transactions;
using RALRENEX.BL.Setup.Accounts;
using RALRENEX.BL.Setup.FinLine;
using RALRENEX.BL.Setup.FinLine.Fees;
using RALRENEX.BL.Setup.Parties;
using RALRENEX.BL.Setup.Transaction;

namespace RALRENEX.BL.Setup
{
	/// <summary>
	/// Generic over T so derived financial line types reuse these rules; T must be a
	/// BaseFinancialLine, which lets the cast of the stored old state back to T succeed.
	/// </summary>
	public class BaseFinancialLineValidator<T> : ValidationDefEx<T>
		where T : BaseFinancialLine
	{
		/// <summary>
		/// Checks every fee of the line against its sibling fees and the line's own dates and
		/// currency. The incoming isValid is returned unchanged unless some fee fails, so a failure
		/// found earlier in the caller is never reset to true.
		/// </summary>
		private static bool ValidateFinLineFees(T line, IConstraintValidatorContext validationContext, bool isValid)
		{
			foreach (FinLineFee fee in line.Fees)
			{
				// Siblings are fees of the same Type, excluding the current fee by reference; the
				// step-level group checks further down depend on this set.
				var otherFees = line.Fees.Where(x => x.Type == fee.Type && x != fee);

				bool isDurationTypeFee = fee.Type != FinLineFeeType.OneTimeAmount;
				// Only siblings with Single calculation type take part in the overlap and
				// same-date checks, so members of a step-level group may share periods.
				var feesToCheck = otherFees.Where(x => x.CalcType == FinLineFeeCalculationType.Single);

				// A sibling conflicts when its range contains this fee's start or end date. For
				// example, a sibling running from 1 to 10 March conflicts with a fee starting on 5
				// March. One-time fees only conflict when their start dates are equal.
				var isIntersectingWithOtherFees = isDurationTypeFee
					? feesToCheck.Any(x => (x.StartDate <= fee.StartDate && x.EndDate >= fee.StartDate) || (x.StartDate <= fee.EndDate && x.EndDate >= fee.EndDate))
					: feesToCheck.Any(x => x.StartDate == fee.StartDate);

				if (isIntersectingWithOtherFees)
				{
					isValid = false;
					validationContext.AddInvalid(string.Format(LocalizationHelper.CurrentUserCultureInfo, isDurationTypeFee ? SR.ErrorFinLinePeriodicalFeeWithOverlappingPeriod : SR.ErrorFinLineSeveralOneTimeFeesOnTheSameDate,
						LocalizationHelper.GetEnumElementCaption(fee.Type),
						fee.StartDate.ToString(UserCultureLocalizationHelper.ShortDateFormat),
						fee.EndDate.ToString(UserCultureLocalizationHelper.ShortDateFormat)));
				}

				if (fee.Ccy == null)
				{
					isValid = false;
					// Formatted with the invariant culture, unlike the other fee messages, which
					// use the current user's culture.
					validationContext.AddInvalid(string.Format(Cult.Inv(), MiroLin.Tech.BL.SR.FieldOfEntityIsMandatoryError, SR.Currency, SR.Fee));
				}
				else if (fee.Ccy.Id != line.Currency?.Id)
				{
					// A currency that differs from the line's is allowed for the other fee types;
					// only the three percentage-based types report an error.
					switch (fee.Type)
					{
						case FinLineFeeType.PercentOfAuthorization:
						case FinLineFeeType.PercentOfUtilization:
						case FinLineFeeType.PercentOfNonUtilization:
							isValid = false;
							validationContext.AddInvalid(string.Format(LocalizationHelper.CurrentUserCultureInfo, SR.ErrorFinLinePercentFeeNotInGlobalCurrency, LocalizationHelper.GetEnumElementCaption(fee.Type)));
							break;
					}
				}

				// Only the date parts of the fee's dates are compared with the line's validity
				// bounds, so a time of day on a fee date cannot by itself push it outside the
				// range.
				if (fee.StartDate.Date < line.ValidityFrom)
				{
					isValid = false;
					validationContext.AddInvalid(string.Format(LocalizationHelper.CurrentUserCultureInfo, SR.ErrorFinLineFeeStartDateIsEarlierThanValidityFromDate, LocalizationHelper.GetEnumElementCaption(fee.Type), fee.StartDate.ToString(UserCultureLocalizationHelper.ShortDateFormat)));
				}

				if (fee.EndDate.Date > line.ValidityTo)
				{
					isValid = false;
					validationContext.AddInvalid(string.Format(LocalizationHelper.CurrentUserCultureInfo, SR.ErrorFinLineFeeEndDateIsLaterThanValidityToDate, LocalizationHelper.GetEnumElementCaption(fee.Type), fee.EndDate.ToString(UserCultureLocalizationHelper.ShortDateFormat)));
				}

				// Duration fees need an end date strictly after the start date, and equal dates
				// fail. One-time fees are exempt because only their start date is used.
				if (fee.EndDate.Date <= fee.StartDate.Date && isDurationTypeFee)
				{
					isValid = false;

					string feeCaption = LocalizationHelper.GetEnumElementCaption(fee.Type);
					string endDateCaption = LocalizationHelper.GetPropertyCaption(fee.GetType(), nameof(FinLineFee.EndDate), null, -1, -1, true);
					string startDateCaption = LocalizationHelper.GetPropertyCaption(fee.GetType(), nameof(FinLineFee.StartDate), null, -1, -1, true);

					// The message is built by concatenation and formatted without an explicit
					// culture, so the parts around the two dates are not localized.
					string dateGreaterThanValue = fee.EndDate.Date.ToString(UserCultureLocalizationHelper.ShortDateFormat) + " of Fee (" + feeCaption + " - " + endDateCaption + ")";
					string dateLessThanValue = fee.StartDate.Date.ToString(UserCultureLocalizationHelper.ShortDateFormat) + " (" + feeCaption + " - " + startDateCaption + ")";

					string message = string.Format(SR.ErrorDateMustBeGreaterThan, dateGreaterThanValue, dateLessThanValue);

					validationContext.AddInvalid(message);
				}

				// Non-Single fees of one Type form a step-level group. Each member is checked in
				// turn, so a broken group reports its error once per member fee.
				if (fee.CalcType != FinLineFeeCalculationType.Single)
				{
					// A copy is made so that adding the current fee leaves the otherFees query
					// itself unchanged.
					var otherFeesIncludingThis = otherFees.ToList();
					otherFeesIncludingThis.Add(fee);

					// Any sibling of the same Type with a different calculation type, including a
					// Single one, makes the group inconsistent.
					if (otherFees.Any(x => x.CalcType != fee.CalcType))
					{
						isValid = false;
						validationContext.AddInvalid(string.Format(LocalizationHelper.CurrentUserCultureInfo, SR.ErrorFinLineMoreThanOneStepLevelGroupForSameFeeType,
							LocalizationHelper.GetEnumElementCaption(fee.Type)));
					}
					else
					{
						// A group needs exactly one fee with zero ceiling. For example, ceilings
						// of 1000, 5000 and 0 pass, while 1000 and 5000 alone, or two zeros, fail.
						if (otherFeesIncludingThis.Count(x => x.Ceiling == 0) != 1)
						{
							isValid = false;
							validationContext.AddInvalid(string.Format(LocalizationHelper.CurrentUserCultureInfo, SR.ErrorFinLineStepLevelGroupWithoutFeeWithZeroCeiling,
								LocalizationHelper.GetEnumElementCaption(fee.Type)));
						}

						// All members must share start date, end date and currency. Null
						// currencies compare equal through the null-conditional Id.
						if (otherFees.Any(x => x.StartDate != fee.StartDate || x.EndDate != fee.EndDate || x.Ccy?.Id != fee.Ccy?.Id))
						{
							isValid = false;
							validationContext.AddInvalid(string.Format(LocalizationHelper.CurrentUserCultureInfo, SR.ErrorFinLineMembersOfStelLevelGroupWithDifferentCcyAndDates,
								LocalizationHelper.GetEnumElementCaption(fee.Type)));
						}
					}
				}
			}

			return isValid;
		}

		/// <summary>
		/// Property rules are declared first; the instance rule runs the cross-field checks, which
		/// cannot be expressed per property.
		/// </summary>
		public BaseFinancialLineValidator()
		{
			// Code must be unique across stored lines as well as present and non-empty.
			DefineUniqueIndex(x => x.Code);
			Define(x => x.Code).NotNullableAndNotEmpty();
			Define(x => x.Description).NotNullableAndNotEmpty();
			Define(x => x.Currency).NotNullable();
			Define(x => x.CounterpartyBank).NotNullable();

			DefineComparison(x => x.Amount).Compare(MiroLin.BL.Validation.CustomValidation.Core.Relation.NotEqualTo, 0M);

			ValidateInstance.By((line, validationContext) =>
			{
				bool isValid = true;

				// Each selection collection may be empty only when its matching All flag is set.
				if (line.TrnTypes.Count == 0 && !line.AllTrnTypes)
				{
					isValid = false;
					validationContext.AddInvalid(ErrorAtLeastOneEntityMustBeSelected(SR.TransactionType));
				}

				if (line.Companies.Count == 0 && !line.AllCompanies)
				{
					isValid = false;
					validationContext.AddInvalid(ErrorAtLeastOneEntityMustBeSelected(SR.Company));
				}

				if (line.CounterpartyBranches.Count == 0 && !line.AllCounterparties)
				{
					isValid = false;
					validationContext.AddInvalid(ErrorAtLeastOneEntityMustBeSelected(SR.Counterparty));
				}

				if (line.Accounts.Count == 0 && !line.AllAccounts)
				{
					isValid = false;
					validationContext.AddInvalid(ErrorAtLeastOneEntityMustBeSelected(SR.Account));
				}
				else if (!line.AllAccounts)
				{
					// When specific accounts are chosen, each must be owned by one of the selected
					// companies and sit in one of the selected branches. Either check is skipped
					// when its collection is empty.
					foreach (var account in line.Accounts)
					{
						var companiesOfLine = line.Companies;
						if (companiesOfLine.Count > 0 && !companiesOfLine.Select(x => x.Id).Contains(account.Master.AccOwner.Id))
						{
							isValid = false;
							validationContext.AddInvalid(SR.ErrorEachAccountMustBelongToAtLeastOneSelectedCompany);
						}

						var banksOfLine = line.CounterpartyBranches;
						if (banksOfLine.Count > 0 && !banksOfLine.Select(x => x.Id).Contains(account.GetAccount().Branch.Id))
						{
							isValid = false;
							validationContext.AddInvalid(SR.ErrorEachAccountMustBelongToAtLeastOneBankBranchOfSelectedBanks);
						}

						// The loop stops once isValid is false, which is also already the case
						// when an earlier check failed. Then only the first account is examined.
						if (!isValid)
						{
							break;
						}
					}
				}

				// Equal From and To dates pass; only a From date after To fails.
				if (line.ValidityFrom > line.ValidityTo)
				{
					isValid = false;
					string message = string.Format(Cult.Inv(), SR.ErrorDateMustBeGreaterThan, LocalizationHelper.GetPropertyCaption(line.GetType(), nameof(BaseFinancialLine.ValidityTo), null, -1, -1, true),
						LocalizationHelper.GetPropertyCaption(line.GetType(), nameof(BaseFinancialLine.ValidityFrom), null, -1, -1, true));

					validationContext.AddInvalid(message);
				}

				isValid = ValidateFinLineFees(line, validationContext, isValid);

				// Global-limit details cap the other details per currency, so they are split out
				// before the currency checks below.
				var limitDetails = line.Details.Where(x => x.DetailType == FinLineDetailType.GlobalLimit).ToList();
				var nonLimitDetails = line.Details.Where(x => x.DetailType != FinLineDetailType.GlobalLimit).ToList();

				if (!line.AllCompanies)
				{
					var validIds = line.Companies.Select(x => x.Id);
					// Company details with a null company are skipped here rather than reported.
					foreach (var invalidEntityDetail in line.Details.Where(x => x.DetailType == FinLineDetailType.Company && x.Company != null && !validIds.Contains(x.Company.Id)))
					{
						isValid = false;
						validationContext.AddInvalid(string.Format(LocalizationHelper.CurrentUserCultureInfo, SR.ErrorFinLineDetailWithInvalidEntity,
							LocalizationHelper.GetEnumElementCaption(FinLineDetailType.Company),
							invalidEntityDetail.Company.Master.Code));
					}
				}

				// With all counterparties, Counterparty details whose branch belongs to a
				// different bank are reported. Otherwise the explicitly selected branches are
				// checked against CounterpartyBank instead.
				foreach (string entityCode in (line.AllCounterparties
						? line.Details.Where(x => x.DetailType == FinLineDetailType.Counterparty && (x.Counterparty?.Master.GetUnproxied() as BankBranch)?.Bank.Id != line.CounterpartyBank?.Id).Select(d => d.Counterparty.MasterCode)
						: line.CounterpartyBranches.Where(b => b.Master.Bank.Id != line.CounterpartyBank?.Id).Select(b => b.MasterCode)))
				{
					isValid = false;
					validationContext.AddInvalid(string.Format(LocalizationHelper.CurrentUserCultureInfo, SR.ErrorFinLineDetailWithInvalidEntity,
						LocalizationHelper.GetEnumElementCaption(FinLineDetailType.Counterparty),
						entityCode));
				}

				if (!line.AllTrnTypes)
				{
					var validIds = line.TrnTypes.Select(x => x.Id);
					foreach (var invalidEntityDetail in line.Details.Where(x => x.DetailType == FinLineDetailType.TrnType && !validIds.Contains(x.TrnType.Id)))
					{
						isValid = false;
						validationContext.AddInvalid(string.Format(LocalizationHelper.CurrentUserCultureInfo, SR.ErrorFinLineDetailWithInvalidEntity,
							LocalizationHelper.GetEnumElementCaption(FinLineDetailType.TrnType),
							invalidEntityDetail.TrnType.Code));
					}
				}

				// Leaves before the currency-based checks because they dereference Currency.Id on
				// every detail. No message is added at this point.
				if (line.Details.Where(x => x.Currency == null).ToList().Count > 0)
				{
					isValid = false;
					return isValid;
				}

				// Every currency used by a non-limit detail needs a global limit. For example,
				// limits in EUR with details in EUR and USD leave USD as invalid, and one message
				// is added per detail type that has a USD detail.
				var linelimitCcies = limitDetails.Select(d => d.Currency.Id).Distinct();
				var otherDetailCcies = nonLimitDetails.Select(d => d.Currency.Id).Distinct();
				var invalidCcies = otherDetailCcies.Except(linelimitCcies).ToList();
				if (invalidCcies.Count > 0)
				{
					isValid = false;
					foreach (var detailType in nonLimitDetails.Where(d => invalidCcies.Contains(d.Currency.Id)).Select(x => x.DetailType).Distinct())
					{
						validationContext.AddInvalid(string.Format(LocalizationHelper.CurrentUserCultureInfo, SR.ErrorCreditLineInvalidCciesInEntityDetails, LocalizationHelper.GetEnumElementCaption(detailType)));
					}
				}

				foreach (var otherDetail in nonLimitDetails)
				{
					// A detail whose currency has no limit was already reported above and is
					// skipped here. For example, a company detail of 600 against a 500 global
					// limit in the same currency fails.
					var limitDetail = limitDetails.Find(x => x.Currency.Id == otherDetail.Currency.Id);
					if (limitDetail != null && otherDetail.Amount > limitDetail.Amount)
					{
						isValid = false;
						validationContext.AddInvalid(string.Format(LocalizationHelper.CurrentUserCultureInfo, SR.ErrorFinLineDetailInvalidAmount,
							new object[]
							{
								LocalizationHelper.GetEnumElementCaption(otherDetail.DetailType),
								UserCultureLocalizationHelper.GetDecimalString(otherDetail.Amount, limitDetail.Currency.DecimalsNumber),
								otherDetail.Currency.Id,
								UserCultureLocalizationHelper.GetDecimalString(limitDetail.Amount, limitDetail.Currency.DecimalsNumber),
								otherDetail.Currency.Id,
							}));
					}
				}

				// Details are grouped by type, then by currency, keeping only currencies that
				// occur more than once within a type.
				var grouppedByDetailType = line.Details.GroupBy(k => k.DetailType, (k, v) => new KeyValuePair<FinLineDetailType, List<FinancialLineDetail>>(k, v.ToList())).ToDictionary(e => e.Key, e => e.Value);

				foreach (var currDetailType in grouppedByDetailType)
				{
					var grouppedByCcy = currDetailType.Value.GroupBy(k => k.Currency.Id, (k, v) => new KeyValuePair<string, List<FinancialLineDetail>>(k, v.ToList())).Where(kvp => kvp.Value.Count > 1).ToDictionary(e => e.Key, e => e.Value);
					foreach (var detail in grouppedByCcy)
					{
						// Global limits may not repeat a currency at all. For other types a repeat
						// is an error only when the same entity appears twice in that currency.
						if (currDetailType.Key == FinLineDetailType.GlobalLimit)
						{
							isValid = false;
							validationContext.AddInvalid(string.Format(LocalizationHelper.CurrentUserCultureInfo, SR.ErrorFinLineDetailWithCcyDuplicates, LocalizationHelper.GetEnumElementCaption(currDetailType.Key), detail.Key));
						}
						else
						{
							// The entity key is chosen from the detail type; any type other than
							// Company or Counterparty is keyed by TrnType.
							var counts = detail.Value.GroupBy(k => currDetailType.Key == FinLineDetailType.Company ? k.Company.Id : currDetailType.Key == FinLineDetailType.Counterparty ? k.Counterparty.Id : k.TrnType.Id).Where(g => g.Count() > 1).Select(k => k.Key).ToList();

							if (counts.Count != 0)
							{
								isValid = false;
								validationContext.AddInvalid(string.Format(LocalizationHelper.CurrentUserCultureInfo, SR.ErrorFinLineDetailWithCcyDuplicates, LocalizationHelper.GetEnumElementCaption(currDetailType.Key), detail.Key));
							}
						}
					}
				}

				// The checks below concern transactions that already use this line, so unlinked
				// lines finish here.
				if (!line.IsLinkedToTrn)
				{
					return isValid;
				}

				// Removing a transaction type or company that a linked transaction uses is
				// reported through the local helper, which also clears isValid.
				if (!line.AllTrnTypes) CheckIfEnteredItemsAreUsedInTrn(l => l.TrnTypes, t => t.GeneralInfo.Type);
				if (!line.AllCompanies) CheckIfEnteredItemsAreUsedInTrn(l => l.Companies, t => t.Participants.Company);
				if (!line.AllCounterparties)
				{
					var missedBranches = line.GetMissingBranchesThatAreUsedInTrn().Select(d => d?.Code).ToList();
					if (missedBranches.Count > 0)
					{
						isValid = false;
						validationContext.AddInvalid(string.Format(Cult.Inv(), SR.ErrorFinLineCollectionFieldIsUsedInTrn, LocalizationHelper.GetPropertyCaption(line.GetTypeUnproxied(), nameof(BaseFinancialLine.CounterpartyBranches), null, -1, -1, true), string.Join(", ", missedBranches)));
					}
				}

				// The persisted state is loaded so that the line's current values can be compared
				// with those already seen by transactions.
				var original = (T)EntityDirtyStateHelper.GetOldState(IocContainer.Get<ISessionHelper>(), line);
				// Compared by reference, so the check depends on both sides resolving to the same
				// entity instance when unchanged.
				if (original.CounterpartyBank != line.CounterpartyBank)
				{
					isValid = false;
					validationContext.AddInvalid(string.Format(Cult.Inv(), SR.ErrorFinLineFieldIsUsedInTransaction, LocalizationHelper.GetPropertyCaption(line.GetType(), nameof(BaseFinancialLine.CounterpartyBank), null, -1, -1, true), original.CounterpartyBank.MasterCode));
				}

				// Deleted details and modified, already-persisted ones are combined. Any such
				// detail on a transaction-linked line makes it invalid; new transient details are
				// allowed.
				var deletedAndModifiedDetails = line.CollectionGetDeletes(l => l.Details).Concat(line.Details.Where(d => d.IsDirty() && !d.IsTransient())).Distinct();
				if (deletedAndModifiedDetails.Any())
				{
					isValid = false;

					var deletedAndModifiedDetailsByDetailTypes = deletedAndModifiedDetails.GroupBy(item => item.DetailType);
					foreach (var detailsByDetailType in deletedAndModifiedDetailsByDetailTypes)
					{
						// The detail's type name is used through reflection as the name of the
						// property holding its entity. The shown value is that entity's Code or
						// MasterCode.
						IEnumerable<string> valuesToString = detailsByDetailType.Select(d => typeof(FinancialLineDetail).GetProperty(d.DetailType.ToStringEnum())?.GetValue(d)).Select(d => (d as IEntityWithCode)?.Code ?? (d as IEntityExtender)?.MasterCode);
						string values = string.Join(",", valuesToString);
						validationContext.AddInvalid(string.Format(Cult.Inv(), SR.ErrorFinLineCollectionFieldIsUsedInTrn, $"{detailsByDetailType.Key} {"Details"}", values));
					}
				}

				return isValid;

				// A local function that captures line, validationContext and isValid, so setting
				// isValid here changes the result returned by the enclosing rule.
				void CheckIfEnteredItemsAreUsedInTrn<TProperty>(System.Linq.Expressions.Expression<Func<BaseFinancialLine, IEnumerable<TProperty>>> lineCollectionExpression, System.Linq.Expressions.Expression<Func<BaseTransactionDI, TProperty>> trnPropExpression)
				{
					IEnumerable<TProperty> valuesMissingInCollection =
						line.CollectionGetMissingItemsThatAreUsedInTrn(lineCollectionExpression, trnPropExpression);

					if (valuesMissingInCollection.Any())
					{
						isValid = false;
						validationContext.AddInvalid(string.Format(Cult.Inv(),
							SR.ErrorFinLineCollectionFieldIsUsedInTrn,
							LocalizationHelper.GetPropertyCaption(new PropertyPathInfo(lineCollectionExpression), false, -1, -1),
							string.Join(",", valuesMissingInCollection.Select(d => (d as IEntityWithCode)?.Code ?? (d as IEntityExtender)?.MasterCode))));
					}
				}
			});
		}

		/// <summary>
		/// Internal so other validators in the assembly can produce the same message, formatted
		/// with the invariant culture.
		/// </summary>
		internal static string ErrorAtLeastOneEntityMustBeSelected(string entityName)
		{
			return string.Format(Cult.Inv(), SR.ErrorAtLeastOneEntityMustBeSelected, entityName);
		}
	}
}
