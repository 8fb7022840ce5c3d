using BRADEREX.GeneralSetup.BL;
using BRADEREX.Reconciliation.BL.Data;
using BRADEREX.Reconciliation.BL.Data.CorrespondenceTable;
using BRADEREX.Reconciliation.BL.Helpers;
using BRADEREX.Reconciliation.BL.Modularity;

using MiroLin.BL;
using MiroLin.BL.Attributes;
using MiroLin.BL.EntityConfiguration.Attributes;
using MiroLin.BL.EntityUsage;
using MiroLin.BL.Localization;
using MiroLin.BL.Validation;
using MiroLin.Tech.BL.RecEngine;
using MiroLin.Tools;



namespace BRADEREX.Reconciliation.BL.Setup
{
	/// <summary>
	/// Правило сопоставления
	/// </summary>
	[ClassId("0CB8B074-C339-4F00-BB54-29CEB390868B")]
	[DisplayResource(typeof(SR))]
	[DisplayEntityName(nameof(SR.ReconciliationRule), typeof(SR))]
	[ExcludeFromBatchUpdate]
	[EntityCategory(typeof(SetupRecCategoryRec), EntityUsage.AllPossible, false, 30)]
	[LookupEntity(false)]
	public class RcnRule : RcnRuleBase<RcnRule, RcnPrm, RcnRuleElement, RcnProcess, RcnProcess2Rule>, IIntRecDiscrLimWithCur, IDiscrepancyLimitInternal
	{
		#region Свойства

		/// <summary>
		/// Валюта контроля
		/// </summary>
		public virtual Currency DiscrCurrency { get; set; }

		/// <summary>
		/// Сумма
		/// </summary>
		[AmountForCurrency(nameof(DiscrCurrency))]
		public virtual decimal DiscrAmount { get; set; }

		/// <summary>
		/// Проценты?
		/// </summary>
		public virtual bool DiscrIsPercentage { get; set; }

		#endregion Свойства
	}
}
