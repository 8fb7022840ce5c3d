/*
 * Defines the grid layout of global long-term schedule rows, shared by term borrowings and term
 * loans. The abstract generic class overrides FillView to register stored schedule columns,
 * calculated columns read from a fields config, and a fixed multi-key sort order. The two concrete
 * classes only bind the generic parameters to the borrowing or loan types and pass the path suffix
 * through, so both views get the same columns and sorting. FillView expects the config it receives
 * to be of the config type given as a generic parameter.
 */
using System;
using MiroLin.BL;
using MiroLin.Tech.BL.CalcFields;
using MiroLin.Tech.BL.EntityProjectionSettings;
using RALRENEX.BL.Data.Transactions;
using RALRENEX.BL.Schedule;
using RALRENEX.BL.Data.Transactions.Term;
using RALRENEX.BL.Schedule.Term;
using RALRENEX.BL.Data.Transactions.Term.Investment;
using RALRENEX.BL.Data.Transactions.Term.Financing;

namespace RALRENEX.Web.Models.Schedule
{
    #region ViewLongTermGlobalSchedule

    /// <summary>
    /// The constraints tie the schedule, transaction, setup, payment and config types to one
    /// family, so the config's calculated fields are built for the same schedule entity the columns
    /// read.
    /// </summary>
    public abstract class ViewLongTermGlobalSchedule<TSchedule, TTrn, TProperties, TPayment, TCalcFieldsConfig> : ViewGlobalSchedule<TSchedule, TTrn, TCalcFieldsConfig>
        where TSchedule : BaseLongTermSchedule<TSchedule, TTrn>, new()
        where TTrn : BaseTransactionDI, ITermTransaction<TTrn, TProperties, TPayment>, ITrnWithGlobalSchedule<TSchedule>, new()
        where TProperties : LongTermTransactionSetup<TTrn, TPayment>, new()
        where TPayment : TermTrnPayment<TTrn>
        where TCalcFieldsConfig : LongTermScheduleFieldsConfig<TSchedule, TTrn, TProperties, TPayment>, new()
    {
        #region Constructors

        protected ViewLongTermGlobalSchedule(string entityPathSuffix) : base(entityPathSuffix)
        {
        }

        #endregion

        #region Protected Veritual Methods

        protected override void FillView(EntityViewParameters parametersView, ICalcFieldsConfig calcFieldsConfig)
        {
            // The null check throws before any column is added, so a failed call leaves the view
            // unchanged.
            if (parametersView == null)
                throw new ArgumentNullException("parametersView");

            // A direct cast: a config of another type throws InvalidCastException here, while a
            // null config passes the cast and reaches the calculated-column calls as null.
            TCalcFieldsConfig conf = (TCalcFieldsConfig)calcFieldsConfig;

            // GlobalVersion is hidden from display but still serves as the first sort key below.
            parametersView.AddColumn<TSchedule, long>(entity => entity.GlobalVersion, hidden: true);
            parametersView.AddColumn<TSchedule, long>(entity => entity.TheorDate);
            parametersView.AddColumn<TSchedule, long>(entity => entity.MaturityDate);

            // Every calculated column is bound to the same conf instance.
            parametersView.AddCalcColumn<TCalcFieldsConfig>(conf, t => t.FormattedAWP);
            parametersView.AddCalcColumn<TCalcFieldsConfig>(conf, t => t.FormattedPrincipal);
            parametersView.AddCalcColumn<TCalcFieldsConfig>(conf, t => t.FormattedInitial);
            parametersView.AddCalcColumn<TCalcFieldsConfig>(conf, t => t.FormattedAmortization);
            parametersView.AddCalcColumn<TCalcFieldsConfig>(conf, t => t.FormattedInterest);
            parametersView.AddCalcColumn<TCalcFieldsConfig>(conf, t => t.FormattedFees);
            parametersView.AddCalcColumn<TCalcFieldsConfig>(conf, t => t.FormattedTaxes);
            parametersView.AddCalcColumn<TCalcFieldsConfig>(conf, t => t.FormattedMaturityAmount);
            parametersView.AddCalcColumn<TCalcFieldsConfig>(conf, t => t.AmortizationRateWithPrecision);
            parametersView.AddCalcColumn<TCalcFieldsConfig>(conf, t => t.InterestRateWithPrecision);

            // Currency is exposed through the Id of the referenced Ccy entity, not the reference
            // itself.
            parametersView.AddColumn<TSchedule, long>(entity => entity.Ccy.Id);
            parametersView.AddColumn<TSchedule, long>(entity => entity.IsInterest);
            parametersView.AddColumn<TSchedule, long>(entity => entity.DaysNumber);
            parametersView.AddColumn<TSchedule, long>(entity => entity.PaymentDate);

            parametersView.AddCalcColumn<TCalcFieldsConfig>(conf, t => t.ActualAmount);
            parametersView.AddCalcColumn<TCalcFieldsConfig>(conf, t => t.Discrepancy);

            // Rows sort by version, then date. Among rows with the same version and date, the
            // descending keys put a regulated-interest row first, then a carry-forward row.
            parametersView.AddSorting<TSchedule, long>(entity => entity.GlobalVersion, OrderDirection.Asc);
            parametersView.AddSorting<TSchedule, long>(entity => entity.TheorDate, OrderDirection.Asc);
            parametersView.AddSorting<TSchedule, long>(entity => entity.IsRegulatedInterest, OrderDirection.Desc);
            parametersView.AddSorting<TSchedule, long>(entity => entity.IsCarryForward, OrderDirection.Desc);
        }

        #endregion
    }

    #endregion

    #region ViewTermBorrowingGlobalSchedule

    [ViewApplicability(Id = "1")]
    public class ViewTermBorrowingGlobalSchedule : ViewLongTermGlobalSchedule<TermBorrowingSchedule, TermBorrowing, TermBorrowingSetup, TermBorrowingPayment, TermBorrowingScheduleFieldsConfig>
    {
        /// <summary>
        /// Only forwards the suffix and adds no columns, so this view uses the inherited layout
        /// unchanged.
        /// </summary>
        public ViewTermBorrowingGlobalSchedule(string entityPathSuffix) : base(entityPathSuffix)
        {
        }
    }

    #endregion

    #region ViewTermLoanGlobalSchedule

    [ViewApplicability(Id = "1")]
    public class ViewTermLoanGlobalSchedule : ViewLongTermGlobalSchedule<TermLoanSchedule, TermLoan, TermLoanSetup, TermLoanPayment, TermLoanScheduleFieldsConfig>
    {
        /// <summary>
        /// Same as the borrowing view, bound to the loan types.
        /// </summary>
        public ViewTermLoanGlobalSchedule(string entityPathSuffix) : base(entityPathSuffix)
        {
        }
    }

    #endregion
}
