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
    /// <para>Položka pro přehledovou evidenci pohybů na peněžních účtech</para>
    ///  <para>Používá knihovna NHibernate.Mapping.ByCode.ClassMapping</para>
    /// </summary>
    /// <Project>MOD_MC_CASH</Project>
    /// <CreationTime>5.6.2017 17:36:17</CreationTime>
    public class CashBnkBalanceImpactNhibMap : ClassMapping<CashBnkBalanceImpact>
    {
        #region Konstruktory NHibernate

        /// <summary>
        /// Persistent table of bank balance impacts. The type is also registered for audit through
        /// the module convention.
        /// </summary>
        public CashBnkBalanceImpactNhibMap()
        {
            this.TableName("BALI_BNK");

            MappingConvention.ModuleRegisterToAuditEntity(typeof(CashBnkBalanceImpact), true);
        }

        #endregion
    }
}
