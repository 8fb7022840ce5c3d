/*
 * Configures the AutoMapper mappings between straight loans and their view model. The generic
 * short-term base constructor runs first, and this constructor then adds one rule to the
 * entity-to-view-model map.
 */
using AutoMapper;
using RALRENEX.BL.Data.Transactions.ShortTerm;
using RALRENEX.BL.Data.Transactions.ShortTerm.Financing;
using RALRENEX.BL.Data.Transactions.ShortTerm.Investment;
using RALRENEX.BL.Schedule.ShortTerm;
using RALRENEX.Web.Models.Schedule;
using BRADEREX.Cash.BL.Data.Transaction;

namespace RALRENEX.Web.Models.Transactions.ShortTerm
{
    public class StraightLoanVMProfile : ShortTermVMProfile<
        StraightLoan, StraightLoanVM, StraightLoanTax, StraightLoanFee, StraightLoanPenalty,
        StraightLoanSchedule, StraightLoanScheduleModel, StraightLoanFileStore>
    {
        public StraightLoanVMProfile(): base()
        {
            // When StraightLoanVM.Initialize maps an entity, ScheduleModel is built by calling
            // ToScheduleModel on that source entity.
            MapEntitytoVM.ForMember(dest => dest.ScheduleModel, opts =>
             {
                 opts.MapFrom(src => src.ToScheduleModel());
             });
        }
    }
}
