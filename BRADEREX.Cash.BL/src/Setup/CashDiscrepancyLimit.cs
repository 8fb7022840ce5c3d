/*
 * Defines a cash discrepancy limit, a setup record stating how far two reconciled sums may differ,
 * either as a fixed amount or as a percentage, scoped by currency, account, bank, branch, company
 * and applicability flags. Around it sit its full-text, rights, NHibernate mapping, validation and
 * tree-sorting companions. The repository picks the best-matching limit for an account through the
 * best-match-triangle helper and memoises each lookup in a per-instance dictionary that every save
 * or delete clears. Fixed amounts are converted into the account's master currency. Manual
 * reconciliation merges these limits with discrepancy values from the account's correspondence
 * rule and accepts a difference that fits the largest amount or the largest percentage.
 */
using System.ComponentModel.DataAnnotations;
using BRADEREX.Cash.BL.Setup.AutoRec;
using BRADEREX.GeneralSetup.BL;
using BRADEREX.GeneralSetup.BL.BMT;
using Castle.Core.Internal;
using MiroLin.BL;
using MiroLin.BL.Attributes;
using MiroLin.BL.EntityUsage;
using MiroLin.BL.Localization;
using MiroLin.BL.Validation;
using MiroLin.BL.Validation.CustomValidation;
using MiroLin.BL.Validation.CustomValidation.Core;
using MiroLin.Tech.BL.RecEngine;
using MiroLin.Tools;
using NHibernate.Mapping.ByCode;
using NHibernate.Mapping.ByCode.Conformist;
using NHibernate.Validator.Engine;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;

namespace BRADEREX.Cash.BL.Setup
{
    [DisplayEntityName("DiscrepancyLimit", typeof(SR))]
    [DisplayResource(typeof(SR))]
    [ClassId("F8363C27-B88D-4859-8EBA-286214A21778")]
    [EntityCategory(typeof(Modularity.SetupRecCategoryCash), EntityUsage.AllPossible, false, 20)]
    public class CashDiscrepancyLimit : EntityVersioned<short>, IDiscrepancyLimitBase, IBMTWithCompany<Account2Cash>
    {
        public virtual string Code { get; set; }

        public virtual string Description { get; set; }

        /// <summary>
        /// A null Currency makes the limit eligible for accounts in any currency, because the
        /// lookup query accepts null or the account master's currency.
        /// </summary>
        public virtual Currency Currency { get; set; }

        public virtual Account2Cash Account { get; set; }

        public virtual Bank Bank { get; set; }

        public virtual BankBranch BankBranch { get; set; }

        public virtual Company Company { get; set; }

        public virtual CashDiscrepancyApplicability ApplicableIn { get; set; }

        [Display(ResourceType = typeof(GeneralSetup.BL.SR), Name = "CounterValueAmountCurrency")]
        public virtual Currency AmntCcy { get; set; }

        [AmountForCurrency("AmntCcy")]
        public virtual decimal Amount { get; set; }

        /// <summary>
        /// When true, Amount is a percentage of the first compared sum and is never
        /// currency-converted.
        /// </summary>
        public virtual bool IsPercentage { get; set; }
    }

    public class CashDiscrepancyLimitFTFields : MiroLin.Tech.BL.FullText.FullTextFieldsContainer<CashDiscrepancyLimit>
    {
    }

    [ClassId("802A1432-CFBF-4F98-8ECB-56D11DEDA850")]
    public class CashDiscrepancyLimitRights : MiroLin.Tech.BL.Security.Rights.CrudRights<CashDiscrepancyLimit>
    {
        public override string NodeName => SR.DiscrepancyLimit;
    }

    public class DiscrepancyLimitRightDef :
        MiroLin.Tech.BL.Security.RepositoryFunctionalRightDef<CashDiscrepancyLimit, short,
            CashDiscrepancyLimitRepository, CashDiscrepancyLimitRights>
    {
    }

    public class DiscrepancyLimitNhibMap : ClassMapping<CashDiscrepancyLimit>
    {
        public DiscrepancyLimitNhibMap()
        {
            this.TableName("DSCRLIMIT");

            // Read-write second-level caching of the table rows, separate from the repository's
            // own lookup dictionary.
            this.Cache(c => c.Usage(CacheUsage.ReadWrite));
        }
    }

    public class CashDiscrepancyLimitValidator : ValidationDefEx<CashDiscrepancyLimit>
    {
        public CashDiscrepancyLimitValidator()
        {
            // Code must be unique across limits as well as non-empty.
            DefineUniqueIndex(x => x.Code);

            Define(x => x.Code).NotNullableAndNotEmpty();

            // Negative amounts are rejected; zero is accepted.
            DefineComparison(x => x.Amount).Compare(Relation.GreaterOrEqualTo, decimal.Zero);
            
            ValidateInstance.ByForBusinessLogicOnly((limit, validationContext) =>
            {
                var result = true;

                // The repository check reports a clash with an existing limit covering the same
                // currency and account/company scope, which the unique-code rule alone would not
                // catch.
                if (IocContainer.Get<ICashDiscrepancyLimitRepository>().CheckExisting(limit))
                {
                    //using message with more detailed context
                    result = false;
                    validationContext.AddInvalid(SR.DiscrLimitExists);
                }

                // An amount limit with neither Currency nor AmntCcy could not be converted, so one
                // of them is required. The error is attached to AmntCcy so the user is pointed at
                // that field.
                if (!limit.IsPercentage && limit.Currency == null && limit.AmntCcy == null)
                {
                    result = false;
                    validationContext.AddInvalid<CashDiscrepancyLimit, Currency>(SR.Val_CurShouldBeDefined, l => l.AmntCcy);
                }

                return result;
            });
        }
    }

    public class CashDiscrepancyLimitTreeComparer : MiroLin.Tech.BL.EntityTree.EntityTreeComparer<CashDiscrepancyLimit>
    {
        protected override void Init()
        {
            var group = new MiroLin.Tech.BL.EntityTree.EntityTreeSortGroup<CashDiscrepancyLimit>();

            // Properties are added in sort priority, so limits are grouped first by Currency and
            // last by IsPercentage.
            group.AddProperty(e => e.Currency);
            group.AddProperty(e => e.Account);
            group.AddProperty(e => e.Company);
            group.AddProperty(e => e.BankBranch);
            group.AddProperty(e => e.Bank);
            group.AddProperty(e => e.ApplicableIn);
            group.AddProperty(e => e.AmntCcy);
            group.AddProperty(e => e.Amount);
            group.AddProperty(e => e.IsPercentage);

            AddBeforeOtherGroup(group);
        }
    }

    public class CashDiscrepancyLimitRepository : BaseDiscrepancyLimitRepository<CashDiscrepancyLimit, Account2Cash, CashDiscrepancyApplicability>,
        ICashDiscrepancyLimitRepository
    {
        public override bool CheckExisting(CashDiscrepancyLimit limit)
        {
            var curId = string.Empty;
            if (limit != null)
            {
                curId = limit.Currency?.Id;
            }
            // Only limits with the same currency Id are candidates; the helper then decides
            // whether one of them overlaps the new limit's account and company scope.
            var existing = Queryable.Where(e => e.Currency.Id == curId).NCacheable();
            return BestMatchTriangleRepositoryHelper<Account2Cash>.CheckExistingBMTWithCompany<CashDiscrepancyLimit, short>(limit, existing);
        }

        public override CashDiscrepancyLimit GetDiscrepancyLimitByAccount(Account2Cash acc, CashDiscrepancyApplicability toUseIn,
            bool? isPercentage = null)
        {
            if (acc == null)
                return null;

            // The key covers all three arguments, so the same account asked with a different
            // applicability or kind filter is looked up separately. A null result is cached too,
            // so repeated misses skip the query.
            var dictKey = (acc, toUseIn, isPercentage);
            if (_cache.TryGetValue(dictKey, out var resFromCache))
                return resFromCache;

            // Getting all limits
            Expression<Func<CashDiscrepancyLimit, bool>> exp = d =>
                      (d.ApplicableIn & toUseIn) == toUseIn &&
                      (d.Currency == null || d.Currency.Id == acc.Master.Currency.Id);

            // With isPercentage null, amount and percentage limits compete and the best match
            // decides which kind is returned.
            if (isPercentage != null)
                exp = exp.CombineANDIdExpression(d => d.IsPercentage == isPercentage);

            // The helper chooses between global limits and those tied to specific accounts or
            // companies for the account's master record.
            var lim = BestMatchTriangleRepositoryHelper<Account2Cash>.GetByAccountBMTWithCompany<CashDiscrepancyLimit>(Queryable.Where(exp).NCacheable(), acc.Master);

            _cache.Add(dictKey, lim);
            // There can be found both global limits and limits with CP or ALL accounts specified
            // if yes, the best match, if it exists, will be selected with help of BMT matching algorithm
            // if no, select the most detailed limit by account specification
            return lim;
        }

    

        public override decimal GetDiscrepancyLimitByAccount(Account2Cash acc, CashDiscrepancyApplicability toUseIn,
            out bool isPercentage, DateTime recDate)
        {
            if (acc == null)
            {
                isPercentage = false;
                return decimal.Zero;
            }

            // No kind filter is passed, so the caller learns through isPercentage which kind the
            // best-matching limit turned out to be.
            var lim = GetDiscrepancyLimitByAccount(acc, toUseIn);
            if (lim == null)
            {
                isPercentage = false;
                return decimal.Zero;
            }
            isPercentage = lim.IsPercentage;

            // Only an amount limit with an explicit AmntCcy different from the master currency is
            // converted, at the reconciliation date; otherwise Amount is returned as stored.
            if (lim.AmntCcy != null && !isPercentage && acc.Master.Currency != lim.AmntCcy)
            {
                return GetConvertedDiscrepancy(acc, lim.Amount, lim.AmntCcy, recDate);
            }
            return lim.Amount;
        }

        /// <summary>
        /// Sums are within limit when their difference fits the largest amount limit or the largest
        /// percentage of sum1. Example: sums 1000 and 985, amount limit 10, percentage 2:
        /// difference 15 exceeds 10 but is within 20, so true. With no limit at all the result is
        /// always true.
        /// </summary>
        public override bool IsSumDiscrepancyInLimit(Account2Cash acc, decimal sum1, decimal sum2)
        {
            // Both calls go through the cached single-limit lookup and the correspondence rule,
            // each filtered by kind.
            var percentageLimits = GetByAccountForManual(acc, true);
            var amountLimits = GetByAccountForManual(acc, false);

            if (amountLimits.Count == 0 && percentageLimits.Count == 0)
            {
                return true;
            }

            var maxPercentage = percentageLimits.Count == 0 ? 0.0m : percentageLimits.Max();
            var maxAmount = amountLimits.Count == 0 ? 0.0m : amountLimits.Max();

            var discr = Math.Abs(sum1 - sum2);

            // The percentage is taken of sum1 only. With 2%, comparing 1000 against 985 allows 20,
            // but comparing 985 against 1000 allows 19.7.
            var isWithinPercentage = discr <= maxPercentage * Math.Abs(sum1) / 100;

            return discr <= maxAmount || isWithinPercentage;
        }

        public override IReadOnlyCollection<decimal> GetByAccountForManual(Account2Cash acc, bool isPercentage)
        {
            if (acc == null)
            {
                return Array.Empty<decimal>();
            }

            // The HashSet merges equal limits from the correspondence rows and the setup limit, so
            // duplicate values count once.
            var result = new HashSet<decimal>();

            //correspondence
            var btc2FRRule = IocContainer.Get<Data.CorrespondenceTable.IBtc2FlowCorrespondenceIdentificRuleRepository>().GetCorrespondenceRule(acc, true);

            if (btc2FRRule != null)
            {
                var rows =  btc2FRRule.Correspondence?.Correspondences;

                if (!rows.IsNullOrEmpty())
                {
                    // Only reconciliation rows of the requested kind with a non-zero discrepancy
                    // amount contribute.
                    foreach (var row in rows.Where(r => r.DiscrIsPercentage == isPercentage && r.CorrespondenceType == Data.CorrespondenceTable.CorrespondenceType.Reconciliation && r.DiscrAmount != 0))
                    {
                        if (!row.DiscrIsPercentage && acc.Master.Currency != row.DiscrCurrency)
                        {
                            // Correspondence amounts are converted at the current time, not at any
                            // reconciliation date.
                            result.Add(GetConvertedDiscrepancy(acc, row.DiscrAmount, row.DiscrCurrency, DateTime.Now));
                        }
                        else
                        {
                            result.Add(row.DiscrAmount);
                        }
                    }
                }
            }
            // The best-matching setup limit for manual reconciliation is then added, filtered to
            // the same kind as the correspondence values.
            var limits = GetDiscrepancyLimitByAccount(acc, CashDiscrepancyApplicability.ManualRec , isPercentage);

            if (limits == null)
            {
                return result;
            }

            // Conversion happens only for an amount limit whose AmntCcy is set and differs from
            // the account master's currency.
            if (!limits.IsPercentage && acc.Master.Currency != limits.AmntCcy && limits.AmntCcy != null)
            {
                result.Add(GetConvertedDiscrepancy(acc, limits.Amount, limits.AmntCcy ?? limits.Currency, DateTime.Now));
            }
            else
            {
                result.Add(limits.Amount);
            }
         
            return result;
        }

        private static decimal GetConvertedDiscrepancy(Account2Cash acc,
                                                       decimal amount,
                                                       Currency curFrom,
                                                       DateTime rateDate)
        {

            // The quotation place comes from the account's identification rules. If none is found,
            // the amount is returned unconverted.
            var qp = IocContainer.Get<GeneralSetup.BL.IQuotationPlaceIdentificationRuleRepository>().GetQuotationPlaceFromRules((AccountBaseCompany)acc)?.QuotationPlace;
            if (qp == null)
            {
                return amount;
            }

            // A credit-direction quote is requested from curFrom into the account master's
            // currency, valid at rateDate.
            var quote = CurrencyRateQuoteHelper.GetQuote(acc.Master,
                                                    curFrom?.Id,
                                                    acc.Master.Currency.Id,
                                                    RateDirection.Credit,
                                                    rateDate, null);

            // Rounded to two decimals, away from zero at the midpoint: an amount of 10 at a rate
            // of 1.2345 gives 12.345, which becomes 12.35.
            return Math.Round(amount * quote.CalcRate, 2, MidpointRounding.AwayFromZero);
        }

        protected override CashDiscrepancyLimit SaveOrUpdateImpl(CashDiscrepancyLimit entity)
        {
            // Any edit can change which limit best matches an account, so all memoised lookups are
            // dropped before the save.
            _cache.Clear();
            return base.SaveOrUpdateImpl(entity);
        }

        protected override void DoDelete(CashDiscrepancyLimit entity)
        {
            // Deleting a limit can likewise change or remove a cached best match, so the whole
            // cache is cleared.
            _cache.Clear();
            base.DoDelete(entity);
        }

        /// <summary>
        /// Lives as long as the repository instance and is keyed by account, applicability and
        /// optional kind filter. Entries are only invalidated through this repository's save and
        /// delete.
        /// </summary>
        private readonly Dictionary<(Account2Cash acc, CashDiscrepancyApplicability toUseIn, bool? isPercentage), CashDiscrepancyLimit> _cache = new();
    }
}
