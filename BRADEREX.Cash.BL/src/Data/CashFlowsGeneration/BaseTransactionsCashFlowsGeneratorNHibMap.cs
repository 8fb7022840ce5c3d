/*
 * Maps a generator subclass that also exposes GeneralInfo as a joined subclass with its own table,
 * and puts a unique constraint on TrnNumber inside that component.
 */
using BRADEREX.Cash.BL.Data.Transaction;
using BRADEREX.Cash.BL.Setup.Transaction;
using NHibernate.Mapping.ByCode;
using MiroLin.BL;
using MiroLin.BL.Envers;
using MiroLin.BL.EntityConfiguration;

namespace BRADEREX.Cash.BL.Data.CashFlowsGeneration
{
    public abstract class BaseTransactionsCashFlowsGeneratorNHibMap<T, TGeneralInfo, TTrType> : NHibernate.Mapping.ByCode.Conformist.JoinedSubclassMapping<T>
        where T : CashFlowsGenerator, IBaseTransactionGeneralInfo<TGeneralInfo, TTrType>
        where TGeneralInfo : TransactionGeneralInfo<TTrType>, new()
        where TTrType : BaseTransactionType
    {
        /// <summary>
        /// Each derived mapping supplies the table name; the component columns sit in that subclass
        /// table, so TrnNumber must be unique within each such table.
        /// </summary>
        protected BaseTransactionsCashFlowsGeneratorNHibMap(string tableName)
        {
            this.TableName(tableName);

            // Components

            this.Component(x => x.GeneralInfo, b =>
            {
                b.Property(c => c.TrnNumber, mm => { mm.Unique(true); });
            });
        }
    }
}
