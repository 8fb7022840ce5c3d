/*
 * Versioned setup entity that holds a flow code, an account, a company, a bank, a branch and an
 * optional validity period, together with a fee, a return code and a fee account. The repository
 * selects rules by flow code, date and best account match. The validator requires Fee, FlowCode
 * and RetCode.
 */
using System;
using System.ComponentModel.DataAnnotations;
using BRADEREX.Cash.BL.Modularity;
using BRADEREX.GeneralSetup.BL;
using MiroLin.BL;
using MiroLin.BL.EntityUsage;
using MiroLin.BL.Localization;
using MiroLin.Tools;

namespace BRADEREX.Cash.BL.Setup
{
	[DisplayResource(typeof(SR))]
	[DisplayEntityName(nameof(SR.GeneralFeeIdentificationRule), typeof(SR))]
	[ClassId("B9A28631-16A1-48A9-8739-0F27B9D5681E")]
	[EntityCategory(typeof(BankConditionCategory), EntityUsage.AllPossible, false, 51)]
	public class GeneralFeeIdentificationRule : EntityVersioned<int>, GeneralSetup.BL.BMT.IBMTWithCompany<Account2Cash>
	{
		public virtual FlowCode FlowCode { get; set; }

		public virtual Account2Cash Account { get; set; }

		public virtual Company Company { get; set; }

		public virtual Bank Bank { get; set; }


		public virtual BankBranch BankBranch { get; set; }

		/// <summary>
		/// The repository treats a null StartDate or EndDate as an open end, and a rule with both
		/// null applies on any date.
		/// </summary>
		public virtual DateTime? StartDate { get; set; }

		[Display(Name = nameof(SR.DateEnd), ResourceType = typeof(SR))]
		public virtual DateTime? EndDate { get; set; }

		public virtual GeneralFee Fee { get; set; }

		public virtual FlowCode RetCode { get; set; }

		/// <summary>
		/// The NHibernate map stores this reference in column ACCFEE.
		/// </summary>
		public virtual Account2Cash FeeAccount { get; set; }
	}
}
