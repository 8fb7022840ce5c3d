/*
 * Builds the tree comparer for interest terms. Init puts every property of InterestTermBase,
 * including the Steps set and both negative-rate flags, into one EntityTreeSortGroup in the listed
 * order, then passes that group to AddBeforeOtherGroup. CreditIntTreeComparer and
 * DebitIntTreeComparer only bind the generic types, so both entities use the same property list.
 */
using System;
using BRADEREX.GeneralSetup.BL.BMT;
using MiroLin.Tech.BL.EntityTree;

namespace BRADEREX.Cash.BL.Setup
{
	public abstract class InterestTermBaseTreeComparer<TOwner, TId, TStp> : EntityTreeComparer<TOwner>
		where TOwner : InterestTermBase<TOwner, TId, TStp>
		where TId : IEquatable<TId>
		where TStp : InterestRateStep<int, TOwner>
	{

		protected override void Init()
		{
			// A property left out of these calls is not part of the group, so a new field on
			// InterestTermBase needs its own AddProperty call here.
			var interestTermGroup = new EntityTreeSortGroup<TOwner>();
			interestTermGroup.AddProperty(e => e.FlowCode);
			interestTermGroup.AddProperty(e => e.Account);
			interestTermGroup.AddProperty(e => e.BankBranch);
			interestTermGroup.AddProperty(e => e.Bank);
			interestTermGroup.AddProperty(e => e.Company);
			interestTermGroup.AddProperty(e => e.StartDate);
			interestTermGroup.AddProperty(e => e.DateEnd);
			interestTermGroup.AddProperty(e => e.Currency);
			interestTermGroup.AddProperty(e => e.CalculationType);
			interestTermGroup.AddProperty(e => e.Steps);
			interestTermGroup.AddProperty(e => e.CalculationBasis);
			interestTermGroup.AddProperty(e => e.MarkupOnlyForNegativeRates);
			interestTermGroup.AddProperty(e => e.CalcInterestForNegativeRates);

			AddBeforeOtherGroup(interestTermGroup);
		}
	}

	public class CreditIntTreeComparer : InterestTermBaseTreeComparer<CreditInt, long, InterestRateStepC>
	{
	}

	public class DebitIntTreeComparer : InterestTermBaseTreeComparer<DebitInt, long, InterestRateStepD>
	{
	}
}
