/*
 * Maps AccountBalanceCf to table BAL_ACC_CF with a read-write second-level cache. It defines two
 * composite indexes that share Acc and BalTp, one led by TrnDate and one by ValueDate, so balances
 * can be looked up by either date dimension.
 */
using NHibernate.Mapping.ByCode;
using NHibernate.Mapping.ByCode.Conformist;
using MiroLin.BL;
using System;
using NHibernate.Id;
using MiroLin.Tools;
using BRADEREX.Cash.BL.Setup;
using BRADEREX.Cash.BL.Data;
using NHibernate.Mapping.ByCode.Impl;
using AutoMapper;
using NHibernate.Type;
using MiroLin.Tech.BL;
using MiroLin.Tech.BL.Security.Rights;
using MiroLin.Tech.BL.Security;
using MiroLin.Tech.BL.BalanceEngine;
using BRADEREX.Cash.BL.Modularity;
using static BRADEREX.Cash.BL.SR;

namespace BRADEREX.Cash.BL.Data
{
    /// <summary>
    /// Nhibernate mapování na datový model
    /// <para>Zde se definují vazby tabulek a atributy entit pro přístup k datům. </para>
    /// <para>Používá knihovna NHibernate.Mapping.ByCode.ClassMapping</para>
    /// </summary>
    /// <Project>MOD_MC_CASH</Project>
    /// <CreationTime>5.6.2017 17:36:16</CreationTime>
    public class AccountBalanceCfNhibMap : ClassMapping<AccountBalanceCf>
    {
        #region Konstruktory NHibernate

        public AccountBalanceCfNhibMap()
        {
            this.TableName("BAL_ACC_CF");

            this.Property(x => x.TrnDate, m => m.Index("I_TD_ACC_TP"));
            this.Property(x => x.ValueDate, m => m.Index("I_VD_ACC_TP"));
            // Listing both index names puts Acc in both indexes. The same applies to BalTp on the
            // next line, so each index ends up covering date, account and balance type.
            this.ManyToOne(x => x.Acc, m => m.Index("I_TD_ACC_TP, I_VD_ACC_TP"));
            this.Property(x => x.BalTp, m => m.Index("I_TD_ACC_TP, I_VD_ACC_TP"));
            this.Cache(c => c.Usage(CacheUsage.ReadWrite));
        }

        #endregion
    }
}
