/*
 * Builds the drill-down links shown beside reconciliation result statistics, with one set for the
 * bank statement side and one for the opposite side. Each public Bnk_ or Opp_ property calls a
 * shared Impl method with forBnkStatement set to true or false. That flag picks the statement URL
 * and the field getters for that side. Every Impl method starts from one of three base URLs, each
 * made of the statement URL, "?" and a filter query, and passes it with extra filter conditions to
 * JoinParams. No link method here reads the count properties.
 */
using System;
using System.Collections.Generic;
using Kendo.Mvc.UI.Fluent;
using MiroLin.BL;
using MiroLin.Tech.BL;
using MiroLin.Tech.BL.BalanceEngine;
using MiroLin.Tech.BL.Security;
using MiroLin.Tech.BL.EntityProjectionSettings;
using MiroLin.Tools;
using ALRIMEX.Web.Main.Models.ReadOnlyModel;
using MiroLin.Tech.BL.RecEngine;

namespace ALRIMEX.Web.Main.Models.RecPortlets.RecResultStats
{
    public abstract class RcnResultStatsModelBase<TRcnFilterDto, TRcnFilterType> 
        : RcnStatsModelBase<TRcnFilterDto, TRcnFilterType>
        where TRcnFilterDto : RcnResultStatsFilterDtoBase<TRcnFilterType>
        where TRcnFilterType : struct, Enum
    {
        /// <summary>
        /// Supplies the full filter query for BaseFullUrl, which only the automatic-reconciliation
        /// and proposal links use.
        /// </summary>
        protected abstract string GetUrlForAllFilters(bool forBnkStatement);

        protected abstract string BnkStatementUrl { get; }
        protected abstract string OppStatementUrl { get; }
        public abstract string LinkOnDimentionEntity { get; }

        public string AccountId { get; set; }
        public string AccountName { get; set; }
        public long Bnk_EntriesOnStartCount { get; set; }
        public long Bnk_RecOnStartCount { get; set; }
        public long Bnk_NonReconciledCount { get; set; }
        public long Bnk_ProposalsCount { get; set; }
        public long Opp_EntriesOnStartCount { get; set; }
        public long Opp_RecOnStartCount { get; set; }
        public long Opp_NonReconciledCount { get; set; }
        public long Opp_ProposalsCount { get; set; }

        /// <summary>
        /// The Bnk_ and Opp_ property in each pair differ only in the forBnkStatement flag, and
        /// every read rebuilds the link.
        /// </summary>
        public string Bnk_LinkToEntries => LinkToEntriesImpl(forBnkStatement:true);
        public string Bnk_LinkToImported => LinkToImportedImpl(forBnkStatement: true);
        public string Bnk_LinkToEntriesOnStart => LinkToEntriesOnStartImpl(forBnkStatement: true);
        public string Bnk_LinkToRecOnStart => LinkToRecOnStartImpl(forBnkStatement: true);
        public string Bnk_LinkToNotRecOnStart => LinkToNotRecOnStartImpl(forBnkStatement: true);
        public string Bnk_LinkToNotRec => LinkToNotRecImpl(forBnkStatement: true);
        public string Bnk_LinkToMRRec => LinkToMRRecImpl(forBnkStatement: true);
        public string Bnk_LinkToARRec => LinkToARRecImpl(forBnkStatement: true);
        public string Bnk_LinkToProposals => LinkToProposalsImpl(forBnkStatement: true);

        public string Opp_LinkToEntries => LinkToEntriesImpl(forBnkStatement: false);
        public string Opp_LinkToImported => LinkToImportedImpl(forBnkStatement: false);
        public string Opp_LinkToEntriesOnStart => LinkToEntriesOnStartImpl(forBnkStatement: false);
        public string Opp_LinkToRecOnStart => LinkToRecOnStartImpl(forBnkStatement: false);
        public string Opp_LinkToNotRecOnStart => LinkToNotRecOnStartImpl(forBnkStatement: false);
        public string Opp_LinkToNotRec => LinkToNotRecImpl(forBnkStatement: false);
        public string Opp_LinkToMRRec => LinkToMRRecImpl(forBnkStatement: false);
        public string Opp_LinkToARRec => LinkToARRecImpl(forBnkStatement: false);
        public string Opp_LinkToProposals => LinkToProposalsImpl(forBnkStatement: false);

        /// <summary>
        /// This variant serves links that add their own creation or modification date conditions,
        /// while BaseUrl serves links that add only state conditions.
        /// </summary>
        protected string BaseUrlWithoutDate(bool forBnkStatement) => (forBnkStatement ? BnkStatementUrl : OppStatementUrl) + "?" + GetUrlForBaseFiltersWithoutdate(forBnkStatement);
        protected string BaseUrl(bool forBnkStatement) => (forBnkStatement ? BnkStatementUrl : OppStatementUrl) + "?" + GetUrlForBaseFilters(forBnkStatement);
        protected string BaseFullUrl(bool forBnkStatement) => (forBnkStatement ? BnkStatementUrl : OppStatementUrl) + "?" + GetUrlForAllFilters(forBnkStatement);

        /// <summary>
        /// Origin codes that count as imported. LinkToImportedImpl passes them to an In filter on
        /// the origin field.
        /// </summary>
        protected abstract IReadOnlyCollection<byte> OriginsInImportedImpl { get; }


        public string LinkToEntriesImpl(bool forBnkStatement)
        {
            i = 0;
            return JoinParams(BaseUrl(forBnkStatement));
        }

        /// <summary>
        /// Entries created from DateFrom to DateTo inclusive whose origin is in
        /// OriginsInImportedImpl.
        /// </summary>
        public string LinkToImportedImpl(bool forBnkStatement)
        {
            i = 0;
            return JoinParams(
                BaseUrlWithoutDate(forBnkStatement),
                GetFilterUrl(GetCreationDT(forBnkStatement), FilterOperator.GreaterThanOrEqual, DateFromInvariant),
                GetFilterUrl(GetCreationDT(forBnkStatement), FilterOperator.LessThanOrEqual, DateToInvariant),
                GetFilterUrl(GetOrigin(forBnkStatement), FilterOperator.In, OriginsInImportedImpl)
            );
        }

        /// <summary>
        /// Entries created on or before DateFrom.
        /// </summary>
        public string LinkToEntriesOnStartImpl(bool forBnkStatement)
        {
            i = 0;
            return JoinParams(
                BaseUrlWithoutDate(forBnkStatement),
                GetFilterUrl(GetCreationDT(forBnkStatement), FilterOperator.LessThanOrEqual, DateFromInvariant)
            );
        }

        /// <summary>
        /// Builds the parts for entries not reconciled at the start. The first part requires
        /// creation on or before DateFrom. Two more parts are flagged for grouping: a negated In
        /// test on the reconciliation state and a modification date on or after DateFrom.
        /// </summary>
        protected override string NotRecOnStFltrs(bool forBnkStatement)
        {
            var inNotRecState =
                ReconciledEntityState.Reconciled.ToStringEnumVal() + ";" +
                ReconciledEntityState.Reconciled.ToStringEnumVal();

            return JoinParams(
                GeneratePartForRecOnStFltrs(GetCreationDT(forBnkStatement), FilterOperator.LessThanOrEqual, DateFromInvariant, isForGrpng: false, isNot: false),
                GeneratePartForRecOnStFltrs(GetRecState(forBnkStatement), FilterOperator.In, inNotRecState, isForGrpng: true, isNot: true),
                GeneratePartForRecOnStFltrs(GetModificationDT(forBnkStatement), FilterOperator.GreaterThanOrEqual, DateFromInvariant, isForGrpng: true, isNot: false)
            );
        }

        /// <summary>
        /// Entries created and last modified strictly before DateFrom whose state is in the
        /// reconciled set. An entry modified on DateFrom itself therefore drops out of this link.
        /// </summary>
        public string LinkToRecOnStartImpl(bool forBnkStatement)
        {
            i = 0;
            return JoinParams(
                BaseUrlWithoutDate(forBnkStatement),
                GetFilterUrl(GetCreationDT(forBnkStatement), FilterOperator.LessThan, DateFromInvariant),
                GetFilterUrl(GetModificationDT(forBnkStatement), FilterOperator.LessThan, DateFromInvariant),
                GetFilterUrl(GetRecState(forBnkStatement), FilterOperator.In, new[] { (int)ReconciledEntityState.Reconciled, (int)ReconciledEntityState.Reconciled })
            );
        }

        /// <summary>
        /// Unlike the other links, this one takes its conditions from NotRecOnStFltrs, which
        /// derived classes may override.
        /// </summary>
        public string LinkToNotRecOnStartImpl(bool forBnkStatement)
        {
            i = 0;
            return JoinParams(
                BaseUrlWithoutDate(forBnkStatement),
                NotRecOnStFltrs(forBnkStatement)
            );
        }

        // Не сверенные операции
        public string LinkToNotRecImpl(bool forBnkStatement)
        {
            i = 0;
            // Base filters plus a negated In test, so any state outside the listed values matches.
            return JoinParams(
                BaseUrl(forBnkStatement),
                GetFilterUrl(
                    GetRecState(forBnkStatement),
                    FilterOperator.In,
                    new[] { (int)ReconciledEntityState.Reconciled, (int)ReconciledEntityState.Reconciled },
                    isNot : true
                )
            );
        }

        /// <summary>
        /// Reconciled entries whose manual flag equals the string "true", on top of the base
        /// filters.
        /// </summary>
        public string LinkToMRRecImpl(bool forBnkStatement)
        {
            i = 0;
            return JoinParams(
                BaseUrl(forBnkStatement),
                GetFilterUrl(GetRecState(forBnkStatement), FilterOperator.In, new[] { (int)ReconciledEntityState.Reconciled, (int)ReconciledEntityState.Reconciled }),
                GetFilterUrl(GetIsManual(forBnkStatement), FilterOperator.Equal, "true")
            );
        }

        /// <summary>
        /// Uses the same state test as LinkToMRRecImpl with the manual flag set to "false". It
        /// builds on BaseFullUrl, so all filters apply, not only the base ones.
        /// </summary>
        public string LinkToARRecImpl(bool forBnkStatement)
        {
            i = 0;
            return JoinParams(
                BaseFullUrl(forBnkStatement),
                GetFilterUrl(GetRecState(forBnkStatement), FilterOperator.In, new[] { (int)ReconciledEntityState.Reconciled, (int)ReconciledEntityState.Reconciled }),
                GetFilterUrl(GetIsManual(forBnkStatement), FilterOperator.Equal, "false")
            );
        }

        /// <summary>
        /// Entries in the pre-reconciled state, on top of the full filter query.
        /// </summary>
        public string LinkToProposalsImpl(bool forBnkStatement)
        {
            i = 0;
            return JoinParams(
                BaseFullUrl(forBnkStatement),
                GetFilterUrl(GetRecState(forBnkStatement), FilterOperator.In, new[] { (int)ReconciledEntityState.PreReconciled, (int)ReconciledEntityState.PreReconciled })
            );
        }
    }
}
