/*
 * Adds one whole-account rule to the real-account validator. An account needs either a Branch or
 * both a branch code and a branch country, and any non-blank branch code must be 8, 11 or 12
 * characters long. Both checks run on every account, so both errors can be reported at once.
 */
using System;
using System.Text.RegularExpressions;

using NHibernate.Validator.Constraints;
using NHibernate.Validator.Engine;

namespace BRADEREX.GeneralSetup.BL
{
    public class CounterPartyAccountValidator: RealAccountBaseValidator<CounterPartyAccount, CounterParty, BankAccountIdentifierCP>
    {

        public CounterPartyAccountValidator()
        {
            // Each alternative is anchored at both ends and its class admits any non-whitespace
            // character, so only length decides. "ABCDEFGH" (8) passes, while a 9-character code
            // or one containing a space fails.
            const string regex = "^([a-zA-Z0-9\\S]{12})$|^([a-zA-Z0-9\\S]{11})$|^([a-zA-Z0-9\\S]{8})$";// initialization of the pattern
            ValidateInstance.By((acc, ctx) =>
            {
                bool result = true;
                if (acc.Branch == null)
                {
                    if (String.IsNullOrWhiteSpace(acc.BranchCode) || acc.BranchCountry == null)
                    {
                        result = false;
                        // Within this block Branch is null, so the Branch field is always flagged
                        // along with whichever of code or country is missing.
                        if (acc.Branch == null)ctx.AddInvalid<CounterPartyAccount, BankBranch>(SR.ErrEitherBranchOrItsBICandCountryShouldBeProvided, x => x.Branch);
                        if (String.IsNullOrWhiteSpace(acc.BranchCode)) ctx.AddInvalid<CounterPartyAccount, String>(SR.ErrEitherBranchOrItsBICandCountryShouldBeProvided, x => x.BranchCode);
                        if (acc.BranchCountry == null)ctx.AddInvalid<CounterPartyAccount, Country>(SR.ErrEitherBranchOrItsBICandCountryShouldBeProvided, x => x.BranchCountry);
                    }
                }

                if (!String.IsNullOrWhiteSpace(acc.BranchCode) && !Regex.Match(acc.BranchCode, regex).Success) // validation of bank code 
                {
                    result = false;
                    ctx.AddInvalid(SR.ErrBicIdentifierHasWrongLength);
                }

                return result;
            });
        }
    }
}
