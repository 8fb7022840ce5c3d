/*
 * Extension methods on HtmlHelper that render entity cards (forms) as HTML. Each card is built
 * from a paged, responsive-grid or table layout. For entities with extenders, the methods choose
 * between a tabbed extenders card and a plain card for the entity part alone. Most public *For
 * methods wrap a layout builder in an EntityCardBuilder or EntityWithExtendersCardBuilder, call
 * ToHtml and often pass the result through GetCardWithValidationHtml. Tab rendering is passed in
 * as two delegates, one adding a tab and one turning the collected tabs into HTML, with jQuery
 * (TabsItemBuilder) and Telerik (TabStripItemFactory) versions. Many entry points wrap rendering
 * in InitializeViewModel and ClearViewModel, which share a flag and an owner id in
 * PerUsageOperationCache, so only the outermost call in a nested render claims and later releases
 * the initialization.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Reflection;
using System.Runtime.Remoting.Contexts;
using System.Web.Hosting;
using System.Web.Mvc;
using System.Web.Mvc.Html;
using System.Web.WebPages;
using Kendo.Mvc.UI.Fluent;
using MiroLin.BL;
using MiroLin.BL.NhibTune;
using MiroLin.BL.Validation;
using MiroLin.Tools;
using MiroLin.Web.ViewModelConfiguration.ComponentBuilders;
using MiroLin.Web.ViewModelConfiguration.ComponentBuilders.TabControls;
using MiroLin.Web.ViewModelConfiguration.CardGenerationManagement;
using MiroLin.Web.ViewModelConfiguration.CardGenerationManagement.Interfaces;
using MiroLin.Web.ViewModelConfiguration.CardGenerationManagement.TabbedPropertiesLayoutBuilders;
using MiroLin.Web.ViewModelConfiguration.Metadata;
using MiroLin.Web.ViewModels;

namespace MiroLin.Web.ViewModelConfiguration.HtmlExtensions
{
	public static class CardExtensions
	{
		/// <summary>
		/// Default card: the paged layout builds its own properties layout from the helper,
		/// forProperty narrows rendering to one property path of the model, and isDefault is passed
		/// through unchanged.
		/// </summary>
		public static EntityCardBuilder GetEntityCardBuilder(this HtmlHelper helper, bool isForEdit = false, string forProperty = null, bool isDefault = false)
		{		
			return new EntityCardBuilder(new PagedLayoutBuilder(helper, isForEdit, forProperty, isDefault));
		}

		/// <summary>
		/// Tabbed card using the jQuery tab delegates; it does not touch view-model initialization
		/// itself, which EntityTabbedCardFor adds around it.
		/// </summary>
		public static EntityTabbedCardBuilder<TabsItemBuilder> GetEntityTabbedCardBuilder(this HtmlHelper helper, bool isForEdit = false)
		{	
			return new EntityTabbedCardBuilder<TabsItemBuilder>(helper, AddTabbsJQuery, GetTabbsHtmlJQuery, isForEdit);
		}

		public static MvcHtmlString EntityCardFor(this HtmlHelper helper, bool isForEdit = false, string forProperty = null, bool isDefault = false)
		{
			// The id is the hash of the method name, so overloads sharing a name, such as the two
			// EntityTableCardFor methods, get the same id. It only has to match between this
			// InitializeViewModel and the ClearViewModel below. If an outer render with a
			// different method name already holds the flag, TryStartVMInitialization refuses this
			// call, and the differing id keeps ClearViewModel from releasing the outer owner.
			var methodId = MethodBase.GetCurrentMethod().Name.GetHashCode();
			helper.InitializeViewModel(methodId);
			try
			{
				// The finally block releases the initialization even when building or ToHtml
				// throws, so a failed render does not leave the flag set in the cache for later
				// calls.
				return GetEntityCardBuilder(helper, isForEdit, forProperty, isDefault).ToHtml();
			}
			finally
			{
				helper.ClearViewModel(methodId);
			}	
		}


		public static MvcHtmlString EntityTabbedCardFor(this HtmlHelper helper, bool isForEdit = false)
		{
			var methodId = MethodBase.GetCurrentMethod().Name.GetHashCode();
			helper.InitializeViewModel(methodId);
			try
			{
				return GetEntityTabbedCardBuilder(helper, isForEdit).ToHtml();
			}
			finally
			{
				helper.ClearViewModel(methodId);
			}	
		}

		/// <summary>
		/// Overload taking a caller-supplied properties layout, for example a tabbed builder from
		/// GetTabbedPropertiesLayoutBuilderJQuery or GetTabbedPropertiesLayoutBuilderTelerik; the
		/// helper itself is not passed to the paged layout here.
		/// </summary>
		public static EntityCardBuilder GetEntityCardBuilder(this HtmlHelper helper, IPropertiesLayoutBuilder propertiesLayoutBuilder, bool isForEdit = false, string forProperty = null, bool isDefault = false)
		{	
			return new EntityCardBuilder(new PagedLayoutBuilder(propertiesLayoutBuilder, isForEdit, forProperty, isDefault));
		}

		/// <summary>
		/// Unlike the parameterless EntityCardFor, this overload does no
		/// InitializeViewModel/ClearViewModel bracketing and no validation wrapping; the
		/// EntityWith...CardFor methods call it once they have decided there are no extenders to
		/// show and then wrap the result themselves.
		/// </summary>
		public static MvcHtmlString EntityCardFor(this HtmlHelper helper, IPropertiesLayoutBuilder propertiesLayoutBuilder, bool isForEdit = false, string forProperty = null, bool isDefault = false)
		{
			return GetEntityCardBuilder(helper, propertiesLayoutBuilder, isForEdit, forProperty, isDefault).ToHtml();
		}

		/// <summary>
		/// Without a properties layout the grid is a ResponsiveGridLayoutBuilder, while the
		/// overload that takes one uses TableLayoutBuilder. isUdfBatchUpdate reaches only this grid
		/// constructor, and both alignments are applied fluently after construction.
		/// </summary>
		public static EntityCardBuilder GetEntityTableCardBuilder(this HtmlHelper helper, bool isForEdit = false, string forProperty = null, int columnNumber = 1,
			HorizontalAlignment labelAlign = HorizontalAlignment.Left, HorizontalAlignment dataAlign = HorizontalAlignment.Left, bool isUdfBatchUpdate = false)
		{	
			return new EntityCardBuilder(new ResponsiveGridLayoutBuilder(helper, isForEdit, forProperty, columnNumber, isUdfBatchUpdate)
					.SetLableAlignment(labelAlign)
					.SetDataAlignment(dataAlign));
		}

		public static MvcHtmlString EntityTableCardFor(this HtmlHelper helper, bool isForEdit = false, string forProperty = null, int columnNumber = 1,
			HorizontalAlignment labelAlign = HorizontalAlignment.Left, HorizontalAlignment dataAlign = HorizontalAlignment.Left, bool isUdfBatchUpdate = false)
		{
			var methodId = MethodBase.GetCurrentMethod().Name.GetHashCode();
			helper.InitializeViewModel(methodId);
			try
			{
				// This overload wraps the table card in GetCardWithValidationHtml. The overload
				// taking a properties layout returns it unwrapped and leaves wrapping to callers
				// such as EntityWithExtendersTableCardFor.
				return helper.GetCardWithValidationHtml(GetEntityTableCardBuilder(helper, isForEdit, forProperty, columnNumber, labelAlign, dataAlign, isUdfBatchUpdate).ToHtml().ToString());
			}
			finally
			{
				helper.ClearViewModel(methodId);
			}		
		}

		public static EntityCardBuilder GetEntityTableCardBuilder(this HtmlHelper helper, IPropertiesLayoutBuilder propertiesLayoutBuilder, bool isForEdit = false, string forProperty = null, int columnNumber = 1,
			HorizontalAlignment labelAlign = HorizontalAlignment.Left, HorizontalAlignment dataAlign = HorizontalAlignment.Left)
		{
			return new EntityCardBuilder(new TableLayoutBuilder(propertiesLayoutBuilder, isForEdit, forProperty, columnNumber)
				.SetLableAlignment(labelAlign)
				.SetDataAlignment(dataAlign));
		}

		public static MvcHtmlString EntityTableCardFor(this HtmlHelper helper, IPropertiesLayoutBuilder propertiesLayoutBuilder, bool isForEdit = false, string forProperty = null, int columnNumber = 1,
			HorizontalAlignment labelAlign = HorizontalAlignment.Left, HorizontalAlignment dataAlign = HorizontalAlignment.Left)
		{
			var methodId = MethodBase.GetCurrentMethod().Name.GetHashCode();
			helper.InitializeViewModel(methodId);
			try
			{
				return GetEntityTableCardBuilder(helper, propertiesLayoutBuilder, isForEdit, forProperty, columnNumber, labelAlign, dataAlign).ToHtml();
			}
			finally
			{
				helper.ClearViewModel(methodId);
			}	
		}


		/// <summary>
		/// Both branches end in GetCardWithValidationHtml. In edit mode, or when the model holds at
		/// least one non-null extender, the tabbed extenders card is rendered with Telerik tab
		/// delegates. Otherwise only the part of the model under the entity name of the
		/// entity-with-extenders is rendered, in view mode, through a Telerik tabbed properties
		/// layout.
		/// </summary>
		public static MvcHtmlString EntityWithExtendersCardFor(this HtmlHelper helper, string tabTitle, bool isForEdit = false, bool isDefault=true)
		{
            if (helper == null) throw new ArgumentNullException("helper");

			// IsEntityWithExtenders is only evaluated when isForEdit is false; in edit mode the
			// extenders card is chosen even if every extender is null.
			if(isForEdit || IsEntityWithExtenders(helper))
			{
				return helper.GetCardWithValidationHtml(TabbedComplexEntityWithExtendersCardFor<TabStripItemFactory>(helper, tabTitle, AddTabbsTelerik, GetTabbsHtmlTelerik, isForEdit).ToString());
			}
			var propertiesLayoutBuilder = GetTabbedPropertiesLayoutBuilderTelerik(helper);
			return helper.GetCardWithValidationHtml(EntityCardFor(helper, propertiesLayoutBuilder, false, BasePropertyHelper.GetEntityNameOfEntityWithExtenders(), isDefault).ToString());
		}

		/// <summary>
		/// Same decision as EntityWithExtendersCardFor, but the extenders branch lays the card out
		/// as a one-column table with the given alignments; the fallback card stays paged and
		/// ignores the alignments.
		/// </summary>
		public static MvcHtmlString EntityWithTableExtendersCardFor(this HtmlHelper helper, string tabTitle, bool isForEdit = false, bool isDefault = true, HorizontalAlignment labelAlign = HorizontalAlignment.Left, HorizontalAlignment dataAlign = HorizontalAlignment.Left)
		{
            if (helper == null) throw new ArgumentNullException("helper");

			if (isForEdit || IsEntityWithExtenders(helper))
			{
				return helper.GetCardWithValidationHtml(TabbedComplexEntityWithExtendersTableCardFor<TabStripItemFactory>(helper, tabTitle, AddTabbsTelerik, GetTabbsHtmlTelerik, isForEdit, 1, labelAlign, dataAlign).ToString());
			}
			var propertiesLayoutBuilder = GetTabbedPropertiesLayoutBuilderTelerik(helper);
			return helper.GetCardWithValidationHtml(EntityCardFor(helper, propertiesLayoutBuilder, false, BasePropertyHelper.GetEntityNameOfEntityWithExtenders(), isDefault).ToString());
		}

		/// <summary>
		/// Mirror of the previous method: the extenders branch keeps the tabbed card without table
		/// layout, and the fallback is a one-column table card with the given alignments.
		/// </summary>
		public static MvcHtmlString EntityWithExtendersTableCardFor(this HtmlHelper helper, string tabTitle, bool isForEdit = false, HorizontalAlignment labelAlign = HorizontalAlignment.Left, HorizontalAlignment dataAlign = HorizontalAlignment.Left)
		{
            if (helper == null) throw new ArgumentNullException("helper");

			if (isForEdit || IsEntityWithExtenders(helper))
			{
				return helper.GetCardWithValidationHtml(TabbedComplexEntityWithExtendersCardFor<TabStripItemFactory>(helper, tabTitle, AddTabbsTelerik, GetTabbsHtmlTelerik, isForEdit).ToString());
			}
			var propertiesLayoutBuilder = GetTabbedPropertiesLayoutBuilderTelerik(helper);
			return helper.GetCardWithValidationHtml(EntityTableCardFor(helper, propertiesLayoutBuilder, false, BasePropertyHelper.GetEntityNameOfEntityWithExtenders(), 1, labelAlign, dataAlign).ToString());
		}

		/// <summary>
		/// Both branches use one-column table layouts with the given label and data alignments.
		/// </summary>
		public static MvcHtmlString EntityWithTableExtendersTableCardFor(this HtmlHelper helper, string tabTitle, bool isForEdit = false, HorizontalAlignment labelAlign = HorizontalAlignment.Left, HorizontalAlignment dataAlign = HorizontalAlignment.Left)
		{
            if (helper == null) throw new ArgumentNullException("helper");

			if (isForEdit || IsEntityWithExtenders(helper))
			{
				return helper.GetCardWithValidationHtml(TabbedComplexEntityWithExtendersTableCardFor<TabStripItemFactory>(helper, tabTitle, AddTabbsTelerik, GetTabbsHtmlTelerik, isForEdit, 1, labelAlign, dataAlign).ToString());
			}
			var propertiesLayoutBuilder = GetTabbedPropertiesLayoutBuilderTelerik(helper);
			return helper.GetCardWithValidationHtml(EntityTableCardFor(helper, propertiesLayoutBuilder, false, BasePropertyHelper.GetEntityNameOfEntityWithExtenders(), 1, labelAlign, dataAlign).ToString());
		}

        /// <summary>
        /// jQuery counterparts of the four methods above: the decisions and layouts are the same,
        /// but tabs are added and rendered with AddTabbsJQuery and GetTabbsHtmlJQuery, and the
        /// fallback uses GetTabbedPropertiesLayoutBuilderJQuery.
        /// </summary>
        public static MvcHtmlString EntityWithExtendersCardJQueryTabComlexInTabFor(this HtmlHelper helper, string tabTitle, bool isForEdit = false, bool isDefault=true)
        {
            if (helper == null) throw new ArgumentNullException("helper");

            if (isForEdit || IsEntityWithExtenders(helper))
            {
                return helper.GetCardWithValidationHtml(TabbedComplexEntityWithExtendersCardFor<TabsItemBuilder>(helper, tabTitle, AddTabbsJQuery, GetTabbsHtmlJQuery, isForEdit).ToString());
            }
			var propertiesLayoutBuilder = GetTabbedPropertiesLayoutBuilderJQuery(helper);
            return helper.GetCardWithValidationHtml(EntityCardFor(helper, propertiesLayoutBuilder, false, BasePropertyHelper.GetEntityNameOfEntityWithExtenders(), isDefault).ToString());
        }

        public static MvcHtmlString EntityWithTableExtendersCardJQueryTabComlexInTabFor(this HtmlHelper helper, string tabTitle, bool isForEdit = false, bool isDefault = true, HorizontalAlignment labelAlign = HorizontalAlignment.Left, HorizontalAlignment dataAlign = HorizontalAlignment.Left)
		{
            if (helper == null) throw new ArgumentNullException("helper");

			if (isForEdit || IsEntityWithExtenders(helper))
			{
				return helper.GetCardWithValidationHtml(TabbedComplexEntityWithExtendersTableCardFor<TabsItemBuilder>(helper, tabTitle, AddTabbsJQuery, GetTabbsHtmlJQuery, isForEdit, 1, labelAlign, dataAlign).ToString());
			}
			var propertiesLayoutBuilder = GetTabbedPropertiesLayoutBuilderJQuery(helper);
			return helper.GetCardWithValidationHtml(EntityCardFor(helper, propertiesLayoutBuilder, false, BasePropertyHelper.GetEntityNameOfEntityWithExtenders(), isDefault).ToString());
		}

		public static MvcHtmlString EntityWithExtendersTableCardJQueryTabComlexInTabFor(this HtmlHelper helper, string tabTitle, bool isForEdit = false, HorizontalAlignment labelAlign = HorizontalAlignment.Left, HorizontalAlignment dataAlign = HorizontalAlignment.Left)
		{
            if (helper == null) throw new ArgumentNullException("helper");

			if (isForEdit || IsEntityWithExtenders(helper))
			{
				return helper.GetCardWithValidationHtml(TabbedComplexEntityWithExtendersCardFor<TabsItemBuilder>(helper, tabTitle, AddTabbsJQuery, GetTabbsHtmlJQuery, isForEdit).ToString());
			}
			var propertiesLayoutBuilder = GetTabbedPropertiesLayoutBuilderJQuery(helper);
			return helper.GetCardWithValidationHtml(EntityTableCardFor(helper, propertiesLayoutBuilder, false, BasePropertyHelper.GetEntityNameOfEntityWithExtenders(), 1, labelAlign, dataAlign).ToString());
		}

		public static MvcHtmlString EntityWithTableExtendersTableCardJQueryTabComlexInTabFor(this HtmlHelper helper, string tabTitle, bool isForEdit = false, HorizontalAlignment labelAlign = HorizontalAlignment.Left, HorizontalAlignment dataAlign = HorizontalAlignment.Left)
		{
            if (helper == null) throw new ArgumentNullException("helper");
			if (isForEdit || IsEntityWithExtenders(helper))
			{
				return helper.GetCardWithValidationHtml(TabbedComplexEntityWithExtendersTableCardFor<TabsItemBuilder>(helper, tabTitle, AddTabbsJQuery, GetTabbsHtmlJQuery, isForEdit, 1, labelAlign, dataAlign).ToString());
			}
			var propertiesLayoutBuilder = GetTabbedPropertiesLayoutBuilderJQuery(helper);
			return helper.GetCardWithValidationHtml(EntityTableCardFor(helper, propertiesLayoutBuilder, false, BasePropertyHelper.GetEntityNameOfEntityWithExtenders(), 1, labelAlign, dataAlign).ToString());
		}


		/// <summary>
		/// Unlike the ComlexInTab variants, the extenders branch uses EntityWithExtendersCardFor
		/// built on the helper itself rather than a tabbed properties layout, and the fallback is
		/// the parameterless EntityCardFor with isDefault false. This method holds the
		/// initialization for the whole render, so the nested EntityCardFor call is refused by
		/// TryStartVMInitialization, and its ClearViewModel id, coming from a different name, does
		/// not release this one.
		/// </summary>
		public static MvcHtmlString EntityWithExtendersCardJQueryTabFor(this HtmlHelper helper, string tabTitle, bool isForEdit = false)
		{
            if (helper == null) throw new ArgumentNullException("helper");
			var methodId = MethodBase.GetCurrentMethod().Name.GetHashCode();
			helper.InitializeViewModel(methodId);
			try
			{
				return isForEdit || IsEntityWithExtenders(helper) 
					? helper.GetCardWithValidationHtml(EntityWithExtendersCardFor<TabsItemBuilder>(helper, tabTitle, AddTabbsJQuery, GetTabbsHtmlJQuery, isForEdit).ToString())
					: helper.GetCardWithValidationHtml(EntityCardFor(helper, false, BasePropertyHelper.GetEntityNameOfEntityWithExtenders(), false).ToString());
			}
			finally
			{
				helper.ClearViewModel(methodId);
			}	
		}

		/// <summary>
		/// Renders the extenders table card whatever the extenders hold, without wrapping the
		/// render in view-model initialization.
		/// </summary>
		public static MvcHtmlString EntityWithTableExtendersCardJQueryTabFor(this HtmlHelper helper, string tabTitle, bool isForEdit = false, HorizontalAlignment labelAlign = HorizontalAlignment.Left, HorizontalAlignment dataAlign = HorizontalAlignment.Left)
		{
			return helper.GetCardWithValidationHtml(EntityWithExtendersTableCardFor<TabsItemBuilder>(helper, tabTitle, AddTabbsJQuery, GetTabbsHtmlJQuery, isForEdit, 1, labelAlign, dataAlign).ToString());
		}

		/// <summary>
		/// Reversed condition with the same outcome: with no edit and no non-null extender, a
		/// one-column table card for the entity part is rendered; otherwise the extenders card uses
		/// the plain tabbed layout, not a table.
		/// </summary>
		public static MvcHtmlString EntityWithExtendersTableCardJQueryTabFor(this HtmlHelper helper, string tabTitle, bool isForEdit = false, 
			HorizontalAlignment labelAlign = HorizontalAlignment.Left, HorizontalAlignment dataAlign = HorizontalAlignment.Left)
		{
            if (helper == null) throw new ArgumentNullException("helper");
			return !isForEdit && !IsEntityWithExtenders(helper)
				? helper.GetCardWithValidationHtml(EntityTableCardFor(helper, false, BasePropertyHelper.GetEntityNameOfEntityWithExtenders(), 1, labelAlign, dataAlign).ToString())
				: helper.GetCardWithValidationHtml(EntityWithExtendersCardFor<TabsItemBuilder>(helper, tabTitle, AddTabbsJQuery, GetTabbsHtmlJQuery, isForEdit).ToString());
		}

		/// <summary>
		/// Emits two hidden inputs, RedirectUrl and NavigationHistoryUrl, each inside a div with
		/// class hidden. Their values come from the ViewData of WebPageContext.Current.Page rather
		/// than from helper.ViewData. The cast throws when that page is not a WebViewPage, and a
		/// ViewData entry that is not a string throws InvalidCastException.
		/// </summary>
		private static string GetRedirectUrlHtml(this HtmlHelper helper)
		{
			var sb = PooledStringBuilder.Get();

			sb.AppendLine("<div class=\"hidden\">");
			sb.AppendLine(helper.Hidden("RedirectUrl", (string)((WebViewPage)WebPageContext.Current.Page).ViewData["RedirectUrl"]).ToString());
			sb.AppendLine("</div>");

			sb.AppendLine("<div class=\"hidden\">");
			sb.AppendLine(helper.Hidden("NavigationHistoryUrl", (string)((WebViewPage)WebPageContext.Current.Page).ViewData["NavigationHistoryUrl"]).ToString());
			sb.AppendLine("</div>");
			return sb.GetStringAndRelease();

		}


		/// <summary>
		/// Full form body for an entity with table extenders, concatenated in this order:
		/// anti-forgery token, optional validation tags input, redirect fields, then the validated
		/// card. The card is always the extenders table card, isDefault is passed as true, and
		/// extendersAreAlwaysExist is forwarded to its ToHtml.
		/// </summary>
		public static MvcHtmlString EntityWithTableExtendersTableCardJQueryTabFor(this HtmlHelper helper, string tabTitle, bool isForEdit = false, 
			HorizontalAlignment labelAlign = HorizontalAlignment.Left, HorizontalAlignment dataAlign = HorizontalAlignment.Left, bool extendersAreAlwaysExist = false)
		{
            if (helper == null) throw new ArgumentNullException("helper");

			var methodId = MethodBase.GetCurrentMethod().Name.GetHashCode();
			helper.InitializeViewModel(methodId);
			try
			{
				return new MvcHtmlString(helper.AntiForgeryToken().ToHtmlString() + helper.GetValidationTagsHtml()  + helper.GetRedirectUrlHtml()
					+ helper.GetCardWithValidationHtml(EntityWithExtendersTableCardFor<TabsItemBuilder>(helper, tabTitle, AddTabbsJQuery, GetTabbsHtmlJQuery, isForEdit, 1, labelAlign, dataAlign, true, extendersAreAlwaysExist).ToString()));
			}
			finally
			{
				helper.ClearViewModel(methodId);
			}
		}

		/// <summary>
		/// Writes a hidden input with id optional_tags whose value is a JSON-style array of the
		/// optional validation tags for the model's business type, or returns an empty string when
		/// that list is empty.
		/// </summary>
		private static string GetValidationTagsHtml(this HtmlHelper helper)
		{
			// For an entity with extenders, the tags belong to the runtime type of MasterEntity;
			// if the model is not one, or MasterEntity is null, the declared model type from
			// metadata is used.
			var ent = (helper.ViewData.Model as IEntityWithExtenders)?.MasterEntity;
			var type = ent==null ? helper.ViewData.ModelMetadata.ModelType : ent.GetType();
			// View-model types are mapped back to their business model type, so the validation
			// manager lookup is made with the business type.
			if(ViewModelHelper.IsViewModel(type))
			{
				type = ViewModelHelper.GetBusinessModelType(type);
			}
			var tags = EntityValidationManagerHelper.GetEntityValidationManager(type)?.GetOptionalTags();
			// No validation manager, or one returning null tags, falls back to the single tag
			// skipOptionalValidation, so the input is still written; only a manager returning an
			// empty list suppresses it.
			if (tags == null)
			{
				tags = new List<object> { "skipOptionalValidation" };
			}

			if (tags.Count == 0)
			{
				return string.Empty;
			}
			var sb = PooledStringBuilder.Get();

			// Each tag is written in double quotes followed by a comma, and the trailing comma is
			// then trimmed: tags a and b give the value ["a","b"]. The attribute itself is
			// single-quoted, so the inner double quotes do not close it.
			sb.Append("<input class='inactive' type = 'hidden' id = 'optional_tags' value = '").Append("[");
			foreach (var tag in tags)
			{
				sb.Append('"').Append(tag).Append("\",");
			}
			sb.TrimEnd(',').Append("]");
			return sb.Append("' ></input>").GetStringAndRelease();
		}

		/// <summary>
		/// Batch variant: no anti-forgery token and no validation tags, only the redirect fields
		/// followed by the validated batch table card, rendered under this method's own view-model
		/// initialization.
		/// </summary>
		public static MvcHtmlString BatchEntityWithTableExtendersTableCardJQueryTabFor(this HtmlHelper helper, string tabTitle, bool isForEdit = false, 
			HorizontalAlignment labelAlign = HorizontalAlignment.Left, HorizontalAlignment dataAlign = HorizontalAlignment.Left, bool extendersAreAlwaysExist = false)
		{
			if (helper == null) throw new ArgumentNullException("helper");

			var methodId = MethodBase.GetCurrentMethod().Name.GetHashCode();
			helper.InitializeViewModel(methodId);
			try
			{
				return new MvcHtmlString(helper.GetRedirectUrlHtml()
					+ helper.GetCardWithValidationHtml(BatchEntityWithExtendersTableCardFor<TabsItemBuilder>(helper, tabTitle, AddTabbsJQuery, GetTabbsHtmlJQuery, 
						isForEdit, 1, labelAlign, dataAlign, true, extendersAreAlwaysExist).ToString()));
			}
			finally
			{
				helper.ClearViewModel(methodId);
			}
		}

		/// <summary>
		/// One BatchPropertiesLayoutBuilder instance serves both as the card's properties layout
		/// and as the properties source of its table layout, so both work on the same object;
		/// ShowAsTable is called before ToHtml.
		/// </summary>
		internal static MvcHtmlString BatchEntityWithExtendersTableCardFor<TBuilder>(this HtmlHelper helper, string tabTitle, AddTabs<TBuilder> addTabAction,
			GetTabsHtml<TBuilder> getTabsHtml, bool isForEdit = false, int columnNumber = 1,
			HorizontalAlignment labelAlign = HorizontalAlignment.Left, HorizontalAlignment dataAlign = HorizontalAlignment.Left, bool isDefault = true,
			bool extendersAreAlwaysExist = false)
		{
			var batchPropertyBuilder = new BatchPropertiesLayoutBuilder(helper, isForEdit);
			return new ComponentBuilders.EntityWithExtendersCardBuilder<TBuilder>(
				batchPropertyBuilder, addTabAction, getTabsHtml,
				new TableLayoutBuilder(batchPropertyBuilder, isForEdit, null, columnNumber)
					.SetLableAlignment(labelAlign)
					.SetDataAlignment(dataAlign)
				).ShowAsTable().ToHtml(tabTitle, isDefault, extendersAreAlwaysExist);

		}

		/// <summary>
		/// Renders an empty div placeholder. The id is the name with dots replaced by underscores,
		/// name keeps the dots, and each attribute is appended as key="value" followed by a space.
		/// For name Order.Customer and new { data_role = "lookup" } the result is &lt;div
		/// id=Order_Customer name=Order.Customer data-role="lookup" &gt;&lt;/div&gt;, since
		/// AnonymousObjectToHtmlAttributes turns underscores into hyphens.
		/// </summary>
		public static MvcHtmlString SingleSelectLookupFor(this HtmlHelper helper, string name, object htmlAttributes)
		{
            if (helper == null) throw new ArgumentNullException("helper");
            if (name == null) throw new ArgumentNullException("name");

			// A null htmlAttributes object gives an empty dictionary, so no extra attributes are
			// written.
			var routeValueDictionary = HtmlHelper.AnonymousObjectToHtmlAttributes(htmlAttributes);
			var legoBox = "";
			foreach (var key in routeValueDictionary.Keys)
			{
				legoBox = string.Format("{0}{1}=\"{2}\" ", legoBox, key, routeValueDictionary[key]);
			}
			return new MvcHtmlString("<div id=" + name.Replace('.', '_') + " name=" + name + " " + legoBox + "></div>");
		}

		/// <summary>
		/// Same placeholder scheme as SingleSelectLookupFor, plus the InnerHtml of every root node
		/// joined inside a hidden ul and a hidden input with id selectedTreeNodes. An empty
		/// rootNodes sequence gives an empty ul.
		/// </summary>
		public static MvcHtmlString TreeViewFor(this HtmlHelper helper, string name, IEnumerable<ITreeViewNode> rootNodes, object htmlAttributes)
		{
            if (helper == null) throw new ArgumentNullException("helper");
            if (name == null) throw new ArgumentNullException("name");
            if (rootNodes == null) throw new ArgumentNullException("rootNodes");

			var routeValueDictionary = HtmlHelper.AnonymousObjectToHtmlAttributes(htmlAttributes);
			var legoBox = "";
			foreach (var key in routeValueDictionary.Keys)
			{
				legoBox = string.Format("{0}{1}=\"{2}\" ", legoBox, key, routeValueDictionary[key]);
			}
			var nodes = PooledStringBuilder.Get();

			foreach (var rootNode in rootNodes)
			{
				nodes.Append(rootNode.InnerHtml);
			}
			return new MvcHtmlString("<div id=" + name.Replace('.', '_') + " name=" + name + " " + legoBox + "><ul style=\"display:none\">" + nodes.GetStringAndRelease() + "</ul><input id=selectedTreeNodes type=\"hidden\"/></div>");
		}

		/// <summary>
		/// The three HiddenCustom overloads differ only in what they hand to HiddenCustomBuilder:
		/// the property name alone, an explicit model, or explicit metadata.
		/// </summary>
		public static MvcHtmlString HiddenCustom(this HtmlHelper helper, string propertyName)
		{
			return new HiddenCustomBuilder(helper, propertyName).ToHtml();
		}

		public static MvcHtmlString HiddenCustom(this HtmlHelper helper, string propertyName, object model)
		{
			return new HiddenCustomBuilder(helper, propertyName, model).ToHtml();
		}

		public static MvcHtmlString HiddenCustom(this HtmlHelper helper, ModelMetadata metadata, string propertyName)
		{
			return new HiddenCustomBuilder(helper, metadata, propertyName).ToHtml();
		}


		/// <summary>
		/// Extenders card built directly from the helper with its default layout; isDefault goes to
		/// ToHtml.
		/// </summary>
		internal static MvcHtmlString EntityWithExtendersCardFor<TBuilder>(this HtmlHelper helper, string tabTitle, AddTabs<TBuilder> addTabAction, GetTabsHtml<TBuilder> getTabsHtml, bool isForEdit = false, bool isDefault = true)
		{
			return new EntityWithExtendersCardBuilder<TBuilder>(helper, addTabAction, getTabsHtml, isForEdit).ToHtml(tabTitle, isDefault);
		}

		/// <summary>
		/// Table variant: a TableLayoutBuilder over the helper with null forProperty, the given
		/// column count and alignments is passed as the card's layout, ShowAsTable is called, and
		/// extendersAreAlwaysExist is forwarded to ToHtml.
		/// </summary>
		internal static MvcHtmlString EntityWithExtendersTableCardFor<TBuilder>(this HtmlHelper helper, string tabTitle, AddTabs<TBuilder> addTabAction, GetTabsHtml<TBuilder> getTabsHtml, bool isForEdit = false, int columnNumber = 1,
			HorizontalAlignment labelAlign = HorizontalAlignment.Left, HorizontalAlignment dataAlign = HorizontalAlignment.Left, bool isDefault = true, bool extendersAreAlwaysExist = false)
		{
			return new EntityWithExtendersCardBuilder<TBuilder>(helper, addTabAction, getTabsHtml, isForEdit,
				new TableLayoutBuilder(helper, isForEdit, null, columnNumber).SetLableAlignment(labelAlign).SetDataAlignment(dataAlign)).ShowAsTable().ToHtml(tabTitle, isDefault, extendersAreAlwaysExist);
		}

		/// <summary>
		/// The ComplexEntity variants give the card a tabbed properties layout and call ToHtml with
		/// isDefault false; here the properties layout comes from
		/// GetTabbedPropertiesLayoutBuilderJQuery.
		/// </summary>
		internal static MvcHtmlString TabbedComplexEntityWithExtendersCardFor<TBuilder>(this HtmlHelper helper, string tabTitle, AddTabs<TBuilder> addTabAction, GetTabsHtml<TBuilder> getTabsHtml,
			bool isForEdit = false)
		{
			return new ComponentBuilders.EntityWithExtendersCardBuilder<TBuilder>(GetTabbedPropertiesLayoutBuilderJQuery(helper, isForEdit), addTabAction, getTabsHtml).ToHtml(tabTitle, false);
		}

		internal static MvcHtmlString TabbedComplexEntityWithExtendersTableCardFor<TBuilder>(this HtmlHelper helper, string tabTitle, AddTabs<TBuilder> addTabAction, GetTabsHtml<TBuilder> getTabsHtml,
			bool isForEdit = false, int columnNumber = 1, HorizontalAlignment labelAlign = HorizontalAlignment.Left, HorizontalAlignment dataAlign = HorizontalAlignment.Left)
		{
			// Here the properties layout comes from GetTabbedPropertiesLayoutBuilderTelerik. The
			// alignments are set both on the table layout and on the card builder after
			// ShowAsTable.
			return new ComponentBuilders.EntityWithExtendersCardBuilder<TBuilder>(GetTabbedPropertiesLayoutBuilderTelerik(helper, isForEdit), addTabAction, getTabsHtml,
				new TableLayoutBuilder(helper, isForEdit, null, columnNumber).SetLableAlignment(labelAlign).SetDataAlignment(dataAlign)).ShowAsTable().SetLableAlignment(labelAlign)
					.SetDataAlignment(dataAlign).ToHtml(tabTitle, false);
		}

		internal static MvcHtmlString TabbedComplexEntityWithExtendersTableCardFor<TBuilder>(this HtmlHelper helper, string tabTitle, IPropertiesLayoutBuilder propertiesLayoutBuilder, AddTabs<TBuilder> addTabAction, GetTabsHtml<TBuilder> getTabsHtml,
			bool isForEdit = false, int columnNumber = 1)
		{
			// Overload with a caller-supplied properties layout; the table layout keeps its
			// default alignments and ShowAsTable is not called.
			return new ComponentBuilders.EntityWithExtendersCardBuilder<TBuilder>(propertiesLayoutBuilder, addTabAction, getTabsHtml, new TableLayoutBuilder(helper, isForEdit, null, columnNumber)).ToHtml(tabTitle, false);
		}

		/// <summary>
		/// Each factory pairs a TabbedPropertiesLayoutBuilder with the add and render delegates
		/// that match its tab-item type.
		/// </summary>
		public static TabbedPropertiesLayoutBuilder<TabsItemBuilder> GetTabbedPropertiesLayoutBuilderJQuery(this HtmlHelper helper, bool isForEdit = false)
		{
			return new TabbedPropertiesLayoutBuilder<TabsItemBuilder>(helper, AddTabbsJQuery, GetTabbsHtmlJQuery, isForEdit);
		}

		public static TabbedPropertiesLayoutBuilder<TabStripItemFactory> GetTabbedPropertiesLayoutBuilderTelerik(this HtmlHelper helper, bool isForEdit = false)
		{
			return new TabbedPropertiesLayoutBuilder<TabStripItemFactory>(helper, AddTabbsTelerik, GetTabbsHtmlTelerik, isForEdit);
		}

		/// <summary>
		/// Has the AddTabs&lt;TabsItemBuilder&gt; shape; every flag and the CSS class pass straight
		/// to the jQuery tab item.
		/// </summary>
		public static void AddTabbsJQuery(TabsItemBuilder builder, string name, Func<object, object> content, bool selected, bool isHidden, bool isExtender, string @class)
		{
			if (builder == null) throw new ArgumentNullException("builder");
			builder.Add(name, content, selected, isHidden, isExtender, @class);
		}

		/// <summary>
		/// Items receives the action that adds the tabs, and the first tab is selected on render.
		/// </summary>
		public static MvcHtmlString GetTabbsHtmlJQuery(this HtmlHelper helper, Action<TabsItemBuilder> addTabbsAction)
		{
			return new TabsControlBuilder(helper).SelectedIndex(0).Items(addTabbsAction).ToHtml();
		}

		public static void AddTabbsTelerik(TabStripItemFactory builder, string name, Func<object, object> content, bool selected, bool isHidden=false, bool isExtender=false, string @class=null)
		{
			if(builder == null) throw new ArgumentNullException("builder");

			builder.Add().Text(name).Content(content).Selected(selected).Visible(!isHidden);
		}

		/// <summary>
		/// Like the jQuery version, the Telerik tab strip renders with the first tab selected.
		/// </summary>
		public static MvcHtmlString GetTabbsHtmlTelerik(this HtmlHelper helper, Action<TabStripItemFactory> addTabbsAction)
		{
			return
				new MvcHtmlString(new TelericTabStripBuilder(helper, addTabbsAction).Telerik().SelectedIndex(0).ToHtmlString());
		}

		/// <summary>
		/// Returns the object that owns a property path. For a model without non-null extenders the
		/// whole model is returned, and propName may then be null. Otherwise a path starting with
		/// the entity name plus a dot maps to that entity property, and any other path is cut to
		/// its first two segments: X.Y.Z gives X.Y, and a single segment X stays X. If
		/// GetPropertyMetadata returns null, or its model is null, the whole model is returned.
		/// </summary>
		public static object GetRootEntityForProperty(this HtmlHelper helper, string propName)
		{
            if (helper == null) throw new ArgumentNullException("helper");

			var root = helper.ViewData.Model;

			if (!IsEntityWithExtenders(helper)) return root;

            if(propName == null) throw new ArgumentNullException("propName");

			var entName = propName.StartsWith(BasePropertyHelper.GetEntityNameOfEntityWithExtenders() + ".", StringComparison.InvariantCulture)?
						BasePropertyHelper.GetEntityNameOfEntityWithExtenders()
						: String.Join(".", propName.Split('.').Take(2));

			return helper.ViewData.ModelMetadata.GetPropertyMetadata(entName)?.Model ?? root;
		}

		/// <summary>
		/// True only when the model is non-null, its type counts as an entity with extenders, its
		/// metadata has a property whose name matches GetExtendersNameOfEntityWithExtenders
		/// (ordinal, case-sensitive comparison) and whose value is an IDictionary, and at least one
		/// value in that dictionary is non-null. An empty dictionary, or one holding only nulls,
		/// gives false.
		/// </summary>
		private static bool IsEntityWithExtenders(this HtmlHelper helper)
		{
            if (helper.ViewData.Model == null || !helper.ViewData.Model.GetType().IsEntityWithExtenders()) return false;

			var extendersName = BasePropertyHelper.GetExtendersNameOfEntityWithExtenders();

			var extenders = (helper.ViewData.ModelMetadata.Properties.FirstOrDefault(p => String.CompareOrdinal(p.PropertyName, extendersName) == 0 && p.Model is IDictionary)?.Model) as IDictionary;
			if(extenders == null) return false;
			return extenders.Values.OfType<object>().Any(ext => ext != null);
		}

		/// <summary>
		/// Clones the given layout with a new isForEdit and forProperty, keeping the type of its
		/// properties layout, and renders it. The arguments come in the order forProperty, then
		/// isForEdit, the reverse of the public overloads. A null layoutBuilder returns null
		/// instead of throwing.
		/// </summary>
		internal static MvcHtmlString EntityCardFor(this HtmlHelper helper, ILayoutBuilder layoutBuilder, string forProperty = null, bool isForEdit = false)
		{
			var newLayouBuilder = layoutBuilder?.Clone(layoutBuilder.PropertiesLayoutBuilder.GetType(), isForEdit, forProperty);

			return newLayouBuilder == null ? null : new EntityCardBuilder(newLayouBuilder).ToHtml();
		}

        #region Init view model

        /// <summary>
        /// Flag and owner id live in PerUsageOperationCache under fixed keys and read as false and
        /// 0 when unset; only TryStartVMInitialization and TryEntVMInitialization read and write
        /// them.
        /// </summary>
        private static bool IsViewModelInitializating
        {
            get { return (bool)PerUsageOperationCache.GetValue("CardExtensions.IsViewModelInitializating", false); }
            set { PerUsageOperationCache.SetValue("CardExtensions.IsViewModelInitializating", value); }
        }

        private static int ViewModelInitializatingId
        {
            get { return (int)PerUsageOperationCache.GetValue("CardExtensions.ViewModelInitializatingId", 0); }
            set { PerUsageOperationCache.SetValue("CardExtensions.ViewModelInitializatingId", value); }
        }

        /// <summary>
        /// Claims initialization for the given id unless a call already holds it; a refused claim
        /// returns false and leaves the stored id unchanged.
        /// </summary>
        private static bool TryStartVMInitialization(int viewModelInitializatingId)
        {
            if (IsViewModelInitializating) return false;
            IsViewModelInitializating = true;
            ViewModelInitializatingId = viewModelInitializatingId;
            return true;
        }

        /// <summary>
        /// Releases only when the id matches the stored owner; any other id gets false and the flag
        /// stays set. Resetting the id to 0 restores the cache default.
        /// </summary>
        private static bool TryEntVMInitialization(int viewModelInitializatingId)
        {
            if (ViewModelInitializatingId != viewModelInitializatingId) return false;
            IsViewModelInitializating = false;
            ViewModelInitializatingId = 0;
            return true;
        }

        /// <summary>
        /// Reads the configuration id from the ViewData key ViewMmodelId. A missing key, a value
        /// that is not a string, or no configuration for that id gives false; id can then be
        /// non-null while vmc is null.
        /// </summary>
        private static bool TryGetViewModelConfiguration(this HtmlHelper helper, out string id, out ComplexTypeViewModelConfiguration vmc)
        {
            id = null;
            vmc = null;
            object idAsObject;
            if (!helper.ViewData.TryGetValue("ViewMmodelId", out idAsObject)) return false;
            id = idAsObject as string;
            if (id == null) return false;
            vmc = ViewModelFactory.GetCurrentViewModelConfiguration(id);
            if (vmc == null) return false;
            return true;
        }

        /// <summary>
        /// Only the call that wins TryStartVMInitialization does the work: it sets the type
        /// description provider of the current view-model configuration, unless ViewModelFactory
        /// reports a main configuration already set for its model type. Without a configuration in
        /// ViewData nothing is set, but the flag stays claimed until the matching ClearViewModel.
        /// </summary>
        public static void InitializeViewModel(this HtmlHelper helper, int viewModelInitializatingId)
        {
            if (helper == null) throw new ArgumentNullException("helper");

            if (!TryStartVMInitialization(viewModelInitializatingId)) return;
            ComplexTypeViewModelConfiguration vmc;
            string id;
            if (helper.TryGetViewModelConfiguration(out id, out vmc) && !ViewModelFactory.GetIsMainVmcSet(vmc.ModelType))
            {
                vmc.SetTypeDecriptionsProvider();
            }
        }

        /// <summary>
        /// The result is ignored, so a ClearViewModel call from a non-owner does nothing.
        /// </summary>
        public static void ClearViewModel(this HtmlHelper helper, int viewModelInitializatingId)
        {
            TryEntVMInitialization(viewModelInitializatingId);
        }

        #endregion
    }
}
