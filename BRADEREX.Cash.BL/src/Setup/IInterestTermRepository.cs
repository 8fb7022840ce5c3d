/*
 * Repository contract for dated interest terms that are best-matched by account, branch, bank and
 * company, with steps keyed by int.
 */
using BRADEREX.Cash.BL.BankAccountAnalysis;
using BRADEREX.GeneralSetup.BL.BMT;

namespace BRADEREX.Cash.BL.Setup;

public interface IInterestTermRepository<T, TStp> : IBestMatchTriangleEntityWithDateRangeRepository<T, long>
    where T : InterestTermBase<T, long, TStp>, IBMTWithCompany<Account2Cash>, IDateRangeEntity
    where TStp : InterestRateStep<int, T>
{
}
