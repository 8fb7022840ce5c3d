/*
 * Adds cash-specific checks to the inherited unique, non-empty Code rule. Two conditional rules
 * tie DbFlow and CrFlow to the Category, and one instance rule checks each set flow or budget code
 * for the right direction and, for interco types, that all four interco flow codes exist. Each
 * failed check adds its own message.
 */
using MiroLin.BL.Validation;
using MiroLin.Tools;
using MiroLin.BL.Localization;
using MiroLin.BL.Validation.CustomValidation;
using NHibernate.Validator.Engine;
using System.Linq.Expressions;
using BRADEREX.GeneralSetup.BL;
using MiroLin.BL.Validation.CustomValidation.ConditionalValidation;
using MiroLin.BL.Validation.CustomValidation.ComparisonValidation;
using MiroLin.BL.Validation.CustomValidation.Core;

namespace BRADEREX.Cash.BL.Setup.Transaction
{
	/// <summary>
	/// Класс валидации основных полей вида транзакции.
	/// </summary>
	public class CashTransactionTypeValidator : BaseTransactionTypeValidator<CashTransactionType>
	{

        /// <summary>
        /// Конструктор
        /// </summary>
        public CashTransactionTypeValidator()
		{
			// Builds a rule that Category differs from the given value; the value is passed as its
			// enum name, e.g. Payment becomes "Payment".
			ComparisonRule<CashTransactionType, CashTransactionCategory> ComparisonRuleForAnyButTrnCategory(CashTransactionCategory trnCategory)
			{
				return new ComparisonRule<CashTransactionType, CashTransactionCategory>(x => x.Category, Relation.NotEqualTo, trnCategory.ToString());
			};

			// AND-chains Category differing from Balancing, Payment and SpotExchange, then ORs a
			// null comparison on DbFlow.
			DefineConditional(x => x.DbFlow, ConditionalChain.Create()
				.AndCondition(ComparisonRuleForAnyButTrnCategory(CashTransactionCategory.Balancing))
				.AndCondition(ComparisonRuleForAnyButTrnCategory(CashTransactionCategory.Payment))
				.AndCondition(ComparisonRuleForAnyButTrnCategory(CashTransactionCategory.SpotExchange))
				.OrCondition(new NullComparisonRule<CashTransactionType, FlowCode>(x => x.DbFlow, false)));
			// Same shape as the DbFlow chain but without Payment, so a Payment type is handled
			// differently for CrFlow than for DbFlow.
			DefineConditional(x => x.CrFlow, ConditionalChain.Create()
				.AndCondition(ComparisonRuleForAnyButTrnCategory(CashTransactionCategory.Balancing))
				.AndCondition(ComparisonRuleForAnyButTrnCategory(CashTransactionCategory.SpotExchange))
				.OrCondition(new NullComparisonRule<CashTransactionType, FlowCode>(x => x.CrFlow, false)));

			// Null codes are skipped here; the checks don't return early, so a type with a
			// credit-direction DbFlow and a debit-direction CrFlow gets two errors, each bound to
			// its property.
			ValidateInstance.By((type, validationContext) =>
			{
				var success = true;
				if (type.DbFlow is { } && type.DbFlow.FlowSubcategory.Direction != TrxDirection.Debit)
				{
					success = false;
					validationContext.AddInvalid(
						string.Format(Cult.Inv(), SR.ValidationErrMustBe, SR.DebitFlowCode, SR.Debit), (CashTransactionType x) => x.DbFlow);
				}
				if (type.CrFlow is { } && type.CrFlow.FlowSubcategory.Direction != TrxDirection.Credit)
				{
					success = false;
					validationContext.AddInvalid(
						string.Format(Cult.Inv(), SR.ValidationErrMustBe, SR.CreditFlowCode, SR.Credit), (CashTransactionType x) => x.CrFlow);
				}
				// Budget codes use BudgetCategoryDirection on their category, a separate enum from
				// the TrxDirection used for flows.
				if (type.DbBudg is { } && type.DbBudg.Category.Direction != BudgetCategoryDirection.Debit)
				{
					success = false;
					validationContext.AddInvalid(
						string.Format(Cult.Inv(), SR.ValidationErrMustBe, SR.DebitBudgetCode, SR.Debit), (CashTransactionType x) => x.DbBudg);
				}
				if (type.CrBudg is { } && type.CrBudg.Category.Direction != BudgetCategoryDirection.Credit)
				{
					success = false;
					validationContext.AddInvalid(
						string.Format(Cult.Inv(), SR.ValidationErrMustBe, SR.CreditBudgetCode,
							SR.Credit), (CashTransactionType x) => x.CrBudg);
				}
				if(type.HasInterco)
				{
					// The null-conditional chain fails a missing component and a component without
					// Flw alike; the message is attached to no property.
					if (type.CreditDevA?.Flw == null || type.DebitDevA?.Flw == null || type.CreditDevB?.Flw == null || type.DebitDevB?.Flw == null)
					{
						success = false;
						validationContext.AddInvalid(
							SR.AllIntercoFlowCodesRequired);
					}
				}
				return success;
			});

		}		
	}
}
