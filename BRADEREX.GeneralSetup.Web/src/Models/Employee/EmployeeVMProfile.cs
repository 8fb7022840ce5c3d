/*
 * Sets up AutoMapper maps between the Employee entity and EmployeeVM in both directions, plus
 * self-maps for the employee and the types it holds. Entity-to-VM mapping skips the relation lists
 * and fills Managers and Subordinates afterwards from EmployeeExtension, then copies files and
 * contact data through ViewModelHelper.Mapper. VM-to-entity mapping passes files, phones and net
 * addresses to MapCmpPseudoOwned, attaches each relation row to the employee on the matching side,
 * and deletes stored relations found in neither list. The self-maps match items by Id and skip the
 * listed Owner and collection members, leaving those to the explicit steps.
 */
using AutoMapper;
using AutoMapper.EquivalencyExpression;
using BRADEREX.GeneralSetup.BL;
using MiroLin.BL;
using MiroLin.Web.Automapper;
using MiroLin.Web.ViewModels;
using System.Linq;
using System.Web;

namespace BRADEREX.GeneralSetup.Web.Models.Employee
{
    public class EmployeeVMProfile: BaseViewModelProfile<BRADEREX.GeneralSetup.BL.Employee, int, EmployeeVM>
    {
        public EmployeeVMProfile() : base()
        {
            // The relation lists are ignored by the automatic pass and filled in the AfterMap
            // below from the entity's subordinates and managers.
            MapEntitytoVM.ForMember(vm => vm.EmployeeRelations, opt => opt.Ignore())
                .ForMember(vm => vm.Managers, opt => opt.Ignore())
                .ForMember(vm => vm.Subordinates, opt => opt.Ignore())
                .AfterMap((e, vm) => 
                    {
                        foreach(var rel in EmployeeExtension.GetSubordinates(e))
                        {
                            ViewModelHelper.Mapper.Map(rel, rel);
                            vm.Subordinates.Add(rel);
                        }
                        foreach(var rel in EmployeeExtension.GetManagers(e))
                        {
                            ViewModelHelper.Mapper.Map(rel, rel);
                            vm.Managers.Add(rel);
                        }

                        // Files and contact are mapped after the main pass, with phones and net
                        // addresses in their own calls; e.Contact is read directly, so it must not
                        // be null here.
                        ViewModelHelper.Mapper.Map(e.Files, vm.Files);

                        ViewModelHelper.Mapper.Map(e.Contact, vm.Contact);
                        ViewModelHelper.Mapper.Map(e.Contact.Phones, vm.Contact.Phones);
                        ViewModelHelper.Mapper.Map(e.Contact.NetAddresses, vm.Contact.NetAddresses);
                        
                    });
            // Files and relations are not copied by the main pass but rebuilt in the AfterMap
            // below.
            MapVMtoEntity.ForMember(e => e.EmployeeRelations, opt => opt.Ignore())
                .ForMember(e => e.Files, opt => opt.Ignore())
                .AfterMap((vm, e) =>
                {
                    IMapper mapper = IocContainer.Get<IMapperHelper>().GlobalMapper;

                    mapper.MapCmpPseudoOwned<EmployeeFileStore, long, BRADEREX.GeneralSetup.BL.Employee>(vm.Files, e.Files);

                    mapper.MapCmpPseudoOwned<ContactPhoneE, long, BRADEREX.GeneralSetup.BL.Employee>(vm.Contact.Phones, e.Contact.Phones);
                    mapper.MapCmpPseudoOwned<NetAddressE, long, BRADEREX.GeneralSetup.BL.Employee>(vm.Contact.NetAddresses, e.Contact.NetAddresses);

                    // Each manager row gets this employee as its Subordinate and each subordinate
                    // row gets it as Manager, so both lists end up in the single EmployeeRelations
                    // collection.
                    foreach (var rel in vm.Managers)
                    {
                        rel.Subordinate = e;
                        e.EmployeeRelations.Add(rel);
                    }
                    foreach (var rel in vm.Subordinates)
                    {
                        rel.Manager = e;
                        e.EmployeeRelations.Add(rel);
                    }
                    // A stored relation of the employee that the card no longer holds (a row removed) is deleted.
                    foreach (var rel in EmployeeExtension.GetRelations(e).Where(r => !vm.Managers.Contains(r) && !vm.Subordinates.Contains(r)))
                    {
                        e.EmployeeRelations.Remove(rel);
                        IocContainer.Get<IRepository<EmployeeRelation, long>>().Delete(rel);
                    }
                });

            // The self-maps below match source and target by Id, so a collection map updates the
            // item with the same Id instead of adding a copy.
            CreateMap<BRADEREX.GeneralSetup.BL.Employee, BRADEREX.GeneralSetup.BL.Employee>()
                .ForMember(e => e.Files, opt => opt.Ignore())
                .ForMember(e => e.EmployeeRelations, opt => opt.Ignore()) // a relation's employees, each naming the relation back
                .EqualityComparison((s, t) => s.Id == t.Id);

            CreateMap<BRADEREX.GeneralSetup.BL.EmployeeRelation, BRADEREX.GeneralSetup.BL.EmployeeRelation>()
                .EqualityComparison((s, t) => s.Id == t.Id);

            CreateMap<BRADEREX.GeneralSetup.BL.ContactE, BRADEREX.GeneralSetup.BL.ContactE>()
                .ForMember(e => e.NetAddresses, opt => opt.Ignore())
                .ForMember(e => e.Phones, opt => opt.Ignore());
            
            // Owner is ignored so mapping an item leaves its link to the owning employee
            // unchanged.
            CreateMap<BRADEREX.GeneralSetup.BL.ContactPhoneE, BRADEREX.GeneralSetup.BL.ContactPhoneE>()
                .ForMember(e => e.Owner, opt => opt.Ignore())
                .EqualityComparison((s, t) => s.Id == t.Id);
            
            CreateMap<BRADEREX.GeneralSetup.BL.NetAddressE, BRADEREX.GeneralSetup.BL.NetAddressE>()
                .ForMember(e => e.Owner, opt => opt.Ignore())
                .EqualityComparison((s, t) => s.Id == t.Id);
            
            CreateMap<BRADEREX.GeneralSetup.BL.EmployeeFileStore, BRADEREX.GeneralSetup.BL.EmployeeFileStore>()
                .ForMember(e => e.Owner, opt => opt.Ignore())
                .EqualityComparison((s, t) => s.Id == t.Id);
        }
    }
}
