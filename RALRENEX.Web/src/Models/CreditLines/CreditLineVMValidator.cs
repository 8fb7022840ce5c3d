/*
 * Applies the generic financial line view model checks to credit lines by closing the base
 * validator over CreditLineVM and CreditLineDetailVM; it adds no rules of its own.
 */
using BRADEREX.GeneralSetup.BL;
using MiroLin.BL.Localization;
using MiroLin.Tools;
using MiroLin.Web.Models.Validation;
using NHibernate.Validator.Constraints;
using MiroLin.BL.Validation;
using RALRENEX.BL;
using RALRENEX.BL.Data.Transactions;
using RALRENEX.BL.Setup;
using RALRENEX.BL.Setup.Accounts;
using RALRENEX.BL.Setup.Parties;
using RALRENEX.BL.Setup.Transaction;
using System.Linq.Expressions;

namespace RALRENEX.Web.Models.CreditLines
{
    public class CreditLineVMValidator : BaseFinLineVMValidator<CreditLineVM, CreditLineDetailVM>
    {
    }
}
