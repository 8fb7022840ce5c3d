/*
 * Maps the AccountCounterParty2Cash extender of CounterPartyAccount to table CSH2ACC_CTRP through
 * the generic extender mapping.
 */
using MiroLin.BL;
using BRADEREX.GeneralSetup.BL;

namespace BRADEREX.Cash.BL.Setup.Accounts
{
    public class CounterPartyAccount2CashNhibMap : EntityExtenderNhibMap<AccountCounterParty2Cash, CounterPartyAccount, long>
    {
        public CounterPartyAccount2CashNhibMap()
        {
            MappingConvention.TableName<AccountCounterParty2Cash>(this, "CSH2ACC_CTRP");
        }
    }
}
