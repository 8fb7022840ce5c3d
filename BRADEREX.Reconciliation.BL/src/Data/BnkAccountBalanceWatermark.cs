/*
 * Declares the bank-account balance watermark entity over Account2Rec and its NHibernate mapping,
 * which reuses the generic watermark mapping and only sets the table name.
 */
using BRADEREX.Reconciliation.BL.Modularity;
using BRADEREX.Reconciliation.BL.Setup;
using MiroLin.BL;
using MiroLin.BL.EntityConfiguration;
using MiroLin.BL.EntityUsage;
using MiroLin.BL.Localization;
using MiroLin.Tech.BL;
using MiroLin.Tech.BL.BalanceEngine;
using MiroLin.Tools;

namespace BRADEREX.Reconciliation.BL.Data
{
    [DisplayEntityName("BalanceWatermark", typeof(SR))]
    [EntityCategory(typeof(BalanceCategoryRec), EntityUsage.AllPossible, false, 100)]
    [ClassId("7043E7FD-66C2-4A84-B6F6-00B4C2BE0148")]
    public class BalanceWatermarkBnkR : BalanceWatermark<Account2Rec>
    {
    }
    
    public class BalanceWatermarkBnkRNhibMap : BalanceWatermarkNhibMap<BalanceWatermarkBnkR, Account2Rec>
    {
        public BalanceWatermarkBnkRNhibMap() : base()
        {
            // Runs after the base constructor, so the generic watermark mapping is already in
            // place when the table is named BALI_ACC_WM.
            MappingConvention.TableName(this, "BALI_ACC_WM");
        }
    }
}
