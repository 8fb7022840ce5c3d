/*
 * Defines the CRUD rights node for counterparty accounts, extended with Activate and Deactivate
 * rights, plus a comparer that orders those two rights after Delete. The extended list is built
 * once into a static field and shared by every instance.
 */
using System.Collections.Generic;
using BRADEREX.GeneralSetup.BL;
using MiroLin.Tech.BL.Security;
using MiroLin.Tech.BL.Security.Rights;
using MiroLin.Tools;
using BRADEREX.GeneralSetup.BL;

namespace BRADEREX.GeneralSetup.BL
{
    /// <summary>
    /// Rights for CounterPartyAccount entity works with CounterPartyAccount.
    /// </summary>
    [ClassId("01422B2C-B9B0-494B-8709-1E25E94280DD")]
    public class CounterPartyAccountRights : CrudRights<CounterPartyAccount>
    {
        public override string NodeName
        {
            get { return SR.AccountCP; }
        }

        public override IReadOnlyCollection<ISimpleRight> ManageByUserRights
        {
            get
            {
                // On the first read, builds the list from the base list plus the two extra rights
                // and stores it. Later reads, from any instance, return the same collection.
                return _manageByUserRights
                       ?? (_manageByUserRights =
                           FunctionalRightsContainer.InitRightsCol(() => base.ManageByUserRights,
                                                                   new ISimpleRight[]
                                                                   {
                                                                       SimpleRight<ActivateRight>.Inst,
                                                                       SimpleRight<DeactivateRight>.Inst
                                                                   })
                               );
            }
        }


        /// <summary>
        /// Static, so it is filled once per type rather than per rights instance.
        /// </summary>
        private static IReadOnlyCollection<ISimpleRight> _manageByUserRights;
    }

    /// <summary>
    /// Rights for CounterPartyAccount entity works with CounterPartyAccount comparer.
    /// </summary>
    public class CounterPartyAccountRightsComparer : BaseRightsComparer<CounterPartyAccountRights>
    {
        protected override void ApplyCustomRule()
        {
            InsertAfter(SimpleRight<ActivateRight>.Inst, SimpleRight<DeleteRight>.Inst); // "Activate" must follow "Delete". 
            InsertAfter(SimpleRight<DeactivateRight>.Inst, SimpleRight<ActivateRight>.Inst); // "Deactivate" must follow "Activate". 
            // Base rules run only after the two inserts have placed Activate and Deactivate.
            base.ApplyCustomRule();
        }
    }
}
