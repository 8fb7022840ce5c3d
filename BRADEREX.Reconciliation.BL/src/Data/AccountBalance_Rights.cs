/*
 * Declares CRUD rights for account balances under a fixed class id, and binds them to
 * AccountBalanceRepository through a functional right definition keyed by long.
 */
using MiroLin.BL;
using MiroLin.Tools;
using MiroLin.Tech.BL.Security;
using MiroLin.Tech.BL.Security.Rights;

namespace BRADEREX.Reconciliation.BL.Data
{
    // account balance Rights
    [ClassIdAttribute("9D9862DE-B6F8-49EF-B5C0-047EC207D076")]
    public class AccountBalanceRights : CrudRights<AccountBalance>
    {
        public override string NodeName => SR.AccountBalance;
    }

    public class AccountBalanceRightDef :RepositoryFunctionalRightDef<AccountBalance, long, AccountBalanceRepository, AccountBalanceRights>
    {
    }
}
