/*
 * Maps a cash grid structure entity to its view model and back, as AutoMapper configuration built
 * in the constructor. Going to the view model, each nested style object on the entity is flattened
 * into three prefixed properties (ForeColor, BackColor, FStyle), and the three child collections
 * are filled after the main map, sorted by Order. Going back to the entity, the four child sets
 * and Profile are skipped by AutoMapper and handled in AfterMap instead: sets are merged through
 * MapVMSet, the profile is resolved by its unproxied type, and the flat style values are written
 * back into the entity's existing style objects. Same-type maps for the four child types leave
 * Owner untouched.
 */
using AutoMapper;
using System.Collections.Generic;
using System.Linq;
using BRADEREX.Cash.BL.Setup;
using MiroLin.Web.Automapper;
using MiroLin.Web.ViewModels;
using MiroLin.BL;

namespace BRADEREX.Cash.Web.Models
{
    public class CashGridStructureProfile : BaseViewModelProfile<CashGridStructure, CashGridStructureVM>
    {
        public CashGridStructureProfile()
        {
            // Groupings, AccountsGroupings and BalanceRows are excluded from automatic mapping so
            // that AfterMap alone fills them, in sorted order; every other listed member copies
            // one property of a nested style object, e.g. e.Header.BackColor becomes
            // vm.HeaderBackColor.
            MapEntitytoVM
                .ForMember(e => e.Groupings, opt => { opt.Ignore(); })
                .ForMember(e => e.AccountsGroupings, opt => { opt.Ignore(); })
                .ForMember(e => e.BalanceRows, opt => { opt.Ignore(); })
                .ForMember(vm => vm.StOForeColor, opt => opt.MapFrom(e => e.StO.ForeColor))
                .ForMember(vm => vm.StOBackColor, opt => opt.MapFrom(e => e.StO.BackColor))
                .ForMember(vm => vm.StOFStyle, opt => opt.MapFrom(e => e.StO.FStyle))
                .ForMember(vm => vm.StCForeColor, opt => opt.MapFrom(e => e.StC.ForeColor))
                .ForMember(vm => vm.StCBackColor, opt => opt.MapFrom(e => e.StC.BackColor))
                .ForMember(vm => vm.StCFStyle, opt => opt.MapFrom(e => e.StC.FStyle))
                .ForMember(vm => vm.StAForeColor, opt => opt.MapFrom(e => e.StA.ForeColor))
                .ForMember(vm => vm.StABackColor, opt => opt.MapFrom(e => e.StA.BackColor))
                .ForMember(vm => vm.StAFStyle, opt => opt.MapFrom(e => e.StA.FStyle))
                .ForMember(vm => vm.HeaderForeColor, opt => opt.MapFrom(e => e.Header.ForeColor))
                .ForMember(vm => vm.HeaderBackColor, opt => opt.MapFrom(e => e.Header.BackColor))
                .ForMember(vm => vm.HeaderFStyle, opt => opt.MapFrom(e => e.Header.FStyle))
                .ForMember(vm => vm.InitialForeColor, opt => opt.MapFrom(e => e.Initial.ForeColor))
                .ForMember(vm => vm.InitialBackColor, opt => opt.MapFrom(e => e.Initial.BackColor))
                .ForMember(vm => vm.InitialFStyle, opt => opt.MapFrom(e => e.Initial.FStyle))
                .ForMember(vm => vm.OperatingForeColor, opt => opt.MapFrom(e => e.Operating.ForeColor))
                .ForMember(vm => vm.OperatingBackColor, opt => opt.MapFrom(e => e.Operating.BackColor))
                .ForMember(vm => vm.OperatingFStyle, opt => opt.MapFrom(e => e.Operating.FStyle))
                .ForMember(vm => vm.FinalForeColor, opt => opt.MapFrom(e => e.Final.ForeColor))
                .ForMember(vm => vm.FinalBackColor, opt => opt.MapFrom(e => e.Final.BackColor))
                .ForMember(vm => vm.FinalFStyle, opt => opt.MapFrom(e => e.Final.FStyle))
                .ForMember(vm => vm.GroupRowForeColor, opt => opt.MapFrom(e => e.GroupRow.ForeColor))
                .ForMember(vm => vm.GroupRowBackColor, opt => opt.MapFrom(e => e.GroupRow.BackColor))
                .ForMember(vm => vm.GroupRowFStyle, opt => opt.MapFrom(e => e.GroupRow.FStyle))
                .ForMember(vm => vm.DataRowForeColor, opt => opt.MapFrom(e => e.DataRow.ForeColor))
                .ForMember(vm => vm.DataRowBackColor, opt => opt.MapFrom(e => e.DataRow.BackColor))
                .ForMember(vm => vm.DataRowFStyle, opt => opt.MapFrom(e => e.DataRow.FStyle))
                .ForMember(vm => vm.AuthLimitRowForeColor, opt => opt.MapFrom(e => e.AuthLimitRow.ForeColor))
                .ForMember(vm => vm.AuthLimitRowBackColor, opt => opt.MapFrom(e => e.AuthLimitRow.BackColor))
                .ForMember(vm => vm.AuthLimitRowFStyle, opt => opt.MapFrom(e => e.AuthLimitRow.FStyle))
                .ForMember(vm => vm.FinalAvailabilityRowForeColor, opt => opt.MapFrom(e => e.FinalAvailabilityRow.ForeColor))
                .ForMember(vm => vm.FinalAvailabilityRowBackColor, opt => opt.MapFrom(e => e.FinalAvailabilityRow.BackColor))
                .ForMember(vm => vm.FinalAvailabilityRowFStyle, opt => opt.MapFrom(e => e.FinalAvailabilityRow.FStyle))
                .AfterMap((e, vm) =>
                {
                    // Uses the Map(source, destination) overload, so items are mapped into the
                    // view model's existing collection instances rather than new ones; they are
                    // enumerated in ascending Order, e.g. entries with Order 3, 1, 2 are mapped as
                    // 1, 2, 3. OrderBy throws if an entity collection is null, so all three must
                    // be non-null here.
                    ViewModelHelper.Mapper.Map(e.Groupings.OrderBy(l => l.Order), vm.Groupings);
                    ViewModelHelper.Mapper.Map(e.AccountsGroupings.OrderBy(l => l.Order), vm.AccountsGroupings);
                    ViewModelHelper.Mapper.Map(e.BalanceRows.OrderBy(l => l.Order), vm.BalanceRows);
                });

            // Rows, the three grouping and balance sets, and Profile are ignored because AfterMap
            // sets them itself; without these ignores AutoMapper would also assign them directly.
            MapVMtoEntity
                .ForMember(e => e.Rows, opt => { opt.Ignore(); })
                .ForMember(e => e.Groupings, opt => { opt.Ignore(); })
                .ForMember(e => e.AccountsGroupings, opt => { opt.Ignore(); })
                .ForMember(e => e.BalanceRows, opt => { opt.Ignore(); })
                .ForMember(e => e.Profile, opt => { opt.Ignore(); })
                .AfterMap((vm, e) =>
                {
                    // The mapper comes from the IoC container's GlobalMapper, not from
                    // ViewModelHelper.Mapper as in the entity-to-view-model direction, and is
                    // passed to every MapVMSet call below.
                    var mapper = IocContainer.Get<IMapperHelper>().GlobalMapper;
                    // Each view model set is merged into the entity's existing set instance by
                    // MapCmpPseudoOwned; the four calls touch separate sets and do not depend on
                    // one another's order.
                    MapVMSet(mapper, vm.Rows, e.Rows);
                    MapVMSet(mapper, vm.Groupings, e.Groupings);
                    MapVMSet(mapper, vm.AccountsGroupings, e.AccountsGroupings);
                    MapVMSet(mapper, vm.BalanceRows, e.BalanceRows);                    
                    // A null view model profile clears the entity profile; a profile whose
                    // unproxied type is exactly UserProfile is assigned as its unproxied instance;
                    // any other profile type leaves e.Profile unchanged, since the member is
                    // ignored above.
                    if (vm.Profile == null)
                    {
                        e.Profile = vm.Profile;
                    }
                    else if (vm.Profile.GetTypeUnproxied() == typeof(MiroLin.Tech.BL.Users.UserProfile))
                    {
                        e.Profile = (MiroLin.Tech.BL.Users.UserProfile)vm.Profile.GetUnproxied();
                    }
                    // The flat values are written into the entity's existing nested style objects
                    // instead of replacing them, so StO, StC, StA, Header, Initial, Operating,
                    // Final, GroupRow, DataRow, AuthLimitRow and FinalAvailabilityRow must all be
                    // non-null on the entity.
                    e.StO.ForeColor = vm.StOForeColor;
                    e.StO.BackColor = vm.StOBackColor;
                    e.StO.FStyle = vm.StOFStyle;
                    e.StC.ForeColor = vm.StCForeColor;
                    e.StC.BackColor = vm.StCBackColor;
                    e.StC.FStyle = vm.StCFStyle;
                    e.StA.ForeColor = vm.StAForeColor;
                    e.StA.BackColor = vm.StABackColor;
                    e.StA.FStyle = vm.StAFStyle;
                    e.Header.ForeColor = vm.HeaderForeColor;
                    e.Header.BackColor = vm.HeaderBackColor;
                    e.Header.FStyle = vm.HeaderFStyle;
                    e.Initial.ForeColor = vm.InitialForeColor;
                    e.Initial.BackColor = vm.InitialBackColor;
                    e.Initial.FStyle = vm.InitialFStyle;
                    e.Operating.ForeColor = vm.OperatingForeColor;
                    e.Operating.BackColor = vm.OperatingBackColor;
                    e.Operating.FStyle = vm.OperatingFStyle;
                    e.Final.ForeColor = vm.FinalForeColor;
                    e.Final.BackColor = vm.FinalBackColor;
                    e.Final.FStyle = vm.FinalFStyle;
                    e.GroupRow.ForeColor = vm.GroupRowForeColor;
                    e.GroupRow.BackColor = vm.GroupRowBackColor;
                    e.GroupRow.FStyle = vm.GroupRowFStyle;
                    e.DataRow.ForeColor = vm.DataRowForeColor;
                    e.DataRow.BackColor = vm.DataRowBackColor;
                    e.DataRow.FStyle = vm.DataRowFStyle;
                    e.AuthLimitRow.ForeColor = vm.AuthLimitRowForeColor;
                    e.AuthLimitRow.BackColor = vm.AuthLimitRowBackColor;
                    e.AuthLimitRow.FStyle = vm.AuthLimitRowFStyle;
                    e.FinalAvailabilityRow.ForeColor = vm.FinalAvailabilityRowForeColor;
                    e.FinalAvailabilityRow.BackColor = vm.FinalAvailabilityRowBackColor;
                    e.FinalAvailabilityRow.FStyle = vm.FinalAvailabilityRowFStyle;
                });

            // Same-type map for rows; Owner is ignored so a copy onto an existing row keeps the
            // destination row's own Owner value.
            CreateMap<CashGridRow, CashGridRow>()
                .ForMember(e => e.Owner, opt => { opt.Ignore(); });

            // Same-type map for groupings, keeping the destination's Owner.
            CreateMap<CashGridGrouping, CashGridGrouping>()
                .ForMember(e => e.Owner, opt => { opt.Ignore(); });

            // Same-type map for account groupings, keeping the destination's Owner.
            CreateMap<CashGridAccountsGrouping, CashGridAccountsGrouping>()
                .ForMember(e => e.Owner, opt => { opt.Ignore(); });

            // Same-type map for balance rows, keeping the destination's Owner.
            CreateMap<CashGridBalanceRow, CashGridBalanceRow>()
                           .ForMember(e => e.Owner, opt => { opt.Ignore(); });

        }


        /// <summary>
        /// Fixes the type arguments long and CashGridStructure for MapCmpPseudoOwned, so the four
        /// calls in AfterMap need only the mapper and the source and destination sets; the
        /// constraint admits only item types derived from CmpPsevdoOwned&lt;long,
        /// CashGridStructure&gt;.
        /// </summary>
        private static void MapVMSet<TSet>(IMapper mapper, ISet<TSet> setVm, ISet<TSet> set)
            where TSet : CmpPsevdoOwned<long, CashGridStructure>
        {
            mapper.MapCmpPseudoOwned<TSet, long, CashGridStructure>(setVm, set);
        }
    }
}
