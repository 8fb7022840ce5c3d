/*
 * Shows imported bank statements as a read-only grid. The columns are the source statement id, the
 * account with its currency, the opening and closing balances, and the creation time. Rows are
 * sorted by creation time in descending order. The constructor only forwards to the base, and this
 * class adds no quick filters.
 */
using System;
using System.Collections.Generic;
using BRADEREX.GeneralSetup.BL.BankArea;
using MiroLin.Tech.BL.EntityProjectionSettings;
using ALRIMEX.Web.Main.Models.ReadOnlyModel;

namespace BRADEREX.GeneralSetup.Web.Models.BankArea
{
    /// <summary>
    /// Grid of imported bank statements, newest first.
    /// </summary>
    public class BnkFileStatementIndexModel : BaseReadOnlyModel<BnkFileStatement, long>
    {
        /// <summary>
        /// Adds no setup of its own; both arguments are passed to the base unchanged.
        /// </summary>
        public BnkFileStatementIndexModel(string entityPathSuffix, IReadOnlyCollection<EntityFilterParameter> contextDependentFilters)
            : base(entityPathSuffix, contextDependentFilters)
        {
        }

        protected override void FillPredefinedSettingsView(EntityViewParameters parametersView)
        {
            // A null view throws ArgumentNullException before any column or sort is added.
            if (parametersView == null) throw new ArgumentNullException(nameof(parametersView));

            parametersView.AddColumn<BnkFileStatement, long>(entity => entity.SourceStatementId);
            // This is the same IBANAccountId that the entry grid reaches through each entry's
            // ParentStatement.
            parametersView.AddColumn<BnkFileStatement, long>(entity => entity.IBANAccountId);
            parametersView.AddColumn<BnkFileStatement, long>(entity => entity.AccountCurrency);
            // The opening and closing balances sit in adjacent columns, so the movement over the
            // statement can be read across one row.
            parametersView.AddColumn<BnkFileStatement, long>(entity => entity.OpeningBalanceAmount);
            parametersView.AddColumn<BnkFileStatement, long>(entity => entity.ClosingBalanceAmount);
            parametersView.AddColumn<BnkFileStatement, long>(entity => entity.CreationDateTime);
            // The sort uses the record's CreationDateTime, not any date from the statement itself,
            // so "newest" means most recently created.
            parametersView.AddSorting<BnkFileStatement, long>(entity => entity.CreationDateTime, MiroLin.BL.OrderDirection.Desc);
        }
    }
}
