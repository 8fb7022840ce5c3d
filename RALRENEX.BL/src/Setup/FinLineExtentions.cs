using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using BRADEREX.GeneralSetup.BL;
using MiroLin.BL;
using NHibernate.Collection;
using RALRENEX.BL.Data.Transactions;

namespace RALRENEX.BL.Setup
{
    /// <summary>
    /// Checks of a financial line against the transactions drawn on its details.
    /// </summary>
    public static class FinLineExtentions
    {
        private static IEnumerable<BaseTransactionDI> GetTransactions(BaseFinancialLine line) =>
            line.Details.SelectMany(d => d.Transactions);

        public static bool IsLinkedToTrn(BaseFinancialLine line) => GetTransactions(line).Any();

        /// <summary>Branch counterparties of the line's transactions that the line's branch list no longer holds.</summary>
        public static IEnumerable<PartyBase> GetMissingBranchesThatAreUsedInTrn(this BaseFinancialLine line)
        {
            var branchIds = line.CounterpartyBranches.Select(b => b.Id).ToList();
            return GetTransactions(line).Select(t => t.Participants.Counterparty)
                .Where(c => c != null && c.Master.PartyType == PartyType.BankBranch && !branchIds.Contains(c.Id))
                .Select(c => c.Master).Distinct();
        }

        /// <summary>Values the line's transactions take for trnProp that the line's collection lacks.</summary>
        public static IEnumerable<TProperty> CollectionGetMissingItemsThatAreUsedInTrn<TProperty>(this BaseFinancialLine line,
            System.Linq.Expressions.Expression<Func<BaseFinancialLine, IEnumerable<TProperty>>> lineCollection,
            System.Linq.Expressions.Expression<Func<BaseTransactionDI, TProperty>> trnProp)
        {
            var items = lineCollection.Compile()(line).ToList();
            var getValue = trnProp.Compile();
            return GetTransactions(line).Select(getValue).Where(v => v != null && !items.Contains(v)).Distinct();
        }

        /// <summary>Items of a loaded collection that were taken out of it since it was read from the database.</summary>
        public static IEnumerable<TItem> CollectionGetDeletes<T, TItem>(this T entity, Func<T, IEnumerable<TItem>> collection)
        {
            var current = collection(entity);
            var persistent = (current is IEventedCollection evented ? evented.InternalCol : current) as IPersistentCollection;
            if (persistent?.StoredSnapshot is not IEnumerable snapshot)
                return Enumerable.Empty<TItem>();
            var items = current.ToList();
            return (snapshot is IDictionary map ? map.Keys : snapshot).OfType<TItem>().Where(i => !items.Contains(i)).ToList();
        }
    }
}
