/*
 * Holds a saved set of transaction filters and rate-update flags, maps it to database tables with
 * NHibernate, validates it and applies it. Both public methods in RateUpdateParamsBL share one
 * path. They query base transactions that match every filter that is set, then group the results
 * by transaction subcategory and resolve that subcategory's repository. They reload each
 * transaction through that repository and keep only the ones that repository's
 * CheckUpdateRatesConditions accepts. ApplyRateUpdateParams then updates rates on the kept
 * transactions, while GetFilteredTransactions returns them with a display rate string.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using BRADEREX.Cash.BL;
using BRADEREX.GeneralSetup.BL;
using NHibernate.Linq;
using NHibernate.Mapping.ByCode;
using NHibernate.Mapping.ByCode.Conformist;
using NHibernate.Validator.Constraints;
using NHibernate.Validator.Engine;
using MiroLin.BL;
using MiroLin.BL.EntityConfiguration.Attributes;
using MiroLin.BL.EntityUsage;
using MiroLin.BL.Localization;
using MiroLin.BL.Validation;
using MiroLin.Tech.BL;
using MiroLin.Tech.BL.Security;
using MiroLin.Tech.BL.Security.Rights;
using MiroLin.Tools;
using RALRENEX.BL.Data.Transactions;
using RALRENEX.BL.Modularity;
using RALRENEX.BL.Setup.Parties;
using SRSetup = BRADEREX.GeneralSetup.BL.SR;

namespace RALRENEX.BL.Setup.Transaction
{
    [ClassId("D85BDDA6-01AD-44A1-8A7B-F240E28EB6DC")]
    [DisplayResource(typeof(SR))]
    [DisplayEntityName("RateUpdateParams", typeof(SR))]
    [LookupEntity(false)]
    [EntityCategory(typeof(ManagementCategoryDI), (EntityUsage)31, false, 11)]
    public class RateUpdateParams : EntityVersioned<long>
    {
        public virtual string Description { get; set; }

        /// <summary>
        /// MaturityFrom and MaturityTo select transactions whose StartDate..EndDate interval
        /// overlaps the range. For example, a range from day 10 to day 20 matches a transaction
        /// running from day 15 to day 30, because 10 &lt;= 30 and 20 &gt;= 15.
        /// </summary>
        public virtual DateTime? MaturityFrom { get; set; }

        public virtual DateTime? MaturityTo { get; set; }

        /// <summary>
        /// Each reference filter from Company to Portfolio is ignored by the query when null, so
        /// leaving it empty means "any".
        /// </summary>
        public virtual Company2DI Company { get; set; }

        public virtual PartyBase2DI Counterparty { get; set; }

        public virtual Currency Currency { get; set; }

        [Display(Name = "Folder", ResourceType = typeof(SRSetup))]
        public virtual Folder Folder { get; set; }

        [Display(Name = "Portfolio", ResourceType = typeof(SRSetup))]
        public virtual Portfolio Portfolio { get; set; }

        private ISet<DITransactionType> _trnTypes;
        public virtual ISet<DITransactionType> TrnTypes
        {
            // The getter creates an empty set on first read, so callers can add to it without a
            // null check. An empty set means the query applies no transaction-type filter.
            get { return _trnTypes ?? (_trnTypes = new HashSet<DITransactionType>()); }
            set { _trnTypes = value; }
        }

        private ISet<IndexRate> _indexRates;
        public virtual ISet<IndexRate> IndexRates
        {
            // Lazily created like TrnTypes, so reading IndexRates never returns null.
            get { return _indexRates ?? (_indexRates = new HashSet<IndexRate>()); }
            set { _indexRates = value; }
        }

        /// <summary>
        /// CurrencyRates and InterestRates choose which update runs. FlatFees and FeesAndTaxes are
        /// only passed on as arguments to those updates.
        /// </summary>
        public virtual bool CurrencyRates { get; set; }

        public virtual bool FlatFees { get; set; }

        public virtual bool InterestRates { get; set; }

        public virtual bool FeesAndTaxes { get; set; }
    }

    [ClassId("1E9568D2-C06C-40E8-ABCC-1535911D7C3A")]
    public class RateUpdateParamsRights : CrudRights<RateUpdateParams>
    {
        /// <summary>
        /// Names the node under which the create, read, update and delete rights for this entity
        /// are shown.
        /// </summary>
        public override string NodeName => SR.RateUpdateParams;
    }

    public class RateUpdateParamsRightDef : RepositoryFunctionalRightDef<RateUpdateParams, long, IRepositoryExtended<RateUpdateParams, long>, RateUpdateParamsRights>
    {
    }

    public class RateUpdateParamsNHibMap : ClassMapping<RateUpdateParams>
    {
        public RateUpdateParamsNHibMap()
        {
            this.TableName("RTUPDPMS");
            // Each collection gets its own join table linking the parameter row to the selected
            // transaction types or index rates.
            this.TableName(x => x.TrnTypes, "RTUPDPMS2TRNTP");
            this.TableName(x => x.IndexRates, "RTUPDPMS2IDXRT");
            // Inverse(false) makes this side own the link rows, so changes to the sets are written
            // when this entity is saved.
            this.Set(x => x.TrnTypes, colmap => colmap.Inverse(false), map => map.ManyToMany());
            this.Set(x => x.IndexRates, colmap => colmap.Inverse(false), map => map.ManyToMany());
            this.Cache(c => c.Usage(NHibernate.Mapping.ByCode.CacheUsage.ReadWrite));
        }
    }

    public class RateUpdateParamsValidator : ValidationDefEx<RateUpdateParams>
    {
        public RateUpdateParamsValidator()
        {
            this.Define(x => x.Description)
               .NotNullableAndNotEmpty();

            // At least one of CurrencyRates or InterestRates must be set. FlatFees or FeesAndTaxes
            // alone is rejected because neither starts an update.
            this.ValidateInstance.By((updater, validationContext) =>
            {
                var valid = true;
                if (!updater.CurrencyRates && !updater.InterestRates)
                {
                    valid = false;
                    validationContext.AddInvalid(SR.ErrorAtLeastOneTypeOfRatesMustBeSelected);
                }
                return valid;
            });
        }
    }
    
    public static class RateUpdateParamsBL
    {
        private static IList<BaseTransactionDI> GetBaseFilteredTransactions(RateUpdateParams updateParams)
        {
            if (updateParams == null)
            {
                throw new ArgumentNullException(nameof(updateParams));
            }

            // Each condition short-circuits on its null parameter, so unset filters add no
            // restriction. ToList runs the query once, before grouping and reloading happen in
            // memory.
            return IocContainer.Get<IRepository<BaseTransactionDI, long>>().Queryable
                .Where(x => (updateParams.Company == null || updateParams.Company == x.Participants.Company) &&
                            (updateParams.Counterparty == null || updateParams.Counterparty == x.Participants.Counterparty) &&
                            (updateParams.Currency == null || updateParams.Currency == x.Properties.TrnCcy) &&
                            (updateParams.Folder == null || updateParams.Folder == x.GeneralInfo.Folder) &&
                            (updateParams.Portfolio == null || updateParams.Portfolio == x.GeneralInfo.Portfolio) &&
                            (updateParams.MaturityFrom == null || updateParams.MaturityFrom <= x.Properties.EndDate) &&
                            (updateParams.MaturityTo == null || updateParams.MaturityTo >= x.Properties.StartDate) &&
                            (updateParams.TrnTypes == null || updateParams.TrnTypes.Count == 0 || updateParams.TrnTypes.Contains(x.GeneralInfo.Type)))
                .ToList();
        }

        public static void ApplyRateUpdateParams(RateUpdateParams updateParams)
        {
            if (updateParams == null)
            {
                throw new ArgumentNullException(nameof(updateParams));
            }

            var filteredTransactions = GetBaseFilteredTransactions(updateParams);

            // Grouping lets each subcategory resolve its repository once instead of once per
            // transaction.
            var groupedTransactions =
                filteredTransactions.GroupBy(x => x.GeneralInfo.Type.SubCategory);

            foreach (var subCategoryGroup in groupedTransactions)
            {
                var repo = RepositoryHelper.GetRepositoryByType(subCategoryGroup.Key.GetTrnTypeBySubCategory());

                // The cast requires the resolved repository to implement
                // IDITransactionBaseRepository. Any other repository makes the cast throw
                // InvalidCastException.
                var trnWithRatesUpdater = (IDITransactionBaseRepository)repo;

                foreach (var filteredTransaction in subCategoryGroup)
                {
                    // The query returned base entities, so each one is reloaded by Id as the full
                    // subtype that the repository's rate methods work on.
                    var trn = repo.Get(filteredTransaction.Id, (EagerLoadingMode)1);

                    if (trnWithRatesUpdater.CheckUpdateRatesConditions(trn, updateParams))
                    {
                        // Interest rates take precedence. When both flags are set, only
                        // UpdateInterestRates runs, and it receives CurrencyRates && FlatFees. For
                        // example, InterestRates, CurrencyRates and FlatFees all true pass true,
                        // but FlatFees false passes false.
                        if (updateParams.InterestRates)
                        {
                            trnWithRatesUpdater.UpdateInterestRates(trn, updateParams.MaturityFrom, updateParams.MaturityTo, updateParams.FeesAndTaxes,
                                updateParams.CurrencyRates && updateParams.FlatFees);
                        }
                        else if (updateParams.CurrencyRates)
                        {
                            // Reached only when InterestRates is false and CurrencyRates is true.
                            trnWithRatesUpdater.UpdateCurrencyRates(trn, updateParams.MaturityFrom, updateParams.MaturityTo, updateParams.FlatFees);
                        }
                    }
                }
            }
        }

        public static IList<(BaseTransactionDI transaction, string customRate)> GetFilteredTransactions(RateUpdateParams updateParams)
        {
            if (updateParams == null)
            {
                throw new ArgumentNullException(nameof(updateParams));
            }

            // Uses the same filtering, grouping and condition check as ApplyRateUpdateParams, so
            // the list matches the transactions an apply would touch but changes nothing.
            var filteredTransactions = GetBaseFilteredTransactions(updateParams);

            var groupedTransactions =
                filteredTransactions.GroupBy(x => x.GeneralInfo.Type.SubCategory);

            var listToReturn = new List<(BaseTransactionDI transaction, string customRate)>();

            foreach (var subCategoryGroup in groupedTransactions)
            {
                var repo = RepositoryHelper.GetRepositoryByType(subCategoryGroup.Key.GetTrnTypeBySubCategory());

                var trnWithRatesUpdater = (IDITransactionBaseRepository)repo;

                foreach (var filteredTransaction in subCategoryGroup)
                {
                    var trn = repo.Get(filteredTransaction.Id, (EagerLoadingMode)1);

                    if (trnWithRatesUpdater.CheckUpdateRatesConditions(trn, updateParams))
                    {
                        // A fixed rate is formatted with six decimals in the current culture, so
                        // 2.5 becomes "2.500000" with the culture's separator. A variable rate
                        // shows its code, and a transaction without interests gets an empty
                        // string.
                        var customRate = trn is ITrnWithInterests trnWithInterests
                            ? (trnWithInterests.Interests.Rates.RateType == RateType.Fixed
                                ? trnWithInterests.Interests.Rates.FixedRate.ToString("F" + ((byte)6).ToStringInvariant(), Cult.Cur())
                                : trnWithInterests.Interests.Rates.VarRate.Code)
                            : string.Empty;

                        // The tuple holds the base entity from the query, not the reloaded trn.
                        listToReturn.Add((filteredTransaction, customRate));
                    }
                }
            }

            return listToReturn;
        }
    }
}
