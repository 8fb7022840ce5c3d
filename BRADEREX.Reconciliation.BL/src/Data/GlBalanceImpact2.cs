/*
 * Defines GlBalanceImpact2 over GlAccount2Rec and its subclass GlBalanceImpact2I, each with its
 * own NHibernate mapping. The base form maps to BALI_GLACC2 and puts one shared index over four
 * columns. The subclass maps to a table whose name has a leading '#', leaves BalType unmapped and
 * declares no index.
 */
using System;
using System.Linq;
using MiroLin.BL;
using MiroLin.BL.Localization;
using MiroLin.Tech.BL;
using MiroLin.Tools;
using System.ComponentModel.DataAnnotations;
using System.Linq.Expressions;
using MiroLin.Tech.BL.BalanceEngine;
using MiroLin.Tech.BL.Security.Rights;
using MiroLin.Tech.BL.ExportImport;
using MiroLin.BL.EntityConfiguration;
using BRADEREX.GeneralSetup.BL;
using BRADEREX.Reconciliation.BL.Modularity;
using MiroLin.BL.EntityUsage;
using BRADEREX.Reconciliation.BL.Setup;
using AutoMapper;
using System.Web.Http;

namespace BRADEREX.Reconciliation.BL.Data
{
    [DisplayResource(typeof(SR))]
    [EntityCategory(typeof(BalanceCategoryRec), EntityUsage.AllPossible, true, 10)]
    public class GlBalanceImpact2 : BalanceImpactBelsaNia2<GlAccount2Rec>
    {
    }

    [DisplayResource(typeof(SR))]
    [ClassId("713F8DBC-2D43-45B5-B71C-BB8B2D22826B")]
    [EntityCategory(typeof(BalanceCategoryRec), EntityUsage.AllPossible, true, 10)]
    public class GlBalanceImpact2I : GlBalanceImpact2
    {
    }   

    public class GlBalanceImpact2INhibMap : NHibernate.Mapping.ByCode.Conformist.ClassMapping<GlBalanceImpact2I>
    {
        public GlBalanceImpact2INhibMap()
        {
            MappingConvention.TableName(this, "#BALI_GLACC2");
            // Only this mapping calls NotMapped on BalType; GlBalanceImpact2NhibMap below maps
            // BalType and indexes it.
            MappingConvention.NotMapped(this, e => e.BalType);
            this.ExcludeFromBackRefTree(BackReferenceTree.All);
            MappingConvention.ModuleRegisterToAuditEntity(typeof(GlBalanceImpact2I), true);
        }
    }

    public class GlBalanceImpact2NhibMap : NHibernate.Mapping.ByCode.Conformist.ClassMapping<GlBalanceImpact2>
    {
        public GlBalanceImpact2NhibMap()
        {
            MappingConvention.TableName(this, "BALI_GLACC2");
            // BalType, Acc, TrnDate and Status all use the index name I_ACC_BD, so NHibernate
            // schema generation creates one composite index over these columns instead of four.
            this.Property(x => x.BalType, m => { m.Index("I_ACC_BD"); });
            this.ManyToOne(x => x.Acc, c => 
            {
                c.Index("I_ACC_BD");
            });
            this.Property(x => x.TrnDate, m => { m.Index("I_ACC_BD"); });
            this.Property(x => x.Status, m => { m.Index("I_ACC_BD"); });
            this.ExcludeFromBackRefTree(BackReferenceTree.All);
            MappingConvention.ModuleRegisterToAuditEntity(typeof(GlBalanceImpact2), true);
        }
    }
}
