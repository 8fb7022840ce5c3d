/*
 * Builds the edit form for a reconciliation rule, pairing bank statements (side 1) with GL
 * statements (side 2). InitializeCustomDisplay puts every editable field on one page: the rule
 * header, statement types, grouping options, then criteria, dependency, filter and sorting tables.
 * Each of these has a bank-side and a GL-side table. The static constructor sets the inherited
 * marker class names before any instance exists, and those names are attached to fields so that
 * markup tied to each rule type can be found by class. Private helpers at the end supply
 * visibility checks and dropdown sources that are passed in as delegates.
 */
using BRADEREX.Reconciliation.BL.Data;
using BRADEREX.Reconciliation.BL.Setup;
using MiroLin.BL.Localization;
using MiroLin.Tech.BL.RecEngine;
using MiroLin.Web.Extenders;
using MiroLin.Web.ViewModelConfiguration.CardGenerationManagement;
using MiroLin.Web.ViewModelConfiguration.ComponentBuilders.Reconciliation;
using MiroLin.Web.ViewModelConfiguration.Metadata;
using MiroLin.Web.ViewModelConfiguration.ViewModelManagement.ConventionalAttributePropertyDescriptors;
using MiroLin.Web.ViewModelConfiguration.ViewModelManagement.MSDataAnnotationsPropertyDescriptors;
using ALRIMEX.Web.Main.Models.AutomaticReconciliation;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Web.Mvc;


namespace BRADEREX.Reconciliation.Web.Models
{
    public partial class ReconciliationRuleViewModelConfigurator : ALRIMEX.Web.Main.Models.AutomaticReconciliation.ReconciliationRuleBaseViewModelConfigurator<RcnRuleVM, BnkStatement, GlStatement>
    {
        /// <summary>
        /// These four values become the CSS class names the inherited static properties hold.
        /// RECONCILIATION_CLASS marks fields of a reconciliation rule. The two cancellation values
        /// mark fields of the bank side and the GL side. The values must be valid single class
        /// tokens, because several of them are joined with a space into one class attribute.
        /// </summary>
        public const string RECONCILIATION_CLASS = "data-recon";
        public const string BANK_CANCELATION_CLASS = "data-bank-cancel";
        public const string GL_CANCELATION_CLASS = "data-gl-cancel";
        public const string GENERATION_CLASS = "data-gener";

        /// <summary>
        /// Copies the constants into the base class's static properties. A static constructor runs
        /// before the first instance is made and before any static member is used, so the values
        /// are in place before InitializeCustomDisplay reads them. Static members of a generic base
        /// belong to each closed type. These values are therefore shared by every configurator
        /// built on the same RcnRuleVM, BnkStatement and GlStatement arguments.
        /// </summary>
        static ReconciliationRuleViewModelConfigurator()
        {
            ReconciliationClass = RECONCILIATION_CLASS;
            Ent1CancelationClass = BANK_CANCELATION_CLASS;
            Ent2CancelationClass = GL_CANCELATION_CLASS;
            GenerationClass = GENERATION_CLASS;
        }

        #region Public methods

        /// <summary>
        /// The caption id comes from the rule's Code. The inherited GetCaptionIdFromEntity applies
        /// the selector to the given entity, so two rules with the same Code yield the same caption
        /// id.
        /// </summary>
        public override string GetCaptionId(object entity)
        {
            return GetCaptionIdFromEntity((x => x.Entity.Code), entity);
        }

        #endregion Public methods

        /// <summary>
        /// The base setup runs first, and everything after it adds to or overrides what the base
        /// defined. Fields placed on the form use DefineOrdered or DefineOrderedChildItem. The
        /// properties at the end use plain Define and are only hidden or skipped.
        /// </summary>
        protected override void InitializeCustomDisplay()
        {
            base.InitializeCustomDisplay();
            SetHideBeforeReady();

            // One page group and one page, order 0, hold the form. Almost every field below calls
            // SetPageToGroup with this same pair, so a field that leaves out that call is not tied
            // to this page.
            var _pageGroup = new PageGroup();
            var _msterPage = new Page(() => SR.Main, order: 0);
            var _mainPropertyGroup = new PropertyGroup(() => ALRIMEX.Web.Main.SR.General, new TableLayoutBuilder(new PropertiesLayoutBuilder()));

            // Code and Description share the titled General group with RuleType. Code also feeds
            // GetCaptionId, so changing how it is edited changes the caption.
            DefineOrdered(e => e.Entity.Code)
                .SetGroup(_mainPropertyGroup)
                .SetPageToGroup(_pageGroup, _msterPage);

            DefineOrdered(e => e.Entity.Description)
                .SetGroup(_mainPropertyGroup)
                .SetPageToGroup(_pageGroup, _msterPage);

            // RuleType is shown but not editable here. The skip checks further down read it
            // through the e.Entity.RuleType selector to decide which statement-type fields apply,
            // so the rule type is fixed for the whole time this form is used.
            DefineOrdered(e => e.Entity.RuleType)
                .SetGroup(_mainPropertyGroup)
                .SetPageToGroup(_pageGroup, _msterPage)
                .SetEditable(false);

            var _generalPropertyGroup = new PropertyGroup(null, new TableLayoutBuilder(new PropertiesLayoutBuilder()), string.Empty);

            // StatementRelation gets an untitled group with an empty string, so it sits under the
            // General block with no heading of its own.
            DefineOrdered(e => e.Entity.StatementRelation)
                .SetEnumChoice(true, false)
                .SetGroup(_generalPropertyGroup)
                .SetPageToGroup(_pageGroup, _msterPage);

            var _generalPropertyGroup1 = new PropertyGroup(null, new TableLayoutBuilder(new PropertiesLayoutBuilder(), true, null, 2, 0), string.Empty);

            // The six statement-type fields share one untitled group, and each has its own skip
            // delegate. Only those whose rule-type check lets them through appear.
            // BankStatementsTp and GlStatementsTp carry the reconciliation class. The numbered
            // variants carry the bank or GL cancellation class.
            DefineOrdered(e => e.Entity.BankStatementsTp)
                .SetGroup(_generalPropertyGroup1)
                .SetPageToGroup(_pageGroup, _msterPage)
                .SetLabelSupress(true, true)
                .SetDisplayName(BRADEREX.Reconciliation.BL.SR.BnkStatementTypes)
                .SetAdditionalHtmlAttributes(new { @class = ReconciliationClass })
                .SetToSkip(IsToSkipBankStatementTypes);

            DefineOrdered(e => e.Entity.GlStatementsTp)
                .SetGroup(_generalPropertyGroup1)
                .SetPageToGroup(_pageGroup, _msterPage)
                .SetLabelSupress(true, true)
                .SetDisplayName(BRADEREX.Reconciliation.BL.SR.GLTypes)
                .SetAdditionalHtmlAttributes(new { @class = ReconciliationClass })
                .SetToSkip(IsToSkipGlStatementTypes);

            // BankStatementsTp1 and BankStatementsTp2 carry the bank cancellation class and use
            // the skip helpers that pass a one-element RuleType array. Their display name is the
            // same as BankStatementsTp's, so the label alone does not tell them apart.
            DefineOrdered(e => e.Entity.BankStatementsTp1)
                .SetGroup(_generalPropertyGroup1)
                .SetPageToGroup(_pageGroup, _msterPage)
                .SetLabelSupress(true, true)
                .SetDisplayName(BRADEREX.Reconciliation.BL.SR.BnkStatementTypes)
                .SetAdditionalHtmlAttributes(new { @class = Ent1CancelationClass })
                .SetToSkip(IsToSkipBankStatementTypes1);

            DefineOrdered(e => e.Entity.BankStatementsTp2)
                .SetGroup(_generalPropertyGroup1)
                .SetPageToGroup(_pageGroup, _msterPage)
                .SetLabelSupress(true, true)
                .SetDisplayName(BRADEREX.Reconciliation.BL.SR.BnkStatementTypes)
                .SetAdditionalHtmlAttributes(new { @class = Ent1CancelationClass })
                .SetToSkip(IsToSkipBankStatementTypes2);

            // GlStatementsTp1 and GlStatementsTp2 mirror the bank pair with the GL cancellation
            // class. Their skip helpers pass RuleType.Ent2Cancellation.
            DefineOrdered(e => e.Entity.GlStatementsTp1)
                .SetGroup(_generalPropertyGroup1)
                .SetPageToGroup(_pageGroup, _msterPage)
                .SetLabelSupress(true, true)
                .SetDisplayName(BRADEREX.Reconciliation.BL.SR.GLTypes)
                .SetAdditionalHtmlAttributes(new { @class = Ent2CancelationClass })
                .SetToSkip(IsToSkipGlStatementTypes1);

            DefineOrdered(e => e.Entity.GlStatementsTp2)
                .SetGroup(_generalPropertyGroup1)
                .SetPageToGroup(_pageGroup, _msterPage)
                .SetLabelSupress(true, true)
                .SetDisplayName(BRADEREX.Reconciliation.BL.SR.GLTypes)
                .SetAdditionalHtmlAttributes(new { @class = Ent2CancelationClass })
                .SetToSkip(IsToSkipGlStatementTypes2);

            // The grouping-type choices for each side sit in the same group as the statement
            // types. They have no skip delegate, so they are shown for every rule type.
            DefineOrdered(e => e.Entity.Ent1GroupingType)
                .SetGroup(_generalPropertyGroup1)
                .SetPageToGroup(_pageGroup, _msterPage)
                .SetEnumChoice(true, true)
                .SetLabelSupress(true, true);

            DefineOrdered(e => e.Entity.Ent2GroupingType)
                .SetGroup(_generalPropertyGroup1)
                .SetPageToGroup(_pageGroup, _msterPage)
                .SetEnumChoice(true, true)
                .SetLabelSupress(true, true);

            var _generalPropertyGroup2 = new PropertyGroup(null, new TableLayoutBuilder(new PropertiesLayoutBuilder()), string.Empty, true, true, "smgrGroup");

            // UseSmartGrouping and MaxGroupCapacity have their own group, named by the "smgrGroup"
            // string passed to PropertyGroup. Both use skip helpers that check for
            // RuleType.Reconciliation.
            DefineOrdered(e => e.Entity.UseSmartGrouping)
                .SetGroup(_generalPropertyGroup2)
                .SetPageToGroup(_pageGroup, _msterPage)
                .SetToSkip(IsToSkipSmartGrouping);

            DefineOrdered(e => e.Entity.MaxGroupCapacity)
                .SetGroup(_generalPropertyGroup2)
                .SetPageToGroup(_pageGroup, _msterPage)
                .SetToSkip(IsToSkipMaxGroupCapacity);

            // One titled Criteria group holds both criteria tables, Criterias1 (bank side) and
            // Criterias2 (GL side). Each table's column definitions go in a separate untitled
            // group created right after the table.
            var _criteriaPropertyGroup = new PropertyGroup(() => SR.Criteria, new TableLayoutBuilder(new PropertiesLayoutBuilder(), true, null, 2, 0));

            // Criterias1 is rendered as a table, and the DefineOrderedChildItem calls that follow
            // define its row columns. Changes to a row's fields must be made in these child
            // definitions, not on the collection.
            DefineOrdered(e => e.Entity.Criterias1)
                .SetGroup(_criteriaPropertyGroup)
                .SetPageToGroup(_pageGroup, _msterPage)
                .SetCustomType(CustomType.Table, true, false);

            // The row group for Criterias1 passes false as its fourth argument, as the other
            // per-row groups of the criteria, filter and sorting tables do.
            var _criteria1PropertyGroupHidden = new PropertyGroup(null, new TableLayoutBuilder(new PropertiesLayoutBuilder()), string.Empty, false);

            // Each row keeps its Id as a hidden input, so a posted row can be matched to the
            // criterion it was rendered from.
            DefineOrderedChildItem(e => e.Entity.Criterias1, det => det.Id)
                .SetGroup(_criteria1PropertyGroupHidden)
                .SetPageToGroup(_pageGroup, _msterPage)
                .SetHiddenInput(false, true);

            // The Name column spans two table columns and is required. The extra
            // "criterionNameUnique" class is also set on Criterias2 names, so a selector on that
            // class finds the names from both tables together.
            DefineOrderedChildItem(e => e.Entity.Criterias1, det => det.Name)
                .SetGroup(_criteria1PropertyGroupHidden)
                .SetPageToGroup(_pageGroup, _msterPage)
                .SetTableColspan(2)
                .SetDisplayName(SR.Name)
                .SetRequired(true, false)
                .SetAdditionalHtmlAttributes(new { @class = "form-control criterionNameUnique" });

            // In a Criterias1 row, the Ent1 path (the table's own side) carries both the
            // reconciliation class and the bank cancellation class. The Ent2 path carries only the
            // GL cancellation class. Criterias2, the filter tables and the sorting tables follow
            // the same pattern with the sides swapped as needed.
            InitializeEnt1PropertyPath(DefineOrderedChildItem(e => e.Entity.Criterias1, det => det.Ent1PropertyPath), TreeType.Properties, false)
                .SetGroup(_criteria1PropertyGroupHidden)
                .SetPageToGroup(_pageGroup, _msterPage)
                .SetAdditionalHtmlAttributes(new { @class = ReconciliationClass + " " + Ent1CancelationClass });

            InitializeEnt2PropertyPath(DefineOrderedChildItem(e => e.Entity.Criterias1, det => det.Ent2PropertyPath), TreeType.Properties, false)
                .SetGroup(_criteria1PropertyGroupHidden)
                .SetPageToGroup(_pageGroup, _msterPage)
                .SetAdditionalHtmlAttributes(new { @class = Ent2CancelationClass });

            // The function editor uses the "rcnRuleFunc" hint. The same name is also passed to
            // IsToUsePartialViewForProperty, so the UI hint and the partial-view check refer to
            // one template name. The extra attribute object sends the localized caption of
            // CriteriaV, and IsCriterion is true. The filter tables send FilterV and false
            // instead.
            DefineOrderedChildItem(e => e.Entity.Criterias1, det => det.Func)
                .SetUIHint("rcnRuleFunc")
                .SetPageToGroup(_pageGroup, _msterPage)
                .SetUsePartialViewForProperty((HtmlHelper helper, string templateName) => IsToUsePartialViewForProperty(helper, templateName, "rcnRuleFunc"))
                .SetAdditionalHtmlAttributes(new CriteriaFuncAdditionalAttr { EntityTypeName = LocalizationHelper.GetEntityCaption(typeof(CriteriaV)), IsCriterion = true });

            // IsAdvanced, IsEnt1 and IsFree are hidden inputs in every row. They are posted back
            // with the row but cannot be edited on the form.
            DefineOrderedChildItem(e => e.Entity.Criterias1, det => det.IsAdvanced)
                .SetGroup(_criteria1PropertyGroupHidden)
                .SetPageToGroup(_pageGroup, _msterPage)
                .SetHiddenInput(false, true);

            DefineOrderedChildItem(e => e.Entity.Criterias1, det => det.IsEnt1)
                .SetGroup(_criteria1PropertyGroupHidden)
                .SetPageToGroup(_pageGroup, _msterPage)
                .SetHiddenInput(false, true);

            // Script is skipped in every criteria, filter and sorting row, so it is never rendered
            // on this form.
            DefineOrderedChildItem(e => e.Entity.Criterias1, det => det.Script)
                .SetGroup(_criteria1PropertyGroupHidden)
                .SetPageToGroup(_pageGroup, _msterPage)
                .SetToSkip(true);

            DefineOrderedChildItem(e => e.Entity.Criterias1, det => det.IsFree)
                .SetGroup(_criteria1PropertyGroupHidden)
                .SetPageToGroup(_pageGroup, _msterPage)
                .SetHiddenInput(false, true);

            // A second definition of the Criterias1 Name column attaches the name pattern. A name
            // must start with a letter and end with a letter or digit, with letters, digits or #
            // in between, so it is at least two characters long. For example, "Amt#1" matches,
            // while "A" (too short) and "Amt#" (ends in #) do not.
            DefineOrderedChildItem(e => e.Entity.Criterias1, det => det.Name)
                .SetRegularExpressionValadation("[a-zA-Z][#a-zA-Z0-9]*[a-zA-Z0-9]$", SR.CriteriaNameRegularExpression)
                .SetGroup(_criteria1PropertyGroupHidden)
                .SetPageToGroup(_pageGroup, _msterPage);

            // Criterias2 is the GL-side criteria table. It repeats the Criterias1 columns, and its
            // own row group keeps the two tables' layouts separate.
            DefineOrdered(e => e.Entity.Criterias2)
                .SetGroup(_criteriaPropertyGroup)
                .SetPageToGroup(_pageGroup, _msterPage)
                .SetCustomType(CustomType.Table, true, false);

            var _criteria2PropertyGroupHidden = new PropertyGroup(null, new TableLayoutBuilder(new PropertiesLayoutBuilder()), string.Empty, false);

            DefineOrderedChildItem(e => e.Entity.Criterias2, det => det.Id)
                .SetGroup(_criteria2PropertyGroupHidden)
                .SetPageToGroup(_pageGroup, _msterPage)
                .SetHiddenInput(false, true);

            DefineOrderedChildItem(e => e.Entity.Criterias2, det => det.Name)
                .SetGroup(_criteria2PropertyGroupHidden)
                .SetPageToGroup(_pageGroup, _msterPage)
                .SetTableColspan(2)
                .SetDisplayName(SR.Name)
                .SetRequired(true, false)
                .SetAdditionalHtmlAttributes(new { @class = "form-control criterionNameUnique" });

            // In Criterias2 rows, Ent2 is the table's own side, so its path carries the
            // reconciliation class plus the GL cancellation class. The Ent1 path below carries
            // only the bank cancellation class.
            InitializeEnt2PropertyPath(DefineOrderedChildItem(e => e.Entity.Criterias2, det => det.Ent2PropertyPath), TreeType.Properties, false)
                .SetGroup(_criteria2PropertyGroupHidden)
                .SetPageToGroup(_pageGroup, _msterPage)
                .SetAdditionalHtmlAttributes(new { @class = ReconciliationClass + " " + Ent2CancelationClass });

            InitializeEnt1PropertyPath(DefineOrderedChildItem(e => e.Entity.Criterias2, det => det.Ent1PropertyPath), TreeType.Properties, false)
                .SetGroup(_criteria2PropertyGroupHidden)
                .SetPageToGroup(_pageGroup, _msterPage)
                .SetAdditionalHtmlAttributes(new { @class = Ent1CancelationClass });

            DefineOrderedChildItem(e => e.Entity.Criterias2, det => det.Func)
                .SetUIHint("rcnRuleFunc")
                .SetPageToGroup(_pageGroup, _msterPage)
                .SetUsePartialViewForProperty((HtmlHelper helper, string templateName) => IsToUsePartialViewForProperty(helper, templateName, "rcnRuleFunc"))
                .SetAdditionalHtmlAttributes(new CriteriaFuncAdditionalAttr { EntityTypeName = LocalizationHelper.GetEntityCaption(typeof(CriteriaV)), IsCriterion = true });

            DefineOrderedChildItem(e => e.Entity.Criterias2, det => det.IsAdvanced)
                .SetGroup(_criteria2PropertyGroupHidden)
                .SetPageToGroup(_pageGroup, _msterPage)
                .SetHiddenInput(false, true);

            DefineOrderedChildItem(e => e.Entity.Criterias2, det => det.IsEnt1)
                .SetGroup(_criteria2PropertyGroupHidden)
                .SetPageToGroup(_pageGroup, _msterPage)
                .SetHiddenInput(false, true);

            DefineOrderedChildItem(e => e.Entity.Criterias2, det => det.IsFree)
                .SetGroup(_criteria2PropertyGroupHidden)
                .SetPageToGroup(_pageGroup, _msterPage)
                .SetHiddenInput(false, true);

            DefineOrderedChildItem(e => e.Entity.Criterias2, det => det.Script)
                .SetGroup(_criteria2PropertyGroupHidden)
                .SetPageToGroup(_pageGroup, _msterPage)
                .SetToSkip(true);

            // Adds the same name pattern to the Criterias2 rows. The group given here is the
            // Criterias2 hidden group.
            DefineOrderedChildItem(e => e.Entity.Criterias2, det => det.Name)
                .SetRegularExpressionValadation("[a-zA-Z][#a-zA-Z0-9]*[a-zA-Z0-9]$", SR.CriteriaNameRegularExpression)
                .SetGroup(_criteria2PropertyGroupHidden)
                .SetPageToGroup(_pageGroup, _msterPage);

            // The Criteria Dependencies table links a bank-side criterion with a GL-side
            // criterion. Its row group passes 4 where the two-sided groups pass 2.
            var _criterionDependenciesPropGroup = new PropertyGroup(() => SR.CriteriaDependencies, new TableLayoutBuilder(new PropertiesLayoutBuilder()));

            DefineOrdered(e => e.Entity.CriteriaDependencies)
                .SetGroup(_criterionDependenciesPropGroup)
                .SetPageToGroup(_pageGroup, _msterPage)
                .SetCustomType(CustomType.Table, true, false);

            var _criterionDependencyItemsPropGroup = new PropertyGroup(null, new TableLayoutBuilder(new PropertiesLayoutBuilder(), true, null, 4, 0), string.Empty);

            // Dependency1 is a required dropdown of CriterionReference items. GetCriteria1NameList
            // and GetCriteria1AsDataSource build it from Criterias1. The "rcnRuleCriteria1" key is
            // also used by the Filters2 Criterion dropdown, which draws from the same Criterias1
            // list.
            DefineOrderedChildItem(e => e.Entity.CriteriaDependencies, det => det.Dependency1)
                .SetRequired(true, false)
                .SetLabelSupress(true, false)
                .SetDropDownListEntity(
                    typeof(CriterionReference),
                    true,
                    GetCriteria1NameList,
                    "rcnRuleCriteria1",
                    GetCriteria1AsDataSource,
                    false,
                    null,
                    false)
                .SetGroup(_criterionDependencyItemsPropGroup)
                .SetPageToGroup(_pageGroup, _msterPage);

            // DependencyOperation uses the parameterless dropdown setup, so its options come from
            // the inherited default for the property's type rather than from a criteria list.
            DefineOrderedChildItem(e => e.Entity.CriteriaDependencies, det => det.DependencyOperation)
                .SetLabelSupress(true, false)
                .SetDropDownListEntity()
                .SetGroup(_criterionDependencyItemsPropGroup)
                .SetPageToGroup(_pageGroup, _msterPage);

            // Dependency2 is built the same way as Dependency1, but from Criterias2 under the
            // "rcnRuleCriteria2" key. This means each dependency always pairs one criterion from
            // each side.
            DefineOrderedChildItem(e => e.Entity.CriteriaDependencies, det => det.Dependency2)
                .SetRequired(true, false)
                .SetLabelSupress(true, false)
                .SetDropDownListEntity(
                    typeof(CriterionReference),
                    true,
                    GetCriteria2NameList,
                    "rcnRuleCriteria2",
                    GetCriteria2AsDataSource,
                    false,
                    null,
                    false)
                .SetGroup(_criterionDependencyItemsPropGroup)
                .SetPageToGroup(_pageGroup, _msterPage);

            // IsOptional is the only dependency column with a visible label text. The dropdown
            // columns call SetLabelSupress instead.
            DefineOrderedChildItem(e => e.Entity.CriteriaDependencies, det => det.IsOptional)
                .SetDisplayName(SR.IsOptional)
                .SetGroup(_criterionDependencyItemsPropGroup)
                .SetPageToGroup(_pageGroup, _msterPage);

            DefineOrderedChildItem(e => e.Entity.CriteriaDependencies, det => det.Id)
                .SetHiddenInput(false, true)
                .SetGroup(_criterionDependencyItemsPropGroup)
                .SetPageToGroup(_pageGroup, _msterPage);

            // Both filter tables share a titled Filters group, named by "rule-filters". As with
            // criteria, each table's row columns go in their own untitled group.
            var _filtersPropertyGroup = new PropertyGroup(() => SR.Filters, new TableLayoutBuilder(new PropertiesLayoutBuilder(), true, null, 2, 0), null, true, true, "rule-filters");

            DefineOrdered(e => e.Entity.Filters1)
                .SetGroup(_filtersPropertyGroup)
                .SetPageToGroup(_pageGroup, _msterPage)
                .SetCustomType(CustomType.Table, true, false);

            var _filters1PropertyGroupHidden = new PropertyGroup(null, new TableLayoutBuilder(new PropertiesLayoutBuilder()), string.Empty, false);

            DefineOrderedChildItem(e => e.Entity.Filters1, det => det.Id)
                .SetGroup(_filters1PropertyGroupHidden)
                .SetPageToGroup(_pageGroup, _msterPage)
                .SetHiddenInput(false, true);

            // Filter paths get the same class pattern as criteria paths. The Ent1 path in a
            // Filters1 row carries the reconciliation and bank cancellation classes, and the Ent2
            // path carries only the GL cancellation class.
            InitializeEnt1PropertyPath(DefineOrderedChildItem(e => e.Entity.Filters1, det => det.Ent1PropertyPath), TreeType.Properties, false)
                .SetGroup(_filters1PropertyGroupHidden)
                .SetPageToGroup(_pageGroup, _msterPage)
                .SetAdditionalHtmlAttributes(new { @class = ReconciliationClass + " " + Ent1CancelationClass });

            InitializeEnt2PropertyPath(DefineOrderedChildItem(e => e.Entity.Filters1, det => det.Ent2PropertyPath), TreeType.Properties, false)
                .SetGroup(_filters1PropertyGroupHidden)
                .SetPageToGroup(_pageGroup, _msterPage)
                .SetAdditionalHtmlAttributes(new { @class = Ent2CancelationClass });

            DefineOrderedChildItem(e => e.Entity.Filters1, det => det.Func)
                .SetUIHint("rcnRuleFunc")
                .SetGroup(_filters1PropertyGroupHidden)
                .SetPageToGroup(_pageGroup, _msterPage)
                .SetUsePartialViewForProperty((HtmlHelper helper, string templateName) => IsToUsePartialViewForProperty(helper, templateName, "rcnRuleFunc"))
                .SetAdditionalHtmlAttributes(new CriteriaFuncAdditionalAttr { EntityTypeName = LocalizationHelper.GetEntityCaption(typeof(FilterV)), IsCriterion = false });

            // The operator is a dropdown of RcnRuleOperator values that spans three table rows, so
            // the operator cell sits beside several rows of the other columns.
            DefineOrderedChildItem(e => e.Entity.Filters1, det => det.Operator)
                .SetGroup(_filters1PropertyGroupHidden)
                .SetPageToGroup(_pageGroup, _msterPage)
                .SetDropDownListEntity(typeof(RcnRuleOperator), true, null, null, null, false, null, false)
                .SetLabelSupress(true, false)
                .SetTableRowspan(3);

            // The right-hand value editor is rooted at BnkStatement for Filters1 and at
            // GlStatement for Filters2, matching the order of the base class's generic arguments.
            // The "rcnRuleFilterValue" name is passed to both the UI hint and
            // IsToUsePartialViewForFilter.
            DefineOrderedChildItem(e => e.Entity.Filters1, det => det.RightHandValue)
                .SetRequired(true, false)
                .SetUIHint("rcnRuleFilterValue")
                .SetRootType(typeof(BnkStatement))
                .SetUsePartialViewForProperty((HtmlHelper helper, string templateName) => IsToUsePartialViewForFilter(helper, templateName, "rcnRuleFilterValue"))
                .SetGroup(_filters1PropertyGroupHidden)
                .SetPageToGroup(_pageGroup, _msterPage)
                .SetLabelSupress(true, false);

            // UseOppositeCriterion is given a marker class and type "hidden" through its HTML
            // attributes. It has no group or page call, unlike the other row fields.
            DefineOrderedChildItem(e => e.Entity.Filters1, det => det.UseOppositeCriterion)
                .SetAdditionalHtmlAttributes(new { @class = "useCriterion1", type = "hidden" });

            // A Filters1 row refers to a criterion from the opposite side. The list helpers read
            // Criterias2, the "rcnRuleCriteria2" key matches the GL-side list used by Dependency2,
            // and the UseOppositeCriterion attribute goes along with it. Changing which criteria
            // this dropdown lists also means changing GetFilter1CriteriaNameList and
            // GetFilter1CriteriaAsDataSource.
            DefineOrderedChildItem(e => e.Entity.Filters1, det => det.Criterion)
                .SetRequired(true, false)
                .SetDropDownListEntity(
                    typeof(CriterionReference),
                    true,
                    GetFilter1CriteriaNameList,
                    "rcnRuleCriteria2",
                    GetFilter1CriteriaAsDataSource,
                    false,
                    null,
                    false)
                .SetGroup(_filters1PropertyGroupHidden)
                .SetPageToGroup(_pageGroup, _msterPage)
                .SetLabelSupress(true, false)
                .SetAdditionalHtmlAttributes(new { UseOppositeCriterion = true });

            DefineOrderedChildItem(e => e.Entity.Filters1, det => det.IsAdvanced)
                .SetGroup(_filters1PropertyGroupHidden)
                .SetPageToGroup(_pageGroup, _msterPage)
                .SetHiddenInput(false, true);

            DefineOrderedChildItem(e => e.Entity.Filters1, det => det.IsEnt1)
                .SetGroup(_filters1PropertyGroupHidden)
                .SetPageToGroup(_pageGroup, _msterPage)
                .SetHiddenInput(false, true);

            DefineOrderedChildItem(e => e.Entity.Filters1, det => det.IsFree)
                .SetGroup(_filters1PropertyGroupHidden)
                .SetPageToGroup(_pageGroup, _msterPage)
                .SetHiddenInput(false, true);

            DefineOrderedChildItem(e => e.Entity.Filters1, det => det.Script)
                .SetGroup(_filters1PropertyGroupHidden)
                .SetPageToGroup(_pageGroup, _msterPage)
                .SetToSkip(true);

            // Filters2 is the GL-side filter table, laid out like Filters1 with the sides swapped.
            DefineOrdered(e => e.Entity.Filters2)
                .SetGroup(_filtersPropertyGroup)
                .SetPageToGroup(_pageGroup, _msterPage)
                .SetCustomType(CustomType.Table, true, false);

            var _filters2PropertyGroupHidden = new PropertyGroup(null, new TableLayoutBuilder(new PropertiesLayoutBuilder()), string.Empty, false);

            DefineOrderedChildItem(e => e.Entity.Filters2, det => det.Id)
                .SetGroup(_filters2PropertyGroupHidden)
                .SetPageToGroup(_pageGroup, _msterPage)
                .SetHiddenInput(false, true);

            InitializeEnt2PropertyPath(DefineOrderedChildItem(e => e.Entity.Filters2, det => det.Ent2PropertyPath), TreeType.Properties, false)
                .SetGroup(_filters2PropertyGroupHidden)
                .SetPageToGroup(_pageGroup, _msterPage)
                .SetAdditionalHtmlAttributes(new { @class = ReconciliationClass + " " + Ent2CancelationClass });

            InitializeEnt1PropertyPath(DefineOrderedChildItem(e => e.Entity.Filters2, det => det.Ent1PropertyPath), TreeType.Properties, false)
                .SetGroup(_filters2PropertyGroupHidden)
                .SetPageToGroup(_pageGroup, _msterPage)
                .SetAdditionalHtmlAttributes(new { @class = Ent1CancelationClass });

            DefineOrderedChildItem(e => e.Entity.Filters2, det => det.Func)
                .SetUIHint("rcnRuleFunc")
                .SetGroup(_filters2PropertyGroupHidden)
                .SetPageToGroup(_pageGroup, _msterPage)
                .SetUsePartialViewForProperty((HtmlHelper helper, string templateName) => IsToUsePartialViewForProperty(helper, templateName, "rcnRuleFunc"))
                .SetAdditionalHtmlAttributes(new CriteriaFuncAdditionalAttr { EntityTypeName = LocalizationHelper.GetEntityCaption(typeof(FilterV)), IsCriterion = false });

            // On Filters2 the operator is also marked required, in the same chain that sets up the
            // dropdown and the three-row span.
            DefineOrderedChildItem(e => e.Entity.Filters2, det => det.Operator)
                .SetRequired(true, false)
                .SetGroup(_filters2PropertyGroupHidden)
                .SetPageToGroup(_pageGroup, _msterPage)
                .SetDropDownListEntity(typeof(RcnRuleOperator), true, null, null, null, false, null, false)
                .SetLabelSupress(true, false)
                .SetTableRowspan(3);

            // Rooting this editor at GlStatement means the value editor works against GL statement
            // properties, while the Filters1 editor works against bank statement properties.
            DefineOrderedChildItem(e => e.Entity.Filters2, det => det.RightHandValue)
                .SetUIHint("rcnRuleFilterValue")
                .SetRootType(typeof(GlStatement))
                .SetUsePartialViewForProperty((HtmlHelper helper, string templateName) => IsToUsePartialViewForFilter(helper, templateName, "rcnRuleFilterValue"))
                .SetGroup(_filters2PropertyGroupHidden)
                .SetPageToGroup(_pageGroup, _msterPage)
                .SetLabelSupress(true, false);

            DefineOrderedChildItem(e => e.Entity.Filters2, det => det.UseOppositeCriterion)
                .SetAdditionalHtmlAttributes(new { @class = "useCriterion2", type = "hidden" });

            // A Filters2 row refers to a criterion from Criterias1, the opposite side, under the
            // "rcnRuleCriteria1" key. It mirrors the Filters1 Criterion wiring.
            DefineOrderedChildItem(e => e.Entity.Filters2, det => det.Criterion)
                .SetRequired(true, false)
                .SetDropDownListEntity(
                    typeof(CriterionReference),
                    true,
                    GetFilter2CriteriaNameList,
                    "rcnRuleCriteria1",
                    GetFilter2CriteriaAsDataSource,
                    false,
                    null,
                    false)
                .SetGroup(_filters2PropertyGroupHidden)
                .SetPageToGroup(_pageGroup, _msterPage)
                .SetLabelSupress(true, false)
                .SetAdditionalHtmlAttributes(new { UseOppositeCriterion = true });

            DefineOrderedChildItem(e => e.Entity.Filters2, det => det.IsAdvanced)
                .SetGroup(_filters2PropertyGroupHidden)
                .SetPageToGroup(_pageGroup, _msterPage)
                .SetHiddenInput(false, true);

            DefineOrderedChildItem(e => e.Entity.Filters2, det => det.IsEnt1)
                .SetGroup(_filters2PropertyGroupHidden)
                .SetPageToGroup(_pageGroup, _msterPage)
                .SetHiddenInput(false, true);

            DefineOrderedChildItem(e => e.Entity.Filters2, det => det.IsFree)
                .SetGroup(_filters2PropertyGroupHidden)
                .SetPageToGroup(_pageGroup, _msterPage)
                .SetHiddenInput(false, true);

            DefineOrderedChildItem(e => e.Entity.Filters2, det => det.Script)
                .SetGroup(_filters2PropertyGroupHidden)
                .SetPageToGroup(_pageGroup, _msterPage)
                .SetToSkip(true);

            // Both sorting tables share a titled Sortings group. Sorting rows have no Func,
            // Operator or IsFree columns. Their Name is a hidden input rather than an editable
            // field.
            var _sortingsPropertyGroup = new PropertyGroup(() => SR.Sortings, new TableLayoutBuilder(new PropertiesLayoutBuilder(), true, null, 2, 0));

            DefineOrdered(e => e.Entity.Sortings1)
                .SetGroup(_sortingsPropertyGroup)
                .SetPageToGroup(_pageGroup, _msterPage)
                .SetCustomType(CustomType.Table, true, false);

            var _sorting1PropertyGroupHidden = new PropertyGroup(null, new TableLayoutBuilder(new PropertiesLayoutBuilder()), string.Empty, false);

            DefineOrderedChildItem(e => e.Entity.Sortings1, det => det.Id)
                .SetGroup(_sorting1PropertyGroupHidden)
                .SetPageToGroup(_pageGroup, _msterPage)
                .SetHiddenInput(false, true);

            // The sorting path setup passes true as its last argument, where the criteria and
            // filter paths pass false. Otherwise the classes follow the same side pattern.
            InitializeEnt1PropertyPath(DefineOrderedChildItem(e => e.Entity.Sortings1, det => det.Ent1PropertyPath), TreeType.Properties, true)
                .SetGroup(_sorting1PropertyGroupHidden)
                .SetPageToGroup(_pageGroup, _msterPage)
                .SetAdditionalHtmlAttributes(new { @class = ReconciliationClass + " " + Ent1CancelationClass });

            InitializeEnt2PropertyPath(DefineOrderedChildItem(e => e.Entity.Sortings1, det => det.Ent2PropertyPath), TreeType.Properties, true)
                .SetGroup(_sorting1PropertyGroupHidden)
                .SetPageToGroup(_pageGroup, _msterPage)
                .SetAdditionalHtmlAttributes(new { @class = Ent2CancelationClass });

            DefineOrderedChildItem(e => e.Entity.Sortings1, det => det.IsAdvanced)
                .SetGroup(_sorting1PropertyGroupHidden)
                .SetPageToGroup(_pageGroup, _msterPage)
                .SetHiddenInput(false, true);

            DefineOrderedChildItem(e => e.Entity.Sortings1, det => det.Name)
                .SetGroup(_sorting1PropertyGroupHidden)
                .SetPageToGroup(_pageGroup, _msterPage)
                .SetHiddenInput(false, true);

            DefineOrderedChildItem(e => e.Entity.Sortings1, det => det.IsEnt1)
                .SetGroup(_sorting1PropertyGroupHidden)
                .SetPageToGroup(_pageGroup, _msterPage)
                .SetHiddenInput(false, true);

            DefineOrderedChildItem(e => e.Entity.Sortings1, det => det.Script)
                .SetGroup(_sorting1PropertyGroupHidden)
                .SetPageToGroup(_pageGroup, _msterPage)
                .SetToSkip(true);

            // Num is labeled with the priority text and Direction with the order-by text, so each
            // sorting row pairs a priority number with a direction dropdown.
            DefineOrderedChildItem(e => e.Entity.Sortings1, det => det.Num)
                .SetGroup(_sorting1PropertyGroupHidden)
                .SetPageToGroup(_pageGroup, _msterPage)
                .SetDisplayName(SR.Prio);

            DefineOrderedChildItem(e => e.Entity.Sortings1, det => det.Direction)
                .SetGroup(_sorting1PropertyGroupHidden)
                .SetPageToGroup(_pageGroup, _msterPage)
                .SetDropDownListEntity()
                .SetDisplayName(SR.OrderBy);

            // This untitled group holds the Sortings2 row columns and plays the role that the
            // Hidden groups play for the other tables. It is created before the Sortings2 table is
            // defined, but it is only used for the table's rows.
            var _sortings2PropertyGroup = new PropertyGroup(null, new TableLayoutBuilder(new PropertiesLayoutBuilder()), string.Empty, false);

            DefineOrdered(e => e.Entity.Sortings2)
                .SetGroup(_sortingsPropertyGroup)
                .SetPageToGroup(_pageGroup, _msterPage)
                .SetCustomType(CustomType.Table, true, false);

            DefineOrderedChildItem(e => e.Entity.Sortings2, det => det.Id)
                .SetGroup(_sortings2PropertyGroup)
                .SetPageToGroup(_pageGroup, _msterPage)
                .SetHiddenInput(false, true);

            // In Sortings2 rows, Ent2 is the table's own side, so its path carries the
            // reconciliation class plus the GL cancellation class.
            InitializeEnt2PropertyPath(DefineOrderedChildItem(e => e.Entity.Sortings2, det => det.Ent2PropertyPath), TreeType.Properties, true)
                .SetGroup(_sortings2PropertyGroup)
                .SetPageToGroup(_pageGroup, _msterPage)
                .SetAdditionalHtmlAttributes(new { @class = ReconciliationClass + " " + Ent2CancelationClass });

            InitializeEnt1PropertyPath(DefineOrderedChildItem(e => e.Entity.Sortings2, det => det.Ent1PropertyPath), TreeType.Properties, true)
                .SetGroup(_sortings2PropertyGroup)
                .SetPageToGroup(_pageGroup, _msterPage)
                .SetAdditionalHtmlAttributes(new { @class = Ent1CancelationClass });

            DefineOrderedChildItem(e => e.Entity.Sortings2, det => det.Name)
                .SetGroup(_sortings2PropertyGroup)
                .SetPageToGroup(_pageGroup, _msterPage)
                .SetHiddenInput(false, true);

            DefineOrderedChildItem(e => e.Entity.Sortings2, det => det.IsAdvanced)
                .SetGroup(_sortings2PropertyGroup)
                .SetPageToGroup(_pageGroup, _msterPage)
                .SetHiddenInput(false, true);

            DefineOrderedChildItem(e => e.Entity.Sortings2, det => det.IsEnt1)
                .SetGroup(_sortings2PropertyGroup)
                .SetPageToGroup(_pageGroup, _msterPage)
                .SetHiddenInput(false, true);

            DefineOrderedChildItem(e => e.Entity.Sortings2, det => det.Script)
                .SetGroup(_sortings2PropertyGroup)
                .SetPageToGroup(_pageGroup, _msterPage)
                .SetToSkip(true);

            DefineOrderedChildItem(e => e.Entity.Sortings2, det => det.Num)
                .SetGroup(_sortings2PropertyGroup)
                .SetPageToGroup(_pageGroup, _msterPage)
                .SetDisplayName(SR.Prio);

            DefineOrderedChildItem(e => e.Entity.Sortings2, det => det.Direction)
                .SetGroup(_sortings2PropertyGroup)
                .SetPageToGroup(_pageGroup, _msterPage)
                .SetDropDownListEntity()
                .SetDisplayName(SR.OrderBy);

            var _infoPage = new Page(() => SR.AdditionalInfo, order: 0);

            // IsSimplifiedRule is kept as a hidden input, so its value is posted back even though
            // the form never shows it.
            Define(e => e.Entity.IsSimplifiedRule).SetHiddenInput(false, true);

            // These rule properties are skipped, so they are neither rendered nor placed in any
            // group. Any of them that needs to appear later must be defined with a group and page
            // like the fields above.
            Define(e => e.Entity.DiscrAmount).SetToSkip(true);
            Define(e => e.Entity.DiscrCurrency).SetToSkip(true);
            Define(e => e.Entity.DiscrIsPercentage).SetToSkip(true);
            Define(e => e.Entity.IsMetaRule).SetToSkip(true);
            Define(e => e.Entity.Params).SetToSkip(true);
            Define(e => e.Entity.ParamsV).SetToSkip(true);
            Define(e => e.Entity.Criterias).SetToSkip(true);
            Define(e => e.Entity.Filters).SetToSkip(true);
            Define(e => e.Entity.Sortings).SetToSkip(true);
            Define(e => e.Entity.Owner).SetToSkip(true);
            Define(e => e.Entity.Default).SetToSkip(true);
            Define(e => e.Entity.WithExtenders).SetToSkip(true);
            Define(e => e.Entity.Processes).SetToSkip(true);
            Define(e => e.Entity.Elements).SetToSkip(true);
            Define(e => e.Entity.Grouping).SetToSkip(true);
        }

        // Statement types of a reconciliation rule (bank and GL), of a GL cancellation rule (GL on both sides); smart
        // grouping only where a reconciliation groups entries.
        private bool IsToSkipBankStatementTypes(HtmlHelper html, object model) => IsToSkipStatement(html, new[] { RuleType.Reconciliation }, e => e.Entity.RuleType);
        /// <summary>
        /// Each check builds a new rule-type array on every call and passes it to the inherited
        /// IsToSkipStatement, together with a selector for the rule's RuleType. The model argument
        /// is not used, so the decision depends only on the HtmlHelper and the listed types.
        /// </summary>
        private bool IsToSkipGlStatementTypes(HtmlHelper html, object model) => IsToSkipStatement(html, new[] { RuleType.Reconciliation }, e => e.Entity.RuleType);
        private bool IsToSkipGlStatementTypes1(HtmlHelper html, object model) => IsToSkipStatement(html, new[] { RuleType.Ent2Cancellation }, e => e.Entity.RuleType);
        private bool IsToSkipGlStatementTypes2(HtmlHelper html, object model) => IsToSkipStatement(html, new[] { RuleType.Ent2Cancellation }, e => e.Entity.RuleType);
        private bool IsToSkipSmartGrouping(HtmlHelper html, object model) => IsToSkipStatement(html, new[] { RuleType.Reconciliation }, e => e.Entity.RuleType);
        private bool IsToSkipMaxGroupCapacity(HtmlHelper html, object model) => IsToSkipStatement(html, new[] { RuleType.Reconciliation }, e => e.Entity.RuleType);

        /// <summary>
        /// Both bank-side numbered checks pass an array with one element left at RuleType's default
        /// value, the enum member equal to zero.
        /// </summary>
        private bool IsToSkipBankStatementTypes1(HtmlHelper html, object model)
        {
            return IsToSkipStatement(html, new RuleType[1], e => e.Entity.RuleType);
        }

        private bool IsToSkipBankStatementTypes2(HtmlHelper html, object model)
        {
            return IsToSkipStatement(html, new RuleType[1], e => e.Entity.RuleType);
        }

        /// <summary>
        /// The Criteria1 helpers give the Dependency1 dropdown its item list and its data source
        /// string, both taken from Criterias1 by the inherited helpers. The propName argument is
        /// passed through unchanged.
        /// </summary>
        private IList<SelectListItem> GetCriteria1NameList(HtmlHelper html, string propName)
        {
            return GetCriteriaNameList(html, propName, e => e.Entity.Criterias1);
        }

        private string GetCriteria1AsDataSource(HtmlHelper html)
        {
            return GetCriteriaAsDataSource(html, e => e.Entity.Criterias1);
        }

        /// <summary>
        /// The Criteria2 helpers do the same for Dependency2, taking their values from Criterias2.
        /// </summary>
        private IList<SelectListItem> GetCriteria2NameList(HtmlHelper html, string propName)
        {
            return GetCriteriaNameList(html, propName, e => e.Entity.Criterias2);
        }

        private string GetCriteria2AsDataSource(HtmlHelper html)
        {
            return GetCriteriaAsDataSource(html, e => e.Entity.Criterias2);
        }

        /// <summary>
        /// The Filter1 helpers read Criterias2, and the Filter2 helpers below read Criterias1. This
        /// cross-over is what makes each filter row refer to a criterion from the other side.
        /// </summary>
        private IList<SelectListItem> GetFilter1CriteriaNameList(HtmlHelper html, string propName)
        {
            return GetCriteriaNameList(html, propName, e => e.Entity.Criterias2);
        }

        private string GetFilter1CriteriaAsDataSource(HtmlHelper html)
        {
            return GetCriteriaAsDataSource(html, e => e.Entity.Criterias2);
        }

        /// <summary>
        /// Filters2 Criterion draws its items from Criterias1, the same list the Dependency1
        /// dropdown uses.
        /// </summary>
        private IList<SelectListItem> GetFilter2CriteriaNameList(HtmlHelper html, string propName)
        {
            return GetCriteriaNameList(html, propName, e => e.Entity.Criterias1);
        }

        private string GetFilter2CriteriaAsDataSource(HtmlHelper html)
        {
            return GetCriteriaAsDataSource(html, e => e.Entity.Criterias1);
        }
    }
}
