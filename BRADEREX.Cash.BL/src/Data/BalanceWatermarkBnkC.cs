using BRADEREX.Cash.BL;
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
    /// Čeká na výpočet salda ,Zaznam o tom, pro jaky ucet cf potřebujem počítat balance - balance watermark - jakou entitu potřebujeme počítat.
    /// <para>Domenová entita.</para>
    /// </summary>
    /// DisplayResource se používá k označení tříd  a metod pro lokalizaci textů
    /// Je zde stanoven namespace s překlady SR
    /// <Project>MOD_MC_CASH</Project>
    /// <CreationTime>5.6.2017 17:36:16</CreationTime>
    [DisplayResource(typeof(SR))]
    [EntityCategory(typeof(BalanceCategoryCash), EntityUsage.AllPossible)]
    [ClassId("D065C891-983F-486E-BAA4-24CD706659A5")]
    public class BalanceWatermarkBnkC : BalanceWatermark<Account2Cash>
    {
    }
}
