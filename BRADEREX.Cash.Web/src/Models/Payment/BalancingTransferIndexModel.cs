/*
 * Sets up the list screen for balancing transfers and its four predefined views. The index model
 * supplies the concrete participant, property, account and identifier types to the generic payment
 * transfer base. Each view is chosen by its ViewApplicability id. View 1 builds its own columns,
 * warning count and cash-flow detail. Views 2 to 4 reuse the shared batch and grouping views with
 * balancing-transfer types.
 */
using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using BRADEREX.Cash.BL.Data.Payment;
using BRADEREX.Cash.BL.Setup;
using BRADEREX.GeneralSetup.BL;
using MiroLin.BL;
using MiroLin.BL.Localization;
using MiroLin.Tech.BL.CalcFields;
using MiroLin.Tech.BL.EntityProjectionSettings;
using MiroLin.Tech.BL.Warnings;

namespace BRADEREX.Cash.Web.Models.Payment
{
    /// <summary>
    /// The entity's display name comes from the TreasuryTransfer resource, not from the class name.
    /// </summary>
    [DisplayResource(typeof(SR))]
    [DisplayEntityName(nameof(SR.TreasuryTransfer), typeof(SR))]
    public class BalancingTransferIndexModel : PaymentTransferBaseIndexModel<BalancingTransfer,
                                            BalancingTransferVM,
                                            BalancingTransferParticipants,
                                            BalancingTransferProperties,
                                            AccountBaseCompany,
                                            Account2Cash,
                                            BankAccountIdentifierC>
    {
        /// <summary>
        /// No extra setup here; filters and path suffix go straight to the payment transfer base.
        /// </summary>
        public BalancingTransferIndexModel(string entityPathSuffix, IReadOnlyCollection<EntityFilterParameter> contextDependentFilters) :
            base(entityPathSuffix, contextDependentFilters)
        {
        }
    }

    /// <summary>
    /// Id 1 selects this detail view with warnings.
    /// </summary>
    [ViewApplicability(Id = "1")]
    public class ViewBalancingTransferWithWarnings : BasePredefinedView<BalancingTransfer, EntityViewParameters>
    {
        public ViewBalancingTransferWithWarnings(string entityPathSuffix)
            : base(entityPathSuffix)
        {
        }

        /// <summary>
        /// The view code is a resource string shared from the tech library, not one specific to
        /// balancing transfers.
        /// </summary>
        protected override string Code => MiroLin.Tech.BL.SR.DetailViewWithWarnings;

        /// <summary>
        /// This type has to match the cast in FillView. If the base passed a config of any other
        /// type, that cast would throw InvalidCastException.
        /// </summary>
        protected override Type CalcFieldsConfigType => typeof(PaymentCalcFieldsConfig<BalancingTransfer>);

        protected override void FillView(EntityViewParameters parametersView, ICalcFieldsConfig calcFieldsConfig)
        {
            // A null parameters object fails here, before any column is added.
            if (parametersView == null) throw new ArgumentNullException(nameof(parametersView));

            // Columns appear in this order: number, date, debit and credit account codes,
            // description, amount, currency, then status fields.
            parametersView.AddColumn<BalancingTransfer, long>(entity => entity.GeneralInfo.TrnNumber);
            parametersView.AddColumn<BalancingTransfer, long>(entity => entity.Properties.TrnDate);
            parametersView.AddColumn<BalancingTransfer, long>(entity => entity.Participants.AccToDb.Master.Code);
            parametersView.AddColumn<BalancingTransfer, long>(entity => entity.Participants.AccToCr.Master.Code);
            parametersView.AddColumn<BalancingTransfer, long>(entity => entity.GeneralInfo.Description);
            parametersView.AddColumn<BalancingTransfer, long>(entity => entity.Properties.TrnAmount);
            parametersView.AddColumn<BalancingTransfer, long>(entity => entity.Properties.TrnCcy.Id);
            // Banking status and status notes are calculated fields, so they need the typed
            // payment config rather than plain entity paths.
            var paymentCalcFieldsConfig = (PaymentCalcFieldsConfig<BalancingTransfer>)calcFieldsConfig;
            parametersView.AddCalcColumn(paymentCalcFieldsConfig, c => c.BankingStatusLoc);
            parametersView.AddColumn<BalancingTransfer, long>(entity => entity.LifecycleStatus);
            parametersView.AddCalcColumn(paymentCalcFieldsConfig, c => c.StatusNotes);
            // Counts the EntityWarning ids for each transfer, so a row shows how many warnings it
            // has, not the warnings themselves.
            parametersView.AddColumn<EntityWarning, long>(e => e.Id, null, AggregateFunction.Count);
            // Adds cash flows as a detail collection under each transfer, after all the columns;
            // the 12L argument is passed to AddDetail as given.
            parametersView.AddDetail<BalancingTransfer, long>(entity => entity.CashFlows, 12L);
        }
    }

    /// <summary>
    /// Id 2 uses the shared batch view; only the entity, participants and properties types are
    /// supplied.
    /// </summary>
    [ViewApplicability(Id = "2")]
    public class ViewBalancingTransferForBatch : ViewPaymentTransferBaseForBatch<BalancingTransfer,
                                  BalancingTransferParticipants,
                                  BalancingTransferProperties>
    {
        public ViewBalancingTransferForBatch(string entityPathSuffix) : base(entityPathSuffix)
        {
        }
    }

    /// <summary>
    /// Id 3 groups by batch, so it also needs the account and identifier types.
    /// </summary>
    [ViewApplicability(Id = "3")]
    public class ViewBalancingTransferGroupedByBatch : ViewPaymentTransferBaseGroupedByBatch<BalancingTransfer,
                                  BalancingTransferParticipants,
                                  BalancingTransferProperties,
                                  AccountBaseCompany,
                                  Account2Cash,
                                  BankAccountIdentifierC>
    {
        public ViewBalancingTransferGroupedByBatch(string entityPathSuffix) : base(entityPathSuffix)
        {
        }
    }

    /// <summary>
    /// Id 4 groups by banking file with the same three types as the batch view.
    /// </summary>
    [ViewApplicability(Id = "4")]
    public class ViewBalancingTransferGroupedByBankingFile : ViewPaymentTransferBaseGroupedByBankingFile<BalancingTransfer,
                                  BalancingTransferParticipants,
                                  BalancingTransferProperties>
    {
        public ViewBalancingTransferGroupedByBankingFile(string entityPathSuffix) : base(entityPathSuffix)
        {
        }
    }
}
