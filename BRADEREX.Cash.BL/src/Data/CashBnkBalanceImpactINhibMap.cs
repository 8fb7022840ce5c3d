using NHibernate.Mapping.ByCode;
using NHibernate.Mapping.ByCode.Conformist;
using MiroLin.BL;
using MiroLin.Tools;
using BRADEREX.Cash.BL.Data;
using BRADEREX.Cash.BL.Setup;

namespace BRADEREX.Cash.BL.Data
{
    /// <summary>
    /// Nhibernate mapování na datový model
    /// <para>Mezivýpočetová tabulka pro balance engine</para>
    ///  <para>Používá knihovna NHibernate.Mapping.ByCode.ClassMapping</para>
    /// </summary>
    /// <Project>MOD_MC_CASH</Project>
    /// <CreationTime>5.6.2017 17:36:17</CreationTime>
    public class CashBnkBalanceImpactINhibMap : ClassMapping<CashBnkBalanceImpactI>
    {
        #region Konstruktory NHibernate

        /// <summary>
        /// The table name starts with #, which makes it a temporary table for intermediate balance
        /// engine results. It is registered for audit like its persistent counterpart.
        /// </summary>
        public CashBnkBalanceImpactINhibMap()
        {
            this.TableName("#BALI_BNK");
            MappingConvention.ModuleRegisterToAuditEntity(typeof(CashBnkBalanceImpactI), true);
        }

        #endregion
    }
}
