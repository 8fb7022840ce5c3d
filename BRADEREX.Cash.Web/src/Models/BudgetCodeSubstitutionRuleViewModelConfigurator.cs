/*
 * Configures how a BudgetCodeSubstitutionRule is shown and edited, placing its fields in two
 * property groups: a condition group and a budget code group. Inside InitializeCustomDisplay each
 * Define call picks one entity property and chains its display order, its group and its lookup
 * text format. Some lookups also get filters that tie their choices to other fields of the same
 * rule. The shared pOrder counter gives all fields one running order across both groups, so a
 * field inserted in the middle shifts every later one.
 */
using FastEnumUtility;
using BRADEREX.Cash.BL.Data;
using BRADEREX.Cash.BL.Setup;
using BRADEREX.Cash.Web;
using BRADEREX.GeneralSetup.BL;
using MiroLin.BL;
using MiroLin.BL.Localization;
using MiroLin.Tools;
using MiroLin.Web.Extenders;
using MiroLin.Web.ViewModelConfiguration;
using MiroLin.Web.ViewModelConfiguration.CardGenerationManagement;
using MiroLin.Web.ViewModelConfiguration.Metadata;
using MiroLin.Web.ViewModelConfiguration.ViewModelManagement.ConventionalAttributePropertyDescriptors;
using System.Collections.Generic;

namespace BRADEREX.Cash.Web.Models
{
    // ReSharper disable once UnusedType.Global
     
	public class BudgetCodeSubstitutionRuleViewModelConfigurator : ViewModelConfigurator<BudgetCodeSubstitutionRule, int>
    {
		protected override void InitializeCustomDisplay()
		{
            base.InitializeCustomDisplay();
			// Account takes 0 as is, and each later ++pOrder pre-increments, so Company gets 1,
			// BankBranch 2 and so on up to BudgetCode at 10.
			int pOrder = 0;

			var conditionTabGroup = new PropertyGroup(() => SR.ConditionTab);

            // Account lookup items read as "Code - Description" of their Master. Each tuple names
            // a rule property, the lookup-side Id path it is matched against and a Description
            // path; the three tuples tie the choice to the rule's BankBranch, Bank and Company.
            Define(e => e.Entity.Account)
                .SetPropertyOrder(pOrder)
                .SetGroup(conditionTabGroup)
                .SetLookupDisplayProperty<BRADEREX.Cash.BL.Setup.Account2Cash>("{0} - {1}", i => i.Master.Code, i => i.Master.Description)
                .SetPropertyFilteredBy(
                     new List<System.Tuple<PropertyPathInfo, PropertyPathInfo, PropertyPathInfo>>
                     {
                         System.Tuple.Create(PropertyPathInfo.Create((BudgetCodeSubstitutionRule e) => e.BankBranch.Id),
                           PropertyPathInfo.Create((Account2Cash b) => b.Master, (Account d) => d.Branch.Id), 
                           PropertyPathInfo.Create((Account2Cash b) => b.Master, (Account d) => d.Branch.Description)),
                         System.Tuple.Create(PropertyPathInfo.Create((BudgetCodeSubstitutionRule e) => e.Bank.Id),
                            PropertyPathInfo.Create((Account2Cash b) => b.Master, (Account d) => d.Branch.Bank.Id),
                            PropertyPathInfo.Create((Account2Cash b) => b.Master, (Account d) => d.Branch.Bank.Description)),
                         System.Tuple.Create(PropertyPathInfo.Create((BudgetCodeSubstitutionRule e) => e.Company.Id),
                           PropertyPathInfo.Create((Account2Cash e) => e.Master.AccOwner.Id),
                           PropertyPathInfo.Create((Account2Cash e) => e.Master.AccOwner.Description))
                     });
                
            Define(e => e.Entity.Company).SetPropertyOrder(++pOrder).SetGroup(conditionTabGroup)
				.SetLookupDisplayProperty<BRADEREX.GeneralSetup.BL.Company>("{0} - {1}", e => e.Code, e => e.Description);
            
            // BankBranch choices are narrowed by the rule's selected Bank, compared with the
            // "Equal" operator against each branch's Bank.Id.
            Define(e => e.Entity.BankBranch).SetPropertyOrder(++pOrder).SetGroup(conditionTabGroup)
                .SetPropertyFilteredBy(PropertyPathInfo.Create((BudgetCodeSubstitutionRule e) => e.Bank.Id),
                    PropertyPathInfo.Create((BankBranch e) => e.Bank.Id),
                    PropertyPathInfo.Create((BankBranch e) => e.Bank.Description), "Equal", false, false)
                .SetLookupDisplayProperty<BRADEREX.GeneralSetup.BL.BankBranch>("{0} - {1}", e => e.Code, e => e.Description);

            Define(e => e.Entity.Bank).SetPropertyOrder(++pOrder).SetGroup(conditionTabGroup)
                .SetLookupDisplayProperty<BRADEREX.GeneralSetup.BL.Bank>("{0} - {1}", e => e.Code, e => e.Description);


            Define(e => e.Entity.FlowSubcategory).SetPropertyOrder(++pOrder).SetGroup(conditionTabGroup)
                .SetLookupDisplayProperty<BRADEREX.Cash.BL.Setup.FlowSubcategory>("{0} - {1}", e => e.Code, e => e.Description);

            // Same single-key filter pattern as BankBranch: FlowCode choices follow the rule's
            // selected FlowSubcategory.
            Define(e => e.Entity.FlowCode)
                .SetPropertyOrder(++pOrder)
                .SetGroup(conditionTabGroup)
                .SetPropertyFilteredBy(PropertyPathInfo.Create((BudgetCodeSubstitutionRule e) => e.FlowSubcategory.Id),
                    PropertyPathInfo.Create((FlowCode e) => e.FlowSubcategory.Id),
                    PropertyPathInfo.Create((FlowCode e) => e.FlowSubcategory.Description), "Equal", false, false)
                .SetLookupDisplayProperty<BRADEREX.Cash.BL.Setup.FlowCode>("{0} - {1}", e => e.Code, e => e.Description);

            // Shown as a tree of CashFlow properties; the lambda defers looking up CashFlow's
            // registered Guid and localized caption until the framework invokes it.
            Define(e => e.Entity.CashFlowField)
                .SetPropertyOrder(++pOrder)
                .SetGroup(conditionTabGroup)
                .SetCustomType(CustomType.TreeView)
                .SetPropertyPathEntityType(() => new KeyValuePair<System.Guid, string>(ClassesByIdRegistry.GetIdByTypeAsGuid(typeof(CashFlow)), LocalizationHelper.GetEntityCaption(typeof(CashFlow))), TreeType.Properties);

            Define(e => e.Entity.CashFlowFieldValue).SetPropertyOrder(++pOrder).SetGroup(conditionTabGroup);
            Define(e => e.Entity.IsSubstring).SetPropertyOrder(++pOrder).SetGroup(conditionTabGroup);
            Define(e => e.Entity.StartPosition).SetPropertyOrder(++pOrder).SetGroup(conditionTabGroup);

            // BudgetCode is the only field outside the condition group, yet it continues the same
            // counter.
            var budgetCodeTab = new PropertyGroup(() => BRADEREX.Cash.BL.SR.BudgetCode);
            Define(e => e.Entity.BudgetCode).SetPropertyOrder(++pOrder).SetGroup(budgetCodeTab).SetLookupDisplayProperty<BRADEREX.GeneralSetup.BL.BudgetCode>("{0} - {1}", e => e.Code, e => e.Description);

        }
    }
}
