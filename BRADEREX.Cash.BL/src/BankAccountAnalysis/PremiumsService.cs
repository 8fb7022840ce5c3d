/*
 * Builds premiums for bank account analysis results and reconciles them with premium cash flows
 * already stored. For each model, the posting mode decides between one total premium and a
 * separate premium per enabled category. Each candidate's flow is built as it is added, and zero
 * amounts are dropped. Stored premium-origin flows with a matching external reference then replace
 * the generated flows and mark those premiums as posted. GetIntersectedFlows finds stored flows
 * with the same name and account whose periods overlap a premium's period without being that
 * premium's own flow.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using BRADEREX.Cash.BL.Data;
using BRADEREX.Cash.BL.Reporting.Filters;
using BRADEREX.Cash.BL.Setup;
using MiroLin.BL;

namespace BRADEREX.Cash.BL.BankAccountAnalysis
{
    public class PremiumsService : IPremiumsService
    {
        private readonly IAvailabilityConditionRepository _availabCondRepo;
        private readonly IRepository<CashFlow, long> _cashFlowRepo;

        public PremiumsService(IAvailabilityConditionRepository availabCondRepo, IRepository<CashFlow, long> cashFlowRepo)
        {
            _availabCondRepo = availabCondRepo;
            _cashFlowRepo = cashFlowRepo;
        }

        /// <summary>
        /// Concatenates the per-model results in input order. An empty sequence returns an empty
        /// list without checking options.
        /// </summary>
        public IReadOnlyList<Premium> GeneratePremiums(IEnumerable<BankAccountAnalysisModel> models, PremiumsOptions options)
        {
            if (models == null)
            {
                throw new ArgumentNullException("models");
            }

            var premiums = new List<Premium>();

            foreach (var model in models)
            {
                premiums.AddRange(GeneratePremiums(model, options));
            }

            return premiums;
        }

        public IReadOnlyList<Premium> GeneratePremiums(BankAccountAnalysisModel model, PremiumsOptions options)
        {
            if (model == null)
            {
                throw new ArgumentNullException("model");
            }

            if (options == null)
            {
                throw new ArgumentNullException("options");
            }

            var premiums = new List<Premium>();

            switch (options.PostingMode)
            {
                // Total mode yields at most one premium per model, whatever the category flags
                // say.
                case PostingMode.TBAA:
                    premiums.AddIfNonZeroAmount(new TotalPremium(model, options, _availabCondRepo));
                    break;

                // Categories are added in this fixed order, which is also the order of the
                // returned list.
                case PostingMode.Separated:
                    if (options.CreditInterest)
                    {
                        premiums.AddIfNonZeroAmount(new CreditInterestPremium(model, options, _availabCondRepo));
                    }

                    if (options.DebitInterest)
                    {
                        premiums.AddIfNonZeroAmount(new DebitInterestPremium(model, options, _availabCondRepo));
                    }

                    if (options.HighestOverdraftFee)
                    {
                        premiums.AddIfNonZeroAmount(new HighestOverdraftFeePremium(model, options, _availabCondRepo));
                    }

                    if (options.NotUsedFee)
                    {
                        premiums.AddIfNonZeroAmount(new NotUsedFeePremium(model, options, _availabCondRepo));
                    }

                    if (options.AccountManagementFee)
                    {
                        premiums.AddIfNonZeroAmount(new AccountManagementFeePremium(model, options, _availabCondRepo));
                    }

                    if (options.Commissions)
                    {
                        switch (options.ComPostingMode)
                        {
                            // Totalized mode posts one flow named Commissions, while Separated
                            // mode posts one flow per commission, named by its code.
                            case CommissionPostingMode.Totalized:
                                premiums.AddIfNonZeroAmount(new CommissionPremium(model, options, _availabCondRepo, CommissionsQueries.GetSum(model.Commissions), "Commissions"));
                                break;

                            case CommissionPostingMode.Separated:
                                // Commission codes need to be distinct within a model. Equal codes
                                // give equal external references, and the Single lookup below
                                // throws once such a flow is stored.
                                foreach (var comResult in model.Commissions)
                                {
                                    premiums.AddIfNonZeroAmount(new CommissionPremium(model, options, _availabCondRepo, 
                                         comResult.Value, comResult.Commission.Code));
                                }

                                break;

                            default:
                                throw new ArgumentException("Unknown commissions posting mode");
                        }
                    }

                    if (options.Reworking)
                    {
                        premiums.AddIfNonZeroAmount(new ReworkingPremium(model, options, _availabCondRepo));
                    }

                    if (options.ReworkingAnticipation)
                    {
                        premiums.AddIfNonZeroAmount(new ReworkingAnticipationPremium(model, options, _availabCondRepo));
                    }

                    if (options.Anticipation)
                    {
                        premiums.AddIfNonZeroAmount(new AnticipationPremium(model, options, _availabCondRepo));
                    }

                    break;

                default:
                    throw new ArgumentException("Unknown posting mode");
            }

            // The generated premiums' references feed the Contains filter of the repository query
            // below.
            var premiumRefs = premiums.Select(x => x.CashFlow.ExternalRef);
            // Only flows with the premium origin count, so a flow with the same reference from
            // another origin is not treated as posted.
            var postedFlows = _cashFlowRepo.Queryable
                .Where(x => x.Origin.Id == PremiumOrigin.ID_VAL && premiumRefs.Contains(x.ExternalRef))
                .ToList();

            foreach (var postedFlow in postedFlows)
            {
                // Single needs exactly one generated premium per reference. The stored flow then
                // replaces the generated one, so callers see the stored amount and dates.
                var currentPremium = premiums.Single(x => x.CashFlow.ExternalRef == postedFlow.ExternalRef);

                currentPremium.IsPosted = true;
                currentPremium.CashFlow = postedFlow;
            }

            return premiums;
        }

        /// <summary>
        /// Returns stored flows for the same name and account whose period overlaps a premium's
        /// period but which are not that premium's own flow. A flow that overlaps several premiums
        /// is added once per premium.
        /// </summary>
        public IReadOnlyList<CashFlow> GetIntersectedFlows(IReadOnlyCollection<Premium> premiums)
        {
            if (premiums == null)
            {
                throw new ArgumentNullException("premiums");
            }

            var result = new List<CashFlow>();

            foreach (var cf in _cashFlowRepo.Queryable.Where(x => x.Origin.Id == PremiumOrigin.ID_VAL).ToList())
            {
                // Every stored premium-origin flow is scanned, and each ExternalRef has to parse
                // as a PremiumReference or Parse throws.
                var premiumRef = PremiumReference.Parse(cf.ExternalRef);

                foreach (var premium in premiums)
                {
                    if (cf.ExternalRef == premium.CashFlow.ExternalRef)
                    {
                        // A flow whose reference equals the premium's reference is the premium
                        // itself or its posted copy, not an overlap.
                        continue;
                    }

                    var isSameName = premiumRef.Name == premium.Name;
                    var isSameAccount = premiumRef.AccountId == premium.CashFlow.Account.Id;

                    if (isSameAccount && isSameName)
                    {
                        // Overlap is decided by DateRange.IsIntersect with the premium's analysis
                        // start and end. For example, a stored flow for the same account and name
                        // whose earlier period ends inside this premium's period is returned.
                        if (premiumRef.AnalysisInterval.IsIntersect(premium.AnalysisStartDate, premium.AnalysisEndDate))
                        {
                            result.Add(cf);
                        }
                    }
                }
            }

            return result;
        }
    }
}
