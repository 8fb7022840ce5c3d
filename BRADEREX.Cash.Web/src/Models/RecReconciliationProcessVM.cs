/*
 * The view model carries a reconciliation process to and from the UI with its rule links split
 * into two lists, and the profile configures the AutoMapper maps both ways. Initialize fills the
 * view model from an entity, while MapTo, and MapToModel through Owner, write it back. Writing
 * back merges both lists into the entity's Rules set and points each link at that entity.
 */
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.UI.WebControls;
using BRADEREX.Cash.BL.Setup.AutoRec; 
using GenSetBL = BRADEREX.GeneralSetup.BL; 
using MiroLin.BL;
using MiroLin.Tech.BL.RecEngine;
using MiroLin.Tools;
using MiroLin.Web.Models;
using MiroLin.Web.ViewModels;
using MiroLin.BL.Validation;
using AutoMapper;
using MiroLin.BL.Localization;

namespace BRADEREX.Cash.Web.Models
{
    using Cash = BRADEREX.Cash.BL.Setup.AutoRec;

    [DisplayEntityName("ReconciliationProcess", typeof(SR))]
    public class CashRcnProcessVM : Cash.CashRcnProcess, IViewModel<Cash.CashRcnProcess>
    {
        // Перекрываю Rules
        public override System.Collections.Generic.ISet<Cash.CashRcnProcess2Rule> Rules { get; set; }
        /// <summary>
        /// Filled only from links whose rule type is not Generation, so with RulesG it covers every
        /// link.
        /// </summary>
        public virtual System.Collections.Generic.IList<CashRcnProcess2RuleV> RulesR { get; set; }
        public virtual System.Collections.Generic.IList<CashRcnProcess2RuleV> RulesG { get; set; }

        public void Initialize(IEntity entity)
        {
            ViewModelHelper.Mapper.Map<Cash.CashRcnProcess, CashRcnProcessVM>((Cash.CashRcnProcess)entity, this);
        }

        public void MapTo(IEntity entity)
        {
            ViewModelHelper.Mapper.Map<CashRcnProcessVM, Cash.CashRcnProcess>(this, (Cash.CashRcnProcess)entity);
        }

        public bool UseVMValidationOnModelBind { get; set; }

        public bool Default { get; set; } = true;
        public bool WithExtenders { get; set; } = true;
        public IEntity Owner { get; set; }
        /// <summary>
        /// Owner must be set first, since MapTo casts it to CashRcnProcess.
        /// </summary>
        public void MapToModel()
        {
            MapTo(this.Owner);
        }

    }

    public class RcnProcessProfile : BaseViewModelProfile<Cash.CashRcnProcess, CashRcnProcessVM>
    {
        public RcnProcessProfile()
            : base()
        {
            // Rules is skipped here and rebuilt through RulesR and RulesG, which filter the same
            // set by rule type.
            MapEntitytoVM.ForMember(e => e.ActualParamValues, opt => opt.Ignore())
                         .ForMember(e => e.Rules, opt => opt.Ignore())       // Маппинг сложного объекта (Rules) приведит к StackOverflow.
                         .ForMember(e => e.RulesR, opt => opt.MapFrom(e => e.Rules.Where(c => c.Rule.RuleType != RuleType.Generation)))
                         .ForMember(e => e.RulesG, opt => opt.MapFrom(e => e.Rules.Where(c => c.Rule.RuleType == RuleType.Generation)))
                         .AfterMap((e, vm) => { 
                             // Id 0 marks a process not yet saved, so these defaults apply only to
                             // a new one and never overwrite stored values.
                             if (e.Id == 0) // Only for  opening CREATE window! After this default values can be changed by user.
                             {
                                 vm.IsEmptyStringsEqual = true;
                                 vm.HandleEntryByOneRule = true;
                             }
                         });

            // The AfterMap unions RulesR and RulesG, dropping links equal in both, then sets each
            // link's Process so it refers back to this entity.
            MapVMtoEntity.ForMember(e => e.ActualParamValues, opt => opt.Ignore())
                         .ForMember(e => e.Rules, opt => opt.Ignore())       // Маппинг сложного объекта (Rules) приведит к StackOverflow    
                         .ForSourceMember(e => e.RulesR, opt => opt.DoNotValidate())
                         .ForSourceMember(e => e.RulesG, opt => opt.DoNotValidate())
                         .AfterMap((vm, e) => { ViewModelHelper.Mapper.Map<IEnumerable<CashRcnProcess2RuleV>, ISet<CashRcnProcess2Rule>>(vm.RulesR.Union(vm.RulesG), e.Rules); foreach (var link in e.Rules) link.Process = e; });
        }
    }

}
