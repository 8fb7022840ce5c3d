/*
 * Defines the AutoMapper maps between the CashFlow entity and its CashFlowVM, and from CashFlow to
 * the tree-node view model that fees are shown as. Going from entity to VM, fees become TreeModel
 * nodes, and an after-map step fills the generator caption, the virtual route and the interco
 * chart. Going from VM to entity, fees, generator and audit fields are kept off, and an after-map
 * step sets Route, VirtualRoute and the Interco flag. The tree-node map is what turns Fees into
 * TreeModel.
 */
#region using...

using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using AutoMapper;
using BRADEREX.Cash.BL.Data;
using BRADEREX.Cash.BL.Data.Payment;
using BRADEREX.Cash.BL.Data.Transaction;
using BRADEREX.Cash.BL.Setup.Transaction;
using BRADEREX.Cash.BL.Intercompany;
using BRADEREX.Cash.Web.Models.Intercompany;
using MiroLin.BL;
using MiroLin.BL.Localization;
using MiroLin.BL.Security;
using MiroLin.Tech.BL.BalanceEngine;
using MiroLin.Tech.BL.Users;
using MiroLin.Tools;
using MiroLin.Web.ViewModels;
using BRADEREX.GeneralSetup.BL;

#endregion

namespace BRADEREX.Cash.Web.Models.CashFlowModels
{
    /// <summary>
    /// VM profile for the CashFlow domain object.
    /// </summary>
    public class CashFlowVMProfile : BaseViewModelProfile<CashFlow, CashFlowVM>
    {
        #region members

        public CashFlowVMProfile()
        {
            // A transient (unsaved) flow shows a ManualCreated origin. SkipConversionOnEdit is
            // true only for reconciled entries. The ignored members are filled in AfterMap below.
            this.MapEntitytoVM
                .ForMember(dest => dest.IsFeeDebit, opts => opts.Ignore())
                .ForMember(dest => dest.FeeAmount, opts => opts.Ignore())
                .ForMember(dest => dest.Fees, opts => opts.Ignore())
                .ForMember(dest => dest.AppliedRate, opts => opts.Ignore())
                .ForMember(dest => dest.ChartId, opts => opts.Ignore())

                .ForMember(dest => dest.Origin, opts => opts.MapFrom(src => src.IsTransient() ? new CashFlowOrigin(StatementOriginCash.ManualCreated) : src.Origin))
                .ForMember(dest => dest.TreeModel, opts => opts.MapFrom(src => src.Fees))
                .ForMember(dest => dest.CashFlowGeneratorDesc, opt => opt.Ignore())
                .ForMember(dest => dest.CashFlowGeneratorType, opt => opt.Ignore())
                .ForMember(vm => vm.CmpId, opts => opts.MapFrom(src => src.Account.Master.AccOwner.Id))
                .ForMember(vm => vm.CcyId, opts => opts.MapFrom(src => src.Account.Master.Currency.Id))
                .ForMember(vm => vm.SkipConversionOnEdit, opts => opts.MapFrom(scr => IsEntryReconciled(scr)))
                .ForMember(dest => dest.ChartModel, opts => opts.Ignore()) //filled after map
                .ForMember(vm => vm.VirtualAccs, opts => opts.Ignore())

            .AfterMap((e, vm) =>
            {
                // Fees whose parent is the mapped flow itself get a null ParentFlowId, so only
                // fees nested under another fee keep a parent id.
                foreach (var node in vm.TreeModel)
                {
                    if (node.ParentFlowId == e.Id)
                    {
                        node.ParentFlowId = null;
                    }
                }

                // A BalancingTransfer generator is described by its transaction number, any other
                // generator by its GeneratorDescription, and a missing generator gives null.
                var trn = e.Generator as BalancingTransfer;
                vm.CashFlowGeneratorDesc = trn == null ? e.Generator?.GeneratorDescription : trn.GeneralInfo.TrnNumber;

                var generatorType = e.Generator?.GetType();
                vm.CashFlowGeneratorType = generatorType == null ? null : LocalizationHelper.GetEntityCaption(generatorType);

                // ToChartModel reads Route, ICntpCmp, UseIntercoChart and Account from the VM, so
                // it must run after the member maps have filled them.
                vm.VirtualRoute = ToVirtualRoute(e);
                vm.ChartModel = ToChartModel(vm, out var chartId);
                vm.ChartId = chartId;
            });

            // Fees, results, generator and audit timestamps are never taken from the VM. The
            // generator caption fields are display-only, so they are excluded from validation.
            this.MapVMtoEntity
                .ForMember(dest => dest.Fees, opts => opts.Ignore())
                .ForMember(dest => dest.Results, opts => opts.Ignore())
                .ForMember(dest => dest.Generator, opts => opts.Ignore())
                .ForMember(dest => dest.CreationDateTime, opts => opts.Ignore())
                .ForMember(dest => dest.ModificationDateTime, opts => opts.Ignore())
                .ForMember(dest => dest.ModifiedBy, opts => opts.Ignore())
                .ForSourceMember(vm => vm.CashFlowGeneratorDesc, opt => opt.DoNotValidate())
                .ForSourceMember(vm => vm.CashFlowGeneratorType, opt => opt.DoNotValidate())
                .AfterMap((vm, e) =>
                {
                    e.Route = ToRoute(vm);
                    e.VirtualRoute = ToVirtualRoute(vm);
                    // && binds tighter than ||, so Interco is true when an IAcc is set, or when
                    // the chart is used and a counterparty company is set.
                    e.Interco = vm.UseIntercoChart && vm.ICntpCmp != null || vm.IAcc != null;
                });

            // IsNotFee is true for a flow whose parent is an interco flow and whose own account
            // master is interco.
            CreateMap<CashFlow, CashFlowTreeNodeVM>()
                .ForMember(e => e.Id, config => config.MapFrom(e => e.Id.ToStringInvariant()))
                .ForMember(e => e.Account, config => config.MapFrom(e => e.Account.Master.Code))
                .ForMember(e => e.FlowCode, config => config.MapFrom(e => e.FlowCode.Code))
                .ForMember(e => e.ParentFlowId, config => config.MapFrom(e => e.ParentFlow == null ? (long?)null : e.ParentFlow.Id))
                .ForMember(e => e.BudgetCode, config => config.MapFrom(e => e.BudgetCode == null ? null : e.BudgetCode.Code))
                .ForMember(e => e.CurrencyId, config => config.MapFrom(e => e.Account.Master.Currency.Id))
                .ForMember(e => e.Status, config => config.MapFrom(e => ToStatus(e)))
                .ForMember(e => e.IsNotFee, config => config.MapFrom(e => e.ParentFlow != null && e.ParentFlow.Interco && e.Account.Master.IsInterco))
                ;
        }

        private static bool IsEntryReconciled(CashFlow e) =>
            e.RecState == ReconciledEntityState.Reconciled;

        /// <summary>
        /// Uses the DisplayAttribute name of the status when one exists, otherwise the enum's
        /// string form.
        /// </summary>
        private static string ToStatus(CashFlow e) =>
            e.Status.GetAttribute<DisplayAttribute, CashFlowStatus>()?.GetName() ?? e.Status.ToStringEnum();

        /// <summary>
        /// Always returns a router-mode model carrying the VM route. A chart is looked up only when
        /// a counterparty is set and UseIntercoChart is on; the chart must contain both the account
        /// owner and the counterparty. chartId stays null when no chart matches, and InitChartModel
        /// still runs with that null chart.
        /// </summary>
        private static IntercoPaymentChartModel ToChartModel(CashFlowVM src, out long? chartId)
        {
            chartId = null;
            var model = new IntercoPaymentChartModel { RouterMode = true, Route = src.Route };
            if (src.ICntpCmp == null || !src.UseIntercoChart)
            {
                return model;
            }

            var chart = IocContainer.Get<IIntercoChartRepository>().GetChartByExpressionEager(x => x.Companies.Any(c => c.Cmp.Id == src.Account.Master.AccOwner.Id) &&
                                                                                      x.Companies.Any(c => c.Cmp.Id == src.ICntpCmp.Id));
            chartId = chart?.Id;
            IntercoChartVM.InitChartModel(model, chart, null);
            return model;
        }

        /// <summary>
        /// A non-empty route from the chart model overrides the VM's own Route.
        /// </summary>
        private static string ToRoute(CashFlowVM vm)
        {
            var route = vm.Route;
            if (!string.IsNullOrEmpty(vm.ChartModel?.Route))
            {
                route = vm.ChartModel.Route;
            }

            return route;
        }

        /// <summary>
        /// Joins the virtual accounts with ';'. A null list gives null, while an empty list gives
        /// an empty string.
        /// </summary>
        private static string ToVirtualRoute(CashFlowVM src)
        {
            if (src.VirtualAccs == null)
            {
                return null;
            }

            return string.Join(";", src.VirtualAccs);
        }

        /// <summary>
        /// Without an interco chart or a route, the stored VirtualRoute is returned unchanged.
        /// </summary>
        private static string ToVirtualRoute(CashFlow src)
        {
            var toVirtualRoute = src.VirtualRoute;
            if (!src.UseIntercoChart || string.IsNullOrEmpty(src.Route))
            {
                return toVirtualRoute;
            }

            // Route holds integer company ids split by ',' or ';'; a token that is not an integer
            // makes the converter throw.
            var cmpIds = src.Route.Split(new[] { ',', ';' }, StringSplitOptions.RemoveEmptyEntries)
                .Select(s => (int)TypeDescriptor.GetConverter(typeof(int)).ConvertFromInvariantString(s.Trim())).ToArray();
            var res = new List<string>();
            // For each pair of adjacent companies, this emits "source#dest" fee account codes. For
            // example, route "1,2,3" gives "A#B;C#D", where A is the fee account owned by 1 and
            // related to 2, and B is the one owned by 2 and related to 1. A missing fee leaves its
            // side empty, as in "#B". A single-company route gives an empty string.
            for (var i = 0; i < cmpIds.Length - 1; i++)
            {
                var sourceTrmflow = src.Fees.FirstOrDefault(x => x.Account.Master.AccOwner.Id == cmpIds[i] && x.Account.GetIntercoAccount()?.RelatedCmp?.Id == cmpIds[i + 1]);
                var destTrmflow = src.Fees.FirstOrDefault(x => x.Account.Master.AccOwner.Id == cmpIds[i + 1] && x.Account.GetIntercoAccount()?.RelatedCmp?.Id == cmpIds[i]);
                res.Add($"{sourceTrmflow?.Account.Master.Code}#{destTrmflow?.Account.Master.Code}");
            }

            return string.Join(";", res);
        }

        #endregion members
    }
}
