/*
 * Binds LetterRule, its int key and an extended repository to the LetterRuleRights set through
 * RepositoryFunctionalRightDef, adding no members.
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
    public class LetterRuleRightDef : RepositoryFunctionalRightDef<LetterRule, int, IRepositoryExtended<LetterRule, int>, LetterRuleRights> { }
}
