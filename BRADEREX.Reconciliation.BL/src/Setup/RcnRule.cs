/*
 * Adds the rule-level discrepancy limit to the generic rule machinery. The tree comparer puts its
 * currency, amount and percentage flag into the main group, and the mapping stores them in the
 * same DLIM columns that the process-to-rule link mapping uses. The profile only closes its base
 * over this module's types.
 */
using System;
using BRADEREX.Reconciliation.BL.Setup;
using NHibernate.Mapping.ByCode;
using NHibernate.Mapping.ByCode.Conformist;
using NHibernate.Validator.Constraints;
using MiroLin.Tech.BL.RecEngine;
using MiroLin.Tech.BL.Security.Rights;
using MiroLin.Tools;
using System.Linq.Expressions;
using MiroLin.BL;
using MiroLin.BL.Validation;
using MiroLin.Tech.BL.EntityTree;
using MiroLin.BL.Attributes;
using BRADEREX.GeneralSetup.BL;
using MiroLin.Tech.BL.ExportImport.JSON;
using MiroLin.Tech.BL.ExportImport.Excel;
using MiroLin.BL.Localization;
using MiroLin.BL.EntityConfiguration.Attributes;
using MiroLin.BL.EntityUsage;

namespace BRADEREX.Reconciliation.BL.Setup
{
	public class RcnRuleTreeComparer : RcnRuleBaseTreeComparer<RcnRule, RcnPrm, RcnRuleElement, RcnProcess, RcnProcess2Rule>
	{
		protected override void ConfigureMainGrp(EntityTreeSortGroup<RcnRule> mainGrp)
		{
			if (mainGrp == null)
			{
				throw new ArgumentNullException(nameof(mainGrp));
			}

			base.ConfigureMainGrp(mainGrp);
			mainGrp.AddProperty(e => e.DiscrCurrency);
			mainGrp.AddProperty(e => e.DiscrAmount);
			mainGrp.AddProperty(e => e.DiscrIsPercentage);
		}
	}

	public class RcnRuleNhibMap : RcnRuleBaseNhibMap<RcnRule, RcnPrm, RcnRuleElement, RcnProcess, RcnProcess2Rule>
	{
		public RcnRuleNhibMap() : base("RUL")
		{
			// These rule values are the ones RcnPrm reads when the rule's StatementRelation is
			// Explicit.
			this.BasePropName(x => x.DiscrAmount, "DLIMAMNT");
			this.BasePropName(x => x.DiscrIsPercentage, "DLIMISPERC");
			this.BasePropName(x => x.DiscrCurrency, "DLIMCUR");
		}
	}

	public class RcnRuleProfilep : RcnRuleBaseProfile<RcnRule, RcnPrm, RcnRuleElement, RcnProcess, RcnProcess2Rule>
	{
	}
}
