/*
 * Defines the GL balance impact entity, which adds a GL type to the generic impact base, along
 * with its read-only rights and its NHibernate mapping. The rights class puts the entity under the
 * analysis rights category and extends the user-manageable rights with the print right. The right
 * definition binds the entity, its Int64 key, its repository and the rights together.
 */
using System;
using System.Collections.Generic;
using MiroLin.BL;
using MiroLin.BL.Localization;
using MiroLin.Tech.BL;
using MiroLin.Tools;
using System.ComponentModel.DataAnnotations;
using System.Linq.Expressions;
using MiroLin.Tech.BL.BalanceEngine;
using MiroLin.Tech.BL.Security;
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
    [ClassId("BE7B9CDB-6801-45A0-AB7B-2F7957B59EB3")]
    [EntityCategory(typeof(BalanceCategoryRec), EntityUsage.AllPossible, true, 11)]
    public class GlBalanceImpact : BalanceImpactBelsaNia<GlAccount2Rec, GlStatementBalanceImpactOrigin>
    {
        /// <summary>
        /// Declared here, so GlBalanceImpactI inherits it as well.
        /// </summary>
        public virtual GlType GlTp { get; set; }
    }

    [ClassId("063A6CD7-8AD3-4436-B1A7-ABECB979E330")]
    public class GlBalanceImpactRights : ReadEntityRights<GlBalanceImpact>, IPrintRights
    {
        /// <summary>
        /// Built from two resource captions: the entity caption, then the balance-analysis caption
        /// in parentheses.
        /// </summary>
        public override string NodeName { get { return SR.GlBalanceImpact + " ( " + MiroLin.Tech.BL.SR.BalanceAnalysis + " )"; } }

        public override Type ParentNode { get { return typeof(RightsCategoryAnalysis); } }

        private static class GlBalanceImpactRightsHlp { public static IReadOnlyCollection<ISimpleRight> ManageByUserRights; }
        /// <summary>
        /// Filled on first read from the base collection plus the print right and stored in a
        /// static field, so every instance returns that same collection on later reads.
        /// </summary>
        public override IReadOnlyCollection<ISimpleRight> ManageByUserRights { get { return GlBalanceImpactRightsHlp.ManageByUserRights ?? (GlBalanceImpactRightsHlp.ManageByUserRights = FunctionalRightsContainer.InitRightsCol(() => base.ManageByUserRights, SimpleRight<PrintRight>.Inst)); } }
    }
    
    public class GlBalanceImpactRightDef : ReadOnlyRepositoryFunctionalRightDef<GlBalanceImpact, Int64, IRepositoryExtended<GlBalanceImpact, Int64>, GlBalanceImpactRights>
    {
    }

    public class GlBalanceImpactNhibMap : NHibernate.Mapping.ByCode.Conformist.ClassMapping<GlBalanceImpact>
    {
        public GlBalanceImpactNhibMap()
        {
            MappingConvention.TableName(this, "BALI_GLACC");            
            this.ExcludeFromBackRefTree(BackReferenceTree.All);
            // GlBalanceImpactINhibMap repeats these three steps for the subclass type and its own
            // table.
            MappingConvention.ModuleRegisterToAuditEntity(typeof(GlBalanceImpact), true);
        }
    }
}
