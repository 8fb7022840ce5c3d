/*
 * Declares the GL-account balance watermark entity over GlAccount2Rec and its NHibernate mapping,
 * which reuses the generic watermark mapping and only sets the table name.
 */
using BRADEREX.Reconciliation.BL.Setup;
using MiroLin.BL;
using MiroLin.BL.EntityConfiguration;
using MiroLin.BL.Localization;
using MiroLin.Tech.BL;
using MiroLin.Tech.BL.BalanceEngine;
using MiroLin.Tools;
using BRADEREX.Reconciliation.BL.Modularity;
using MiroLin.BL.EntityUsage;

namespace BRADEREX.Reconciliation.BL.Data
{
    [DisplayEntityName("BalanceWatermark", typeof(SR))]
    [EntityCategory(typeof(BalanceCategoryRec), EntityUsage.AllPossible, false, 100)]
    [ClassId("80A3C9EE-26FB-473D-804C-D7A2116A5242")]
    public class BalanceWatermarkGl : BalanceWatermark<GlAccount2Rec>
    {
    }

    public class BalanceWatermarkGlNhibMap : BalanceWatermarkNhibMap<BalanceWatermarkGl, GlAccount2Rec>
    {
        public BalanceWatermarkGlNhibMap() : base()
        {
            // Runs after the base constructor, so the generic watermark mapping is already set up
            // when the table is named BALI_GLACC_WM.
            MappingConvention.TableName(this, "BALI_GLACC_WM");
        }
    }
}
