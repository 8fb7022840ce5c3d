/*
 * Declares the letter validation definition with no rules of its own, so it adds no constraints
 * beyond its ValidationDef base.
 */
using NHibernate.Validator.Cfg.Loquacious;
using BRADEREX.GeneralSetup.BL;
using MiroLin.Tech.BL;
using MiroLin.Tech.BL.Security.Rights;
using BRADEREX.AccAuthorization.BL.Modularity;
using BRADEREX.AccAuthorization.BL.Setup;
using MiroLin.BL;
using MiroLin.BL.EntityUsage;

namespace BRADEREX.AccAuthorization.BL.Letters
{
    public class AccAuthLetterValidator : ValidationDef<AccAuthLetter>
    {
    }
}
