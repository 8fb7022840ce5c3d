/*
 * Holds one versioned bank contract term. It is tied to an account, bank branch, bank or company
 * and carries the authorization limit, balance options, allowance and fee amounts with their
 * currencies, periodicity, and reworking and anticipation switches. BankContractTermNhibMap maps
 * it to storage, BankContractTermTreeComparer orders it in entity trees, and
 * BankContractTermValidator checks it. The validator requires at least one of the four owners and
 * a currency for each nonzero limit, allowance or fee amount.
 */
namespace BRADEREX.Cash.BL.Setup
{
	using System;
	using System.ComponentModel.DataAnnotations;

	using BRADEREX.Cash.BL.BankAccountAnalysis;
	using BRADEREX.Cash.BL.Modularity;
	using BRADEREX.GeneralSetup.BL;
	using BRADEREX.GeneralSetup.BL.BMT;

	using MiroLin.BL;
	using MiroLin.BL.EntityUsage;
	using MiroLin.BL.Localization;
	using MiroLin.Tools;
	using SR = BRADEREX.Cash.BL.SR;

	[DisplayResource(typeof(SR))]
	[DisplayEntityName("BankContractTerm", typeof(SR))]
	[ClassId("7F6D1737-4CC7-4CFD-910B-3B8E768EDA8A")]
	[EntityCategory(typeof(BankConditionCategory), EntityUsage.AllPossible, false, 20)]
	public class BankContractTerm : 
		EntityVersioned<long>, IDateRangeEntity, IBMTWithCompany<Account2Cash>
	{
		public virtual Account2Cash Account { get; set; }

		public virtual BankBranch BankBranch { get; set; }

		public virtual Bank Bank { get; set; }

		public virtual Company Company { get; set; }

		/// <summary>
		/// Must be zero or more, and any nonzero value requires AuthCurr.
		/// </summary>
		public virtual decimal AuthorizationLimit { get; set; }

		public virtual Currency AuthCurr { get; set; }

		public virtual Frequency Frequency { get; set; }

		public virtual string ProximityFormula { get; set; }

		public virtual string AdditionalReworkingDaysFormula { get; set; }

		public virtual CalculateBalances CalculateBalances { get; set; }

		public virtual AvailableBalances AvailableBalances { get; set; }

		public virtual decimal NotUsed { get; set; }

		public virtual NotUsedFeeBalancesType NotUsedBalType { get; set; }

		public virtual decimal HighestOverdraft { get; set; }

		public virtual bool SubjToLim { get; set; }

		/// <summary>
		/// Part is labelled with the Maximum resource. The validator compares it as greater than
		/// zero, and the map stores it with six decimal places.
		/// </summary>
		[Display(Name = "Maximum", ResourceType = typeof(SR))]
		public virtual decimal? Part { get; set; }

		public virtual bool Maximum { get; set; }

		public virtual decimal AlwAmount { get; set; }

		public virtual Currency AlwCurr { get; set; }

		public virtual CalculationBasis CalculationBasis { get; set; }

		/// <summary>
		/// These dates give an optional validity range, and the validator requires DateEnd to be on
		/// or after StartDate.
		/// </summary>
		public virtual DateTime? StartDate { get; set; }
		public virtual DateTime? DateEnd { get; set; }

		/// <summary>
		/// This defaults to January 1 of the current UTC year and is evaluated as each instance is
		/// built. For example, a term created in any month of a given year starts on January 1 of
		/// that year.
		/// </summary>
		public virtual DateTime ContractStartDate { get; set; } =  new DateTime(DateTimeHelper.UtcNow.Year, 1, 1);

		public virtual decimal FeeAmount { get; set; }

		public virtual Currency FeeCurr { get; set; }

		public virtual Periodicity Periodicity { get; set; }

		/// <summary>
		/// The validator rejects a term whose Periodicity ranks above PaymentEndOf.
		/// </summary>
		public virtual Periodicity PaymentEndOf { get; set; }

		public virtual bool CapitalizedInterests { get; set; }

		public virtual bool ExcludeClosedDays { get; set; }

		public virtual bool ActivateReworking { get; set; }

		public virtual bool ActivateAnticipation { get; set; }

		public virtual bool IncludeCommissionsToReworking { get; set; }
	}
}
