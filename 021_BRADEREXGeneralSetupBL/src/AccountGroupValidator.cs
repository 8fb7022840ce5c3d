using MiroLin.BL.Validation.CustomValidation.Chained;
using MiroLin.BL.Interfaces;
using MiroLin.BL;
using MiroLin.BL.Validation;
using Microsoft.Practices.ServiceLocation;
using System.Linq.Expressions;
using MiroLin.BL.Validation.CustomValidation.System;
using MiroLin.BL.Validation.CustomValidation;
using MiroLin.BL.Validation.Custom;
using MiroLin.Tools;

namespace BRADEREX.GeneralSetup.BL
{
    /// <summary>
    /// All rules come from GroupBaseValidator. No extra rules are added for intercompany accounts.
    /// </summary>
    public class AccountGroupValidator : GroupBaseValidator<AccountGroup, Account, long>
    {
        public AccountGroupValidator()
        {

        }
    }
}
