/*
 * Converts bank account pools to an editable view model and back again with AutoMapper. Initialize
 * copies an entity into the view model, which inherits from BankAccountsPool. MapToModel copies
 * the edited values back into Owner, so Owner must hold the pool before it is called. The profile
 * skips the ZBA settings during member mapping and maps them in AfterMap hooks. In the reverse
 * direction the pool's IntercoChart goes through the mapping options, so each setting can turn its
 * stored pair ids back into chart link pairs.
 */
using AutoMapper;
using AutoMapper.EquivalencyExpression;
using BRADEREX.Cash.BL;
using BRADEREX.Cash.BL.Intercompany;
using BRADEREX.Cash.BL.Setup;
using BRADEREX.Cash.BL.Setup.Transaction;
using BRADEREX.Cash.Web.Helpers;
using BRADEREX.GeneralSetup.BL;
using Newtonsoft.Json;
using MiroLin.BL;
using MiroLin.BL.Localization;
using MiroLin.Tech.BL;
using MiroLin.Web.ViewModels;
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Linq;

namespace BRADEREX.Cash.Web.Models
{
    [DisplayEntityName("BankAccountsPool", typeof(SR))]
    public class BankAccountsPoolVM : BankAccountsPool, IViewModel<BankAccountsPool>, IViewModel
    {
        /// <summary>
        /// MapToModel casts this to BankAccountsPool and uses it as the destination, so it must be
        /// set before that call.
        /// </summary>
        public IEntity Owner { get; set; }

        public bool Default { get; set; }

        public bool WithExtenders { get; set; }

        public bool UseVMValidationOnModelBind { get; set; }

        public Currency Currency { get; set; }

        /// <summary>
        /// It is created empty so that the entity-to-VM AfterMap can map the settings into it
        /// without a null check.
        /// </summary>
        public ISet<ZBASettingVM> ZbaSettingsVM { get; set; } = new HashSet<ZBASettingVM>();

        /// <summary>
        /// Filled from the entity's PivotAccount by the entity-to-VM map.
        /// </summary>
        [Display(Name = "PivotAccount", ResourceType = typeof(SR))]
        public Account2Cash PivotAccountRO { get; set; }

        /// <summary>
        /// If the entity is not a BankAccountsPool, the 'as' cast passes null as the source.
        /// </summary>
        public void Initialize(IEntity entity)
        {
            ViewModelHelper.Mapper.Map(entity as BankAccountsPool, this);
        }

        public void MapToModel()
        {
            ViewModelHelper.Mapper.Map(this, Owner as BankAccountsPool);
        }
    }

    public class ZBASettingVM
    {
        public int Id { get; set; }

        public string StringToSearch { get; set; }

        public string CptAccountId { get; set; }

        public bool CptProcessing { get; set; }

        public string IntercoRoute { get; set; }

        public string IntercoPairs { get; set; }
    }

    public class BankAccountsPoolViewModelProfile : BaseViewModelProfile<BankAccountsPool, BankAccountsPoolVM>
    {
        public BankAccountsPoolViewModelProfile()
        {
            // The two ZBA collections are ignored here because the AfterMap fills ZbaSettingsVM
            // from the entity's ZbaSettings.
            this.MapEntitytoVM
                .ForMember(vm => vm.ZbaSettingsVM, conf =>
                {
                    conf.Ignore();
                })
                .ForMember(vm => vm.ZbaSettings, conf =>
                {
                    conf.Ignore();
                })
                .ForMember(vm => vm.Currency, conf =>
                {
                    // The currency is read from the pivot account's master.
                    conf.MapFrom(e => e.PivotAccount.Master.Currency);
                })
                .ForMember(vm => vm.PivotAccountRO, conf =>
                {
                    conf.MapFrom(e => e.PivotAccount);
                })
                .AfterMap((e, vm) =>
                {
                    ViewModelHelper.Mapper.Map(e.ZbaSettings, vm.ZbaSettingsVM);
                });

            this.MapVMtoEntity
                .ForMember(e => e.ZbaSettings, conf =>
                {
                    conf.Ignore();
                })
                .ForMember(e => e.TransactionType, conf =>
                {
                    conf.Ignore();
                })
                .AfterMap((vm, e) =>
                {
                    // The chart goes in Items because the ZBASettingVM-to-ZBASetting AfterMap
                    // reads Items["Chart"] to resolve the pair ids. TransactionType is ignored
                    // during member mapping and is set here after the settings.
                    ViewModelHelper.Mapper.Map(vm.ZbaSettingsVM, e.ZbaSettings, opts =>
                    {
                        opts.Items["Chart"] = e.IntercoChart;
                    });
                    e.TransactionType = vm.TransactionType;
                })
                ;

            this.CreateMap<ZBASetting, ZBASettingVM>()
                .ForMember(vm => vm.CptAccountId, conf =>
                {
                    conf.MapFrom(e => e.CptAccount.Id);
                })
                .ForMember(vm => vm.IntercoPairs, conf =>
                {
                    conf.Ignore();
                })
                .ForMember(vm => vm.IntercoRoute, conf =>
                {
                    conf.Ignore();
                })
                .AfterMap((e, vm) =>
                {
                    // A setting with no pairs leaves IntercoPairs and IntercoRoute unset, and the
                    // ignored members stay at their defaults.
                    if (e.IntercoPairs.Count == 0)
                    {
                        return;
                    }
                    var intercoRouteService = IocContainer.Get<IZBASettingsHelper>();
                    var pairsDtos = intercoRouteService.GetPairsDTOs(e);
                    // The pairs are stored as a JSON string that the reverse map deserializes, and
                    // the route name comes from the first DTO.
                    vm.IntercoPairs = JsonConvert.SerializeObject(pairsDtos);
                    vm.IntercoRoute = pairsDtos[0].RouteName;
                });

            this.CreateMap<ZBASettingVM, ZBASetting>()
                .EqualityComparison((vm, e) => vm.Id == e.Id)
                .ForMember(e => e.Owner, conf =>
                {
                    conf.Ignore();
                })
                .ForMember(e => e.CptAccount, conf =>
                {
                    conf.Ignore();
                })
                .ForMember(e => e.IntercoPairs, conf =>
                {
                    conf.Ignore();
                })
                .AfterMap((vm, e, context) =>
                {
                    //Set Remote Account
                    var acc2CashRep = IocContainer.Get<IRepositoryExtended<Account2Cash, long>>();

                    // A null or non-numeric id clears CptAccount. For example, "42" loads account
                    // 42 from the repository.
                    e.CptAccount = long.TryParse(vm.CptAccountId, out long res) ? acc2CashRep.Get(res) : null;
                    //Set Chart Settings
                    if (string.IsNullOrWhiteSpace(vm.IntercoPairs))
                    {
                        e.IntercoPairs.Clear();
                        return;
                    }
                    var chart = (IntercoChart)context.Options.Items["Chart"];

                    // The pairs are ordered by Order before parsing. For example, {Order 2, Id
                    // "7"} and {Order 1, Id "5"} give [5, 7]. long.Parse throws on an id that is
                    // not numeric.
                    var orderedIds = JsonConvert.DeserializeObject<IList<RouteLinkPairDTO>>(vm.IntercoPairs).OrderBy(x => x.Order).Select(x => long.Parse(x.Id)).ToList();
                    // A new list replaces the old pairs instead of merging with them.
                    e.IntercoPairs = new List<IntercoChartLinkPair>();
                    foreach (var pairId in orderedIds)
                    {
                        // Single throws if no link pair in the chart has the id, or if more than
                        // one has it.
                        e.IntercoPairs.Add(chart.Links.SelectMany(x => x.Pairs).Single(x => x.Id == pairId));
                    }
                })
                ;
        }
    }
}
