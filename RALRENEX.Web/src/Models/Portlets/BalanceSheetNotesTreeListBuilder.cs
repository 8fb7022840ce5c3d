/*
 * Builds the column setup for a tree list of balance sheet notes. It pairs each
 * BalanceSheetNotesModel property with the BalanceSheetNotesDto properties it draws on, and lets
 * callers hide chosen columns by code. InitDependencyMap supplies those pairs as expression trees
 * rather than compiled delegates. HideCollumns then sets the IsHiden flag on entries of the
 * inherited _columns list. Because it can only hide columns already in _columns, it must run after
 * that list is filled.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web.Mvc;
using RALRENEX.BL.Data.Portlets.BalanceSheetNotes;
using RALRENEX.Web.Controllers;
using ALRIMEX.Web.Main.Models;
using ALRIMEX.Web.Main.Models.CustomCellTemplates;
using Kendo.Mvc.UI;

namespace RALRENEX.Web.Models.Portlets
{
    /// <summary>
    /// The generic arguments fix the row model and the DTO type that every expression in the map is
    /// typed against.
    /// </summary>
    public class BalanceSheetNotesTreeListBuilder : BaseCustoBalanceSheetNotesTreeListCellIndexModel<BalanceSheetNotesModel, BalanceSheetNotesDto>
    {
        /// <summary>
        /// Each key is a model property and its value is an array of DTO properties. Every entry
        /// here maps a property to the DTO property of the same name through a one-element array,
        /// for example t =&gt; t.RateValue on the model to t =&gt; t.RateValue on the DTO. The
        /// array form lets one model column depend on several DTO fields.
        /// </summary>
        protected override Dictionary<System.Linq.Expressions.Expression<Func<BalanceSheetNotesModel, object>>, System.Linq.Expressions.Expression<Func<BalanceSheetNotesDto, object>>[]> InitDependencyMap()
        {
            // Expression keys compare by reference, since Expression does not override Equals, so
            // listing the same model property twice would not throw on add and both entries would
            // be kept. Any value-type property is boxed to object through a Convert node inside
            // its lambda.
            return new Dictionary<System.Linq.Expressions.Expression<Func<BalanceSheetNotesModel, object>>, System.Linq.Expressions.Expression<Func<BalanceSheetNotesDto, object>>[]>
            {
                { t => t.Id, new System.Linq.Expressions.Expression<Func<BalanceSheetNotesDto, object>>[] { t => t.Id } },
                { t => t.ParentId, new System.Linq.Expressions.Expression<Func<BalanceSheetNotesDto, object>>[]{ t => t.ParentId }},
                { t => t.Name, new System.Linq.Expressions.Expression<Func<BalanceSheetNotesDto, object>>[]{ t => t.Name }},
                { t => t.Company, new System.Linq.Expressions.Expression<Func<BalanceSheetNotesDto, object>>[]{ t => t.Company }},
                { t => t.Counterparty, new System.Linq.Expressions.Expression<Func<BalanceSheetNotesDto, object>>[]{ t => t.Counterparty }},
                { t => t.IntermediaryCode, new System.Linq.Expressions.Expression<Func<BalanceSheetNotesDto, object>>[] { t => t.IntermediaryCode } },
                { t => t.FolderCode, new System.Linq.Expressions.Expression<Func<BalanceSheetNotesDto, object>>[]{ t => t.FolderCode }},
                { t => t.PortfolioCode, new System.Linq.Expressions.Expression<Func<BalanceSheetNotesDto, object>>[]{ t => t.PortfolioCode }},
                { t => t.TrxCode, new System.Linq.Expressions.Expression<Func<BalanceSheetNotesDto, object>>[]{ t => t.TrxCode }},
                { t => t.TrxNumber, new System.Linq.Expressions.Expression<Func<BalanceSheetNotesDto, object>>[]{ t => t.TrxNumber }},
                { t => t.Description, new System.Linq.Expressions.Expression<Func<BalanceSheetNotesDto, object>>[]{ t => t.Description }},
                { t => t.RateType, new System.Linq.Expressions.Expression<Func<BalanceSheetNotesDto, object>>[]{ t => t.RateType }},
                { t => t.RateValue, new System.Linq.Expressions.Expression<Func<BalanceSheetNotesDto, object>>[]{ t => t.RateValue }},
                { t => t.Margin, new System.Linq.Expressions.Expression<Func<BalanceSheetNotesDto, object>>[]{ t => t.Margin }},
                { t => t.StartDate, new System.Linq.Expressions.Expression<Func<BalanceSheetNotesDto, object>>[]{ t => t.StartDate }},
                { t => t.Periodicity, new System.Linq.Expressions.Expression<Func<BalanceSheetNotesDto, object>>[]{ t => t.Periodicity }},
                { t => t.EndDate, new System.Linq.Expressions.Expression<Func<BalanceSheetNotesDto, object>>[]{ t => t.EndDate }},
                { t => t.TrxCurrency, new System.Linq.Expressions.Expression<Func<BalanceSheetNotesDto, object>>[]{ t => t.TrxCurrency }},
                { t => t.TrxAmount, new System.Linq.Expressions.Expression<Func<BalanceSheetNotesDto, object>>[]{ t => t.TrxAmount }},
                { t => t.OPAmount, new System.Linq.Expressions.Expression<Func<BalanceSheetNotesDto, object>>[]{ t => t.OPAmount }},
                { t => t.Period1, new System.Linq.Expressions.Expression<Func<BalanceSheetNotesDto, object>>[]{ t => t.Period1 }},
                { t => t.Period2, new System.Linq.Expressions.Expression<Func<BalanceSheetNotesDto, object>>[]{ t => t.Period2 }},
                { t => t.Period3, new System.Linq.Expressions.Expression<Func<BalanceSheetNotesDto, object>>[]{ t => t.Period3 }},
                { t => t.Period4, new System.Linq.Expressions.Expression<Func<BalanceSheetNotesDto, object>>[]{ t => t.Period4 }},
                { t => t.Period5, new System.Linq.Expressions.Expression<Func<BalanceSheetNotesDto, object>>[]{ t => t.Period5 }},
                { t => t.Period6, new System.Linq.Expressions.Expression<Func<BalanceSheetNotesDto, object>>[]{ t => t.Period6 }},
                { t => t.Period7, new System.Linq.Expressions.Expression<Func<BalanceSheetNotesDto, object>>[]{ t => t.Period7 }},
                { t => t.Period8, new System.Linq.Expressions.Expression<Func<BalanceSheetNotesDto, object>>[]{ t => t.Period8 }},
                { t => t.Period9, new System.Linq.Expressions.Expression<Func<BalanceSheetNotesDto, object>>[]{ t => t.Period9 }},
                { t => t.Period10, new System.Linq.Expressions.Expression<Func<BalanceSheetNotesDto, object>>[]{ t => t.Period10 }},
                { t => t.Period11, new System.Linq.Expressions.Expression<Func<BalanceSheetNotesDto, object>>[]{ t => t.Period11 }},
                { t => t.Period12, new System.Linq.Expressions.Expression<Func<BalanceSheetNotesDto, object>>[]{ t => t.Period12 }},
                { t => t.AfterPeriods, new System.Linq.Expressions.Expression<Func<BalanceSheetNotesDto, object>>[]{ t => t.AfterPeriods }},
            };
        }

        /// <summary>
        /// Codes may come in any order. An empty list changes nothing, and a repeated code just
        /// sets the same flag again.
        /// </summary>
        public void HideCollumns(IList<string> codesToHide)
        {
            // Null is rejected up front, so the loop never fails part way with a
            // NullReferenceException.
            if (codesToHide == null)
                throw new ArgumentNullException(nameof(codesToHide));

            // First throws InvalidOperationException when no column has the code, and columns
            // hidden earlier in the loop stay hidden. If several columns share a code, only the
            // first one found is hidden. Codes match by exact, case-sensitive string equality.
            foreach (var code in codesToHide)
                _columns.First(x => x.Code == code).IsHiden = true;
        }
    }
}
