using BRADEREX.Cash.BL;
using BRADEREX.GeneralSetup.BL;
using MiroLin.BL;
using MiroLin.BL.Localization;
using MiroLin.Tech.BL.BalanceEngine;
using MiroLin.Tech.BL;
using MiroLin.Tech.BL.ExportImport;
using MiroLin.Tech.BL.Security.Rights;
using BRADEREX.Cash.BL.Data;
using AutoMapper;
using NHibernate.Mapping.ByCode;
using NHibernate.Mapping.ByCode.Conformist;
using MiroLin.Tools;
using BRADEREX.Cash.BL.Setup;
using BRADEREX.Cash.BL.Modularity;
using MiroLin.BL.EntityUsage;
using MiroLin.Tech.BL.Security;
using static BRADEREX.Cash.BL.SR;
using MiroLin.Tech.BL.RecEngine;

namespace BRADEREX.Cash.BL.Data
{
    /// <summary>
    /// Položka pro přehledovou evidenci pohybů na peněžních účtech
    /// </summary>
    /// DisplayResource se používá k označení tříd  a metod pro lokalizaci textů
    /// Je zde stanoven namespace s překlady SR
    /// <Project>MOD_MC_CASH</Project>
    /// <CreationTime>5.6.2017 17:36:17</CreationTime>
    [DisplayResource(typeof(SR))]
    [ClassId("646ABC78-8946-41E8-8D42-2308E47D6283")]
    [EntityCategory(typeof(BalanceCategoryCash), EntityUsage.AllPossible, true)]
    public class CashBnkBalanceImpactI : CashBnkBalanceImpact
    {
    }
}
