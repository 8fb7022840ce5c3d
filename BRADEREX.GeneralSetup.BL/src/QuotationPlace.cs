/*
 * Defines the QuotationPlace lookup entity: a code, a description, an optional main currency, a
 * country and two currency sets (from and to). It also defines the classes that connect the entity
 * to the framework: full-text fields, CRUD rights, the NHibernate mapping with two many-to-many
 * sets and a read-write cache, validation, batch-update settings and JSON export/import.
 * Validation first checks that the main currency and the currency sets fit together. Only for a
 * stored record does it then load the saved copy and reject edits that would break existing
 * CurrencyRate rows. On JSON import, the main currency, the country and both currency sets are
 * resolved against existing data by Id.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using NHibernate;
using NHibernate.Mapping.ByCode;
using NHibernate.Mapping.ByCode.Conformist;
using NHibernate.Mapping.ByCode.Impl;
using NHibernate.Validator.Engine;
using MiroLin.BL;
using MiroLin.BL.EntityConfiguration;
using MiroLin.BL.EntityConfiguration.Attributes;
using MiroLin.BL.EntityUsage;
using MiroLin.BL.Localization;
using MiroLin.BL.Security;
using MiroLin.BL.Validation;
using MiroLin.Tech.BL;
using MiroLin.Tech.BL.ExportImport.Excel;
using MiroLin.Tech.BL.ExportImport.JSON;
using MiroLin.Tech.BL.FullText;
using MiroLin.Tech.BL.Security;
using MiroLin.Tech.BL.Security.Rights;
using MiroLin.Tools;
using BRADEREX.GeneralSetup.BL.Modularity;

namespace BRADEREX.GeneralSetup.BL
{
    /// <summary>
    /// Versioned lookup entity whose two currency sets are created lazily on first read, so the
    /// validator can use Count, Any, Intersect and Except on them without null checks.
    /// </summary>
    [DisplayResource(typeof(SR))]
    [DisplayEntityName("QuotationPlace", typeof(SR))]
    [ClassId("EAE28366-63AE-49F4-A459-3502C0B57527")]
    [LookupEntity]
    [EntityCategory(typeof(MarketDataCategoryStp), EntityUsage.AllPossible, order: 20)]
    public class QuotationPlace : EntityVersioned<int>, IListEntity
    {
        #region Variables

        #region Protected

        /// <summary>
        /// From currencies. BE CAREFUL: MUST not be initialized without HashSet<T>():
        /// ISET CANNOT BE NULL, even if if haven't been loaded from db yet
        /// </summary>
        /// <value>From currencies</value>
        private ISet<Currency> _currenciesFrom;

        /// <summary>
        /// To currencies. BE CAREFUL: MUST not be initialized without HashSet<T>():
        /// ISET CANNOT BE NULL, even if if haven't been loaded from db yet
        /// </summary>
        /// <value>To currencies</value>
        private ISet<Currency> _currenciesTo;

        #endregion

        #endregion

        #region Public properties

        /// <summary>
        /// Code
        /// </summary>
        /// <value>Code</value>
        public virtual string Code { get; set; }

        /// <summary>
        /// Description
        /// </summary>
        /// <value>Description</value>
        public virtual string Description { get; set; }

        /// <summary>
        /// Main currency
        /// </summary>
        /// <value>Main currency</value>
        public virtual Currency MainCurrency { get; set; }

        /// <summary>
        /// From currencies
        /// </summary>
        /// <value>From currencies</value>
        public virtual ISet<Currency> CurrenciesFrom
        {
            get
            {
                // The null-coalescing assignment stores the new empty HashSet in the field, so
                // every later get returns that same instance instead of a fresh empty set.
                return _currenciesFrom ?? (_currenciesFrom = new HashSet<Currency>());
            }
            set
            {
                // Any value is accepted, including null; a null stored here is replaced by a new
                // empty set on the next get.
                _currenciesFrom = value;
            }
        }

        /// <summary>
        /// To currencies
        /// </summary>
        /// <value>To currencies</value>
        public virtual ISet<Currency> CurrenciesTo
        {
            get
            {
                // Same lazy creation as CurrenciesFrom: the first read of an unset or null field
                // stores and returns one empty HashSet.
                return _currenciesTo ?? (_currenciesTo = new HashSet<Currency>());
            }
            set
            {
                _currenciesTo = value;
            }
        }

        /// <summary>
        /// Country
        /// </summary>
        /// <value>Country</value>
        public virtual Country Country { get; set; }

        #endregion

    }

    #region FullText

    /// <summary>
    /// QuotationPlace full text fields.
    /// </summary>
    public class QuotationPlaceFTFields : FullTextFieldsContainer<QuotationPlace>
    {
    }

    #endregion

    #region Security
    #region Rights

    /// <summary>
    /// QuotationPlace rights.
    /// </summary>
    [ClassId("B3B6AEC7-F722-450E-8A90-DD562997A9BC")]
    public class QuotationPlaceRights : CrudRights<QuotationPlace>
    {
        /// <summary>
        /// <see cref="IFunctionalRight.NodeName"/>
        /// </summary>
        public override string NodeName
        {
            // The rights node is labelled with the same localized resource string used for the
            // entity name.
            get { return SR.QuotationPlace; }
        }
    }

    /// <summary>
    /// QuotationPlace rights definition.
    /// </summary>
    public class QuotationPlaceRightDef : RepositoryFunctionalRightDef<QuotationPlace, int, IRepositoryExtended<QuotationPlace, int>, QuotationPlaceRights>
    {
    }

    #endregion
    #endregion

    #region NHibernate

    /// <summary>
    /// QuotationPlace NHibernate mapping.
    /// </summary>
    public class QuotationPlaceNhibMap : ClassMapping<QuotationPlace>
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="QuotationPlaceNhibMap"/> class.
        /// </summary>
        public QuotationPlaceNhibMap()
        {
            // Apart from this table name, only the two currency sets and the cache are configured
            // explicitly in this mapping.
            MappingConvention.TableName<QuotationPlace>(this, "QUOTPL");

            // Inverse(false) makes this side own each many-to-many association, so adding or
            // removing currencies in either set is persisted when the QuotationPlace is saved.
            Set(x => x.CurrenciesFrom, colmap => colmap.Inverse(false), map => map.ManyToMany());
            Set(x => x.CurrenciesTo, colmap => colmap.Inverse(false), map => map.ManyToMany());

            // A read-write second-level cache lets cached QuotationPlace instances be updated as
            // well as read.
            Cache(c => c.Usage(CacheUsage.ReadWrite));
        }
    }

    #endregion

    #region Validation
    #region QuotationPlaceValidator

    /// <summary>
    /// QuotationPlace validator.
    /// </summary>
    public class QuotationPlaceValidator : ValidationDefEx<QuotationPlace>
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="QuotationPlaceValidator"/> class.
        /// </summary>
        public QuotationPlaceValidator()
        {
            // Code must be unique across records and may be neither null nor empty; Description
            // has the same non-empty rule.
            DefineUniqueIndex(x => x.Code);

            Define(x => x.Code)
                .NotNullableAndNotEmpty();

            Define(x => x.Description)
                .NotNullableAndNotEmpty();

            // The && short-circuits: ValidateChanges and its repository queries run only when
            // ValidateConsistency passes, so this rule adds at most one error message per
            // validation.
            ValidateInstance
                .ByForBusinessLogicOnly((quotationPlace, validationContext) =>
                {
                    // A single comparer instance is shared by both checks, and it decides currency
                    // equality for Intersect and Except.
                    IEqualityComparer<Currency> equalityComparer = new CurrencyEqualityComparer();

                    return ValidateConsistency(quotationPlace, validationContext, equalityComparer) && ValidateChanges(quotationPlace, validationContext, equalityComparer);
                });
        }

        /// <summary>
        /// Validates the consistency of fields
        /// </summary>
        private static bool ValidateConsistency(QuotationPlace quotationPlace, IConstraintValidatorContext validationContext, IEqualityComparer<Currency> equalityComparer)
        {
            // There are two regimes. With a main currency, at least one list must be non-empty and
            // neither list may contain the main currency. Without one, both lists must be
            // non-empty.
            if (quotationPlace.MainCurrency != null)
            {
                // For example, with a main currency set and both lists empty, the record fails
                // with OnlyOneListCanBeEmpty; from={A} with to={} passes this check.
                if (quotationPlace.CurrenciesFrom.Count == 0 && quotationPlace.CurrenciesTo.Count == 0)
                {
                    validationContext.AddInvalid(SR.OnlyOneListCanBeEmpty);
                    return false;
                }

                // This test compares Ids directly rather than using the comparer. With main
                // currency A, from={A} is rejected as MainCurrencyAmbiguity.
                if (quotationPlace.CurrenciesFrom.Any(c => c.Id == quotationPlace.MainCurrency.Id) ||
                    quotationPlace.CurrenciesTo.Any(c => c.Id == quotationPlace.MainCurrency.Id))
                {
                    validationContext.AddInvalid(SR.MainCurrencyAmbiguity);
                    return false;
                }
            }
            else
            {
                // For example, with no main currency, from={A} and to={} fails because each list
                // needs at least one currency.
                if (quotationPlace.CurrenciesFrom.Count == 0 || quotationPlace.CurrenciesTo.Count == 0)
                {
                    validationContext.AddInvalid(SR.BothListsCannotBeEmpty);
                    return false;
                }
            }

            // This check applies in both regimes: from={A,B} with to={B} fails, and the message is
            // built in invariant culture from the two field captions.
            if (quotationPlace.CurrenciesFrom.Intersect(quotationPlace.CurrenciesTo, equalityComparer).Any())
            {
                validationContext.AddInvalid(string.Format(Cult.Inv(), SR.FieldsNotUnique, SR.CurrenciesFrom, SR.CurrenciesTo));
                return false;
            }

            return true;
        }

        /// <summary>
        /// Validates the changes made on QuotationPlace instance
        /// </summary>
        private static bool ValidateChanges(QuotationPlace quotationPlace, IConstraintValidatorContext validationContext, IEqualityComparer<Currency> equalityComparer)
        {
            // Instances with Id 0 or Ver 0 are treated as not yet stored and skip every comparison
            // against the database.
            if (quotationPlace.Id == 0 || quotationPlace.Ver == 0)
            {
                return true;
            }

            var repo = IocContainer.Get<IRepository<QuotationPlace, int>>();
            // The stored copy is loaded with CascadeDetails so that its currency sets are
            // populated for the Except comparisons below.
            QuotationPlace existingQP = repo.Get(quotationPlace.Id, EagerLoadingMode.CascadeDetails);

            var curRateRepo = IocContainer.Get<IRepository<CurrencyRate, int>>();

            // Because of the null-conditional operators, null on both sides counts as unchanged,
            // while null to X or X to null counts as a change. Any change is blocked once any
            // CurrencyRate references this place.
            if (quotationPlace.MainCurrency?.Id != existingQP.MainCurrency?.Id)
            {
                if (curRateRepo.Queryable.Any(c => c.QuotationPlace.Id == quotationPlace.Id))
                {
                    validationContext.AddInvalid(SR.CannotChangeMainCurrency);
                    return false;
                }
            }

            // The removed currencies are those in the stored set but not in the edited one. For
            // example, stored from={A,B} and edited from={B} gives removed {A}; added currencies
            // never appear here.
            List<Currency> removedCurrenciesFrom = existingQP.CurrenciesFrom.Except(quotationPlace.CurrenciesFrom, equalityComparer).ToList();
            List<Currency> removedCurrenciesTo = existingQP.CurrenciesTo.Except(quotationPlace.CurrenciesTo, equalityComparer).ToList();

            if (removedCurrenciesFrom.Count > 0 || removedCurrenciesTo.Count > 0)
            {
                // Removal is rejected only when a rate of this place uses a removed currency on
                // the matching side: removed-from currencies are checked against CurrFrom, and
                // removed-to currencies against CurrTo.
                if (curRateRepo.Queryable.Any(c => c.QuotationPlace.Id == quotationPlace.Id &&
                     (removedCurrenciesFrom.Contains(c.CurrFrom) || removedCurrenciesTo.Contains(c.CurrTo))))
                {
                    validationContext.AddInvalid(SR.CannotDeleteCurrencyFromList);
                    return false;
                }
            }

            return true;
        }
    }

    #endregion
    #endregion

    #region Configuration

    /// <summary>
    /// Entity configuration for the QuotationPlace entity
    /// </summary>
    public class QuotationPlaceConfiguration : EntityConfiguration<QuotationPlace>
    {
        /// <summary>
        /// Initializes the configuration
        /// </summary>
        protected override void Initialize()
        {
            // Code is left out of batch updates, so a bulk edit cannot assign the same value to
            // the unique Code of many records.
            Define(c => c.Code).SetExcludeFromBatchUpdate();
        }

    }

    #endregion

    #region ExportImport

    /// <summary>
    /// QuotationPlace exchange configuration
    /// </summary>
    public class QuotationPlaceJSONExportImportConfiguration : JSONExportImportConfiguration<QuotationPlace>
    {
        /// <summary>
        /// <see cref="JSONExportImportConfiguration{TEntity}.Init"/>
        /// </summary>
        public override void Init()
        {
            // Both JSON export and JSON import are enabled for this entity.
            SetExportAvailability(JSONExportImportAvailability.Available);
            SetImportAvailability(JSONExportImportAvailability.Available);
        }
    }

    /// <summary>
    /// QuotationPlace exchange processor
    /// </summary>
    public class QuotationPlaceJSONImportExportProcessor : JSONImportExportProcessor<QuotationPlace, int>
    {
        /// <summary>
        /// Method allows to initialize entity properties using stored content, which includes referenced entities and its 
        /// properties to initialize import entity and its referenced entities representing to database data
        /// </summary>
        protected override void ResolveOrCreateReferencedEntitiesForImport(EntityWithExtenders<QuotationPlace, int> entityWithExtenders, JsonImportDetailsModelItem importConfigItem, MiroLin.BL.Serialization.JSONStorage storage, JsonImportDetailsModel importModel, ImportContext importContext)
        {
            // Only these three arguments are checked; storage and importModel are passed in but
            // not used by this override.
            if (entityWithExtenders == null)
            {
                throw new ArgumentNullException("entityWithExtenders");
            }

            if (importConfigItem == null)
            {
                throw new ArgumentNullException("importConfigItem");
            }

            if (importContext == null)
            {
                throw new ArgumentNullException("importContext");
            }

            // The imported MainCurrency and Country are replaced by instances resolved by Id, and
            // alwaysCostructWhenCannotFind requests construction when no match is found.
            entityWithExtenders.Entity.MainCurrency = importContext.ResolveEntity<Currency>(entityWithExtenders.Entity.MainCurrency, e => e.Id, alwaysCostructWhenCannotFind: true);
            entityWithExtenders.Entity.Country = importContext.ResolveEntity<Country>(entityWithExtenders.Entity.Country, e => e.Id, alwaysCostructWhenCannotFind: true);

            // Both currency sets are resolved element by element through their Ids. These
            // collection calls pass no construct-when-missing flag, unlike the two single
            // references above.
            importContext.ResolveCollection<QuotationPlace, Currency>(entityWithExtenders.Entity, pp => pp.CurrenciesFrom, a => a.Id);
            importContext.ResolveCollection<QuotationPlace, Currency>(entityWithExtenders.Entity, pp => pp.CurrenciesTo, a => a.Id);
        }
    }

    #endregion
}
