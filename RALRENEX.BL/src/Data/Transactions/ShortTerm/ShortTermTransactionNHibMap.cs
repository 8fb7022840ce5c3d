/*
 * Maps short-term transactions to NHibernate with mapping-by-code. The constructor, given the
 * transaction's base table name, maps the transaction's own schedule rows, its many-to-many link
 * to global schedules, and its tax, fee and penalty collections. It derives each collection's
 * table name from that base name. Each collection is inverse, so the owning entity on the other
 * side writes the link.
 */
using MiroLin.BL;
using NHibernate.Mapping.ByCode;
using RALRENEX.BL.Schedule;

namespace RALRENEX.BL.Data.Transactions.ShortTerm {
    public abstract class ShortTermTransactionNHibMap<TTrn, TSchedule, TTax, TFee, TPenalty> :
        BaseTermTransactionNhibMap<TTrn, ShortTermTransactionSetup>
        where TTrn : ShortTermTransaction<TTrn, TSchedule, TTax, TFee, TPenalty> where TSchedule : PaymentScheduleBase<TSchedule, TTrn>
        where TTax : TaxBase<TTrn> where TFee : FlatFeeBase<TTrn> where TPenalty : PenaltyBase<TTrn> {
        /// <summary>
        /// For tableName "TRN", the derived tables are "TRN2GSCHDL", "TRN_TX", "TRN_FS" and
        /// "TRN_PNLTY".
        /// </summary>
        protected ShortTermTransactionNHibMap(string tableName) : base(tableName) {
            // Any additions that are specific for this transaction class

            #region schedules

            //Individual schedule: rows in the schedule's own table, pointing back by TRANSACTION_ID
            Set(x => x.Schedule,
                prop => {
                    // Inverse means NHibernate takes TRANSACTION_ID from each schedule row's own
                    // reference, so every row added must point to this transaction.
                    prop.Inverse(true);
                    // DeleteOrphans makes removing a row from the set delete it, not just unlink
                    // it.
                    prop.Cascade(Cascade.All.Include(Cascade.DeleteOrphans));
                    prop.Key(k => k.Column("TRANSACTION_ID"));
                }, rel => rel.OneToMany());

            //Recalculate Flag
            this.NotMapped(x => x.RecalculateSchedule);

            //Global Schedule
            this.TableName(x => x.GlobalSchedule, tableName + "2GSCHDL");
            Set(x => x.GlobalSchedule,
                colmap => {
                    colmap.Inverse(true);
                    // Remove is excluded so deleting a transaction never deletes global schedules
                    // it shares with others.
                    colmap.Cascade(Cascade.All.Exclude(Cascade.Remove));
                },
                map => { map.ManyToMany(); }
            );

            #endregion

            #region Taxes, fees, penalties schedules

            //Instance Taxes
            this.TableName(x => x.Taxes, $"{tableName}_TX");
            // No key column is given, so the mapper's default foreign-key naming applies.
            Set(x => x.Taxes,
                prop => {
                    prop.Inverse(true);
                    prop.Cascade(Cascade.All.Include(Cascade.DeleteOrphans));
                });

            //Instance Fees
            this.TableName(x => x.Fees, $"{tableName}_FS");
            Set(x => x.Fees,
                prop => {
                    prop.Inverse(true);
                    prop.Cascade(Cascade.All.Include(Cascade.DeleteOrphans));
                });

            //Instance Penalties
            this.TableName(x => x.Penalties, $"{tableName}_PNLTY");
            Set(x => x.Penalties,
                prop => {
                    prop.Inverse(true);
                    prop.Cascade(Cascade.All.Include(Cascade.DeleteOrphans));
                });

            #endregion
        }
    }
}
