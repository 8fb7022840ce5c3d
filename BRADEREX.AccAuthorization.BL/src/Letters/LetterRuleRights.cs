/*
 * CRUD rights for LetterRule, with a fixed ClassId and a rights-node name taken from the localized
 * SR.LetterRule resource.
 */
using BRADEREX.GeneralSetup.BL;

using System;
using System.Linq.Expressions;
using MiroLin.Tech.BL.Security;
using MiroLin.Tech.BL.Security.Rights;
using MiroLin.BL;
using MiroLin.Tools;

namespace BRADEREX.AccAuthorization.BL.Letters
{
    [ClassId("F56DC04D-EF85-41E6-8EC5-63F6127D92F8")]
    public class LetterRuleRights : CrudRights<LetterRule>
    {
        public override String NodeName { get { return SR.LetterRule; } }
    }
}
