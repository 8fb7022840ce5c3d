using System.Collections.Generic;
using BRADEREX.Cash.BL.Setup;
using BRADEREX.Cash.BL.Setup.AutoRec;
using BRADEREX.GeneralSetup.BL;
using MiroLin.Web.ViewModels;
using ALRIMEX.Web.Main.Models.AutomaticReconciliation;

namespace BRADEREX.Cash.Web.Models
{
    /// <summary>
    /// The cash reconciliation rule card's view model: the rule with the card's criteria and filter tables per side
    /// (1 = bank transactions, 2 = cash flows) and the statement types and flow codes each side takes (the second pair
    /// for generation rules). Owner is the stored rule being edited.
    /// </summary>
    [MiroLin.BL.NonMapped]
    public class CashRcnRuleVM : CashRcnRule, IViewModel<CashRcnRule>
    {
        public virtual CashRcnRule Owner { get; set; }
        MiroLin.BL.IEntity IViewModel.Owner { get => Owner; set => Owner = (CashRcnRule)value; }
        public virtual bool UseVMValidationOnModelBind { get; set; }
        public virtual bool Default { get; set; }
        public virtual bool WithExtenders { get; set; }
        public void Initialize(MiroLin.BL.IEntity entity) => ViewModelHelper.Mapper.Map((CashRcnRule)entity, this);
        public void MapToModel() => ViewModelHelper.Mapper.Map(this, Owner);
        public virtual ISet<CriteriaV> Criterias1 { get; set; } = new HashSet<CriteriaV>();
        public virtual ISet<CriteriaV> Criterias2 { get; set; } = new HashSet<CriteriaV>();
        public virtual ISet<FilterV> Filters1 { get; set; } = new HashSet<FilterV>();
        public virtual ISet<FilterV> Filters2 { get; set; } = new HashSet<FilterV>();
        public virtual ISet<BnkStatementType> BankStatementsTp { get; set; } = new HashSet<BnkStatementType>();
        public virtual ISet<BnkStatementType> BankStatementsTp1 { get; set; } = new HashSet<BnkStatementType>();
        public virtual ISet<FlowCode> CashStatementsTp { get; set; } = new HashSet<FlowCode>();
        public virtual ISet<FlowCode> CashStatementsTp1 { get; set; } = new HashSet<FlowCode>();
    }

    public class CashRcnRuleVMProfile : BaseViewModelProfile<CashRcnRule, CashRcnRuleVM> { }
}
