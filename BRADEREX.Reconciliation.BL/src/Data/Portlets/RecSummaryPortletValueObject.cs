/*
 * Builds a tree of reconciliation summary nodes and converts each node into a flat grid row. A
 * node created with a parent adds itself to that parent's Childs, so building from the top down
 * fills the tree. Three walks visit the tree: a pre-order pass over every node, a post-order pass
 * that runs only on nodes with children, and a descent that stops at the first node matching a
 * predicate. The explicit conversion then maps a node to RecSummaryPortletDto, choosing fields by
 * row type and splitting signed balances.
 */
using System;
using System.Collections.Generic;

using Newtonsoft.Json;

using BRADEREX.GeneralSetup.BL;
using MiroLin.BL.Localization;

namespace BRADEREX.Reconciliation.BL.Data.Portlets
{
    internal class RecSummaryPortletValueObject
    {
        public List<RecSummaryPortletValueObject> Childs { get; set; } = new List<RecSummaryPortletValueObject>();

        public RecSummaryPortletValueObject()
        { }

        /// <summary>
        /// Setting only the Parent property does not add the node to Childs. This constructor is
        /// the path that links both directions.
        /// </summary>
        public RecSummaryPortletValueObject(long id, string name, RecSummaryPortletValueObject parent, long? realId = null, RecSummaryPortetRowType rowType = RecSummaryPortetRowType.Default)
        {
            Id = id;
            Name = name;
            Parent = parent;
            RealId = realId;
            RowType = rowType;

            if (parent != null)
                parent.Childs.Add(this);
        }

        /// <summary>
		/// Выполняется для текущего, затем для всех дочерних
		/// </summary>
		/// <param name="funk"></param>
		public void ExecuteWithHeadRecursion(Action<RecSummaryPortletValueObject> funk)
        {
            if (funk == null)
                throw new ArgumentNullException("funk");

            funk(this);

            // Childs is settable and can be null, so the walk stops here instead of throwing.
            if (Childs == null)
                return;

            foreach (var child in Childs)
                child.ExecuteWithHeadRecursion(funk);
        }

        /// <summary>
        /// Выполняется для текущего когда для child будет true и текущего
        /// </summary>
        /// <param name="funk"></param>
        public void ExecuteWithTailRecursion(Action<RecSummaryPortletValueObject> funk, Predicate<RecSummaryPortletValueObject> predicateToExecute)
        {
            if (funk == null || predicateToExecute == null)
                throw new ArgumentNullException("funk");

            // A node with no children returns before the predicate is checked, so funk runs only
            // on nodes that have at least one child, after all their descendants are done.
            if (!(Childs?.Count > 0))
                return;

            foreach (var child in Childs)
                child.ExecuteWithTailRecursion(funk, predicateToExecute);

            if (predicateToExecute(this))
                funk(this);
        }

        /// <summary>
        /// Выполняется для всех кто удовлетворяет предикату.  атоматически prevent cycling и на currentElemetn условие predicate
        /// </summary>
        /// <param name="funk"></param>
        public void ExecuteForLeavesWithCycledPrevention(Action<RecSummaryPortletValueObject> funk, Predicate<RecSummaryPortletValueObject> predicateToExecute)
        {
            if (funk == null || predicateToExecute == null)
                throw new ArgumentNullException("funk");
            // Nodes without children are never passed to the predicate or to funk.
            if (Childs == null || Childs.Count == 0)
                return;

            // A match runs funk and does not descend, so nodes below a matching node are never
            // visited.
            if (predicateToExecute(this))
            {
                funk(this);
                return;
            }

            foreach (var child in Childs)
                child.ExecuteForLeavesWithCycledPrevention(funk, predicateToExecute);
        }

        /// <summary>
        /// ToDto конвертирует к Dto этого объекта. Построение структуры 
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        public static explicit operator RecSummaryPortletDto(RecSummaryPortletValueObject value)
        {
            // Multiplier that turns a negative balance into the positive credit value.
            const int gr = -1;

            if (value == null)
                throw new ArgumentNullException("value");

            var gridLine =
                 new RecSummaryPortletDto
                 {
                     Id = value.Id,
                     Name = value.Name,
                     Cheque = value.Cheque,
                     DebitAmount = value.DebitAmount,
                     CreditAmount = value.CreditAmount,
                     DecimalNumbers = value.DecimalNumbers,
                     TrxDate = value.TrxDate,
                     ValDate = value.ValDate,
                     Comments = value.Comments,
                     Description = value.Description,
                     IsAgregation = value.RowType != RecSummaryPortetRowType.EntryRow
                 };
            if (value.Currency != null)
                gridLine.Currency = value.Currency.Id;
            if (value.Parent != null)
                gridLine.ParentId = value.Parent.Id;
            // Converted from UTC to the user's time, then formatted with the invariant culture so
            // the text does not depend on the server culture.
            if (value.ReconciliationDate != null)
                gridLine.ReconciliationDate = DateTimeHelper.FromUTCToUserDateTime(value.ReconciliationDate.Value).ToString(BaseLocalizationHelper.CSharpDateFormat, System.Globalization.CultureInfo.InvariantCulture);
            if (value.RowType == RecSummaryPortetRowType.EntryRow)
            {
                gridLine.IsReconcilied = value.IsReconcilied;                  
            }
            else if (value.RowType == RecSummaryPortetRowType.Aggregation)
            {
                // Aggregation rows show no amounts. Default rows keep the copied values.
                gridLine.CreditAmount = null;
                gridLine.DebitAmount = null;
            }

            // A null balance fails all three comparisons. Only a Default row then gets zeros;
            // other rows keep both balances null. For example, 200 gives DebitBalance 200 and
            // CreditBalance 0.
            if (value.BalanceAmount < 0)
            {
                gridLine.CreditBalance = value.BalanceAmount * gr;
                gridLine.DebitBalance = 0;
            }
            else if (value.BalanceAmount > 0)
            {
                gridLine.DebitBalance = value.BalanceAmount;
                gridLine.CreditBalance = 0;
            }
            else if (value.BalanceAmount == 0 || value.RowType == RecSummaryPortetRowType.Default)
            {
                gridLine.DebitBalance = gridLine.CreditBalance = 0;
            }

            // Same splitting as for BalanceAmount, applied to the theoretical balance.
            if (value.TheoreticalBalance < 0)
            {
                gridLine.TheoreticalCreditBalance = value.TheoreticalBalance * gr;
                gridLine.TheoreticalDebitBalance = 0;
            }
            else if (value.TheoreticalBalance > 0)
            {
                gridLine.TheoreticalDebitBalance = value.TheoreticalBalance;
                gridLine.TheoreticalCreditBalance = 0;
            }
            else if (value.TheoreticalBalance == 0 || value.RowType == RecSummaryPortetRowType.Default)
            {
                gridLine.TheoreticalCreditBalance = gridLine.TheoreticalDebitBalance = 0;
            }

            return gridLine;
        }

        /// <summary>
        /// Used for ParentId in the grid row and is the link that the constructor sets.
        /// </summary>
        public RecSummaryPortletValueObject Parent { get; set; }

        public long Id { get; set; }
        public long? ParentId { get; set; }
        public string Name { get; set; }

        public Currency Currency { get; set; }
        public string TrxDate { get; set; }
        public string ValDate { get; set; }
        public string Description { get; set; }
        public string Comments { get; set; }
        public string Cheque { get; set; }
        public string IsReconcilied { get; set; }
        public DateTime? ReconciliationDate { get; set; }

        public decimal DebitAmount { get; set; }
        public decimal CreditAmount { get; set; }
        /// <summary>
        /// Signed value: positive becomes the debit balance, negative becomes the credit balance,
        /// and null gives zeros only for Default rows.
        /// </summary>
        public decimal? BalanceAmount { get; set; }
        public decimal? TheoreticalBalance { get; set; }
        public long? RealId { get; set; }
        public RecSummaryPortetRowType RowType { get; set; }
        public byte DecimalNumbers { get; set; }
        public string TypeCode { get; set; }
    }
}
