/*
 * Holds the cash pooling terms as a versioned entity with a long key that also implements
 * IBMTWithCompany over Account2Cash. Every member is a plain settable virtual property with no
 * logic, so the type itself checks neither ranges nor consistency. New instances start with the
 * checks ordered Align, Round, Compare.
 */
using System.Collections.Generic;
using MiroLin.BL;
using MiroLin.BL.EntityUsage;
using MiroLin.BL.Localization;
using MiroLin.Tools;
using Newtonsoft.Json;
using BRADEREX.Cash.BL.Modularity;
using BRADEREX.GeneralSetup.BL;
using BRADEREX.GeneralSetup.BL.BMT;

namespace BRADEREX.Cash.BL.Setup
{
	/// <summary>
	/// Cash pooling terms for one account, bank, branch, company or pool in one currency, with
	/// tolerances, retained balance and rounding limits.
	/// </summary>
	[DisplayResource(typeof(SR))]
	[DisplayEntityName("AutomaticCashPoolingTerm", typeof(SR))]
	[ClassId("CED1ED97-03DB-40E1-B35A-4E15CBDBED30")]
	[EntityCategory(typeof(OtherSetupCategory), EntityUsage.AllPossible, false, 20)]
	public class AutomaticCashPoolingTerm : EntityVersioned<long>, IBMTWithCompany<Account2Cash>
	{
		/// <summary>
		/// Main
		/// </summary>

		public virtual Account2Cash Account { get; set; }

		/// <summary>
		/// Account, Bank, BankBranch, Company and BankAccountsPool are separate nullable
		/// references, and nothing here stops more than one being set.
		/// </summary>
		public virtual Bank Bank { get; set; }

		public virtual BankBranch BankBranch { get; set; }

		public virtual Company Company { get; set; }

		public virtual BankAccountsPool BankAccountsPool { get; set; }

		public virtual Currency Currency { get; set; }

		public virtual BalancingType BalancingType { get; set; }

		/// <summary>
		/// Balancing
		/// </summary>

		public virtual decimal DebitTolerance { get; set; }

		/// <summary>
		/// Decimal limits default to zero on a new instance and have no sign or range check here.
		/// </summary>
		public virtual decimal CreditTolerance { get; set; }

		public virtual decimal BalanceToRetain { get; set; }

		public virtual DebitAmountProvider DebitAmountProvider { get; set; }

		/// <summary>
		/// Round up
		/// </summary>

		public virtual Roundup Roundup { get; set; }

		public virtual decimal MinTrAmountDebit { get; set; }

		public virtual decimal MinTrAmountCredit { get; set; }

		public virtual decimal AmountAlignmentDebit { get; set; }

		public virtual decimal AmountAlignmentCredit { get; set; }

		/// <summary>
		/// Checks
		/// </summary>
		[JsonProperty(DefaultValueHandling = DefaultValueHandling.Ignore)]
		public virtual IList<CheckOptions> CheckOptionsOrdered { get; set; } = new List<CheckOptions>() {CheckOptions.Align, CheckOptions.Round, CheckOptions.Compare};
	}
}
