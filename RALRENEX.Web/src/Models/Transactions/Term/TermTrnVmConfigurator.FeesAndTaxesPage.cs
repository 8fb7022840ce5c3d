using BRADEREX.Cash.Web.Models.CashFlowsGeneration;
using NHibernate.Criterion;
using MiroLin.BL;
using MiroLin.Web.ViewModelConfiguration.CardGenerationManagement;
using RALRENEX.BL;
using RALRENEX.BL.Data.Transactions;
using RALRENEX.BL.Data.Transactions.Term;
using RALRENEX.BL.Schedule;
using RALRENEX.Web.Models.Schedule;
using RALRENEX.Web.Models.Schedule.Payments;

namespace RALRENEX.Web.Models.Transactions.Term
{
    /// <summary>
    /// Represents a class that provides functionallity for the definition of the ORMs that are used for long-term Transaction management
    /// </summary>
    /// <typeparam name="TVM">The type of the entity whose ORM we are defining</typeparam>
    /// <typeparam name="TTrn">The type of the long-term Transaction</typeparam>
    /// <typeparam name="TSchedule">The type of the Schedule for the long-term Transaction</typeparam>
    /// <typeparam name="TTax">The type of the Taxes for the long-term Transaction</typeparam>
    /// <typeparam name="TFee">The type of the Fees for the long-term Transaction</typeparam>
    /// <typeparam name="TPenalty">The type of the Penalties for the long-term Transaction</typeparam>
    /// <typeparam name="TProperties">The type of the Setup for the long-term Transaction</typeparam>
    /// <typeparam name="TPayment">The type of the Payments for the long-term Transaction</typeparam>
    /// <typeparam name="TScheduleModel">The type of the Schedule's ViewModel</typeparam>
    /// <typeparam name="TPaymentModel">The type of the Payment's ViewModel</typeparam>
    public partial class TermTrnVmConfigurator<TVM, TTrn, TSchedule, TTax, TFee, TPenalty, TProperties, TPayment, TScheduleModel, TPaymentModel> : BaseTransactionVmConfigurator<TVM>
        where TVM : TTrn, ITermTransactionVM<TScheduleModel, TPaymentModel>, ICashFlowsGeneratorVM<TVM>
        where TTrn : TermTransaction<TTrn, TSchedule, TTax, TFee, TPenalty, TProperties, TPayment>, new()
        where TSchedule : PaymentScheduleBase<TSchedule, TTrn>, new()
        where TTax : TaxBase<TTrn>
        where TFee : FlatFeeBase<TTrn>
        where TPenalty : PenaltyBase<TTrn>
        where TProperties : LongTermTransactionSetup<TTrn, TPayment>, new()
        where TPayment : TermTrnPayment<TTrn>
        where TScheduleModel : LongTermScheduleModel
        where TPaymentModel : TermTrnPaymentModel
    {
        /// <summary>
        /// configure the Fees and Taxes page
        /// </summary>
        /// <param name="i">the index of the defined page</param>
        /// <param name="pageGroup">the group of the defined page</param>
        /// <param name="page">the page that we defined</param>
        protected void ConfigureFeesAndTaxesPage(ref int i, PageGroup pageGroup, Page page)
        {
            // The three sections share one counter: each call takes the current value of i and
            // then advances it, so the page's sections get consecutive indexes. Because i is
            // passed by ref, the caller's next page or section continues after the last index used
            // here.
            var taxesPropertiesGroup = new PropertyGroup(() => SR.FeesAndTaxes, new ResponsiveGridLayoutBuilder(true), string.Empty, true, true, null);
            // The configuration order sets the display order: taxes first, then flat fees, then
            // penalties. Reordering these calls also changes the index each section receives.
            ItemsTemplates.ConfigureTermTransactionTaxes(this, e => e.Entity.Taxes, taxesPropertiesGroup, i++, pageGroup, page);

            // The title comes from RALRENEX.BL.SR, while the other two sections take it from SR, so the
            // three titles can come from different resource sets.
            var feesPropertiesGroup = new PropertyGroup(() => RALRENEX.BL.SR.FlatFees, new ResponsiveGridLayoutBuilder(true), string.Empty, true, true, null);
            ItemsTemplates.ConfigureTransactionFees(this, e => e.Entity.Fees, feesPropertiesGroup, i++, pageGroup, page);

            // Only this section passes checkRightsField "PNLTYG_ID". That ties its display to the
            // matching access right, so users without it see taxes and flat fees but no penalties.
            var penaltiesGroup = new PropertyGroup(() => SR.Penalties, new ResponsiveGridLayoutBuilder(true), string.Empty, true, true, null);
            ItemsTemplates.ConfigureTransactionPenalties(this, e => e.Entity.Penalties, penaltiesGroup, i++, pageGroup, page);
        }
    }
}
