/*
 * Maps a balancing transfer entity to and from its view model by extending the mappings supplied
 * by the base profile, and checks the view model before it is accepted. When mapping to the view
 * model, ToChartModel resolves an intercompany chart repository and looks up the chart that links
 * the owners of the debit and credit accounts. When mapping back, only the route chosen in that
 * chart model is written to the entity. The validator adds a presentation-only rule for the fee
 * account.
 */
using System;
using System.Linq;
using AutoMapper;
using BRADEREX.Cash.BL.Data.Payment;
using BRADEREX.Cash.BL.Intercompany;
using BRADEREX.Cash.Web.Models.Intercompany;
using MiroLin.BL;
using MiroLin.BL.Validation;
using MiroLin.Web.Models.Validation;
using NHibernate.Validator.Engine;
using BRADEREX.Cash.BL.Data;

namespace BRADEREX.Cash.Web.Models.Payment
{
    public class BalancingTransferVMProfile : PaymentTransferBaseProfile<BalancingTransfer, BalancingTransferParticipants, BalancingTransferProperties, BalancingTransferVM>
    {
        public BalancingTransferVMProfile()
            : base()
        {
            // CreateInterco is true when the stored flag is set or when any cash flow's account
            // resolves to an intercompany account, so a false flag with one such account still
            // maps to true.
            this.MapEntitytoVM
                .ForMember(vm => vm.CntrvAmountCre, x => x.Ignore())
                .ForMember(vm => vm.CntrvDirectionCre, x => x.Ignore())
                .ForMember(vm => vm.CntrvIsDebitCre, x => x.Ignore())
                .ForMember(vm => vm.Purpose, x => x.Ignore())
                .ForMember(vm => vm.ChartModel, opts => opts.MapFrom(src => ToChartModel(src)))
                .ForMember(vm => vm.Route, x => x.Ignore())
                .ForMember(vm => vm.VirtualRoute, x => x.Ignore())
                .ForMember(vm => vm.CreateInterco, opt => opt.MapFrom(e => e.Properties.CreateInterco || e.CashFlows.Any(x => x.Account.GetIntercoAccount() != null)))
                .ForMember(vm => vm.EntityTemplateIdentification, x => x.Ignore())
                .ForMember(vm => vm.TransactionType, x => x.Ignore())
                .ForMember(vm => vm.TransactionTypeDescription, opt => opt.MapFrom(e => e.Properties.TransactionType.Description))
                .AfterMap((e, vm) =>
                {
                    // Yields 0 when the credit account or its master is missing, so the filter
                    // never receives null.
                    vm.CreIDFilterId = e.Participants.AccToCr?.Master?.Id ?? 0L;
                });
            this.MapVMtoEntity
                .AfterMap((vm, e) =>
                {   // Set Route with actual value
                    // Without a chart model the entity's route stays unchanged rather than being
                    // cleared.
                    if (vm.ChartModel != null)
                        e.Properties.Route = vm.ChartModel.Route;
                });
        }

        protected static IntercoPaymentChartModel ToChartModel(BalancingTransfer src)
        {
            if (src == null)
                throw new ArgumentNullException("src");

            // The stored route is kept even when no chart lookup follows.
            var vm = new IntercoPaymentChartModel { RouterMode = true, Route = src.Properties?.Route };

            // Without both accounts and their masters there are no two companies to look up, so
            // the chart carries only the stored route.
            if (src.Participants.AccToDb == null || src.Participants.AccToCr == null
                || src.Participants.AccToDb.Master == null || src.Participants.AccToCr.Master == null)
                return vm;

            // Matches a chart whose companies include both the debit master's owner and the credit
            // master's owner.
            var chart = IocContainer.Get<IIntercoChartRepository>()
                        .GetChartByExpressionEager(x => 
                            x.Companies.Any(c => c.Cmp.Id == src.Participants.AccToDb.Master.AccOwner.Id) && 
                            x.Companies.Any(c => c.Cmp.Id == src.Participants.AccToCr.Master.AccOwner.Id));

            IntercoChartVM.InitChartModel(vm, chart);

            return vm;
        }
    }

    public class BalancingTransferVMValidator : ValidationDefEx<BalancingTransferVM>
    {
        public BalancingTransferVMValidator()
            : base()
        {
            // ------------------ Presentation only validation -------------------
            VMvalidation.ByForPresentationOnly(
                ValidateInstance,
                (BalancingTransferVM trn, IConstraintValidatorContext ctx) =>
                {
                    var res = true;

                    // A fee account without its ID fails validation; a missing fee account passes.
                    if (trn.FeeAcc != null && trn.FeeAccID == null)
                    {
                        ctx.AddInvalid(SR.ValidationErrFeeAccountIDRequiredForNonEmptyFeeAccount);
                        res = false;
                    }
                    return res;
                });
        }

    }
}
