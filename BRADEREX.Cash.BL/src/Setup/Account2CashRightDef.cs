using MiroLin.Tech.BL.Security;
using BRADEREX.GeneralSetup.BL;

namespace BRADEREX.Cash.BL.Setup
{
    /// <summary>
    /// Account2Cash right definitions.
    /// </summary>
    public class Account2CashRightDef : RepositoryFunctionalRightDef<Account2Cash, long, Account2CashRepository, AccountRights> {}
}
