/*
 * Builds ZBA pairs from the reconciliation results of one operation run. Each bank account pool
 * that has both a debit and a credit rule processes its debit-rule results first, then its
 * credit-rule results. Each result must link exactly one bank flow to one cash flow. The bank
 * flow's search string, read through its account master's String to Search rule, is tested against
 * every ZBA setting of the pool to pick the opposite account. ZBAPairs then completes an open pair
 * or starts a new one, and the pairs from all pools are returned in one list.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using MiroLin.Tech.BL.RecEngine;
using MiroLin.BL;
using BRADEREX.Cash.BL.Setup;
using BRADEREX.Cash.BL.Setup.Transaction;
using BRADEREX.Cash.BL.Data;
using BRADEREX.Cash.BL.Helpers;

namespace BRADEREX.Cash.BL.ZBA
{
	public class ZBAPairsGenerator : IZBAPairsGenerator
	{
		private readonly IRepository<BankAccountsPool, long> _accPoolRepo;
		private readonly IRepository<RcnBnkFlowResult, long> _cashRcnResRepo;
		private readonly IStringToSearchRuleRepository _strToSrchRuleRepo;

		public ZBAPairsGenerator(IRepository<BankAccountsPool, long> accPoolRepo, IRepository<RcnBnkFlowResult, long> cashRcnResRepo, IStringToSearchRuleRepository strToSrchRuleRepo)
		{
			_accPoolRepo = accPoolRepo ?? throw new ArgumentNullException(nameof(accPoolRepo));
			_cashRcnResRepo = cashRcnResRepo ?? throw new ArgumentNullException(nameof(cashRcnResRepo));
			_strToSrchRuleRepo = strToSrchRuleRepo ?? throw new ArgumentNullException(nameof(strToSrchRuleRepo));
		}

		public IList<ZBAPair> GeneratePairs(OperationRegistry operation)
		{
			if (operation == null)
			{
				throw new ArgumentNullException(nameof(operation));
			}

			var finalPairs = new List<ZBAPair>();

			// All results of the run are loaded once and then filtered in memory for each pool.
			var rcnResults = _cashRcnResRepo.Queryable.Where(e => operation.Id == e.Run.Id).ToList();

			foreach (var pool in _accPoolRepo.Queryable.ToList())
			{
				if (pool.DebitRule != null && pool.CreditRule != null)
				{
					var debitResults = rcnResults.Where(x => x.Rule.Id == pool.DebitRule.Id);
					var creditResults = rcnResults.Where(x => x.Rule.Id == pool.CreditRule.Id);

					// Each pool gets a fresh collection, so flows from different pools never pair
					// with each other.
					var pairs = new ZBAPairs();

					foreach (var debitResult in debitResults)
					{
						FindZBACashFlowsAndFillPairs(pool, debitResult, pairs);
					}

					foreach (var creditResult in creditResults)
					{
						FindZBACashFlowsAndFillPairs(pool, creditResult, pairs);
					}

					finalPairs.AddRange(pairs);
				}
			}

			return finalPairs;
		}

		private void FindZBACashFlowsAndFillPairs(BankAccountsPool pool, RcnBnkFlowResult rcnResult, ZBAPairs pairs)
		{
			var trnType = pool.TransactionType;
			var pivotAccount = pool.PivotAccount;
			var pivotStr = pool.PivotStringToSearch;
			var bnkOps = rcnResult.Entities1;
			var cflows = rcnResult.Entities2;

			// A single result that is not one-to-one aborts the whole generation.
			if (bnkOps.Count != 1 || cflows.Count != 1)
			{
				throw new BLException("Reconciliation Rule for ZBA must have \"one to one\" grouping type");
			}

			var bnkFlow = bnkOps.Single().Ent;
			var cflow = cflows.Single().Ent;

			var acc = bnkFlow.Account;
			var rule = _strToSrchRuleRepo.GetByAccount(acc.Master);

			if (rule == null)
			{
				throw new BLException("Cannot find String to Search Rule for account: " + acc.Master.Code);
			}

			var bnkStr = StringToSearchResolver.GetPropertyValue(bnkFlow, rule.BankTrnField) as string;

			// A null or non-string search field skips this result without error.
			if (bnkStr == null)
			{
				return;
			}
			// On the pivot account, a flow whose string contains the setting's string pairs
			// against the setting's counterparty account. On that counterparty account, a flow
			// containing the pivot string pairs against the pivot account.
			foreach (var setting in pool.ZbaSettings)
			{
				var zbaAccount = setting.CptAccount;
				var zbaStr = setting.StringToSearch;
				if (bnkStr.ContainsStringToSearch(zbaStr, rule.IsSubstring, rule.StartPosition) && acc.Id == pivotAccount.Id)
				{
					pairs.AddOrUpdatePair(cflow, zbaAccount, trnType, setting);
				}
				else if (bnkStr.ContainsStringToSearch(pivotStr, rule.IsSubstring, rule.StartPosition) && acc.Id == zbaAccount.Id)
				{
					pairs.AddOrUpdatePair(cflow, pivotAccount, trnType, setting);
				}
			}
		}

		private class ZBAPairs : IEnumerable<ZBAPair>
		{
			public void AddOrUpdatePair(CashFlow cashFlow, Account2Cash oppositeAccount, CashTransactionType trnType,
				ZBASetting setting)
			{
				// SingleOrDefault throws if several open pairs match. An unmatched flow starts a
				// new pair, and a matched one fills the pair's missing side.
				var pair = Pairs.SingleOrDefault(p => p.IsOppositeCashFlow(cashFlow, oppositeAccount));

				if (pair == null)
				{
					Pairs.Add(new ZBAPair(cashFlow, oppositeAccount, trnType, setting));
				}
				else
				{
					pair.AddFlow(cashFlow);
				}
			}

			public IEnumerator<ZBAPair> GetEnumerator()
			{
				return Pairs.GetEnumerator();
			}

			IEnumerator IEnumerable.GetEnumerator()
			{
				return Pairs.GetEnumerator();
			}

			private List<ZBAPair> Pairs { get; } = new List<ZBAPair>();
		}
	}
}
