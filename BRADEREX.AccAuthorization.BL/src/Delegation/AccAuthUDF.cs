/*
 * Declares the UDF entity type for AccAuth, keyed by long, with all behaviour inherited from
 * EntityUDF.
 */
using NHibernate.Mapping.ByCode;
using NH = NHibernate.Mapping.ByCode;
using MiroLin.BL;
using MiroLin.Tech.BL.UDF;
using MiroLin.Tools;

namespace BRADEREX.AccAuthorization.BL.Delegation
{
    [ClassId("36FFCE5F-CB91-4B3B-B845-DE4396649FBE")]
    public class AccAuthUDF : EntityUDF<AccAuth, long> 
    { 
    } 
}
