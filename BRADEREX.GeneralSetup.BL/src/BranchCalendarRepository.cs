/*
 * Finds the calendar that applies to a bank branch or a bank and returns it mapped to
 * BaseCalendar. The id overload loads the entities and hands them to the entity overload. That
 * overload then walks from the most specific BranchCalendar row to the most general and stops at
 * the first match. A branch takes precedence, and when one is given the bank argument is not used
 * at all. If no row matches, not even the global one whose branch, bank and both countries are
 * null, the result is null.
 */
using BRADEREX.GeneralSetup.BL.Modularity;
using NHibernate;
using MiroLin.BL;
using MiroLin.BL.SlidingDate;
using MiroLin.Tech.BL.Security;
using System.Linq;

using MiroLin.Tech.BL;
namespace BRADEREX.GeneralSetup.BL
{
    public class BranchCalendarRepository : RepositorySecured<BranchCalendar, long>, IBranchCalendarRepository
    {
        /// <summary>
        /// A null or zero id counts as not given, so that entity is not loaded and stays null.
        /// </summary>
        public BaseCalendar GetMappedCalendarForRollingDate(int? bnkBranckId, int? bnkId)
        {
            //get bank branch
            BankBranch bankBranch = bnkBranckId.HasValue && bnkBranckId.Value != 0 ? IocContainer.Get<IRepository<BankBranch, int>>().Get(bnkBranckId.Value, EagerLoadingMode.FirstLevelRelations) : null;
            //get bank
            Bank bank = bnkId.HasValue && bnkId.Value != 0 ? IocContainer.Get<IRepository<Bank, int>>().Get(bnkId.Value, EagerLoadingMode.FirstLevelRelations) : null;
            return GetMappedCalendarForRollingDate(bankBranch, bank);
        }

        /// <summary>
        /// For a branch in country A whose bank B is based in country C, the lookups run in this
        /// order: (branch, B, A, C), (no branch, A, B), (no branch, no branch country, B), (no
        /// branch, A, no bank, C), (no branch, A, no bank, no bank country), then (bank country C),
        /// then the global row.
        /// </summary>
        public BaseCalendar GetMappedCalendarForRollingDate(BankBranch bankBranch, Bank bank)
        {
            BranchCalendar branchCalendar = null;
            if (bankBranch != null)
            {
                // The exact match needs the branch, its bank and both countries to agree. The
                // query results are cached, so repeated lookups for the same branch can be served
                // from the NHibernate query cache.
                branchCalendar = this.Queryable.Where(x => x.Branch == bankBranch && x.Bank == bankBranch.Bank && x.BranchCountry == bankBranch.Country && x.BankCountry == bankBranch.Bank.Country)
                                     .NCacheable()
                                     .NCacheMode(CacheMode.Normal)
                                     .FirstOrDefault();
                if (branchCalendar == null)
                {
                    // Each ?? runs the next, broader query only when the previous one found
                    // nothing. Bank-level rows come before rows that give only countries.
                    branchCalendar = this.Queryable.Where(x => x.Branch == null && x.BranchCountry == bankBranch.Country && x.Bank == bankBranch.Bank)
                                                    .NCacheable()
                                                     .NCacheMode(CacheMode.Normal)
                    .FirstOrDefault()
                                            ?? this.Queryable.Where(x => x.Branch == null && x.BranchCountry == null && x.Bank == bankBranch.Bank)
                                                    .NCacheable()
                                                     .NCacheMode(CacheMode.Normal)
                                                    .FirstOrDefault()
                                            ?? this.Queryable.Where(x => x.Branch == null && x.BranchCountry == bankBranch.Country && x.Bank == null && x.BankCountry == bankBranch.Bank.Country)
                                                    .NCacheable()
                                                     .NCacheMode(CacheMode.Normal)
                                                    .FirstOrDefault()
                                            ?? this.Queryable.Where(x => x.Branch == null && x.BranchCountry == bankBranch.Country && x.Bank == null && x.BankCountry == null)
                                                    .NCacheable()
                                                     .NCacheMode(CacheMode.Normal)
                                                    .FirstOrDefault();
                }
            }
            else if (bank != null)
            {
                // A bank without a branch only has the bank-level row with no branch country
                // before falling back to country and global rows.
                branchCalendar = this.Queryable.Where(x => x.Branch == null && x.BranchCountry == null && x.Bank == bank)
                                        .NCacheable()
                                        .FirstOrDefault();
            }
            if (branchCalendar == null)
            {
                // The bank's country is used rather than the branch's. When neither a branch nor a
                // bank is given, country is null and both of the following queries target the
                // global row.
                Country country = bankBranch != null ? bankBranch.Bank.Country : bank?.Country;
                branchCalendar = this.Queryable.Where(x => x.Branch == null && x.BranchCountry == null && x.Bank == null && x.BankCountry == country)
                                        .NCacheable()
                                        .FirstOrDefault()
                                ?? this.Queryable.Where(x => x.Branch == null && x.BranchCountry == null && x.Bank == null && x.BankCountry == null)
                                        .NCacheable()
                                        .FirstOrDefault();
            }
            // Only the row's Calendar is mapped, via the global mapper. Null means no row matched
            // at any level.
            return branchCalendar != null ? IocContainer.Get<IMapperHelper>().GlobalMapper.Map<BaseCalendar>(branchCalendar.Calendar) : null;
        }
    }
}
