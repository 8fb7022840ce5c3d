/*
 * Works out the values of cash reconciliation rule parameters for one account. The direction
 * parameter gives "1" or "-1", the discrepancy limit parameter gives a number or a formula string,
 * and any other code gives an empty string. The discrepancy limit is read first from the
 * process-to-rule link, then converted into the account currency. The link supplies the rule's own
 * limit when the statement relation is Explicit, or its own limit when it is Paramaters. Only when
 * that step gives null or empty does the account's discrepancy limit repository supply the value.
 * A percentage limit becomes the expression "<value> * (ABS(CrBnkAmnt)/100)".
 */
namespace BRADEREX.Cash.BL.Setup.AutoRec
{
	using System;
	using System.Collections.Generic;
	using System.Globalization;

	using BRADEREX.Cash.BL.Helpers;
	using BRADEREX.Cash.BL.Modularity;
	using BRADEREX.GeneralSetup.BL;

	using NHibernate.Mapping.ByCode;

	using MiroLin.BL;
	using MiroLin.BL.EntityConfiguration.Attributes;
	using MiroLin.BL.EntityUsage;
	using MiroLin.BL.Localization;
	using MiroLin.Tech.BL.RecEngine;
	using MiroLin.Tools;
	using SR = BRADEREX.Cash.BL.SR;

	[DisplayResource(typeof(SR))]
	[ClassId("9B3CE076-C9DD-4F97-ACB7-6E9AF381CEFA")]
	[DisplayEntityName("ReconciliationParam", typeof(SR))]
	[LookupEntity(false)]
	[EntityCategory(typeof(SetupRecCategoryCash), EntityUsage.AllPossible, false, 31)]
	public class CashRcnPrm : RcnRuleParamBase<CashRcnPrm, CashRcnRule>
	{
		public const string PRM_FLWCODE1 = "FlwCode1";

		public const string PRM_BNK_TP1 = "BnkTp1";

		public const string PRM_FLWCODE2 = "FlwCode2";

		public const string PRM_BNK_TP2 = "BnkTp2";

		/// <summary>
		/// p2RuleId picks the process-to-rule link whose limit takes priority, and
		/// process2PrmsValues is not read here.
		/// </summary>
		public override string CalculateParamValue(CashRcnPrm prmToCalculate, IDictionary<string, string> otherParamsVals, IDictionary<string, string> process2PrmsValues, long p2RuleId)
		{
			if (prmToCalculate == null)
			{
				throw new ArgumentNullException(nameof(prmToCalculate));
			}

			if (otherParamsVals == null)
			{
				throw new ArgumentNullException(nameof(otherParamsVals));
			}

			const string CONVERTION_FEE_FORMULA = " * (ABS(CrBnkAmnt)/100)";
			const string ReconDir = "ReconDir";
			const string DiscrepancyLimit = "DiscrepancyLimit";

			// The "Acc" key is read before the code is checked, so even the ReconDir parameter
			// fails with KeyNotFoundException when it is missing.
			string accIdStr = otherParamsVals["Acc"];

			if (prmToCalculate.Code == ReconDir)
			{
				return CashRcnInfoHelper.IsOppositeDirectionByAccount() ? "-1" : "1";
			}

			if (prmToCalculate.Code != DiscrepancyLimit)
			{
				return string.Empty;
			}

			// long.Parse throws on a non-numeric account id. The account is loaded with its
			// details because the currency conversion reads acc2Cash.Master.
			Account2Cash acc2Cash = IocContainer.Get<IRepository<Account2Cash, long>>().Get(long.Parse(accIdStr), EagerLoadingMode.CascadeDetails);
			string discrepLimitStr = GetDiscrepancyLimitString(IocContainer.Get<IRepository<CashRcnProcess2Rule, long>>().Get(p2RuleId), acc2Cash);

			if (!discrepLimitStr.IsNullOrEmpty())
			{
				return discrepLimitStr;
			}

			// This fallback runs only when the link gives nothing, for example when it holds a
			// zero fixed amount. The limit is looked up for both automatic and manual
			// reconciliation as of the current time, and the percentage flag comes back through
			// isPerc.
			decimal discrepLimit = IocContainer.Get<ICashDiscrepancyLimitRepository>().GetDiscrepancyLimitByAccount(acc2Cash, CashDiscrepancyApplicability.Automatic | CashDiscrepancyApplicability.ManualRec, out bool isPerc, DateTime.Now);
			// With the invariant "0.###" format a limit of 12.5 becomes "12.5" and 0.12345 becomes
			// "0.123", whatever the thread culture is.
			discrepLimitStr = discrepLimit.ToString("0.###", CultureInfo.InvariantCulture);

			if (isPerc)
			{
				// A 2 percent limit becomes "2 * (ABS(CrBnkAmnt)/100)", a formula for the engine
				// to evaluate and not a number.
				discrepLimitStr += CONVERTION_FEE_FORMULA;
			}

			return discrepLimitStr;
		}

		private static string GetDiscrepancyLimitString(CashRcnProcess2Rule p2rule, Account2Cash acc2Cash)
		{
			if (p2rule != null)
			{
				return GetConvertedDiscrepancyString(acc2Cash, p2rule);
			}

			return null;
		}

		private static string GetConvertedDiscrepancyString(Account2Cash acc2Cash, CashRcnProcess2Rule p2rule)
		{
			// For any statement relation other than Explicit or Paramaters these defaults remain:
			// a zero fixed amount, which returns null so the caller falls back to the repository.
			decimal discrAmount = default(decimal);
			Currency discrCur = null;
			bool discrIsPerc = false;

			switch (p2rule.Rule.StatementRelation)
			{
				case StatementRelation.Explicit:
				{
					discrAmount = Convert.ToDecimal(p2rule.Rule.DiscrAmount);
					discrCur = p2rule.Rule.DiscrCurrency;
					discrIsPerc = p2rule.Rule.DiscrIsPercentage;

					break;
				}

				case StatementRelation.Paramaters:
				{
					discrAmount = Convert.ToDecimal(p2rule.DiscrAmount);
					discrCur = p2rule.DiscrCurrency;
					discrIsPerc = p2rule.DiscrIsPercentage;

					break;
				}
			}

			string discrepLimitStr = discrAmount.ToString("0.###", CultureInfo.InvariantCulture);

			if (discrIsPerc)
			{
				// The percentage test comes before the zero test, so a 0 percent limit yields "0 *
				// (ABS(CrBnkAmnt)/100)" and never reaches the repository fallback.
				return discrepLimitStr + " * (ABS(CrBnkAmnt)/100)";
			}

			// Null, not "0", tells the caller that no link-level fixed limit exists.
			if (discrAmount == decimal.Zero)
			{
				return null;
			}

			// A limit already in the account's currency is returned as formatted, with no rate
			// lookup.
			if (discrCur?.Id == acc2Cash.Master.Currency.Id)
			{
				return discrepLimitStr;
			}

			CurrencyRateQuote cur = CurrencyRateQuoteHelper.GetQuote(acc2Cash.Master, discrCur?.Id, acc2Cash.Master.Currency.Id, RateDirection.Credit, DateTime.Now, null);
			// The credit rate for now is applied and the product is rounded to 4 places, then
			// formatting trims it to 3. For example, 10 at a rate of 1.23456 gives 12.3456 and
			// then "12.346".
			decimal result = Math.Round(discrAmount * cur.CalcRate, 4, MidpointRounding.AwayFromZero);
			return result.ToString("0.###", CultureInfo.InvariantCulture);
		}
	}
}
