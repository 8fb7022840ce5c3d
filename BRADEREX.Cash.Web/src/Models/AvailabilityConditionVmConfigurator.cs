/*
 * Configures how the availability-condition view model is laid out and edited. Properties are
 * placed in four groups: a general group, a condition group, a rolling-date group and a group for
 * the rows of the rolling-step table. A shared counter fixes their display order, and the
 * condition lookups are wired to each other so the Account list is narrowed by the chosen branch,
 * bank and company, and the branch list by the chosen bank. The start reference date and rolling
 * date are passed to RollingStepDateCalculation together with the branch, bank and calendar
 * property names. Raw entity members that the form does not edit are skipped.
 */
using System;
using MiroLin.Web.ViewModelConfiguration.ViewModelManagement.MSDataAnnotationsPropertyDescriptors;
using MiroLin.Web.ViewModelConfiguration.ViewModelManagement.ConventionalAttributePropertyDescriptors;
using System.Collections.Generic;
using BRADEREX.Cash.BL.Setup;
using MiroLin.BL;
using MiroLin.Web;
using MiroLin.Web.ViewModelConfiguration;
using BRADEREX.GeneralSetup.BL;
using MiroLin.Web.ViewModelConfiguration.CardGenerationManagement;
using MiroLin.Web.ViewModelConfiguration.Metadata;
using MiroLin.Web.ViewModelConfiguration.ViewModelManagement;
using MiroLin.Web.ViewModelConfiguration.ViewModelManagement.ViewModelAttributes;

namespace BRADEREX.Cash.Web.Models
{
    public class AvailabilityConditionVmConfigurator : ViewModelConfigurator<AvailabilityConditionVM, long> {
        /// <summary>
        /// The caption comes from the entity's Code property through GetCaptionIdFromEntity.
        /// </summary>
        public override string GetCaptionId(object entity) {
            return GetCaptionIdFromEntity(x => x.Entity.Code, entity);
        }
        protected override void InitializeCustomDisplay() {
            base.InitializeCustomDisplay();
            // Code gets position 0 and every later Define uses ++order, so positions run 0, 1, 2
            // and so on in declaration order. Moving or inserting a Define shifts every property
            // after it.
            int order = 0;
            // Holds only Code and Description, under the general tab caption.
            PropertyGroup generalGroup = new PropertyGroup(
                () => SR.GeneralTab,
                new FullResponsiveGridLayoutBuilder(
                    new PropertiesLayoutBuilder(), true, null, 2, 0),
                string.Empty);
            Define<string>(e => e.Entity.Code)
                .SetPropertyOrder(order)
                .SetGroup(generalGroup);
            Define<string>(e => e.Entity.Description)
                .SetPropertyOrder(++order)
                .SetGroup(generalGroup);
            PropertyGroup conditionGroup = new PropertyGroup(
                () => SR.ConditionTab,
                new FullResponsiveGridLayoutBuilder(
                    new PropertiesLayoutBuilder(), true, null, 3, 0),
                null);
            // SetInitialisedProperties links the entity path FlowCode.Code to the lookup's Code
            // and Description. The lookup list shows each FlowCode by its Code.
            Define<FlowCode>(e => e.Entity.FlowCode)
                .SetPropertyOrder(++order)
                .SetGroup(conditionGroup)
                .SetInitialisedProperties(PropertyPathInfo.Create((AvailabilityCondition e) => e.FlowCode.Code) ,
                    PropertyPathInfo.Create((FlowCode c) => c.Code) ,
                    PropertyPathInfo.Create((FlowCode c) => c.Description))
                .SetLookupDisplayProperty(new PropertyPathInfo((FlowCode e) => e.Code));
            // Each tuple pairs three paths: a property of this condition, the Account2Cash path
            // matched against its Id, and the matching Code path. Bank and branch are reached
            // through Master.Branch and company through Master.AccOwner. Choosing a branch, bank
            // or company therefore narrows the accounts offered.
            Define<Account2Cash>(e => e.Entity.Account)
                .SetPropertyOrder(++order)
                .SetGroup(conditionGroup)
                .SetPropertyFilteredBy(
                new List<Tuple<PropertyPathInfo, PropertyPathInfo, PropertyPathInfo>> {
                    Tuple.Create<PropertyPathInfo, PropertyPathInfo, PropertyPathInfo>(
                        PropertyPathInfo.Create((AvailabilityCondition r) => r.BankBranch.Id),
                        PropertyPathInfo.Create((Account2Cash bE) => bE.Master, (Account dE) => dE.Branch.Id),
                        PropertyPathInfo.Create((Account2Cash bE) => bE.Master, (Account dE) => dE.Branch.Code)),
                    Tuple.Create<PropertyPathInfo, PropertyPathInfo, PropertyPathInfo>(
                        PropertyPathInfo.Create((AvailabilityCondition r) => r.Bank.Id),
                        PropertyPathInfo.Create((Account2Cash bE) => bE.Master, (Account dE) => dE.Branch.Bank.Id),
                        PropertyPathInfo.Create((Account2Cash bE) => bE.Master, (Account dE) => dE.Branch.Bank.Code)),
                    Tuple.Create<PropertyPathInfo, PropertyPathInfo, PropertyPathInfo>(
                        PropertyPathInfo.Create((AvailabilityCondition r) => r.Company.Id),
                        PropertyPathInfo.Create((Account2Cash a) => a.Master.AccOwner.Id),
                        PropertyPathInfo.Create((Account2Cash a) => a.Master.AccOwner.Code))
                })
                .SetLookupDisplayProperty<Account2Cash>(a => a.Master.Code);
            // The branch list is limited to branches whose Bank.Id equals the condition's selected
            // Bank.Id, using the "Equal" comparison.
            Define<BankBranch>(e => e.Entity.BankBranch)
                .SetPropertyOrder(++order)
                .SetGroup(conditionGroup)
                .SetPropertyFilteredBy(
                    PropertyPathInfo.Create((AvailabilityCondition e) => e.Bank.Id),
                    PropertyPathInfo.Create((BankBranch e) => e.Bank.Id),
                    PropertyPathInfo.Create((BankBranch e) => e.Bank.Code),
                    "Equal",
                    false)
                .SetLookupDisplayProperty<BankBranch>(e => e.Code)
                .SetDisplayName(BRADEREX.GeneralSetup.BL.SR.Branch);
            // Bank and Company have no filter of their own. Each lookup shows the item's Code and
            // takes its label from the general setup resources.
            Define<Bank>(e => e.Entity.Bank)
                .SetPropertyOrder(++order)
                .SetGroup(conditionGroup)
                .SetLookupDisplayProperty<Bank>(e => e.Code)
                .SetDisplayName(BRADEREX.GeneralSetup.BL.SR.Bank);
            Define<Company>(e => e.Entity.Company)
                .SetPropertyOrder(++order)
                .SetGroup(conditionGroup)
                .SetLookupDisplayProperty<Company>(e => e.Code)
                .SetDisplayName(BRADEREX.GeneralSetup.BL.SR.Company);
            // A plain editable text box with the form-control class. Its label joins the Calendar
            // and Code resources with a space.
            Define<string>(e => e.Entity.Calendar)
                .SetPropertyOrder(++order)
                .SetGroup(conditionGroup)
                .SetAdditionalHtmlAttributes(htmlAttributes: new { @class = "form-control" })
                .SetEditable(true)
                .SetDisplayName(BRADEREX.GeneralSetup.BL.SR.Calendar + " " + BRADEREX.GeneralSetup.BL.SR.Code);
            // The three entries are picked by SetResponsiveColumnSettingOrder. Entry 0 is the
            // start date, followed by an empty filler column on large screens. Entry 1 is the
            // rolling date, and entry 2 is the full-width steps table.
            ResponsiveColumnSettings[] _dateRowSettings = new ResponsiveColumnSettings[] { 
                new ResponsiveColumnSettings(new ColumnBootstrap(lg: BootstrapColumnWidth.Col3, md: BootstrapColumnWidth.Col6)
                    , new EmptyColumnBootstrap(lg: BootstrapColumnWidth.Col6)),
                new ResponsiveColumnSettings(new ColumnBootstrap(lg: BootstrapColumnWidth.Col3, md: BootstrapColumnWidth.Col6)),
                new ResponsiveColumnSettings(new ColumnBootstrap(BootstrapColumnWidth.Col12))
                };
            PropertyGroup dateGroup = new PropertyGroup(() => SR.RollingSteps, layoutBuilder:
                new FullResponsiveGridLayoutBuilder(new PropertiesLayoutBuilder(), true, null, _dateRowSettings), null, panelCustomClass: "rollingdate-container");
            // The descriptor is kept in a variable because the date calculation below needs it as
            // well as the rolling date descriptor.
            PropertyMetadataDescriptor startReferenceDate = Define<DateTime>(e => e.Entity.StartReferenceDate)
            .SetPropertyOrder(++order)
            .SetGroup(dateGroup)
            .SetResponsiveColumnSettingOrder(0);
            // The rolling date is disabled, so the user cannot type it. The branch, bank and
            // calendar properties are passed by name through LambdaToString, together with a fixed
            // identifier string.
            RollingStepDateCalculation.ConfigureAvailabilityConditionDateCalculation<AvailabilityConditionVM, long>(this
            , startReferenceDate
            , Define<DateTime>(e => e.Entity.RollingDate)
                .SetPropertyOrder(++order)
                .SetGroup(dateGroup)
                .SetResponsiveColumnSettingOrder(1)
                .SetDisabled(true)
            , LambdaToString(x => x.Entity.BankBranch)
            , LambdaToString(x => x.Entity.Bank)
            , LambdaToString(x => x.Entity.Calendar)
            , "available-condtion-trx-date");

  
            // The view-model copy of the steps is rendered as an editable table under the
            // rolling-date group. The entity's own RlSteps set is skipped further down.
            Define<IList<RollingStepVM>>(e => e.Entity.RlStepsVM)
                .SetPropertyOrder(++order)
                .SetGroup(dateGroup)
                .SetResponsiveColumnSettingOrder(2)
                .SetCustomType(CustomType.Table, true)
            ;
            // Column layout for each table row. Entry 0 holds the description, followed by an
            // empty filler on large screens, and entry 1 holds the formula. Both take the full
            // width on medium and small screens.
            ResponsiveColumnSettings[] childRowSettings = new ResponsiveColumnSettings[] { 
                new ResponsiveColumnSettings(new ColumnBootstrap(lg: BootstrapColumnWidth.Col6, md: BootstrapColumnWidth.Col12, xs:BootstrapColumnWidth.Col12)
                    , new EmptyColumnBootstrap(lg :BootstrapColumnWidth.Col3)),
                new ResponsiveColumnSettings(new ColumnBootstrap(lg: BootstrapColumnWidth.Col3, md: BootstrapColumnWidth.Col12, xs:BootstrapColumnWidth.Col12))
                };
            // The group has no caption, so the row fields are shown without a tab title.
            PropertyGroup childGroup = new PropertyGroup(null, layoutBuilder:
                new FullResponsiveGridLayoutBuilder(new PropertiesLayoutBuilder(), true, null, childRowSettings), string.Empty);

            DefineChildItem<RollingStepVM, string>(e => e.Entity.RlStepsVM, r => r.Description)
                .SetPropertyOrder(++order)
                .SetGroup(childGroup)
                .SetResponsiveColumnSettingOrder(0)
                .SetAdditionalHtmlAttributes(htmlAttributes: new { @class = "form-control" });
            // The formula input carries the rolling-date container class, the same class set on
            // the date group's panel.
            DefineChildItem<RollingStepVM, string>(e => e.Entity.RlStepsVM, r => r.Formula)
                .SetPropertyOrder(++order)
                .SetGroup(childGroup)
                .SetResponsiveColumnSettingOrder(1)
                .SetAdditionalHtmlAttributes(htmlAttributes: new { containerClass = "rollingdate-container" })
                ;
            // Defined as an ordered child item and hidden while still posting its value, so each
            // row keeps its Id without showing it.
            DefineOrderedChildItem<RollingStepVM, int>(e => e.Entity.RlStepsVM, r => r.Id)
                  .SetPropertyOrder(++order)
                  .SetGroup(childGroup)
    .SetHiddenInput(displayValue: true, isToHide: true);
            // These entity members get no editor. RlSteps is edited through RlStepsVM, and the
            // owner and the flag properties stay out of the form.
            Define<ISet<AvailabCondRollingStep>>(e => e.Entity.RlSteps)
                .SetToSkip(true);
            Define<IEntity>(e => e.Entity.Owner)
                .SetToSkip(true);
            Define<bool>(e => e.Entity.Default)
                .SetToSkip(true);
            Define<bool>(e => e.Entity.WithExtenders)
                .SetToSkip(true);
            Define<bool>(e => e.Entity.UseVMValidationOnModelBind)
                .SetToSkip(true);
        }
    }
}
