/*
 * Binds the generic user-defined-field types to letters with a long key. The UDF entity, its
 * NHibernate map and its validator all inherit their behaviour from generic bases.
 */
using BRADEREX.AccAuthorization.BL.Delegation;
using BRADEREX.AccAuthorization.BL.Modularity;
using BRADEREX.AccAuthorization.BL.Setup;
using BRADEREX.GeneralSetup.BL;
using NHibernate.Validator.Cfg.Loquacious;
using MiroLin.Tech.BL.UDF;
using MiroLin.Tools;

namespace BRADEREX.AccAuthorization.BL.Letters
{
    [ClassId( "9CE896AD-2A22-4037-9CF3-D4425BC6C191" )]
    public class AccAuthLetterUDF : EntityUDF<AccAuthLetter, long>
    {
    }

    public class AccAuthLetterUDFNhibMap : EntityUDFNhibMap<AccAuthLetterUDF, AccAuthLetter, long>
    {
    }

    public class AccAuthLetterUDFValidator : EntityUDFValidator<AccAuthLetterUDF, AccAuthLetter, long>
    {
    }
}
