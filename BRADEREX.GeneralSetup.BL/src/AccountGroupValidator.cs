/*
 * Validates AccountGroup only through the rules inherited from GroupBaseValidator for Account
 * members, adding none of its own.
 */
using MiroLin.BL;
using MiroLin.BL.Validation;
using System.Linq.Expressions;
using MiroLin.BL.Validation.CustomValidation;
using MiroLin.Tools;

namespace BRADEREX.GeneralSetup.BL
{
    public class AccountGroupValidator : GroupBaseValidator<AccountGroup, Account, long>
    {
        public AccountGroupValidator()
        {

        }
    }
}
