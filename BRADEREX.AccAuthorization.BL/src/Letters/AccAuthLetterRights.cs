/*
 * Defines the rights tree node for letters. It extends the standard CRUD rights with send,
 * confirm, archive, make-lapsed, regenerate-by-rule and print rights.
 */
using System.Collections.Generic;
using BRADEREX.AccAuthorization.BL.Setup;
using MiroLin.BL.Denormalization;
using MiroLin.BL.Localization;
using MiroLin.Tech.BL.ExportImport;
using MiroLin.Tech.BL.Security.Rights;
using MiroLin.Tech.BL.Security;
using MiroLin.Tools;
using static BRADEREX.AccAuthorization.BL.SR.Keys_SR;

namespace BRADEREX.AccAuthorization.BL.Letters
{
    [ClassId( "04397BC0-3217-45E6-83D9-97D3C2F91776" )]
    public class AccAuthLetterRights : CrudRights<AccAuthLetter>
    {
        /// <summary>
        /// This static cache is shared by all instances and filled on the first read of
        /// ManageByUserRights.
        /// </summary>
        private static IReadOnlyCollection<ISimpleRight> _manageByUserRights;

        public override string NodeName
        {
            get
            {
                return SR.AccAuthLetter;
            }
        }

        public override IReadOnlyCollection<ISimpleRight> ManageByUserRights
        {
            get
            {
                // The combined collection is built once from the base CRUD rights plus the six
                // letter-specific rights. Later reads return the cached collection.
                return _manageByUserRights ?? ( _manageByUserRights = InitRightsCol( GetBaseManageByUserRights, SimpleRight<SendRight>.Inst, SimpleRight<ConfirmRight>.Inst, SimpleRight<ArchiveRight>.Inst, SimpleRight<MakeLapsedRight>.Inst, SimpleRight<RegenerateByRuleRight>.Inst, SimpleRight<PrintRight>.Inst ) );
            }
        }

        /// <summary>
        /// Wraps the base property in a method so the base list can be handed to InitRightsCol as a
        /// delegate.
        /// </summary>
        private IReadOnlyCollection<ISimpleRight> GetBaseManageByUserRights()
        {
            return base.ManageByUserRights;
        }
    }
}
