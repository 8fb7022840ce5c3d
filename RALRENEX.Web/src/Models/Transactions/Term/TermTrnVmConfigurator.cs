using BRADEREX.Cash.Web.Models.CashFlowsGeneration;
using MiroLin.BL;
using RALRENEX.BL.Schedule;
using RALRENEX.BL.Data.Transactions;
using RALRENEX.BL.Data.Transactions.Term;
using RALRENEX.Web.Models.Schedule;
using RALRENEX.Web.Models.Schedule.Payments;
using System;
using System.Web;
using BRADEREX.Cash.BL.Modularity;
using BRADEREX.GeneralSetup.Web.Models.ViewModelConfiguration;
using MiroLin.Web.ViewModelConfiguration.CardGenerationManagement;
using MiroLin.Web.ViewModelConfiguration.ViewModelManagement.ConventionalAttributePropertyDescriptors;
using MiroLin.Web.ViewModelConfiguration.ViewModelManagement.MSDataAnnotationsPropertyDescriptors;

namespace RALRENEX.Web.Models.Transactions.Term {
    /// <summary>
    /// Configures view models for term transactions. The view model type must derive from the
    /// transaction type itself, so the view model can be handled directly as the transaction
    /// entity.
    /// </summary>
    public partial class TermTrnVmConfigurator<TVM, TTrn, TSchedule, TTax, TFee, TPenalty, TProperties, TPayment, TScheduleModel, 
        TPaymentModel> : BaseTransactionVmConfigurator<TVM>
        where TVM : TTrn, ITermTransactionVM<TScheduleModel, TPaymentModel>, ICashFlowsGeneratorVM<TVM>
        where TTrn : TermTransaction<TTrn, TSchedule, TTax, TFee, TPenalty, TProperties, TPayment>, new()
        where TSchedule : PaymentScheduleBase<TSchedule, TTrn>, new()
        where TTax : TaxBase<TTrn>
        where TFee : FlatFeeBase<TTrn>
        where TPenalty : PenaltyBase<TTrn>
        where TProperties : LongTermTransactionSetup<TTrn, TPayment>, new()
        where TPayment : TermTrnPayment<TTrn>
        where TScheduleModel : LongTermScheduleModel
        where TPaymentModel : TermTrnPaymentModel {

        /// <summary>
        /// Captions each record with its transaction number, read from the entity's general info.
        /// Lookup and conversion of the passed object are left to the base helper.
        /// </summary>
        public override String GetCaptionId(Object entity) {
            return base.GetCaptionIdFromEntity(x => x.Entity.GeneralInfo.TrnNumber, entity);
        }

        /// <summary>The characteristics page: the deal's amount in its currency with its direction (the page's properties and setup
        /// are placed by the card's own layout).</summary>
        protected void ConfigureCharacteristicsPage(ref int i, PageGroup pageGroup, Page page, ICashDirectionConverter converter) =>
            BRADEREX.GeneralSetup.Web.Models.ViewModelConfiguration.PropertyTemplates.ConfigureCurrencyAmount<TVM, long>(this, i++, e => e.Entity.Properties.TrnAmount, e => e.Entity.Properties.TrnCcy, null, converter, 1, null, pageGroup, page);

        /// <summary>The interests page: the deal's interests.</summary>
        protected void ConfigureInterestsPage(ref int i, PageGroup pageGroup, Page page) =>
            Define(e => e.Entity.Interests).SetPropertyOrder(i++).SetPageToGroup(pageGroup, page);

        /// <summary>The regulated interests page: the regulated interests and their amount in its currency with its direction.</summary>
        protected void ConfigureRegulatedInterestsPage(ref int i, PageGroup pageGroup, Page page, ICashDirectionConverter converter)
        {
            Define(e => e.Entity.RegulatedInterests).SetPropertyOrder(i++).SetPageToGroup(pageGroup, page);
            BRADEREX.GeneralSetup.Web.Models.ViewModelConfiguration.PropertyTemplates.ConfigureCurrencyAmount<TVM, long>(this, i++, e => e.Entity.RegulatedInterests.Amount, e => e.Entity.RegulatedInterests.Ccy, null, converter, 1, null, pageGroup, page);
        }

        /// <summary>The settle page: the accounts the deal's flows are settled on.</summary>
        protected void ConfigureSettlePage(ref int i, PageGroup pageGroup, Page page) =>
            Define(e => e.Entity.Accounts).SetPropertyOrder(i++).SetPageToGroup(pageGroup, page);

        /// <summary>The schedule page: the schedule and payment grids (as the short-term card's), the recalculation flag hidden.</summary>
        protected void ConfigureSchedulePage(PageGroup pageGroup, Page page)
        {
            Define(e => e.Entity.ScheduleModel).SetPageToGroup(pageGroup, page).SetCustomDataType("PaymentSchedule");
            Define(e => e.Entity.PaymentModel).SetPageToGroup(pageGroup, page).SetCustomDataType("PaymentSchedule");
            Define(e => e.Entity.RecalculateSchedule).SetHiddenInput();
        }

        /// <summary>The audit stamps, the generated cash flows and the stored schedules are not card fields.</summary>
        protected void ConfigurePropertiesToSkip()
        {
            SkipBaseAuditProperties();
            Define(e => e.Entity.CashFlows).SetToSkip();
            Define(e => e.Entity.Schedule).SetToSkip();
            Define(e => e.Entity.GlobalSchedule).SetToSkip();
        }
    }
}
