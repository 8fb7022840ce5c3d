/*
 * Configures the web card for interest-term entities. It adds a delete action to the card's action
 * panels and lays out the entity's properties on one general page. InitializeActions builds on the
 * base actions. InitializeCustomDisplay runs the base display setup and then ConfigureProperties.
 * ConfigureProperties sets each property's group, page, order, display name and lookup text, and
 * makes the account and branch lookups follow the bank, branch and company chosen on the same
 * card. One counter keeps the properties in a fixed order across four property groups.
 */
using System;
using MiroLin.Web.ViewModelConfiguration.ViewModelManagement.MSDataAnnotationsPropertyDescriptors;
using MiroLin.Web.ViewModelConfiguration.ViewModelManagement.ConventionalAttributePropertyDescriptors;
using System.Collections.Generic;
using System.Data;
using System.Linq.Expressions;
using System.Web.Mvc;

using MiroLin.Tools;
using MiroLin.Web.ViewModelConfiguration;
using MiroLin.Web.ViewModelConfiguration.CardGenerationManagement;
using MiroLin.Web.ViewModelConfiguration.ViewModelManagement;
using MiroLin.Web.Models;
using MiroLin.BL;
using BRADEREX.Cash.BL;
using BRADEREX.Cash.BL.Setup;
using BRADEREX.Cash.Web.Controllers;
using BRADEREX.GeneralSetup.BL;



namespace BRADEREX.Cash.Web.Models
{
    /// <summary>
    /// The concrete interest-term entity is supplied through T, and its rate-step type through
    /// TStp. The entity is keyed by long.
    /// </summary>
    public class InterestTermsBaseViewModelConfigurator<T, TStp> : ViewModelConfigurator<T, long>
        where T : InterestTermBase<T, long, TStp>
        where TStp:InterestRateStep<int, T>
    {
        /// <summary>
        /// The null check comes before the base call, so a missing model fails at once with
        /// ArgumentNullException naming the parameter.
        /// </summary>
        protected override void InitializeActions(UserCardActionsModel model, int customAvailability = 0)
        {
            if (model == null)
            {
                throw new ArgumentNullException("model");
            }
            base.InitializeActions(model, customAvailability);
            model.SetPanelPlacement(ActionPanelPlacement.Both);
            // In read-only mode the base actions and the panel placement still apply, and only the
            // delete action is left out.
            if (this.IsReadOnly) { return; }


            // The delete action is flagged for both Edit and View modes, so it shows whether the
            // card is being edited or only viewed.
            model.AddCardAction<MiroLin.Web.Controllers.BaseController.IBaseEditController<Guid>>(c => c.DeleteSingle(default(Guid)), ActionsControllerTypeName, ActionsControllerNamespace, ActionsControllerName, true)
                 .SetAvailabilityMode(MiroLin.Web.UserActionMode.Edit | MiroLin.Web.UserActionMode.View);
        }

        /// <summary>
        /// Base display setup runs first, and the property definitions are applied after it.
        /// </summary>
        protected override void InitializeCustomDisplay()
        {
            base.InitializeCustomDisplay();
            ConfigureProperties();
        }

        void ConfigureProperties()
        {
            // The counter gives FlowCode order 0, and each later property pre-increments it. So
            // Account is 1, BankBranch 2, Bank 3, Company 4, StartDate 5, DateEnd 6, Currency 7
            // and CalculationType 8. The numbers after that depend on the value returned by
            // ConfigureInterestRateSetup.
            var generalOrder = 0;
            PageGroup generalPage = new PageGroup(0);
            // Every property below is placed on this single page inside generalPage. The
            // properties are split only by property group.
            Page mainPage = new Page(() => BRADEREX.GeneralSetup.Web.SR.GeneralInfo, 0,true);
            PropertyGroup mainPropertyGroup = new PropertyGroup(null, new TableLayoutBuilder(new PropertiesLayoutBuilder()), string.Empty);

            Define(r => r.Entity.FlowCode).SetGroup(mainPropertyGroup).SetPageToGroup(generalPage, mainPage).SetPropertyOrder(generalOrder).SetLookupDisplayProperty<FlowCode>(entry => entry.Description);
            // Each tuple holds three paths: the card property whose value restricts the lookup,
            // the matching value on the account's Master, and the text shown for it. With these,
            // the account list narrows to the selected branch, bank and company (the account
            // owner).
            List<Tuple<PropertyPathInfo, PropertyPathInfo, PropertyPathInfo>> accountDependencies = new List<Tuple<PropertyPathInfo, PropertyPathInfo, PropertyPathInfo>>();
            accountDependencies.Add(Tuple.Create(PropertyPathInfo.Create((T r) => r.BankBranch.Id),
                PropertyPathInfo.Create<Account2Cash, long, Account, long>(bE => bE.Master, dE => (object)dE.Branch.Id),
                PropertyPathInfo.Create<Account2Cash, long, Account, long>(bE => bE.Master, dE => dE.Branch.Description)));
            accountDependencies.Add(Tuple.Create(PropertyPathInfo.Create((T r) => r.Bank.Id),
                PropertyPathInfo.Create<Account2Cash, long, Account, long>(bE => bE.Master, dE => (object)dE.Branch.Bank.Id),
                PropertyPathInfo.Create<Account2Cash, long, Account, long>(bE => bE.Master, dE => dE.Branch.Bank.Description)));
            accountDependencies.Add(Tuple.Create(PropertyPathInfo.Create((T r) => r.Company.Id),
                PropertyPathInfo.Create((Account2Cash a) => a.Master.AccOwner.Id),
                PropertyPathInfo.Create((Account2Cash a) => a.Master.AccOwner.Description)));
            Define(r => r.Entity.Account).SetGroup(mainPropertyGroup).SetPageToGroup(generalPage, mainPage).SetPropertyOrder(++generalOrder)
                .SetDisplayName(BRADEREX.GeneralSetup.BL.SR.Account)
                .SetLookupDisplayProperty<Account2Cash>(entry => entry.Master.Code)
                .SetPropertyFilteredBy(accountDependencies);


            // The branch lookup is limited to branches whose Bank.Id is equal to the bank chosen
            // on the card. The bank's description is used as the shown text of that filter.
            Define(r => r.Entity.BankBranch).SetGroup(mainPropertyGroup).SetPageToGroup(generalPage, mainPage).SetPropertyOrder(++generalOrder)
                .SetPropertyFilteredBy(PropertyPathInfo.Create((T e) => e.Bank.Id),
                                       PropertyPathInfo.Create<BankBranch, int>(e => e.Bank.Id),
                                       PropertyPathInfo.Create((BankBranch e) => e.Bank.Description),
                                       "Equal", false, false)
               .SetLookupDisplayProperty<BankBranch>(entry => entry.Description).SetDisplayName(BRADEREX.GeneralSetup.BL.SR.Branch);
            Define(r => r.Entity.Bank).SetGroup(mainPropertyGroup).SetPageToGroup(generalPage, mainPage).SetPropertyOrder(++generalOrder)
                .SetLookupDisplayProperty<Bank>(entry => entry.Description).SetDisplayName(BRADEREX.GeneralSetup.BL.SR.Bank);
            Define(r => r.Entity.Company).SetGroup(mainPropertyGroup).SetPageToGroup(generalPage, mainPage).SetPropertyOrder(++generalOrder)
                .SetLookupDisplayProperty<Company>(entry => entry.Description).SetDisplayName(BRADEREX.GeneralSetup.BL.SR.Company);
            Define(r => r.Entity.StartDate).SetGroup(mainPropertyGroup).SetPageToGroup(generalPage, mainPage).SetPropertyOrder(++generalOrder).SetDisplayName(Cash.Web.SR.StartDate);
            Define(r => r.Entity.DateEnd).SetGroup(mainPropertyGroup).SetPageToGroup(generalPage, mainPage).SetPropertyOrder(++generalOrder).SetDisplayName(Cash.Web.SR.EndDate);

            // Currency, CalculationType and Steps form their own group but stay on the same main
            // page as the fields above.
            PropertyGroup extendedTermsPropertyGroup = new PropertyGroup(null, new TableLayoutBuilder(new PropertiesLayoutBuilder()), string.Empty);
            Define(r => r.Entity.Currency ).SetGroup(extendedTermsPropertyGroup).SetPageToGroup(generalPage, mainPage).SetPropertyOrder(++generalOrder)
                                    .SetLookupDisplayProperty<Currency>(entry => entry.Description).SetDisplayName(BRADEREX.GeneralSetup.BL.SR.Currency);
            Define(r => r.Entity.CalculationType).SetGroup(extendedTermsPropertyGroup).SetPageToGroup(generalPage, mainPage).SetPropertyOrder(++generalOrder)
                                    .SetEnumChoice();
            // The current counter is passed in, and the returned value becomes the new counter.
            // Steps is then ordered right after whatever that call uses.
            generalOrder = ItemsTemplates.ConfigureInterestRateSetup<T, long>(this, r => r.Entity.Steps, generalOrder);
            Define(r => r.Entity.Steps).SetGroup(extendedTermsPropertyGroup).SetPageToGroup(generalPage, mainPage).SetPropertyOrder(++generalOrder);

            PropertyGroup calculationBasisPropertyGroup = new PropertyGroup(null, new TableLayoutBuilder(new PropertiesLayoutBuilder()), string.Empty);
            Define(r => r.Entity.CalculationBasis).SetGroup(calculationBasisPropertyGroup).SetPageToGroup(generalPage, mainPage).SetPropertyOrder(++generalOrder)
                .SetEnumChoice();

            // Unlike the other groups, this layout builder gets extra constructor arguments.
            // Because of that, the two negative-rate flags are laid out differently from the rest
            // of the card.
            PropertyGroup markupPropertyGroup = new PropertyGroup(null, new TableLayoutBuilder(new PropertiesLayoutBuilder(), true, null, 1, 0), string.Empty);
            Define(r => r.Entity.MarkupOnlyForNegativeRates).SetGroup(markupPropertyGroup).SetPageToGroup(generalPage, mainPage).SetPropertyOrder(++generalOrder);
            // This is the last property, so it takes the highest order value on the page.
            Define(r => r.Entity.CalcInterestForNegativeRates).SetGroup(markupPropertyGroup).SetPageToGroup(generalPage, mainPage).SetPropertyOrder(++generalOrder);
        }



    }
}
