/*
 * Defines the Account access-rights node and the order of its rights. AccountRights adds Activate
 * and Deactivate to the manage-by-user rights inherited from CRUD rights, builds that list once
 * and caches it in a static field. AccountRightsComparer places Activate after Delete and
 * Deactivate after Activate, then applies the base rules.
 */
#region using

using System.Collections.Generic;
using MiroLin.BL.EntityConfiguration;
using MiroLin.Tools;
using MiroLin.Tech.BL.Security;
using MiroLin.Tech.BL.Security.Rights;

using FastEnumUtility;
using JetBrains.Annotations;
#endregion

namespace BRADEREX.GeneralSetup.BL
{
    [ClassId("2902B6A0-DE4F-4BA3-9BE8-7DD43DEE9426")]
    public class AccountRights : CrudRights<Account>
    {
        #region Static Fields

        /// <summary>
        /// Shared by every AccountRights instance; it is filled on the first read of
        /// ManageByUserRights and is not reset afterwards.
        /// </summary>
        private static IReadOnlyCollection<ISimpleRight> _manageByUserRights;

        #endregion

        #region Properties

        public override string NodeName
        {
            get { return SR.Account; }
        }

        public override IReadOnlyCollection<ISimpleRight> ManageByUserRights
        {
            [CanBeNull]
            get
            {
                // The base rights are passed in through a lambda and combined with Activate and
                // Deactivate by InitRightsCol.
                return _manageByUserRights ?? (_manageByUserRights = FunctionalRightsContainer.InitRightsCol(() => base.ManageByUserRights, new ISimpleRight[] {
                                                                                                                                                                SimpleRight<ActivateRight>.Inst,
                                                                                                                                                                SimpleRight<DeactivateRight>.Inst
                                                                                                                                                            }));
            }
        }

        #endregion
    }

    /// <summary>
    ///  Access rights comparer.
    /// </summary>
    public class AccountRightsComparer : BaseRightsComparer<AccountRights>
    {
        protected override void ApplyCustomRule()
        {
            // Together these two placements give the sequence Delete, Activate, Deactivate.
            InsertAfter(SimpleRight<ActivateRight>.Inst, SimpleRight<DeleteRight>.Inst);
            InsertAfter(SimpleRight<DeactivateRight>.Inst, SimpleRight<ActivateRight>.Inst);

            base.ApplyCustomRule();
        }
    }
}
