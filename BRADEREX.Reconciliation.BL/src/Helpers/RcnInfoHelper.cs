/*
 * Decides whether reconciliation runs in the opposite direction for an account or a company. The
 * global RecDirectionSetting applies unless RecDirectionCanBeRedefinedSetting is on and the
 * company has a Company2Rec record, whose RecDirection then wins.
 */
using System.Collections.Generic;
using System.Linq;
using BRADEREX.Reconciliation.BL.Setup;
using MiroLin.BL;
using MiroLin.Tools;

namespace BRADEREX.Reconciliation.BL.Helpers
{
    public static class RcnInfoHelper
    {
        public static bool IsOppositeDirectionByAccount(Account2Rec acc)
        {
            // A null account gives a null company id and so the global setting; a non-null account
            // dereferences Master and AccOwner directly.
            return IsOppositeDirectionByCompanyId(acc?.Master.AccOwner.Id);
        }

        public static bool IsOppositeDirectionByCompanyId(int? cmpId)
        {
            // With redefinition off, or a null id, no query runs and the global setting decides.
            if (cmpId != null && IocContainer.Get<RecDirectionCanBeRedefinedSetting>().Value)
            {
                var cmpOpts = IocContainer.Get<IRepository<Company2Rec, int>>().Queryable.Where(x => x.Id == cmpId.Value).NCacheable().FirstOrDefault();
                if (cmpOpts != null)
                    return cmpOpts.RecDirection == RecDirectionOptions.OppositDirection;
            }

            return IocContainer.Get<RecDirectionSetting>().Value == RecDirectionOptions.OppositDirection;
        }

        /// <summary>
        /// Batch form with the same rules, using one query for the account-to-company map and one
        /// for the company options instead of one query per account. An empty collection gives an
        /// empty dictionary. Each id in accIds gets one entry, so duplicate ids make Add throw.
        /// </summary>
        public static IDictionary<long, bool> IsOppositeDirectionByAccounts(IReadOnlyCollection<long> accIds)
        {
            var setDirection = IocContainer.Get<RecDirectionSetting>().Value == RecDirectionOptions.OppositDirection;
            var result = new Dictionary<long, bool>();
            var canChangeDirection = IocContainer.Get<RecDirectionCanBeRedefinedSetting>().Value;

            if (!accIds.IsNullOrEmpty() && canChangeDirection)
            {
                var a2RecRep = IocContainer.Get<IRepository<Account2Rec, long>>();
                var cmpRecRep = IocContainer.Get<IRepository<Company2Rec, int>>();

                var accIdsCmpIds = a2RecRep.Queryable.Where(t => accIds.Contains(t.Id))
                    .ToDictionary(t => t.Id, t => t.Master.AccOwner.Id);

                var cmpIds = accIdsCmpIds.Select(t => t.Value).Distinct();

                var cmpOpts = cmpRecRep.Queryable.Where(t => cmpIds.Contains(t.Id)).ToDictionary(t => t.Id, t => t);
                foreach (var accId in accIds)
                {
                    var curDir = setDirection;

                    // An account with no Account2Rec row maps to company id 0 and keeps the global
                    // direction. For example, accounts 1 and 2 of company 10, which overrides to
                    // opposite, get true, while unknown account 3 gets the global value.
                    var curCmpId = accIdsCmpIds.GetValueOrDefault(accId);
                    if (curCmpId != 0 && cmpOpts.ContainsKey(curCmpId))
                        curDir = cmpOpts[curCmpId].RecDirection == RecDirectionOptions.OppositDirection;

                    result.Add(accId, curDir);
                }
            }
            else
            {
                foreach (var id in accIds)
                {
                    result.Add(id, setDirection);
                }
            }
            return result;
        }
    }
}
