/*
 * Gives balancing transfers user-defined fields keyed by long. The entity, its NHibernate map and
 * its validator are all taken unchanged from the generic UDF base classes.
 */
using MiroLin.Tools;
using MiroLin.Tech.BL.UDF;
using NHibernate.Mapping.ByCode.Impl.CustomizersImpl;
using NHibernate.Mapping.ByCode;
using MiroLin.BL.Validation;

namespace BRADEREX.Cash.BL.Data.Payment
{
    [ClassId("869B124E-959E-4A7E-80CB-43F20DCD20D2")]
    public class BalancingTransferUDF : EntityUDF<BalancingTransfer, long>
    {
    }

    public class BalancingTransferUDFNhibMap : EntityUDFNhibMap<BalancingTransferUDF, BalancingTransfer, long>
    {
    }

    public class BalancingTransferUDFValidator : EntityUDFValidator<BalancingTransferUDF, BalancingTransfer, long>
    {
    }
}
