/*
 * Seeds reconciliation test data for bank transactions and cash flows: reference rows are looked
 * up by code, then reconciliation rules, processes, process parameters and copy schemes are built
 * and saved through IoC-resolved repositories. InitDataExample first inserts sample bank
 * transactions and cash flows through the static generator, then saves one rule, one process and
 * one parameter set inside a single transaction. InitDataUITest saves nine named copy schemes
 * first, because every rule it then creates points to the last of them, and each process points to
 * the first rule. The two copy-scheme statics must run in order: field matches first, then a
 * scheme built from them.
 */
using MiroLin.BL;
using MiroLin.Tech.BL.Modularity;
using MiroLin.Tools;
using BRADEREX.Cash.BL.Data;
using BRADEREX.Cash.BL.Setup;
using BRADEREX.Cash.BL.Setup.AutoRec;
using BRADEREX.Cash.BL.Setup.CopySchemeConfig;
using BRADEREX.GeneralSetup.BL;
using System;
using System.Collections.Generic;
using MiroLin.BL.SlidingDate;
using MiroLin.Tech.BL.RecEngine;
using System.Linq;

namespace Presentation.Test
{
	/// <summary>
	/// Initializer that creates cash reconciliation fixtures; every lookup uses First, so any
	/// missing reference code stops it with an exception before anything in its transaction is
	/// saved.
	/// </summary>
	public class DBInitializerCashTests : IDBInitializer
	{
		/// <summary>
		/// Declares no other initializers as dependencies, so it can run in any position relative
		/// to them.
		/// </summary>
		public IEnumerable<Type> DependsOn => new Type[] { };

		/// <summary>
		/// Does nothing for any previous metadata version; all seeding happens in the example and
		/// UI-test methods.
		/// </summary>
		public void InitData(string prevMetaDataVersion)
		{
		}

		/// <summary>
		/// Looks up three statement types and three flow codes whose ids end up in the rule
		/// filters, so the generated rows with those codes pass them.
		/// </summary>
		public void InitDataExample()
		{
            // First throws when no statement type has the code, so codes 02, 04 and 05 must
            // already be stored.
            IRepository<BnkStatementType, short> bstRep = IocContainer.Get<IRepository<BnkStatementType, short>>();
            BnkStatementType bnkTpTst = bstRep.Queryable.First(x => x.Code == "02");
            BnkStatementType bnkTpTst0 = bstRep.Queryable.First(x => x.Code == "04");
            BnkStatementType bnkTpTst1 = bstRep.Queryable.First(x => x.Code == "05");

            // Codes DER1, BBR1 and BBR2 are the same flow codes the generator assigns to its cash
            // flows.
            IRepository<FlowCode, int> fcdRep = IocContainer.Get<IRepository<FlowCode, int>>();
			FlowCode flowCode = fcdRep.Queryable.First(x => x.Code == "DER1");
			FlowCode flowCode1 = fcdRep.Queryable.First(x => x.Code == "BBR1");
			FlowCode flowCode2 = fcdRep.Queryable.First(x => x.Code == "BBR2");

            // FirstOrDefault yields null when no copy scheme exists, and the rule below then gets
            // a null CopyScheme.
            ICopySchemeRepository copySchemeRep = IocContainer.Get<ICopySchemeRepository>();
            CopyScheme copysheme = copySchemeRep.Queryable.FirstOrDefault();

            //Unreconciled Transaction
            GenerateReconciliationBankTransactionsAndCashFlow();
			// Runs after the sample rows are inserted in their own session; these class ids are
			// embedded in the criteria scripts as the prefix before '#'.
			string bnkTrClassIdStr = ClassesByIdRegistry.GetIdByTypeAsStr(typeof(BankTransaction));
			string flwClassIdStr = ClassesByIdRegistry.GetIdByTypeAsStr(typeof(CashFlow));

			// Everything inside is committed together, so a failing lookup here, such as a missing
			// CMP1ACC1 account, saves none of the rule, process or parameter set.
			IocContainer.Get<ISessionHelper>().DoInTransaction(() =>
			{
				#region Rules
				// Explicit statement relation and the simplified flag are set only on this example
				// rule; the UI-test rules leave them at their defaults.
				CashRcnRule cashRcnRule1 = new CashRcnRule
				{
					Code = "CashRule",
					RuleType = RuleType.Reconciliation,
					Description = "CashRuleTest",
					IsSimplifiedRule = true,
					CopyScheme = copysheme,
					StatementRelation = StatementRelation.Explicit,
				};
				// Criteria with IsEnt1 true read BankTransaction fields and those with false read
				// CashFlow fields, so Ent1 is the bank side; the script form is
				// {classId#propertyPath} and Name is the handle later scripts use in braces.
				cashRcnRule1.Criterias.Add(new Criteria { IsEnt1 = true, Name = "SimplCrBnkTp", Script = "{" + bnkTrClassIdStr + "#BTC.Id}", IsAdvanced = false });
				cashRcnRule1.Criterias.Add(new Criteria { IsEnt1 = false, Name = "SimplCrCashTp", Script = "{" + flwClassIdStr + "#FlowCode.Id}", IsAdvanced = false });
				// Builds a filter such as "{SimplCrBnkTp} IN (3 , 5 , 7)" if the three statement
				// types had ids 3, 5 and 7; the name in braces must match a criteria Name above or
				// the filter refers to nothing.
				cashRcnRule1.Filters.Add(new Filter { IsEnt1 = true, Script = "{SimplCrBnkTp} IN (" + bnkTpTst.Id.ToStringInvariant() + " , " + bnkTpTst0.Id.ToStringInvariant() + " , " + bnkTpTst1.Id.ToStringInvariant() + ")", IsAdvanced = false });
				cashRcnRule1.Filters.Add(new Filter { IsEnt1 = false, Script = "{SimplCrCashTp} IN (" + flowCode.Id.ToStringInvariant() + " , " + flowCode1.Id.ToStringInvariant() + " , " + flowCode2.Id.ToStringInvariant() + ")", IsAdvanced = false });
				// Description criteria on both sides feed the single comparison below.
				cashRcnRule1.Criterias.Add(new Criteria { IsEnt1 = true, Name = "CrBnkDescription", Script = "{" + bnkTrClassIdStr + "#Description}", IsAdvanced = false });
				cashRcnRule1.Criterias.Add(new Criteria { IsEnt1 = false, Name = "CrCshDescription", Script = "{" + flwClassIdStr + "#Description}", IsAdvanced = false });
				// Only mandatory comparison, number 1: a bank transaction and cash flows pair when
				// their descriptions are equal.
				cashRcnRule1.Comparison.Add(new Compar { Script = "{CrBnkDescription} = {CrCshDescription}", Num = 1, IsAdvanced = false, IsOptional = false });
				// One bank transaction is matched against a group of cash flows.
				cashRcnRule1.Ent1GroupingType = RcnRuleGroupingType.One;
				cashRcnRule1.Ent2GroupingType = RcnRuleGroupingType.Group;
				// Cash flows are grouped by description; with the generated data the three 666
				// flows described "group 3CF" form one group totalling 3 × 666 = 1998, equal to
				// the bank transaction with that description.
				cashRcnRule1.Grouping.Add(new Grouping { IsEnt1 = false, IsCorrelated = false, Script = "{CrCshDescription}" });
				// Saved before the process so the process-to-rule link below points to a stored
				// rule.
				IocContainer.Get<IRepository<CashRcnRule, long>>().Update(cashRcnRule1);
				#endregion
				#region Processes
				// Sets the first match as reconciled and includes prereconciled entries in the
				// analysis.
				CashRcnProcess cashProc0 = new CashRcnProcess
				{
					Code = "Cash Process",
					Description = "Cash Process Test",
					IsFirstMatchReconciled = true,
					HandleEntryByOneRule = false,
					AnalyzePrereconciled = true
				};
				// Order 1 makes this the process's first and only rule.
				cashProc0.Rules.Add(new CashRcnProcess2Rule { Order = 1, Rule = cashRcnRule1 });
				IocContainer.Get<IRepository<CashRcnProcess, long>>().Update(cashProc0);
				#endregion
				#region Process Params
				// Parameter set that runs the process above on the reconciliation date produced
				// from the current-date sliding formula.
				CashRcnProcessParams cashProc6Params = new CashRcnProcessParams
				{
					Description = "Cash Reconcile",
					ReconciliationDateFormula = SlidingDateCalculator.CurrentDate().ToFormula()
				};
				cashProc6Params.Processes.Add(new CashRcnProcess2Params { Process = cashProc0, Order = 1 });
				// Limits the run to the CMP1ACC1 account, the same account the generated rows use;
				// First throws if it is absent, rolling back the transaction.
				cashProc6Params.Accounts.Add(IocContainer.Get<IRepository<Account2Cash, long>>().Queryable.First(accr => accr.Master.Code == "CMP1ACC1"));
				IocContainer.Get<IRepository<CashRcnProcessParams, long>>().Update(cashProc6Params);
				#endregion
				#region Copy Schemes
				IRepository<CopySchemeFieldMatch, long> copySchFieldMtRep = IocContainer.Get<IRepository<CopySchemeFieldMatch, long>>();
				IRepository<CopyScheme, long> copySchRep = IocContainer.Get<IRepository<CopyScheme, long>>();
				// Guids read from the type attributes identify BankTransaction as source and
				// CashFlow as target for the copy schemes and their field matches.
				Guid sId = ClassesByIdRegistry.GetIdByTypeDirectlyFromAttribute(typeof(BankTransaction));
				Guid tId = ClassesByIdRegistry.GetIdByTypeDirectlyFromAttribute(typeof(CashFlow));
				// Deferred query; each HashSet below enumerates it separately, so each scheme
				// receives the matches stored at that moment.
				IQueryable<CopySchemeFieldMatch> copySchFieldMatches = copySchFieldMtRep.Queryable
					.Where(t => t.SourceClassId == sId && t.TargetClassId == tId);

				// Generation scheme limited to source fields TrnDate, ValueDate and TrnCurrency; a
				// source field with no stored match simply contributes nothing to the set.
				CopyScheme genSchemeNoFlags = new CopyScheme
				{
					CopySchemeType = CopySchemeType.Generation,
					Name = "Generation Copy Scheme No Flags",
					SourceClassId = sId,
					TargetClassId = tId,
					FieldMatches = new HashSet<CopySchemeFieldMatch>(copySchFieldMatches
						.Where(x => x.SourceField == "TrnDate" || x.SourceField == "ValueDate" || x.SourceField == "TrnCurrency"))
				};
				copySchRep.Update(genSchemeNoFlags);
				// Second generation scheme takes every stored BankTransaction-to-CashFlow match
				// without filtering by field.
				CopyScheme genSchemeAllMatches = new CopyScheme
				{
					CopySchemeType = CopySchemeType.Generation,
					Name = "Generation Copy Scheme Without Sepa and Udfs",
					SourceClassId = sId,
					TargetClassId = tId,
					FieldMatches = new HashSet<CopySchemeFieldMatch>(copySchFieldMatches)
				};
				copySchRep.Update(genSchemeAllMatches);
				#endregion
			});
		}

		/// <summary>
		/// Builds UI-test fixtures: nine copy schemes saved outside the transaction, then nine
		/// rules and nine processes saved together inside it.
		/// </summary>
		public void InitDataUITest()
		{
			// Field matches are read for the BankTransaction to CashFlow pair only; an empty
			// result gives schemes with empty field-match sets.
			IRepository<CopySchemeFieldMatch, long> copySchFieldMtTestRep = IocContainer.Get<IRepository<CopySchemeFieldMatch, long>>();
			IRepository<CopyScheme, long> copySchTestRep = IocContainer.Get<IRepository<CopyScheme, long>>();
			Guid sId = ClassesByIdRegistry.GetIdByTypeDirectlyFromAttribute(typeof(BankTransaction));
			Guid tId = ClassesByIdRegistry.GetIdByTypeDirectlyFromAttribute(typeof(CashFlow));
			IQueryable<CopySchemeFieldMatch> copySchFieldMatchTest = copySchFieldMtTestRep.Queryable
				.Where(t => t.SourceClassId == sId && t.TargetClassId == tId);

			// Each scheme gets its own HashSet from a fresh enumeration of the query, and all nine
			// copy UDFs with the same name.
			CopyScheme copysheme1 = new CopyScheme
			{
				FieldMatches = new HashSet<CopySchemeFieldMatch>(copySchFieldMatchTest),
				Name = "EdRCS1",
				SourceClassId = sId,
				TargetClassId = tId,
				CopyUDFsWithSameName = true
			};
			CopyScheme copysheme2 = new CopyScheme
			{
				FieldMatches = new HashSet<CopySchemeFieldMatch>(copySchFieldMatchTest),
				Name = "EdRCS2",
				SourceClassId = sId,
				TargetClassId = tId,
				CopyUDFsWithSameName = true
			};
			CopyScheme copysheme3 = new CopyScheme
			{
				FieldMatches = new HashSet<CopySchemeFieldMatch>(copySchFieldMatchTest),
				Name = "ChangBBRCS1",
				SourceClassId = sId,
				TargetClassId = tId,
				CopyUDFsWithSameName = true
			};
			CopyScheme copysheme4 = new CopyScheme
			{
				FieldMatches = new HashSet<CopySchemeFieldMatch>(copySchFieldMatchTest),
				Name = "ChangBBRCS2",
				SourceClassId = sId,
				TargetClassId = tId,
				CopyUDFsWithSameName = true
			};
			CopyScheme copysheme5 = new CopyScheme
			{
				FieldMatches = new HashSet<CopySchemeFieldMatch>(copySchFieldMatchTest),
				Name = "DelRCS1",
				SourceClassId = sId,
				TargetClassId = tId,
				CopyUDFsWithSameName = true
			};
			CopyScheme copysheme6 = new CopyScheme
			{
				FieldMatches = new HashSet<CopySchemeFieldMatch>(copySchFieldMatchTest),
				Name = "DelRCS2",
				SourceClassId = sId,
				TargetClassId = tId,
				CopyUDFsWithSameName = true
			};
			CopyScheme copysheme7 = new CopyScheme
			{
				FieldMatches = new HashSet<CopySchemeFieldMatch>(copySchFieldMatchTest),
				Name = "DelRCS3",
				SourceClassId = sId,
				TargetClassId = tId,
				CopyUDFsWithSameName = true
			};
			CopyScheme copysheme8 = new CopyScheme
			{
				FieldMatches = new HashSet<CopySchemeFieldMatch>(copySchFieldMatchTest),
				Name = "DelRCS4",
				SourceClassId = sId,
				TargetClassId = tId,
				CopyUDFsWithSameName = true
			};
			CopyScheme copysheme9 = new CopyScheme
			{
				FieldMatches = new HashSet<CopySchemeFieldMatch>(copySchFieldMatchTest),
				Name = "ViewDORCS",
				SourceClassId = sId,
				TargetClassId = tId,
				CopyUDFsWithSameName = true
			};
			// All nine schemes are saved in one call before the transaction, so copysheme9 exists
			// when the rules reference it.
			copySchTestRep.Update(new[] { copysheme1, copysheme2, copysheme3, copysheme4, copysheme5, copysheme6, copysheme7, copysheme8, copysheme9 });

			// Codes BST02AT, BST04AT and BST05AT feed the first rule's filter, while BST01AT feeds
			// the filters of the eight edit, delete and change rules.
			IRepository<BnkStatementType, short> bstRep = IocContainer.Get<IRepository<BnkStatementType, short>>();
			BnkStatementType bnkTpTst = bstRep.Queryable.First(x => x.Code == "BST02AT");
			BnkStatementType bnkTpTst0 = bstRep.Queryable.First(x => x.Code == "BST01AT");
			BnkStatementType bnkTpTst1 = bstRep.Queryable.First(x => x.Code == "BST04AT");
			BnkStatementType bnkTpTst2 = bstRep.Queryable.First(x => x.Code == "BST05AT");

			// CF4TEST2, CF4TEST6 and CF4TEST7 go to the first rule; CF4TEST1 goes to the remaining
			// eight rules.
			IRepository<FlowCode, int> fcdRep = IocContainer.Get<IRepository<FlowCode, int>>();
			FlowCode flowCode = fcdRep.Queryable.First(x => x.Code == "CF4TEST2");
			FlowCode flowCode0 = fcdRep.Queryable.First(x => x.Code == "CF4TEST1");
			FlowCode flowCode1 = fcdRep.Queryable.First(x => x.Code == "CF4TEST6");
			FlowCode flowCode2 = fcdRep.Queryable.First(x => x.Code == "CF4TEST7");

			string bnkTrClassIdStr = ClassesByIdRegistry.GetIdByTypeAsStr(typeof(BankTransaction));
			string flwClassIdStr = ClassesByIdRegistry.GetIdByTypeAsStr(typeof(CashFlow));

			// Rules and processes commit together; a failure while saving discards both.
			IocContainer.Get<ISessionHelper>().DoInTransaction(() =>
			{
				#region Rules
				// Same criteria, filters, comparison and grouping layout as the example rule, but
				// bound to copysheme9 and without an explicit statement relation.
				CashRcnRule cashRcnRule1 = new CashRcnRule
				{
					Code = "CashRuleTest",
					RuleType = RuleType.Reconciliation,
					Description = "CashRuleTest",
					IsSimplifiedRule = true,
					CopyScheme = copysheme9,
				};
				cashRcnRule1.Criterias.Add(new Criteria { IsEnt1 = true, Name = "SimplCrBnkTp", Script = "{" + bnkTrClassIdStr + "#BTC.Id}", IsAdvanced = false });
				cashRcnRule1.Criterias.Add(new Criteria { IsEnt1 = false, Name = "SimplCrCashTp", Script = "{" + flwClassIdStr + "#FlowCode.Id}", IsAdvanced = false });
				// Filter lists three statement type ids; bnkTpTst0 is left out here and used only
				// by the other rules.
				cashRcnRule1.Filters.Add(new Filter { IsEnt1 = true, Script = "{SimplCrBnkTp} IN (" + bnkTpTst.Id.ToStringInvariant() + " , " + bnkTpTst1.Id.ToStringInvariant() + " , " + bnkTpTst2.Id.ToStringInvariant() + ")", IsAdvanced = false });
				cashRcnRule1.Filters.Add(new Filter { IsEnt1 = false, Script = "{SimplCrCashTp} IN (" + flowCode.Id.ToStringInvariant() + " , " + flowCode1.Id.ToStringInvariant() + " , " + flowCode2.Id.ToStringInvariant() + ")", IsAdvanced = false });
				cashRcnRule1.Criterias.Add(new Criteria { IsEnt1 = true, Name = "CrBnkDescription", Script = "{" + bnkTrClassIdStr + "#Description}", IsAdvanced = false });
				cashRcnRule1.Criterias.Add(new Criteria { IsEnt1 = false, Name = "CrCshDescription", Script = "{" + flwClassIdStr + "#Description}", IsAdvanced = false });
				cashRcnRule1.Comparison.Add(new Compar { Script = "{CrBnkDescription} = {CrCshDescription}", Num = 1, IsAdvanced = false, IsOptional = false });
				cashRcnRule1.Ent1GroupingType = RcnRuleGroupingType.One;
				cashRcnRule1.Ent2GroupingType = RcnRuleGroupingType.Group;
				cashRcnRule1.Grouping.Add(new Grouping { IsEnt1 = false, IsCorrelated = false, Script = "{CrCshDescription}" });

				// Each of the eight following rules differs only in code and description: one
				// statement type id, one flow code id, no comparison or grouping, one-to-one on
				// both sides.
				CashRcnRule cashRcnRule4 = new CashRcnRule
				{
					Code = "CashRule4EditByIcon",
					RuleType = RuleType.Reconciliation,
					Description = "Cash Rule for edit by icon",
					IsSimplifiedRule = true,
					CopyScheme = copysheme9
				};
				cashRcnRule4.Criterias.Add(new Criteria { IsEnt1 = true, Name = "SimplCrBnkTp", Script = "{" + bnkTrClassIdStr + "#BTC.Id}", IsAdvanced = false });
				cashRcnRule4.Criterias.Add(new Criteria { IsEnt1 = false, Name = "SimplCrCashTp", Script = "{" + flwClassIdStr + "#FlowCode.Id}", IsAdvanced = false });
				// Single-value IN list, for example "{SimplCrBnkTp} IN (4)" if BST01AT had id 4.
				cashRcnRule4.Filters.Add(new Filter { IsEnt1 = true, Script = "{SimplCrBnkTp} IN (" + bnkTpTst0.Id.ToStringInvariant() + ")", IsAdvanced = false });
				cashRcnRule4.Filters.Add(new Filter { IsEnt1 = false, Script = "{SimplCrCashTp} IN (" + flowCode0.Id.ToStringInvariant() + ")", IsAdvanced = false });
				cashRcnRule4.Ent1GroupingType = RcnRuleGroupingType.One;
				cashRcnRule4.Ent2GroupingType = RcnRuleGroupingType.One;

				CashRcnRule cashRcnRule5 = new CashRcnRule
				{
					Code = "CashRule4EditByAction",
					RuleType = RuleType.Reconciliation,
					Description = "Cash Rule for edit by action",
					IsSimplifiedRule = true,
					CopyScheme = copysheme9
				};
				cashRcnRule5.Criterias.Add(new Criteria { IsEnt1 = true, Name = "SimplCrBnkTp", Script = "{" + bnkTrClassIdStr + "#BTC.Id}", IsAdvanced = false });
				cashRcnRule5.Criterias.Add(new Criteria { IsEnt1 = false, Name = "SimplCrCashTp", Script = "{" + flwClassIdStr + "#FlowCode.Id}", IsAdvanced = false });
				cashRcnRule5.Filters.Add(new Filter { IsEnt1 = true, Script = "{SimplCrBnkTp} IN (" + bnkTpTst0.Id.ToStringInvariant() + ")", IsAdvanced = false });
				cashRcnRule5.Filters.Add(new Filter { IsEnt1 = false, Script = "{SimplCrCashTp} IN (" + flowCode0.Id.ToStringInvariant() + ")", IsAdvanced = false });
				cashRcnRule5.Ent1GroupingType = RcnRuleGroupingType.One;
				cashRcnRule5.Ent2GroupingType = RcnRuleGroupingType.One;

				CashRcnRule cashRcnRule6 = new CashRcnRule
				{
					Code = "CashRule4Delete1",
					RuleType = RuleType.Reconciliation,
					Description = "Cash Rule for delete 1",
					IsSimplifiedRule = true,
					CopyScheme = copysheme9
				};
				cashRcnRule6.Criterias.Add(new Criteria { IsEnt1 = true, Name = "SimplCrBnkTp", Script = "{" + bnkTrClassIdStr + "#BTC.Id}", IsAdvanced = false });
				cashRcnRule6.Criterias.Add(new Criteria { IsEnt1 = false, Name = "SimplCrCashTp", Script = "{" + flwClassIdStr + "#FlowCode.Id}", IsAdvanced = false });
				cashRcnRule6.Filters.Add(new Filter { IsEnt1 = true, Script = "{SimplCrBnkTp} IN (" + bnkTpTst0.Id.ToStringInvariant() + ")", IsAdvanced = false });
				cashRcnRule6.Filters.Add(new Filter { IsEnt1 = false, Script = "{SimplCrCashTp} IN (" + flowCode0.Id.ToStringInvariant() + ")", IsAdvanced = false });
				cashRcnRule6.Ent1GroupingType = RcnRuleGroupingType.One;
				cashRcnRule6.Ent2GroupingType = RcnRuleGroupingType.One;

				CashRcnRule cashRcnRule7 = new CashRcnRule
				{
					Code = "CashRule4Delete2",
					RuleType = RuleType.Reconciliation,
					Description = "Cash Rule for delete 2",
					IsSimplifiedRule = true,
					CopyScheme = copysheme9
				};
				cashRcnRule7.Criterias.Add(new Criteria { IsEnt1 = true, Name = "SimplCrBnkTp", Script = "{" + bnkTrClassIdStr + "#BTC.Id}", IsAdvanced = false });
				cashRcnRule7.Criterias.Add(new Criteria { IsEnt1 = false, Name = "SimplCrCashTp", Script = "{" + flwClassIdStr + "#FlowCode.Id}", IsAdvanced = false });
				cashRcnRule7.Filters.Add(new Filter { IsEnt1 = true, Script = "{SimplCrBnkTp} IN (" + bnkTpTst0.Id.ToStringInvariant() + ")", IsAdvanced = false });
				cashRcnRule7.Filters.Add(new Filter { IsEnt1 = false, Script = "{SimplCrCashTp} IN (" + flowCode0.Id.ToStringInvariant() + ")", IsAdvanced = false });
				cashRcnRule7.Ent1GroupingType = RcnRuleGroupingType.One;
				cashRcnRule7.Ent2GroupingType = RcnRuleGroupingType.One;

				CashRcnRule cashRcnRule8 = new CashRcnRule
				{
					Code = "CashRule4Delete3",
					RuleType = RuleType.Reconciliation,
					Description = "Cash Rule for delete 3",
					IsSimplifiedRule = true,
					CopyScheme = copysheme9
				};
				cashRcnRule8.Criterias.Add(new Criteria { IsEnt1 = true, Name = "SimplCrBnkTp", Script = "{" + bnkTrClassIdStr + "#BTC.Id}", IsAdvanced = false });
				cashRcnRule8.Criterias.Add(new Criteria { IsEnt1 = false, Name = "SimplCrCashTp", Script = "{" + flwClassIdStr + "#FlowCode.Id}", IsAdvanced = false });
				cashRcnRule8.Filters.Add(new Filter { IsEnt1 = true, Script = "{SimplCrBnkTp} IN (" + bnkTpTst0.Id.ToStringInvariant() + ")", IsAdvanced = false });
				cashRcnRule8.Filters.Add(new Filter { IsEnt1 = false, Script = "{SimplCrCashTp} IN (" + flowCode0.Id.ToStringInvariant() + ")", IsAdvanced = false });
				cashRcnRule8.Ent1GroupingType = RcnRuleGroupingType.One;
				cashRcnRule8.Ent2GroupingType = RcnRuleGroupingType.One;

				CashRcnRule cashRcnRule9 = new CashRcnRule
				{
					Code = "CashRule4Delete4",
					RuleType = RuleType.Reconciliation,
					Description = "Cash Rule for delete 4",
					IsSimplifiedRule = true,
					CopyScheme = copysheme9
				};
				cashRcnRule9.Criterias.Add(new Criteria { IsEnt1 = true, Name = "SimplCrBnkTp", Script = "{" + bnkTrClassIdStr + "#BTC.Id}", IsAdvanced = false });
				cashRcnRule9.Criterias.Add(new Criteria { IsEnt1 = false, Name = "SimplCrCashTp", Script = "{" + flwClassIdStr + "#FlowCode.Id}", IsAdvanced = false });
				cashRcnRule9.Filters.Add(new Filter { IsEnt1 = true, Script = "{SimplCrBnkTp} IN (" + bnkTpTst0.Id.ToStringInvariant() + ")", IsAdvanced = false });
				cashRcnRule9.Filters.Add(new Filter { IsEnt1 = false, Script = "{SimplCrCashTp} IN (" + flowCode0.Id.ToStringInvariant() + ")", IsAdvanced = false });
				cashRcnRule9.Ent1GroupingType = RcnRuleGroupingType.One;
				cashRcnRule9.Ent2GroupingType = RcnRuleGroupingType.One;

				CashRcnRule cashRcnRule10 = new CashRcnRule
				{
					Code = "CashRule4Change1",
					RuleType = RuleType.Reconciliation,
					Description = "Cash Rule for change by batch 1",
					IsSimplifiedRule = true,
					CopyScheme = copysheme9
				};
				cashRcnRule10.Criterias.Add(new Criteria { IsEnt1 = true, Name = "SimplCrBnkTp", Script = "{" + bnkTrClassIdStr + "#BTC.Id}", IsAdvanced = false });
				cashRcnRule10.Criterias.Add(new Criteria { IsEnt1 = false, Name = "SimplCrCashTp", Script = "{" + flwClassIdStr + "#FlowCode.Id}", IsAdvanced = false });
				cashRcnRule10.Filters.Add(new Filter { IsEnt1 = true, Script = "{SimplCrBnkTp} IN (" + bnkTpTst0.Id.ToStringInvariant() + ")", IsAdvanced = false });
				cashRcnRule10.Filters.Add(new Filter { IsEnt1 = false, Script = "{SimplCrCashTp} IN (" + flowCode0.Id.ToStringInvariant() + ")", IsAdvanced = false });
				cashRcnRule10.Ent1GroupingType = RcnRuleGroupingType.One;
				cashRcnRule10.Ent2GroupingType = RcnRuleGroupingType.One;

				CashRcnRule cashRcnRule11 = new CashRcnRule
				{
					Code = "CashRule4Change2",
					RuleType = RuleType.Reconciliation,
					Description = "Cash Rule for change by batch 2",
					IsSimplifiedRule = true,
					CopyScheme = copysheme9,
				};
				cashRcnRule11.Criterias.Add(new Criteria { IsEnt1 = true, Name = "SimplCrBnkTp", Script = "{" + bnkTrClassIdStr + "#BTC.Id}", IsAdvanced = false });
				cashRcnRule11.Criterias.Add(new Criteria { IsEnt1 = false, Name = "SimplCrCashTp", Script = "{" + flwClassIdStr + "#FlowCode.Id}", IsAdvanced = false });
				cashRcnRule11.Filters.Add(new Filter { IsEnt1 = true, Script = "{SimplCrBnkTp} IN (" + bnkTpTst0.Id.ToStringInvariant() + ")", IsAdvanced = false });
				cashRcnRule11.Filters.Add(new Filter { IsEnt1 = false, Script = "{SimplCrCashTp} IN (" + flowCode0.Id.ToStringInvariant() + ")", IsAdvanced = false });
				cashRcnRule11.Ent1GroupingType = RcnRuleGroupingType.One;
				cashRcnRule11.Ent2GroupingType = RcnRuleGroupingType.One;

				// Saves all nine rules in one call; the array order is not the numbering order,
				// and only cashRcnRule1 is linked to a process below.
				IocContainer.Get<IRepository<CashRcnRule, long>>().Update(new[] { cashRcnRule1, cashRcnRule10, cashRcnRule11, cashRcnRule6, cashRcnRule7, cashRcnRule8, cashRcnRule9, cashRcnRule4, cashRcnRule5 });
				#endregion
				#region Processes
				// Process that proposes instead of reconciling and treats empty strings as equal,
				// linked to the first rule.
				CashRcnProcess cashProc0 = new CashRcnProcess
				{
					Code = "Cash Process",
					Description = "Cash Process Test",
					IsFirstMatchReconciled = true,
					ProposalInsteadReconciliation = true,
					IsEmptyStringsEqual = true
				};
				cashProc0.Rules.Add(new CashRcnProcess2Rule { Order = 1, Rule = cashRcnRule1 });
				// The eight named processes set only code and description and each links rule 1 at
				// order 1, so they share one rule.
				CashRcnProcess cashProc1 = new CashRcnProcess { Code = "EdRPS1", Description = "EdRPS1 Cash Process Test" };
				cashProc1.Rules.Add(new CashRcnProcess2Rule { Order = 1, Rule = cashRcnRule1 });
				CashRcnProcess cashProc2 = new CashRcnProcess { Code = "EdRCS2", Description = "EdRCS2 Cash Process Test" };
				cashProc2.Rules.Add(new CashRcnProcess2Rule { Order = 1, Rule = cashRcnRule1 });
				CashRcnProcess cashProc3 = new CashRcnProcess { Code = "ChangRECPS1", Description = "ChangRECPS1 Cash Process Test" };
				cashProc3.Rules.Add(new CashRcnProcess2Rule { Order = 1, Rule = cashRcnRule1 });
				CashRcnProcess cashProc4 = new CashRcnProcess { Code = "ChangRECPS2", Description = "ChangRECPS2 Cash Process Test" };
				cashProc4.Rules.Add(new CashRcnProcess2Rule { Order = 1, Rule = cashRcnRule1 });
				CashRcnProcess cashProc5 = new CashRcnProcess { Code = "DelRPS1", Description = "Cash Process Test for delete 1" };
				cashProc5.Rules.Add(new CashRcnProcess2Rule { Order = 1, Rule = cashRcnRule1 });
				CashRcnProcess cashProc6 = new CashRcnProcess { Code = "DelRPS2", Description = "Cash Process Test for delete 2" };
				cashProc6.Rules.Add(new CashRcnProcess2Rule { Order = 1, Rule = cashRcnRule1 });
				CashRcnProcess cashProc7 = new CashRcnProcess { Code = "DelRPS3", Description = "Cash Process Test for delete 3" };
				cashProc7.Rules.Add(new CashRcnProcess2Rule { Order = 1, Rule = cashRcnRule1 });
				CashRcnProcess cashProc8 = new CashRcnProcess { Code = "DelRPS4", Description = "Cash Process Test for delete 4" };
				cashProc8.Rules.Add(new CashRcnProcess2Rule { Order = 1, Rule = cashRcnRule1 });
				// Saved after the rules in the same transaction so every CashRcnProcess2Rule
				// refers to a rule already updated.
				IocContainer.Get<IRepository<CashRcnProcess, long>>().Update(new[] { cashProc0, cashProc1, cashProc2, cashProc3, cashProc4, cashProc5, cashProc6, cashProc7, cashProc8 });
				#endregion
			});
		}

		/// <summary>
		/// Inserts four bank transactions and eight cash flows on account CMP1ACC1 in EUR, all
		/// credits, as unreconciled data for the example rule.
		/// </summary>
		public static void GenerateReconciliationBankTransactionsAndCashFlow()
		{
			ISessionHelper ses = IocContainer.Get<ISessionHelper>();
			// Runs all repository work within a session opened for this action; the flag passed
			// after the lambda is false.
			ses.OpenSessionPerAction(() =>
			{					
				IRepository<Account2Cash, long> accRep = IocContainer.Get<IRepository<Account2Cash, long>>();
				IRepository<BankTransaction, long> bankTransRep = IocContainer.Get<IRepository<BankTransaction, long>>();
				IRepository<CashFlow, long> cashFlowRep = IocContainer.Get<IRepository<CashFlow, long>>();
				IRepository<BnkStatementType, short> bstRep = IocContainer.Get<IRepository<BnkStatementType, short>>();
				IRepository<FlowCode, int> fcdRep = IocContainer.Get<IRepository<FlowCode, int>>();
				IRepository<Currency, string> curRep = IocContainer.Get<IRepository<Currency, string>>();

				List<BankTransaction> bankTransList = new List<BankTransaction>();
				List<CashFlow> cashFlowList = new List<CashFlow>();

				// Loads the EUR currency with its first-level relations; it is used for both
				// counter-value and transaction currency.
				Currency CRE = curRep.Get("EUR", EagerLoadingMode.FirstLevelRelations);
				// First throws if account CMP1ACC1 is missing; the FirstOrDefault lookups below
				// yield null instead, leaving that BTC or FlowCode unset.
				Account2Cash acc = accRep.Queryable.First(a => a.Master.Code == "CMP1ACC1");
				// Statement type 05 is shared by the two 555 transactions without a description.
				BnkStatementType bnkStTpDebit = bstRep.Queryable.FirstOrDefault(btc => btc.Code == "05");
				FlowCode cf1FlowCode = fcdRep.Queryable.FirstOrDefault(c => c.Code == "BBR1");
				FlowCode cf1FlowCode2 = fcdRep.Queryable.FirstOrDefault(c => c.Code == "BBR2");
				FlowCode cf4FlowCode = fcdRep.Queryable.FirstOrDefault(c => c.Code == "DER1");

				//Unreconciled Transaction
				BankTransaction bnkTrnsct3 = new BankTransaction
				{
					Account = acc,
					BTC = bstRep.Queryable.FirstOrDefault(btc => btc.Code == "02"),
					Amount = 100,
					CntrvCurrency = CRE,
					TrnAmount = 100,
					IsDebit = false,
					TrnCurrency = CRE,
					Description = "Description",
					Origin = BankTransactionOrigin.Default
				};
				// Amount 1998 with description "group 3CF" is meant to equal three cash flows of
				// 666 with the same description.
				BankTransaction bnkTrnsct4 = new BankTransaction
				{
					Account = acc,
					BTC = bstRep.Queryable.FirstOrDefault(btc => btc.Code == "04"),
					Amount = 1998,
					CntrvCurrency = CRE,
					TrnAmount = 1998,
					IsDebit = false,
					TrnCurrency = CRE,
					Description = "group 3CF",
					Origin = BankTransactionOrigin.Default
				};
				// Two identical 555 transactions with no description; cashFlw7 is the only 555
				// cash flow.
				BankTransaction bnkTrnsct5 = new BankTransaction
				{
					Account = acc,
					BTC = bnkStTpDebit,
					Amount = 555,
					CntrvCurrency = CRE,
					TrnAmount = 555,
					IsDebit = false,
					TrnCurrency = CRE,
					Origin = BankTransactionOrigin.Default
				};
				BankTransaction bnkTrnsct6 = new BankTransaction
				{
					Account = acc,
					BTC = bnkStTpDebit,
					Amount = 555,
					CntrvCurrency = CRE,
					TrnAmount = 555,
					IsDebit = false,
					TrnCurrency = CRE,
					Origin = BankTransactionOrigin.Default
				};
				// Only these four transactions are saved; the list is passed whole to the
				// repository.
				bankTransList.Add(bnkTrnsct3);
				bankTransList.Add(bnkTrnsct4);
				bankTransList.Add(bnkTrnsct5);
				bankTransList.Add(bnkTrnsct6);

				// Amount 100 and description "Description" match bnkTrnsct3 one to one.
				CashFlow cashFlw3 = new CashFlow
				{
					Account = acc,
					FlowCode = cf1FlowCode,
					Amount = 100,
					IsDebit = false,
					TrnAmount = 100,
					TrnCurrency = CRE,
					Description = "Description",
					Origin = CashFlowOrigin.Default
				};
				// Three cash flows of 666 described "group 3CF" use BBR1 once and BBR2 twice, all
				// within the example rule's flow code filter.
				CashFlow cashFlw4 = new CashFlow
				{
					Account = acc,
					FlowCode = cf1FlowCode,
					Amount = 666,
					IsDebit = false,
					TrnAmount = 666,
					TrnCurrency = CRE,
					Description = "group 3CF",
					Origin = CashFlowOrigin.Default
				};
				CashFlow cashFlw5 = new CashFlow
				{
					Account = acc,
					FlowCode = cf1FlowCode2,
					Amount = 666,
					IsDebit = false,
					TrnAmount = 666,
					TrnCurrency = CRE,
					Description = "group 3CF",
					Origin = CashFlowOrigin.Default
				};
				CashFlow cashFlw6 = new CashFlow
				{
					Account = acc,
					FlowCode = cf1FlowCode2,
					Amount = 666,
					IsDebit = false,
					TrnAmount = 666,
					TrnCurrency = CRE,
					Description = "group 3CF",
					Origin = CashFlowOrigin.Default
				};
				// Flows coded DER1 with no description: one of 555, two of 444 and one of 777.
				CashFlow cashFlw7 = new CashFlow
				{
					Account = acc,
					FlowCode = cf4FlowCode,
					Amount = 555,
					IsDebit = false,
					TrnAmount = 555,
					TrnCurrency = CRE,
					Origin = CashFlowOrigin.Default
				};
				CashFlow cashFlw8 = new CashFlow
				{
					Account = acc,
					FlowCode = cf4FlowCode,
					Amount = 444,
					IsDebit = false,
					TrnAmount = 444,
					TrnCurrency = CRE,
					Origin = CashFlowOrigin.Default
				};
				CashFlow cashFlw9 = new CashFlow
				{
					Account = acc,
					FlowCode = cf4FlowCode,
					Amount = 444,
					IsDebit = false,
					TrnAmount = 444,
					TrnCurrency = CRE,
					Origin = CashFlowOrigin.Default
				};
				CashFlow cashFlw10 = new CashFlow
				{
					Account = acc,
					FlowCode = cf4FlowCode,
					Amount = 777,
					IsDebit = false,
					TrnAmount = 777,
					TrnCurrency = CRE,
					Origin = CashFlowOrigin.Default
				};
				cashFlowList.Add(cashFlw3);
				cashFlowList.Add(cashFlw4);
				cashFlowList.Add(cashFlw5);
				cashFlowList.Add(cashFlw6);
				cashFlowList.Add(cashFlw7);
				cashFlowList.Add(cashFlw8);
				cashFlowList.Add(cashFlw9);
				cashFlowList.Add(cashFlw10);

				// Saves transactions, then cash flows; both lists are local and cleared after
				// saving.
				bankTransRep.Update(bankTransList);
				bankTransList.Clear();
				cashFlowRep.Update(cashFlowList);
				cashFlowList.Clear();
				// Removes BankTransaction and CashFlow instances from the session's first-level
				// cache once they are saved.
				ses.Evict1stLevelCacheByType<BankTransaction>();
				ses.Evict1stLevelCacheByType<CashFlow>();
			}, false);
		}

        /// <summary>
        /// Ensures the basic field matches exist, then saves one copy scheme named "Init from test"
        /// holding every BankTransaction-to-CashFlow match.
        /// </summary>
        public static void GenerateCopySchemeForBankTransaction()
        {
            // Must run first; otherwise the query below may find no matches and the scheme would
            // get an empty set.
            GenerateCopySchemeFieldMatchForBankTransaction();

            IRepository<CopySchemeFieldMatch, long> copySchFieldMtTestRep = IocContainer.Get<IRepository<CopySchemeFieldMatch, long>>();
            IRepository<CopyScheme, long> copySchTestRep = IocContainer.Get<IRepository<CopyScheme, long>>();
            Guid sId = ClassesByIdRegistry.GetIdByTypeDirectlyFromAttribute(typeof(BankTransaction));
            Guid tId = ClassesByIdRegistry.GetIdByTypeDirectlyFromAttribute(typeof(CashFlow));
            // Filters by class pair, so matches stored for other source or target classes are not
            // included.
            IQueryable<CopySchemeFieldMatch> copySchFieldMatchTest = copySchFieldMtTestRep.Queryable
                .Where(t => t.SourceClassId == sId && t.TargetClassId == tId);

            // Each call creates another scheme with the same name; nothing here checks for an
            // existing one.
            CopyScheme copysheme = new CopyScheme
            {
                FieldMatches = new HashSet<CopySchemeFieldMatch>(copySchFieldMatchTest),
                Name = "Init from test",
                SourceClassId = sId,
                TargetClassId = tId,
                CopyUDFsWithSameName = true
            };
            copySchTestRep.Update(copysheme);
        }

        /// <summary>
        /// Adds up to four field matches from BankTransaction to CashFlow, skipping any source
        /// field already present.
        /// </summary>
        public static void GenerateCopySchemeFieldMatchForBankTransaction()
		{
            IRepository<CopySchemeFieldMatch, long> scheMatch = IocContainer.Get<IRepository<CopySchemeFieldMatch, long>>();
            Guid sourceId = ClassesByIdRegistry.GetIdByTypeDirectlyFromAttribute(typeof(BankTransaction));
            Guid targetId = ClassesByIdRegistry.GetIdByTypeDirectlyFromAttribute(typeof(CashFlow));
            // Snapshot taken once before any insert; every check below tests this same list, not
            // rows added during this call.
            IReadOnlyCollection<CopySchemeFieldMatch> existedCopySchMatches = scheMatch.GetAll();

            // The check looks at SourceField across every stored match, regardless of class ids,
            // so a ValueDate match for any class pair also skips this insert.
            if (existedCopySchMatches.All(t => t.SourceField != "ValueDate"))
            {
                scheMatch.Update(new CopySchemeFieldMatch
                {
                    SourceClassId = sourceId,
                    TargetClassId = targetId,
                    SourceField = "ValueDate",
                    TargetField = "ValueDate"
                });
            }
            if (existedCopySchMatches.All(t => t.SourceField != "TrnDate"))
            {
                scheMatch.Update(new CopySchemeFieldMatch
                {
                    SourceClassId = sourceId,
                    TargetClassId = targetId,
                    SourceField = "TrnDate",
                    TargetField = "TrnDate"
                });
            }
            if (existedCopySchMatches.All(t => t.SourceField != "Description"))
            {
                scheMatch.Update(new CopySchemeFieldMatch
                {
                    SourceClassId = sourceId,
                    TargetClassId = targetId,
                    SourceField = "Description",
                    TargetField = "Description"
                });
            }
            // Unlike the other three, this match maps source ChequeNB to a differently named
            // target field, Reference.
            if (existedCopySchMatches.All(t => t.SourceField != "ChequeNB"))
            {
                scheMatch.Update(new CopySchemeFieldMatch
                {
                    SourceClassId = sourceId,
                    TargetClassId = targetId,
                    SourceField = "ChequeNB",
                    TargetField = "Reference"
                });
            }
        }
    }
}
