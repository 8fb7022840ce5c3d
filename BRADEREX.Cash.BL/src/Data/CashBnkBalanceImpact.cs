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
    [ClassId("CE6B2D6E-5A93-49B9-B550-2A4606379BBF")]
    [EntityCategory(typeof(BalanceCategoryCash), EntityUsage.AllPossible, true)]
    public class CashBnkBalanceImpact : BalanceImpactCashBase<Account2Cash, BankTransactionBalanceImpactOrigin,ReconciledEntityDefStatus, BalTypeCashBnk>
    {

        #region Vlastnosti pro NHibernate

        /// <summary>
        /// Type of the bank statement the movement came from, stored with each impact row.
        /// </summary>
        public virtual BnkStatementType StatementTp { get; set; }

        /// <summary>
        /// Local bank transaction code carried over from the source movement.
        /// </summary>
        public virtual string BTCLocal { get; set; }

        #endregion
    }
}
