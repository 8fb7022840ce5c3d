/*
 * Maps the root generator class to table CSHFLSRC with key column TRN_ID. It keeps three runtime
 * flags out of the mapping and out of the entity tree, and maps the cash flow set. A generic
 * joined-subclass base then gives each subclass its own table with a unique TrnNumber.
 */
using BRADEREX.Cash.BL.Data.Transaction;
using BRADEREX.Cash.BL.Setup.Transaction;
using NHibernate.Mapping.ByCode;
using MiroLin.BL;
using MiroLin.BL.Envers;
using MiroLin.BL.EntityConfiguration;

namespace BRADEREX.Cash.BL.Data.CashFlowsGeneration
{
    public class CashFlowsGeneratorNhibMap : NHibernate.Mapping.ByCode.Conformist.ClassMapping<CashFlowsGenerator>
    {
        public CashFlowsGeneratorNhibMap()
        {
            this.TableName("CSHFLSRC");

            this.TablePKColName("TRN_ID");

            this.NotMapped(x => x.GenerateCashFlows);
            this.NotMapped(x => x.SyncCashFlows);
            this.NotMapped(x => x.IsDetailsDirty);

            this.ExcludeFromTreeAlways(x => x.GenerateCashFlows);
            this.ExcludeFromTreeAlways(x => x.SyncCashFlows);
            this.ExcludeFromTreeAlways(x => x.IsDetailsDirty);

            // Inverse means each CashFlow's own Generator reference writes the link, and the
            // CashFlows property's callbacks set it when flows are added or removed; all
            // operations cascade, and flows removed from the set are deleted as orphans.
            this.Set(x => x.CashFlows, colmap =>
            {
                colmap.Inverse(true);
                colmap.Cascade
                    (
                        Cascade.All.Include(Cascade.DeleteOrphans)
                    );
            }); 
        }
    }

    public abstract class BaseCashFlowsGeneratorNHibMap<T, TGeneralInfo, TTrType> : NHibernate.Mapping.ByCode.Conformist.JoinedSubclassMapping<T>
        where T : CashFlowsGenerator, IBaseTransactionGeneralInfo<TGeneralInfo, TTrType>
        where TGeneralInfo : TransactionGeneralInfo<TTrType>, new()
        where TTrType : BaseTransactionType
    {
        /// <summary>
        /// Same setup as the other base map: the derived map names the subclass table, and
        /// TrnNumber is unique in it.
        /// </summary>
        protected BaseCashFlowsGeneratorNHibMap(string tableName)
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
