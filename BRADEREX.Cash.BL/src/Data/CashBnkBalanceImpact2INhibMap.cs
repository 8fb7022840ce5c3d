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
    public class CashBnkBalanceImpact2INhibMap : ClassMapping<CashBnkBalanceImpact2I>
    {
        #region Konstruktory NHibernate

        public CashBnkBalanceImpact2INhibMap()
        {
            // Temporary working table. BalType is left unmapped, so this table has no balance type
            // column, unlike BALI_BNK2.
            this.TableName("#BALI_BNK2");
            this.NotMapped<CashBnkBalanceImpact2I, BalTypeCashBnk>(e => e.BalType);
            MappingConvention.ModuleRegisterToAuditEntity(typeof(CashBnkBalanceImpact2I), true);
        }

        #endregion
    }
}
