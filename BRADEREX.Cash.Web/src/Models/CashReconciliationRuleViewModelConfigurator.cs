using BRADEREX.Cash.BL.Data;
using MiroLin.Tech.BL.RecEngine;
using MiroLin.Web.ViewModelConfiguration.CardGenerationManagement;
using MiroLin.Web.ViewModelConfiguration.Metadata;
using MiroLin.Web.ViewModelConfiguration.ViewModelManagement.ConventionalAttributePropertyDescriptors;
using MiroLin.Web.ViewModelConfiguration.ViewModelManagement.MSDataAnnotationsPropertyDescriptors;
using ALRIMEX.Web.Main.Models.AutomaticReconciliation;

namespace BRADEREX.Cash.Web.Models
{
    /// <summary>
    /// The cash reconciliation rule's card: its code and description, its type (set by the action that creates it), the
    /// statement relation, the group capacity, the copy scheme, the amount floor and the discrepancy limit; side 1 is the bank transactions,
    /// side 2 the cash flows.
    /// </summary>
    public class CashReconciliationRuleViewModelConfigurator : ReconciliationRuleBaseViewModelConfigurator<CashRcnRuleVM, BankTransaction, CashFlow>
    {
        public override string GetCaptionId(object entity) => GetCaptionIdFromEntity(x => x.Entity.Code, entity);

        protected override void InitializeCustomDisplay()
        {
            base.InitializeCustomDisplay();
            var main = new PropertyGroup(() => ALRIMEX.Web.Main.SR.General, new TableLayoutBuilder(new PropertiesLayoutBuilder()));
            DefineOrdered(e => e.Entity.Code).SetGroup(main);
            DefineOrdered(e => e.Entity.Description).SetGroup(main);
            DefineOrdered(e => e.Entity.RuleType).SetGroup(main).SetDisabled();
            DefineOrdered(e => e.Entity.StatementRelation).SetEnumChoice(true, false).SetGroup(main);
            DefineOrdered(e => e.Entity.MaxGroupCapacity).SetGroup(main);
            DefineOrdered(e => e.Entity.CopyScheme).SetGroup(main).SetLookupDisplayProperty<BRADEREX.Cash.BL.Setup.CopySchemeConfig.CopyScheme>(s => s.Name);
            DefineOrdered(e => e.Entity.AmountFloor).SetGroup(main);
            DefineOrdered(e => e.Entity.ExceedAmount).SetGroup(main);
            DefineOrdered(e => e.Entity.DiscrAmount).SetGroup(main);
            DefineOrdered(e => e.Entity.DiscrIsPercentage).SetGroup(main);
            DefineOrdered(e => e.Entity.DiscrCurrency).SetGroup(main);
            // The rule's parameters, elements and process links, and the card's criteria, filter and type tables, are not
            // edited on this card.
            foreach (var table in new System.Linq.Expressions.Expression<System.Func<MiroLin.BL.EntityWithExtenders<CashRcnRuleVM, long>, object>>[]
                { e => e.Entity.Params, e => e.Entity.Elements, e => e.Entity.Processes, e => e.Entity.Criterias1, e => e.Entity.Criterias2, e => e.Entity.Filters1,
                  e => e.Entity.Filters2, e => e.Entity.BankStatementsTp, e => e.Entity.BankStatementsTp1, e => e.Entity.CashStatementsTp, e => e.Entity.CashStatementsTp1 })
                Define(table).SetToSkip();
        }
    }
}
