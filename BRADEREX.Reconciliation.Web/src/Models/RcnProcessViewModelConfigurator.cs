/*
 * Configures how the reconciliation process view model is laid out and edited. A general page
 * holds the process's own fields and flags, and two table pages list the linked rules:
 * cancellation rules from RulesC and reconciliation rules from RulesR. Each property is passed to
 * Define and then given a property group and a page in one shared page group. Inside a group, the
 * number passed to SetResponsiveColumnSettingOrder picks the column slot from that group's layout
 * array. The rule lookups are filtered by rule type and exclude meta rules, and the closing block
 * hides or skips bookkeeping properties so they get no editor.
 */
using MiroLin.Web.ViewModelConfiguration.ViewModelManagement.ConventionalAttributePropertyDescriptors;
using MiroLin.Web.ViewModelConfiguration.ViewModelManagement.MSDataAnnotationsPropertyDescriptors;
using BRADEREX.GeneralSetup.BL;
using BRADEREX.Reconciliation.BL.Setup;
using BRADEREX.Reconciliation.Web.Controllers;
using BRADEREX.Reconciliation.Web.Helpers;
using MiroLin.BL;
using MiroLin.Tech.BL.EntityProjectionSettings;
using MiroLin.Tech.BL.RecEngine;
using MiroLin.Tools;
using MiroLin.Web.ViewModelConfiguration;
using MiroLin.Web.ViewModelConfiguration.CardGenerationManagement;
using MiroLin.Web.ViewModelConfiguration.CardGenerationManagement.Interfaces;
using MiroLin.Web.ViewModelConfiguration.ComponentBuilders;
using MiroLin.Web.ViewModelConfiguration.Metadata;
using MiroLin.Web.ViewModelConfiguration.ViewModelManagement;
using MiroLin.Web.ViewModelConfiguration.ViewModelManagement.ViewModelAttributes;
using BRADEREX.GeneralSetup.Web.Controllers;
using BRADEREX.GeneralSetup.Web.Models;
using System;
using System.Collections.Generic;
using System.Linq;
using ALRIMEX.Web.Main;
using SR = BRADEREX.Reconciliation.Web.SR;

namespace BRADEREX.Reconciliation.Web.Models
{
    /// <summary>
    /// Display configuration for RcnProcessVM records keyed by long; all of its setup happens in
    /// InitializeCustomDisplay.
    /// </summary>
    public class RcnProcessViewModelConfigurator : ViewModelConfigurator<RcnProcessVM, long>
    {

        /// <summary>
        /// Takes the caption for a record from the process's Code, so a process with code P1 is
        /// captioned P1.
        /// </summary>
        public override string GetCaptionId(object entity)
        {
            return GetCaptionIdFromEntity(x => x.Entity.Code, entity);
        }


        #region PagesCreation

        protected override void InitializeCustomDisplay()
        {
            // The base setup runs before any of the Define calls below.
            base.InitializeCustomDisplay();

            #region PageCreation

            // One page group holds all three pages, and every SetPageToGroup call below passes
            // this same instance along with one of the pages.
            var pageGroup = new PageGroup();

            var pageIndex = 0;
            var generalPage = new Page(() => SR.General, pageIndex, true);
            // Page indexes come from the pre-increment of pageIndex, so general is 0, cancellation rules
            // 1 and reconciliation rules 2; inserting a page means moving the increments, not
            // hard-coding numbers.
            var rulesRCALLPage = new Page(() => MiroLin.Tech.BL.SR.CancellationRules, ++pageIndex);
            var rulesPage = new Page(() => MiroLin.Tech.BL.SR.ReconciliationRules, ++pageIndex);

            #endregion PageCreation
            // Built with the default constructor and shared by all the general-page fields, so
            // they render together in one group.
            var generalpropertyGroup = new PropertyGroup();

            #region GeneralPage

            Define(e => e.Entity.Code)
                .SetGroup(generalpropertyGroup)
                .SetPageToGroup(pageGroup, generalPage);

            Define(e => e.Entity.Description)
                .SetGroup(generalpropertyGroup)
                .SetPageToGroup(pageGroup, generalPage);

            Define(e => e.Entity.Notes)
               .SetGroup(generalpropertyGroup)
               .SetPageToGroup(pageGroup, generalPage)
                .SetKendoEditor();

            Define(e => e.Entity.IsFirstMatchReconciled)
               .SetGroup(generalpropertyGroup)
               .SetPageToGroup(pageGroup, generalPage)
               .SetHelpText("Boo.....");

            Define(e => e.Entity.AnalyzePrereconciled)
              .SetGroup(generalpropertyGroup)
              .SetPageToGroup(pageGroup, generalPage);

            Define(e => e.Entity.IsEmptyStringsEqual)
                .SetGroup(generalpropertyGroup)
                .SetPageToGroup(pageGroup, generalPage);

            Define(e => e.Entity.HandleEntryByOneRule)
                .SetGroup(generalpropertyGroup)
                .SetPageToGroup(pageGroup, generalPage);
            Define(e => e.Entity.ProposalInsteadReconciliation)
                .SetGroup(generalpropertyGroup)
                .SetPageToGroup(pageGroup, generalPage);

            #region cardRCALLTreatment

            // Shows RulesC as a table on the cancellation page, and the RulesC.Select(...)
            // definitions that follow configure its per-row columns.
            Define(e => e.Entity.RulesC)
            .SetCustomType(CustomType.Table)
            .SetPageToGroup(pageGroup, rulesRCALLPage);

            // The row's StatementRelation is hidden, and the rule lookup below lists it among the
            // properties it initialises when a rule is picked.
            Define(e => e.Entity.RulesC.Select(r => r.StatementRelation))
           .SetHiddenInput();

            #region basicSetup

            // One settings instance is reused for four of the five slots in the layout array. The
            // third slot (index 2) has its own wider Col5 first width, and the Rule lookup takes
            // that slot through order 2. Order and ExcludeFromProcess take slots 0 and 1, and
            // RedefineOptions takes slot 3.
            var verticalLayoutBuilder = new ResponsiveColumnSettings(new ColumnBootstrap(BootstrapColumnWidth.Col2, BootstrapColumnWidth.Col6, BootstrapColumnWidth.Col12, BootstrapColumnWidth.Col12));

            var layoutBuilderControlsAtributesGroupVertical = new FullResponsiveGridLayoutBuilder(
                new PropertiesLayoutBuilder(null, true),
                true,
                null,
                new[]
                {
                    verticalLayoutBuilder, verticalLayoutBuilder, 



                    new ResponsiveColumnSettings(new ColumnBootstrap(BootstrapColumnWidth.Col5, BootstrapColumnWidth.Col12, BootstrapColumnWidth.Col12, BootstrapColumnWidth.Col12)),


                    verticalLayoutBuilder, verticalLayoutBuilder
                }
            );

            // The caption function is null, and the panel gets the CSS class bottom-0, which is
            // repeated on the other rule-row groups.
            var propertyGroupOptionsEvaluationVertical = new PropertyGroup(
                (Func<string>)null,
                layoutBuilderControlsAtributesGroupVertical,
                panelCustomClass: "bottom-0"
            );

            #endregion basicSetup

            Define(e => e.Entity.RulesC.Select(r => r.Order))
                .SetGroup(propertyGroupOptionsEvaluationVertical)
                .SetPageToGroup(pageGroup, rulesRCALLPage)
                .SetResponsiveColumnSettingOrder(0);

            Define(e => e.Entity.RulesC.Select(r => r.ExcludeFromProcess))
                .SetGroup(propertyGroupOptionsEvaluationVertical)
                .SetPageToGroup(pageGroup, rulesRCALLPage)
                .SetResponsiveColumnSettingOrder(1);

            // The format string uses the first two paths, so a rule with code R1 and description
            // Bank match shows as "R1 - Bank match". The index array names positions 2, 3 and 4 in
            // the path list, which are the same three paths handed to SetInitialisedProperties.
            // The filter limits the lookup to the two cancellation rule types joined with ";" for
            // the In operator, marked required, and to rules whose IsMetaRule equals the string
            // "false".
            Define(e => e.Entity.RulesC.Select(r => r.Rule))
                .SetGroup(propertyGroupOptionsEvaluationVertical)
                .SetPageToGroup(pageGroup, rulesRCALLPage)

                .SetLookupDisplayProperty(new[] { 2, 3, 4 }, "{0} - {1}",
                    PropertyPathInfo.New<RcnRule, string>(e => e.Code),
                    PropertyPathInfo.New<RcnRule, string>(e => e.Description),
                    PropertyPathInfo.New<RcnProcess2RuleV, StatementRelation>(e => e.StatementRelation),
                    PropertyPathInfo.New<RcnRule, long>(e => e.Id),
                    PropertyPathInfo.New<RcnRule, StatementRelation>(e => e.StatementRelation))
                .SetInitialisedProperties(PropertyPathInfo.New<RcnProcess2RuleV, StatementRelation>(e => e.StatementRelation), PropertyPathInfo.New<RcnRule, long>(e => e.Id), PropertyPathInfo.New<RcnRule, StatementRelation>(e => e.StatementRelation))
                .SetResponsiveColumnSettingOrder(2)
                .SetSingleSelectLookup(typeof(RcnRule), true).SetLookupPropertyFilters(
                new EntityFilterParametersBuilder<RcnRule, long>()
                    .Add(entity => entity.RuleType, FilterOperator.In, RuleType.Ent1Cancellation.ToStringEnum() + ";" + RuleType.Ent2Cancellation.ToStringEnum(),
                        isRequired: true)
                             .Add(entity => entity.IsMetaRule, FilterOperator.Equal, "false")

                );
            // Takes slot 3 of the shared layout, the last column filled in this group.
            Define(e => e.Entity.RulesC.Select(r => r.RedefineOptions))
                .SetGroup(propertyGroupOptionsEvaluationVertical)
                .SetPageToGroup(pageGroup, rulesRCALLPage)
                .SetResponsiveColumnSettingOrder(3); ;

            #region FastRecStuff

            // A two-slot layout for the per-rule redefinition flags, with Col2 as the first width.
            // Its slot 0 goes to AnalyzePrereconciled and slot 1 to IsFirstMatchReconciled.
            var verticalRedefinitionsLayoutBuilder = new ResponsiveColumnSettings(new ColumnBootstrap(BootstrapColumnWidth.Col2, BootstrapColumnWidth.Col12, BootstrapColumnWidth.Col12, BootstrapColumnWidth.Col12));
            var layoutBuilderRedefinitionsGroupVertical = new FullResponsiveGridLayoutBuilder(
            new PropertiesLayoutBuilder(null, true),
            true,
            null,
            new[] { verticalRedefinitionsLayoutBuilder, verticalRedefinitionsLayoutBuilder }
            );

            // A single Col3 slot, used by the parameter dictionary column at order 0.
            var verticalfastAtributesLayoutBuilder = new ResponsiveColumnSettings(new ColumnBootstrap(BootstrapColumnWidth.Col3, BootstrapColumnWidth.Col12, BootstrapColumnWidth.Col12, BootstrapColumnWidth.Col12));
            var layoutBuilderFastAtributesGroupVertical = new FullResponsiveGridLayoutBuilder(
            new PropertiesLayoutBuilder(null, true),
            true,
            null,
            new[] { verticalfastAtributesLayoutBuilder }
            );


            // This group is used on both rule pages, by the cancellation rows here and again by
            // the reconciliation rows further down. Besides bottom-0, it adds the CSS class
            // redefinedOptions to the panel.
            var propertyGroupOptionsRedefinitions = new PropertyGroup(
    (Func<string>)null,
                layoutBuilderRedefinitionsGroupVertical,
                panelCustomClass: "bottom-0 redefinedOptions");
            // The per-rule flags here share their names with the process-level flags on the
            // general page, and their column placement is driven by the redefinitions group
            // layout.
            Define(e => e.Entity.RulesC.Select(r => r.AnalyzePrereconciled))
            .SetGroup(propertyGroupOptionsRedefinitions)
            .SetPageToGroup(pageGroup, rulesRCALLPage)
            .SetResponsiveColumnSettingOrder(0); ;

            Define(e => e.Entity.RulesC.Select(r => r.IsFirstMatchReconciled))
            .SetGroup(propertyGroupOptionsRedefinitions)
            .SetPageToGroup(pageGroup, rulesRCALLPage)
            .SetResponsiveColumnSettingOrder(1); ;




            // Wraps the single-slot layout for the parameter editor of the cancellation rows.
            var propertyGroupOptionsEvaluation = new PropertyGroup(
                           (Func<string>)null,
                                      layoutBuilderFastAtributesGroupVertical, panelCustomClass: "bottom-0"
                              );


            // Renders the row's parameter values as a parameter dictionary. Items are built by
            // ParametersHelper.GetParamViewItemsForRule and keyed by the row's Rule.Id. The
            // controller expression names the GetParamsByRule action on
            // RcnProcessParamsController.
            Define(e => e.Entity.RulesC.Select(r => r.ActualParamValues))
              .SetGroup(propertyGroupOptionsEvaluation)
              .SetPageToGroup(pageGroup, rulesRCALLPage)
              .SetCustomType(CustomType.ParamDictionary)
              .SetParamItems<RcnProcess2RuleV, RcnProcessParamsController>(ParametersHelper.GetParamViewItemsForRule,
                    e => e.Rule.Id,
                    c => c.GetParamsByRule(null))
              .SetResponsiveColumnSettingOrder(0);



            ;

            #endregion FastRecStuff

            #endregion cardRCALLTreatment

            #region cardRCTreatment

            #region Configvalues
            // Same widths as the cancellation layout, but as separate instances, so the
            // reconciliation group is built independently. Slot 2 (Col5) again holds the Rule
            // lookup.
            var verticalSetupLayoutBuilderR = new ResponsiveColumnSettings(new ColumnBootstrap(BootstrapColumnWidth.Col2, BootstrapColumnWidth.Col6, BootstrapColumnWidth.Col12, BootstrapColumnWidth.Col12));

            var layoutBuilderControlsAtributesGroupVerticalR = new FullResponsiveGridLayoutBuilder(
                new PropertiesLayoutBuilder(null, true),
                true,
                null,
                new[] {
                    verticalSetupLayoutBuilderR,verticalSetupLayoutBuilderR,  new ResponsiveColumnSettings(new ColumnBootstrap(BootstrapColumnWidth.Col5, BootstrapColumnWidth.Col12, BootstrapColumnWidth.Col12, BootstrapColumnWidth.Col12)), verticalSetupLayoutBuilderR, verticalSetupLayoutBuilderR });


            var propertyGroupOptionsEvaluationVerticalR = new PropertyGroup(
                (Func<string>)null,
                layoutBuilderControlsAtributesGroupVerticalR,
                panelCustomClass: "bottom-0"

            );
            #endregion
            // Shows RulesR as a table on the reconciliation rules page, the third page of the
            // group.
            Define(e => e.Entity.RulesR)
            .SetCustomType(CustomType.Table)
            .SetPageToGroup(pageGroup, rulesPage);

            #region PropertyListConfig



            // Hidden for the same reason as on the cancellation rows: the rule lookup below
            // initialises it.
            Define(e => e.Entity.RulesR.Select(r => r.StatementRelation))
           .SetHiddenInput();
            Define(e => e.Entity.RulesR.Select(r => r.Order))
                .SetGroup(propertyGroupOptionsEvaluationVerticalR)
                .SetResponsiveColumnSettingOrder(0)
             .SetPageToGroup(pageGroup, rulesPage);

            Define(e => e.Entity.RulesR.Select(r => r.ExcludeFromProcess))
                .SetGroup(propertyGroupOptionsEvaluationVerticalR)
                .SetResponsiveColumnSettingOrder(1)
                .SetPageToGroup(pageGroup, rulesPage);

            // The lookup is the same as on the cancellation page except for its filter. That
            // filter keeps a single rule type, Reconciliation, with the Equal operator and no
            // isRequired flag, and it still excludes meta rules.
            Define(e => e.Entity.RulesR.Select(r => r.Rule))
                .SetGroup(propertyGroupOptionsEvaluationVerticalR)
                .SetPageToGroup(pageGroup, rulesPage)
                .SetLookupDisplayProperty(new[] { 2, 3, 4 }, "{0} - {1}",
                    PropertyPathInfo.New<RcnRule, string>(e => e.Code),
                    PropertyPathInfo.New<RcnRule, string>(e => e.Description),
                    PropertyPathInfo.New<RcnProcess2RuleV, StatementRelation>(e => e.StatementRelation),
                    PropertyPathInfo.New<RcnRule, long>(e => e.Id),
                    PropertyPathInfo.New<RcnRule, StatementRelation>(e => e.StatementRelation))
                .SetInitialisedProperties(PropertyPathInfo.New<RcnProcess2RuleV, StatementRelation>(e => e.StatementRelation), PropertyPathInfo.New<RcnRule, long>(e => e.Id), PropertyPathInfo.New<RcnRule, StatementRelation>(e => e.StatementRelation))
                .SetResponsiveColumnSettingOrder(2)
                .SetSingleSelectLookup(typeof(RcnRule), true).SetLookupPropertyFilters(
                new EntityFilterParametersBuilder<RcnRule, long>()
                    .Add(entity => entity.RuleType, FilterOperator.Equal, (RuleType.Reconciliation.ToStringEnum()))
                    .Add(entity => entity.IsMetaRule, FilterOperator.Equal, "false")

                );


            // Slot 3, matching RedefineOptions on the cancellation rows.
            Define(e => e.Entity.RulesR.Select(r => r.RedefineOptions))
                .SetGroup(propertyGroupOptionsEvaluationVerticalR)
                .SetPageToGroup(pageGroup, rulesPage)
                .SetResponsiveColumnSettingOrder(3)


                   ; ;


            #region FastRecStuff

            // A separate group for the reconciliation parameter editor, built on the same
            // single-slot layout instance as the cancellation one.
            var propertyGroupOptionsEvaluationR = new PropertyGroup(
                           (Func<string>)null,
                                      layoutBuilderFastAtributesGroupVertical, panelCustomClass: "bottom-0"
                              );

            // Reuses the redefinitions group created for the cancellation rows rather than
            // building a reconciliation-specific one.
            Define(e => e.Entity.RulesR.Select(r => r.AnalyzePrereconciled))
                .SetGroup(propertyGroupOptionsRedefinitions)
                .SetPageToGroup(pageGroup, rulesPage)

                .SetResponsiveColumnSettingOrder(0); ;

            Define(e => e.Entity.RulesR.Select(r => r.IsFirstMatchReconciled))
                .SetGroup(propertyGroupOptionsRedefinitions)
                .SetPageToGroup(pageGroup, rulesPage)
                .SetResponsiveColumnSettingOrder(1); ;



            // Configured the same way as the cancellation parameter column: values are keyed by
            // Rule.Id and loaded through GetParamsByRule.
            Define(e => e.Entity.RulesR.Select(r => r.ActualParamValues))
            .SetGroup(propertyGroupOptionsEvaluationR)
            .SetPageToGroup(pageGroup, rulesPage)
            .SetCustomType(CustomType.ParamDictionary)
            .SetParamItems<RcnProcess2RuleV, RcnProcessParamsController>(ParametersHelper.GetParamViewItemsForRule,
                    e => e.Rule.Id,
                    c => c.GetParamsByRule(null))
                    .SetResponsiveColumnSettingOrder(0);

            #endregion FastRecStuff


            #endregion
            #endregion cardRCTreatment

            #endregion

            #region Hiding Common fields

            // Row Ids on both tables are marked hidden rather than skipped, the same treatment
            // given below to Owner, Default, WithExtenders and UseVMValidationOnModelBind.
            Define(e => e.Entity.RulesR.Select(r => r.Id))
                .SetHiddenInput();

            Define(e => e.Entity.RulesC.Select(r => r.Id))
                .SetHiddenInput();

            #endregion Hiding Common fields

            #region Redundand properties

            // The three Discr properties are skipped on the reconciliation rows, and the same
            // three are skipped on the cancellation rows further down.
            Define(e => e.Entity.RulesR.Select(r => r.DiscrAmount))
                .SetToSkip();

            Define(e => e.Entity.RulesR.Select(r => r.DiscrIsPercentage))
                .SetToSkip();

            Define(e => e.Entity.RulesR.Select(r => r.DiscrCurrency))
                .SetToSkip();

            // Each RulesR row property below has a matching RulesC definition with the same
            // treatment.
            Define(e => e.Entity.RulesR.Select(r => r.Owner)).SetHiddenInput();
            Define(e => e.Entity.RulesR.Select(r => r.Process)).SetToSkip(); // the link's process: the card's own record

            Define(e => e.Entity.RulesR.Select(r => r.Default))
                .SetHiddenInput();

            Define(e => e.Entity.RulesR.Select(r => r.WithExtenders))
                .SetHiddenInput();

            Define(e => e.Entity.RulesR.Select(r => r.UseVMValidationOnModelBind))
                .SetHiddenInput();

            // Mirrors the RulesR list above so that both tables hide and skip the same row
            // properties.
            Define(e => e.Entity.RulesC.Select(r => r.DiscrAmount))
                .SetToSkip();

            Define(e => e.Entity.RulesC.Select(r => r.DiscrIsPercentage))
                .SetToSkip();

            Define(e => e.Entity.RulesC.Select(r => r.DiscrCurrency))
                .SetToSkip();

            Define(e => e.Entity.RulesC.Select(r => r.Owner)).SetHiddenInput();
            Define(e => e.Entity.RulesC.Select(r => r.Process)).SetToSkip(); // the link's process: the card's own record

            Define(e => e.Entity.RulesC.Select(r => r.Default))
                .SetHiddenInput();

            Define(e => e.Entity.RulesC.Select(r => r.WithExtenders))
                .SetHiddenInput();

            Define(e => e.Entity.RulesC.Select(r => r.UseVMValidationOnModelBind))
                .SetHiddenInput();


            // The process-level Rules collection is skipped, while RulesC and RulesR are shown as
            // tables on their own pages. The process's own ActualParamValues, Owner, Default and
            // WithExtenders are skipped as well.
            Define(entity => entity.Entity.Rules).SetToSkip();
            Define(entity => entity.Entity.ActualParamValues).SetToSkip();
            Define(entity => entity.Entity.Owner).SetToSkip();
            Define(entity => entity.Entity.Default).SetToSkip();
            Define(entity => entity.Entity.WithExtenders).SetToSkip();
            #endregion Redundand properties


        }
        
        #endregion PagesCreation
    }
}
