/*
 * Maps CashBnkBalanceImpact2 to table BALI_BNK2 and registers the type for auditing. It builds two
 * composite indexes, I_ACC_VD and I_ACC_TD, over balance type, account and status, each led by a
 * different date column. The temporary-table subclass mapping instead unmaps BalType.
 */
using NHibernate.Mapping.ByCode;
using NHibernate.Mapping.ByCode.Conformist;
using MiroLin.BL;
using System;
using MiroLin.Tools;
using BRADEREX.Cash.BL.Data;
using BRADEREX.Cash.BL.Setup;

namespace BRADEREX.Cash.BL.Data
{
    /// <summary>
    /// Nhibernate mapování na datový model
    /// <para>Položka (v2) pro přehledovou evidenci pohybů na peněžních účtech</para>
    ///  <para>Používá knihovna NHibernate.Mapping.ByCode.ClassMapping</para>
    /// </summary>
    /// <Project>MOD_MC_CASH</Project>
    /// <CreationTime>5.6.2017 17:36:17</CreationTime>
    public class CashBnkBalanceImpact2NhibMap : ClassMapping<CashBnkBalanceImpact2>
    {
        #region Konstruktory NHibernate

        public CashBnkBalanceImpact2NhibMap()
        {
            this.TableName("BALI_BNK2");

            this.Property(x => x.BalType, m=>m.Index("I_ACC_VD, I_ACC_TD"));
            this.ManyToOne(x => x.Acc, c=>c.Index("I_ACC_VD, I_ACC_TD"));
            // ValueDate joins only I_ACC_VD and TrnDate only I_ACC_TD. So each index holds one
            // date alongside BalType, Acc and Status.
            this.Property(x => x.ValueDate, m=>m.Index("I_ACC_VD"));
            this.Property(x => x.TrnDate, m=>m.Index("I_ACC_TD"));
            this.Property(x => x.Status, m=>m.Index("I_ACC_VD, I_ACC_TD"));


            MappingConvention.ModuleRegisterToAuditEntity(typeof(CashBnkBalanceImpact2), true);
        }

        #endregion
    }
}
