/*
 * Configures AutoMapper for term borrowings. It reuses the generic long-term mapping from the base
 * profile and adds two members to the entity-to-view-model map, so that the schedule and payment
 * models are built by calling ToScheduleModel and ToPaymentModel on the source entity.
 */
using AutoMapper;
using RALRENEX.BL.Data.Transactions;
using RALRENEX.BL.Data.Transactions.Term.Financing;
using RALRENEX.BL.Schedule.Term;
using RALRENEX.Web.Models.Schedule;
using RALRENEX.Web.Models.Schedule.Payments;

namespace RALRENEX.Web.Models.Transactions.Term
{
    public class TermBorrowingVMProfile : LongTermVMProfile<TermBorrowing, TermBorrowingVM, TermBorrowingSchedule, TermBorrowingTax, TermBorrowingFee,
        TermBorrowingPenalty, TermBorrowingSetup, TermBorrowingPayment, TermBorrowingScheduleModel, TermBorrowingPaymentModel, TermBorrowingFileStore>
    {

        public TermBorrowingVMProfile()
        {
            // MapEntitytoVM is inherited from the base profile, and these calls extend that map.
            MapEntitytoVM.ForMember(dest => dest.ScheduleModel, opts => opts.MapFrom(src => src.ToScheduleModel()));
            MapEntitytoVM.ForMember(dest => dest.PaymentModel, opts => opts.MapFrom(src => src.ToPaymentModel()));
        }
    }
}
