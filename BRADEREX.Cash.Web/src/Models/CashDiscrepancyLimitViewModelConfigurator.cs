/*
 * Sets up the edit form for a CashDiscrepancyLimit, split into a general tab, a condition tab and
 * a limit group, with fields ordered by one running counter. Several lookups are chained so that
 * choices narrow each other: the account list follows the chosen currency, branch, bank and
 * company, the currency list follows the amount currency, and the branch list follows the bank.
 * Reordering the Define calls shifts field positions, because every call after the first takes the
 * counter's pre-incremented value.
 */
using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using BRADEREX.Cash.BL;
using BRADEREX.Cash.BL.Modularity;
using BRADEREX.Cash.BL.Setup;
using BRADEREX.GeneralSetup.BL;
using BRADEREX.GeneralSetup.Web.Models.ViewModelConfiguration;
using MiroLin.BL;
using MiroLin.Web.ViewModelConfiguration;
using MiroLin.Web.ViewModelConfiguration.CardGenerationManagement;
using MiroLin.Web.ViewModelConfiguration.ViewModelManagement.ConventionalAttributePropertyDescriptors;
using MiroLin.Web.ViewModelConfiguration.ViewModelManagement.MSDataAnnotationsPropertyDescriptors;

namespace BRADEREX.Cash.Web.Models
{
    public class CashDiscrepancyLimitViewModelConfigurator : ViewModelConfigurator<CashDiscrepancyLimit, short>
    {
        /// <summary>
        /// The caption for a record is taken from its Code.
        /// </summary>
        public override string GetCaptionId(object entity)
        {
            return GetCaptionIdFromEntity(x => x.Entity.Code, entity);
        }

        protected override void InitializeCustomDisplay()
        {
            // Base display setup runs first, so the definitions below are applied after it.
            base.InitializeCustomDisplay();


            // Running position counter: Code gets 0, Description 1, Account 2, Currency 3, Company
            // 4, BankBranch 5, Bank 6, ApplicableIn 7, the amount 8 and IsPercentage 9.
            int pageOrder = 0;
            // Resolved once from the container and used only by the amount field set up below.
            var cashDirectionConverter = IocContainer.Get<ICashDirectionConverter>();
            var generalTab = new PropertyGroup(() => SR.GeneralTab,
                new ResponsiveGridLayoutBuilder(new PropertiesLayoutBuilder(null, true, null), true, null, 2, 0),
                string.Empty);
            var conditionTab = new PropertyGroup(() => SR.ConditionTab);


            Define(e => e.Entity.Code).SetPropertyOrder(pageOrder).SetGroup(generalTab);
            Define(e => e.Entity.Description).SetPropertyOrder(++pageOrder).SetGroup(generalTab);

            // Each tuple pairs a field of the limit with the Account2Cash path that the account
            // lookup is filtered on, plus a third path on the account. For example, picking a bank
            // narrows the list to accounts whose master account's branch has that bank's Id. The
            // lookup displays the master account code.
            Define(e => e.Entity.Account).SetPropertyOrder(++pageOrder).SetGroup(conditionTab)
                .SetPropertyFilteredBy(
                    new List<Tuple<PropertyPathInfo, PropertyPathInfo, PropertyPathInfo>>
                    {
                        new Tuple<PropertyPathInfo, PropertyPathInfo, PropertyPathInfo>(
                            PropertyPathInfo.Create<CashDiscrepancyLimit, string>(e => e.Currency.Id),
                            PropertyPathInfo.Create<Account2Cash, string>(e => e.Master.Currency.Id),
                            PropertyPathInfo.Create<Account2Cash, string>(e => e.Master.Currency.Id)
                        ),
                        new Tuple<PropertyPathInfo, PropertyPathInfo, PropertyPathInfo>(
                            PropertyPathInfo.Create<CashDiscrepancyLimit, int>(e => e.BankBranch.Id),
                            PropertyPathInfo.Create<Account2Cash, long, Account, long>(e => e.Master, d => d.Branch.Id),
                            PropertyPathInfo.Create<Account2Cash, long, Account, long>(e => e.Master, d => d.Branch.Description)
                        ),
                        new Tuple<PropertyPathInfo, PropertyPathInfo, PropertyPathInfo>(
                            PropertyPathInfo.Create<CashDiscrepancyLimit, int>(e => e.Bank.Id),
                            PropertyPathInfo.Create<Account2Cash, long, Account, long>(e => e.Master, d => d.Branch.Bank.Id),
                            PropertyPathInfo.Create<Account2Cash, long, Account, long>(e => e.Master, d => d.Branch.Bank.Description)
                        ),
                        new Tuple<PropertyPathInfo, PropertyPathInfo, PropertyPathInfo>(
                            PropertyPathInfo.Create<CashDiscrepancyLimit, int>(e => e.Company.Id),
                            PropertyPathInfo.Create<Account2Cash, int>(e => e.Master.AccOwner.Id),
                            PropertyPathInfo.Create<Account2Cash, string>(e => e.Master.AccOwner.Description)
                        )
                    }
                ).SetLookupDisplayProperty<Account2Cash>(a => a.Master.Code);


            // With the Equal operator, currency choices are restricted to the Id of the amount
            // currency AmntCcy, so the condition currency follows the currency of the limit
            // amount.
            Define(e => e.Entity.Currency).SetPropertyOrder(++pageOrder).SetGroup(conditionTab)
                .SetPropertyFilteredBy(
                    PropertyPathInfo.Create<CashDiscrepancyLimit, string>(e => e.AmntCcy.Id),
                    PropertyPathInfo.Create<Currency, string>(c => c.Id),
                    PropertyPathInfo.Create<Currency, string>(c => c.Id),
                    "Equal", false, false
                ).SetLookupDisplayProperty(new PropertyPathInfo((Expression<Func<Currency, string>>)(e => e.Id)));

            // Company, branch and bank take their display names from the general setup resources
            // rather than from this module's.
            Define(e => e.Entity.Company).SetPropertyOrder(++pageOrder).SetGroup(conditionTab)
                .SetLookupDisplayProperty<Company>(e => e.Description).SetDisplayName(BRADEREX.GeneralSetup.BL.SR.Company);
            // The branch lookup is narrowed to branches whose bank Id equals the selected Bank.
            Define(e => e.Entity.BankBranch).SetPropertyOrder(++pageOrder).SetGroup(conditionTab)
                .SetPropertyFilteredBy(
                    PropertyPathInfo.Create<CashDiscrepancyLimit, int>(e => e.Bank.Id),
                    PropertyPathInfo.Create<BankBranch, int>(e => e.Bank.Id),
                    PropertyPathInfo.Create<BankBranch, string>(e => e.Bank.Description),
                    "Equal", false, false
                ).SetLookupDisplayProperty<BankBranch>(e => e.Description).SetDisplayName(BRADEREX.GeneralSetup.BL.SR.Branch);
            Define(e => e.Entity.Bank).SetPropertyOrder(++pageOrder).SetGroup(conditionTab)
                .SetLookupDisplayProperty<Bank>(e => e.Description).SetDisplayName(BRADEREX.GeneralSetup.BL.SR.Bank);

            // ApplicableIn is required and shown with its label suppressed.
            Define(e => e.Entity.ApplicableIn).SetPropertyOrder(++pageOrder).SetGroup(conditionTab).SetLabelSupress(true, false).SetRequired(true);


            // Limit group holding the amount and the percentage flag.
            var flt = new PropertyGroup(() => SR.LimitTab);

            // The amount and its currency AmntCcy are configured together at position 8 in the
            // limit group; AmntCcy is also the value that the currency lookup above is filtered
            // by.
            this.ConfigureCurrencyAmount(++pageOrder, e => e.Entity.Amount, e => e.Entity.AmntCcy, null, cashDirectionConverter, 0, flt,
                    null, null, null, null, true, false, true, false, false, null, null, 0);

            Define(e => e.Entity.IsPercentage).SetPropertyOrder(++pageOrder).SetGroup(flt);
        }
    }
}
