/*
 * Binds AccountCounterParty2Cash's functional rights, through CounterPartyAccount2CashRepository,
 * to the general setup's CounterPartyAccountRights.
 */
using MiroLin.Tech.BL.Security;
using BRADEREX.GeneralSetup.BL;

namespace BRADEREX.Cash.BL.Setup.Accounts
{
    public class CounterPartyAccount2CashRightDef : RepositoryFunctionalRightDef<AccountCounterParty2Cash, long, CounterPartyAccount2CashRepository, CounterPartyAccountRights>
    {
    }
}
