/*
 * Binds LetterTemplate, its long key and an extended repository to the LetterTemplateRights set
 * through RepositoryFunctionalRightDef, adding nothing else.
 */
using BRADEREX.GeneralSetup.BL;

using System.Linq.Expressions;
using MiroLin.Tech.BL.Security;
using MiroLin.Tech.BL.Security.Rights;
using MiroLin.BL;
using Castle.MicroKernel.Registration;
using MiroLin.Tech.BL;

namespace BRADEREX.AccAuthorization.BL.Letters
{
    public class LetterTemplateRightDef : RepositoryFunctionalRightDef<LetterTemplate, long, IRepositoryExtended<LetterTemplate, long>, LetterTemplateRights> { }
}
