/*
 * Secured repository for AccountCounterParty2Cash that also serves deactivation requests.
 */
using MiroLin.Tech.BL;
using MiroLin.Tech.BL.Security;
using BRADEREX.GeneralSetup.BL;
using MiroLin.BL;

namespace BRADEREX.Cash.BL.Setup.Accounts
{
    public class CounterPartyAccount2CashRepository : RepositorySecured<AccountCounterParty2Cash, long>,
        IDeactivationRepository<AccountCounterParty2CashIDeactivationModel, AccountCounterParty2Cash, long>
    {
        /// <summary>
        /// Returns true and does not touch the model or the entity, so the Active flag is not
        /// changed by this method.
        /// </summary>
        public bool Deactivate(AccountCounterParty2CashIDeactivationModel model, AccountCounterParty2Cash entity)
        {
            return true;
        }

        /// <summary>
        /// Like Deactivate, returns true without changing anything.
        /// </summary>
        public bool Activate(AccountCounterParty2CashIDeactivationModel model, AccountCounterParty2Cash entity)
        {
            return true;
        }
    }
}
