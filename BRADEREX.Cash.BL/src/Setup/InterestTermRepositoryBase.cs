/*
 * Provides the shared interest term repository by combining the date-range repository base with
 * IInterestTermRepository. It declares no members, and the new() constraint requires a public
 * parameterless constructor on each term type.
 */
using BRADEREX.Cash.BL.BankAccountAnalysis;
using BRADEREX.GeneralSetup.BL.BMT;
using NHibernate.Envers.Query;
using MiroLin.BL;
using MiroLin.Tech.BL;
using MiroLin.Tech.BL.Security;

namespace BRADEREX.Cash.BL.Setup
{
	public class InterestTermRepositoryBase<T, TStp> :
		BestMatchTriangleEntityWithDateRangeRepository<T, long>, IInterestTermRepository<T, TStp>
		where T : InterestTermBase<T, long, TStp>,  IBMTWithCompany<Account2Cash>, IDateRangeEntity, new()
		where TStp : InterestRateStep<int, T>
	{
	}
}
