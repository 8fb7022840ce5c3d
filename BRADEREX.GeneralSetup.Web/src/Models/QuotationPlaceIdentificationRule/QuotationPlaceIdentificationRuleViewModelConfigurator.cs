/*
 * Sets the edit display of a quotation place identification rule. Bank and Branch sit in a
 * condition group and QuotationPlace in its own group, with orders 0, 1 and 2. Each lookup shows
 * "Code - Description", and the Branch lookup is filtered by the chosen Bank.
 */
using BRADEREX.GeneralSetup.BL;
using MiroLin.BL;
using MiroLin.Web.ViewModelConfiguration;
using MiroLin.Web.ViewModelConfiguration.CardGenerationManagement;
using MiroLin.Web.ViewModelConfiguration.ViewModelManagement.ConventionalAttributePropertyDescriptors;

namespace BRADEREX.GeneralSetup.Web.Models.QuotationPlaceIdentificationRule
{
    public class QuotationPlaceIdentificationRuleViewModelConfigurator : ViewModelConfigurator<BL.QuotationPlaceIdentificationRule, int>
    {

        protected override void InitializeCustomDisplay()
        {
            base.InitializeCustomDisplay();

            var order = 0;


            // The condition group takes its caption from SR.ConditionTab.
            var conditionGroup = new PropertyGroup(
                () => SR.ConditionTab,
                true,
                null,
                true,
                true,
                true,
                null);

            // order is still 0 here, and the ++order calls below give Branch 1 and QuotationPlace
            // 2. The format puts Code in {0} and Description in {1}, so a bank with code "001" and
            // description "Main" shows as "001 - Main".
            Define(e => e.Entity.Bank)
                .SetPropertyOrder(order)
                .SetGroup(conditionGroup)
                .SetLookupDisplayProperty("{0} - {1}",
                    new PropertyPathInfo((BL.Bank e) => e.Code),
                    new PropertyPathInfo((BL.Bank e) => e.Description));

            // Branch choices are filtered by comparing the rule's Bank.Id with each branch's
            // Bank.Id using "Equal", so with bank 5 chosen only branches whose Bank.Id is 5 are
            // offered.
            Define(e => e.Entity.Branch)
                .SetPropertyOrder(++order)
                .SetGroup(conditionGroup)
                .SetPropertyFilteredBy(
                    PropertyPathInfo.Create((BL.QuotationPlaceIdentificationRule e) => e.Bank.Id),
                    PropertyPathInfo.Create((BL.BankBranch e) => e.Bank.Id),
                    PropertyPathInfo.Create((BL.BankBranch e) => e.Bank.Description),
                    "Equal")
                .SetLookupDisplayProperty("{0} - {1}",
                    new PropertyPathInfo((BL.BankBranch e) => e.Code),
                    new PropertyPathInfo((BL.BankBranch e) => e.Description));

            // QuotationPlace gets its own group, captioned from BL.SR.QuotationPlace, built with
            // the same flag arguments as the condition group.
            var quotationPlaceGroup = new PropertyGroup(
                () => BL.SR.QuotationPlace,
                true,
                null,
                true,
                true,
                true,
                null);

            Define(e => e.Entity.QuotationPlace)
                .SetPropertyOrder(++order)
                .SetGroup(quotationPlaceGroup)
                .SetLookupDisplayProperty("{0} - {1}",
                    new PropertyPathInfo((BL.QuotationPlace e) => e.Code),
                    new PropertyPathInfo((BL.QuotationPlace e) => e.Description));
        }
    }
}
