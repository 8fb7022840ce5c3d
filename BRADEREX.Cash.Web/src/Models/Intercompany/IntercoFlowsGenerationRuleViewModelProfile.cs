/*
 * Sets up AutoMapper mappings in both directions between an intercompany flow generation rule and
 * its view model. The default mapping skips the rule's GenerationSettings, which are mapped
 * afterwards through the shared ViewModelHelper.Mapper using the GenerationSetting maps defined
 * below. Toward the view model, each account, company and flow code becomes an Id string plus
 * Code, and the interco pairs become JSON. On the way back, the Id strings become repository
 * proxies and the JSON pairs are looked up in the rule's IntercoChart. The outer map passes that
 * chart down under the Items key "Chart", so the setting map expects to be called from it.
 */
using System.Collections.Generic;
using System.Linq;
using AutoMapper;
using AutoMapper.EquivalencyExpression;
using BRADEREX.Cash.BL.Intercompany;
using BRADEREX.Cash.BL.Setup;
using BRADEREX.Cash.Web.Helpers;
using BRADEREX.Cash.Web.Models.Intercompany;
using BRADEREX.GeneralSetup.BL;
using Newtonsoft.Json;
using MiroLin.BL;
using MiroLin.Tools;
using MiroLin.Web.ViewModels;
using IocContainer = MiroLin.BL.IocContainer;
using ViewModelHelper = MiroLin.Web.ViewModels.ViewModelHelper;

namespace BRADEREX.Cash.Web.Models.Intercompany
{
    public class IntercoFlowsGenerationRuleViewModelProfile : BaseViewModelProfile<IntercoFlowsGenerationRule, IntercoFlowsGenerationRuleVM>
    {
        public IntercoFlowsGenerationRuleViewModelProfile()
        {
            MapEntitytoVM.ForMember(vm => vm.GenerationSettingsVM, conf => conf.Ignore())
                .ForMember(vm => vm.GenerationSettings, conf => conf.Ignore())
                .AfterMap((e, vm) =>
                {
                    // The inner map fills the view model's existing GenerationSettingsVM instead
                    // of replacing it.
                    ViewModelHelper.Mapper.Map(e.GenerationSettings, vm.GenerationSettingsVM);
                });
            MapVMtoEntity.ForMember(e => e.GenerationSettings, conf => conf.Ignore())
                .AfterMap((vm, e) =>
                {
                    ViewModelHelper.Mapper.Map(vm.GenerationSettingsVM, e.GenerationSettings, opts =>
                    {
                        opts.Items["Chart"] = e.IntercoChart;
                    });
                });

            CreateMap<GenerationSetting, GenerationSettingVM>()
                .ForPath(vm => vm.Account.Id, conf => conf.MapFrom(e => e.Acc.Id == 0 ? string.Empty : e.Acc.Id.ToStringInvariant()))
                .ForPath(vm => vm.Account.Code, conf => conf.MapFrom(e => e.Acc.Master.Code))
                .ForPath(vm => vm.Company.Id, conf => conf.MapFrom(e => e.Company.Id == 0 ? string.Empty : e.Company.Id.ToStringInvariant()))
                .ForPath(vm => vm.Company.Code, conf => conf.MapFrom(e => e.Company.Code))
                .ForPath(vm => vm.IntercoAcc.Id, conf => conf.MapFrom(e => e.IAcc.Id == 0 ? string.Empty : e.IAcc.Id.ToStringInvariant()))
                .ForPath(vm => vm.IntercoAcc.Code, conf => conf.MapFrom(e => e.IAcc.Master.Code))
                .ForPath(vm => vm.IntercoCptAcc.Id, conf => conf.MapFrom(e => e.ICAcc.Id == 0 ? string.Empty : e.ICAcc.Id.ToStringInvariant()))
                .ForPath(vm => vm.IntercoCptAcc.Code, conf => conf.MapFrom(e => e.ICAcc.Master.Code))
                .ForPath(vm => vm.CreditFlowCode.Id, conf => conf.MapFrom(e => e.ICrCd.Id == 0 ? string.Empty : e.ICrCd.Id.ToStringInvariant()))
                .ForPath(vm => vm.CreditFlowCode.Code, conf => conf.MapFrom(e => e.ICrCd.Code))
                .ForPath(vm => vm.DebitFlowCode.Id, conf => conf.MapFrom(e => e.IDbCd.Id == 0 ? string.Empty : e.IDbCd.Id.ToStringInvariant()))
                .ForPath(vm => vm.DebitFlowCode.Code, conf => conf.MapFrom(e => e.IDbCd.Code))
                .ForMember(vm => vm.IntercoPairs, conf => conf.Ignore())
                .ForMember(vm => vm.IntercoRoute, conf => conf.Ignore())
                .AfterMap((e, vm) =>
                {
                    // With no pairs, IntercoPairs and IntercoRoute keep whatever the view model
                    // already held, because both are ignored above.
                    if (e.IntercoPairs.Count == 0)
                        return;

                    var pairs = IocContainer.Get<IZBASettingsHelper>().GetPairsDTOs(e);

                    vm.IntercoPairs = JsonConvert.SerializeObject(pairs);
                    // The route shown is taken from the first DTO only.
                    vm.IntercoRoute = pairs[0].RouteName;
                });

            CreateMap<GenerationSettingVM, GenerationSetting>()
                .EqualityComparison((vm, e) => vm.Id == e.Id)
                .ForMember(e => e.Owner, conf => conf.Ignore())
                .ForMember(e => e.Acc, conf => conf.Ignore())
                .ForMember(e => e.Company, conf => conf.Ignore())
                .ForMember(e => e.IAcc, conf => conf.Ignore())
                .ForMember(e => e.ICAcc, conf => conf.Ignore())
                .ForMember(e => e.IntercoPairs, conf => conf.Ignore())
                .ForMember(e => e.ICrCd, conf => conf.Ignore())
                .ForMember(e => e.IDbCd, conf => conf.Ignore())
                .AfterMap((vm, e, context) =>
                {
                    // The repositories are resolved on every mapped setting, not once per profile.
                    var _accRepo = IocContainer.Get<IRepository<Account2Cash, long>>();
                    var _companyRepo = IocContainer.Get<IRepository<Company, int>>();
                    var _flowCodeRepo = IocContainer.Get<IRepository<FlowCode, int>>();

                    if (vm.Account != null)
                        e.Acc = long.TryParse(vm.Account.Id, out long accountId) && accountId != 0 ? _accRepo.GetProxy(accountId) : null;
                    if (vm.Company != null)
                        e.Company = int.TryParse(vm.Company.Id, out int companyId) && companyId != 0 ? _companyRepo.GetProxy(companyId) : null;
                    if (vm.IntercoAcc != null)
                        e.IAcc = long.TryParse(vm.IntercoAcc.Id, out long intercoAccId) && intercoAccId != 0 ? _accRepo.GetProxy(intercoAccId) : null;
                    if (vm.IntercoCptAcc != null)
                        e.ICAcc = long.TryParse(vm.IntercoCptAcc.Id, out long intercoCptAccId) && intercoCptAccId != 0 ? _accRepo.GetProxy(intercoCptAccId) : null;
                    if (vm.CreditFlowCode != null)
                        e.ICrCd = int.TryParse(vm.CreditFlowCode.Id, out int creditFlowId) && creditFlowId != 0 ? _flowCodeRepo.GetProxy(creditFlowId) : null;
                    if (vm.DebitFlowCode != null)
                        e.IDbCd = int.TryParse(vm.DebitFlowCode.Id, out int debitFlowId) && debitFlowId != 0 ? _flowCodeRepo.GetProxy(debitFlowId) : null;

                    // A blank or whitespace-only JSON value removes all existing pairs from the
                    // setting.
                    if (string.IsNullOrWhiteSpace(vm.IntercoPairs))
                    {
                        e.IntercoPairs.Clear();
                        return;
                    }

                    var chart = context.Options.Items["Chart"] as IntercoChart;
                    // The pairs are sorted by Order before their string Ids are parsed. A
                    // non-numeric Id makes long.Parse throw.
                    var pairIdList = JsonConvert.DeserializeObject<IList<RouteLinkPairDTO>>(vm.IntercoPairs).OrderBy(x=>x.Order).Select(x => long.Parse(x.Id)).ToList();

                    // The pair collection is replaced by a new list, so the previous pairs are
                    // dropped rather than merged.
                    e.IntercoPairs = new List<IntercoChartLinkPair>();

                    foreach (var pairId in pairIdList)
                    {
                        // Single throws when no link pair in the chart has this id, or when more
                        // than one does. A pair from another chart therefore fails the whole
                        // mapping.
                        e.IntercoPairs.Add(chart.Links.SelectMany(x => x.Pairs).Single(x => x.Id == pairId));
                    }
                });
        }
    }
}
