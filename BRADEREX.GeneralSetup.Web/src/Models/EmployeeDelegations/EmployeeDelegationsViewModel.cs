/*
 * Maps delegation entities to and from their edit view model through AutoMapper. Initialize copies
 * an entity into the view model, and MapToModel copies the edits back into Owner. When an entity
 * is mapped to the view model, the profile also reads each employee relation that allows
 * delegation in either direction. It turns those relations into strings saying who may delegate
 * and to whom, for the view to use.
 */
using System.Linq;
using AutoMapper;
using BRADEREX.GeneralSetup.BL;
using MiroLin.BL;
using MiroLin.Tools;
using MiroLin.Web.ViewModels;
using System.Collections.Generic;
using AutoMapper.EquivalencyExpression;
using MiroLin.Web;

namespace BRADEREX.GeneralSetup.Web.Models.EmployeeDelegations
{
    public class EmployeeDelegationsVM : BRADEREX.GeneralSetup.BL.EmployeeDelegations, IViewModel<BRADEREX.GeneralSetup.BL.EmployeeDelegations>
    {
        #region Entity Handling

        /// <summary>
        /// MapToModel writes into this entity, so it must be set before that call.
        /// </summary>
        public IEntity Owner
        {
            get;
            set;
        }

        public bool UseVMValidationOnModelBind { get; set; }

        public bool WithExtenders
        {
            get;
            set;
        }

        public void Initialize(IEntity entity)
        {
            ViewModelHelper.Mapper.Map(entity as BRADEREX.GeneralSetup.BL.EmployeeDelegations, this);
        }

        public void MapToModel()
        {
            ViewModelHelper.Mapper.Map(this, Owner as BRADEREX.GeneralSetup.BL.EmployeeDelegations);
        }


        public string EmployeeRelation { get; set; }

        public bool Default { get; set; } = true;

        public string DelegatorIds
        {
            get;
            set;
        }
        public string DelegateeIds
        {
            get;
            set;
        }
        #endregion
    }

    public class EmployeeDelegationsCardModel : MiroLin.Web.Models.CardModel.ConfiguredCardModel<EmployeeDelegationsVmConfigurator>
    {
    }

    public class EmployeeDelegationsVMProfile : BaseViewModelProfile<BRADEREX.GeneralSetup.BL.EmployeeDelegations, long,
        EmployeeDelegationsVM>
    {
        public EmployeeDelegationsVMProfile()
        {
            // Delegator, Delegatee and the three derived strings are left out of member mapping,
            // and AfterMap sets them by hand.
            MapEntitytoVM
                .ForMember(vm => vm.DelegatorIds, opt => opt.Ignore())
                .ForMember(vm => vm.DelegateeIds, opt => opt.Ignore())
                .ForMember(vm => vm.Delegator, opt => opt.Ignore())
                .ForMember(vm => vm.Delegatee, opt => opt.Ignore())
                .ForMember(vm => vm.EmployeeRelation, opt => opt.Ignore())
                .AfterMap((e,  vm) =>
                {
                    // The view model gets the entity's own Delegator and Delegatee objects, not
                    // copies.
                    vm.Delegator = e.Delegator;
                    vm.Delegatee = e.Delegatee;

                    // On each mapping, relations are read from the repository, limited to those
                    // that allow delegation in at least one direction.
                    var repositoryEmpRel = IocContainer.Get<IRepository<EmployeeRelation, long>>();
                    // Maps an employee id to the ids that employee may delegate to, joined by "
                    // ,". The list keeps each delegating id once, in first-seen order.
                    var EmployeeDelegateeList = new Dictionary<int, string>();
                    var EmployeeDelegatorList = new List<int>();
                    foreach (var item in repositoryEmpRel.Queryable
                        .Where(r => r.CanDelegateToSubordinate || r.CanBeDelegatedBySubordinate))
                    {
                        // A manager who may delegate downward gets the subordinate as a possible
                        // delegatee.
                        if (item.CanDelegateToSubordinate)
                        {
                            if (EmployeeDelegateeList.ContainsKey(item.Manager.Id))
                            {
                                EmployeeDelegateeList[item.Manager.Id] +=
                                    " ," + StringExtentions.ToStringInvariant(item.Subordinate.Id);
                            }
                            else
                            {
                                EmployeeDelegateeList.Add(item.Manager.Id, item.Subordinate.Id.ToStringInvariant());
                            }

                            if (EmployeeDelegatorList.All(x => x != item.Manager.Id))
                            {
                                EmployeeDelegatorList.Add(item.Manager.Id);
                            }
                        }

                        // A subordinate who may delegate upward gets the manager; a relation with
                        // both flags feeds both entries.
                        if (item.CanBeDelegatedBySubordinate)
                        {
                            if (EmployeeDelegateeList.ContainsKey(item.Subordinate.Id))
                            {
                                EmployeeDelegateeList[item.Subordinate.Id] +=
                                    " ," + StringExtentions.ToStringInvariant(item.Manager.Id);
                            }
                            else
                            {
                                EmployeeDelegateeList.Add(item.Subordinate.Id, item.Manager.Id.ToStringInvariant());
                            }

                            if (EmployeeDelegatorList.All(x => x != item.Subordinate.Id))
                            {
                                EmployeeDelegatorList.Add(item.Subordinate.Id);
                            }
                        }
                    }

                    // Joining the pairs uses KeyValuePair.ToString, which gives "[key, value]" per
                    // employee. Example: relations (manager 1, subordinate 2, downward only) and
                    // (1, 3, both ways) give 1 -> "2 ,3" and 3 -> "1", so the result is "[1, 2
                    // ,3][3, 1]".
                    vm.EmployeeRelation = string.Join("", EmployeeDelegateeList);

                    // In the example above this is "1,3"; with no qualifying relations it falls
                    // back to "0".
                    vm.DelegatorIds = EmployeeDelegatorList.Any()
                        ? string.Join(",", EmployeeDelegatorList)
                        : "0";

                    string delegateeIds;
                    // Only the current delegator's entry is kept, so delegator 1 gives "2 ,3". A
                    // missing delegator, or one with no entry, gives "0".
                    vm.DelegateeIds =
                        vm.Delegator == null || !EmployeeDelegateeList.TryGetValue(vm.Delegator.Id, out delegateeIds)
                            ? "0"
                            : delegateeIds;
                });

            MapVMtoEntity
                .ForMember(e => e.Delegator, opt => opt.Ignore())
                    .ForMember(e => e.Delegatee, opt => opt.Ignore())
                .AfterMap((vm, e) =>
                {
                    e.Delegatee = vm.Delegatee;
                    e.Delegator = vm.Delegator;
                });

            // The entity-to-entity map matches collection items by Id, so items with equal Ids are
            // updated in place, and the related employees are left as they are on the target.
            CreateMap<BRADEREX.GeneralSetup.BL.EmployeeDelegations, BRADEREX.GeneralSetup.BL.EmployeeDelegations>()
                .ForMember(e => e.Delegator, opt => opt.Ignore())
                .ForMember(e => e.Delegatee, opt => opt.Ignore())
                .EqualityComparison((s, t) => s.Id == t.Id);
        }
    }
}
