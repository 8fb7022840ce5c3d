/*
 * Builds one sort group over nearly all contract term properties and registers it ahead of the
 * comparer's other groups, so entity trees compare terms by these properties. The properties are
 * added in a fixed sequence: first the owners and validity dates, then the authorization limit,
 * balance options, reworking and interest flags, formulas and overdraft settings, and last the
 * allowance and fee amounts with their periodicity.
 */
namespace BRADEREX.Cash.BL.Setup
{
	using MiroLin.Tech.BL.EntityTree;

	public class BankContractTermTreeComparer : EntityTreeComparer<BankContractTerm>
	{
		/// <inheritdoc />
		protected override void Init()
		{
			var group = new EntityTreeSortGroup<BankContractTerm>();

			// A property of the term that is not added to this group is not compared by it, so a
			// new field has to be listed here to affect the ordering.
			group.AddProperty(x => x.Account);
			group.AddProperty(x => x.Company);
			group.AddProperty(x => x.BankBranch);
			group.AddProperty(x => x.Bank);
			group.AddProperty(x => x.StartDate);
			group.AddProperty(x => x.DateEnd);

			group.AddProperty(x => x.AuthCurr);
			group.AddProperty(x => x.AuthorizationLimit);

			group.AddProperty(x => x.CalculateBalances);
			group.AddProperty(x => x.AvailableBalances);

			group.AddProperty(x => x.ActivateReworking);
			group.AddProperty(x => x.IncludeCommissionsToReworking);
			group.AddProperty(x => x.ActivateAnticipation);

			group.AddProperty(x => x.CapitalizedInterests);

			group.AddProperty(x => x.ExcludeClosedDays);
			group.AddProperty(x => x.ContractStartDate);

			group.AddProperty(x => x.Frequency);
			group.AddProperty(x => x.ProximityFormula);
			group.AddProperty(x => x.AdditionalReworkingDaysFormula);
			group.AddProperty(x => x.NotUsed);
			group.AddProperty(x => x.NotUsedBalType);
			group.AddProperty(x => x.CalculationBasis);
			group.AddProperty(x => x.HighestOverdraft);
			group.AddProperty(x => x.SubjToLim);
			group.AddProperty(x => x.Maximum);
			group.AddProperty(x => x.Part);

			group.AddProperty(x => x.AlwCurr);
			group.AddProperty(x => x.AlwAmount);

			group.AddProperty(x => x.FeeCurr);
			group.AddProperty(x => x.FeeAmount);
			group.AddProperty(x => x.Periodicity);
			group.AddProperty(x => x.PaymentEndOf);

			// The group is placed before the other groups, so these properties are compared ahead
			// of any group set up elsewhere.
			AddBeforeOtherGroup(group);
		}
	}
}
