/*
 * Defines the bank-account balance impact entity, which adds a statement type to the generic
 * impact base, along with its read-only rights and its NHibernate mapping. The rights class places
 * the entity under the analysis rights category and adds the print right to the user-manageable
 * rights. The right definition ties the entity, its Int64 key, its repository and the rights
 * together.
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
    [ClassId("74F938EC-B97F-49A6-AC62-B741EAA36E79")]
    [EntityCategory(typeof(BalanceCategoryRec), EntityUsage.AllPossible, true, 21)]
    public class BnkBalanceImpact : BalanceImpactBelsaNia<Account2Rec, BnkStatementBalanceImpactOrigin>
    {
        /// <summary>
        /// Declared on this class, so BnkBalanceImpactI inherits it as well.
        /// </summary>
        public virtual BnkStatementType StatementTp { get; set; }
    }

    [ClassId("016D4D79-0377-4827-AFA7-94F68F599FBA")]
    public class BnkBalanceImpactRights : ReadEntityRights<BnkBalanceImpact>, IPrintRights
    {
        /// <summary>
        /// Built from two resource captions: the entity caption, then the balance-analysis caption
        /// in parentheses.
        /// </summary>
        public override string NodeName { get { return SR.BnkBalanceImpact + " ( " + MiroLin.Tech.BL.SR.BalanceAnalysis + " )"; } }

        public override Type ParentNode { get { return typeof(RightsCategoryAnalysis); } }

        private static class BnkBalanceImpactRightsHlp { public static IReadOnlyCollection<ISimpleRight> ManageByUserRights; }
        /// <summary>
        /// Computed on first read from the base collection plus the print right and kept in a
        /// static field, so every later read on any instance returns that same collection.
        /// </summary>
        public override IReadOnlyCollection<ISimpleRight> ManageByUserRights { get { return BnkBalanceImpactRightsHlp.ManageByUserRights ?? (BnkBalanceImpactRightsHlp.ManageByUserRights = FunctionalRightsContainer.InitRightsCol(() => base.ManageByUserRights, SimpleRight<PrintRight>.Inst)); } }
    }
        
    public class BnkBalanceImpactRightDef : ReadOnlyRepositoryFunctionalRightDef<BnkBalanceImpact, Int64, IRepositoryExtended<BnkBalanceImpact, Int64>, BnkBalanceImpactRights>
    {
    }

    public class BnkBalanceImpactNhibMap : NHibernate.Mapping.ByCode.Conformist.ClassMapping<BnkBalanceImpact>
    {
        public BnkBalanceImpactNhibMap()
        {
            MappingConvention.TableName(this, "BALI_ACC");            
            this.ExcludeFromBackRefTree(BackReferenceTree.All);
            // BnkBalanceImpactINhibMap repeats these three steps for the subclass type and its own
            // table.
            MappingConvention.ModuleRegisterToAuditEntity(typeof(BnkBalanceImpact), true);
        }
    }
}
