/*
 * Maps the AccountBase2Cash extender of AccountBase to table CSH2ACC_ROOT through the generic
 * extender mapping.
 */
using MiroLin.BL;
using BRADEREX.GeneralSetup.BL;

namespace BRADEREX.Cash.BL.Setup.Accounts
{
    public class AccountBase2CashNhibMap : EntityExtenderNhibMap<AccountBase2Cash, AccountBase, long>
    {
        public AccountBase2CashNhibMap()
        {
            MappingConvention.TableName<AccountBase2Cash>(this, "CSH2ACC_ROOT");
        }
    }
}
