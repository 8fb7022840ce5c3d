/*
 * Declares BnkBalanceImpactI, a subclass of BnkBalanceImpact with its own ClassId and the same
 * category arguments, and maps it to its own table. The mapping repeats the back-reference
 * exclusion and the audit registration of BnkBalanceImpactNhibMap for the subclass type.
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
    [ClassId("CAEA524D-3952-4080-8402-E3AB466D6406")]
    [EntityCategory(typeof(BalanceCategoryRec), EntityUsage.AllPossible, true, 21)]
    public class BnkBalanceImpactI : BnkBalanceImpact
    {
    }
    
    public class BnkBalanceImpactINhibMap : NHibernate.Mapping.ByCode.Conformist.ClassMapping<BnkBalanceImpactI>
    {
        public BnkBalanceImpactINhibMap()
        {
            // Uses the base name of BnkBalanceImpact's table BALI_ACC with a leading '#';
            // inherited members such as StatementTp belong to this entity too.
            MappingConvention.TableName(this, "#BALI_ACC");            
            this.ExcludeFromBackRefTree(BackReferenceTree.All);
            MappingConvention.ModuleRegisterToAuditEntity(typeof(BnkBalanceImpactI), true);
        }
    }
    
}
