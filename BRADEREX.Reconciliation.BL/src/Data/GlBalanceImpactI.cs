/*
 * Declares GlBalanceImpactI, a subclass of GlBalanceImpact with its own ClassId and the same
 * category arguments, and maps it to its own table. The mapping repeats the back-reference
 * exclusion and the audit registration of GlBalanceImpactNhibMap for the subclass type.
 */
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
    [ClassId("71563BA9-DB20-4CEA-9C8F-F3DABC2875D2")]
    [EntityCategory(typeof(BalanceCategoryRec), EntityUsage.AllPossible, true, 11)]
    public class GlBalanceImpactI : GlBalanceImpact
    {
    }
    
    public class GlBalanceImpactINhibMap : NHibernate.Mapping.ByCode.Conformist.ClassMapping<GlBalanceImpactI>
    {
        public GlBalanceImpactINhibMap()
        {
            // Uses the base name of GlBalanceImpact's table BALI_GLACC with a leading '#';
            // inherited members such as GlTp belong to this entity too.
            MappingConvention.TableName(this, "#BALI_GLACC");            
            this.ExcludeFromBackRefTree(BackReferenceTree.All);
            MappingConvention.ModuleRegisterToAuditEntity(typeof(GlBalanceImpactI), true);
        }
    }
    
}
