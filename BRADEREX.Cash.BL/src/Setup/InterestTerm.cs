/*
 * Defines the persisted interest term shared by credit and debit conditions, along with the
 * concrete entities CreditInt and DebitInt. InterestTermBase holds the account, branch, bank and
 * company fields, a flow code, a validity range, a currency, calculation settings and a set of
 * rate steps. Its TOwner parameter names the concrete subclass itself, so each step can refer back
 * to its term with the term's real type. The two concrete classes add no members; they only carry
 * attributes for display name, category placement and class id.
 */
using System;
using System.Collections.Generic;
using BRADEREX.Cash.BL.Helpers;
using BRADEREX.GeneralSetup.BL;
using BRADEREX.GeneralSetup.BL.BMT;
using BRADEREX.Cash.BL.BankAccountAnalysis;
using BRADEREX.Cash.BL.Modularity;
using NHibernate.Mapping.ByCode;
using NHibernate.Mapping.ByCode.Conformist;
using NHibernate.Validator.Engine;
using MiroLin.BL;
using MiroLin.BL.EntityUsage;
using MiroLin.BL.Localization;
using MiroLin.BL.Validation.CustomValidation;
using MiroLin.Tech.BL.EntityTree;
using MiroLin.Tech.BL.Security.Rights;
using MiroLin.Tools;
using MiroLin.BL.Validation;

namespace BRADEREX.Cash.BL.Setup
{

	/// <summary>
	/// TOwner must be the class that derives from this one, because Steps casts this to TOwner; a
	/// subclass that names any other TOwner would fail that cast when Steps is first used.
	/// </summary>
	public abstract class InterestTermBase<TOwner, TId, TStp> :
		EntityVersioned<TId>, IBMTWithCompany<Account2Cash>, IDateRangeEntity
		where TOwner : InterestTermBase<TOwner, TId, TStp>
		where TId : IEquatable<TId>
		where TStp : InterestRateStep<int, TOwner>
	{
		public virtual FlowCode FlowCode { get; set; }
		public virtual Account2Cash Account { get; set; }
		public virtual BankBranch BankBranch { get; set; }
		public virtual Bank Bank { get; set; }
		public virtual Company Company { get; set; }
		public virtual DateTime? StartDate { get; set; }
		public virtual DateTime? DateEnd { get; set; }
		public virtual Currency Currency { get; set; }
		public virtual bool MarkupOnlyForNegativeRates { get; set; }
		public virtual bool CalcInterestForNegativeRates { get; set; }
		public virtual FeeCalculationType CalculationType { get; set; }
		public virtual CalculationBasis CalculationBasis { get; set; }

		/// <summary>
		/// _steps and _wrappedSteps are read and written only through the
		/// EventedCollectionExtensions calls in Steps, which take both fields by reference together
		/// with the owning term; assigning either field directly skips those calls.
		/// </summary>
		private ISet<TStp> _steps;
		private EventedSetWrapper<TStp> _wrappedSteps;
		public virtual ISet<TStp> Steps
		{
			get { return EventedCollectionExtensions.ConfigureRelationForMasterDetail<TStp, int, TOwner>(ref _steps, ref _wrappedSteps, (TOwner)this); }
			set { EventedCollectionExtensions.SetContainer<TStp, TOwner>(ref _steps, ref _wrappedSteps, value, (TOwner)this); }
		}
	}

	[DisplayResource(new Type[] { typeof(SR) })]
	[DisplayEntityName("CreditInterestTerm", typeof(SR))]
	[EntityCategory(typeof(BankConditionCategory), EntityUsage.AllPossible, false, 40)]
	[ClassId("D59D60F6-8A81-4A05-834D-B5857782587C")]
	public class CreditInt : InterestTermBase<CreditInt, long, InterestRateStepC>
	{

	}

	[DisplayResource(new Type[] { typeof(SR) })]
	[DisplayEntityName("DebitInterestTerm", typeof(SR))]
	[EntityCategory(typeof(BankConditionCategory), EntityUsage.AllPossible, false, 41)]
	[ClassId("14287988-0ABE-41C1-8665-02112E7FD359")]
	public class DebitInt : InterestTermBase<DebitInt, long, InterestRateStepD>
	{

	}

}
