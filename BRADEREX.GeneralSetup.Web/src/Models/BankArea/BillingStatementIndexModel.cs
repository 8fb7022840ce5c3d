/*
 * Sets up the default view of a read-only billing statement grid. The base model is built from a
 * path suffix and context filters. Its FillPredefinedSettingsView override then adds seven
 * columns, a detail link to each statement's service rows, and two ascending sort keys, with
 * creation time applied before identification.
 */
#region

using Kendo.Mvc.UI;
using Kendo.Mvc.UI.Fluent;
using System;
using System.Collections.Generic;
using System.Web.Mvc;
using BRADEREX.GeneralSetup.BL.BankArea;
using MiroLin.Tech.BL.EntityProjectionSettings;
using ALRIMEX.Web.Main.Localization;
using ALRIMEX.Web.Main.Models.ReadOnlyModel;
#endregion

namespace BRADEREX.GeneralSetup.Web.Models.BankArea
{
    /// <summary>
    /// Read-only grid of billing statements, keyed by long.
    /// </summary>
    public class BillingStatementIndexModel :
        BaseReadOnlyModel<BillingStatement, long>
    {
        #region Constructor(s)

        /// <summary>
        /// Passes both arguments unchanged to the base model; this class stores nothing itself.
        /// </summary>
        public BillingStatementIndexModel(string entityPathSuffix, IReadOnlyCollection<EntityFilterParameter> contextDependentFilters)
            : base(entityPathSuffix, contextDependentFilters)
        {
        }

        #endregion

        #region Methods

        /// <summary>
        /// Fills the given view parameters in place. A null argument is rejected before any column,
        /// detail or sort is added.
        /// </summary>
        protected override void FillPredefinedSettingsView(EntityViewParameters parametersView)
        {
            if (parametersView == null)
                throw new ArgumentNullException(nameof(parametersView));

            // The type arguments give the entity and key types, so long is the statement key and
            // not the column's value type; the lambda picks the member to show.
            parametersView.AddColumn<BillingStatement, long>(
                entity => entity.StatementIdentification);
            // Reads the file store name through three references: statement to group, group to
            // file, and file to store.
            parametersView.AddColumn<BillingStatement, long>(
                entity => entity.ParentStatementGroup.ParentFile.FileStore.Name);
            parametersView.AddColumn<BillingStatement, long>(
                entity => entity.StatementStartDate);
            parametersView.AddColumn<BillingStatement, long>(
                entity => entity.StatementEndDate);
            parametersView.AddColumn<BillingStatement, long>(
                entity => entity.CreationDateTime);
            parametersView.AddColumn<BillingStatement, long>(
                entity => entity.StatementCashAccountName);
            parametersView.AddColumn<BillingStatement, long>(
                entity => entity.StatementAccountServicerIdent);

            // Links each statement to its BillingStatementService rows through the service's
            // BillingStatement reference; the first lambda argument is not used.
            parametersView.AddDetailMember<BillingStatement, long, BillingStatementService, long>(
                (_, detailEntity) => detailEntity.BillingStatement, default);

            // Primary sort key: the oldest creation time comes first.
            parametersView.AddSorting<BillingStatement, long>(
                entity => entity.CreationDateTime,
                MiroLin.BL.OrderDirection.Asc);
            // Second sort key after creation time; keep it second so statements with the same
            // creation time fall in identification order.
            parametersView.AddSorting<BillingStatement, long>(
                entity => entity.StatementIdentification,
                MiroLin.BL.OrderDirection.Asc);
        }

        #endregion
    }
}
