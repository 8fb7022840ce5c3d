/*
 * Declares the link between a reconciliation process and a rule, adding a per-process discrepancy
 * limit made of a currency, an amount and a percentage flag. RcnPrm reads this limit when the
 * rule's StatementRelation is Paramaters. The mapping stores the three values in the DLIM columns,
 * and the validator checks them only in that case. The tree comparer adds them to the main
 * comparison group.
 */
using System;
using BRADEREX.GeneralSetup.BL;
using MiroLin.BL;
using MiroLin.BL.Attributes;
using MiroLin.BL.Localization;
using MiroLin.BL.Validation;
using MiroLin.Tech.BL.EntityTree;
using MiroLin.Tech.BL.ExportImport.JSON;
using MiroLin.Tech.BL.RecEngine;
using MiroLin.Tools;
using NHibernate.Mapping.ByCode;
using NHibernate.Mapping.ByCode.Conformist;
using NHibernate.Validator.Constraints;
using MiroLin.BL.EntityConfiguration.Attributes;
using MiroLin.BL.EntityUsage;
using BRADEREX.Reconciliation.BL.Modularity;

namespace BRADEREX.Reconciliation.BL.Setup
{
	[DisplayResource(typeof(SR))]
	[ClassId("97F27E16-0F38-4212-A404-072B5D28066B")]
	[EntityCategory(typeof(SetupRecCategoryRec), default(EntityUsage), false, 100)]
	public class RcnProcess2Rule : RcnProc2RuleBase<RcnProcess, RcnRule>, IIntRecDiscrLimWithCur, IDiscrepancyLimitInternal
	{
		#region IRecProcess2RuleInteraface

		public virtual Currency DiscrCurrency { get; set; }

		[AmountForCurrency(nameof(DiscrCurrency))]
		public virtual decimal DiscrAmount { get; set; }

		public virtual bool DiscrIsPercentage { get; set; }

		#endregion IRecProcess2RuleInteraface
	}

	public class RcnProcess2RuleNhibMap : RcnProc2RuleBaseNhibMap<RcnProcess2Rule, RcnProcess, RcnRule>
	{
		public RcnProcess2RuleNhibMap() : base("RPRCS2RUL")
		{
			this.BasePropName(x => x.DiscrAmount, "DLIMAMNT");
			this.BasePropName(x => x.DiscrIsPercentage, "DLIMISPERC");
			this.BasePropName(x => x.DiscrCurrency, "DLIMCUR");
		}
	}

	public class RcnProcess2RuleValidator : ValidationDefEx<RcnProcess2Rule>
	{
		public RcnProcess2RuleValidator()
		{
			// Needed because the instance check below reads p2rule.Rule without a null test.
			Define(x => x.Rule)
				.NotNullable();

			this.ValidateInstance.By((p2rule, validationContext) =>
			{
				bool isValid = true;
				// Links whose rule is not Paramaters, or whose amount is zero, pass untouched;
				// RcnPrm ignores their link amount or treats zero as no limit.
				if (p2rule.Rule.StatementRelation == StatementRelation.Paramaters && p2rule.DiscrAmount != 0)
				{
					// An absolute limit needs a currency to convert from, but a percentage does
					// not; both errors can be reported in one pass.
					if (p2rule.DiscrCurrency == null && !p2rule.DiscrIsPercentage)
					{
						isValid = false;
						validationContext.AddInvalid<RcnProcess2Rule, Currency>(SR.Val_CurShouldBeDefined, r => r.DiscrCurrency);
					}

					if (p2rule.DiscrAmount < 0)
					{
						isValid = false;
						validationContext.AddInvalid<RcnProcess2Rule, decimal>(SR.Val_DiscrShouldBeGreaterThan0, r => r.DiscrAmount);
					}
				}
				return isValid;
			});
		}
	}

	public class RcnProcess2RuleTreeComparer : RcnProc2RuleBaseTreeComparer<RcnProcess2Rule, RcnProcess, RcnRule>
	{
		protected override void ConfigureMainGrp(EntityTreeSortGroup<RcnProcess2Rule> mainGrp)
		{
			if (mainGrp == null) throw new ArgumentNullException(nameof(mainGrp));
			base.ConfigureMainGrp(mainGrp);
			mainGrp.AddProperty(e => e.DiscrCurrency);
			mainGrp.AddProperty(e => e.DiscrAmount);
			mainGrp.AddProperty(e => e.DiscrIsPercentage);
		}
	}
}
