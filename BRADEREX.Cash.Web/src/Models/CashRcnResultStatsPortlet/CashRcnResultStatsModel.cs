/*
 * Gives the reconciliation result-stats portlet base its cash-specific parts. For both bank
 * transactions and cash flows it defines property paths to the dates, account, company, bank,
 * branch, process, rule, origin, reconciliation state and manual flag, and it defines a BTC path
 * for bank transactions only. The filter's DateFilterType picks the date path and the remaining
 * counts. URL builders pair these paths with the filter's id lists and join the non-empty parts
 * with "&" to filter the two list links. Filter must be set before Bnk_Remaining, Opp_Remaining,
 * GetTimePPI or LinkOnDimentionEntity is read, because each of them switches on it.
 */
using BRADEREX.Cash.BL.Data;
using BRADEREX.Cash.BL.Data.Portlets.Reconciliation;
using BRADEREX.Cash.BL.Setup;
using BRADEREX.Cash.BL.Setup.AutoRec;
using BRADEREX.GeneralSetup.BL;
using MiroLin.BL;
using MiroLin.Tech.BL.RecEngine;
using MiroLin.Tools;
using MiroLin.Web.Controllers.Tools;
using ALRIMEX.Web.Main.Models.RecPortlets.RecResultStats;
using System;
using System.Collections.Generic;
using System.Linq;

namespace BRADEREX.Cash.Web.Models.CashRcnResultStatsPortlet
{
	/// <summary>
	/// Every path getter below builds a new PropertyPathInfo on each read, so no state is kept
	/// between calls.
	/// </summary>
	public class CashRcnResultStatsModel : RcnResultStatsModelBase<CashRcnResultStatsFilterDto, RcnStatsDateFilterType>
	{
		public IEnumerable<string> Acc_Ids { get; set; }

		/// <summary>
		/// For TrnDate and ValueDate this is just the imported count. For ModificationDateTime it
		/// also adds the items not reconciled at the start, e.g. 10 imported plus 3 not reconciled
		/// on start gives 13. Any other filter type throws NotImplementedException.
		/// </summary>
		public override long Bnk_Remaining
		{
			get
			{
				switch (Filter.DateFilterType)
				{
					case RcnStatsDateFilterType.TrnDate:
					case RcnStatsDateFilterType.ValueDate:
						return Bnk_ImportedCount;
					case RcnStatsDateFilterType.ModificationDateTime:
						return Bnk_ImportedCount + Bnk_NotRecOnStartCount;
					default:
						throw new NotImplementedException();
				}
			}
		}

		/// <summary>
		/// Same rule as Bnk_Remaining, applied to the cash-flow counts.
		/// </summary>
		public override long Opp_Remaining
		{
			get
			{
				switch (Filter.DateFilterType)
				{
					case RcnStatsDateFilterType.TrnDate:
					case RcnStatsDateFilterType.ValueDate:
						return Opp_ImportedCount;
					case RcnStatsDateFilterType.ModificationDateTime:
						return Opp_ImportedCount + Opp_NotRecOnStartCount;
					default:
						throw new NotImplementedException();
				}
			}
		}

		/// <summary>
		/// Static, not an override: the value-date path is reached only through GetValueDT, which
		/// GetTimePPI calls for the ValueDate filter type.
		/// </summary>
		protected static PropertyPathInfo _Bnk_valueDT { get { return new PropertyPathInfo( (BankTransaction t) => t.ValueDate ); } }
		protected override PropertyPathInfo _Bnk_modificationDT { get { return new PropertyPathInfo( (BankTransaction t) => t.ModificationDateTime ); } }
		protected override PropertyPathInfo _Bnk_bookDT { get { return new PropertyPathInfo( (BankTransaction t) => t.TrnDate ); } }
		protected override PropertyPathInfo _Bnk_creationDT { get { return new PropertyPathInfo( (BankTransaction t) => t.CreationDateTime ); } }

		protected override PropertyPathInfo _Bnk_accId {
			get { return new PropertyPathInfo( (BankTransaction t) => t.Account.Id ); }
		}

		protected override PropertyPathInfo _Bnk_bnkId {
			get {
				// Built in two steps: first from the transaction to its account's Master, then
				// from that Account through Branch.Bank to the bank id.
				return PropertyPathInfo.Create<BankTransaction, long, Account, long>( (BankTransaction t) => t.Account.Master, (Account e) => e.Branch.Bank.Id, null );
			}
		}

		protected override PropertyPathInfo _Bnk_cmpId {
			get { return new PropertyPathInfo( (BankTransaction t) => t.Account.Master.AccOwner.Id ); }
		}

		protected override PropertyPathInfo _Bnk_branchId {
			get {
				return PropertyPathInfo.Create<BankTransaction, long, Account, long>( (BankTransaction t) => t.Account.Master, (Account e) => e.Branch.Id, null );
			}
		}

		protected override PropertyPathInfo _Bnk_btcId {
			get { return new PropertyPathInfo( (BankTransaction t) => t.BTC.Id ); }
		}

		protected override PropertyPathInfo _Bnk_prcsId {
			get {
				// Goes through the Results collection of RcnBnkFlow2Bnk links, so a transaction
				// with several results can match several processes.
				return PropertyPathInfo.Create<BankTransaction, long, RcnBnkFlow2Bnk, long>( (BankTransaction e) => e.Results, (RcnBnkFlow2Bnk e) => e.Result.Process.Id, null );
			}
		}

		protected override PropertyPathInfo _Bnk_ruleId {
			get {
				return PropertyPathInfo.Create<BankTransaction, long, RcnBnkFlow2Bnk, long>( (BankTransaction e) => e.Results, (RcnBnkFlow2Bnk e) => e.Result.Rule.Id, null );
			}
		}

		protected override PropertyPathInfo _Bnk_origin {
			get {
				return PropertyPathInfo.New((BankTransaction x) => x.Origin.Id);
			}
		}

		protected override PropertyPathInfo _Bnk_recState {
			get { return new PropertyPathInfo( (BankTransaction t) => t.RecState ); }
		}

		protected override PropertyPathInfo _Bnk_isManual {
			get {
				// Uses the same two-step path through Results as the process and rule paths,
				// ending at the result's IsManual flag.
				return PropertyPathInfo.Create<BankTransaction, long, RcnBnkFlow2Bnk, long>( (BankTransaction e) => e.Results, (RcnBnkFlow2Bnk e) => e.Result.IsManual, null );
			}
		}

		/// <summary>
		/// The cash-flow paths mirror the bank-transaction ones one for one, except that cash flows
		/// have no BTC path.
		/// </summary>
		protected static PropertyPathInfo _Opp_valueDT { get { return new PropertyPathInfo( (CashFlow t) => t.ValueDate ); } }
		protected override PropertyPathInfo _Opp_modificationDT { get { return new PropertyPathInfo( (CashFlow t) => t.ModificationDateTime ); } }
		protected override PropertyPathInfo _Opp_bookDT { get { return new PropertyPathInfo( (CashFlow t) => t.TrnDate ); } }
		protected override PropertyPathInfo _Opp_creationDT { get { return new PropertyPathInfo( (CashFlow t) => t.CreationDateTime ); } }

		protected override PropertyPathInfo _Opp_accId {
			get { return new PropertyPathInfo( (CashFlow t) => t.Account.Id ); }
		}

		protected override PropertyPathInfo _Opp_bnkId {
			get {
				return PropertyPathInfo.Create<CashFlow, long, Account, long>( (CashFlow t) => t.Account.Master, (Account e) => e.Branch.Bank.Id, null );
			}
		}

		protected override PropertyPathInfo _Opp_cmpId {
			get { return new PropertyPathInfo( (CashFlow t) => t.Account.Master.AccOwner.Id ); }
		}

		protected override PropertyPathInfo _Opp_branchId {
			get {
				return PropertyPathInfo.Create<CashFlow, long, Account, long>( (CashFlow t) => t.Account.Master, (Account e) => e.Branch.Id, null );
			}
		}

		protected override PropertyPathInfo _Opp_prcsId {
			get {
				return PropertyPathInfo.Create<CashFlow, long, RcnBnkFlow2Bnk, long>( (CashFlow e) => e.Results, (RcnBnkFlow2Bnk e) => e.Result.Process.Id, null );
			}
		}

		protected override PropertyPathInfo _Opp_ruleId {
			get {
				return PropertyPathInfo.Create<CashFlow, long, RcnBnkFlow2Bnk, long>( (CashFlow e) => e.Results, (RcnBnkFlow2Bnk e) => e.Result.Rule.Id, null );
			}
		}

		protected override PropertyPathInfo _Opp_origin {
			get {
				return PropertyPathInfo.New((CashFlow x) => x.Origin.Id);
			}
		}

		protected override PropertyPathInfo _Opp_recState {
			get { return new PropertyPathInfo( (CashFlow t) => t.RecState ); }
		}

		protected override PropertyPathInfo _Opp_isManual {
			get {
				return PropertyPathInfo.Create<CashFlow, long, RcnBnkFlow2Bnk, long>( (CashFlow e) => e.Results, (RcnBnkFlow2Bnk e) => e.Result.IsManual, null );
			}
		}

		protected override string BnkStatementUrl {
			// Both statement links point at the generic list task of the entity type, and the URL
			// builders' filter strings are added to them.
			get { return ControllerTools.GetListTaskLink( typeof( BankTransaction ).FullName, "/", null ); }
		}

		protected override string OppStatementUrl {
			get { return ControllerTools.GetListTaskLink( typeof( CashFlow ).FullName, "/", null ); }
		}

		private Type GetTypeAccordingToDimention {
			get {
				// Maps the statistics dimension to the entity type whose detail task
				// LinkOnDimentionEntity opens. A dimension not listed throws
				// NotImplementedException when the link is read.
				switch (Filter.DimentionForStats)
				{
					case RcnStatsDimention.Account:
						return typeof( Account2Cash );
					case RcnStatsDimention.Company:
						return typeof( Company );
					case RcnStatsDimention.Bank:
						return typeof( Bank );
					case RcnStatsDimention.Branch:
						return typeof( BankBranch );
					case RcnStatsDimention.BTC:
						return typeof( BnkStatementType );
					case RcnStatsDimention.Process:
						return typeof( CashRcnProcess );
					case RcnStatsDimention.Rule:
						return typeof( CashRcnRule );
					default:
						throw new NotImplementedException();
				}
			}
		}

		public override string LinkOnDimentionEntity { get { return ControllerTools.GetDetailTaskLink( GetTypeAccordingToDimention.FullName, "/", null ); } }

		protected override IReadOnlyCollection<byte> OriginsInImportedImpl
		{
			get
			{
				// A new two-element array is built on each read, holding the imported origin id
				// and the manually created origin id.
				return new[] { new ImportedOrigin().Id, new ManualCreatedOrigin().Id };
			}
		}

		private PropertyPathInfo GetPPIForDimention(RcnStatsDimention dimension, bool forBnkStatement)
		{
			// Dispatches to the base accessor for the chosen side, and returns null for any
			// dimension value not listed.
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
			}
			return null;
		}

		protected static PropertyPathInfo GetValueDT(bool forBnkStatement)
		{
			return forBnkStatement ? _Bnk_valueDT : _Opp_valueDT;
		}

		protected override PropertyPathInfo GetTimePPI(bool forBnkStatement)
		{
			// Chooses the date path that matches the filter's date kind; TrnDate uses the
			// book-date path. An unknown kind throws NotImplementedException.
			switch (Filter.DateFilterType)
			{
				case RcnStatsDateFilterType.ValueDate:
					return GetValueDT(forBnkStatement);
				case RcnStatsDateFilterType.ModificationDateTime:
					return GetModificationDT(forBnkStatement);
				case RcnStatsDateFilterType.TrnDate:
					return GetBookDT(forBnkStatement);
				default:
					throw new NotImplementedException();
			}
		}

		private string GetFilterForDimension(bool forBnkStatement)
		{
			if (!forBnkStatement && Filter.DimentionForStats == RcnStatsDimention.BTC)
			{
				//We dont have a condition for BTC of cash flow
				return null;
			}
			// The path is converted to a string only to test whether it is empty. When it is
			// empty, result stays null and the callers' join drops this part.
			var pPIForDimentionBnk = (string)GetPPIForDimention(Filter.DimentionForStats, forBnkStatement);
			string result = null;

			if (!string.IsNullOrEmpty(pPIForDimentionBnk))
			{
				// Builds an equality condition on the dimension path against AccountId.
				result = GetFilterUrl((PropertyPathInfo)pPIForDimentionBnk, FilterOperator.Equal, AccountId, false);
			}

			return result;

		}

		protected override string GetUrlForBaseFiltersWithoutdate(bool forBnkStatement)
		{
			// For the cash-flow side, only the Acc_Ids entries that also appear in Filter.Accounts
			// are kept, e.g. Acc_Ids "1","2","3" with Accounts {2,3,9} gives [2,3]. long.Parse
			// throws on any non-numeric entry.
			var accountConditions = Acc_Ids.Where((pair) => Filter.Accounts.Contains(long.Parse(pair))).Select(long.Parse).ToList();
			// Parts that come back null or empty are filtered out before joining, so an unused id
			// list adds no stray "&". The BTC condition is added only for bank transactions, and
			// the equality on TreasuryOrigin's id only for cash flows.
			return string.Join("&",
				 new[] {
					GetFilterForDimension(forBnkStatement),
					GetFilterFor(forBnkStatement ? Filter.Accounts.AsReadOnlyCollection() : accountConditions, RcnStatsDimention.Account, forBnkStatement),
					GetFilterFor(Filter.Companies.AsReadOnlyCollection(), RcnStatsDimention.Company, forBnkStatement),
					GetFilterFor(Filter.Banks.AsReadOnlyCollection(), RcnStatsDimention.Bank, forBnkStatement),
					GetFilterFor(Filter.Branches.AsReadOnlyCollection(), RcnStatsDimention.Branch, forBnkStatement),
					forBnkStatement? GetFilterFor(Filter.BTCs.AsReadOnlyCollection(), RcnStatsDimention.BTC, true): null,
					forBnkStatement? null : GetFilterUrl(GetOrigin(false), FilterOperator.Equal, TreasuryOrigin.ID_VAL.ToStringInvariant(), true),
				 }.Where(f => !string.IsNullOrEmpty(f)));
		}

		protected override string GetUrlForAllFilters(bool forBnkStatement)
		{
			// Adds the rule and process id conditions to the base filters from
			// GetUrlForBaseFilters, again joined with "&" and with empty parts skipped.
			return string.Join("&",
				 new[] {
					GetUrlForBaseFilters(forBnkStatement),
					GetFilterFor(Filter.Rules.AsReadOnlyCollection(), RcnStatsDimention.Rule, forBnkStatement),
					GetFilterFor(Filter.Processes.AsReadOnlyCollection(), RcnStatsDimention.Process, forBnkStatement),
				 }.Where(f => !string.IsNullOrEmpty(f)));
		}

		private string GetFilterFor<T>(IReadOnlyCollection<T> ids, RcnStatsDimention dimension, bool forBnkStatement)
		{
			// An empty id list yields null, so callers drop that part instead of sending an empty
			// In condition.
			if (ids.Count == 0)
			{
				return null;
			}
			var ppi = GetPPIForDimention(dimension, forBnkStatement);
			// Builds an In condition on the path for the chosen dimension and side.
			return GetFilterUrl(ppi, FilterOperator.In, ids, false);
		}
	}
}
