/*
 * View model for a reconciliation process rule that adds screen-only flags to the entity.
 * Initialize copies an entity's values into this instance through the shared mapper, and
 * MapToModel copies them back onto Owner.
 */
using System.ComponentModel.DataAnnotations;
using BRADEREX.Cash.BL.Setup.AutoRec;
using MiroLin.BL;
using MiroLin.BL.Localization;
using MiroLin.Tech.BL.RecEngine;
using MiroLin.Web.ViewModels;


namespace BRADEREX.Cash.Web.Models
{
    [DisplayEntityName("RcnProcess", typeof(SR))]
    [NonMapped]
    public class CashRcnProcess2RuleV : CashRcnProcess2Rule, IViewModel<CashRcnProcess2Rule>
    {
        public StatementRelation StatementRelation { get; set; }

        [Display(Name="RedefineOptions", ResourceType = typeof(SR))]
        public bool RedefineOptions { get; set; }

        public bool UseVMValidationOnModelBind { get; set; } = true;

        public bool Default { get; set; }

        public IEntity Owner { get; set; }

        public bool WithExtenders { get; set; }

        public void Initialize(IEntity entity)
        {
            ViewModelHelper.Mapper.Map<IEntity, CashRcnProcess2RuleV>(entity, this);
        }

        public void MapToModel()
        {
            // Owner must be set to a CashRcnProcess2Rule before MapToModel runs, or this cast
            // throws; the mapper then writes the edited values into that same object.
            var model = (CashRcnProcess2Rule)Owner;
            ViewModelHelper.Mapper.Map(this, model);
        }
    }
}
