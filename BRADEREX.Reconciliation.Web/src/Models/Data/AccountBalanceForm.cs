/*
 * Configures how balance records are listed and edited. AccountBalanceIndexModel sets the default
 * grid for AccountBalance rows: its columns, its sort order and its quick filters, plus one
 * computed amount column taken from AccountBalanceFileConfig. The two configurators build the same
 * edit form, one for AccountBalanceGl and one for AccountBalance. Each puts account, date, balance
 * type, notes and a currency amount in one group on a general page, and puts the creation
 * timestamp on a second page. They differ only in entity and lookup types, so a layout change
 * usually belongs in both.
 */
using BRADEREX.GeneralSetup.BL;
using BRADEREX.GeneralSetup.Web.Models.ViewModelConfiguration;
using BRADEREX.Reconciliation.BL.Data;
using BRADEREX.Reconciliation.BL.Modularity;
using BRADEREX.Reconciliation.BL.Setup;
using MiroLin.BL;
using MiroLin.BL.Direction;
using MiroLin.BL.Localization;
using MiroLin.Tech.BL.BalanceEngine;
using MiroLin.Tech.BL.EntityProjectionSettings;
using MiroLin.Tech.BL.Users;
using MiroLin.Web.ViewModelConfiguration;
using MiroLin.Web.ViewModelConfiguration.CardGenerationManagement;
using MiroLin.Web.ViewModelConfiguration.ViewModelManagement.ConventionalAttributePropertyDescriptors;
using MiroLin.Web.ViewModelConfiguration.ViewModelManagement.MSDataAnnotationsPropertyDescriptors;
using ALRIMEX.Web.Main.Models.ReadOnlyModel;
using System;
using System.Linq.Expressions;

namespace BRADEREX.Reconciliation.Web.Models.Data
{
    /// <summary>
    /// Read-only index model whose predefined settings decide what the AccountBalance grid shows
    /// before the user customises it.
    /// </summary>
    [DisplayEntityName("BalanceRecordsBank", typeof(SR))]
    public class AccountBalanceIndexModel : BaseReadOnlyModel<AccountBalance, long>
    {
        public AccountBalanceIndexModel(string entityPathSuffix, System.Collections.Generic.IReadOnlyCollection<MiroLin.Tech.BL.EntityProjectionSettings.EntityFilterParameter> contextDependentFilters) :
            base(entityPathSuffix, contextDependentFilters)
        {   
        }

        /// <summary>
        /// Asks for the calc-field configuration typed as AccountBalanceFileConfig, which provides
        /// the AmountIFormatted column used in FillPredefinedSettingsView.
        /// </summary>
        protected override MiroLin.Tech.BL.CalcFields.ICalcFieldsConfig GetCalcFieldsConfigFactory()
        {
            return GetCalcFieldsConfig<AccountBalanceFileConfig, object>();
        }
        protected override void FillPredefinedSettingsView(MiroLin.Tech.BL.EntityProjectionSettings.EntityViewParameters parametersView)
        {
            // A null parameter set is rejected before any column is added, so the view never ends
            // up half-configured.
            if (parametersView == null)
                throw new ArgumentNullException(nameof(parametersView));

            // Default columns in call order: account code, transaction date, balance type, notes,
            // then the computed formatted amount.
            parametersView.AddColumn<AccountBalance, long>(entity => entity.Acc.Master.Code);
            parametersView.AddColumn<AccountBalance, long>(entity => entity.TrnDate);
            parametersView.AddColumn<AccountBalance, long>(entity => entity.BalTp);
            parametersView.AddColumn<AccountBalance, long>(entity => entity.Notes);
            // The as cast gives null unless CalcFieldsConfig holds an AccountBalanceFileConfig,
            // the type requested in GetCalcFieldsConfigFactory, so changing that factory's type
            // means changing this line too.
            parametersView.AddCalcColumn<AccountBalanceFileConfig>(CalcFieldsConfig as AccountBalanceFileConfig, b => b.AmountIFormatted);

            // The account code sort is added first and the date sort second, descending, so the
            // latest transaction dates come first for each code.
            parametersView.AddSorting<AccountBalance, long>(entity => entity.Acc.Master.Code);
            parametersView.AddSorting<AccountBalance, long>(entity => entity.TrnDate, OrderDirection.Desc);
        }

        protected override void FillPredefinedQuickFilter(EntityFilterParameters parametersFilter)
        {
            if (parametersFilter == null)
                throw new ArgumentNullException(nameof(parametersFilter));

            // The quick filters cover only account code and transaction date, the same fields the
            // default sort uses.
            parametersFilter.AddFilter<AccountBalance, long>(entity => entity.Acc.Master.Code);
            parametersFilter.AddFilter<AccountBalance, long>(entity => entity.TrnDate);
        }
    }
    /// <summary>
    /// Edit-form layout for GL balance records, using GlAccount2Rec as the account lookup type.
    /// </summary>
    public class GlAccountBalanceViewModelConfigurator : EntityWithWarnAndXEyeViewModelConfigurator<AccountBalanceGl, long>
    {
        protected override void InitializeCustomDisplay()
        {
            base.InitializeCustomDisplay();

            // Form positions come from a shared counter. Acc takes 0 because it is not
            // incremented. The pre-incremented calls then give TrnDate 1, BalTp 2, Notes 3 and the
            // currency amount 4.
            var propertyOrder = 0;
            // The direction converter is resolved once from the container and used only by the
            // currency amount template below.
            var reconciliationDirectionConverter = IocContainer.Get<IReconciliationDirectionConverter>();

            var generalGroup = new PropertyGroup(() => ALRIMEX.Web.Main.SR.General);

            // One page group is shared by all fields. generalPage has page order 0 and
            // additionalPage has page order 1, so fields are split across two pages of the same
            // group.
            var generalGroupPage = new PageGroup(0, true);

            (int pageOrder, Page generalPage, Page additionalPage) = ( 0, new Page(() => BRADEREX.GeneralSetup.Web.SR.GeneralInfo, 0, true), new Page(() => SR.AdditionalInfo, 1, false));

            // The account field shows the lookup's Master.Code as its text. The
            // initialised-property paths tie the record's account currency id to the selected
            // GlAccount2Rec's Master.Currency.Id.
            Define(entity => entity.Entity.Acc)
                .SetPropertyOrder(propertyOrder)
                .SetGroup(generalGroup)
                .SetPageToGroup(generalGroupPage, generalPage)
                .SetInitialisedProperties(PropertyPathInfo.Create<AccountBalanceGl, string>(e => e.Acc.Master.Currency.Id),
                                          PropertyPathInfo.Create<GlAccount2Rec, string>(e => e.Master.Currency.Id),
                                          PropertyPathInfo.Create<GlAccount2Rec, string>(e => e.Master.Currency.Id))
                .SetLookupDisplayProperty(new PropertyPathInfo((Expression<Func<GlAccount2Rec, string>>)(e => e.Master.Code)));

            Define(entity => entity.Entity.TrnDate)
                .SetPropertyOrder(++propertyOrder)
                .SetGroup(generalGroup)
                .SetPageToGroup(generalGroupPage, generalPage);

            Define(entity => entity.Entity.BalTp)
                .SetPropertyOrder(++propertyOrder)
                .SetGroup(generalGroup)
                .SetPageToGroup(generalGroupPage, generalPage);

            Define(entity => entity.Entity.Notes)
                .SetKendoEditor()
                .SetPropertyOrder(++propertyOrder)
                .SetGroup(generalGroup)
                .SetPageToGroup(generalGroupPage, generalPage);

            // User gets no order, group or page and is only set up as a hidden input.
            Define(entity => entity.Entity.User)
                .SetHiddenInput(false, true);

            // Builds the amount editor at position 4 from AmountI, the account master's currency
            // and the IsDebitI flag, with the converter and the same group and general page.
            PropertyTemplates.ConfigureCurrencyAmount(this, ++propertyOrder,
                entity => entity.Entity.AmountI,
                entity => entity.Entity.Acc.Master.Currency,
                entity => entity.Entity.IsDebitI,
                reconciliationDirectionConverter,
                1,
                generalGroup, generalGroupPage, generalPage);

            // CreationDateTime is disabled and is the only field placed on additionalPage.
            // DefineOrdered gives it its position, so it does not use the local counter.
            DefineOrdered(entity => entity.Entity.CreationDateTime)
                .SetDisabled(true)
                .SetPageToGroup(generalGroupPage, additionalPage);
        }
    }
    /// <summary>
    /// Edit-form layout for plain AccountBalance records. It matches the GL configurator step for
    /// step, except that it uses Account2Rec for the lookup and the initialised-property paths.
    /// </summary>
    public class AccountBalanceViewModelConfigurator : EntityWithWarnAndXEyeViewModelConfigurator<AccountBalance, long>
    {
        protected override void InitializeCustomDisplay()
        {
            base.InitializeCustomDisplay();

            var reconciliationDirectionConverter = IocContainer.Get<IReconciliationDirectionConverter>();

            // Same numbering as the GL form: Acc 0, TrnDate 1, BalTp 2, Notes 3, amount 4.
            var propertyOrder = 0;
            var generalGroup = new PropertyGroup(() => ALRIMEX.Web.Main.SR.General);

            var generalGroupPage = new PageGroup(0, true);

            (int pageOrder, Page generalPage, Page additionalPage) = (0, new Page(() => BRADEREX.GeneralSetup.Web.SR.GeneralInfo, 0, true), new Page(() => SR.AdditionalInfo, 1, false));
            
            // Lookup text and currency initialisation read from Account2Rec, not GlAccount2Rec.
            Define(entity => entity.Entity.Acc)
                .SetPropertyOrder(propertyOrder)
                .SetGroup(generalGroup)
                .SetPageToGroup(generalGroupPage, generalPage)
                .SetInitialisedProperties(PropertyPathInfo.Create<AccountBalance, string>(e => e.Acc.Master.Currency.Id),
                                          PropertyPathInfo.Create<Account2Rec, string>(e => e.Master.Currency.Id),
                                          PropertyPathInfo.Create<Account2Rec, string>(e => e.Master.Currency.Id))
                .SetLookupDisplayProperty(new PropertyPathInfo((Expression<Func<Account2Rec, string>>)(e => e.Master.Code)));

            Define(entity => entity.Entity.TrnDate)
                .SetPropertyOrder(++propertyOrder)
                .SetGroup(generalGroup)
                .SetPageToGroup(generalGroupPage, generalPage);

            Define(entity => entity.Entity.BalTp)
                .SetPropertyOrder(++propertyOrder)
                .SetGroup(generalGroup)
                .SetPageToGroup(generalGroupPage, generalPage);

            Define(entity => entity.Entity.Notes)
                .SetKendoEditor()
                .SetPropertyOrder(++propertyOrder)
                .SetGroup(generalGroup)
                .SetPageToGroup(generalGroupPage, generalPage);

            Define(entity => entity.Entity.User)
                .SetHiddenInput(false, true);

            // Same amount template and arguments as the GL form, bound to AccountBalance's
            // AmountI, IsDebitI and account currency.
            PropertyTemplates.ConfigureCurrencyAmount(this, ++propertyOrder,
                entity => entity.Entity.AmountI,
                entity => entity.Entity.Acc.Master.Currency,
                entity => entity.Entity.IsDebitI,
                reconciliationDirectionConverter,
                1,
                generalGroup, generalGroupPage, generalPage);

            DefineOrdered(entity => entity.Entity.CreationDateTime)
                .SetDisabled(true)
                .SetPageToGroup(generalGroupPage, additionalPage);
        }
    }
}
