using BRADEREX.GeneralSetup.BL;
using MiroLin.BL;
using MiroLin.BL.EntityUsage;
using MiroLin.Tech.BL.BalanceEngine;
using MiroLin.Tools;
using BRADEREX.Cash.BL.Data;
using BRADEREX.Cash.BL.Setup;
using BRADEREX.Cash.BL.Modularity;
using MiroLin.BL.Localization;
using static BRADEREX.Cash.BL.SR;

namespace BRADEREX.Cash.BL.Data
{
    /// <summary>
    /// Založen pro CF účty
    /// </summary>
    /// DisplayResource se používá k označení tříd  a metod pro lokalizaci textů
    /// Je zde stanoven namespace s překlady SR
    /// <Project>MOD_MC_CASH</Project>
    /// <CreationTime>5.6.2017 17:36:17</CreationTime>
    [DisplayResource(typeof(SR))]
    [EntityCategory(typeof(BalanceCategoryCash), EntityUsage.AllPossible)]
    [ClassId("324449B8-AE9A-44CD-91E6-18E7E7144362")]
    public class BalanceWatermarkCF : BalanceWatermark<Account2Cash>
    {
    }
}
