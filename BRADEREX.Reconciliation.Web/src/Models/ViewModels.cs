/*
 * Defines view models for reconciliation process setup. They copy data to and from their entities
 * through the shared ViewModelHelper.Mapper: Initialize fills the view model from an entity, and
 * MapToModel writes it back into the entity held in Owner. Owner must therefore be set to the
 * matching entity type before MapToModel is called. A validator on the rule view model rejects
 * parameter-driven rules that have blank parameter values.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Linq;
using AutoMapper;
using NHibernate.Validator.Constraints;
using MiroLin.BL;
using MiroLin.BL.Localization;
using MiroLin.BL.Validation;
using MiroLin.Tech.BL.RecEngine;
using MiroLin.Web.ViewModels;
using MiroLin.Web.Models.Validation;
using MiroLin.Tools;
using BRADEREX.GeneralSetup.BL;
using BRADEREX.Reconciliation.BL;
using BRADEREX.Reconciliation.BL.Setup;
using BRADEREX.Reconciliation.Web;
using BRADEREX.Reconciliation.Web.Models;
namespace BRADEREX.Reconciliation.Web.Models 
{
    [DisplayEntityName("RcnProcess", typeof(SR))]
    [NonMapped]
    public class RcnProcess2RuleV : RcnProcess2Rule, IViewModel<RcnProcess2Rule>
    {
        public StatementRelation StatementRelation { get; set; }

        [Display(Name = "RedefineOptions", ResourceType = typeof(SR))]
        public bool RedefineOptions { get; set; }

        #region IViewModel members

        public bool Default { get; set; }
        #endregion
        public void Initialize(IEntity entity)
        {
            ViewModelHelper.Mapper.Map(entity, this);
        }


        public IEntity Owner { get; set; }

        public bool WithExtenders { get; set; }

        public void MapToModel()
        {
            // The cast throws if Owner holds another entity type, while a null Owner passes the
            // cast as null.
            RcnProcess2Rule cel = (RcnProcess2Rule) this.Owner;
            ViewModelHelper.Mapper.Map(this, cel);
        }

        public bool UseVMValidationOnModelBind { get; set; } = true;
    }
}

namespace BRADEREX.Reconciliation.Web.Models 
{
    public class RcnProcess2RuleVValidator : ValidationDefEx<RcnProcess2RuleV>
    {
        public RcnProcess2RuleVValidator()
        {                        
            // Validation fails when the linked rule is parameter-driven and any parameter value is
            // null or empty. For example, values {a:"x", b:""} fail. The message is formatted with
            // the rule Code and attached to ActualParamValues, and the check is tagged to run only
            // during view-model validation.
            ValidateInstance.By((p2r,validationContext) =>
            {
                // This test reads the linked Rule's StatementRelation, not the StatementRelation
                // property declared on the view model.
                if (p2r.Rule.StatementRelation == StatementRelation.Paramaters && p2r.ActualParamValues.Any(v => String.IsNullOrEmpty(v.Value)))
                {
                    validationContext.AddInvalid<RcnProcess2RuleV, IDictionary<string, string>>(String.Format(Cult.Inv(), SR.Val_BnkAndGlMandatory, p2r.Rule.Code), pp => pp.ActualParamValues);
                    return false;
                }
                return true;
            }).WithTags(VMvalidation.VM_VALIDATION_ONLY_ARR);
        }
    }
}

namespace BRADEREX.Reconciliation.Web.Models 
{
    /// <summary>Reconcialition processes - setup </summary>
    [DisplayEntityName("ReconciliationProcess", typeof(SR))][DisplayResource(typeof(SR))]
    public class RcnProcessVM : RcnProcess, IViewModel<RcnProcess>
    {

        public override ISet<RcnProcess2Rule> Rules { get; set; }

        public virtual List<RcnProcess2RuleV> RulesR { get; set; }

        public virtual List<RcnProcess2RuleV> RulesC { get; set; }

        #region IViewModel members

        public void Initialize(IEntity entity)
        {
            ViewModelHelper.Mapper.Map((RcnProcess) entity, this);
        }


        public void MapTo(IEntity entity)
        {
            ViewModelHelper.Mapper.Map(this, (RcnProcess) entity);
        }

        #endregion

        #region IUserCardEntity members

        public IEntity Owner { get; set; }

        /// <summary>
        /// Delegates to MapTo, whose cast to RcnProcess throws if Owner holds another type.
        /// </summary>
        public void MapToModel()
        {
            MapTo(this.Owner);
        }

        /// <summary>
        /// Default and WithExtenders start true here, whereas on RcnProcess2RuleV they start false.
        /// </summary>
        public bool Default { get; set; } = true;

        public bool WithExtenders { get; set; } = true;

        public bool UseVMValidationOnModelBind { get; set; } = true;
        #endregion
    }
}
