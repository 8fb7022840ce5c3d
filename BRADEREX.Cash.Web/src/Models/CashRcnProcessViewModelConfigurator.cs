/*
 * Configures how a CashRcnProcessVM, keyed by long, is captioned and laid out for editing: the
 * caption comes from the entity's Code, and the display is split over three pages of one page
 * group. The General page holds the process's own header fields. The other two pages each show one
 * editable table, RulesR or RulesG, whose rows are configured with the same row properties and
 * mostly the same shared property groups. Each layout group carries its own array of responsive
 * column settings, and integer counters passed to SetResponsiveColumnSettingOrder number the
 * properties placed in it. Row fields that belong to only one table are marked to skip on the
 * other, as are members not shown at all.
 */
using System.Collections.Generic;
using System.Linq.Expressions;
using BRADEREX.Cash.BL.Setup.AutoRec;
using BRADEREX.GeneralSetup.BL;
using MiroLin.BL;
using MiroLin.Tech.BL;
using MiroLin.Tech.BL.EntityProjectionSettings;
using MiroLin.Tech.BL.RecEngine;
using MiroLin.Tools;
using MiroLin.Web.ViewModelConfiguration;
using MiroLin.Web.ViewModelConfiguration.CardGenerationManagement;
using MiroLin.Web.ViewModelConfiguration.ComponentBuilders;
using MiroLin.Web.ViewModelConfiguration.Metadata;
using MiroLin.Web.ViewModelConfiguration.ViewModelManagement.ConventionalAttributePropertyDescriptors;
using MiroLin.Web.ViewModelConfiguration.ViewModelManagement.MSDataAnnotationsPropertyDescriptors;
using MiroLin.Web.ViewModelConfiguration.ViewModelManagement.ViewModelAttributes;
using BRADEREX.Cash.Web.Controllers;
using BRADEREX.Cash.Web.Helpers;
using ALRIMEX.Web.Main;
using MiroLin.Web.ViewModelConfiguration.CardGenerationManagement.Interfaces;


namespace BRADEREX.Cash.Web.Models
{
    /// <summary>
    /// Both rule tables reuse the same PropertyGroup instances built below, so changing a group's
    /// grid builder or class string changes the layout on both rule pages at once.
    /// </summary>
    public class CashRcnProcessViewModelConfigurator : ViewModelConfigurator<CashRcnProcessVM, long>
    {
        public override string GetCaptionId(object entity)
        {
            // The lambda only names the path to Code; the base helper receives it together with
            // the untyped entity.
            return GetCaptionIdFromEntity(x => x.Entity.Code, entity);
        }

        protected override void InitializeCustomDisplay()
        {
            // The base display setup runs first, and only then are the custom pages and property
            // definitions added.
            base.InitializeCustomDisplay();

            var mainGroup = new PageGroup();

            var pageOrder = 0;
            // The post-increment gives the pages orders 0, 1 and 2: General first, reconciliation
            // rules second, generation rules third. Only the General page is created with selected
            // set to true.
            var mainPage = new Page(() => ALRIMEX.Web.Main.SR.General, pageOrder++, selected: true);

            var rulesPage = new Page(() => MiroLin.Tech.BL.SR.ReconciliationRules,
                pageOrder++);
            
            var rulesGenerationPage = new Page(() => MiroLin.Tech.BL.SR.GenerationRules,
                pageOrder++);
            
            // The header fields below share this one default group and all land on the General
            // page.
            var propertyGroup = new PropertyGroup();
            DefineOrdered(e => e.Entity.Code).SetGroup(propertyGroup).SetPageToGroup(mainGroup, mainPage);
            DefineOrdered(e => e.Entity.Description).SetGroup(propertyGroup).SetPageToGroup(mainGroup, mainPage);

            // Notes is the only header field given the Kendo editor.
            DefineOrdered(e => e.Entity.Notes).SetGroup(propertyGroup).SetPageToGroup(mainGroup, mainPage).SetKendoEditor();

            DefineOrdered(e => e.Entity.IsFirstMatchReconciled).SetGroup(propertyGroup).SetPageToGroup(mainGroup, mainPage);
            DefineOrdered(e => e.Entity.AnalyzePrereconciled).SetGroup(propertyGroup).SetPageToGroup(mainGroup, mainPage);
            DefineOrdered(e => e.Entity.IsEmptyStringsEqual).SetGroup(propertyGroup).SetPageToGroup(mainGroup, mainPage);
            DefineOrdered(e => e.Entity.HandleEntryByOneRule).SetGroup(propertyGroup).SetPageToGroup(mainGroup, mainPage);
            DefineOrdered(e => e.Entity.ProposalInsteadReconciliation).SetGroup(propertyGroup).SetPageToGroup(mainGroup, mainPage);

            // RulesR is shown as a table on the reconciliation rules page with edit rights. Its
            // row columns are configured below through DefineOrderedChildItem with RulesR as the
            // parent path.
            DefineOrdered(e => e.Entity.RulesR).SetPageToGroup(mainGroup, rulesPage)
                .SetCustomType(CustomType.Table).SetTableCRUDRights(TableCRUDRightsAttribute.CRUDRights.CanEdit);

            // StatementRelation is kept on the row as a hidden input rather than a visible column.
            // The lookup on Rule below lists a StatementRelation path among its initialised
            // properties.
            DefineOrderedChildItem(e => e.Entity.RulesR, r => r.StatementRelation).SetPageToGroup(mainGroup, rulesPage).SetHiddenInput(false, true);

            // Each ColumnBootstrap takes four widths. These settings use Col2, Col6, Col12 and
            // Col12. The half-width ones differ only in the first two widths.
            var fullWidthResponsiveCols = new ResponsiveColumnSettings(new ColumnBootstrap(BootstrapColumnWidth.Col2, BootstrapColumnWidth.Col6, BootstrapColumnWidth.Col12, BootstrapColumnWidth.Col12));

            var halfWidthResponsiveCols = new ResponsiveColumnSettings(new ColumnBootstrap(BootstrapColumnWidth.Col5, BootstrapColumnWidth.Col12, BootstrapColumnWidth.Col12, BootstrapColumnWidth.Col12));

            // The rules grid gets five column settings. The entry at index 2 is the only one built
            // from halfWidthResponsiveCols, and Rule is the row property given order 2 in this
            // group.
            var rulesGridBuilder = new FullResponsiveGridLayoutBuilder(new PropertiesLayoutBuilder(), true, null, new[]
            {
                fullWidthResponsiveCols, fullWidthResponsiveCols, halfWidthResponsiveCols, fullWidthResponsiveCols, fullWidthResponsiveCols
            });

            // The same group holds Order, ExcludeFromProcess, Rule and RedefineOptions for both
            // RulesR and RulesG.
            var rulesPropGroup = new PropertyGroup(null, rulesGridBuilder, string.Empty, false, false, "bottom-0");

            var generationResponsiveCols = new ResponsiveColumnSettings(new ColumnBootstrap(BootstrapColumnWidth.Col2, BootstrapColumnWidth.Col12, BootstrapColumnWidth.Col12, BootstrapColumnWidth.Col12));
            
            var generationRulesGridBuilder = new FullResponsiveGridLayoutBuilder(new PropertiesLayoutBuilder(), true, null, new[]
            {
                generationResponsiveCols, generationResponsiveCols
            });
            
            // The generation group and the params group differ only in their first column width
            // (Col2 against Col3) and their class string. Each has two column settings.
            var generationRulesPropGroup = new PropertyGroup(null, generationRulesGridBuilder, string.Empty, false, false, "bottom-0 redefinedOptions");

            var paramsResponsiveCols = new ResponsiveColumnSettings(new ColumnBootstrap(BootstrapColumnWidth.Col3, BootstrapColumnWidth.Col12, BootstrapColumnWidth.Col12, BootstrapColumnWidth.Col12));

            var paramsGridBuilder = new FullResponsiveGridLayoutBuilder(new PropertiesLayoutBuilder(), true, null, new[]
            {
                paramsResponsiveCols, paramsResponsiveCols
            });
            
            var paramsPropGroup = new PropertyGroup(null, paramsGridBuilder, string.Empty, false, false, "bottom-0 paramGroup");


            // The three entries here match the three discrepancy properties, which take orders 0,
            // 1 and 2.
            var miniWidthResponsiveCols = new ResponsiveColumnSettings(new ColumnBootstrap(BootstrapColumnWidth.Col2, BootstrapColumnWidth.Col12, BootstrapColumnWidth.Col12, BootstrapColumnWidth.Col12));

            var discrepancyGridBuilder = new FullResponsiveGridLayoutBuilder(new PropertiesLayoutBuilder(), true, null, new[]
            {
                miniWidthResponsiveCols, miniWidthResponsiveCols, miniWidthResponsiveCols
            });

            var discrepancyPropGroup = new PropertyGroup(null, discrepancyGridBuilder, string.Empty, false, false, "discrepancyGroup");

            // The fee group reuses the discrepancy grid builder and differs from the discrepancy
            // group only in its class string.
            var feeGroup = new PropertyGroup(null, discrepancyGridBuilder, string.Empty, false, false, "feeGroup");

            // The counter is passed as-is to the first property and pre-incremented for the rest,
            // giving 0, 1, 2 and 3 within rulesPropGroup.
            var propertyOrderRuleProperty = 0;

            DefineOrderedChildItem(e => e.Entity.RulesR, r => r.Order).SetGroup(rulesPropGroup)
                .SetPageToGroup(mainGroup, rulesPage).SetResponsiveColumnSettingOrder(propertyOrderRuleProperty);
           
            DefineOrderedChildItem(e => e.Entity.RulesR, r => r.ExcludeFromProcess).SetGroup(rulesPropGroup)
                .SetPageToGroup(mainGroup, rulesPage).SetResponsiveColumnSettingOrder(++propertyOrderRuleProperty);
          
            // The lookup lists CashRcnRule records shown in the format "{0} - {1}". For a rule
            // with Code R1 and Description Amount match, it reads "R1 - Amount match". The filters
            // keep only rules whose RuleType equals the Reconciliation enum string and whose
            // IsMetaRule equals "false".
            DefineOrderedChildItem(e => e.Entity.RulesR, r => r.Rule).SetGroup(rulesPropGroup)
                .SetPageToGroup(mainGroup, rulesPage).SetResponsiveColumnSettingOrder(++propertyOrderRuleProperty)
                .SetSingleSelectLookup(typeof(CashRcnRule), true)
                .SetLookupDisplayProperty("{0} - {1}", new[]
                {
                    new PropertyPathInfo((CashRcnRule e) => e.Code),
                    new PropertyPathInfo((CashRcnRule e) => e.Description)
                })
                .SetInitialisedProperties(
                    new PropertyPathInfo((CashRcnProcess2RuleV e) => e.StatementRelation),
                    new PropertyPathInfo((CashRcnRule e) => e.Id),
                    new PropertyPathInfo((CashRcnRule e) => e.StatementRelation))
                .SetLookupPropertyFilters(new EntityFilterParametersBuilder<CashRcnRule, long>
                {
                    { entity => entity.RuleType, FilterOperator.Equal, RuleType.Reconciliation.ToStringEnum() },
                    { entity => entity.IsMetaRule, FilterOperator.Equal, "false" }
                });

            DefineOrderedChildItem(e => e.Entity.RulesR, r => r.RedefineOptions).SetGroup(rulesPropGroup)
                .SetPageToGroup(mainGroup, rulesPage).SetResponsiveColumnSettingOrder(++propertyOrderRuleProperty);

            // A separate counter numbers the two flags inside generationRulesPropGroup as 0 and 1,
            // independent of the rulesPropGroup numbering.
            var propertyOrder = 0;

            DefineOrderedChildItem(e => e.Entity.RulesR, r => r.AnalyzePrereconciled).SetGroup(generationRulesPropGroup)
                .SetPageToGroup(mainGroup, rulesPage).SetResponsiveColumnSettingOrder(propertyOrder);

            DefineOrderedChildItem(e => e.Entity.RulesR, r => r.IsFirstMatchReconciled).SetGroup(generationRulesPropGroup)
                .SetPageToGroup(mainGroup, rulesPage).SetResponsiveColumnSettingOrder(++propertyOrder);

            // Reset so the parameter dictionary starts at order 0 in its own group rather than
            // continuing at 2.
            propertyOrder = 0;

            // The parameter items are built by ParametersHelper.GetParamViewItemsForRule, keyed by
            // the row's Rule.Id. The expression names
            // CashRcnProcessParamsController.GetParamsByRule as the action tied to the dictionary.
            DefineOrderedChildItem(e => e.Entity.RulesR, r => r.ActualParamValues).SetGroup(paramsPropGroup)
                .SetPageToGroup(mainGroup, rulesPage).SetCustomType(CustomType.ParamDictionary)
                .SetParamItems(ParametersHelper.GetParamViewItemsForRule, (CashRcnProcess2RuleV e) => e.Rule.Id,
                    (CashRcnProcessParamsController c) => c.GetParamsByRule(null))
                .SetResponsiveColumnSettingOrder(propertyOrder);

            // Reset again, so the three discrepancy fields take orders 0, 1 and 2 within
            // discrepancyPropGroup.
            propertyOrder = 0;

            // The currency lookup displays only the Currency Id through the single "{0}"
            // placeholder. Discrepancy fields are placed on the reconciliation table only, and
            // RulesG skips them further down.
            DefineOrderedChildItem(e => e.Entity.RulesR, r => r.DiscrCurrency).SetGroup(discrepancyPropGroup)
                .SetPageToGroup(mainGroup, rulesPage).SetResponsiveColumnSettingOrder(propertyOrder)
                .SetSingleSelectLookup(typeof(Currency), true)
                .SetLookupDisplayProperty("{0}", new[] { new PropertyPathInfo((Currency e) => e.Id) });
            
            DefineOrderedChildItem(e => e.Entity.RulesR, r => r.DiscrAmount).SetGroup(discrepancyPropGroup)
                .SetPageToGroup(mainGroup, rulesPage).SetResponsiveColumnSettingOrder(++propertyOrder);

            DefineOrderedChildItem(e => e.Entity.RulesR, r => r.DiscrIsPercentage).SetGroup(discrepancyPropGroup)
                .SetPageToGroup(mainGroup, rulesPage).SetResponsiveColumnSettingOrder(++propertyOrder);
            
            // Id is carried as a hidden input on each RulesR row, as is done for RulesG further
            // down.
            DefineOrderedChildItem(e => e.Entity.RulesR, r => r.Id).SetPageToGroup(mainGroup, rulesPage).SetHiddenInput(false, true);

            // The generation table repeats the RulesR setup on its own page, with the same table
            // type and edit rights.
            DefineOrdered(e => e.Entity.RulesG).SetPageToGroup(mainGroup, rulesGenerationPage)
                .SetCustomType(CustomType.Table).SetTableCRUDRights(TableCRUDRightsAttribute.CRUDRights.CanEdit);

            DefineOrderedChildItem(e => e.Entity.RulesG, r => r.StatementRelation).SetPageToGroup(mainGroup, rulesGenerationPage).SetHiddenInput(false, true);

            // Without this reset, RulesG's Order would get 4, continuing after RulesR's
            // RedefineOptions at 3, instead of starting at 0 like its RulesR counterpart.
            propertyOrderRuleProperty = 0;
           
            DefineOrderedChildItem(e => e.Entity.RulesG, r => r.Order).SetGroup(rulesPropGroup)
                .SetPageToGroup(mainGroup, rulesGenerationPage).SetResponsiveColumnSettingOrder(propertyOrderRuleProperty);
           
            DefineOrderedChildItem(e => e.Entity.RulesG, r => r.ExcludeFromProcess).SetGroup(rulesPropGroup)
                .SetPageToGroup(mainGroup, rulesGenerationPage).SetResponsiveColumnSettingOrder(++propertyOrderRuleProperty);
          
            // This is the same lookup as on RulesR except for two things: the RuleType filter
            // compares against the Generation enum string, and that filter entry passes an extra
            // true argument that the IsMetaRule filter does not.
            DefineOrderedChildItem(e => e.Entity.RulesG, r => r.Rule).SetGroup(rulesPropGroup)
                .SetPageToGroup(mainGroup, rulesGenerationPage).SetResponsiveColumnSettingOrder(++propertyOrderRuleProperty)
                .SetSingleSelectLookup(typeof(CashRcnRule), true)
                .SetLookupDisplayProperty("{0} - {1}", new[]
                {
                    new PropertyPathInfo((CashRcnRule e) => e.Code),
                    new PropertyPathInfo((CashRcnRule e) => e.Description)
                })
                .SetInitialisedProperties(
                    new PropertyPathInfo((CashRcnProcess2RuleV e) => e.StatementRelation),
                    new PropertyPathInfo((CashRcnRule e) => e.Id),
                    new PropertyPathInfo((CashRcnRule e) => e.StatementRelation))
                .SetLookupPropertyFilters(new EntityFilterParametersBuilder<CashRcnRule, long>
                {
                    { entity => entity.RuleType, FilterOperator.Equal, RuleType.Generation.ToStringEnum(), true },
                    { entity => entity.IsMetaRule, FilterOperator.Equal, "false" }
                });
            
            DefineOrderedChildItem(e => e.Entity.RulesG, r => r.RedefineOptions).SetGroup(rulesPropGroup)
                .SetPageToGroup(mainGroup, rulesGenerationPage).SetResponsiveColumnSettingOrder(++propertyOrderRuleProperty);

            // Reset so RulesG's AnalyzePrereconciled and IsFirstMatchReconciled take orders 0 and
            // 1, as on RulesR.
            propertyOrder = 0;

            DefineOrderedChildItem(e => e.Entity.RulesG, r => r.AnalyzePrereconciled).SetGroup(generationRulesPropGroup)
                .SetPageToGroup(mainGroup, rulesGenerationPage).SetResponsiveColumnSettingOrder(propertyOrder);

            DefineOrderedChildItem(e => e.Entity.RulesG, r => r.IsFirstMatchReconciled).SetGroup(generationRulesPropGroup)
                .SetPageToGroup(mainGroup, rulesGenerationPage).SetResponsiveColumnSettingOrder(++propertyOrder);

            // Reset before the parameter dictionary. The counter then continues into GenerateFee,
            // which is in a different group.
            propertyOrder = 0;

            DefineOrderedChildItem(e => e.Entity.RulesG, r => r.ActualParamValues).SetGroup(paramsPropGroup)
                .SetPageToGroup(mainGroup, rulesGenerationPage).SetCustomType(CustomType.ParamDictionary)
                .SetParamItems(ParametersHelper.GetParamViewItemsForRule, (CashRcnProcess2RuleV e) => e.Rule.Id,
                    (CashRcnProcessParamsController c) => c.GetParamsByRule(null))
                .SetResponsiveColumnSettingOrder(propertyOrder);

            // The pre-increment gives GenerateFee order 1 in feeGroup, not 0, because the counter
            // last held 0 from ActualParamValues. GenerateFee appears only on the generation
            // table, and RulesR skips it below.
            DefineOrderedChildItem(e => e.Entity.RulesG, r => r.GenerateFee).SetGroup(feeGroup)
                .SetPageToGroup(mainGroup, rulesGenerationPage).SetResponsiveColumnSettingOrder(++propertyOrder);
            
            DefineOrderedChildItem(e => e.Entity.RulesG, r => r.Id).SetPageToGroup(mainGroup, rulesGenerationPage).SetHiddenInput(false, true);

            // Rules and the entity-level ActualParamValues are excluded from the display; only
            // Rules passes true to SetToSkip. RulesR and RulesG are the collections that are
            // shown.
            Define(e => e.Entity.Rules).SetToSkip(true);
            Define(e => e.Entity.ActualParamValues).SetToSkip();
            // These skips mirror what RulesR shows but RulesG does not: the three discrepancy
            // fields. They sit beside row members that neither table displays.
            DefineOrderedChildItem(e => e.Entity.RulesG, r => r.DiscrCurrency).SetToSkip();
            DefineOrderedChildItem(e => e.Entity.RulesG, r => r.DiscrAmount).SetToSkip();
            DefineOrderedChildItem(e => e.Entity.RulesG, r => r.DiscrIsPercentage).SetToSkip();
            DefineOrderedChildItem(e => e.Entity.RulesG, r => r.Default).SetToSkip();
            DefineOrderedChildItem(e => e.Entity.RulesG, r => r.Owner).SetToSkip();
            DefineOrderedChildItem(e => e.Entity.RulesG, r => r.Process).SetToSkip();
            DefineOrderedChildItem(e => e.Entity.RulesG, r => r.WithExtenders).SetToSkip();
            DefineOrderedChildItem(e => e.Entity.RulesG, r => r.UseVMValidationOnModelBind).SetToSkip();

            // GenerateFee is skipped here because it is shown only on the generation table. The
            // remaining skips match the RulesG list of members that neither table displays.
            DefineOrderedChildItem(e => e.Entity.RulesR, r => r.GenerateFee).SetToSkip();
            DefineOrderedChildItem(e => e.Entity.RulesR, r => r.Default).SetToSkip();
            DefineOrderedChildItem(e => e.Entity.RulesR, r => r.Owner).SetToSkip();
            DefineOrderedChildItem(e => e.Entity.RulesR, r => r.Process).SetToSkip(); // the link's process: the card's own record
            DefineOrderedChildItem(e => e.Entity.RulesR, r => r.WithExtenders).SetToSkip();
            DefineOrderedChildItem(e => e.Entity.RulesR, r => r.UseVMValidationOnModelBind).SetToSkip();
        }
    }
}
