/*
 * Declares the UDF entity for movable leasing deals keyed by long, along with its NHibernate
 * mapping and its validator; none of the three types adds anything to its generic base, so all
 * behaviour comes from those bases.
 */
using NHibernate.Mapping.ByCode.Impl;
using NHibernate.Validator.Constraints;
using MiroLin.BL;
using MiroLin.BL.Security;
using MiroLin.Tech.BL;
using MiroLin.Tools;
using MiroLin.Tech.BL.RecEngine;
using MiroLin.Tech.BL.UDF;


namespace RALRENEX.BL.Data.Transactions
{
    [ClassId("C76AE6BA-6B0A-4FFB-A817-D4C4CFA318A1")]
    public class MovableLeasingUDF : EntityUDF<MovableLeasing,long>
    {

    }

    public class MovableLeasingUDFNhibMap : EntityUDFNhibMap<MovableLeasingUDF,MovableLeasing,long>
    {

    }

    public class MovableLeasingUDFValidator : EntityUDFValidator<MovableLeasingUDF,MovableLeasing,long>
    {

    }
}
