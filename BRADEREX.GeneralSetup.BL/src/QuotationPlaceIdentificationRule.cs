/*
 * Defines the QuotationPlaceIdentificationRule entity, a versioned record linking a Bank, a
 * BankBranch and a QuotationPlace. It comes with a full-text field container, CRUD rights and an
 * NHibernate mapping to table QPIDR with a read-write cache. Its rights definition is tied to
 * QuotationPlaceIdentificationRuleRepository rather than the generic extended repository used by
 * QuotationPlace.
 */
using System.Linq.Expressions;
using NHibernate.Mapping.ByCode;
using NHibernate.Mapping.ByCode.Conformist;
using NHibernate.Mapping.ByCode.Impl;
using MiroLin.BL;
using MiroLin.BL.EntityUsage;
using MiroLin.BL.Localization;
using MiroLin.BL.Security;
using MiroLin.BL.Validation;
using MiroLin.Tech.BL;
using MiroLin.Tech.BL.FullText;
using MiroLin.Tech.BL.Security;
using MiroLin.Tech.BL.Security.Rights;
using MiroLin.Tools;
using BRADEREX.GeneralSetup.BL.Modularity;

namespace BRADEREX.GeneralSetup.BL
{
    /// <summary>
    /// Versioned entity holding three references. It is listed at order 21 in the same category as
    /// QuotationPlace (order 20) and, unlike QuotationPlace, is not marked as a lookup entity.
    /// </summary>
    [DisplayResource(typeof(SR))]
    [DisplayEntityName("QuotationPlaceIdentificationRule", typeof(SR))]
    [ClassId("9FA89767-62DF-4A8E-90AA-ED7F5A34ACB1")]
    [EntityCategory(typeof(MarketDataCategoryStp), EntityUsage.AllPossible, order: 21)]
    public class QuotationPlaceIdentificationRule : EntityVersioned<int>
    {
        #region Public properties

        /// <summary>
        /// Bank
        /// </summary>
        /// <value>Bank</value>
        public virtual Bank Bank { get; set; }
        /// <summary>
        /// Branch
        /// </summary>
        /// <value>Branch</value>
        public virtual BankBranch Branch { get; set; }
        /// <summary>
        /// QuotationPlace
        /// </summary>
        /// <value>QuotationPlace</value>
        public virtual QuotationPlace QuotationPlace { get; set; }

        #endregion
    }

    #region FullText

    /// <summary>
    /// QuotationPlaceIdentificationRule full text fields.
    /// </summary>
    public class QuotationPlaceIdentificationRuleFTFields : FullTextFieldsContainer<QuotationPlaceIdentificationRule>
    {
    }

    #endregion

    #region Security
    #region Rights

    /// <summary>
    /// QuotationPlaceIdentificationRule rights.
    /// </summary>
    [ClassId("FF77BEBD-3151-44B2-B331-F306D9F20270")]
    public class QuotationPlaceIdentificationRuleRights : CrudRights<QuotationPlaceIdentificationRule>
    {
        /// <summary>
        /// <see cref="IFunctionalRight.NodeName"/>
        /// </summary>
        public override string NodeName
        {
            // The rights node label comes from the localized resource string of the same name.
            get { return SR.QuotationPlaceIdentificationRule; }
        }
    }

    /// <summary>
    /// QuotationPlaceIdentificationRule rights definition.
    /// </summary>
    public class QuotationPlaceIdentificationRuleRightDef : RepositoryFunctionalRightDef<QuotationPlaceIdentificationRule, int, QuotationPlaceIdentificationRuleRepository, QuotationPlaceIdentificationRuleRights>
    {
    }

    #endregion
    #endregion

    #region NHibernate

    /// <summary>
    /// QuotationPlaceIdentificationRule NHibernate mapping.
    /// </summary>
    public class QuotationPlaceIdentificationRuleNhibMap : ClassMapping<QuotationPlaceIdentificationRule>
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="QuotationPlaceIdentificationRuleNhibMap"/> class.
        /// </summary>
        public QuotationPlaceIdentificationRuleNhibMap()
        {
            // Only the table name and the cache are set explicitly; the Bank, Branch and
            // QuotationPlace references have no explicit settings in this class.
            MappingConvention.TableName<QuotationPlaceIdentificationRule>(this, "QPIDR");

            // A read-write second-level cache lets cached rule instances be both read and updated.
            Cache(c => c.Usage(CacheUsage.ReadWrite));
        }
    }

    #endregion
}
