/*
 * Renders a form's properties as pages, splitting them into tab controls when a page group holds
 * more than one page. ProcessPages first marks each run of consecutive properties that has no page
 * group of its own with a shared "Page_N" entry in the metadata's AdditionalValues, then groups
 * them by GetLocalPageGroupKey. ProcessPageGroup renders a single page inline, or builds one tab
 * per page through a cloned child builder that is limited to that page's properties. The shared
 * Tabs list is filled, rendered through AddTabbs and then cleared each time. GlobalPageKey and
 * ForProperties narrow which properties a builder renders.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Web.Mvc;
using System.Web.Mvc.Html;
using NHibernate.Validator.Engine;
using MiroLin.Tools;
using MiroLin.Web.ViewModelConfiguration.CardGenerationManagement.Interfaces;
using MiroLin.Web.ViewModelConfiguration.CardGenerationManagement.TabbedPropertiesLayoutBuilders;
using MiroLin.Web.ViewModelConfiguration.ComponentBuilders;
using MiroLin.Web.ViewModelConfiguration.ComponentBuilders.TabControls;
using MiroLin.Web.ViewModelConfiguration.Metadata;
using MiroLin.Web.ViewModelConfiguration.ViewModelManagement.ConventionalAttributePropertyDescriptors;

namespace MiroLin.Web.ViewModelConfiguration.CardGenerationManagement
{
	public class PagedLayoutBuilder : GeneralLayoutBuilder
	{
		#region private memebers

		/// <summary>
		/// Scratch list of tabs for the page group being rendered; it is created on first use and
		/// emptied after every tab control.
		/// </summary>
		private IList<TabInfo> _mTabs;
		/// <summary>
		/// Null until GetLayoutFor assigns a page's properties to a cloned child builder; once set,
		/// it replaces the base property list and makes IsNewComponemt return true.
		/// </summary>
		private IEnumerable<ModelMetadata> ForProperties { get; set; }
		public bool IsAlreadyInPropertyGroup { get; set; }
		internal string GlobalPageKey { get; set; }

		#endregion

		private IList<TabInfo> Tabs
		{
			get { return _mTabs ?? (_mTabs = new List<TabInfo>()); }
		}

		#region ctor

		public PagedLayoutBuilder(IPropertiesLayoutBuilder propertiesLayoutBuilder, bool isForEdit, string propertyName) :
			base(propertiesLayoutBuilder, isForEdit, propertyName)
		{
		}

		public PagedLayoutBuilder(HtmlHelper htmlHelper, bool isForEdit, string propertyName) :
			base(htmlHelper, isForEdit, propertyName)
		{
		}

		public PagedLayoutBuilder(IPropertiesLayoutBuilder propertiesLayoutBuilder, bool isForEdit = false, string propertyName = null,
			bool isDefault = false) :
				base(propertiesLayoutBuilder, isForEdit, propertyName, isDefault)
		{
		}

		public PagedLayoutBuilder(HtmlHelper htmlHelper, bool isForEdit = false, string propertyName = null, bool isDefault = false) :
			base(htmlHelper, isForEdit, propertyName, isDefault)
		{
		}

		public PagedLayoutBuilder(bool isForEdit = false, string propertyName = null, bool isDefault = false) :
			this((HtmlHelper)null, isForEdit, propertyName, isDefault)
		{
		}
		#endregion

		/// <summary>
		/// Gives every run of consecutive properties with no local page group one synthetic key, so
		/// "Page_0", "Page_1" and so on. A property with a real key ends the run, and the next
		/// unkeyed property starts a new key. Example: A, B (no key), C (key), D (no key) gives A
		/// and B "Page_0" and D "Page_1". The ContainsKey check stops Dictionary.Add from throwing
		/// when the same metadata is processed again, because the entry stays on it.
		/// </summary>
		private static void SetFakePageGroups(IEnumerable<ModelMetadata> group)
		{
			var fakeGroupKey = (string)null;
			var i = 0;
			foreach (var pv in group)
			{
				if (PageGroup.GetLocalPageGroupKey(pv) == null)
				{
					if (fakeGroupKey == null)
					{
						fakeGroupKey = "Page_" + i++.ToStringInvariant();
					}

					if (!pv.AdditionalValues.ContainsKey(fakeGroupKey))
					{
						pv.AdditionalValues.Add(fakeGroupKey, null);
					}
				}
				else
				{
					fakeGroupKey = null;
				}
			}
		}

		/// <summary>
		/// Same run-splitting as the ModelMetadata overload, but the keys are written to each
		/// ViewProperty's Metadata.
		/// </summary>
		private static void SetFakePageGroups(IEnumerable<ViewProperty> group)
		{
			var fakeGroupKey = (string)null;
			var i = 0;
			foreach (var pv in group)
			{
				if (PageGroup.GetLocalPageGroupKey(pv) == null)
				{
					if (fakeGroupKey == null)
					{
						fakeGroupKey = "Page_" + i++.ToStringInvariant();
					}

					if (!pv.Metadata.AdditionalValues.ContainsKey(fakeGroupKey))
					{
						pv.Metadata.AdditionalValues.Add(fakeGroupKey, null);
					}
				}
				else
				{
					fakeGroupKey = null;
				}
			}
		}

		/// <summary>
		/// Reads the PropertyGroup stored under the first item's group key. Returns null when the
		/// key is blank or the stored value is not a PropertyGroup.
		/// </summary>
		protected static PropertyGroup GetPropertyGroup(IGrouping<string, ModelMetadata> @group)
		{
			var key = PropertyGroup.GetGroupKey(@group.First());
			return !string.IsNullOrWhiteSpace(key) ? @group.First().AdditionalValues[key] as PropertyGroup : null;
		}

		/// <summary>
		/// Clones the property group's own builder, keeping the batch layout type when this builder
		/// uses one and otherwise this builder's layout type. The result is null when the clone is
		/// not a PagedLayoutBuilder.
		/// </summary>
		private PagedLayoutBuilder GetLayoutBuilderBy(IGeneralLayoutBuilder pgLayoutBuilder, string forProperty)
		{
			var result = PropertiesLayoutBuilder is BatchPropertiesLayoutBuilder
				? (pgLayoutBuilder.Clone(typeof(BatchPropertiesLayoutBuilder), Editable, forProperty) as PagedLayoutBuilder)
					: (pgLayoutBuilder.Clone(PropertiesLayoutBuilder.GetType(), Editable, forProperty) as PagedLayoutBuilder);
			return result;
		}

		/// <summary>
		/// Builds the child builder for one page. The page must be non-empty because list[0] is
		/// read. A non-blank prefix replaces ForPropertyName. If the first property's group has its
		/// own LayoutBuilder, that builder is cloned; otherwise this one is. The child gets exactly
		/// these properties and this HtmlHelper.
		/// </summary>
		internal PagedLayoutBuilder GetLayoutFor(IEnumerable<ModelMetadata> page, string prefix = null)
		{
			var list = page.ToList();
			var firstProp = list[0];
			var key = PropertyGroup.GetGroupKey(firstProp);
			var propertyGroup = !string.IsNullOrWhiteSpace(key) ? firstProp.AdditionalValues[key] as PropertyGroup : null;
			var forPropertyName = string.IsNullOrWhiteSpace(prefix) ? ForPropertyName : prefix;
			var pgLayoutBuilder = propertyGroup?.LayoutBuilder;
			PagedLayoutBuilder lb = pgLayoutBuilder == null ? (Clone(null, Editable, forPropertyName) as PagedLayoutBuilder) :
				GetLayoutBuilderBy(pgLayoutBuilder, forPropertyName);
			if (lb == null)
			{
				return null;
			}
			lb.ForProperties = list.Select(pv => pv);
			lb.HtmlHelper = HtmlHelper;
			return lb;
		}

		private PagedLayoutBuilder GetLayoutForViewProperties(IEnumerable<ViewProperty> page)
		{
			var list = page.ToList();
			// A blank prefix is passed through unchanged, so GetLayoutFor falls back to
			// ForPropertyName.
			var content = list[0].Prefix;
			content = string.IsNullOrWhiteSpace(content) ? content : content.TrimEndChar('.');
			return GetLayoutFor(list.Select(p => p.Metadata), content);
		}

		private void ProcessPageGroup(IGrouping<string, ModelMetadata> pageGroup, StringBuilder sb)
		{
			// Orders the properties first and then splits them by local page key, so every page
			// keeps the property order.
			var pageComponents = pageGroup.OrderBy(PropertyOrderAttribute.GetOrder).GroupBy(PageGroup.GetLocalPageKey).ToList();
			if (pageComponents.Count == 1)
			{
				var subGroup = pageComponents.First();
				var tabPropertyGroup = GetPropertyGroup(subGroup);
				// A group with a single page needs no tab control and is rendered in place,
				// through the group template when the page has a property group.
				sb.AppendLine(tabPropertyGroup == null ? GetHtmlStringFrom(subGroup) : base.GetGroupContent(subGroup, tabPropertyGroup));
			}
			else
			{
				var builder = new TabsControlBuilder(HtmlHelper);
				try
				{
					var selectedIndex = 0;
					var addedTabCount = 0;
					foreach (var subGroup in pageComponents)
					{
						var page = PageGroup.GetLocalPage(subGroup.FirstOrDefault());
						var bldr = new EntityCardBuilder(GetLayoutFor(subGroup));
						Tabs.Add(new TabInfo { Name = page.Name, Content = bldr.ToHtml, Selected = page.Selected, Class = page.Class });
						// When several pages are marked Selected, the last one wins; when none is,
						// the first tab is selected.
						if (page.Selected) selectedIndex = addedTabCount;
						addedTabCount++;
					}
					// The tab control is rendered here, before the finally block clears Tabs, so
					// AddTabbs still sees every tab added in the loop.
					sb.AppendLine(builder.SelectedIndex(selectedIndex).Items(AddTabbs).ToHtml().ToString());
				}
				finally
				{
					// Clearing in finally keeps tabs from one page group, or from a failed render,
					// out of the next tab control.
					Tabs.Clear();
				}
			}
		}

		private void ProcessPageGroup(IGrouping<string, ViewProperty> pageGroup, StringBuilder sb, bool isAlreadyInPropertyGroup)
		{
			// Unlike the ModelMetadata overload, this orders the page groupings themselves;
			// properties are ordered only inside a single page.
			var pageComponents = pageGroup.GroupBy(PageGroup.GetLocalPageKey).OrderBy(PropertyOrderAttribute.GetOrder).ToList();
			if (pageComponents.Count == 1)
			{
				var subGroup = pageComponents.First();
				var tabPropertyGroup = GetPropertyGroup(subGroup);
				var subPageViewProperties = subGroup.OrderBy(PropertyOrderAttribute.GetOrder);
				sb.AppendLine(base.GetGroupContent(subPageViewProperties, tabPropertyGroup));
			}
			else
			{
				var builder = new TabsControlBuilder(HtmlHelper);
				try
				{
					var selectedIndex = 0;
					var addedTabCount = 0;
					foreach (var subGroup in pageComponents)
					{
						var tabsFirst = subGroup.FirstOrDefault();
						var page = PageGroup.GetLocalPage(tabsFirst);
						var layoutBuilder = GetLayoutForViewProperties(subGroup);
						var bldr = new EntityCardBuilder(layoutBuilder);
						// Set before any rendering through bldr, so the child takes the direct
						// path in ProcessGroupedViewProperties.
						layoutBuilder.IsAlreadyInPropertyGroup = isAlreadyInPropertyGroup;
						Tabs.Add(new TabInfo { Name = page.Name, Content = bldr.ToHtml, Selected = page.Selected, Class = page.Class });
						if (page.Selected) selectedIndex = addedTabCount;
						addedTabCount++;
					}
					sb.AppendLine(builder.SelectedIndex(selectedIndex).Items(AddTabbs).ToHtml().ToString());
				}
				finally
				{
					Tabs.Clear();
				}
			}
		}

		private void ProcessPages(IEnumerable<ModelMetadata> group, Lazy<StringBuilder> sb)
		{
			var noNamedPages = group.ToList();
			SetFakePageGroups(noNamedPages);
			var pageComposites = noNamedPages.GroupBy(PageGroup.GetLocalPageGroupKey);
			foreach (var pageGroup in pageComposites)
			{
				ProcessPageGroup(pageGroup, sb.Value);
			}
		}

		private void ProcessPages(IEnumerable<ViewProperty> group, Lazy<StringBuilder> sb)
		{
			var noNamedPages = group.ToList();
			SetFakePageGroups(noNamedPages);
			var pageComposites = noNamedPages.GroupBy(PageGroup.GetLocalPageGroupKey);
			var lastProcessedPropertyGroupKey = string.Empty;
			foreach (var pageGroup in pageComposites)
			{
				// Passes true when this page group has the same property group key as the one
				// before it. On the first pass the comparison is against string.Empty, so a null
				// key gives false.
				ProcessPageGroup(pageGroup, sb.Value, string.CompareOrdinal(lastProcessedPropertyGroupKey,
					PropertyGroup.GetGroupKey(pageGroup.First())) == 0);
				lastProcessedPropertyGroupKey = PropertyGroup.GetGroupKey(pageGroup.First());
			}
		}

		/// <summary>
		/// Callback for TabsControlBuilder.Items that turns each collected TabInfo into a tab item.
		/// </summary>
		private void AddTabbs(TabsItemBuilder builder)
		{
			foreach (var tab in Tabs)
			{
				TabsControlBuilder.AddTabs(builder, tab.Name, tab.Content, tab.Selected, tab.IsHidden, tab.IsExtender, tab.Class);
			}
		}

		/// <summary>
		/// When GlobalPageKey is set it takes precedence over ForProperties. A property is kept if
		/// its AdditionalValues contains that key, or if its "GlobalPageId" entry equals the key
		/// ordinally. &amp;&amp; binds tighter than ||, and the cast requires that entry to be a
		/// string.
		/// </summary>
		protected override IEnumerable<ModelMetadata> GetModelProperties()
		{
			if (!string.IsNullOrWhiteSpace(GlobalPageKey))
			{
				return base.GetModelProperties().Where(p => p.AdditionalValues.ContainsKey(GlobalPageKey) ||
					p.AdditionalValues.TryGetValue("GlobalPageId", out var pageId) && string.CompareOrdinal((string)pageId, GlobalPageKey) == 0);
			}
			return ForProperties ?? base.GetModelProperties();
		}

		/// <summary>
		/// The propertyGroup argument is not used; the group is always split into pages.
		/// </summary>
		protected override string GetGroupContent(IEnumerable<ViewProperty> group, PropertyGroup propertyGroup)
		{
			var bldr = PooledLargeStringBuilder.GetLazy(1024);
			ProcessPages(group, bldr);
			return PooledLargeStringBuilder.GetStringAndRelease(bldr);
		}

		protected override string GetRestConrentWoGroup(IEnumerable<ModelMetadata> restProperties)
		{
			var bldr = PooledLargeStringBuilder.GetLazy(1024);
			ProcessPages(restProperties, bldr);
			return PooledLargeStringBuilder.GetStringAndRelease(bldr);
		}

		private bool IsViewPropertyInGlobalPage(ViewProperty p)
		{
			return string.CompareOrdinal(PageGroup.GetGlobalPageKey(p), GlobalPageKey) == 0;
		}

		private IEnumerable<ViewProperty> GetPropertiesForGlobalPage(IEnumerable<ViewProperty> viewProperties)
		{
			if (!string.IsNullOrWhiteSpace(GlobalPageKey))
			{
				return viewProperties.Where(IsViewPropertyInGlobalPage);
			}
			return viewProperties;
		}

		/// <summary>
		/// Keeps only properties of the current global page that belong to a property group,
		/// grouped by that group's key.
		/// </summary>
		protected override IEnumerable GetViewPropertiesFrom(IEnumerable<ViewProperty> properties)
		{
			return GetOrderedViewProperties(GetPropertiesForGlobalPage(properties).Where(vp => PropertyGroup.GetGroupKey(vp) != null)
				.GroupBy(PropertyGroup.GetGroupKey));
		}

		/// <summary>
		/// A builder marked as already inside a property group renders the group's pages directly
		/// instead of going through the base group handling.
		/// </summary>
		protected override string ProcessGroupedViewProperties(IGrouping<string, ViewProperty> group)
		{
			if (!IsAlreadyInPropertyGroup)
			{
				return base.ProcessGroupedViewProperties(group);
			}
			var propertyGroup = GetPropertyGroup(group);
			return GetGroupContent(group, propertyGroup);
		}

		protected override bool IsNewComponemt()
		{
			return ForProperties != null || base.IsNewComponemt();
		}

		/// <summary>
		/// Marks a property that is neither IsRequired nor read-only, but that the validator
		/// requires, with "IsRequieredOnlyForLabel". The validator resolved from the container is
		/// written back through ref, so callers can reuse it for later properties. With no
		/// validator nothing is marked. Calling this twice without ClearPropertyLabelReuired makes
		/// Dictionary.Add throw.
		/// </summary>
		protected static void SetPropertyLabelAsReuired(ModelMetadata property, ref IClassValidator validator)
		{
			validator = validator ?? property.GetContainerValidator();
			if (property != null)
			{
				if (validator == null || property.IsRequired || property.IsReadOnly) return;
			}
			if (property == null)
			{
				throw new ArgumentNullException(nameof(property));
			}
			if (property.IsPropertyRequired(validator))
			{
				property.AdditionalValues.Add("IsRequieredOnlyForLabel", null);
			}
		}

		/// <summary>
		/// Removes the label-only required marker. Nothing happens when it is absent.
		/// </summary>
		protected static void ClearPropertyLabelReuired(ModelMetadata property)
		{
			if (property == null)
			{
				throw new ArgumentNullException(nameof(property));
			}
			if (property.AdditionalValues.ContainsKey("IsRequieredOnlyForLabel"))
			{
				property.AdditionalValues.Remove("IsRequieredOnlyForLabel");
			}
		}
	}
}
