/*
 * Builds the editing screens for reconciliation rules that pair two versioned entity types, TEnt1
 * and TEnt2, and defines the view-model types those screens bind to. The abstract configurator's
 * helpers read values from the current view's model metadata by property path. They configure
 * property-path descriptors for either entity, turn a criteria set into a select list or a script
 * array, decide by rule type whether a statement is skipped, and register field prefixes in
 * ViewData dictionaries for partial views. The AutoMapper profile converts between the rule
 * engine's Criteria, Filter and SortingCriteria types and their view counterparts, which add
 * view-only members. CriteriaVM does the same conversion for Criteria by hand.
 */
using MiroLin.Web.ViewModelConfiguration.ViewModelManagement.MSDataAnnotationsPropertyDescriptors;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Web;
using System.Web.Mvc;
using MiroLin.BL;
using MiroLin.BL.Localization;
using MiroLin.Tools;
using MiroLin.Web.Extenders;
using MiroLin.Web.Models;
using MiroLin.Web.ViewModelConfiguration;
using MiroLin.Web.ViewModelConfiguration.Metadata;
using MiroLin.Web.ViewModelConfiguration.ViewModelManagement.ConventionalAttributePropertyDescriptors;
using MiroLin.Tech.BL.RecEngine;
using Kendo.Mvc.UI.Fluent;
using ALRIMEX.Web.Main.Controllers;
using static MiroLin.Tools.PooledStringBuilder;
using System.ComponentModel.DataAnnotations;
using TreeType = MiroLin.Web.Extenders.TreeType;
using Filter = MiroLin.Tech.BL.RecEngine.Filter;

namespace ALRIMEX.Web.Main.Models.AutomaticReconciliation
{
    /// <summary>
    /// Base for rule configurators. Subclasses supply the rule view model TRuleVM and the two
    /// entity types whose properties the rule compares.
    /// </summary>
    public abstract class ReconciliationRuleBaseViewModelConfigurator<TRuleVM, TEnt1, TEnt2> : ViewModelConfigurator<TRuleVM, long>
        where TRuleVM : Entity<long>, new()
        where TEnt1 : EntityVersioned<long>
        where TEnt2 : EntityVersioned<long>
    {
        /// <summary>
        /// These are static members of a generic class, so each closed type (each combination of
        /// TRuleVM, TEnt1 and TEnt2) keeps its own copy of the four values.
        /// </summary>
        public static string ReconciliationClass { get; set; }

        public static string GenerationClass { get; set; }

        public static string Ent1CancelationClass { get; set; }

        public static string Ent2CancelationClass { get; set; }

        /// <summary>
        /// Marks the descriptor as a property path into TEnt1: required unless told otherwise,
        /// spanning two table columns, with the entity's class id as a Guid and its localized
        /// caption. The same descriptor is returned so the caller can keep chaining. The id and
        /// caption are passed as a delegate, so they are computed whenever the descriptor invokes
        /// it, not here.
        /// </summary>
        protected PropertyMetadataDescriptor InitializeEnt1PropertyPath(PropertyMetadataDescriptor descriptor,
            TreeType treeType = TreeType.PropertiesWithExt, bool isRequired = true)
        {
            descriptor.SetRequired(isRequired)
                .SetDisplayName(SR.PropertyPath)
                .SetCustomType(CustomType.PropertyPath)
                .SetPropertyPathEntityType(
                    () => new KeyValuePair<Guid, string>(
                        ClassesByIdRegistry.GetIdByTypeAsGuid(typeof(TEnt1)),
                        LocalizationHelper.GetEntityCaption(typeof(TEnt1))),
                    treeType)
                .SetTableColspan(2);
            return descriptor;
        }

        /// <summary>
        /// Same setup as InitializeEnt1PropertyPath, except the path tree is rooted at TEnt2.
        /// </summary>
        protected PropertyMetadataDescriptor InitializeEnt2PropertyPath(PropertyMetadataDescriptor descriptor,
            TreeType treeType = TreeType.PropertiesWithExt, bool isRequired = true)
        {
            descriptor.SetRequired(isRequired)
                .SetDisplayName(SR.PropertyPath)
                .SetCustomType(CustomType.PropertyPath)
                .SetPropertyPathEntityType(() => new KeyValuePair<Guid, string>(
                        ClassesByIdRegistry.GetIdByTypeAsGuid(typeof(TEnt2)),
                        LocalizationHelper.GetEntityCaption(typeof(TEnt2))),
                    treeType)
                .SetTableColspan(2);
            return descriptor;
        }

        /// <summary>
        /// The criteria set is read from the model at the path named by expr. The current choice is
        /// read from propertyName, and an unknown propertyName yields a null choice. Each criterion
        /// becomes one item whose text and value are both its Name.
        /// </summary>
        protected IList<SelectListItem> GetCriteriaNameList(HtmlHelper html, string propertyName, Expression<Func<EntityWithExtenders<TRuleVM, long>, ISet<CriteriaV>>> expr)
        {
            if (html == null)
            {
                throw new ArgumentNullException(nameof(html));
            }

            // The cast requires the model found at that path to be an ISet<CriteriaV>.
            var criteria = (ISet<CriteriaV>)html.ViewData.ModelMetadata.GetPropertyMetadata(LinqHelper.GetFullPropertyNameFromExpression(expr)).Model;

            var list = new List<SelectListItem>();
            var selected = html.ViewData.ModelMetadata.GetPropertyMetadata(propertyName)?.Model as string;

            foreach (var item in criteria)
            {
                // The match ignores case, so a stored "Amount" selects a criterion named "amount".
                // string.Equals treats two nulls as equal, so a criterion with a null Name matches
                // a null choice.
                var isSelected = string.Equals(item.Name, selected, StringComparison.OrdinalIgnoreCase);
                list.Add(new SelectListItem { Text = item.Name, Value = item.Name, Selected = isSelected });
            }

            return list;
        }

        /// <summary>
        /// Emits the criteria as script text: an array of objects, each holding text, value and
        /// type, closed with a semicolon.
        /// </summary>
        protected string GetCriteriaAsDataSource(HtmlHelper html, Expression<Func<EntityWithExtenders<TRuleVM, long>, ISet<CriteriaV>>> expr)
        {
            if (html == null)
            {
                throw new ArgumentNullException(nameof(html));
            }

            var criteria = (ISet<CriteriaV>)html.ViewData.ModelMetadata.GetPropertyMetadata(LinqHelper.GetFullPropertyNameFromExpression(expr)).Model;

            // The builder is obtained through PooledStringBuilder.Get and finished with
            // GetStringAndRelease. Nothing may touch it after that call.
            var sb = Get(512).Append('[');

            foreach (var item in criteria)
            {
                var txt = item.Name;
                // type is the lower-cased name of what SimpleRuleElementsHelper returns for the
                // criterion, and null when the helper returns null. Every object is followed by a
                // comma, including the last.
                sb.Append('{').AddJsProperty("text", txt).Append(',').AddJsProperty("value", txt).Append(',').AddJsProperty("type", SimpleRuleElementsHelper.GetElementType(item)?.Name.ToLowerInvariant()).Append("},");
            }

            // The length is 1 only when no criterion was written. With one criterion the text ends
            // in "}," and the trim leaves "}", while an empty set produces "[];".
            if (sb.Length > 1)
            {
                sb.Length -= 1;
            }

            sb.Append("];");
            return sb.GetStringAndRelease();
        }

        /// <summary>
        /// Returns true when the rule type stored at expr is not among actualRuleTypes. For
        /// example, with actual types {X, Y} and a stored Z, the statement is skipped.
        /// </summary>
        protected bool IsToSkipStatement(HtmlHelper html, RuleType[] actualRuleTypes, Expression<Func<EntityWithExtenders<TRuleVM, long>, RuleType>> expr)
        {
            if (html == null)
            {
                throw new ArgumentNullException(nameof(html));
            }
            var ruleType = (RuleType)html.ViewData.ModelMetadata.GetPropertyMetadata(LinqHelper.GetFullPropertyNameFromExpression(expr)).Model;
            return !actualRuleTypes.Contains(ruleType);
        }

        /// <summary>
        /// The return value answers whether the filter's partial view should be shown. A blank
        /// prefix is checked before the null helper, so a null helper with a blank prefix returns
        /// false instead of throwing.
        /// </summary>
        protected bool IsToUsePartialViewForFilter(HtmlHelper helper, string propertyPrefix, string templateName)
        {
            if (string.IsNullOrWhiteSpace(propertyPrefix))
            {
                return false;
            }

            if (helper == null)
            {
                throw new ArgumentNullException(nameof(helper));
            }

            var metadata = helper.ViewData.ModelMetadata.GetPropertyMetadata(propertyPrefix);

            if (metadata == null)
            {
                return false;
            }

            IDictionary<string, object> partialViewModel;

            // The dictionary stored under templateName is shared by every call with the same
            // template name, so a second call with that name overwrites the existing value.
            if (helper.ViewData.ContainsKey(templateName))
            {
                // If the existing entry is not a dictionary, partialViewModel is null. Then
                // nothing is written here, and FuncValueKey is not stored later either.
                partialViewModel = helper.ViewData[templateName] as IDictionary<string, object>;
                if (partialViewModel != null)
                {
                    partialViewModel[templateName] = propertyPrefix;
                }
            }
            else
            {
                partialViewModel = new Dictionary<string, object>
                {
                    {templateName, propertyPrefix}
                };

                helper.ViewData.Add(templateName, partialViewModel);
            }

            // The prefix is registered before this check, so it stays in ViewData even on this
            // early true return.
            if (metadata.Model == null)
            {
                return true;
            }

            // The parent path is the prefix up to its last dot. For example, "Rule.Items[0].Value"
            // gives "Rule.Items[0]". The prefix must contain a dot, because LastIndexOf returns -1
            // otherwise and Substring throws.
            var funcPropertyPrefix = propertyPrefix.Substring(0, propertyPrefix.LastIndexOf('.'));
            var funcValue = helper.ViewData.ModelMetadata.GetPropertyMetadata(funcPropertyPrefix).Model;

            if (funcValue == null)
            {
                return true;
            }

            // Only here, with both the property and its parent holding values, is the parent value
            // passed on to the partial view, and the method answers false.
            if (partialViewModel != null)
            {
                partialViewModel["FuncValueKey"] = funcValue;
            }
            return false;
        }

        /// <summary>
        /// Registers the prefix as HtmlFieldPrefix and under the template name, then answers true
        /// only when the property holds a value. This is the opposite of
        /// IsToUsePartialViewForFilter, which answers true when the value is missing.
        /// </summary>
        protected bool IsToUsePartialViewForProperty(HtmlHelper helper, string propertyPrefix, string templateName)
        {
            if (string.IsNullOrWhiteSpace(propertyPrefix))
            {
                return false;
            }

            if (helper == null)
            {
                throw new ArgumentNullException(nameof(helper));
            }

            var metadata = helper.ViewData.ModelMetadata.GetPropertyMetadata(propertyPrefix);

            if (metadata == null)
            {
                return false;
            }

            IDictionary<string, object> partialViewModel;

            // Both keys are set on every call, so reusing a template name within one ViewData
            // overwrites the existing values.
            if (helper.ViewData.ContainsKey(templateName))
            {
                partialViewModel = helper.ViewData[templateName] as IDictionary<string, object>;
                if (partialViewModel != null)
                {
                    partialViewModel["HtmlFieldPrefix"] = propertyPrefix;
                    partialViewModel[templateName] = propertyPrefix;
                }
            }
            else
            {
                partialViewModel = new Dictionary<string, object>
                {
                    {"HtmlFieldPrefix", propertyPrefix},
                    {templateName, propertyPrefix},
                };

                helper.ViewData.Add(templateName, partialViewModel);
            }

            return metadata.Model != null;
        }

        /// <summary>
        /// Runs the base setup first, because the lookup below needs the "Clone" action that it
        /// adds. First throws InvalidOperationException if no action has that Url.
        /// </summary>
        protected override void InitializeActions(UserCardActionsModel model, int customAvailability = 0)
        {
            if (model == null)
            {
                throw new ArgumentNullException(nameof(model));
            }

            base.InitializeActions(model, customAvailability);
            model.UserActionsList.First(a => a.Url == "Clone").SetClientFunction("braderex.moduleData[\"braderex.actions\"].onRecRuleDuplicate");
        }
    }

    /// <summary>
    /// Refers to a criterion by its Code string alone.
    /// </summary>
    [NonMapped]
    public class CriterionReference : IListEntity
    {
        public string Code { get; set; }
    }

    /// <summary>
    /// Links two criterion references, shown as the left and right criterion, through a
    /// DependencyOperation. IsOptional flags the link.
    /// </summary>
    [DisplayEntityName("CriteriaDependency", typeof(SR))]
    [NonMapped]
    public class CriteriaDependencies
    {
        public string Id { get; set; }
        [Display(Name = "LeftCriterion", ResourceType = typeof(SR))]
        public CriterionReference Dependency1 { get; set; }
        [Display(Name = "RightCriterion", ResourceType = typeof(SR))]
        public CriterionReference Dependency2 { get; set; }
        public DependencyOperation DependencyOperation { get; set; }
        public bool IsOptional { get; set; }
    }

    /// <summary>
    /// Criteria extended with a function and one property path per entity.
    /// </summary>
    [DisplayEntityName("Criterion", typeof(SR))]
    public class CriteriaV : Criteria, ISimpleRuleElements, ISimpleRuleBaseElements
    {
        //начало реализации ISimpleRuleBaseElements
        public RcnRuleFunc Func { get; set; }

        [Display(Name = "PropertyPath", ResourceType = typeof(SR))]
        public string Ent1PropertyPath { get; set; }

        [Display(Name = "PropertyPath", ResourceType = typeof(SR))]
        public string Ent2PropertyPath { get; set; }

        /// <summary>
        /// The interface's IsEnt1 passes straight through to the IsEnt1 inherited from Criteria, so
        /// both views of the object share one value.
        /// </summary>
        bool ISimpleRuleBaseElements.IsEnt1
        {
            get
            {
                return IsEnt1;
            }

            set
            {
                IsEnt1 = value;
            }
        }

        //конец реализации ISimpleRuleBaseElements
    }

    /// <summary>
    /// Filter extended with a function, an operator, a right-hand operand of any type, an optional
    /// criterion reference and a flag for using the opposite criterion.
    /// </summary>
    [DisplayEntityName("Filter", typeof(SR))]
    public class FilterV : Filter, ISimpleRuleElements, ISimpleRuleBaseElements
    {
        [Display(Name = "PropertyPath", ResourceType = typeof(SR))]
        public string Ent1PropertyPath { get; set; }

        [Display(Name = "PropertyPath", ResourceType = typeof(SR))]
        public string Ent2PropertyPath { get; set; }

        public RcnRuleFunc Func { get; set; }

        public RcnRuleOperator Operator { get; set; }

        public object RightHandValue { get; set; }

        [Display(Name = "Criterion", ResourceType = typeof(SR))]
        public CriterionReference Criterion { get; set; }

        [Display(Name = "UseOppositeCriterion", ResourceType = typeof(SR))]
        public bool UseOppositeCriterion { get; set; }

        /// <summary>
        /// Forwards to the IsEnt1 inherited from Filter, as in CriteriaV.
        /// </summary>
        bool ISimpleRuleBaseElements.IsEnt1
        {
            get
            {
                return IsEnt1;
            }

            set
            {
                IsEnt1 = value;
            }
        }

        //конец реализации ISimpleRuleBaseElements
    }

    /// <summary>
    /// SortingCriteria extended with the two property paths. Unlike CriteriaV and FilterV, it
    /// implements only ISimpleRuleBaseElements.
    /// </summary>
    [DisplayEntityName("Criterion", typeof(SR))]
    public class SortingCriteriaV : SortingCriteria, ISimpleRuleBaseElements
    {
        //начало реализации ISimpleRuleBaseElements

        public string Ent1PropertyPath { get; set; }

        [Display(Name = "PropertyPath", ResourceType = typeof(SR))]
        public string Ent2PropertyPath { get; set; }

        /// <summary>
        /// Forwards to the IsEnt1 inherited from SortingCriteria.
        /// </summary>
        bool ISimpleRuleBaseElements.IsEnt1
        {
            get
            {
                return IsEnt1;
            }

            set
            {
                IsEnt1 = value;
            }
        }

        //конец реализации ISimpleRuleBaseElements
    }

    /// <summary>
    /// Each forward map ignores the members that exist only on the view type, so AutoMapper leaves
    /// them at their defaults and does not report them as unmapped.
    /// </summary>
    public class RcnRuleVProfile : AutoMapper.Profile
    {
        public RcnRuleVProfile()
        {
            CreateMap<Criteria, CriteriaV>()
            .ForMember(x => x.Func, o => o.Ignore())
            .ForMember(x => x.Ent1PropertyPath, o => o.Ignore())
            .ForMember(x => x.Ent2PropertyPath, o => o.Ignore());

            // The reverse maps need no settings, because only members that also exist on the
            // engine type are copied, so the view-only values are dropped.
            CreateMap<CriteriaV, Criteria>();

            CreateMap<Filter, FilterV>()
            .ForMember(x => x.Func, o => o.Ignore())
            .ForMember(x => x.Ent1PropertyPath, o => o.Ignore())
            .ForMember(x => x.Ent2PropertyPath, o => o.Ignore())
            .ForMember(x => x.Operator, o => o.Ignore())
            .ForMember(x => x.RightHandValue, o => o.Ignore())
            .ForMember(x => x.Criterion, o => o.Ignore())
            .ForMember(x => x.UseOppositeCriterion, o => o.Ignore());

            CreateMap<FilterV, Filter>();

            // Only the two path members are view-only here.
            CreateMap<SortingCriteria, SortingCriteriaV>().ForMember(x => x.Ent1PropertyPath, o => o.Ignore())
                .ForMember(x => x.Ent2PropertyPath, o => o.Ignore());

            CreateMap<SortingCriteriaV, SortingCriteria>();
        }
    }

    /// <summary>
    /// Hand-written counterpart of the AutoMapper maps for Criteria. PropertyPath is virtual and is
    /// never copied in either direction.
    /// </summary>
    [NonMapped]
    public class CriteriaVM : Criteria
    {
        public virtual string PropertyPath { get; set; }

        /// <summary>
        /// Copies Id, IsAdvanced, IsEnt1, Name and Script from the entity. PropertyPath keeps
        /// whatever value it had.
        /// </summary>
        public void Initialize(Criteria criteria)
        {
            if (criteria == null)
            {
                throw new ArgumentNullException(nameof(criteria));
            }

            Id = criteria.Id;
            IsAdvanced = criteria.IsAdvanced;
            IsEnt1 = criteria.IsEnt1;
            Name = criteria.Name;
            Script = criteria.Script;
        }

        /// <summary>
        /// Writes the same five fields back onto the entity. Any other members of the entity are
        /// left as they were.
        /// </summary>
        public void MapTo(Criteria entity)
        {
            if (entity == null)
            {
                throw new ArgumentNullException(nameof(entity));
            }

            entity.Id = Id;
            entity.IsAdvanced = IsAdvanced;
            entity.IsEnt1 = IsEnt1;
            entity.Name = Name;
            entity.Script = Script;
        }
    }
}
