/*
 * Renders a model's properties as HTML, putting each property group into its own panel and the
 * ungrouped properties after them. GetViewPropertiesFrom groups the view properties by group key
 * and orders the groups. ProcessViewProperties renders each group through
 * ProcessGroupedViewProperties, joins the group blocks inside one accordion div, and appends the
 * properties no group claimed. Before a group renders, InitializePropertyGroupLayout binds the
 * group's own layout builder to this builder's HtmlHelper, Editable and ForPropertyName, and
 * ClearPropertyGrouplayouts detaches it afterwards. For groups rendered in a collapsible div,
 * StoreGroupPropertyLayout snapshots the group's default properties layout builder before
 * rendering and RestoreGroupPropertyLayout hands it back in a finally block.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.Linq;
using System.Web.Mvc;
using MiroLin.Tools;
using MiroLin.Web.ViewModelConfiguration.CardGenerationManagement.Interfaces;
using MiroLin.Web.ViewModelConfiguration.Metadata;
using MiroLin.Web.ViewModelConfiguration.ViewModelManagement.ConventionalAttributePropertyDescriptors;

namespace MiroLin.Web.ViewModelConfiguration.CardGenerationManagement
{
    public class GeneralLayoutBuilder : BaseLayoutBuilder, IGeneralLayoutBuilder
    {
        public GeneralLayoutBuilder(IPropertiesLayoutBuilder propertiesLayoutBuilder, bool isForEdit, string propertyName) :
            base(propertiesLayoutBuilder, isForEdit, propertyName)
        {
        }

        public GeneralLayoutBuilder(HtmlHelper htmlHelper, bool isForEdit, string propertyName) : base(htmlHelper, isForEdit, propertyName)
        {
        }

        /// <summary>
        /// When a call passes only a builder, a bool and a string, overload resolution picks the
        /// three-parameter constructor above, because C# prefers the candidate that needs no
        /// default arguments.
        /// </summary>
        public GeneralLayoutBuilder(IPropertiesLayoutBuilder propertiesLayoutBuilder, bool isForEdit = false,
            String propertyName = null, bool isDefault = false) : 
            base(propertiesLayoutBuilder, isForEdit, propertyName, isDefault)
        {
        }

        public GeneralLayoutBuilder(HtmlHelper htmlHelper, bool isForEdit = false, String propertyName = null, bool isDefault = false) : 
            base(htmlHelper, isForEdit, propertyName, isDefault)
        {
        }

        /// <summary>
        /// The cast to HtmlHelper picks the HtmlHelper overload, because a bare null would also fit
        /// the IPropertiesLayoutBuilder overload and be ambiguous.
        /// </summary>
        public GeneralLayoutBuilder(bool isForEdit = false, String propertyName = null, bool isDefault = false) :
            this((HtmlHelper)null, isForEdit, propertyName, isDefault)
        {            
        }

        /// <summary>
        /// Created lazily and kept per instance, it holds the snapshots made by
        /// StoreGroupPropertyLayout, keyed by GroupTextId, until RestoreGroupPropertyLayout removes
        /// them.
        /// </summary>
        protected IDictionary<String, IPropertiesLayoutBuilder> GroupPropertyLayout =>
            _groupPropertyLayout ?? (_groupPropertyLayout = new Dictionary<String, IPropertiesLayoutBuilder>());
        private IDictionary<String, IPropertiesLayoutBuilder> _groupPropertyLayout;

        protected static IEnumerable GetOrderedViewProperties(IEnumerable<IGrouping<String, ViewProperty>> viewProperties)
        {
            // Groups are sorted by the value PropertyOrderAttribute.GetOrder gives each group.
            // OrderBy is stable, so groups with equal order keep the first-appearance order that
            // GroupBy produced.
            return viewProperties.OrderBy(PropertyOrderAttribute.GetOrder);
        }

        protected override IEnumerable GetViewPropertiesFrom(IEnumerable<ViewProperty> properties)
        {
            // Properties whose group key is null are dropped here. They still render, because
            // ProcessViewProperties removes only grouped properties from the original metadata and
            // renders whatever is left.
            return GetOrderedViewProperties(
                properties.Where(vp => PropertyGroup.GetGroupKey(vp) != null).GroupBy(PropertyGroup.GetGroupKey));
        }

        protected override String ProcessViewProperties(IEnumerable<ModelMetadata> originalProperties, IEnumerable properties)
        {
            // A null properties argument yields null rather than an empty string, so the rest
            // properties are not rendered either.
            if (properties == null) return null;

            // The metadata is copied into a list so that the chain of lazy Except filters built
            // below enumerates a fixed sequence. Without the copy, the caller's query would run
            // again on each enumeration.
            IEnumerable<ModelMetadata> elfProperties = originalProperties.ToList();
            var groupBlocks = new List<String>();

            // If properties is not a sequence of groupings, no group blocks are made and every
            // original property renders as ungrouped content.
            var groupedProperties = properties as IEnumerable<IGrouping<String, ViewProperty>>;
            if (groupedProperties != null)                
            {
                foreach (var group in groupedProperties)
                {
                    groupBlocks.Add(ProcessGroupedViewProperties(group));
                    // Each call wraps the previous lazy filter. The filters only run when
                    // GetRestConrentWoGroup enumerates the result, after all groups have rendered.
                    elfProperties = Except(elfProperties, group);
                }
            }

            var groupBlockContent = String.Empty;
            if (groupBlocks.Count > 0)
            {
                // The builder is taken from the pool and handed back by GetStringAndRelease, which
                // also returns its text. It is not touched after that.
                var sb = PooledLargeStringBuilder.Get(1024);
                foreach (var gb in groupBlocks)
                {
                    sb.Append(gb);
                }
                groupBlockContent = GetPanelGroupDiv(PooledLargeStringBuilder.GetStringAndRelease(sb)).ToString();
            }

            // With no groups, groupBlockContent stays empty and the result is just the ungrouped
            // content.
            return groupBlockContent + GetRestConrentWoGroup(elfProperties);
        }

        /// <summary>
        /// Builds a "panel-body" div, plus PanelCustomClass when that is set. The group content is
        /// first passed through the group's GetHtmlInGroupBox, which produces the inner HTML.
        /// </summary>
        private String GetGroupHtml(IGrouping<String, ViewProperty> group, PropertyGroup propertyGroup)
        {
            var contentDiv = new TagBuilder("div");
            var panelBodyClasses = String.IsNullOrWhiteSpace(propertyGroup.PanelCustomClass) ? "panel-body" : "panel-body" + " " + propertyGroup.PanelCustomClass;
            contentDiv.AddCssClass(panelBodyClasses);
            contentDiv.InnerHtml = propertyGroup.GetHtmlInGroupBox(GetGroupContent(group, propertyGroup));
            return contentDiv.ToString();
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.AggressiveInlining)]
        private String GetGroupWithDivHtml(IGrouping<String, ViewProperty> group, PropertyGroup propertyGroup)
        {
            // The same GroupTextId is used for the store and the restore, so both touch the same
            // GroupPropertyLayout entry.
            var pgid = propertyGroup.GroupTextId;

            var parentDiv = GetParentDiv(propertyGroup);
            // The snapshot must be taken before GetGroupHtml runs, because GetGroupContent calls
            // InitializePropertyGroupLayout, which may replace the group's properties layout
            // builder. The finally block restores it even when rendering throws.
            StoreGroupPropertyLayout(pgid, propertyGroup);
            try
            {
                parentDiv.InnerHtml += GetGroupHtml(group, propertyGroup);
            }
            finally
            {
                RestoreGroupPropertyLayout(pgid, propertyGroup);
            }

            // The collapsible body is nested inside a "panel panel-default" div whose leading
            // content is the group's HtmlString. The result is header first, then body.
            var panelDiv = GetPanelDiv(propertyGroup);
            panelDiv.InnerHtml += parentDiv.ToString();

            return panelDiv.ToString();
        }

        protected virtual String ProcessGroupedViewProperties(IGrouping<String, ViewProperty> group)
        {
            // A null PropertyGroup means the group is rendered by the plain
            // GetHtmlStringFrom(group) with no panel markup.
            var propertyGroup = GetPropertyGroup(group);
            if (propertyGroup == null)
            {
                return GetHtmlStringFrom(group);
            }

            // StartDisplay and EndDisplay bracket the whole render, and EndDisplay runs even if
            // rendering throws.
            propertyGroup.StartDisplay();

            try
            {
                // IsInGroupDiv chooses a collapsible accordion panel. Otherwise only a plain
                // panel-body div is produced.
                return propertyGroup.IsInGroupDiv ? GetGroupWithDivHtml(group, propertyGroup) : GetGroupHtml(group, propertyGroup);
            }
            finally
            {
                propertyGroup.EndDisplay();
            }
        }

        protected virtual PropertyGroup GetPropertyGroup(IGrouping<String, ViewProperty> group)
        {
            // Only the first member's metadata is read. All members share one key, because GroupBy
            // used that key to form the group.
            var propetygroupId = PropertyGroup.GetGroupKey(group.First().Metadata);
            if (!String.IsNullOrWhiteSpace(propetygroupId))
            {
                // The group key is also the key of the PropertyGroup in the metadata's
                // AdditionalValues. That dictionary's indexer throws if the entry is missing, and
                // a non-PropertyGroup value gives null.
                return group.First().Metadata.AdditionalValues[propetygroupId] as PropertyGroup;
            }

            return null;
        }        

        protected virtual String GetGroupContent(IEnumerable<ViewProperty> group, PropertyGroup propertyGroup)
        {            
            if (propertyGroup == null) throw new ArgumentNullException("propertyGroup");

            // Content is chosen in order of priority: the group's own LayoutBuilder, then the
            // group's custom GetHtmlStringFromView delegate (only when this builder has a
            // PropertiesLayoutBuilder), then this builder's rendering with group-aware delegates.
            // ClearPropertyGrouplayouts always runs afterwards.
            InitializePropertyGroupLayout(propertyGroup);
            try
            {
                if (propertyGroup.LayoutBuilder != null)
                {
                    return propertyGroup.LayoutBuilder.GetHtmlStringFrom(group, null, null, null, null, propertyGroup);
                }

                if (propertyGroup.GetHtmlStringFromView != null && PropertiesLayoutBuilder != null)
                {
                    return propertyGroup.GetHtmlStringFromView(this, PropertiesLayoutBuilder, group, GetSimpleProperty,
                        GetComplexProperty);
                }

                return GetHtmlStringFrom(group, GetSimpleProperty, GetComplexProperty, GetSimpleProperties,
                    GetComplexProperties, propertyGroup);
            }
            finally
            {
                ClearPropertyGrouplayouts(propertyGroup);
            }
        }

        /// <summary>
        /// Same steps as the ViewProperty overload, for a grouping of raw ModelMetadata. The custom
        /// delegate used here is GetHtmlStringFrom rather than GetHtmlStringFromView.
        /// </summary>
        protected virtual String GetGroupContent(IGrouping<String, ModelMetadata> group, PropertyGroup propertyGroup)
        {
            if (propertyGroup == null) throw new ArgumentNullException("propertyGroup");

            InitializePropertyGroupLayout(propertyGroup);
            try
            {
                if (propertyGroup.LayoutBuilder != null)
                {
                    return propertyGroup.LayoutBuilder.GetHtmlStringFrom(group, null, null, null, null, propertyGroup);
                }

                if (propertyGroup.GetHtmlStringFrom != null && PropertiesLayoutBuilder != null)
                {
                    return propertyGroup.GetHtmlStringFrom(this, PropertiesLayoutBuilder, group, GetSimpleProperty,
                        GetComplexProperty);
                }

                return GetHtmlStringFrom(group, GetSimpleProperty, GetComplexProperty, GetSimpleProperties,
                    GetComplexProperties, propertyGroup);
            }
            finally
            {
                ClearPropertyGrouplayouts(propertyGroup);
            }
        }

        protected virtual String GetRestConrentWoGroup(IEnumerable<ModelMetadata> restProperties)
        {
            // A null property group makes the delegate wrappers fall back to this builder's own
            // renderers.
            return GetHtmlStringFrom(restProperties, GetSimpleProperty, GetComplexProperty, GetSimpleProperties, GetComplexProperties, null);
        }

        protected static IEnumerable<ModelMetadata> Except(IEnumerable<ModelMetadata> main,
            IEnumerable<ViewProperty> part)
        {
            // Keeps a metadata item only if no view property in part has the same ContainerType
            // and ModelType and a PropertyName equal to it, ignoring case. For example, with main
            // holding Name, Age and Email, and part holding "name" of the same container and type,
            // the result is Age and Email. The query is lazy and scans part once for each main
            // item.
            return
                main.Select(m => new {m, ContainerType = m.ContainerType})
                    .Select(m => new {m, ModelType = m.m.ModelType})
                    .Select(m => new {m, Name = m.m.m.PropertyName})
                    .Where(
                        m =>
                            !part.Any(
                                vp =>
                                    vp.Metadata.ContainerType == m.m.m.ContainerType &&
                                    vp.Metadata.ModelType == m.m.ModelType &&
                                    string.Equals(vp.Metadata.PropertyName, m.Name,
                                        StringComparison.InvariantCultureIgnoreCase)))
                    .Select(m => m.m.m.m);
        }

        protected virtual TagBuilder GetPanelGroupDiv(String gb)
        {
            var parentDiv = new TagBuilder("div");
            parentDiv.AddCssClass("panel-group accordion");
            parentDiv.InnerHtml += gb;
            return parentDiv;
        }

        protected virtual TagBuilder GetPanelDiv(PropertyGroup propertyGroup)
        {
            if (propertyGroup == null) throw new ArgumentNullException("propertyGroup");

            var panelDiv = new TagBuilder("div");
            panelDiv.AddCssClass("panel panel-default");
            // An active group also gets "in" on its collapse div in GetParentDiv, so it renders
            // expanded.
            if (propertyGroup.IsActive)
            {
                panelDiv.AddCssClass("active");
            }
            panelDiv.InnerHtml += propertyGroup.HtmlString;
            return panelDiv;
        }

        protected virtual TagBuilder GetParentDiv(PropertyGroup propertyGroup)
        {
            if (propertyGroup == null) throw new ArgumentNullException("propertyGroup");

            var parentDiv = new TagBuilder("div");
            parentDiv.AddCssClass("panel-collapse collapse");
            // The id "Group_" plus the group Id ties this body to its panel header, which
            // presumably targets it by that id.
            parentDiv.MergeAttribute("id", "Group_" + propertyGroup.Id.ToStringInvariant());
            parentDiv.MergeAttribute("role", "tabpanel");
            if (propertyGroup.CustomGroupId != null)
            {
                parentDiv.MergeAttribute("manageable-grp-id", propertyGroup.CustomGroupId);
            }
            if (propertyGroup.IsActive) parentDiv.AddCssClass("in");
            // In append mode, a ContentAtributes entry whose key already exists is added to the
            // existing value after a space. For example, a "class" entry of "wide" turns the class
            // "panel-collapse collapse" into "panel-collapse collapse wide". New keys are added
            // as-is.
            if (propertyGroup.IsAddContentAttributes)
            {
                foreach (var keyValue in propertyGroup.ContentAtributes)
                {
                    var key = keyValue.Key;
                    if (parentDiv.Attributes.Keys.Contains(key))
                    {
                        parentDiv.Attributes[key] += " " + keyValue.Value;
                    }
                    else
                    {
                        parentDiv.Attributes.Add(key, keyValue.Value.ToString());
                    }
                }
            }
            else
            {
                // MergeAttributes without a replace flag keeps existing attributes, so the id,
                // role and class set above win over same-named content attributes.
                parentDiv.MergeAttributes(propertyGroup.ContentAtributes);
            }
            return parentDiv;
        }

        public virtual String GetHtmlStringFrom(IEnumerable<ModelMetadata> modelProperties,
            GetSimplePropertyDelegateLocal getSimpleProperty, GetComplexPropertyDelegateLocal getComplexProperty,
            GetSimplePropertiesDelegate getSimpleProperties, GetComplexPropertiesDelegate getComplexProperties,
            IPropertyGroup propertyGroup)
        {
            // Each delegate is wrapped so that a null delegate is resolved against the property
            // group before the base overload runs.
            return GetHtmlStringFrom(modelProperties, GetSimplePropertyDelegateFrom(getSimpleProperty, propertyGroup),
                GetComplexPropertyDelegateFrom(getComplexProperty, propertyGroup),
                GetSimplePropertiesDelegateFrom(getSimpleProperties, propertyGroup),
                GetComplexPropertiesDelegateFrom(getComplexProperties, propertyGroup));
        }

        public virtual String GetHtmlStringFrom(IEnumerable<ViewProperty> modelProperties,
            GetSimplePropertyDelegateLocal getSimpleProperty, GetComplexPropertyDelegateLocal getComplexProperty,
            GetSimplePropertiesDelegate getSimpleProperties, GetComplexPropertiesDelegate getComplexProperties, IPropertyGroup propertyGroup)
        {
            return GetHtmlStringFrom(modelProperties, GetSimplePropertyDelegateFrom(getSimpleProperty, propertyGroup),
                GetComplexPropertyDelegateFrom(getComplexProperty, propertyGroup),
                GetSimplePropertiesDelegateFrom(getSimpleProperties, propertyGroup),
                GetComplexPropertiesDelegateFrom(getComplexProperties, propertyGroup));
        }

        protected GetSimplePropertyDelegateLocal GetSimplePropertyDelegateFrom(GetSimplePropertyDelegateLocal getSimpleProperty, IPropertyGroup propertyGroup)
        {
            // Resolved on every call, in order: a supplied delegate is used as-is. With no group,
            // this builder's GetSimpleProperty runs with the given layoutBuilder. If the group has
            // a LayoutBuilder, GetSimpleProperty runs with that builder instead. If the group's
            // GetSimpleProperty delegate is null, or this builder has no PropertiesLayoutBuilder,
            // the default runs. Otherwise the group's delegate runs, and it receives
            // layoutBuilder.PropertiesLayoutBuilder.
            GetSimplePropertyDelegateLocal returnValue = (layoutBuilder, prop, propertyName, customType) =>
                getSimpleProperty == null ? propertyGroup != null ?
                propertyGroup.LayoutBuilder == null ? propertyGroup.GetSimpleProperty == null || PropertiesLayoutBuilder == null ? GetSimpleProperty(layoutBuilder, prop, propertyName, customType) :
                propertyGroup.GetSimpleProperty(layoutBuilder.PropertiesLayoutBuilder, prop, propertyName, customType) : GetSimpleProperty(propertyGroup.LayoutBuilder, prop, propertyName, customType) : GetSimpleProperty(layoutBuilder, prop, propertyName, customType) : getSimpleProperty(layoutBuilder, prop, propertyName, customType);
            return returnValue;
        }

        protected GetComplexPropertyDelegateLocal GetComplexPropertyDelegateFrom(GetComplexPropertyDelegateLocal getComplexProperty, IPropertyGroup propertyGroup)
        {
            // Same decision chain as GetSimplePropertyDelegateFrom, except that the group's
            // GetComplexProperty delegate receives layoutBuilder itself rather than its
            // PropertiesLayoutBuilder.
            return (layoutBuilder, prop, propertyName, customType) =>
                getComplexProperty == null ? propertyGroup != null ?
                propertyGroup.LayoutBuilder == null ? propertyGroup.GetComplexProperty == null || PropertiesLayoutBuilder == null ? GetComplexProperty(layoutBuilder, prop, propertyName, customType) :
                propertyGroup.GetComplexProperty(layoutBuilder, prop, propertyName, customType) : GetComplexProperty(propertyGroup.LayoutBuilder, prop, propertyName, customType) : GetComplexProperty(layoutBuilder, prop, propertyName, customType) : getComplexProperty(layoutBuilder, prop, propertyName, customType);
        }

        protected GetSimplePropertiesDelegate GetSimplePropertiesDelegateFrom(GetSimplePropertiesDelegate getSimpleProperties, IPropertyGroup propertyGroup) =>
            () => getSimpleProperties != null ? getSimpleProperties() : propertyGroup?.LayoutBuilder == null ? GetSimpleProperties() :
            propertyGroup.LayoutBuilder.PropertiesLayoutBuilder?.GetSimplePropertiesOwnerTag()?.ToString() ?? String.Empty;

        protected GetComplexPropertiesDelegate GetComplexPropertiesDelegateFrom(GetComplexPropertiesDelegate getComplexProperties, IPropertyGroup propertyGroup) =>
            () => getComplexProperties != null ? getComplexProperties() : propertyGroup?.LayoutBuilder == null ? GetComplexProperties() :
            propertyGroup.LayoutBuilder.PropertiesLayoutBuilder?.GetComplexPropertiesOwnerTag()?.ToString() ?? String.Empty;

        protected void InitializePropertyGroupLayout(IPropertyGroup propertyGroup)
        {
            // Nothing is bound without an HtmlHelper or a group layout builder. Past this check,
            // this builder's PropertiesLayoutBuilder must be non-null, because its type is read.
            if (HtmlHelper == null || propertyGroup?.LayoutBuilder == null) return;
            var lbuilder = propertyGroup.LayoutBuilder;
            // A default properties builder, or one of a different type, is replaced by a clone of
            // this builder's with this builder's Editable and ForPropertyName. A matching one is
            // kept and only rebound to the current HtmlHelper and Editable.
            if (lbuilder.IsDefaultPropertiesLayoutBuilder || PropertiesLayoutBuilder.GetType() != lbuilder.PropertiesLayoutBuilder.GetType())
            {
                lbuilder.PropertiesLayoutBuilder = PropertiesLayoutBuilder.Clone(PropertiesLayoutBuilder.GetType(), Editable, ForPropertyName);
            }
            else
            {
                lbuilder.PropertiesLayoutBuilder.SetContextHtmlHelper(HtmlHelper);
                lbuilder.PropertiesLayoutBuilder.Editable = Editable;
            }
            lbuilder.HtmlHelper = HtmlHelper;
            lbuilder.Editable = Editable;
            lbuilder.ForPropertyName = ForPropertyName;
        }

        protected static void ClearPropertyGrouplayouts(IPropertyGroup propertyGroup)
        {
            var lbuilder = propertyGroup?.LayoutBuilder;
            if (lbuilder == null) return;
            // Detaching the HtmlHelper leaves the group builder unbound until the next
            // InitializePropertyGroupLayout.
            lbuilder.HtmlHelper = null;
            lbuilder.PropertiesLayoutBuilder?.EndHtmlHelperContext();
        }

        protected void StoreGroupPropertyLayout(String key, IPropertyGroup propertyGroup)
        {
            if (propertyGroup == null) throw new ArgumentNullException("propertyGroup");
            // Only a group whose layout builder uses the default properties builder is
            // snapshotted. For any other group, RestoreGroupPropertyLayout finds no key and does
            // nothing.
            if (propertyGroup.LayoutBuilder?.IsDefaultPropertiesLayoutBuilder != true) return;
            var lbuilder = propertyGroup.LayoutBuilder.PropertiesLayoutBuilder;
            lbuilder = lbuilder?.Clone(lbuilder.GetType(), lbuilder.Editable, lbuilder.ForPropertyName);
            // Dictionary.Add throws if the key is already stored, so a second store for the same
            // GroupTextId needs the restore in between.
            GroupPropertyLayout.Add(key, lbuilder);
        }

        protected void RestoreGroupPropertyLayout(String key, IPropertyGroup propertyGroup)
        {
            // A missing key means nothing was stored for this group, so the null check below is
            // reached only for stored groups.
            if (!GroupPropertyLayout.ContainsKey(key)) return;

            if (propertyGroup == null) throw new ArgumentNullException("propertyGroup");
            var lbuilder = GroupPropertyLayout[key];
            // A fresh clone is handed out rather than the stored snapshot itself.
            lbuilder = lbuilder?.Clone(lbuilder.GetType(), lbuilder.Editable, lbuilder.ForPropertyName);

            propertyGroup.LayoutBuilder.RestorePropertiesLayoutBuilder(lbuilder);
            GroupPropertyLayout.Remove(key);
        }
    }
}
