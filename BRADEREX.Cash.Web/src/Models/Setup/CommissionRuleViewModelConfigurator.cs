/*
 * Builds the edit card for CommissionRuleVM. InitializeCustomDisplay runs the base setup and then
 * ConfigureProperties, which places all nine properties on one selected page in a single page
 * group. The properties are split into five property groups: identification, commission, flow
 * codes, posting and applied period. One local counter gives them consecutive display orders.
 * Several lookups are narrowed by other selections on the same card: the account by branch, bank
 * and company, and the branch by bank. The posting flow code is filtered by FlowSubcategoryId, the
 * value the commission lookup is configured to initialise.
 */
using BRADEREX.Cash.BL.Setup;
using BRADEREX.GeneralSetup.BL;
using BRADEREX.GeneralSetup.Web;
using MiroLin.BL;
using MiroLin.Web.ViewModelConfiguration;
using MiroLin.Web.ViewModelConfiguration.ViewModelManagement.ConventionalAttributePropertyDescriptors;
using MiroLin.Web.ViewModelConfiguration.ViewModelManagement.MSDataAnnotationsPropertyDescriptors;
using MiroLin.Web.ViewModelConfiguration.CardGenerationManagement;
using System;
using System.Collections.Generic;

namespace BRADEREX.Cash.Web.Models.Setup
{
    public class CommissionRuleViewModelConfigurator : ViewModelConfigurator<CommissionRuleVM, int>
    {

        protected override void InitializeCustomDisplay() {
            base.InitializeCustomDisplay();

            ConfigureProperties();
        }

        private void ConfigureProperties() {

            var page1Group = new PageGroup(0, true);
            // Account takes order 0 directly and every later property pre-increments the counter,
            // giving 1 through 8 (Branch 1, Bank 2, Company 3, Commission 4, FlowCodes 5, Cmnflow
            // 6, StartDate 7, DateEnd 8). A property inserted here must also use ++order_count, or
            // two properties would share an order.
            int order_count = 0;

            var page1 = new Page(() => GeneralSetup.Web.SR.GeneralInfo, selected: true);
            // The Identification group holds Account, BankBranch, Bank and Company.
            var propertyGroup1 = new PropertyGroup(() => SR.Identification, new TableLayoutBuilder(new PropertiesLayoutBuilder(), true, null), null, true, true);
            // The account lookup displays the master account code. Each filter tuple pairs a rule
            // field (branch id, bank id or company id) with an id path and a code path on
            // Account2Cash, both reached through Master. This ties the account choice to the
            // branch, bank and company selected on the rule.
            Define(e => e.Entity.Account)
                .SetPageToGroup(page1Group, page1)
                .SetGroup(propertyGroup1)
                .SetPropertyOrder(order_count).SetDisplayName(BRADEREX.GeneralSetup.BL.SR.Account)
                .SetLookupDisplayProperty<Account2Cash>(t => t.Master.Code)
                .SetPropertyFilteredBy(new List<Tuple<PropertyPathInfo, PropertyPathInfo, PropertyPathInfo>>{
                    Tuple.Create(PropertyPathInfo.Create<CommissionRuleVM, int>(r => r.BankBranch.Id),
                        PropertyPathInfo.Create<Account2Cash,long,GeneralSetup.BL.Account,long>(bE => bE.Master, dE => dE.Branch.Id),
                        PropertyPathInfo.Create<Account2Cash,long,GeneralSetup.BL.Account,long>(bE => bE.Master, dE => dE.Branch.Code)),
                    Tuple.Create(PropertyPathInfo.Create<CommissionRuleVM, int>(r => r.Bank.Id),
                        PropertyPathInfo.Create<Account2Cash, long, GeneralSetup.BL.Account, long>(bE => bE.Master, dE => dE.Branch.Bank.Id),
                        PropertyPathInfo.Create<Account2Cash, long, GeneralSetup.BL.Account, long>(bE => bE.Master, dE => dE.Branch.Bank.Code)),
                    Tuple.Create(PropertyPathInfo.Create<CommissionRuleVM, int>(r => r.Company.Id),
                        PropertyPathInfo.Create<Account2Cash, int>(a => a.Master.AccOwner.Id), PropertyPathInfo.Create<Account2Cash, string>(a => a.Master.AccOwner.Code))
                }, null, null);

            // Branch candidates are narrowed by the selected bank, matching the rule's Bank.Id
            // against BankBranch.Bank.Id. No lookup display property is set for this field.
            Define(e => e.Entity.BankBranch)
                .SetPageToGroup(page1Group, page1)
                .SetGroup(propertyGroup1)
                .SetPropertyOrder(++order_count).SetDisplayName(BRADEREX.GeneralSetup.BL.SR.Branch)
                .SetPropertyFilteredBy(new List<Tuple<PropertyPathInfo, PropertyPathInfo, PropertyPathInfo>>{
                    Tuple.Create(PropertyPathInfo.Create<CommissionRuleVM, int>(r => r.Bank.Id),
                        PropertyPathInfo.Create<BankBranch, int>(a => a.Bank.Id), PropertyPathInfo.Create<BankBranch, string>(a => a.Bank.Description))
                }, null, null);

            // Bank and Company lookups both display the Description field.
            Define(e => e.Entity.Bank)
               .SetPageToGroup(page1Group, page1)
               .SetGroup(propertyGroup1)
               .SetPropertyOrder(++order_count).SetDisplayName(BRADEREX.GeneralSetup.BL.SR.Bank)
               .SetLookupDisplayProperty<GeneralSetup.BL.Bank>(e => e.Description);

            Define(e => e.Entity.Company)
               .SetPageToGroup(page1Group, page1)
               .SetGroup(propertyGroup1)
               .SetPropertyOrder(++order_count).SetDisplayName(BRADEREX.GeneralSetup.BL.SR.Company)
               .SetLookupDisplayProperty<GeneralSetup.BL.Company>(e => e.Description);

            var propertyGroup3 = new PropertyGroup(() => BRADEREX.Cash.BL.SR.Commission, new TableLayoutBuilder(new PropertiesLayoutBuilder(), true, null), null, true, true);
            // The commission lookup displays Code. SetInitialisedProperties pairs the rule's
            // FlowSubcategoryId with the chosen Commission's FlowSubcategory.Id path, which is
            // given twice.
            Define(e => e.Entity.Commission)
               .SetPageToGroup(page1Group, page1)
               .SetGroup(propertyGroup3)
               .SetPropertyOrder(++order_count)
               .SetLookupDisplayProperty<Commission>(e => e.Code)
               .SetInitialisedProperties(
                    PropertyPathInfo.Create<CommissionRuleVM, int>(p => p.FlowSubcategoryId),
                    PropertyPathInfo.Create<Commission, int>(p => p.FlowSubcategory.Id),
                    PropertyPathInfo.Create<Commission, int>(p => p.FlowSubcategory.Id)
                );

            var propertyGroup2 = new PropertyGroup(() => BRADEREX.Cash.BL.SR.FlowCodes, new TableLayoutBuilder(new PropertiesLayoutBuilder(), true, null), null, true, true);
            Define(e => e.Entity.FlowCodes)
               .SetPageToGroup(page1Group, page1)
               .SetPropertyOrder(++order_count).SetGroup(propertyGroup2);

            var propertyGroup5 = new PropertyGroup(() => BRADEREX.Cash.BL.SR.Posting, new TableLayoutBuilder(new PropertiesLayoutBuilder(), true, null), null, true, true);
            // The posting flow code lookup displays Description. It is filtered with "Equal", so
            // FlowCode.FlowSubcategory.Id must match the rule's FlowSubcategoryId, the value
            // linked to the commission choice above.
            Define(e => e.Entity.Cmnflow)
               .SetPageToGroup(page1Group, page1)
               .SetPropertyOrder(++order_count)
               .SetLookupDisplayProperty<FlowCode>(e => e.Description)
               .SetGroup(propertyGroup5)
               .SetPropertyFilteredBy(
                    PropertyPathInfo.Create<CommissionRuleVM, int>(p => p.FlowSubcategoryId),
                    PropertyPathInfo.Create<FlowCode, int>(p => p.FlowSubcategory.Id),
                    PropertyPathInfo.Create<FlowCode, int>(p => p.FlowSubcategory.Id),
                    "Equal", false, false
             );

            // This group's TableLayoutBuilder gets an extra argument, 2, while the other groups
            // use the three-argument form.
            var propertyGroup4 = new PropertyGroup(() => BRADEREX.Cash.BL.SR.AppliedPeriod, new TableLayoutBuilder(new PropertiesLayoutBuilder(), true, null,2), null, true, true);
            Define(e => e.Entity.StartDate)
               .SetPageToGroup(page1Group, page1)
               .SetPropertyOrder(++order_count)
               .SetGroup(propertyGroup4);
            // Only DateEnd gets an explicit display name, taken from the Cash resources. StartDate
            // keeps whatever name it would otherwise have.
            Define(e => e.Entity.DateEnd)
               .SetPageToGroup(page1Group, page1)
               .SetPropertyOrder(++order_count)
               .SetDisplayName(BRADEREX.Cash.BL.SR.DateEnd)
               .SetGroup(propertyGroup4);
        }
    }
}
