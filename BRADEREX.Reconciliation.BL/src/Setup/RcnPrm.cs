/*
 * Computes reconciliation rule parameter values and declares the parameter entity's rights,
 * mapping and validator. CalculateParamValue branches on the parameter code: ReconDir becomes "-1"
 * or "1" from the account's direction, and DiscrepancyLimit is looked up in two places. It comes
 * first from the process-to-rule link, read from the rule or from the link according to
 * StatementRelation and converted to the account currency when needed, and otherwise from the
 * discrepancy limit repository. Any other code yields an empty string.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using BRADEREX.GeneralSetup.BL;
using MiroLin.BL;
using MiroLin.BL.Attributes;
using MiroLin.BL.EntityConfiguration.Attributes;
using MiroLin.BL.EntityUsage;
using MiroLin.BL.Localization;
using MiroLin.BL.Validation;
using MiroLin.Tech.BL;
using MiroLin.Tech.BL.EntityTree;
using MiroLin.Tech.BL.ExportImport.JSON;
using MiroLin.Tech.BL.RecEngine;
using MiroLin.Tech.BL.Security;
using MiroLin.Tech.BL.Security.Rights;
using MiroLin.Tools;
using NHibernate.Mapping.ByCode;
using NHibernate.Mapping.ByCode.Conformist;
using NHibernate.Validator.Constraints;
using BRADEREX.Reconciliation.BL.Modularity;
using System.Globalization;
using BRADEREX.Reconciliation.BL.Helpers;

namespace BRADEREX.Reconciliation.BL.Setup
{
	[DisplayResource(typeof(SR))]
	[DisplayEntityName("ReconciliationParam", typeof(SR))]
	[ClassId("30961A44-23C8-462A-AF3C-0110D18AE971")]
	[LookupEntity(false)]
	[EntityCategory(typeof(SetupRecCategoryRec), EntityUsage.AllPossible, false, 31)]
	public class RcnPrm : RcnRuleParamBase<RcnPrm, RcnRule>
	{
       public const string PRM_GL_TP1 = "GlTp1"; 
       public const string PRM_BNK_TP1 = "BnkTp1";
       public const string PRM_GL_TP2 = "GlTp2"; 
       public const string PRM_BNK_TP2 = "BnkTp2";

		public override string CalculateParamValue(RcnPrm prmToCalculate, IDictionary<string, string> otherParamsVals, IDictionary<string, string> process2PrmsValues, long p2RuleId)
		{
			if (prmToCalculate == null) throw new ArgumentNullException(nameof(prmToCalculate));
			if (otherParamsVals == null) throw new ArgumentNullException(nameof(otherParamsVals));

			// Read for every code, so each call needs an "Acc" entry holding a long; a missing key
			// is not turned into null, and long.Parse throws on non-numeric text.
			string accountId = otherParamsVals["Acc"];
			if (prmToCalculate.Code == "ReconDir")
			{
				// With the setting off, no account is loaded and null is passed to the direction
				// check.
				var acc = IocContainer.Get<RecDirectionCanBeRedefinedSetting>().Value ?
										IocContainer.Get<IRepository<Account2Rec, long>>().Get(long.Parse(accountId), EagerLoadingMode.None) : null;
				return RcnInfoHelper.IsOppositeDirectionByAccount(acc) ? "-1" : "1";
			}

			if (prmToCalculate.Code == "DiscrepancyLimit")
			{
				var acc = IocContainer.Get<IRepository<Account2Rec, long>>().Get(long.Parse(accountId), EagerLoadingMode.None);
				RcnProcess2Rule p2Rule = IocContainer.Get<IRepository<RcnProcess2Rule, long>>().Get(p2RuleId, EagerLoadingMode.CascadeDetails | EagerLoadingMode.FirstLevelRelations);
				// With no ReconDate key, FirstOrDefault returns a default pair and its null Value
				// goes to the calculator.
				DateTime reconDate = MiroLin.BL.SlidingDate.SlidingDateCalculator.CalculateDate(process2PrmsValues.FirstOrDefault(x => x.Key == "ReconDate").Value);

				//прежде чем вычислять лимит из ICM, надо посмотреть, может он уже прозначен на само правило или на его модификацию в данном процессе.
				var discrLimitString = GetDiscrepancyLimitString(p2Rule, acc, reconDate);
				if (!discrLimitString.IsNullOrEmpty())
					return discrLimitString;

				string res;
				var discrepancyLimitValue = IocContainer.Get<IDiscrepancyLimitRepository>().GetDiscrepancyLimitByAccount(acc, DiscrepancyApplicability.Automatic, out var discrLimitIsPercentage, reconDate);
				// Invariant culture keeps a dot separator inside the expression text; "0.###"
				// keeps up to three decimals, so 100 gives "100" and 1.23456 gives "1.235".
				res = discrepancyLimitValue.ToString("0.###", CultureInfo.InvariantCulture);
				// A 2.5 percent limit gives "2.5 * (ABS(CrBnkAmnt)/100)", which is 10 when
				// CrBnkAmnt is -400.
				if (discrLimitIsPercentage)
					res = res + " * (ABS(CrBnkAmnt)/100)"; //это хак. Если действует дискреп.лимит в процентах, то встраиваем формулу в выражение условия реконсихилиации. При этом лучше не использовать декларативные выражения
				return res;
			}
			return string.Empty;
		}

		private static string GetDiscrepancyLimitString(RcnProcess2Rule p2rule, Account2Rec acc2Rec, DateTime recDate)
		{
			if (p2rule != null)
				return GetConvertedDiscrepancyString(acc2Rec, p2rule, recDate);

			return null;
		}

		//возвращает дискрепанси лимит с учетом конвертации, если текущий рабочий счет отличается по валюте от того, что задан в процессе
		private static string GetConvertedDiscrepancyString(Account2Rec acc2Rec, RcnProcess2Rule p2rule, DateTime recDate)
		{
			// With any StatementRelation besides the two below, these defaults stay and the method
			// returns null.
			decimal discrAmount = 0;
			Currency discrCur = null;
			bool discrIsPercentage = false;
			switch (p2rule.Rule.StatementRelation)
			{
				case StatementRelation.Explicit:
					discrAmount = Convert.ToDecimal(p2rule.Rule.DiscrAmount);
					discrCur = p2rule.Rule.DiscrCurrency;
					discrIsPercentage = p2rule.Rule.DiscrIsPercentage;
					break;

				case StatementRelation.Paramaters:
					discrAmount = Convert.ToDecimal(p2rule.DiscrAmount);
					discrCur = p2rule.DiscrCurrency;
					discrIsPercentage = p2rule.DiscrIsPercentage;
					break;
			}
			var res = discrAmount.ToString("0.###", CultureInfo.InvariantCulture);
			// Tested before the zero check, so a 0 percent limit still returns text, and
			// percentages are never converted.
			if (discrIsPercentage)
				return res + " * (ABS(CrBnkAmnt)/100)";
			if (discrAmount == 0M)
				return null;
			// A null discrCur gives a null id, which cannot equal a set account currency id, so it
			// reaches the quote lookup.
			if (discrCur?.Id == acc2Rec.Master.Currency.Id)
				return res;
			var quote = CurrencyRateQuoteHelper.GetQuote(acc2Rec.Master, discrCur?.Id, acc2Rec.Master.Currency.Id, RateDirection.Credit, recDate, null);
			// Rounded to two places away from zero: 10 at rate 1.2345 gives 12.345, returned as
			// "12.35".
			return (Math.Round(discrAmount * quote.CalcRate, 2, MidpointRounding.AwayFromZero)).ToString("0.###", CultureInfo.InvariantCulture);
		}
	}

	[ClassId("A52A6466-D986-4AE0-BF40-4D62F6428C29")]
	public class RcnPrmRights : CrudRights<RcnPrm>
	{
		public override string NodeName
		{
			get
			{
				return SR.ReconciliationParam;
			}
		}
	}

	public class RcnPrmRightDef : RepositoryFunctionalRightDef<RcnPrm, long, IRepositoryExtended<RcnPrm, long>, RcnPrmRights>
	{
	}


	public class RcnPrmNhibMap : RcnRuleParamBaseNhibMap<RcnPrm, RcnRule>
	{
		public RcnPrmNhibMap() : base("RUL_PRM")
		{
		}
	}

	public class RcnPrmValidator : RcnRuleParamBaseValidator<RcnPrm, RcnRule>
	{
	}
}
