/*
 * CRUD rights for LetterTemplate, with a fixed ClassId and a rights-node name taken from the
 * localized SR.LetterTemplate resource.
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
    [ClassId("771AE011-B2D7-4729-AD77-77854829D3C6")]
    public class LetterTemplateRights : CrudRights<LetterTemplate>
    {
        public override String NodeName { get { return SR.LetterTemplate; } }
    }
}
