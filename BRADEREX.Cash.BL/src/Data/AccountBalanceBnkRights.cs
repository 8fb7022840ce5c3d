/*
 * Defines CRUD rights for bank-account balances, shown under the localized AccountBalanceBnk name,
 * and binds them to AccountBalanceBnkRepository and long keys through a functional right
 * definition.
 */
using MiroLin.BL.EntityUsage;
using MiroLin.Tech.BL;
using MiroLin.Tech.BL.Security;
using MiroLin.Tech.BL.Security.Rights;
using MiroLin.Tools;
using BRADEREX.Cash.BL.Modularity;
using BRADEREX.GeneralSetup.BL;

namespace BRADEREX.Cash.BL.Data
{
    [ClassId("DFC4D495-7389-4B8B-88C4-887E39AE5367")]
    public class AccountBalanceBnkRights : CrudRights<AccountBalanceBnk>
    {
        public override string NodeName => SR.AccountBalanceBnk;
    }

    public class AccountBalanceBnkRightDef 
        : RepositoryFunctionalRightDef<AccountBalanceBnk, long, AccountBalanceBnkRepository, AccountBalanceBnkRights> 
    { }
}
