/*
 * Declares user-defined field support for IntercoPayment: the UDF entity keyed by long, its
 * NHibernate map and its validator, each taking all of its behaviour from its generic base.
 */
using MiroLin.BL;
using MiroLin.Tech.BL.UDF;
using MiroLin.Tools;

namespace BRADEREX.Cash.BL.Intercompany
{
    [ClassId("E8FB5DA1-ACED-4847-8DEC-584415335D79")]
    public class IntercoPaymentUDF : EntityUDF<IntercoPayment, long>
    {
    }

    public class IntercoPaymentUDFNhibMap : EntityUDFNhibMap<IntercoPaymentUDF, IntercoPayment, long>
    {
    }

    public class IntercoPaymentUDFValidator : EntityUDFValidator<IntercoPaymentUDF, IntercoPayment, long>
    {
    }
}
