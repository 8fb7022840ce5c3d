/*
 * Builds the reconciliation summary portlet output from a list of value-object trees. Unless
 * entities are hidden, it first regroups children into subtotal rows and reorders them by the
 * requested sort keys. Each tree then gets three roll-up passes, for debit and credit, balance and
 * theoretical balance, each with its own predicate. Finally every tree is flattened into one DTO
 * list, each root followed by its walked descendants, with the number of decimals to show set on
 * the descendant rows.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using BRADEREX.GeneralSetup.BL;
using MiroLin.BL;
using MiroLin.Tools;

namespace BRADEREX.Reconciliation.BL.Data.Portlets {
	internal class RecSummaryPortletValueObjectTreeBuilde {
		private readonly Random _random = new Random();

		public IReadOnlyCollection<RecSummaryPortletDto> BuildTree(List<RecSummaryPortletValueObject> cmpTrees,
			Currency reportCcy, bool agregateSumms, bool hideEntities, RecSummaryPortletSubtotalBy subtotal,
			List<RecSummaryPortletSortBy> sortings) {
			if (!hideEntities) {
				Action<RecSummaryPortletValueObject> agregationsAction = null;
				if (subtotal != RecSummaryPortletSubtotalBy.None) {
					// Subtotal grouping is only built for a real subtotal choice, so None never
					// reaches the throwing default in ParseSubtotalToActions.
					agregationsAction = CreateAdditionlGroupingRows(ParseSubtotalToActions(subtotal));
				}

				// The list is reversed because each sort is applied as a separate stable OrderBy,
				// so the last one applied wins. For example, the request [Amount, RecDate] runs
				// RecDate first and then Amount, leaving Amount as the primary key with RecDate
				// breaking ties.
				List<Func<RecSummaryPortletValueObject, object>> sortingsList = sortings
					.Select(ParseSortingsToActions)
					.Reverse()
					.ToList();

				for (int i = 0; i < cmpTrees.Count; i++) {
					var item = cmpTrees[i];
					if (agregationsAction != null) {
						// ExecuteForFirstParent is passed as the predicate, so the action is aimed
						// at nodes whose children are all childless entry rows.
						item.ExecuteForLeavesWithCycledPrevention(agregationsAction, ExecuteForFirstParent);
					}

					if (sortingsList?.Count > 0) {
						item.ExecuteForLeavesWithCycledPrevention(CreateSortings(sortingsList),
							ExecuteForFirstParent);
					}
				}
			}

			foreach (var tree in cmpTrees) {
				// The debit and credit roll-up skips Aggregation rows, while the two balance
				// passes below use the stricter CheckIfAgregationAndChilds test.
				tree.ExecuteWithTailRecursion(
					SummDebitAndCreditBalances,
					x => x.RowType != RecSummaryPortetRowType.Aggregation
				);

				tree.ExecuteWithTailRecursion(
					SummBalance,
					x => CheckIfAgregationAndChilds(x,
						y => y.Childs.Sum(z => z.BalanceAmount)
					)
				);

				tree.ExecuteWithTailRecursion(
					SummThBalance,
					x => CheckIfAgregationAndChilds(x,
						y => y.Childs.Sum(z => z.TheoreticalBalance)
					)
				);
			}

			return ConvertTreeIntoCollection(cmpTrees, reportCcy, agregateSumms);
		}

		/// <summary>
		/// Creates agregations in a flat collection passed as an argument.
		/// </summary>
		private Action<RecSummaryPortletValueObject> CreateAdditionlGroupingRows(Func<RecSummaryPortletValueObject, string> expr) {
			// Each node's children are grouped by the subtotal key. The list is cleared, and each
			// group goes under a new EntityAggregation row that gets the key and a random id. Each
			// child's Parent is then pointed at that new row.
			return x => {
				var grouping = x.Childs.GroupBy(expr)
					.Where(y => y.Any())
					.ToList();
				x.Childs.Clear();
				foreach (var group in grouping) {
					var grpnRow = new RecSummaryPortletValueObject(GetRandomId(), group.Key, x, null,
						RecSummaryPortetRowType.EntityAggregation);
					@group.ForEach(g => g.Parent = grpnRow);
					grpnRow.Childs.AddRange(group);
				}
			};
		}

		private static Action<RecSummaryPortletValueObject> CreateSortings(
			List<Func<RecSummaryPortletValueObject, object>> sortings) {
			// Each OrderBy keeps the order of equal keys from the previous pass, which is why the
			// caller reverses the list.
			return x => {
				foreach (var item in sortings) {
					x.Childs = x.Childs.OrderBy(item).ToList();
				}
			};
		}

		private Func<RecSummaryPortletValueObject, object> ParseSortingsToActions(RecSummaryPortletSortBy sorting) {
			switch (sorting) {
				case RecSummaryPortletSortBy.BTC_GlType:
					return x => x.TypeCode;
				case RecSummaryPortletSortBy.Trx_GLDate:
					// Null dates map to DateTime.MinValue, so undated rows come first.
					return x => x.TrxDate == null
						? DateTime.MinValue
						: (DateTime)new FilterParameterConverter(typeof(DateTime))
							.ConvertValue(x.TrxDate);
				case RecSummaryPortletSortBy.ValDate:
					return x => x.ValDate == null
						? DateTime.MinValue
						: (DateTime)new FilterParameterConverter(typeof(DateTime))
							.ConvertValue(x.ValDate);
				case RecSummaryPortletSortBy.RecDate:
					return x => x.ReconciliationDate;
				case RecSummaryPortletSortBy.Cheque:
					return x => x.Cheque;
				case RecSummaryPortletSortBy.Amount:
					// Sorts by magnitude of the summed amounts. For example, debit 100 and credit
					// -130 give a key of 30.
					return x => Math.Abs(x.CreditAmount + x.DebitAmount);
				default:
					throw new NotImplementedException("sorting");
			}
		}

		private static Func<RecSummaryPortletValueObject, string> ParseSubtotalToActions(
			RecSummaryPortletSubtotalBy subtotal) {
			switch (subtotal) {
				case RecSummaryPortletSubtotalBy.BTC_GlType:
					return x => x.TypeCode;
				case RecSummaryPortletSubtotalBy.Trx_GLDate:
					return x => x.TrxDate;
				case RecSummaryPortletSubtotalBy.ValDate:
					return x => x.ValDate;
				default:
					throw new NotImplementedException("subtotal");
			}
		}

		private long GetRandomId() {
			// NextDouble is in [0, 1), so ids fall in [0, int.MaxValue).
			return (long)(_random.NextDouble() * int.MaxValue);
		}

		private static IReadOnlyCollection<RecSummaryPortletDto> ConvertTreeIntoCollection(
			List<RecSummaryPortletValueObject> cmpTrees, Currency reportCcy, bool isReportCcyEnabled) {
			var result = new List<RecSummaryPortletDto>();

			foreach (var item in cmpTrees) {
				// Root rows are added without DecimalNumbers being set. Only the descendants below
				// get it.
				result.Add((RecSummaryPortletDto)item);

				item.Childs.ForEach(i => i.ExecuteWithHeadRecursion(
					x => {
						var dto = (RecSummaryPortletDto)x;
						// Precedence is report currency decimals when enabled, then the row's own
						// currency, then 2.
						dto.DecimalNumbers = isReportCcyEnabled
							? reportCcy.DecimalsNumber
							: (dto.Currency != null)
								? x.Currency.DecimalsNumber
								: (byte)2;
						result.Add(dto);
					})
				);
			}

			return result;
		}

		void SummDebitAndCreditBalances(RecSummaryPortletValueObject x) {
			x.DebitAmount = x.Childs.Sum(y => y.DebitAmount);
			x.CreditAmount = x.Childs.Sum(y => y.CreditAmount);
		}

		bool IsntAgregation(RecSummaryPortletValueObject x) {
			return x.RowType != RecSummaryPortetRowType.Aggregation;
		}

		void SummBalance(RecSummaryPortletValueObject x) {
			x.BalanceAmount = x.Childs.Sum(y => y.BalanceAmount);
		}

		void SummThBalance(RecSummaryPortletValueObject x) {
			x.TheoreticalBalance = x.Childs.Sum(y => y.TheoreticalBalance);
		}

		bool CheckIfAgregationAndChilds(RecSummaryPortletValueObject obj,
			Func<RecSummaryPortletValueObject, decimal?> funkToSummary) {
			// The sum is computed before any of the checks. The result is true only for nodes that
			// are neither Aggregation nor EntityAggregation and that have children with a
			// non-null, non-zero total. For example, child balances of 5 and -5 sum to zero, so
			// the result is false.
			var summm = funkToSummary.Invoke(obj);
			return IsntAgregation(obj) &&
			       ((obj.RowType != RecSummaryPortetRowType.EntityAggregation) &&
			        ((obj.Childs?.Count > 0) &&
			         (summm.HasValue &&
			          (summm != decimal.Zero))));
		}

		bool ThbalancePredicate(RecSummaryPortletValueObject x) {
			return CheckIfAgregationAndChilds(x, y => y.Childs.Sum(z => z.TheoreticalBalance));
		}

		bool BalancePredicate(RecSummaryPortletValueObject x) {
			return CheckIfAgregationAndChilds(x, y => y.Childs.Sum(z => z.BalanceAmount));
		}

		bool ExecuteForFirstParent(RecSummaryPortletValueObject x) {
			// A node with no children passes both All checks and returns true. A child whose
			// Childs is null fails the first check, because null == 0 is false.
			if (x.Childs.All(y => y.Childs?.Count == 0)) {
				return x.Childs.All(y => y.RowType == RecSummaryPortetRowType.EntryRow);
			}

			return false;
		}
	}
}
