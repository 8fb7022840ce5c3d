/*
 * Validates Account with the real-account base rules for Company and BankAccountIdentifierC and
 * also requires Branch to be set.
 */
#region using

using System.Linq.Expressions;

#endregion

namespace BRADEREX.GeneralSetup.BL
{
    public class AccountValidator : RealAccountBaseValidator<Account, Company, BankAccountIdentifierC>
    {
        #region Constructors

        public AccountValidator()
        {
            Define(x => x.Branch).NotNullable();
        }

        #endregion
    }
}
