/*
 * Builds the statistics portlet for reconciliation results. It has a filter DTO, a model that
 * turns the chosen statistic dimension and date type into property paths on bank (BnkStatement)
 * and GL (GlStatement) statements and into list-page filter query strings, and an index model for
 * saved filters. The overridden PropertyPathInfo properties are reached through the Get… helpers
 * in GetPPIForDimention and GetTimePPI. GetUrlForAllFilters and GetUrlForBaseFiltersWithoutdate
 * join the non-empty filter pieces with "&". BnkStAccId2GlStAccIdsMap must be assigned before
 * either URL method runs, because GetUrlForBaseFiltersWithoutdate reads it on every call.
 */
namespace BRADEREX.Reconciliation.Web.Models.RcnResultStatsPortlet
{
	using System;
	using System.Collections.Generic;
	using System.ComponentModel.DataAnnotations;
	using System.Linq;
	using System.Linq.Expressions;
    using AutoMapper;
    using BRADEREX.Reconciliation.BL;
	using BRADEREX.Reconciliation.BL.Data;
	using BRADEREX.Reconciliation.BL.Data.Portlets;
    using BRADEREX.Reconciliation.BL.Setup;
    using BRADEREX.Reconciliation.Web;
	using BRADEREX.Reconciliation.Web.Helpers;
    using MiroLin.Web.Controllers.Tools;
    using GeneralSetup.BL;
    using MiroLin.BL;
    using MiroLin.Tools;
    using MiroLin.Tech.BL.RecEngine;
    using MiroLin.Tech.BL.EntityProjectionSettings;
    using ALRIMEX.Web.Main.Models.ReadOnlyModel;
    using ALRIMEX.Web.Main.Models.RecPortlets.RecResultStats;


    /// <summary>
    /// Adds company, bank, branch and transaction-type selections to the base filter. An empty
    /// selection adds no restriction, because GetFilterFor returns null for an empty list.
    /// </summary>
    public class RcnResultStatsFilterDto : ALRIMEX.Web.Main.Models.RecPortlets.RecResultStats.RcnResultStatsFilterDtoBase<RcnStatsDateFilterType>
    {
        public virtual IEnumerable<int> Companies { get; set; }

		public virtual IEnumerable<int> Banks { get; set; }

		public virtual IEnumerable<int> Branches { get; set; }

		public virtual IEnumerable<short> BTCs { get; set; }

        /// <summary>
        /// Chooses the entity type for LinkOnDimentionEntity and the property that
        /// GetFilterForDimension matches against AccountId.
        /// </summary>
        public virtual RcnStatsDimention DimentionForStats { get; set; }
    }

    public class RcnResultStatsModel : RcnResultStatsModelBase<RcnResultStatsFilterDto, RcnStatsDateFilterType>
    {
        #region public methods

        /// <summary>
        /// Keys are bank statement account ids and values are the matching GL statement account
        /// ids, all held as strings. GetUrlForBaseFiltersWithoutdate parses both with long.Parse,
        /// so a non-numeric entry throws FormatException.
        /// </summary>
        public Dictionary<string, List<string>> BnkStAccId2GlStAccIdsMap
        {
           get;
           set;
        }

        /// <summary>
        /// For transaction-date stats only items imported in the period remain. For
        /// modification-date stats the items still unreconciled at the start are added, e.g. 40
        /// imported and 10 not reconciled on start gives 50. Any other date type throws.
        /// </summary>
        public override long Bnk_Remaining
        {
           get
           {
               switch (Filter.DateFilterType)
               {
                   case RcnStatsDateFilterType.TrnDate:
                       return Bnk_ImportedCount;
                   case RcnStatsDateFilterType.ModificationDate:
                       return Bnk_ImportedCount + Bnk_NotRecOnStartCount;
                   default:
                       throw new NotImplementedException();
               }
           }
        }

        /// <summary>
        /// GL-side counterpart of Bnk_Remaining, with the same date-type rule, e.g. 25 imported and
        /// 5 not reconciled on start gives 30 under ModificationDate.
        /// </summary>
        public override long Opp_Remaining
        {
          get
          {
              switch (Filter.DateFilterType)
              {
                  case RcnStatsDateFilterType.TrnDate:
                      return Opp_ImportedCount;
                  case RcnStatsDateFilterType.ModificationDate:
                      return Opp_ImportedCount + Opp_NotRecOnStartCount;
                  default:
                      throw new NotImplementedException();
              }
          }
        }

        #endregion



        public string LinkToProposals_GL => LinkToProposalsImpl(false);



        protected override string BnkStatementUrl => ControllerTools.GetListTaskLink(typeof (BnkStatement).FullName);

        protected override string OppStatementUrl => ControllerTools.GetListTaskLink(typeof (GlStatement).FullName);


        /// <summary>
        /// Gives the entity type whose detail page LinkOnDimentionEntity opens. An unmapped
        /// dimension throws here, while GetPPIForDimention returns null for the same case.
        /// </summary>
        private Type GetTypeAccordingToDimention
        {
            get
            {
                switch (Filter.DimentionForStats)
                {
                    case RcnStatsDimention.Account:
                        return typeof (Account2Rec);
                    case RcnStatsDimention.Company:
                        return typeof (Company);
                    case RcnStatsDimention.Bank:
                        return typeof (Bank);
                    case RcnStatsDimention.Branch:
                        return typeof (BankBranch);
                    case RcnStatsDimention.BTC:
                        return typeof (BnkStatementType);
                    case RcnStatsDimention.Process:
                        return typeof (RcnProcess);
                    case RcnStatsDimention.Rule:
                        return typeof (RcnRule);
                    default:
                        throw new NotImplementedException();
                }
            }
        }




        #region ppi

        /// <summary>
        /// Each property returns a new PropertyPathInfo built from a lambda on BnkStatement. The
        /// _Opp_ properties further down do the same on GlStatement.
        /// </summary>
        protected override PropertyPathInfo _Bnk_modificationDT
        {
            get { return new PropertyPathInfo((Expression<Func<BnkStatement, object>>) (t => t.ModificationDateTime)); }
        }



        protected override PropertyPathInfo _Bnk_bookDT
        {
            get { return new PropertyPathInfo((Expression<Func<BnkStatement, object>>) (t => t.TrnDate)); }
        }

        protected override PropertyPathInfo _Bnk_creationDT
        {
            get { return new PropertyPathInfo((Expression<Func<BnkStatement, object>>) (t => t.CreationDateTime)); }
        }


        protected override PropertyPathInfo _Bnk_accId
        {
            get { return new PropertyPathInfo((Expression<Func<BnkStatement, object>>) (t => t.Account.Id)); }
        }

        protected override PropertyPathInfo _Bnk_bnkId
        {
            get
            {
                return new PropertyPathInfo((Expression<Func<BnkStatement, object>>) (t => t.Account.Master.Branch.Bank.Id));
            }
        }

        protected override PropertyPathInfo _Bnk_cmpId
        {
            get { return new PropertyPathInfo((Expression<Func<BnkStatement, object>>) (t => t.Account.Master.AccOwner.Id)); }
        }

        protected override PropertyPathInfo _Bnk_branchId
        {
            get
            {
                return new PropertyPathInfo((Expression<Func<BnkStatement, object>>) (t => t.Account.Master.Branch.Id));
            }
        }

        protected override PropertyPathInfo _Bnk_btcId
        {
            get { return new PropertyPathInfo((Expression<Func<BnkStatement, object>>) (t => t.StatementTp.Id)); }
        }

        /// <summary>
        /// Process, rule and manual flag are reached through the Results collection of RcnBnkGl2Bnk
        /// links, so one statement can match several processes or rules.
        /// </summary>
        protected override PropertyPathInfo _Bnk_prcsId
        {
            get
            {
                return PropertyPathInfo.Create<BnkStatement, long, RcnBnkGl2Bnk, long>(e => e.Results,
                    i => i.Result.Process.Id);
            }
        }

        protected override PropertyPathInfo _Bnk_ruleId
        {
            get
            {
                return PropertyPathInfo.Create<BnkStatement, long, RcnBnkGl2Bnk, long>(e => e.Results,
                    i => i.Result.Rule.Id);
            }
        }

        protected override PropertyPathInfo _Bnk_origin
        {
            get
            {
                return PropertyPathInfo.New<BnkStatement>(x => x.Origin.Id);
            }
        }

        protected override PropertyPathInfo _Bnk_recState
        {
            get { return new PropertyPathInfo((Expression<Func<BnkStatement, object>>) (t => t.RecState)); }
        }



        protected override PropertyPathInfo _Bnk_isManual
        {
            get
            {
                return PropertyPathInfo.Create<BnkStatement, long, RcnBnkGl2Bnk, long>(e => e.Results,
                    i => i.Result.IsManual);
            }
        }


        protected override PropertyPathInfo _Opp_modificationDT
        {
            get { return new PropertyPathInfo((Expression<Func<GlStatement, object>>) (t => t.ModificationDateTime)); }
        }

        protected override PropertyPathInfo _Opp_bookDT
        {
            get { return new PropertyPathInfo((Expression<Func<GlStatement, object>>) (t => t.TrnDate)); }
        }

        protected override PropertyPathInfo _Opp_creationDT
        {
            get { return new PropertyPathInfo((Expression<Func<GlStatement, object>>) (t => t.CreationDateTime)); }
        }


        protected override PropertyPathInfo _Opp_accId
        {
            get { return new PropertyPathInfo((Expression<Func<GlStatement, object>>) (t => t.Account.Id)); }
        }

        /// <summary>
        /// On the GL side, bank and branch go through Account.Account.Master, while company and
        /// account id use Account directly, as written.
        /// </summary>
        protected override PropertyPathInfo _Opp_bnkId
        {
            get
            {
                return new PropertyPathInfo((Expression<Func<GlStatement, object>>) (t => t.Account.Account.Master.Branch.Bank.Id));
            }
        }

        protected override PropertyPathInfo _Opp_cmpId
        {
            get { return new PropertyPathInfo((Expression<Func<GlStatement, object>>) (t => t.Account.Master.AccOwner.Id)); }
        }

        protected override PropertyPathInfo _Opp_branchId
        {
            get
            {
                return new PropertyPathInfo((Expression<Func<GlStatement, object>>) (t => t.Account.Account.Master.Branch.Id));
            }
        }

        protected override PropertyPathInfo _Opp_prcsId
        {
            get
            {
                return PropertyPathInfo.Create<GlStatement, long, RcnBnkGl2Bnk, long>(e => e.Results,
                    i => i.Result.Process.Id);
            }
        }

        protected override PropertyPathInfo _Opp_ruleId
        {
            get
            {
                return PropertyPathInfo.Create<GlStatement, long, RcnBnkGl2Bnk, long>(e => e.Results,
                    i => i.Result.Rule.Id);
            }
        }

        protected override PropertyPathInfo _Opp_origin
        {
            get
            {
                return PropertyPathInfo.New<GlStatement>(x => x.Origin.Id);
            }
        }

        protected override PropertyPathInfo _Opp_recState
        {
            get { return new PropertyPathInfo((Expression<Func<GlStatement, object>>) (t => t.RecState)); }
        }

        /// <summary>
        /// Transaction-type (BTC) filters are built only for bank statements, as
        /// GetFilterForDimension and the BTCs entry in GetUrlForBaseFiltersWithoutdate show.
        /// </summary>
        protected override PropertyPathInfo _Opp_isManual
        {
            get
            {
                return PropertyPathInfo.Create<GlStatement, long, RcnBnkGl2Bnk, long>(e => e.Results,
                    i => i.Result.IsManual);
            }
        }

        #endregion



        #region implement properties of base modelHelper

		/// <summary>
		/// Calls GetDetailTaskLink with the full name of the type chosen by
		/// GetTypeAccordingToDimention, "/" and null, so an unmapped dimension throws
		/// NotImplementedException here.
		/// </summary>
		public override string LinkOnDimentionEntity => ControllerTools.GetDetailTaskLink(GetTypeAccordingToDimention.FullName, "/", null);






		/// <summary>
		/// Statements from both imported and manually created origins count as imported. Each read
		/// creates new origin instances to take their Id.
		/// </summary>
		protected override IReadOnlyCollection<byte> OriginsInImportedImpl => new[]
		{ new ImportedOrigin().Id, new ManualCreatedOrigin().Id };





        /// <summary>
        /// Sends the dimension to the matching Get… helper for the bank or GL side and returns null
        /// for any unmapped value. GetFilterForDimension treats that null as "no filter".
        /// </summary>
        private PropertyPathInfo GetPPIForDimention(RcnStatsDimention dimension, bool forBnkStatement)
        {
            switch (dimension)
            {
                case RcnStatsDimention.Account:
                    return GetAccId(forBnkStatement);
                case RcnStatsDimention.Company:
                    return GetCmpId(forBnkStatement);
                case RcnStatsDimention.Bank:
                    return GetBnkId(forBnkStatement);
                case RcnStatsDimention.Branch:
                    return GetBranchId(forBnkStatement);
                case RcnStatsDimention.BTC:
                    return GetBtcId(forBnkStatement);
                case RcnStatsDimention.Process:
                    return GetPrcsId(forBnkStatement);
                case RcnStatsDimention.Rule:
                    return GetRuleId(forBnkStatement);
                default:
                    return null;
            }
        }



        /// <summary>
        /// Transaction-date stats filter on TrnDate (book date) and modification-date stats on
        /// ModificationDateTime. Creation time is not used here, and any other date type throws.
        /// </summary>
        protected override PropertyPathInfo GetTimePPI(bool forBnkStatement)
        {
            switch (Filter.DateFilterType)
            {
                case RcnStatsDateFilterType.TrnDate:
                    return GetBookDT(forBnkStatement);
                case RcnStatsDateFilterType.ModificationDate:
                    return GetModificationDT(forBnkStatement);
                default:
                    throw new NotImplementedException();
            }
        }

        /// <summary>
        /// Builds the filter that pins the list to the single entity identified by AccountId on the
        /// current dimension. On the GL side with the Account dimension, the bank account id is
        /// expanded through the map with an In filter. For example, AccountId "5" with map {"5":
        /// ["12","13"]} gives an In filter on GL account ids 12 and 13, and a missing key gives
        /// null.
        /// </summary>
        private string GetFilterForDimension(bool forBnkStatement)
        {
            // GL statements get no BTC restriction, so the GL side returns no filter for this
            // dimension.
            if (!forBnkStatement && Filter.DimentionForStats==RcnStatsDimention.BTC)

               return null;

            // Converts the PropertyPathInfo to its string form with an explicit cast. A null or
            // empty result means the dimension has no path and no filter is added.
            var s = (string) GetPPIForDimention(Filter.DimentionForStats, forBnkStatement);

            if (string.IsNullOrEmpty(s))
                return null;

            string result = null;

            if (!forBnkStatement && Filter.DimentionForStats== RcnStatsDimention.Account)
            {
               if (BnkStAccId2GlStAccIdsMap.ContainsKey(AccountId))
                  result = GetFilterUrl(s, FilterOperator.In, BnkStAccId2GlStAccIdsMap[AccountId], false);
            }
            else
               result = GetFilterUrl(s, FilterOperator.Equal, AccountId, false);

            return result;
        }

        /// <summary>
        /// Materialises the ids once, so the count check and the filter use the same collection. An
        /// empty selection returns null, which the callers drop before joining.
        /// </summary>
        private string GetFilterFor<T>(IEnumerable<T> ids, RcnStatsDimention dimension, bool forBnkStatement)
        {
            var idsCol = ids.AsReadOnlyCollection();

            if (idsCol.Count == 0)

                return null;

            var ppi = GetPPIForDimention(dimension, forBnkStatement);

            return GetFilterUrl(ppi, FilterOperator.In, idsCol, false);
        }

        /// <summary>
        /// Joins the base filters, then the rule and process filters. Empty pieces are removed
        /// first so no stray "&amp;" appears, e.g. base "a=1", no rules and processes "p=2" give
        /// "a=1&amp;p=2".
        /// </summary>
        protected override string GetUrlForAllFilters(bool forBnkStatement)
        {
            var urls = new[] {
                GetUrlForBaseFilters(forBnkStatement),
                GetFilterFor(Filter.Rules, RcnStatsDimention.Rule, forBnkStatement),
                GetFilterFor(Filter.Processes, RcnStatsDimention.Process, forBnkStatement)
            }.Where(f => !string.IsNullOrEmpty(f));

            return string.Join("&", urls);
        }

        /// <summary>
        /// The GL side takes its account filter from the GL accounts mapped to the selected bank
        /// accounts. For example, Filter.Accounts {5} with map {"5": ["12","13"], "6": ["14"]}
        /// yields 12 and 13. Filter.Accounts must be non-null because Contains is called on it for
        /// each map entry.
        /// </summary>
        protected override string GetUrlForBaseFiltersWithoutdate(bool forBnkStatement)
        {
            var accountsFromGlSetOfBnk = BnkStAccId2GlStAccIdsMap
                .Where(pair => Filter.Accounts.Contains(long.Parse(pair.Key)))
                .SelectMany(pair => pair.Value)
                .Select(long.Parse);

            // The last entry applies only to GL statements and keeps those whose origin equals
            // BalancingOrigin. It passes the id as an invariant-culture string and true as the
            // final GetFilterUrl argument.
            var urls = new[] {
                GetFilterForDimension(forBnkStatement),
                GetFilterFor(forBnkStatement ? Filter.Accounts : accountsFromGlSetOfBnk, RcnStatsDimention.Account, forBnkStatement),
                GetFilterFor(Filter.Companies, RcnStatsDimention.Company, forBnkStatement),
                GetFilterFor(Filter.Banks, RcnStatsDimention.Bank, forBnkStatement),
                GetFilterFor(Filter.Branches, RcnStatsDimention.Branch, forBnkStatement),
                forBnkStatement ? GetFilterFor(Filter.BTCs, RcnStatsDimention.BTC, true) : null,
                forBnkStatement ? null : GetFilterUrl(GetOrigin(false), FilterOperator.Equal, BalancingOrigin.ID_VAL.ToStringInvariant(), true)}
            .Where(f => !string.IsNullOrEmpty(f));

            return string.Join("&", urls);
        }


        #endregion
    }


    /// <summary>
    /// Read-only list model for saved RcnResultStatsFilter records, passing the path suffix and
    /// context filters to its base.
    /// </summary>
    public class RcnResultStatsFilterIndexModel
        : BaseReadOnlyModel<RcnResultStatsFilter, long>
    {
        public RcnResultStatsFilterIndexModel(string entityPathSuffix, IReadOnlyCollection<EntityFilterParameter> contextDependentFilters)
            : base(entityPathSuffix, contextDependentFilters)
        {
        }


        /// <summary>
        /// Shows code, default flag, profile code, date type and default view, and sorts by code. A
        /// null view argument throws ArgumentNullException before any column is added.
        /// </summary>
        protected override void FillPredefinedSettingsView(MiroLin.Tech.BL.EntityProjectionSettings.EntityViewParameters parametersView)
        {
            if (parametersView == null)
                throw new ArgumentNullException(nameof(parametersView));

            parametersView.AddColumn<RcnResultStatsFilter, long>(entity => entity.Code);
            parametersView.AddColumn<RcnResultStatsFilter, long>(entity => entity.IsDefault);
            parametersView.AddColumn<RcnResultStatsFilter, long>(entity => entity.Profile.Code);
            parametersView.AddColumn<RcnResultStatsFilter, long>(entity => entity.DateFilterType);
            parametersView.AddColumn<RcnResultStatsFilter, long>(entity => entity.DefaultView);
            parametersView.AddSorting<RcnResultStatsFilter, long>(entity => entity.Code);
        }
    }

}
