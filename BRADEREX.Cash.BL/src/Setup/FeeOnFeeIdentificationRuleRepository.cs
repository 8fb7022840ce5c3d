/*
 * Finds the fee-on-fee rules for one fee and account that are valid on a given date. Matching on
 * the account's master is handed to a best-match helper, which runs over the secured queryable of
 * the base repository.
 */
using MiroLin.Tech.BL;
using System;
using System.Collections.Generic;
using System.Linq;
using JetBrains.Annotations;
using MiroLin.Tech.BL.Security;
using BRADEREX.GeneralSetup.BL;
using BRADEREX.GeneralSetup.BL.BMT;

namespace BRADEREX.Cash.BL.Setup
{
    public class FeeOnFeeIdentificationRuleRepository :
        RepositorySecured<FeeOnFeeIdentificationRule, int>,
        IFeeOnFeeIdentificationRuleRepository
    {
        public IReadOnlyCollection<FeeOnFeeIdentificationRule> GetFeeOnFeeRule(GeneralFee fee, Account2Cash account, DateTime date)
        {
            // Both arguments are required, so a null fee or account throws before any query runs.
            if(fee == null)
                throw new ArgumentNullException(nameof(fee));
            if(account == null)
                throw new ArgumentNullException(nameof(account));

            // Both dates are inclusive, and a missing date leaves that end open, so each of the
            // four date combinations is listed.
            return BestMatchTriangleRepositoryHelper<Account2Cash>
                .GetAllByAccountBMTWithCompany(Queryable, account.Master,
                    e => e.Fee.Id == fee.Id &&
                         (e.StartDate == null && e.EndDate == null ||
                          e.StartDate <= date && date <= e.EndDate ||
                          e.EndDate == null && date >= e.StartDate ||
                          e.StartDate == null && date <= e.EndDate));
        }
    }
}
