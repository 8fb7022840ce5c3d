/*
 * Builds a bank transaction's search text from a rule found for the master of its account. The
 * rule's field, substring flag and start position are passed to StringToSearchResolver, and a
 * missing rule raises a BLException that names the account code.
 */
using System;
using MiroLin.BL;
using BRADEREX.Cash.BL.Data;
using BRADEREX.Cash.BL.Setup;
using BRADEREX.GeneralSetup.BL.BMT;

namespace BRADEREX.Cash.BL.Helpers
{
    public class StringToSearchService : IStringToSearchService
    {
        private readonly IStringToSearchRuleRepository _ruleRepo;

	    public StringToSearchService(IStringToSearchRuleRepository ruleRepo)
        {
            _ruleRepo = ruleRepo;
        }

        public string GetStringToSearch(BankTransaction bnkTrn)
        {
            if (bnkTrn == null)
            {
                throw new ArgumentNullException(nameof(bnkTrn));
            }

            // Rules are looked up by the master account, not by the transaction's own account.
            var rule = _ruleRepo.GetByAccount(bnkTrn.Account.Master);

		    if (rule != null)
		    {
                return StringToSearchResolver.GetStringToSearch(bnkTrn, rule.BankTrnField, rule.IsSubstring, rule.StartPosition);
		    }

            throw new BLException("Cannot find String to Search Rule for account: " + bnkTrn.Account.Master.Code);
	    }
	}
}
