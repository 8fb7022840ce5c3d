/*
 * Shows the details of imported bank statement entries as a read-only grid with five columns. The
 * columns are the end-to-end id, the transaction id, the debtor name, the instructed amount and
 * its currency. The constructor only forwards to the base, and this class adds no quick filters
 * and no sorting.
 */
using System;
using System.Collections.Generic;
using BRADEREX.GeneralSetup.BL.BankArea;
using MiroLin.Tech.BL.EntityProjectionSettings;
using ALRIMEX.Web.Main.Models.ReadOnlyModel;

namespace BRADEREX.GeneralSetup.Web.Models.BankArea
{
    /// <summary>
    /// Grid of the details of imported bank statement entries.
    /// </summary>
    public class BnkFileStatementEntryDetailIndexModel : BaseReadOnlyModel<BnkFileStatementEntryDetails, long>
    {
        /// <summary>
        /// Adds no setup of its own; both arguments are passed to the base unchanged.
        /// </summary>
        public BnkFileStatementEntryDetailIndexModel(string entityPathSuffix, IReadOnlyCollection<EntityFilterParameter> contextDependentFilters)
            : base(entityPathSuffix, contextDependentFilters)
        {
        }

        protected override void FillPredefinedSettingsView(EntityViewParameters parametersView)
        {
            // A null view throws ArgumentNullException before any column is added.
            if (parametersView == null) throw new ArgumentNullException(nameof(parametersView));

            parametersView.AddColumn<BnkFileStatementEntryDetails, long>(entity => entity.EndToEndId);
            parametersView.AddColumn<BnkFileStatementEntryDetails, long>(entity => entity.TransactionId);
            parametersView.AddColumn<BnkFileStatementEntryDetails, long>(entity => entity.DebtorName);
            // The instructed amount and its currency are separate columns, so a user who hides one
            // sees an amount without its currency.
            parametersView.AddColumn<BnkFileStatementEntryDetails, long>(entity => entity.InstructedAmount);
            parametersView.AddColumn<BnkFileStatementEntryDetails, long>(entity => entity.InstructedAmountCurrency);
        }
    }
}
