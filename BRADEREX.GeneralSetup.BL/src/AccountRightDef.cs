/*
 * Binds Account functional rights to CompanyAccountRepository and the AccountRights set.
 */
namespace BRADEREX.GeneralSetup.BL
{
    public class AccountRightDef : MiroLin.Tech.BL.Security.RepositoryFunctionalRightDef<Account, long, CompanyAccountRepository, AccountRights>
    {
    }
}
