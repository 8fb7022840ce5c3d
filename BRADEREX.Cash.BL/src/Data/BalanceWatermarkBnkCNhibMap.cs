using NHibernate.Mapping.ByCode;
using NHibernate.Mapping.ByCode.Conformist;
using MiroLin.BL;
using MiroLin.Tech.BL.BalanceEngine;
using MiroLin.Tools;
using BRADEREX.Cash.BL.Data;
using BRADEREX.Cash.BL.Setup;

namespace BRADEREX.Cash.BL.Data
{
    /// <summary>
    /// Nhibernate mapování na datový model
    /// <para>Pro předpočítané salda bnk účtů</para>
    ///  <para>Používá knihovna NHibernate.Mapping.ByCode.ClassMapping</para>
    /// </summary>
    /// <Project>MOD_MC_CASH</Project>
    /// <CreationTime>5.6.2017 17:36:17</CreationTime>
    public class BalanceWatermarkBnkCNhibMap : BalanceWatermarkNhibMap<BalanceWatermarkBnkC, Account2Cash>
    {
        #region Konstruktory NHibernate

        /// <summary>
        /// Uses the shared watermark mapping. Only the table differs, holding the pending bank
        /// account recalculations.
        /// </summary>
        public BalanceWatermarkBnkCNhibMap()
        {
            this.TableName("BALI_BNK_WM");
        }

        #endregion
    }
}
