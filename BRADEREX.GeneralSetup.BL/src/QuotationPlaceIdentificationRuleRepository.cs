/*
 * Picks a quotation place identification rule for an account by falling back from the most
 * specific match to a catch-all. A bank account is matched on its branch, then on its bank for
 * rules without a branch, then on a rule with neither. An intercompany account only gets the
 * catch-all rule.
 */
using System;
using System.Linq;
using MiroLin.BL;
using MiroLin.Tech.BL.Security;
using BRADEREX.GeneralSetup.BL.Intercompany;
using MiroLin.Tools;

using MiroLin.Tech.BL;
namespace BRADEREX.GeneralSetup.BL
{
    public class QuotationPlaceIdentificationRuleRepository :
        RepositorySecured<QuotationPlaceIdentificationRule, int>,
        IQuotationPlaceIdentificationRuleRepository
    {
        public QuotationPlaceIdentificationRule GetQuotationPlaceFromRules(AccountBaseCompany account)
        {
            if (account == null) throw new ArgumentNullException(nameof(account));
            // The check compares the exact unproxied type, so a subclass of Account is not treated
            // as one and ends in the ArgumentException.
            if (account.GetTypeUnproxied() == typeof(Account))
            {
                var bankAccount = (Account)account.GetUnproxied();
                var rule = Queryable.FirstOrDefault(r => r.Branch.Id == bankAccount.Branch.Id);
                if (rule == null)
                    rule =
                        Queryable.FirstOrDefault(r => r.Branch == null && r.Bank.Id == bankAccount.Branch.Bank.Id) ??
                        Queryable.FirstOrDefault(r => r.Bank == null && r.Branch == null);
                return rule;
            }

            // Intercompany accounts have no bank or branch to match on, so only the rule with
            // neither bank nor branch applies, and null is returned if none exists.
            if (account.GetTypeUnproxied() == typeof(IntercoAccount))
                return Queryable.FirstOrDefault(r => r.Bank == null && r.Branch == null);
            throw new ArgumentException("account has wrong type.", nameof(account));
        }
    }
}
