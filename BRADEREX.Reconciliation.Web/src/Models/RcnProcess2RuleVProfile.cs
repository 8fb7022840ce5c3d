/*
 * Maps a process-to-rule link between its entity and its view model in both directions. Reading
 * takes StatementRelation from the linked rule and derives RedefineOptions from the two override
 * flags. Writing matches items by Id and leaves the rule, process and parameters out of the member
 * map so that AfterMap can handle them, assigning the rule as is and clearing the overrides unless
 * RedefineOptions is set.
 */
using System.Collections.Generic;
using BRADEREX.Reconciliation.BL.Setup;
using AutoMapper;
using AutoMapper.EquivalencyExpression;
using MiroLin.Web.ViewModels;
using System.Linq.Expressions;
using MiroLin.Tech.BL;
using MiroLin.Tech.BL.RecEngine;
using NHibernate;



namespace BRADEREX.Reconciliation.Web.Models
{
    public class RcnProcess2RuleVProfile : BaseViewModelProfile<RcnProcess2Rule, RcnProcess2RuleV>
    {
        public RcnProcess2RuleVProfile() : base()
        {
            this.MapEntitytoVM
                .ForMember(d => d.StatementRelation, opt => opt.MapFrom(s => s.Rule.StatementRelation))
                .ForMember(d => d.RedefineOptions, opt => opt.MapFrom(s => s.AnalyzePrereconciled != null || s.IsFirstMatchReconciled != null));



            this.MapVMtoEntity
                .EqualityComparison((vm, e) => vm.Id == e.Id)
                .ForSourceMember(s => s.RedefineOptions, opt => opt.DoNotValidate())
                .ForSourceMember(s => s.StatementRelation, opt => opt.DoNotValidate())
                .ForMember(e => e.ActualParamValues, opt => opt.Ignore()) //see AfterMap instead
                .ForMember(e => e.Process, opt => opt.Ignore())
                .ForMember(e => e.Rule, opt => opt.Ignore()) // the rule itself, not a copy: see AfterMap
                .AfterMap((vm, e) =>
                    {
                        //Ids (not entities!) need to be copied, because Proc is Entity!
                        ViewModelHelper.Mapper.Map<IDictionary<string, string>, IDictionary<string, string>>(vm.ActualParamValues, e.ActualParamValues);
                        e.Rule = vm.Rule;
                        if (vm.RedefineOptions) {
                            ViewModelHelper.Mapper.Map<bool?, bool?>(vm.AnalyzePrereconciled, e.AnalyzePrereconciled);
                            ViewModelHelper.Mapper.Map<bool?, bool?>(vm.IsFirstMatchReconciled, e.IsFirstMatchReconciled);
                        }
                        else {
                            // With both null, the next read gives RedefineOptions false.
                            e.AnalyzePrereconciled = null;
                            e.IsFirstMatchReconciled = null;
                        }
                    });
        }
 


    }
}
