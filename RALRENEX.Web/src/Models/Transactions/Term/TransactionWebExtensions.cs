/*
 * Converts TermLoan and TermBorrowing entities into the schedule and payment grid models used by
 * their view models, with one schedule and one payment converter per entity type and the same
 * logic in each pair. Every converter rejects null and resolves the global AutoMapper instance
 * from the IoC container. Each then copies rows in date order and calls Init on the result only
 * after all rows and flags are set.
 */
using AutoMapper;
using MiroLin.BL;
using RALRENEX.BL.Data.Transactions;
using RALRENEX.BL.Data.Transactions.Term;
using RALRENEX.BL.Data.Transactions.Term.Financing;
using RALRENEX.BL.Data.Transactions.Term.Investment;
using RALRENEX.BL.Schedule.Term;
using RALRENEX.Web.Models.Schedule;
using RALRENEX.Web.Models.Schedule.Payments;
using System;
using System.Linq;
using System.Web;

namespace RALRENEX.Web.Models.Transactions.Term
{
    public static class TransactionWebExtensions
    {
        #region TermLoan

        public static TermLoanScheduleModel ToScheduleModel(this TermLoan src)
        {
            // Null input throws ArgumentNullException, so callers never receive an empty model.
            if (src == null)
            {
                throw new ArgumentNullException(nameof(src));
            }

            // Seeds the model with the transaction amount, the prepaid flag from the maturity
            // dates and the end date before any rows are added.
            var dataSourceResult = new TermLoanScheduleModel(src.Properties.TrnAmount, src.Interests.MaturityDates.Prepaid, src.Properties.EndDate);

            var mapper = IocContainer.Get<IMapperHelper>().GlobalMapper;

            // Rows are added in ascending theoretical date order, whatever order the entity
            // collection holds.
            foreach (var item in src.Schedule.OrderBy(x => x.TheorDate))
            {
                dataSourceResult.Data.Add(mapper.Map<TermLoanSchedule, LongTermScheduleItem>(item));
            }

            // The schedule becomes read-only when the repository returns a next version of this
            // transaction or when participants were changed. Otherwise Editable keeps the model's
            // own default.
            if (IocContainer.Get<IDITransactionBaseRepository<TermLoan>>().GetNextVersion(src) != null || 
                src.IsChangeParticipants())
            {
                dataSourceResult.Editable = false;
            }

            // Init runs only once the rows and Editable are final.
            dataSourceResult.Init();

            return dataSourceResult;
        }

        public static TermLoanPaymentModel ToPaymentModel(this TermLoan src)
        {
            if (src == null)
            {
                throw new ArgumentNullException(nameof(src));
            }

            var dataSourceResult = new TermLoanPaymentModel();

            var mapper = IocContainer.Get<IMapperHelper>().GlobalMapper;

            foreach (var item in src.Setup.Payments.OrderBy(x => x.PayDate))
            {
                dataSourceResult.Data.Add(mapper.Map<TermLoanPayment, TermTrnPaymentItem>(item));
            }

            // An empty payment list still yields one row. For a loan with a given start date and
            // no payments, the grid gets a single row dated on that start date with amount 0.
            if (dataSourceResult.Data.Count == 0)
            {
                dataSourceResult.Data.Add(new TermTrnPaymentItem { PayDate = src.Properties.StartDate, Amount = 0 });
            }

            dataSourceResult.Init();

            return dataSourceResult;
        }

        #endregion TermLoan

        #region TermBorrowing

        /// <summary>
        /// Follows the same steps as the term loan schedule converter, but uses the term borrowing
        /// repository and mapping.
        /// </summary>
        public static TermBorrowingScheduleModel ToScheduleModel(this TermBorrowing src)
        {
            if (src == null)
            {
                throw new ArgumentNullException(nameof(src));
            }

            var dataSourceResult = new TermBorrowingScheduleModel(src.Properties.TrnAmount, src.Interests.MaturityDates.Prepaid, src.Properties.EndDate);

            var mapper = IocContainer.Get<IMapperHelper>().GlobalMapper;

            foreach (var item in src.Schedule.OrderBy(x => x.TheorDate))
            {
                dataSourceResult.Data.Add(mapper.Map<TermBorrowingSchedule, LongTermScheduleItem>(item));
            }

            if (IocContainer.Get<IDITransactionBaseRepository<TermBorrowing>>().GetNextVersion(src) != null ||
                src.IsChangeParticipants())
            {
                dataSourceResult.Editable = false;
            }

            dataSourceResult.Init();

            return dataSourceResult;
        }

        /// <summary>
        /// Mirrors the term loan payment converter, including the zero-amount row on the start date
        /// when there are no payments.
        /// </summary>
        public static TermBorrowingPaymentModel ToPaymentModel(this TermBorrowing src)
        {
            if (src == null)
            {
                throw new ArgumentNullException(nameof(src));
            }

            var dataSourceResult = new TermBorrowingPaymentModel();

            var mapper = IocContainer.Get<IMapperHelper>().GlobalMapper;

            foreach (var item in src.Setup.Payments.OrderBy(x => x.PayDate))
            {
                dataSourceResult.Data.Add(mapper.Map<TermBorrowingPayment, TermTrnPaymentItem>(item));
            }

            if (dataSourceResult.Data.Count == 0)
            {
                dataSourceResult.Data.Add(new TermTrnPaymentItem { PayDate = src.Properties.StartDate, Amount = 0 });
            }

            dataSourceResult.Init();

            return dataSourceResult;
        }

        #endregion TermBorrowing
    }
}
