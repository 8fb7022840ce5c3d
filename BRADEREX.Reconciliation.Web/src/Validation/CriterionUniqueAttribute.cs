/*
 * Marks a criterion name as needing to be unique. The attribute holds only a localized message and
 * contains no checking logic.
 */
using System.Web.Mvc;
using BRADEREX.Reconciliation.BL;
using NHibernate.Validator.Engine;
using MiroLin.BL.Localization;
using ALRIMEX.Web.Main.Models.Validation;

namespace BRADEREX.Reconciliation.Web.Validation
{
	/// <summary>
	/// Отвечает за проверку уникальности наименования критерия
	/// </summary>
	public sealed class CriterionUniqueAttribute : LocalizedMessageAttribute, IRuleArgs
	{
		/// <summary>
		/// Hides the base Message with a new property set to the same resource text that the
		/// constructor passes to the base.
		/// </summary>
		public new string Message { get; set; } = BL.SR.CriteriaNameIsUnique;

		public CriterionUniqueAttribute() : base(BL.SR.CriteriaNameIsUnique, typeof(BL.SR))
		{ }
	}
}
