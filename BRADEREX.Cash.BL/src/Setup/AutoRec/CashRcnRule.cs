/*
 * Cash reconciliation rule entity. It extends the engine's rule base with a copy scheme, an
 * optional amount floor, exceed-amount and fee flags, and a discrepancy limit of amount, currency
 * and percentage flag. CashRcnPrm uses that limit when the statement relation is Explicit. The
 * generation flow codes are not stored on the rule. They are read back from the id list inside a
 * "{SimplCrCashTp1} IN (...)" filter script on the second side.
 */
namespace BRADEREX.Cash.BL.Setup.AutoRec
{
	using JetBrains.Annotations;
	using System;
	using System.Collections.Generic;
	using System.Linq;
	using System.Linq.Expressions;
	using System.Text.RegularExpressions;

	using MiroLin.BL;
	using MiroLin.BL.Attributes;
	using MiroLin.BL.EntityConfiguration;
	using MiroLin.BL.EntityConfiguration.Attributes;
	using MiroLin.BL.EntityUsage;
	using MiroLin.BL.Localization;
	using MiroLin.Tech.BL.ExportImport;
	using MiroLin.Tech.BL.ExportImport.JSON;
	using MiroLin.Tech.BL.RecEngine;
	using MiroLin.BL.Serialization;
	using MiroLin.Tech.BL.Security;
	using MiroLin.Tools;


	using NHibernate.Mapping.ByCode.Conformist;
	using NHibernate.Validator.Engine;

	using BRADEREX.Cash.BL.Modularity;
	using BRADEREX.Cash.BL.Setup.CopySchemeConfig;
	using BRADEREX.GeneralSetup.BL;
	using SR = BRADEREX.Cash.BL.SR;

	[ClassId("385222CD-386E-422E-93B0-20B99653EAD0")]
	[DisplayResource(typeof(SR))]
	[DisplayEntityName("ReconciliationRule", typeof(SR))]
	[LookupEntity(false)]
	[EntityCategory(typeof(SetupRecCategoryCash), EntityUsage.AllPossible, false, 30)]
	[ExcludeFromBatchUpdate]
	public class CashRcnRule : RcnRuleBase<CashRcnRule, CashRcnPrm, CashRcnRuleElement, CashRcnProcess, CashRcnProcess2Rule>,
		IIntCashDiscrLimWithCur
	{
		public virtual CopyScheme CopyScheme
		{
			get;
			set;
		}

		[CanBeNull]
		public virtual decimal? AmountFloor
		{
			get;
			set;
		}

		public virtual bool ExceedAmount
		{
			get;
			set;
		}

		public virtual bool GenerateFee
		{
			get;
			set;
		}

		public virtual Currency DiscrCurrency { get; set; }

		[AmountForCurrency(nameof(DiscrCurrency))]
		public virtual decimal DiscrAmount
		{
			get;
			set;
		}

		public virtual bool DiscrIsPercentage { get; set; }

		/// <summary>
		/// Returns an empty array unless the rule is Explicit and has a matching filter, so callers
		/// never receive null.
		/// </summary>
		[NotNull]
		public virtual IReadOnlyCollection<FlowCode> GetGenerationFlowCodes()
		{
			if (this.StatementRelation != StatementRelation.Explicit)
			{
				return Array.Empty<FlowCode>();
			}

			// Only second-side filters (IsEnt1 false) are searched. SingleOrDefault throws if more
			// than one of them starts with this prefix.
			string flw2CodeFilter = this.Filters.SingleOrDefault(x => !x.IsEnt1 && x.Script.StartsWith("{SimplCrCashTp1} IN", StringComparison.Ordinal))?.Script;

			if (string.IsNullOrEmpty(flw2CodeFilter))
			{
				return Array.Empty<FlowCode>();
			}

			IRepository<FlowCode, int> flowCodeRepo = IocContainer.Get<IRepository<FlowCode, int>>();
			// The script "{SimplCrCashTp1} IN (3,7)" captures "3,7" and yields ids 3 and 7. Empty
			// parentheses give one empty string, so int.Parse throws FormatException.
			IEnumerable<int> ids = new Regex(@"\((?'PS'.*?)\)").Match(flw2CodeFilter).Groups["PS"].Value.Split(',').Select(int.Parse);

			// Ids that match no flow code are simply absent from the result.
			return flowCodeRepo.Queryable.Where(x => ids.Contains(x.Id)).ToList();
		}
	}
}
