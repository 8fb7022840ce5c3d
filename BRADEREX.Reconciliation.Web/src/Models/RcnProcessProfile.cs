/*
 * Maps a process between its entity and its view model. Reading copies the entity's rule links
 * into both RulesR and RulesC, and a process with Id 0 starts with two flags set. Writing merges
 * the two lists into the entity's existing Rules set through the link mapping, then points each
 * link back at the process.
 */
using System.Collections.Generic;
using BRADEREX.Reconciliation.BL.Setup;
using AutoMapper;
using MiroLin.Web.ViewModels;
using System.Linq;
using MiroLin.Web.Models.Validation;
using MiroLin.Tech.BL.RecEngine;
using NHibernate;
using MiroLin.Tech.BL;
using MiroLin.Web.Models;
using MiroLin;



namespace BRADEREX.Reconciliation.Web.Models
{
    public class RcnProcessProfile : BaseViewModelProfile<RcnProcess, RcnProcessVM>
    {
        public RcnProcessProfile()
        {

            MapEntitytoVM
                .ForMember(e => e.ActualParamValues, opt => opt.Ignore())
                .ForMember(e => e.Rules, opt => opt.Ignore())
                .ForMember(e => e.RulesR, opt => opt.MapFrom(e => e.Rules))
                .ForMember(e => e.RulesC, opt => opt.MapFrom(e => e.Rules))
                .AfterMap((e, vm) =>
                {
                    // Id 0 is treated as a process not yet saved, so its view model starts with
                    // both options on; other processes keep their mapped values.
                    if (e.Id == 0)
                    {
                        vm.IsEmptyStringsEqual = true;
                        vm.HandleEntryByOneRule = true;
                    }
                    
                });

            MapVMtoEntity
                .ForMember(e => e.ActualParamValues, opt => opt.Ignore())
                .ForMember(e => e.Rules, opt => opt.Ignore())
                .ForSourceMember(e => e.RulesR, opt => opt.DoNotValidate())
                .AfterMap((vm, e) =>
                {
                    //Ids (not entities!) need to be copied, because RulesR are not Entities!
                    ViewModelHelper.Mapper.Map<IEnumerable<RcnProcess2RuleV>, ISet<RcnProcess2Rule>>((vm.RulesR ?? Enumerable.Empty<RcnProcess2RuleV>()).Union(vm.RulesC ?? Enumerable.Empty<RcnProcess2RuleV>()), e.Rules);
                    // Needed because the link mapping ignores Process, so new links would
                    // otherwise have none.
                    foreach (var link in e.Rules) link.Process = e; // the links' process (the mapping leaves it)
                    vm.Rules = e.Rules; //ToAssign because Lambda target cannot be modified
                    
                });
        }

  
    }
}
