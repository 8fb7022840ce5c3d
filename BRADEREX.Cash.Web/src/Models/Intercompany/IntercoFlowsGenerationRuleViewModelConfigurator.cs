/*
 * Configures how the intercompany flows generation rule card is laid out. The caption comes from
 * the rule's code, and InitializeCustomDisplay sets the order of the top-level fields, limits the
 * debit and credit rule lookups to reconciliation rules, and shows GenerationSettingsVM as an
 * editable grid whose nine columns each get an order, a caption and, for most, client-side
 * templates. The counter order numbers the card fields and the counter innerOrder numbers the grid
 * columns, separately, so a new field must increment the right one. The raw GenerationSettings
 * property is hidden, so the settings appear only through the grid.
 */
using BRADEREX.Cash.BL.Intercompany;
using BRADEREX.Cash.BL.Setup;
using BRADEREX.Cash.BL.Setup.AutoRec;
using SR = BRADEREX.GeneralSetup.BL.SR;
using MiroLin.BL;
using MiroLin.Tech.BL.EntityProjectionSettings;
using MiroLin.Tools;
using MiroLin.Tech.BL.RecEngine;
using MiroLin.Web.ViewModelConfiguration.ComponentBuilders;
using MiroLin.Web.ViewModelConfiguration.Metadata;
using MiroLin.Web.ViewModelConfiguration.ViewModelManagement.ConventionalAttributePropertyDescriptors;
using MiroLin.Web.ViewModelConfiguration;
using static MiroLin.Web.ViewModelConfiguration.ViewModelManagement.ConventionalAttributePropertyDescriptors.PropertyOrderPropertyDescriptor;
using static MiroLin.Web.ViewModelConfiguration.ViewModelManagement.ConventionalAttributePropertyDescriptors.LookupDisplayPropertyDescriptor;
using static MiroLin.Web.ViewModelConfiguration.ViewModelManagement.ConventionalAttributePropertyDescriptors.LookupPropertyPrefilterDescriptor;
using static MiroLin.Web.ViewModelConfiguration.ViewModelManagement.ConventionalAttributePropertyDescriptors.TablePropertyMetadataDescriptorExtentions;
using static MiroLin.Web.ViewModelConfiguration.ViewModelManagement.ConventionalAttributePropertyDescriptors.CustomTypePropertyDescriptor;
using static MiroLin.Web.ViewModelConfiguration.ViewModelManagement.ConventionalAttributePropertyDescriptors.SkipPropertyDescriptor;

namespace BRADEREX.Cash.Web.Models.Intercompany;

/// <summary>
/// Binds this layout configuration to IntercoFlowsGenerationRuleVM entities with long keys.
/// </summary>
public class IntercoFlowsGenerationRuleViewModelConfigurator : ViewModelConfigurator<IntercoFlowsGenerationRuleVM, long>
{
    /// <summary>
    /// The caption is taken from the entity's Code, so the card title follows the rule's code.
    /// </summary>
    public override string GetCaptionId(object entity)
    {
        return base.GetCaptionIdFromEntity(x => x.Entity.Code, entity);
    }

    protected override void InitializeCustomDisplay()
    {
        #line hidden
        // The base defaults are applied first, and the settings below then override or extend them
        // for this view model.
        base.InitializeCustomDisplay();
        // order starts at 0 and is pre-incremented for each later field: Code 0, Description 1,
        // IntercoChart 2, DebitRule 3, CreditRule 4, GenerationSettingsVM 5.
        var order = 0;
        
        PropertyOrderPropertyDescriptor.SetPropertyOrder(Define(e => e.Entity.Code), order);

        PropertyOrderPropertyDescriptor.SetPropertyOrder(Define(e => e.Entity.Description), ++order);

        // SetPropertyOrder returns the descriptor, which is passed straight on so that the
        // IntercoChart lookup displays the chart's Code.
        LookupDisplayPropertyDescriptor.SetLookupDisplayProperty<IntercoChart>(PropertyOrderPropertyDescriptor.SetPropertyOrder(Define(e => e.Entity.IntercoChart), ++order), x => x.Code);
        

        var DebitRuleDescr = PropertyOrderPropertyDescriptor.SetPropertyOrder(Define(e => e.Entity.DebitRule), ++order);
        var DebitRuleDescrFilterparameters = new EntityFilterParametersBuilder<CashRcnRule, long>();
        // Only CashRcnRule records whose RuleType equals Reconciliation are offered. The enum is
        // cast to byte and written as an invariant string, so the filter value is its number as
        // text whatever the culture.
        DebitRuleDescrFilterparameters.Add(rule => rule.RuleType, FilterOperator.Equal, ((byte)RuleType.Reconciliation).ToStringInvariant());
        LookupDisplayPropertyDescriptor.SetLookupDisplayProperty<CashRcnRule>(LookupPropertyPrefilterDescriptor.SetLookupPropertyFilters(DebitRuleDescr,DebitRuleDescrFilterparameters), e => e.Code);

        // The credit rule lookup repeats the debit rule setup with its own filter builder, so a
        // change to one does not affect the other.
        var CreditRuleDescr = PropertyOrderPropertyDescriptor.SetPropertyOrder(Define(e => e.Entity.CreditRule), ++order);
        var CreditRuleDescrFilterparameters = new EntityFilterParametersBuilder<CashRcnRule, long>();
        CreditRuleDescrFilterparameters.Add(rule => rule.RuleType, FilterOperator.Equal, ((byte)RuleType.Reconciliation).ToStringInvariant());
        LookupDisplayPropertyDescriptor.SetLookupDisplayProperty<CashRcnRule>(LookupPropertyPrefilterDescriptor.SetLookupPropertyFilters(CreditRuleDescr,CreditRuleDescrFilterparameters), e => e.Code);
        
        // GenerationSettingsVM is shown as a grid under the table name GenerationSettings. The two
        // client functions are passed to process grid data before submit and to parse it before
        // the grid initializes, and CRUD rights are left Undefined.
        TablePropertyMetadataDescriptorExtentions.SetTableCRUDRights(
        TablePropertyMetadataDescriptorExtentions.SetTableProperties(
        CustomTypePropertyDescriptor.SetCustomType(
        PropertyOrderPropertyDescriptor.SetPropertyOrder(Define(e => e.Entity.GenerationSettingsVM),
        ++order)
        , CustomType.GridView, false, false), "GenerationSettings", "braderex.moduleData[\"braderex.intcoFlGenRulCard\"].instance.processDataBeforeSubmit", "braderex.moduleData[\"braderex.intcoFlGenRulCard\"].instance.parseDataBeforeInitialize"), TableCRUDRightsAttribute.CRUDRights.Undefined);
        // innerOrder numbers the grid columns and is pre-incremented, so they run from 1 (Account)
        // to 9 (CreditFlowCode), independent of order.
        var innerOrder = 0;

        var GenerationSettingsVMBuilder = DefineTableField(e => e.Entity.GenerationSettingsVM, t => t.Account);
        // Account gets a caption from the general setup resources and a custom display template
        // and editor from the client module. Every column below except StringToSearch follows the
        // same pattern.
        TablePropertyMetadataDescriptorExtentions.SetTableField(GenerationSettingsVMBuilder,SR.Account, ++innerOrder, customTemplate:  new CustomTemplate("braderex.moduleData[\u0022brm.intcoFlGenRulCard\u0022].instance.accountTemplate","braderex.moduleData[\u0022brm.intcoFlGenRulCard\u0022].instance.accountEditor"));

        

        var GenerationSettingsVMBuilder0 = DefineTableField(e => e.Entity.GenerationSettingsVM, t => t.StringToSearch);
        // StringToSearch is given no custom template, unlike the other columns.
        TablePropertyMetadataDescriptorExtentions.SetTableField(GenerationSettingsVMBuilder0,BRADEREX.Cash.BL.SR.StringToSearch, ++innerOrder);

        var GenerationSettingsVMBuilder1 = DefineTableField(e => e.Entity.GenerationSettingsVM, t => t.IntercoAcc);
        TablePropertyMetadataDescriptorExtentions.SetTableField(GenerationSettingsVMBuilder1,BRADEREX.GeneralSetup.BL.SR.IntercoAccount, ++innerOrder, customTemplate:  new CustomTemplate("braderex.moduleData[\u0022brm.intcoFlGenRulCard\u0022].instance.intercoAccTemplate","braderex.moduleData[\u0022brm.intcoFlGenRulCard\u0022].instance.intercoAccEditor"));

        var GenerationSettingsVMBuilder2 = DefineTableField(e => e.Entity.GenerationSettingsVM, t => t.Company);
        TablePropertyMetadataDescriptorExtentions.SetTableField(GenerationSettingsVMBuilder2,BRADEREX.Cash.BL.SR.IntercoCntrpCmp, ++innerOrder, customTemplate:  new CustomTemplate("braderex.moduleData[\u0022brm.intcoFlGenRulCard\u0022].instance.companyTemplate","braderex.moduleData[\u0022brm.intcoFlGenRulCard\u0022].instance.companyEditor"));

        var GenerationSettingsVMBuilder3 = DefineTableField(e => e.Entity.GenerationSettingsVM, t => t.IntercoCptAcc);
        TablePropertyMetadataDescriptorExtentions.SetTableField(GenerationSettingsVMBuilder3,BRADEREX.Cash.BL.SR.IntercoCntrpAccount, ++innerOrder, customTemplate:  new CustomTemplate("braderex.moduleData[\u0022brm.intcoFlGenRulCard\u0022].instance.intercoCptAccTemplate","braderex.moduleData[\u0022brm.intcoFlGenRulCard\u0022].instance.intercoCptAccEditor"));

        var GenerationSettingsVMBuilder4 = DefineTableField(e => e.Entity.GenerationSettingsVM, t => t.IntercoRoute);
        TablePropertyMetadataDescriptorExtentions.SetTableField(GenerationSettingsVMBuilder4,BRADEREX.Cash.BL.SR.IntercoRoute, ++innerOrder, customTemplate:  new CustomTemplate("braderex.moduleData[\u0022brm.intcoFlGenRulCard\u0022].instance.intercoRouteTemplate","braderex.moduleData[\u0022brm.intcoFlGenRulCard\u0022].instance.intercoRouteEditor"));

        var GenerationSettingsVMBuilder5 = DefineTableField(e => e.Entity.GenerationSettingsVM, t => t.IntercoPairs);
        TablePropertyMetadataDescriptorExtentions.SetTableField(GenerationSettingsVMBuilder5,BRADEREX.Cash.BL.SR.IntercoPairs, ++innerOrder, customTemplate:  new CustomTemplate("braderex.moduleData[\u0022brm.intcoFlGenRulCard\u0022].instance.intercoPairsTemplate","braderex.moduleData[\u0022brm.intcoFlGenRulCard\u0022].instance.intercoPairsEditor"));

        var GenerationSettingsVMBuilder6 = DefineTableField(e => e.Entity.GenerationSettingsVM, t => t.DebitFlowCode);
        TablePropertyMetadataDescriptorExtentions.SetTableField(GenerationSettingsVMBuilder6,BRADEREX.Cash.BL.SR.DebitFlowCode, ++innerOrder, customTemplate:  new CustomTemplate("braderex.moduleData[\u0022brm.intcoFlGenRulCard\u0022].instance.debitFlowCodeTemplate","braderex.moduleData[\u0022brm.intcoFlGenRulCard\u0022].instance.debitFlowCodeEditor"));

        var GenerationSettingsVMBuilder7 = DefineTableField(e => e.Entity.GenerationSettingsVM, t => t.CreditFlowCode);
        TablePropertyMetadataDescriptorExtentions.SetTableField(GenerationSettingsVMBuilder7,BRADEREX.Cash.BL.SR.CreditFlowCode, ++innerOrder, customTemplate:  new CustomTemplate("braderex.moduleData[\u0022brm.intcoFlGenRulCard\u0022].instance.creditFlowCodeTemplate","braderex.moduleData[\u0022brm.intcoFlGenRulCard\u0022].instance.creditFlowCodeEditor"));

        // Hiding GenerationSettings keeps the card from showing the settings twice, once raw and
        // once through the GenerationSettingsVM grid.
        SkipPropertyDescriptor.SetToSkip(Define(e => e.Entity.GenerationSettings), true);
    }
}
