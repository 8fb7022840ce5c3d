/*
 * Counterparty account repository that accepts every activate and deactivate request and, before
 * each save, passes the account to a generic real-account helper typed on the counterparty
 * identifier class, then runs the base update hook.
 */
using System;

using MiroLin.Tech.BL.Security;

namespace BRADEREX.GeneralSetup.BL
{
    /// <summary>
    /// Repository class
    /// </summary>
    public class AccountCPRepository
        : AccountBaseRepository<CounterPartyAccount, CounterPartyAccountDeactivationModel>
    {
        #region	Overrides.
        /// <summary>
        /// Returns true without reading or changing the model or the entity.
        /// </summary>
        public override bool Activate(CounterPartyAccountDeactivationModel model, CounterPartyAccount entity)
        {
            return true;
        }

        public override Boolean Deactivate(CounterPartyAccountDeactivationModel model, CounterPartyAccount entity)
        {
            return true;
        }

        protected override void BeforeUpdate(CounterPartyAccount entity, bool isNew)
        {
            if (entity == null)
                throw new ArgumentNullException("entity");
            // The null check comes first so the helper never receives null, and the helper runs
            // before the base hook, so the base sees the entity after the helper has handled it.
            RealAccountHelper<CounterPartyAccount, BankAccountIdentifierCP>.OnUpdate(entity);
            base.BeforeUpdate(entity, isNew);
        }

        #endregion

    }
}
