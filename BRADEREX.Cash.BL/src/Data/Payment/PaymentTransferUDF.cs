/*
 * Declares the UDF entity for payment transfers with a long key, plus its NHibernate map and
 * validator. Each comes from a generic EntityUDF base and adds no members.
 */
using JetBrains.Annotations;
using MiroLin.BL;
using MiroLin.Tools;
using MiroLin.Tech.BL.UDF;
using MiroLin.BL.Validation;

namespace BRADEREX.Cash.BL.Data.Payment
{
    [ClassId("06D2FB13-E25C-44C3-BE34-9E290291FAFC")]
    public class PaymentTransferUDF : EntityUDF<PaymentTransfer, long>
    {
    }
    public class PaymentTransferUDFNhibMap : EntityUDFNhibMap<PaymentTransferUDF, PaymentTransfer, long>
    {

    }
    public class PaymentTransferUDFValidator : EntityUDFValidator<PaymentTransferUDF, PaymentTransfer, long>
    {
    }
}
