/*
 * Builds the display setup for the bank account pool card. The card's caption comes from the
 * entity's Code, and its properties are laid out on two pages of a single page group: general
 * information and ZBA settings. Choosing a pivot account copies that account's currency and
 * identity into other view-model properties, and the Accounts lookup then filters on that copied
 * currency. The ZBA settings page holds a shared property group and an editable table whose
 * client-side behaviour is bound to script hooks. One counter, incremented before each use, orders
 * every property and table column in the sequence of the Define calls.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web.Mvc;
using MiroLin.BL;
using MiroLin.Tools;
using MiroLin.Web.ViewModelConfiguration;
using MiroLin.Web.ViewModelConfiguration.CardGenerationManagement;
using MiroLin.Web.ViewModelConfiguration.CardGenerationManagement.Interfaces;
using MiroLin.Web.ViewModelConfiguration.ComponentBuilders;
using MiroLin.Web.ViewModelConfiguration.Metadata;
using MiroLin.Web.ViewModelConfiguration.ViewModelManagement.ConventionalAttributePropertyDescriptors;
using MiroLin.Web.ViewModelConfiguration.ViewModelManagement.MSDataAnnotationsPropertyDescriptors;
using BRADEREX.Cash.BL.Setup;
using BRADEREX.Cash.BL.Setup.AutoRec;
using BRADEREX.GeneralSetup.BL;
using BRADEREX.Cash.BL.Intercompany;
using BRADEREX.Cash.BL.Setup.Transaction;
using MiroLin.Tech.BL.EntityProjectionSettings;

namespace BRADEREX.Cash.Web.Models
{

    public class BankAccountsPoolViewModelConfigurator : ViewModelConfigurator<BankAccountsPoolVM, long>
    {
        /// <summary>
        /// The caption id is read from Entity.Code through the base helper, so the card title
        /// follows the pool code.
        /// </summary>
        public override string GetCaptionId(object entity)
        {
            return GetCaptionIdFromEntity(x => x.Entity.Code, entity);
        }

        protected override void InitializeCustomDisplay()
        {
            // The base setup runs first, so every definition below is applied after it.
            base.InitializeCustomDisplay();
            PageGroup group1 = new PageGroup();
            // Both counters start at zero. The general page takes order 0 and the ZBA page takes 1
            // through the pre-increment.
            int propertyOrder = 0;
            int pageOrder = 0;

            var generalPage = new Page(() => BRADEREX.GeneralSetup.Web.SR.GeneralInfo, pageOrder, true);

            var ZBASettingsPage = new Page(() => "ZBA Settings", ++pageOrder);

            // Code takes order 0 and each later Define pre-increments the counter. Description is
            // 1, PivotAccount 2, IntercoChart 3, Bank 4, Accounts 5, and so on, so moving a Define
            // call reorders the fields.
            Define(e => e.Entity.Code)
                    .SetPropertyOrder(propertyOrder)
                    .SetPageToGroup(group1, generalPage);
            Define(e => e.Entity.Description)
                    .SetPropertyOrder(++propertyOrder)
                    .SetPageToGroup(group1, generalPage);

            // The pivot account lookup is filtered on the account's Branch.Code with a Contains
            // operator. When an account is picked, the two InitializePropertyInfo entries copy
            // values from the chosen Account2Cash into the view model.
            Define(e => e.Entity.PivotAccount)
                    .SetPropertyOrder(++propertyOrder)
                    .SetPageToGroup(group1, generalPage)
                    .SetLookupPropertyFilters(
                        filterParameters: new EntityFilterParametersBuilder<Account, long>
                        {
                            { entity => entity.Branch.Code, FilterOperator.Contains, string.Empty, true }
                        })
                    .SetInitialisedProperties(
                        new List<InitializePropertyInfo>
                        {
                            new InitializePropertyInfo
                            {
                                // The master account's currency id is written into the view
                                // model's Currency.Id. The Accounts filter below reads that value,
                                // and Currency itself is kept as a hidden input.
                                TargetProperty = PropertyPathInfo.Create<BankAccountsPoolVM, string>(e => e.Currency.Id),
                                SourceIdProperty = PropertyPathInfo.Create<Account2Cash, string>(e => e.Master.Currency.Id),
                                SourceTextProperty = PropertyPathInfo.Create<Account2Cash, string>(e => e.Master.Currency.Id)
                            },
                            new InitializePropertyInfo
                            {
                                TargetProperty = PropertyPathInfo.Create<BankAccountsPoolVM, long>(e => e.PivotAccountRO.Id),
                                SourceIdProperty = PropertyPathInfo.Create<Account2Cash, long>(e => e.Id),
                                SourceTextProperty = PropertyPathInfo.Create<Account2Cash, string>(e => e.Master.Code)
                            }
                        })
                    .SetLookupDisplayProperty<Account2Cash>(e => e.Master.Code);

            // The interco chart lookup displays the chart's Code.
            Define(e => e.Entity.IntercoChart)
                    .SetPropertyOrder(++propertyOrder)
                    .SetPageToGroup(group1, generalPage)
                    .SetLookupDisplayProperty<IntercoChart>(e => e.Code);

            Define(e => e.Entity.Bank)
                    .SetPropertyOrder(++propertyOrder)
                    .SetPageToGroup(group1, generalPage);

            // The pooled accounts lookup is narrowed twice. It matches the view model's
            // Currency.Id against each Account2Cash's Master.Currency.Id, and it applies the same
            // Branch.Code filter as the pivot lookup. Until a pivot account sets the currency, the
            // currency match has no copied value to compare.
            Define(e => e.Entity.Accounts)
                    .SetPropertyOrder(++propertyOrder)
                    .SetPageToGroup(group1, generalPage)
                    .SetPropertyFilteredBy(new List<Tuple<PropertyPathInfo, PropertyPathInfo, string, PropertyPathInfo, bool, bool>>
                    {
                        new Tuple<PropertyPathInfo, PropertyPathInfo, string, PropertyPathInfo, bool, bool>
                            (PropertyPathInfo.Create<BankAccountsPoolVM, string>(e => e.Currency.Id),
                            PropertyPathInfo.Create<Account2Cash, string>(e => e.Master.Currency.Id),
                            null,
                            null,
                            false,
                            false)
                    }, null)
                    .SetLookupPropertyFilters(
                        filterParameters: new EntityFilterParametersBuilder<Account, long>
                        {
                            { entity => entity.Branch.Code, FilterOperator.Contains, string.Empty, true }
                        });

            // One PropertyGroup instance is shared by the next five properties, so they appear
            // together in a single table-style block on the ZBA page.
            var zbaGroup = new PropertyGroup((Func<string>)null,
                new TableLayoutBuilder(new PropertiesLayoutBuilder(null, true, null), true, null, 2, 0),
                string.Empty, true, true, null, true, null);

            // The debit and credit rules are both CashRcnRule lookups that display the rule Code.
            Define(e => e.Entity.DebitRule)
                    .SetPropertyOrder(++propertyOrder)
                    .SetGroup(zbaGroup)
                    .SetPageToGroup(group1, ZBASettingsPage)
                    .SetLookupDisplayProperty<CashRcnRule>(e => e.Code);
            Define(e => e.Entity.CreditRule)
                    .SetPropertyOrder(++propertyOrder)
                    .SetGroup(zbaGroup)
                    .SetPageToGroup(group1, ZBASettingsPage)
                    .SetLookupDisplayProperty<CashRcnRule>(e => e.Code);

            // PivotAccountRO is marked read-only, so the user sees the pivot account chosen on the
            // general page but cannot change it here.
            Define(e => e.Entity.PivotAccountRO)
                    .SetPropertyOrder(++propertyOrder)
                    .SetGroup(zbaGroup)
                    .SetPageToGroup(group1, ZBASettingsPage)
                    .SetReadOnly(true)
                    .SetTableColspan(1)
                    .SetLookupDisplayProperty<Account2Cash>(e => e.Master.Code);

            // PivotStringToSearch takes a column span of 1, the same as PivotAccountRO.
            Define(e => e.Entity.PivotStringToSearch)
                    .SetPropertyOrder(++propertyOrder)
                    .SetGroup(zbaGroup)
                    .SetPageToGroup(group1, ZBASettingsPage)
                    .SetTableColspan(1);

            // The transaction type lookup displays the CashTransactionType Code.
            Define(e => e.Entity.TransactionType)
                    .SetPropertyOrder(++propertyOrder)
                    .SetGroup(zbaGroup)
                    .SetPageToGroup(group1, ZBASettingsPage)
                    .SetLookupDisplayProperty<CashTransactionType>(e => e.Code);

            // ZbaSettingsVM is rendered as a table. Before submit, its rows pass through the
            // client module's processDataBeforeSubmit, and on load they pass through
            // parseDataBeforeInitialize. The CRUD flags allow rows to be added, edited and
            // deleted.
            Define(e => e.Entity.ZbaSettingsVM)
                    .SetPropertyOrder(++propertyOrder)
                    .SetPageToGroup(group1, ZBASettingsPage)
                    .SetCustomType(CustomType.Table, false, false)
                    .SetTableProperties("ZBASettings",
                        "braderex.moduleData[\"braderex.accPoolCard\"].instance.processDataBeforeSubmit",
                        "braderex.moduleData[\"braderex.accPoolCard\"].instance.parseDataBeforeInitialize")
                    .SetTableCRUDRights(TableCRUDRightsAttribute.CRUDRights.CanAdd | TableCRUDRightsAttribute.CRUDRights.CanDelete | TableCRUDRightsAttribute.CRUDRights.CanEdit);

            // The table columns continue the same counter after ZbaSettingsVM (11): CptAccountId
            // is 12, StringToSearch 13, IntercoRoute 14 and IntercoPairs 15. This column uses a
            // custom template and editor pair from the client module.
            DefineTableField<ZBASettingVM, string>(e => e.Entity.ZbaSettingsVM, t => t.CptAccountId)
                    .SetTableField("Counterparty Account",
                        ++propertyOrder,
                        null, null, default(WidthType), null, null, null, null, null, null, null,
                        new CustomTemplate(
                            "braderex.moduleData[\"braderex.accPoolCard\"].instance.cptAccountTemplate",
                            "braderex.moduleData[\"braderex.accPoolCard\"].instance.cptAccountEditor"),
                        null, false, null);

            // Unlike the other three columns, this one passes no CustomTemplate and keeps the
            // default cell editing.
            DefineTableField<ZBASettingVM, string>(e => e.Entity.ZbaSettingsVM, t => t.StringToSearch)
                    .SetTableField("String to search",
                        ++propertyOrder,
                        null, null, default(WidthType), null, null, null, null, null, null, null,
                        null,
                        null, false, null);

            // The route column takes its display template and editor from the client module.
            DefineTableField<ZBASettingVM, string>(e => e.Entity.ZbaSettingsVM, t => t.IntercoRoute)
                    .SetTableField("Intercompany Route",
                        ++propertyOrder,
                        null, null, default(WidthType), null, null, null, null, null, null, null,
                        new CustomTemplate(
                            "braderex.moduleData[\"braderex.accPoolCard\"].instance.intercoRouteTemplate",
                            "braderex.moduleData[\"braderex.accPoolCard\"].instance.intercoRouteEditor"),
                        null, false, null);

            // The pairs column also uses a client-side template and editor pair.
            DefineTableField<ZBASettingVM, string>(e => e.Entity.ZbaSettingsVM, t => t.IntercoPairs)
                    .SetTableField("Intercompany Pairs",
                        ++propertyOrder,
                        null, null, default(WidthType), null, null, null, null, null, null, null,
                        new CustomTemplate(
                            "braderex.moduleData[\"braderex.accPoolCard\"].instance.intercoPairsTemplate",
                            "braderex.moduleData[\"braderex.accPoolCard\"].instance.intercoPairsEditor"),
                        null, false, null);

            // Currency is defined as a hidden input so that the value written by the pivot lookup
            // stays on the card for the Accounts filter.
            Define(e => e.Entity.Currency)
                    .SetHiddenInput(false, true);
            // ZbaSettings is skipped because its rows are edited through the ZbaSettingsVM table.
            // Name is skipped as well.
            Define(e => e.Entity.ZbaSettings)
                    .SetToSkip(true);
            Define(e => e.Entity.Name)
                    .SetToSkip(true);
        }
    }
}
