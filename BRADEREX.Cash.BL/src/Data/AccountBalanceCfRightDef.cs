using MiroLin.Tech.BL.Security.Rights;
using BRADEREX.Cash.BL.Data;
using MiroLin.BL;
using MiroLin.Tech.BL;
using MiroLin.Tech.BL.Security;
using BRADEREX.Cash.BL.Setup;

namespace BRADEREX.Cash.BL.Data
{
    /// <summary>
    /// Ochrana objektu AccountBalanceCf funkčními právy.
    /// </summary>
    /// <Project>MOD_MC_CASH</Project>
    /// <CreationTime>5.6.2017 17:36:16</CreationTime>
    public class AccountBalanceCfRightDef : RepositoryFunctionalRightDef<AccountBalanceCf, long, AccountBalanceCfRepository, AccountBalanceCfRights>
    {
    }
}
