/*
 * Maps AccountBalanceGl to table BAL_GLACC and enables a read-write cache for it.
 */
using BRADEREX.GeneralSetup.BL;
using BRADEREX.Reconciliation.BL.Setup;
using MiroLin.BL;
using MiroLin.Tech.BL.BalanceEngine;
using NHibernate.Mapping.ByCode;
using NHibernate.Mapping.ByCode.Conformist;

namespace BRADEREX.Reconciliation.BL.Data {
    public class AccountBalanceGlNhibMap : ClassMapping<AccountBalanceGl> {
        public AccountBalanceGlNhibMap() {
            this.TableName("BAL_GLACC");

            // TrnDate, Acc and BalTp all use the index name I_TD_ACC_TP, so they form one
            // composite index, and renaming one splits it apart.
            Property(x => x.TrnDate, m => m.Index("I_TD_ACC_TP"));
            ManyToOne(x => x.Acc, m => m.Index("I_TD_ACC_TP")); //Индекс по паре Дата и Счет. Позволяет ускорить вычисление баланса на дату
            Property(x => x.BalTp, m => m.Index("I_TD_ACC_TP"));
            Cache(c => c.Usage(CacheUsage.ReadWrite));
        }
    }
}
