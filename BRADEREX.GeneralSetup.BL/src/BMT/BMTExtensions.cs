/*
 * Picks the single most specific rule from a set of candidates whose Account, Company, Bank and
 * BankBranch references say how narrowly each one applies. GetByRule tries a fixed sequence of
 * filters and returns the first hit. An account-level rule therefore wins over branch-level,
 * bank-level and company-level ones, and a rule with none of them set is the last fallback.
 */
using System.Collections.Generic;
using System.Linq;
using MiroLin.BL;

namespace BRADEREX.GeneralSetup.BL.BMT
{
    public static class BMTExtensions
    {
        public static T GetByRule<T, TAccount>(this IReadOnlyCollection<T> entities) where T : class, IBMTWithCompany<TAccount> where TAccount : EntityVersioned<long>, IEntityExtender
        {
            // Each tier uses SingleOrDefault, so two candidates in the same tier throw
            // InvalidOperationException instead of one being picked. An empty collection falls
            // through every tier and returns null.
            var result = entities.SingleOrDefault(d => d.Account != null);
            if (result == null)
            {
                result = entities.SingleOrDefault(d => d.Account == null
                                                       && d.Company != null && d.BankBranch != null);
                if (result == null)
                {
                    result = entities.SingleOrDefault(d => d.Account == null
                                                           && d.BankBranch != null && d.Company == null);
                    if (result == null)
                    {
                        result = entities.SingleOrDefault(d => d.Account == null
                                                               && d.Company != null && d.Bank != null && d.BankBranch == null);
                        if (result == null)
                        {
                            result = entities.SingleOrDefault(d => d.Account == null
                                                                   && d.Bank != null && d.Company == null && d.BankBranch == null);
                            if (result == null)
                            {
                                // This tier is only reached when no company-and-bank rule matched,
                                // so any hit here also has Bank null. For example, given a
                                // company-only rule and a bank-only rule, the bank-only one is
                                // returned at the previous tier first.
                                result = entities.SingleOrDefault(d => d.Account == null
                                                                       && d.Company != null && d.BankBranch == null);
                                if (result == null)
                                {
                                    result = entities.SingleOrDefault(d => d.Account == null
                                                                           && d.Company == null && d.BankBranch == null && d.Bank == null);
                                }
                            }
                        }
                    }
                }
            }
            return result;
        }
    }
}
