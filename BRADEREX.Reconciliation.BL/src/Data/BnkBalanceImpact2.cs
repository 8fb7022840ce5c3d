/*
 * Defines BnkBalanceImpact2 over Account2Rec and its subclass BnkBalanceImpact2I, each with its
 * own NHibernate mapping. The base form maps to BALI_ACC2 and puts one shared index over four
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
    /// <summary>
    /// Adds no members to the generic base and carries no ClassId, unlike its subclass.
    /// </summary>
    [DisplayResource(typeof(SR))]
    [EntityCategory(typeof(BalanceCategoryRec), EntityUsage.AllPossible, true, 20)]
    public class BnkBalanceImpact2 : BalanceImpactBelsaNia2<Account2Rec>
    {
    }

    [DisplayResource(typeof(SR))]
    [ClassId("98E1FCFC-4D3F-472B-B845-8127C48733A0")]
    [EntityCategory(typeof(BalanceCategoryRec), EntityUsage.AllPossible, true, 20)]
    public class BnkBalanceImpact2I : BnkBalanceImpact2
    {
    }   

    public class BnkBalanceImpact2INhibMap : NHibernate.Mapping.ByCode.Conformist.ClassMapping<BnkBalanceImpact2I>
    {
        public BnkBalanceImpact2INhibMap()
        {
            MappingConvention.TableName(this, "#BALI_ACC2");
            // Only this mapping calls NotMapped on BalType; BnkBalanceImpact2NhibMap below maps
            // BalType and indexes it.
            MappingConvention.NotMapped(this, e => e.BalType);
            this.ExcludeFromBackRefTree(BackReferenceTree.All);
            MappingConvention.ModuleRegisterToAuditEntity(typeof(BnkBalanceImpact2I), true);
        }
    }

    public class BnkBalanceImpact2NhibMap : NHibernate.Mapping.ByCode.Conformist.ClassMapping<BnkBalanceImpact2>
    {
        public BnkBalanceImpact2NhibMap()
        {
            MappingConvention.TableName(this, "BALI_ACC2");                     
            // BalType, Acc, TrnDate and Status all use the index name I_ACC_BD, so NHibernate
            // schema generation builds one composite index over these columns rather than four
            // separate ones.
            this.Property(x => x.BalType, m => { m.Index("I_ACC_BD"); });
            this.ManyToOne(x => x.Acc, c => 
            {                
                c.Index("I_ACC_BD");
            });
            this.Property(x => x.TrnDate, m => { m.Index("I_ACC_BD"); });
            this.Property(x => x.Status, m => { m.Index("I_ACC_BD"); });
            this.ExcludeFromBackRefTree(BackReferenceTree.All);
            MappingConvention.ModuleRegisterToAuditEntity(typeof(BnkBalanceImpact2), true);
        }
    }
}
