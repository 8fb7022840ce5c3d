using MiroLin.BL;
using MiroLin.Tech.BL.Security.Rights;
using MiroLin.Tech.BL.Security;
using MiroLin.Tech.BL;

namespace BRADEREX.Cash.BL.Data
{
    /// <summary>
    /// Ochrana objektu CashBnkBalanceImpact funkčními právy.
    /// </summary>
    /// <Project>MOD_MC_CASH</Project>
    /// <CreationTime>5.6.2017 17:36:17</CreationTime>
    public class CashBnkBalanceImpactRightDef : ReadOnlyRepositoryFunctionalRightDef<CashBnkBalanceImpact, long, IRepositoryExtended<CashBnkBalanceImpact, long>, CashBnkBalanceImpactRights>
    {
    }
}
