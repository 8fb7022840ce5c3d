/*
 * Validates BankTransactionUDF with the generic UDF validator rules, specialized for
 * BankTransaction with a long key.
 */
using MiroLin;
using NHibernate.Validator;
using MiroLin.BL;
using MiroLin.BL.Validation.CustomValidation.Core;

using NHibernate;

using MiroLin.Tech.BL.Localization;
using MiroLin.Tech.BL.Security.Rights;
using MiroLin.Tech.BL.Data;

using MiroLin.Tools;
using MiroLin.Tech.BL.UDF;

namespace BRADEREX.Cash.BL.Data
{
    public class BankTransactionUDFValidator : EntityUDFValidator<BankTransactionUDF, BankTransaction, long>
    {
    }
}
