/*
 * Binds the functional rights for AccountBalanceGl, through AccountBalanceGlRepository, to the
 * GlAccountBalanceRights set.
 */
using MiroLin.Tech.BL.Security;
using MiroLin.Tech.BL.Security.Rights;

namespace BRADEREX.Reconciliation.BL.Data
{

    public class GlAccountBalanceRightDef : RepositoryFunctionalRightDef<AccountBalanceGl, long, AccountBalanceGlRepository, GlAccountBalanceRights>
    {
    }
}
