/*
 * Validates a DI transaction type in stages through one rule registered in the constructor. First,
 * the category and subcategory must form a listed pair. Next, every bank flow the subcategory
 * requires must have a flow code, and so must every interco flow when HasInterco is set; each gap
 * adds a message to the validation context. Only if all of that passes are the directions of the
 * assigned codes compared with what the subcategory and category expect. The rule returns true
 * only when no message was added.
 */
using BRADEREX.Cash.BL.Setup;
using BRADEREX.Cash.BL.Setup.Transaction;
using BRADEREX.GeneralSetup.BL;
using MiroLin.BL;
using MiroLin.BL.Localization;
using MiroLin.Tools;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;

namespace RALRENEX.BL.Setup.Transaction
{
	public class DITransactionTypeValidator : BaseTransactionTypeValidator<DITransactionType>
	{
		public DITransactionTypeValidator()
		{
			// Within each stage every failure is reported, not only the first; result records
			// whether any check in the rule has failed so far.
			ValidateInstance.By((trnType, validationContext) =>
			{
				var result = true;

				// isBonded is true for every subcategory except BondCredit, and isAmortized for
				// every one except Discount; they decide whether the Initial and Amortization
				// flows are required and direction-checked.
				var isBonded = trnType.SubCategory != DITransactionSubCategory.BondCredit;
				var isAmortized = trnType.SubCategory != DITransactionSubCategory.Discount;
				var isMovableLeasing = trnType.SubCategory == DITransactionSubCategory.MovableLeasing;
				// Only Financing and Investment have an entry; the Initial code must match this
				// direction and the Amortization code must differ from it.
				var expectedDirections = new Dictionary<DITransactionCategory, TrxDirection>
				{
					[DITransactionCategory.Financing] = TrxDirection.Credit,
					[DITransactionCategory.Investment] = TrxDirection.Debit
				};

				// A category absent from the lookup, or a subcategory not listed under its
				// category, is reported against the SubCategory property and also blocks the
				// direction stage below.
				if (!DITransactionCategoryHelper.SubCategoriesByCategories.TryGetValue(trnType.Category, out var subCategories) || subCategories.NotContains(trnType.SubCategory))
				{
					result = false;
					validationContext.AddInvalid(SR.ErrorInvalidCategoryAndSubcategoryPair, (DITransactionType a) => a.SubCategory);
				}

				#region Flow assigned
				var bankFlows = trnType.BankFlows;

				var missingFlowCodes = new List<string>();

				// MovableLeasing requires eight leasing flows. Every other subcategory starts from
				// the interest, tax and fee flows and may gain Initial and Amortization below; for
				// example, Discount gets Initial but not Amortization, giving five required flows.
				var properties = isMovableLeasing
					? new List<string> {
						nameof(TrnTypeBankFlows.Rent),
						nameof(TrnTypeBankFlows.Charges),
						nameof(TrnTypeBankFlows.Taxes),
						nameof(TrnTypeBankFlows.IndemnityOfCancellation),
						nameof(TrnTypeBankFlows.PenaltyML),
						nameof(TrnTypeBankFlows.GuaranteePayment),
						nameof(TrnTypeBankFlows.GuaranteeRepayment),
						nameof(TrnTypeBankFlows.Residual)
					}
					: new List<string> {
						nameof(TrnTypeBankFlows.InterestsCredit),
						nameof(TrnTypeBankFlows.InterestsDebit),
						nameof(TrnTypeBankFlows.Tax),
						nameof(TrnTypeBankFlows.Fee)
					};

				if (!isMovableLeasing & isBonded)
				{
					properties.Add(nameof(TrnTypeBankFlows.Initial));
				}

				if (!isMovableLeasing & isAmortized)
				{
					properties.Add(nameof(TrnTypeBankFlows.Amortization));
				}

				// Each name is read by reflection from BankFlows. A null BankFlowData and a null
				// Flw both count as missing, and each missing name becomes its localized caption
				// for the message.
				missingFlowCodes.AddRange(properties
					.Where(n => (typeof(TrnTypeBankFlows).GetProperty(n).GetValue(bankFlows) as BankFlowData)?.Flw == null)
					.Select(n => LocalizationHelper.GetPropertyCaption(typeof(TrnTypeBankFlows), n)));

				if (missingFlowCodes.Count > 0)
				{
					result = false;
					foreach (var missingProeprty in missingFlowCodes)
						validationContext.AddInvalid(string.Format(SR.BankFlowCodeIsRequired, missingProeprty));
				}
				#endregion

				#region Interco assigned
				// The Initial pair is required only when isBonded and the Amortization pair only
				// when isAmortized; the interest, tax and fee pairs are always required,
				// MovableLeasing included.
				if (trnType.HasInterco)
				{
					var intercoFlows = trnType.IntercoFlows;
					var missingIndercoFlozCodes = new List<string>();

					if (intercoFlows.InitialCredit?.Flw == null & isBonded)
						missingIndercoFlozCodes.Add(SR.InitialCredit);

					if (intercoFlows.InitialDebit?.Flw == null & isBonded)
						missingIndercoFlozCodes.Add(SR.InitialDebit);

					if (intercoFlows.AmortizationCredit?.Flw == null & isAmortized)
						missingIndercoFlozCodes.Add(SR.AmortizationCredit);

					if (intercoFlows.AmortizationDebit?.Flw == null & isAmortized)
						missingIndercoFlozCodes.Add(SR.AmortizationDebit);

					if (intercoFlows.InterestsCredit?.Flw == null)
						missingIndercoFlozCodes.Add(SR.InterestsCredit);

					if (intercoFlows.InterestsDebit?.Flw == null)
						missingIndercoFlozCodes.Add(SR.InterestsDebit);

					if (intercoFlows.TaxCredit?.Flw == null)
						missingIndercoFlozCodes.Add(SR.TaxCredit);

					if (intercoFlows.TaxDebit?.Flw == null)
						missingIndercoFlozCodes.Add(SR.TaxDebit);

					if (intercoFlows.FeeCredit?.Flw == null)
						missingIndercoFlozCodes.Add(SR.FeeCredit);

					if (intercoFlows.FeeDebit?.Flw == null)
						missingIndercoFlozCodes.Add(SR.FeeDebit);

					if (missingIndercoFlozCodes.Count > 0)
					{
						result = false;
						foreach (var missingCode in missingIndercoFlozCodes)
							validationContext.AddInvalid(string.Format(SR.IntercoFlowCodeIsRequired, missingCode));
					}
				}
				#endregion

				#region Flow codes have required direction
				// Stopping here when anything failed lets the code below dereference required flow
				// codes, as the leasing loop does without a null check.
				if (!result)
					return false;

				if (trnType.SubCategory == DITransactionSubCategory.MovableLeasing)
				{
					// Each key is a property path, used both to read the code and to point the
					// error at that property; GuaranteeRepayment must be Credit and the other
					// seven Debit.
					var expectedFlowCodeDirections = new Dictionary<Expression<Func<DITransactionType, FlowCode>>, TrxDirection>
					{
						[x => x.BankFlows.Rent.Flw] = TrxDirection.Debit,
						[x => x.BankFlows.Charges.Flw] = TrxDirection.Debit,
						[x => x.BankFlows.Taxes.Flw] = TrxDirection.Debit,
						[x => x.BankFlows.IndemnityOfCancellation.Flw] = TrxDirection.Debit,
						[x => x.BankFlows.PenaltyML.Flw] = TrxDirection.Debit,
						[x => x.BankFlows.GuaranteePayment.Flw] = TrxDirection.Debit,
						[x => x.BankFlows.GuaranteeRepayment.Flw] = TrxDirection.Credit,
						[x => x.BankFlows.Residual.Flw] = TrxDirection.Debit
					};

					foreach (var flowCodeExpectedDirection in expectedFlowCodeDirections)
						if (flowCodeExpectedDirection.Key.Compile().Invoke(trnType).FlowSubcategory.Direction != flowCodeExpectedDirection.Value)
						{
							result = false;
							validationContext.AddInvalid(SR.ErrorWrongFlowCodeDirection, flowCodeExpectedDirection.Key);
						}
				}
				else
				{
					if (isBonded)
					{
						// The Initial code must point the same way as the category. For example,
						// the Financing category needs a Credit Initial code.
						if (trnType.BankFlows.Initial?.Flw?.FlowSubcategory.Direction != expectedDirections[trnType.Category])
						{
							result = false;
							validationContext.AddInvalid(SR.ErrorWrongFlowCodeDirection, (DITransactionType a) => a.BankFlows.Initial.Flw);
						}
					}

					if (isAmortized)
					{
						// The Amortization code must point the opposite way to the category. For
						// example, the Financing category rejects a Credit Amortization code.
						if (trnType.BankFlows.Amortization.Flw?.FlowSubcategory.Direction == expectedDirections[trnType.Category])
						{
							result = false;
							validationContext.AddInvalid(SR.ErrorWrongFlowCodeDirection, (DITransactionType a) => a.BankFlows.Amortization.Flw);
						}
					}

					// For every non-leasing subcategory, InterestsCredit must be Credit and
					// InterestsDebit must be Debit; a null code also fails these comparisons.
					if (trnType.BankFlows.InterestsCredit.Flw?.FlowSubcategory.Direction != TrxDirection.Credit)
					{
						result = false;
						validationContext.AddInvalid(SR.ErrorInterestCreditCodeIsNotCredit, (DITransactionType x) => x.BankFlows.InterestsCredit.Flw);
					}

					if (trnType.BankFlows.InterestsDebit.Flw?.FlowSubcategory.Direction != TrxDirection.Debit)
					{
						result = false;
						validationContext.AddInvalid(SR.ErrorInterestDebitCodeIsNotDebit, (DITransactionType x) => x.BankFlows.InterestsDebit.Flw);
					}

					// First throws when the subcategory belongs to no durability group, so any
					// subcategory reaching this point must be listed in SubCategoriesByDurability.
					var durability = DITransactionCategoryHelper.SubCategoriesByDurability.First(kvp => kvp.Value.Contains(trnType.SubCategory)).Key;
					// For Term durability, Tax and Fee must be present and must be
					// Debit. Other durabilities accept any direction for them.
					if (durability == DITransactionDurability.Term)
					{
						if (trnType.BankFlows.Tax.Flw == null)
						{
							result = false;
							validationContext.AddInvalid(
								string.Format(
									Cult.Inv(),
									MiroLin.Tech.BL.SR.FieldOfEntityIsMandatoryError,
									SR.Tax,
									"TransactionType"),
								(DITransactionType a) => a.BankFlows.Tax.Flw);
						}
						else if (trnType.BankFlows.Tax.Flw?.FlowSubcategory.Direction != TrxDirection.Debit)
						{
							result = false;
							validationContext.AddInvalid(SR.ErrorWrongFlowCodeDirection, (DITransactionType x) => x.BankFlows.Tax.Flw);
						}

						if (trnType.BankFlows.Fee.Flw == null)
						{
							result = false;
							validationContext.AddInvalid(
								string.Format(
									Cult.Inv(),
									MiroLin.Tech.BL.SR.FieldOfEntityIsMandatoryError,
									SR.Fee,
									"TransactionType"),
								(DITransactionType a) => a.BankFlows.Fee.Flw);
						}
						else if (trnType.BankFlows.Fee.Flw?.FlowSubcategory.Direction != TrxDirection.Debit)
						{
							result = false;
							validationContext.AddInvalid(SR.ErrorWrongFlowCodeDirection, (DITransactionType x) => x.BankFlows.Fee.Flw);
						}
					}
				}
				#endregion

				// True only if the direction stage also added no message.
				return result;
			});
		}
	}
}
