using BRADEREX.GeneralSetup.BL;
using NHibernate.Mapping.ByCode;
using NHibernate.Mapping.ByCode.Conformist;
using MiroLin.BL;

namespace BRADEREX.Cash.BL.Setup.Transaction
{
    /// <summary>
    /// Базовый мэппинг таблицы вида транзакции
    /// </summary>
    public abstract class BaseTransactionTypeNHibMap<TTrType> : ClassMapping<TTrType>
        where TTrType : BaseTransactionType
    {
        /// <summary>
        /// Базовый конструктор
        /// </summary>
        /// <param name="tableName">Имя таблицы</param>
        protected BaseTransactionTypeNHibMap(string tableName)
        {
            // Each derived mapping passes its own table, so the shared base type maps to a
            // separate table per module.
            this.TableName(tableName);

            this.Cache(c =>
            {
                // Read-write cache suits setup data that is read often and edited rarely.
                c.Usage(CacheUsage.ReadWrite);
            });
        }
    }
}
