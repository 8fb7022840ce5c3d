/*
 * Shows imported bank statement entries as a read-only grid. Each row carries its own dates,
 * amount, currency, credit indicator and transaction code, plus the account of the statement it
 * belongs to. The constructor only forwards to the base, and the single override adds seven
 * columns and one sort. The columns are written over BnkFileStatementEntry while the model's
 * entity type is BnkFileStatementEntryVM.
 */
using System;
using System.Collections.Generic;
using BRADEREX.GeneralSetup.BL.BankArea;
using MiroLin.Tech.BL.EntityProjectionSettings;
using ALRIMEX.Web.Main.Models.ReadOnlyModel;

namespace BRADEREX.GeneralSetup.Web.Models.BankArea
{
    /// <summary>
    /// Grid of imported bank statement entries, in booking order.
    /// </summary>
    public class BnkFileStatementEntryIndexModel : BaseReadOnlyModel<BnkFileStatementEntryVM, long>
    {
        /// <summary>
        /// Adds no setup of its own; both arguments are passed to the base unchanged.
        /// </summary>
        public BnkFileStatementEntryIndexModel(string entityPathSuffix, IReadOnlyCollection<EntityFilterParameter> contextDependentFilters)
            : base(entityPathSuffix, contextDependentFilters)
        {
        }

        protected override void FillPredefinedSettingsView(EntityViewParameters parametersView)
        {
            // A null view throws ArgumentNullException before any column or sort is added.
            if (parametersView == null) throw new ArgumentNullException(nameof(parametersView));

            // The account is read through ParentStatement, so every entry of one statement shows
            // the same IBANAccountId.
            parametersView.AddColumn<BnkFileStatementEntry, long>(entity => entity.ParentStatement.IBANAccountId);
            parametersView.AddColumn<BnkFileStatementEntry, long>(entity => entity.BookingDateTime);
            parametersView.AddColumn<BnkFileStatementEntry, long>(entity => entity.ValueDateTime);
            parametersView.AddColumn<BnkFileStatementEntry, long>(entity => entity.Amount);
            parametersView.AddColumn<BnkFileStatementEntry, long>(entity => entity.Currency);
            // CreditIndicator is listed apart from Amount; the Amount column shows the value as
            // stored, and this column tells credit from debit.
            parametersView.AddColumn<BnkFileStatementEntry, long>(entity => entity.CreditIndicator);
            parametersView.AddColumn<BnkFileStatementEntry, long>(entity => entity.BankTransactionCode);
            // No direction is passed, so the order depends on AddSorting's default. The statement
            // grid, by contrast, passes Desc explicitly.
            parametersView.AddSorting<BnkFileStatementEntry, long>(entity => entity.BookingDateTime);
        }
    }
}
