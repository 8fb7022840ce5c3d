/*
 * Configures the AutoMapper conversion of an IntercoPayment entity into its view model, on top of
 * the base editable cash-flows generator profile. IsDebit and ChartId are left unmapped, and the
 * chart model is built from the payment's route plus the chart that holds both participant
 * companies. After member mapping, the debit and credit accounts are taken from the payment's cash
 * flows by matching account owner to participant, and the counter currency follows the debit
 * account.
 */
using AutoMapper;
using BRADEREX.Cash.BL.Data.Transaction;
using BRADEREX.Cash.BL.Intercompany;
using BRADEREX.Cash.BL.Setup;
using MiroLin.BL;
using System.Linq;

namespace BRADEREX.Cash.Web.Models.Intercompany
{
    /// <summary>
    /// Профиль преобразований моделей типа <see cref="IntercoPaymentVM"/>
    /// </summary>
    public class IntercoPaymentVMProfile : CashFlowsGeneration.EditableCashFlowsGeneratorProfile<IntercoPayment, IntercoPaymentVM>
    {
        /// <summary>
        /// Конструктор
        /// </summary>
        public IntercoPaymentVMProfile() : base()
        {
            MapEntitytoVM
                .ForMember(vm => vm.IsDebit, opts => opts.Ignore())
                .ForMember(vm => vm.ChartId, opts => opts.Ignore())
                .ForMember(vm => vm.ChartModel, opts => opts.MapFrom(src => ToChartModel(src)))
                .AfterMap((e, vm) =>
                {
                    // AfterMap runs after the member mappings, so these assignments replace
                    // whatever account values were mapped before.
                    vm.Participants.AcFrom = ToAcFrom(e);
                    vm.Participants.AcTo = ToAcTo(e);
                    // Stays null when no cash flow matched the paying company.
                    vm.Properties.CntrvCcy = vm.Participants?.AcFrom?.Master.Currency;
                });
        }
        /// <summary>
        /// Приобразование модели <see cref="IntercoPayment"/> в <see cref="IntercoPaymentChartModel"/>
        /// </summary>
        private static IntercoPaymentChartModel ToChartModel(IntercoPayment src)
        {
            var model = new IntercoPaymentChartModel
            {
                RouterMode = true,
                Route = src.Properties?.Route,
                EdgeDataTemplateId = "intercoChartEdgeData",
            };

            // Without both participants no chart lookup is made, and the model keeps only the
            // route and edge template.
            if (src.Participants?.From == null || src.Participants?.To == null)
                return model;

            // The chart must list both the paying and the receiving company among its companies.
            var chart = IocContainer.Get<IIntercoChartRepository>().GetChartByExpressionEager(x =>
                x.Companies.Any(c => c.Cmp.Id == src.Participants.From.Id) &&
                x.Companies.Any(c => c.Cmp.Id == src.Participants.To.Id));

            IntercoChartVM.InitChartModel(model, chart);

            return model;
        }

        /// <summary>
        /// Возвращает счет списания для указанной интеркомпани операции
        /// </summary>
        private static Account2Cash ToAcFrom(IntercoPayment src)
        {
            // Picks the first cash flow whose account belongs to the paying company, or null if
            // there is none.
            return src.CashFlows.FirstOrDefault(x => x.Account.Master.AccOwner.Id == src.Participants.From.Id)?.Account;
        }
        /// <summary>
        /// Возвращает счет зачисления для указанной интеркомпани операции
        /// </summary>
        private static Account2Cash ToAcTo(IntercoPayment src)
        {
            // Same rule as for the debit account, matched against the receiving company.
            return src.CashFlows.FirstOrDefault(x => x.Account.Master.AccOwner.Id == src.Participants.To?.Id)?.Account;
        }
    }
}
