/*
 * Builds the cash reconciliation "statistics by date" portlet model by binding the base class's
 * abstract property paths to BankTransaction (bank side) and CashFlow (opposite side) members. The
 * base class uses these paths, through the Get... helpers, to build statistics queries and
 * drill-down links. GetUrlForBaseFiltersWithoutdate turns the current Filter and AccIds into the
 * query string appended to BnkStatementUrl or OppStatementUrl. GetTimePPI picks which date
 * property the date range applies to, driven by Filter.DateFilterType. Every path getter returns a
 * new PropertyPathInfo on each access, so no path state is shared between calls.
 */
using BRADEREX.Cash.BL.Data;
using BRADEREX.Cash.BL.Data.Portlets.Reconciliation;
using Castle.Windsor;
using NHibernate.Linq;
using MiroLin.BL;
using MiroLin.Tools;
using MiroLin.Web.Controllers.Tools;
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using System.Linq.Expressions;
using System.Web.Mvc;

using BRADEREX.Reconciliation.BL.Data;
using BRADEREX.Cash.BL.Data;
using MiroLin.BL;
using ALRIMEX.Web.Main.Models.RecPortlets.RecStatsByDate;
using MiroLin.Tech.BL.RecEngine;

namespace BRADEREX.Cash.Web.Models.CashRcnStatsByDatePortlet
{
    public class CashRcnStatsByDateModel : RcnStatsByDateModelBase<CashRcnStatsByDateFilterDto, RcnStatsDateFilterType>
    {
        /// <summary>
        /// Unlike its siblings this value-date path is static rather than an override, so it is
        /// reached only through GetValueDT below.
        /// </summary>
        protected static PropertyPathInfo _Bnk_valueDT { get { return new PropertyPathInfo((Expression<Func<BankTransaction, object>>)(t => t.ValueDate)); } }
        protected override PropertyPathInfo _Bnk_modificationDT { get { return new PropertyPathInfo((Expression<Func<BankTransaction, object>>)(t => t.ModificationDateTime)); } }
        protected override PropertyPathInfo _Bnk_bookDT { get { return new PropertyPathInfo((Expression<Func<BankTransaction, object>>)(t => t.TrnDate)); } }
        protected override PropertyPathInfo _Bnk_creationDT { get { return new PropertyPathInfo((Expression<Func<BankTransaction, object>>)(t => t.CreationDateTime)); } }
        protected override PropertyPathInfo _Bnk_accId { get { return new PropertyPathInfo((Expression<Func<BankTransaction, object>>)(t => t.Account.Id)); } }
        /// <summary>
        /// Two-step path: from the transaction to Account.Master, then from that GeneralSetup
        /// account to Branch.Bank.Id, giving the bank id.
        /// </summary>
        protected override PropertyPathInfo _Bnk_bnkId { get { return PropertyPathInfo.Create<BankTransaction, long, BRADEREX.GeneralSetup.BL.Account, long>(t => t.Account.Master, e => e.Branch.Bank.Id); } }
        protected override PropertyPathInfo _Bnk_cmpId { get { return new PropertyPathInfo((Expression<Func<BankTransaction, object>>)(t => t.Account.Master.AccOwner.Id)); } }
        protected override PropertyPathInfo _Bnk_branchId { get { return PropertyPathInfo.Create<BankTransaction, long, BRADEREX.GeneralSetup.BL.Account, long>(t => t.Account.Master, e => e.Branch.Id); } }
        protected override PropertyPathInfo _Bnk_btcId { get { return new PropertyPathInfo((Expression<Func<BankTransaction, object>>)(t => t.BTC.Id)); } }
        /// <summary>
        /// Goes through the Results collection, so one transaction can yield several process ids,
        /// one per reconciliation result it belongs to.
        /// </summary>
        protected override PropertyPathInfo _Bnk_prcsId { get { return PropertyPathInfo.Create<BankTransaction, long, RcnBnkFlow2Bnk, long>(e => e.Results, e => e.Result.Process.Id); } }
        protected override PropertyPathInfo _Bnk_ruleId { get { return PropertyPathInfo.Create<BankTransaction, long, RcnBnkFlow2Bnk, long>(e => e.Results, e => e.Result.Rule.Id); } }
        protected override PropertyPathInfo _Bnk_origin { get { return PropertyPathInfo.New<BankTransaction>(x => x.Origin.Id);}}

        protected override PropertyPathInfo _Bnk_recState { get { return new PropertyPathInfo((Expression<Func<BankTransaction, object>>)(t => t.RecState)); } }
        /// <summary>
        /// Manual flag is also read per result through Results, not from the transaction itself.
        /// </summary>
        protected override PropertyPathInfo _Bnk_isManual { get { return PropertyPathInfo.Create<BankTransaction, long, RcnBnkFlow2Bnk, long>(e => e.Results, e => e.Result.IsManual); } }

        protected static PropertyPathInfo _Opp_valueDT { get { return new PropertyPathInfo((Expression<Func<CashFlow, object>>)(t => t.ValueDate)); } }
        protected override PropertyPathInfo _Opp_modificationDT { get { return new PropertyPathInfo((Expression<Func<CashFlow, object>>)(t => t.ModificationDateTime)); } }
        protected override PropertyPathInfo _Opp_bookDT { get { return new PropertyPathInfo((Expression<Func<CashFlow, object>>)(t => t.TrnDate)); } }
        protected override PropertyPathInfo _Opp_creationDT { get { return new PropertyPathInfo((Expression<Func<CashFlow, object>>)(t => t.CreationDateTime)); } }
        protected override PropertyPathInfo _Opp_accId { get { return new PropertyPathInfo((Expression<Func<CashFlow, object>>)(t => t.Account.Id)); } }
        protected override PropertyPathInfo _Opp_bnkId { get { return PropertyPathInfo.Create<BankTransaction, long, BRADEREX.GeneralSetup.BL.Account, long>(t => t.Account.Master, e => e.Branch.Bank.Id); } }
        protected override PropertyPathInfo _Opp_cmpId { get { return new PropertyPathInfo((Expression<Func<CashFlow, object>>)(t => t.Account.Master.AccOwner.Id)); } }
        protected override PropertyPathInfo _Opp_branchId { get { return PropertyPathInfo.Create<BankTransaction, long, BRADEREX.GeneralSetup.BL.Account, long>(t => t.Account.Master, e => e.Branch.Id); } }
        protected override PropertyPathInfo _Opp_prcsId { get { return PropertyPathInfo.Create<CashFlow, long, RcnBnkFlow2Bnk, long>(e => e.Results, e => e.Result.Process.Id); } }
        protected override PropertyPathInfo _Opp_ruleId { get { return PropertyPathInfo.Create<CashFlow, long, RcnBnkFlow2Bnk, long>(e => e.Results, e => e.Result.Rule.Id); } }
        protected override PropertyPathInfo _Opp_origin { get { return PropertyPathInfo.New<CashFlow>(x => x.Origin.Id); } }

        protected override PropertyPathInfo _Opp_recState { get { return new PropertyPathInfo((Expression<Func<CashFlow, object>>)(t => t.RecState)); } }
        protected override PropertyPathInfo _Opp_isManual { get { return PropertyPathInfo.Create<CashFlow, long, RcnBnkFlow2Bnk, long>(e => e.Results, e => e.Result.IsManual); } }

        protected override string BnkStatementUrl { get { return ControllerTools.GetListTaskLink(typeof(BankTransaction).FullName); } }
        protected override string OppStatementUrl { get { return ControllerTools.GetListTaskLink(typeof(CashFlow).FullName); } }

        /// <summary>
        /// Account ids used for the link's account condition; they are read instead of
        /// Filter.Accounts.
        /// </summary>
        public IEnumerable<long> AccIds { get; set; }

        /// <summary>
        /// Returns only the non-date filter conditions for a statement link; forBnkStatement picks
        /// the bank-side or cash-flow-side property paths.
        /// </summary>
        protected override string GetUrlForBaseFiltersWithoutdate(bool forBnkStatement)
        {
            var accIds = AccIds.AsReadOnlyCollection();
            // If the filter names accounts but AccIds resolved to none, a single id 0 is
            // substituted, so the account condition is still sent rather than dropped.
            if (accIds.Count == 0 && Filter.Accounts.Any())
            {
                accIds = new List<long>() { 0 };
            }

            // The BTC condition exists only for bank statements, and the origin condition only for
            // cash-flow statements; the unused slot stays null.
            var parts = new[]
            {
                GetFilterFor(accIds, GetAccId(forBnkStatement)),
                GetFilterFor(Filter.Companies, GetCmpId(forBnkStatement)),
                GetFilterFor(Filter.Banks, GetBnkId(forBnkStatement)),
                GetFilterFor(Filter.Branches, GetBranchId(forBnkStatement)),
                forBnkStatement ? GetFilterFor(Filter.BTCs, GetBtcId(forBnkStatement)) : null,
                forBnkStatement ? null : GetFilterUrl(GetOrigin(forBnkStatement), FilterOperator.Equal, ((int)(new ImportedOrigin()).Id).ToStringInvariant(), true)
            };

            // Empty or null parts are dropped before joining, so a cash-flow link with no company
            // filter ends up as "accounts&banks&branches&origin" with no stray "&&".
            return String.Join("&", parts.Where(f => !String.IsNullOrEmpty(f)));
        }

        /// <summary>
        /// Maps the chosen date filter type to the matching date path on the requested side; any
        /// other enum value throws NotImplementedException.
        /// </summary>
        protected override PropertyPathInfo GetTimePPI(bool forBnkStatement)
        {
            switch (Filter.DateFilterType)
            {
                case RcnStatsDateFilterType.ModificationDateTime: return GetModificationDT(forBnkStatement);
                case RcnStatsDateFilterType.ValueDate: return GetValueDT(forBnkStatement);
                case RcnStatsDateFilterType.TrnDate: return GetBookDT(forBnkStatement);
                default: throw new NotImplementedException();
            }
        }

        /// <summary>
        /// Static helper because the value-date paths are static and not part of the base
        /// overrides.
        /// </summary>
        protected static PropertyPathInfo GetValueDT(bool forBnkStatement)
        {
            if (!forBnkStatement)
            {
                return _Opp_valueDT;
            }

            return _Bnk_valueDT;
        }

        /// <summary>
        /// Only a modification-date filter counts as filtering by action date.
        /// </summary>
        protected override bool IsFilterByActionDate { get { return Filter.DateFilterType == RcnStatsDateFilterType.ModificationDateTime; } }

        /// <summary>
        /// Origin ids counted as imported statements: both imported and manually created entries.
        /// </summary>
        protected override byte[] StatementsForImportedCountLinkImpl => new[] {
            (new ImportedOrigin()).Id,
            (new ManualCreatedOrigin()).Id
        };
    }
}
