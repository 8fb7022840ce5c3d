/*
 * Fills in the stats-by-date portlet model for bank statements and GL statements, which are the
 * opposing side. The overrides supply property paths to dates, account hierarchy ids, origin,
 * reconciliation state, and process, rule and manual flags reached through result links, along
 * with list URLs for both statement types. It also builds the filter query strings for each side.
 * The filter's DateFilterType decides which date path is used.
 */
using BRADEREX.Reconciliation.BL.Data;
using BRADEREX.Reconciliation.BL.Data.Portlets;
using MiroLin.BL;
using MiroLin.Tech.BL.RecEngine;
using MiroLin.Tools;
using MiroLin.Web.Controllers.Tools;
using ALRIMEX.Web.Main.Models.RecPortlets.RecStatsByDate;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Web;

namespace BRADEREX.Reconciliation.Web.Models.RcnStatsByDatePortlet {
	/// <summary>
	/// The _Bnk_ paths start from BnkStatement and the _Opp_ paths start from GlStatement. The GL
	/// bank and branch paths go through Account.Account.Master, while the GL company path goes
	/// through Account.Master.
	/// </summary>
	public class RcnStatsByDateModel : RcnStatsByDateModelBase<RcnStatsByDateFilterDto, RcnStatsDateFilterType> {

		protected override PropertyPathInfo _Bnk_modificationDT => new PropertyPathInfo((Expression<Func<BnkStatement, object>>)(t => t.ModificationDateTime));
		protected override PropertyPathInfo _Bnk_bookDT => new PropertyPathInfo((Expression<Func<BnkStatement, object>>)(t => t.TrnDate));
		protected override PropertyPathInfo _Bnk_creationDT => new PropertyPathInfo((Expression<Func<BnkStatement, object>>)(t => t.CreationDateTime));
		protected override PropertyPathInfo _Bnk_accId => new PropertyPathInfo((Expression<Func<BnkStatement, object>>)(t => t.Account.Id));
		protected override PropertyPathInfo _Bnk_bnkId => new PropertyPathInfo((Expression<Func<BnkStatement, object>>)(t => t.Account.Master.Branch.Bank.Id));
		protected override PropertyPathInfo _Bnk_cmpId => new PropertyPathInfo((Expression<Func<BnkStatement, object>>)(t => t.Account.Master.AccOwner.Id));
		protected override PropertyPathInfo _Bnk_branchId => new PropertyPathInfo((Expression<Func<BnkStatement, object>>)(t => t.Account.Master.Branch.Id));
		protected override PropertyPathInfo _Bnk_btcId => new PropertyPathInfo((Expression<Func<BnkStatement, object>>)(t => t.StatementTp.Id));
		/// <summary>
		/// Process, rule and manual paths first cross the Results collection and then follow each
		/// RcnBnkGl2Bnk link's Result. The GL side uses the same link type.
		/// </summary>
		protected override PropertyPathInfo _Bnk_prcsId => PropertyPathInfo.Create<BnkStatement, long, RcnBnkGl2Bnk, long>(e => e.Results, e => e.Result.Process.Id);
		protected override PropertyPathInfo _Bnk_ruleId => PropertyPathInfo.Create<BnkStatement, long, RcnBnkGl2Bnk, long>(e => e.Results, e => e.Result.Rule.Id);
		protected override PropertyPathInfo _Bnk_origin => PropertyPathInfo.New<BnkStatement>(x => x.Origin.Id);
		protected override PropertyPathInfo _Bnk_recState => new PropertyPathInfo((Expression<Func<BnkStatement, object>>)(t => t.RecState));
		protected override PropertyPathInfo _Bnk_isManual => PropertyPathInfo.Create<BnkStatement, long, RcnBnkGl2Bnk, long>(e => e.Results, e => e.Result.IsManual);
		protected override PropertyPathInfo _Opp_modificationDT => new PropertyPathInfo((Expression<Func<GlStatement, object>>)(t => t.ModificationDateTime));
		protected override PropertyPathInfo _Opp_bookDT => new PropertyPathInfo((Expression<Func<GlStatement, object>>)(t => t.TrnDate));
		protected override PropertyPathInfo _Opp_creationDT => new PropertyPathInfo((Expression<Func<GlStatement, object>>)(t => t.CreationDateTime));
		protected override PropertyPathInfo _Opp_accId => new PropertyPathInfo((Expression<Func<GlStatement, object>>)(t => t.Account.Id));
		protected override PropertyPathInfo _Opp_bnkId => new PropertyPathInfo((Expression<Func<GlStatement, object>>)(t => t.Account.Account.Master.Branch.Bank.Id));
		protected override PropertyPathInfo _Opp_cmpId => new PropertyPathInfo((Expression<Func<GlStatement, object>>)(t => t.Account.Master.AccOwner.Id));
		protected override PropertyPathInfo _Opp_branchId => new PropertyPathInfo((Expression<Func<GlStatement, object>>)(t => t.Account.Account.Master.Branch.Id));
		protected override PropertyPathInfo _Opp_prcsId => PropertyPathInfo.Create<GlStatement, long, RcnBnkGl2Bnk, long>(e => e.Results, e => e.Result.Process.Id);
		protected override PropertyPathInfo _Opp_ruleId => PropertyPathInfo.Create<GlStatement, long, RcnBnkGl2Bnk, long>(e => e.Results, e => e.Result.Rule.Id);
		protected override PropertyPathInfo _Opp_origin => PropertyPathInfo.New<GlStatement>(x => x.Origin.Id);
		protected override PropertyPathInfo _Opp_recState => new PropertyPathInfo((Expression<Func<GlStatement, object>>)(t => t.RecState));
		protected override PropertyPathInfo _Opp_isManual => PropertyPathInfo.Create<GlStatement, long, RcnBnkGl2Bnk, long>(e => e.Results, e => e.Result.IsManual);
		/// <summary>
		/// Each read builds the list task link from the entity type's full name.
		/// </summary>
		protected override string BnkStatementUrl => ControllerTools.GetListTaskLink(typeof(BnkStatement).FullName, "/", null);
		protected override string OppStatementUrl => ControllerTools.GetListTaskLink(typeof(GlStatement).FullName, "/", null);

		/// <summary>
		/// Must be set before GetUrlForBaseFiltersWithoutdate runs, because its Count is read with
		/// no null check.
		/// </summary>
		public List<Int64> BnkIdToGlIdFilter { get; set; }

		/// <summary>
		/// Builds one side's query string by joining the non-empty filter fragments with "&amp;".
		/// For example, a bank link with only accounts and companies selected produces
		/// "accountFilter&amp;companyFilter".
		/// </summary>
		protected override String GetUrlForBaseFiltersWithoutdate(Boolean forBnkStatement) {
			var glAccIdFilter = BnkIdToGlIdFilter;
			// If the selected bank accounts map to no GL account ids, the list {0} stands in for
			// them. The GL link then still gets an account condition, and no ids from the empty
			// list are used.
			if (glAccIdFilter.Count == 0 && this.Filter.Accounts.Any()) glAccIdFilter = new List<Int64> { 0 };
			// The bank side filters on the selected accounts and BTCs. The GL side uses the mapped
			// GL account ids and adds a condition that origin equals ManualCreated. Null or empty
			// fragments for the side being built are dropped by the Where.
			return String.Join("&", new[] {
				GetFilterFor(forBnkStatement ? this.Filter.Accounts.ToList() : glAccIdFilter, GetAccId(forBnkStatement)),
				GetFilterFor(this.Filter.Companies, GetCmpId(forBnkStatement)),
				GetFilterFor(this.Filter.Banks, GetBnkId(forBnkStatement)),
				GetFilterFor(this.Filter.Branches, GetBranchId(forBnkStatement)),
				forBnkStatement ? GetFilterFor(this.Filter.BTCs, GetBtcId(forBnkStatement: true)) : null,
				forBnkStatement ? null : GetFilterUrl(GetOrigin(false), FilterOperator.Equal, StatementOriginRec.ManualCreated.Id.ToStringInvariant(), true),
			}.Where(f => !String.IsNullOrEmpty(f)));
		}
		/// <summary>
		/// Maps the date filter type to the booking date path or the modification date path for the
		/// chosen side.
		/// </summary>
		protected override PropertyPathInfo GetTimePPI(Boolean forBnkStatement) {
			switch (this.Filter.DateFilterType) {
				case RcnStatsDateFilterType.TrnDate:
					return GetBookDT(forBnkStatement);
				case RcnStatsDateFilterType.ModificationDate:
					return GetModificationDT(forBnkStatement);
				// Any other DateFilterType value throws, so a new date filter type needs its own
				// case here.
				default:
					throw new NotImplementedException();
			}
		}
		/// <summary>
		/// True only when filtering by modification date.
		/// </summary>
		protected override Boolean IsFilterByActionDate => this.Filter.DateFilterType == RcnStatsDateFilterType.ModificationDate;
		/// <summary>
		/// Returns the ids of the imported origin and the manual-created origin, in that order, and
		/// creates new origin instances on each read.
		/// </summary>
		protected override Byte[] StatementsForImportedCountLinkImpl => new[] { new ImportedOrigin().Id, new ManualCreatedOrigin().Id };
	}
}
