/*
 * Extends CounterPartyAccount for the Cash module with notes, an active flag and a close date, and
 * pulls AccountBase2Cash in through AutoExtenders. As an IEntityActivable, it answers activation
 * and deactivation checks from Active alone.
 */
using System.Collections.Generic;
using MiroLin.BL;
using MiroLin.BL.EntityConfiguration.Attributes;
using MiroLin.BL.EntityUsage;
using MiroLin.BL.Localization;
using MiroLin.Tools;
using BRADEREX.GeneralSetup.BL;

namespace BRADEREX.Cash.BL.Setup.Accounts
{
    [DisplayResource(typeof(GeneralSetup.BL.SR), typeof(SR))]
    [DisplayEntityName("CounterPartyAccount2Cash", typeof(SR))]
    [ClassId("58470953-4C74-47A2-8CBE-3C63540299C4")]
    [LookupEntity(false)]
    [AutoExtenders(typeof(AccountBase2Cash))]
    [EntityCategory(typeof(Modularity.SetupModuleSpecificCategoryCash), EntityUsage.AllPossible, false, 12)]
    public class AccountCounterParty2Cash : EntityExtender<CounterPartyAccount, long>, IEntityActivable
    {
        /// <summary>
        /// New extenders start active, so a freshly created record can be deactivated but not
        /// activated.
        /// </summary>
        public AccountCounterParty2Cash()
        {
            Active = true;
        }

        public virtual string Notes { get; set; }

        public virtual bool Active { get; set; }

        public virtual System.DateTime? CloseDate { get; set; }

        /// <summary>
        /// Returns Active. The message list always holds AlreadyDeactivated, and it is meaningful
        /// only when the result is false.
        /// </summary>
        public virtual bool CanDeactivate(out IList<string> reasonMessages)
        {
            reasonMessages = new List<string> { MiroLin.BL.SR.AlreadyDeactivated };

            return Active;
        }

        /// <summary>
        /// The mirror of CanDeactivate: true only while inactive, with AlreadyActivated as the
        /// reason when it refuses.
        /// </summary>
        public virtual bool CanActivate(out IList<string> reasonMessages)
        {
            reasonMessages = new List<string> { MiroLin.BL.SR.AlreadyActivated };

            return !Active;
        }
    }
}
