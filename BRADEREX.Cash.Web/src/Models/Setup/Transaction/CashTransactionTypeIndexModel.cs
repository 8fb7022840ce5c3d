/*
 * Builds the read-only list model for cash transaction types. The constructor passes the path
 * suffix and context-dependent filters to the base model unchanged, and the override below fills
 * the default view's columns and sort order.
 */
using System;
using System.Collections.Generic;
using BRADEREX.Cash.BL;
using MiroLin.Tech.BL.Comments;
using MiroLin.BL;
using MiroLin.Tech.BL.EntityProjectionSettings;
using MiroLin.Tech.BL.Users;
using ALRIMEX.Web.Main.Models.ReadOnlyModel;
using BRADEREX.Cash.BL.Setup.Transaction;

namespace BRADEREX.Cash.Web.Models.Setup.Transaction
{
    public class CashTransactionTypeIndexModel : BaseReadOnlyModel<CashTransactionType, Int32>
    {
        public CashTransactionTypeIndexModel(String entityPathSuffix, IReadOnlyCollection<EntityFilterParameter> contextDependentFilters) :
            base(entityPathSuffix, contextDependentFilters)
        {
        }

        /// <summary>
        /// Default list view: code, description, category and a comment count, sorted by code.
        /// </summary>
        protected override void FillPredefinedSettingsView(EntityViewParameters parametersView)
        {
            // A null view is rejected before any column is added, so the view is never left partly
            // filled.
            if (parametersView == null)
            {
                throw new ArgumentNullException("parametersView");
            }

            parametersView.AddColumn<CashTransactionType, Int32>(entity => entity.Code);
            parametersView.AddColumn<CashTransactionType, Int32>(entity => entity.Description);
            parametersView.AddColumn<CashTransactionType, Int32>(entity => entity.Category);
            // Unlike the other columns, this one is typed on EntityComment with an Int64 key, and
            // it counts those ids instead of showing a value.
            parametersView.AddColumn<EntityComment, Int64>(entity => entity.Id, aggregateFunction: AggregateFunction.Count);
            parametersView.AddSorting<CashTransactionType, Int32>(entity => entity.Code);
        }
    }
}
