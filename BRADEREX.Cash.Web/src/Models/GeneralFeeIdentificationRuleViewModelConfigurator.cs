/*
 * Sets up the edit form for a GeneralFeeIdentificationRuleVM by defining, grouping and linking its
 * fields. The InitializeCustomDisplay override runs the base setup and then DefineProperties. That
 * method places the matching conditions in one group and the fee, return code and fee account in a
 * second. The lookups are chained: branch, bank and company narrow the account list, bank narrows
 * the branch list, and the chosen fee fills a hidden subcategory id that narrows the return codes.
 */
using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using MiroLin.BL;
using MiroLin.Web.ViewModelConfiguration.CardGenerationManagement;
using MiroLin.Web.ViewModelConfiguration.ViewModelManagement.ConventionalAttributePropertyDescriptors;
using MiroLin.Web.ViewModelConfiguration.ViewModelManagement.MSDataAnnotationsPropertyDescriptors;
using BRADEREX.Cash.BL;
using BRADEREX.Cash.BL.Setup;
using BRADEREX.GeneralSetup.BL;


namespace BRADEREX.Cash.Web.Models
{
    public class GeneralFeeIdentificationRuleViewModelConfigurator : MiroLin.Web.ViewModelConfiguration.ViewModelConfigurator<GeneralFeeIdentificationRuleVM, int>
    {
        protected override void InitializeCustomDisplay()
        {
            // The base setup runs first, so these definitions are added on top of whatever the
            // base configurator has already set up.
            base.InitializeCustomDisplay();

            DefineProperties();
        }

        

        private void DefineProperties()
        {
            // Groups the condition fields under the ConditionTab label; balGroup1 below holds the
            // fee fields.
            var balGroup = new PropertyGroup(() => SR.ConditionTab);
            GroupPropertyDescriptor.SetGroup(DefineOrdered(e => e.Entity.FlowCode), balGroup);
            // SetGroup returns the descriptor it is given, so the Account descriptor can be kept
            // here and given its filters and lookup text next.
            var supplier2BankAccountPrDescriptor = GroupPropertyDescriptor.SetGroup(DefineOrdered(e => e.Entity.Account), balGroup);
            // Each tuple pairs a rule field with the Account2Cash path it filters on, plus a code
            // path. For example, with BankBranch.Id 7 chosen, only accounts whose Master.Branch.Id
            // is 7 are listed; bank and company narrow the same list through Master.Branch.Bank
            // and Master.AccOwner. The initialize entry copies the picked account's Id and
            // Master.Code into FeeAccount.
            PropertyDependanciesPropertyDescriptor.SetPropertyFilteredBy(
                supplier2BankAccountPrDescriptor,
                new List<Tuple<PropertyPathInfo, PropertyPathInfo, PropertyPathInfo>>
                        {
                            Tuple.Create(
                                PropertyPathInfo.Create<GeneralFeeIdentificationRule, int>(r => r.BankBranch.Id),
                                PropertyPathInfo.Create<Account2Cash, long, Account, long>(bE => bE.Master, dE => dE.Branch.Id),
                                PropertyPathInfo.Create<Account2Cash, long, Account, long>(bE => bE.Master, dE => dE.Branch.Code)),
                            Tuple.Create(
                                PropertyPathInfo.Create<GeneralFeeIdentificationRule, int>(r => r.Bank.Id),
                                PropertyPathInfo.Create<Account2Cash, long, Account, long>(bE => bE.Master, dE => dE.Branch.Bank.Id),
                                PropertyPathInfo.Create<Account2Cash, long, Account, long>(bE => bE.Master, dE => dE.Branch.Bank.Code)),
                            Tuple.Create(
                                PropertyPathInfo.Create<GeneralFeeIdentificationRule, int>(r => r.Company.Id),
                                PropertyPathInfo.Create<Account2Cash, int>(a => a.Master.AccOwner.Id),
                                PropertyPathInfo.Create<Account2Cash, string>(a => a.Master.AccOwner.Code))
                        },
                new List<InitializePropertyInfo>
                        {
                            new InitializePropertyInfo
                                {
                                    TargetProperty = PropertyPathInfo.Create<GeneralFeeIdentificationRule, long>(e => e.FeeAccount.Id),
                                    SourceIdProperty = PropertyPathInfo.Create<Account2Cash, long>(e => e.Id),
                                    SourceTextProperty = PropertyPathInfo.Create<Account2Cash, string>(e => e.Master.Code)
                                }
                        });
            LookupDisplayPropertyDescriptor.SetLookupDisplayProperty<Account2Cash>(supplier2BankAccountPrDescriptor, e => e.Master.Code);


            var bankBranchPrDescriptor = DefineOrdered(e => e.Entity.BankBranch);
            GroupPropertyDescriptor.SetGroup(bankBranchPrDescriptor, balGroup);
            // The branch list keeps only branches whose Bank.Id equals the Bank.Id chosen on the
            // rule.
            PropertyDependanciesPropertyDescriptor.SetPropertyFilteredBy(
                bankBranchPrDescriptor,
                PropertyPathInfo.Create<GeneralFeeIdentificationRule, int>(e => e.Bank.Id),
                PropertyPathInfo.Create<BankBranch, int>(e => e.Bank.Id),
                PropertyPathInfo.Create<BankBranch, string>(e => e.Bank.Code),
                "Equal", false, false);

            GroupPropertyDescriptor.SetGroup(DefineOrdered(e => e.Entity.Bank), balGroup);
            GroupPropertyDescriptor.SetGroup(DefineOrdered(e => e.Entity.Company), balGroup);
            GroupPropertyDescriptor.SetGroup(DefineOrdered(e => e.Entity.StartDate), balGroup);
            GroupPropertyDescriptor.SetGroup(DefineOrdered(e => e.Entity.EndDate), balGroup);


            var balGroup1 = new PropertyGroup(() => BRADEREX.Cash.BL.SR.GeneralFeeIdentificationRule);
            // Read this from the inside out: Fee is defined, then grouped, then set so that
            // choosing a GeneralFee writes its FlowSubcategory.Id into FlowSubcategoryId. Each fee
            // is shown by its Code.
            LookupDisplayPropertyDescriptor.SetLookupDisplayProperty(
                PropertyDependanciesPropertyDescriptor.SetInitialisedProperties(
                    GroupPropertyDescriptor.SetGroup(DefineOrdered(e => e.Entity.Fee), balGroup1),
                    PropertyPathInfo.Create<GeneralFeeIdentificationRuleVM, int>(p => p.FlowSubcategoryId),
                    PropertyPathInfo.Create<GeneralFee, int>(p => p.FlowSubcategory.Id),
                    PropertyPathInfo.Create<GeneralFee, int>(p => p.FlowSubcategory.Id)),
                new PropertyPathInfo((Expression<Func<GeneralFee, string>>)(e => e.Code)));
            // RetCode's FlowCode list is filtered with an Equal match on FlowSubcategory.Id
            // against FlowSubcategoryId. For example, picking a fee in subcategory 3 leaves only
            // flow codes of subcategory 3.
            LookupDisplayPropertyDescriptor.SetLookupDisplayProperty(
                PropertyDependanciesPropertyDescriptor.SetPropertyFilteredBy(
                    GroupPropertyDescriptor.SetGroup(DefineOrdered(e => e.Entity.RetCode), balGroup1),
                    PropertyPathInfo.Create<GeneralFeeIdentificationRuleVM, int>(p => p.FlowSubcategoryId),
                    PropertyPathInfo.Create<FlowCode, int>(p => p.FlowSubcategory.Id),
                    PropertyPathInfo.Create<FlowCode, int>(p => p.FlowSubcategory.Id),
                    "Equal", false, false),
                new PropertyPathInfo((Expression<Func<FlowCode, string>>)(e => e.Code)));
            LookupDisplayPropertyDescriptor.SetLookupDisplayProperty(
                GroupPropertyDescriptor.SetGroup(DefineOrdered(e => e.Entity.FeeAccount), balGroup1),
                new PropertyPathInfo((Expression<Func<Account2Cash, string>>)(e => e.Master.Code)));
            // FlowSubcategoryId is a hidden input, so the value set from the fee travels with the
            // form for the RetCode filter to read.
            HiddenInputPropertyDescriptor.SetHiddenInput(DefineOrdered(e => e.Entity.FlowSubcategoryId), false, true);
        }
    }
}
