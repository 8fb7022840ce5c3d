/*
 * Maps CashTransactionType to TRNTP via the base map, which also adds the read-write cache, and
 * gives the four IntercoFlowData components distinct base names because they share one component
 * type.
 */
using NHibernate.Mapping.ByCode;
using NHibernate.Mapping.ByCode.Conformist;
using MiroLin.BL;

namespace BRADEREX.Cash.BL.Setup.Transaction
{
    /// <summary>
    /// Мэппинг таблицы вида транзакции подсистемы "Касса"
    /// </summary>
    public class CashTransactionTypeNHibMap : BaseTransactionTypeNHibMap<CashTransactionType>
	{
        /// <summary>
		/// Базовый конструктор
		/// </summary>
		public CashTransactionTypeNHibMap()
			: base("TRNTP")
		{
			this.BasePropName(t => t.CreditDevA, "DVACR");
			this.BasePropName(t => t.DebitDevA, "DVADB");

			this.BasePropName(t => t.CreditDevB, "DVBCR");
			this.BasePropName(t => t.DebitDevB, "DVBDB");
		}
	}
}
