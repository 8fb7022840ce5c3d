/*
 * Extension methods that pick one entity out of several date-ranged candidates by applying
 * GetByRule with Account2Cash. GetOnDate keeps the entities whose range includes a date and lets
 * the rule choose among them. GetActualForDates tries dates from latest to earliest and stops at
 * the first date with any match. FilterByRule resolves each entity against the entities it
 * intersects and collects the winners.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using BRADEREX.Cash.BL.Setup;
using BRADEREX.GeneralSetup.BL;
using BRADEREX.GeneralSetup.BL.BMT;

namespace BRADEREX.Cash.BL.BankAccountAnalysis
{
    public static class BestMatchTriangleExtensions
    {
        public static T GetOnDate<T>(this IEnumerable<T> entities, DateTime date) where T : class, IBMTWithCompany<Account2Cash>, IDateRangeEntity
        {
            return entities.Where(DateRange.GetIncludePredicate<T>(date)).ToList().GetByRule<T, Account2Cash>();
        }

        public static T GetActualForDates<T>(
            this IReadOnlyCollection<T> entities,
            IEnumerable<DateTime> dates) where T : class, IBMTWithCompany<Account2Cash>, IDateRangeEntity
        {
            T result = null;
            // Dates are tried newest first. For dates 5, 9 and 7, date 9 is checked first, and
            // date 5 only if neither 9 nor 7 matches anything; if none match, the result stays
            // null.
            foreach (var date in dates.OrderByDescending(x => x))
            {
                var bankContractTerms = entities.Where(DateRange.GetIncludePredicate<T>(date)).ToList();
                if (bankContractTerms.Count > 0)
                {
                    result = bankContractTerms.GetByRule<T, Account2Cash>();
                    break;
                }
            }

            return result;
        }

        public static IEnumerable<T> FilterByRule<T>(this IReadOnlyCollection<T> entities)
            where T : class, IBMTWithCompany<Account2Cash>, IDateRangeEntity
        {
            // The hash set keeps each winner once under T's equality, so entities that resolve to
            // the same winner yield a single entry.
            var result = new HashSet<T>();
            foreach (var entity in entities)
            {
                var intersectedEntities = entity.GetIntersectedWithEntities(entities);
                result.Add(intersectedEntities.GetByRule<T, Account2Cash>());
            }

            return result;
        }
    }
}
