/*
 * Declares the user-defined-field entity for BankTransaction with a long key. All its behaviour
 * comes from EntityUDF, and the ClassId attribute gives it a fixed identifier.
 */
using BRADEREX.Cash.BL.Setup;

using MiroLin;
using NHibernate.Validator;
using MiroLin.BL;
using MiroLin.BL.Validation.CustomValidation.Core;

using NHibernate;
using NHibernate.Mapping.ByCode.Impl.CustomizersImpl;
using NHibernate.Mapping.ByCode;

using MiroLin.Tech.BL.Localization;
using MiroLin.Tech.BL.Security.Rights;
using MiroLin.Tech.BL.Data;
using MiroLin.Tech.BL.Users;
using MiroLin.Tools;
using MiroLin.Tech.BL.UDF;
using NHibernate.Envers;

namespace BRADEREX.Cash.BL.Data
{
    [ClassId("87E6D3C5-FB87-4CC5-85D2-FC5E8EBB409D")]
    public class BankTransactionUDF : EntityUDF<BankTransaction, long>
    {
    }
}
