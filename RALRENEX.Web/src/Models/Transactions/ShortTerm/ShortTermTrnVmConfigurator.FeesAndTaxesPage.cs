/*
 * Configures the fees-and-taxes page of a short-term transaction view model by creating three
 * property groups (taxes, flat fees and penalties) and passing each to an ItemsTemplates helper
 * with a selector for the matching collection on the entity. The shared counter i goes in by
 * reference and rises after each call, so the groups receive consecutive values in that order.
 */
using Kendo.Mvc.UI;
using MiroLin.Web.ViewModelConfiguration.CardGenerationManagement;
using RALRENEX.BL;
using RALRENEX.BL.Data.Transactions;
using RALRENEX.BL.Data.Transactions.ShortTerm;
using RALRENEX.BL.Schedule;
using RALRENEX.Web.Models.Schedule;
using System.Linq.Expressions;


namespace RALRENEX.Web.Models.Transactions.ShortTerm
{
    public partial class ShortTermTrnVmConfigurator<TVM, TTrn, TTax, TFee, TPenalty, TSchedule, TSheduleModel> : BaseTransactionVmConfigurator<TVM> 
        where TVM : TTrn, IShortTermTransactionVM<TSheduleModel>, BRADEREX.Cash.Web.Models.CashFlowsGeneration.ICashFlowsGeneratorVM<TVM>
        where TTrn : ShortTermTransaction<TTrn, TSchedule, TTax, TFee, TPenalty>, new ()
        where TTax : TaxBase<TTrn>
        where TFee : FlatFeeBase<TTrn>
        where TPenalty : PenaltyBase<TTrn>
        where TSchedule : PaymentScheduleBase<TSchedule, TTrn>, new()
        where TSheduleModel: ShortTermScheduleModel
    {
        /// <summary>
        /// On return the caller's i has advanced by exactly three, which later page configuration
        /// continuing from it relies on.
        /// </summary>
        protected void ConfigureFeesAndTaxesPage(ref int i, PageGroup pageGroup, Page page)
        { 
            #region Taxes
            // The title is passed as a delegate rather than a fixed string.
            PropertyGroup taxesGroup = new PropertyGroup(() => SR.FeesAndTaxes, new ResponsiveGridLayoutBuilder(true, null, 1));

            ItemsTemplates.ConfigureTermTransactionTaxes(this, e => e.Entity.Taxes, taxesGroup, i++, pageGroup, page);
            #endregion

            #region Flat Fees
            // Unlike the other two groups, this title comes from the BL resource class, named
            // explicitly.
            PropertyGroup feesGroup = new PropertyGroup(() => RALRENEX.BL.SR.FlatFees, new ResponsiveGridLayoutBuilder(true, null, 1));
                        
            ItemsTemplates.ConfigureTransactionFees(this, e => e.Entity.Fees, feesGroup, i++, pageGroup, page);
            #endregion

            #region Penalties
            PropertyGroup penaltyGroup = new PropertyGroup(() => SR.Penalties, new ResponsiveGridLayoutBuilder(true, null, 1));

            ItemsTemplates.ConfigureTransactionPenalties(this, e => e.Entity.Penalties, penaltyGroup, i++, pageGroup, page);
            #endregion
        }
    }
}
