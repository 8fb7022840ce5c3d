/*
 * Binds the generic long-term index model to the term borrowing types, including its view model
 * and fields config, so the borrowing index needs only a constructor.
 */
using System.Collections.Generic;
using MiroLin.Tech.BL.EntityProjectionSettings;
using RALRENEX.BL.Data.Transactions;
using RALRENEX.BL.Data.Transactions.Term;
using RALRENEX.BL.Data.Transactions.Term.Financing;
using RALRENEX.BL.Schedule.Term;

namespace RALRENEX.Web.Models.Transactions.Term
{
    /// <summary>
    /// The model used for <see cref="TermBorrowing"/> index.
    /// </summary>
    public class TermBorrowingIndexModel : LongTermTrnIndexModel<TermBorrowing, TermBorrowingVM, TermBorrowingSchedule,
        TermBorrowingTax, TermBorrowingFee, TermBorrowingPenalty, TermBorrowingSetup, TermBorrowingPayment,
        TermBorrowingFieldsConfig>
    {
        /// <summary>
        /// Passes the path suffix and the context filters through unchanged and always supplies
        /// true as the base's third argument.
        /// </summary>
        public TermBorrowingIndexModel(string entityPathSuffix,
            IReadOnlyCollection<EntityFilterParameter> contextDependentFilters)
            : base(entityPathSuffix, contextDependentFilters, true)
        {
        }
    }
}
