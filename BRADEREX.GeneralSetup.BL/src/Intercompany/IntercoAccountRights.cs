/*
 * Defines the CRUD rights node for IntercoAccount, which is shown under the localized
 * IntercoAccount name. It extends the rights that can be managed per user with activate and
 * deactivate. A comparer places those two rights relative to delete before it applies the base
 * ordering rules.
 */
using System.Collections.Generic;
using MiroLin.BL;

using MiroLin.Tools;
using MiroLin.Tech.BL;
using MiroLin.Tech.BL.Security;
using MiroLin.Tech.BL.Security.Rights;

namespace BRADEREX.GeneralSetup.BL.Intercompany
{
    /// <summary>
    ///  Interco Accounts setup entities rights
    /// </summary>
    /// <exclude/>
    [ClassId("748398DC-FD8A-4FCB-9BD6-18D49576E1A6")]
    public class IntercoAccountRights : CrudRights<IntercoAccount>
    {
        public override string NodeName
        {
            // The text comes from the module's SR resources, not from the entity's display
            // attribute.
            get { return SR.IntercoAccount; }
        }

        /// <summary>
        /// The field is static, so the list built on the first read is shared by every instance of
        /// this class.
        /// </summary>
        private static IReadOnlyCollection<ISimpleRight> _manageByUserRights;
        public override IReadOnlyCollection<ISimpleRight> ManageByUserRights
        {
            get
            {
                // InitRightsCol gets the base rights through a lambda plus the two extra rights,
                // and the ?? keeps the first result for later reads.
                return _manageByUserRights ?? (_manageByUserRights =
                       FunctionalRightsContainer.InitRightsCol(() => base.ManageByUserRights,
                                                               ActivateRight.Inst,
                                                               DeactivateRight.Inst));
            }
        }
    }





    /// <summary>
    /// Rights comparer for <see cref="IntercoAccountRights"/>
    /// </summary>
    /// <exclude/>
    public class IntercoAccountRightsComparer : BaseRightsComparer<IntercoAccountRights>
    {
        /// <summary>
        /// Apply custom rule of comparator
        /// </summary>
        protected override void ApplyCustomRule()
        {
            // ActivateRight is positioned relative to DeleteRight first, because the next call
            // uses ActivateRight as its anchor.
            InsertAfter(ActivateRight.Inst, DeleteRight.Inst);
            InsertAfter(DeactivateRight.Inst, ActivateRight.Inst);            
            // The base rules run after the two custom insertions.
            base.ApplyCustomRule();
        }
    }
}
