/*
 * Defines the read-only index view of billing statement service records. The constructor passes
 * the path suffix and context filters to the base model, and the FillPredefinedSettingsView
 * override supplies the predefined columns and the default sort order.
 */
#region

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
    public class BillingStatementServiceIndexModel :
        BaseReadOnlyModel<BillingStatementService, long>
    {
        #region Constructor(s)

        /// <summary>
        /// Both arguments go straight to the base constructor; this class stores nothing of its
        /// own.
        /// </summary>
        public BillingStatementServiceIndexModel(string entityPathSuffix, IReadOnlyCollection<EntityFilterParameter> contextDependentFilters)
            : base(entityPathSuffix, contextDependentFilters)
        {
        }

        #endregion

        #region Methods

        /// <summary>
        /// Rejects a null settings object before adding anything, so no partial configuration is
        /// applied.
        /// </summary>
        protected override void FillPredefinedSettingsView(EntityViewParameters parametersView)
        {
            if (parametersView == null)
                throw new ArgumentNullException(nameof(parametersView));

            // Columns are added in this order: service bank, creation time, service type, unit
            // price amount, unit price currency, then original charged price amount.
            parametersView.AddColumn<BillingStatementService, long>(
                entity => entity.ServiceBankId);
            parametersView.AddColumn<BillingStatementService, long>(
                entity => entity.CreationDateTime);
            parametersView.AddColumn<BillingStatementService, long>(
                entity => entity.ServiceType);
            parametersView.AddColumn<BillingStatementService, long>(
                entity => entity.ServiceUnitPriceAmount);
            parametersView.AddColumn<BillingStatementService, long>(
                entity => entity.ServiceUnitPriceCurrency);

            parametersView.AddColumn<BillingStatementService, long>(
                entity => entity.ServiceOriginalChrgPriceAmnt);

            // Creation time is added as a sort key first and service type second, both ascending,
            // so the creation time ordering is registered ahead of the service type ordering.
            parametersView.AddSorting<BillingStatementService, long>(
                entity => entity.CreationDateTime,
                MiroLin.BL.OrderDirection.Asc);
            parametersView.AddSorting<BillingStatementService, long>(
                entity => entity.ServiceType,
                MiroLin.BL.OrderDirection.Asc);
        }

        #endregion
    }
}
