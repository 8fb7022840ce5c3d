/*
 * Maps the cash-flow watermark entity to table BALI_CF_WM. All columns come from the shared
 * BalanceWatermarkNhibMap base, so the table name is the only difference from the bank watermark
 * mapping, which uses BALI_BNK_WM.
 */
using NHibernate.Mapping.ByCode;
using NHibernate.Mapping.ByCode.Conformist;
using MiroLin.BL;
using MiroLin.Tech.BL.BalanceEngine;
using MiroLin.Tech.BL;
using MiroLin.Tools;
using BRADEREX.Cash.BL.Data;
using BRADEREX.Cash.BL.Setup;

namespace BRADEREX.Cash.BL.Data
{
    /// <summary>
    /// Nhibernate mapování na datový model
    /// <para>Používá knihovna NHibernate.Mapping.ByCode.ClassMapping</para>
    /// </summary>
    /// <Project>MOD_MC_CASH</Project>
    /// <CreationTime>5.6.2017 17:36:17</CreationTime>
    public class BalanceWatermarkCFNhibMap : BalanceWatermarkNhibMap<BalanceWatermarkCF, Account2Cash>
    {
        #region Konstruktory NHibernate

        public BalanceWatermarkCFNhibMap()
        {
            this.TableName("BALI_CF_WM");
        }

        #endregion
    }
}
