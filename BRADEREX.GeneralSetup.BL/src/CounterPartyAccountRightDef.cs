/*
 * Binds CounterPartyAccount, its long key, AccountCPRepository and CounterPartyAccountRights into
 * one functional-rights definition.
 */
namespace BRADEREX.GeneralSetup.BL
{
    public class CounterPartyAccountRightDef : MiroLin.Tech.BL.Security.RepositoryFunctionalRightDef<CounterPartyAccount, long, AccountCPRepository, CounterPartyAccountRights>
    {
    }
}
