/*
 * Turns server-side texts, enum values, settings and links into inline script that assigns
 * JavaScript globals such as window.locale, window.gridConfig, window.elementId, window.classes,
 * window.consts and window.types. Each public HtmlHelper method hands a private writer to a
 * GetScriptHtml overload. That overload rents a pooled StringBuilder, wraps the writer's output in
 * script tags and returns it as an HtmlString. The writers build their text from the StringBuilder
 * extensions here. Property writers emit one name/value pair, while the object and array writers
 * emit brackets around a callback that writes into the same captured builder. Nothing is cached,
 * so every call reads the strings, formats and settings again.
 */
using MiroLin.BL;
using MiroLin.BL.Localization;
using MiroLin.BL.Serialization;
using MiroLin.Tech.BL;
using MiroLin.Tech.BL.EntityProjectionSettings;
using MiroLin.Tech.BL.Localization;
using MiroLin.Tech.BL.Settings;
using MiroLin.Tools;
using MiroLin.Web.Controllers.Tools;
using MiroLin.Web.ViewModelConfiguration.ComponentBuilders;
using static MiroLin.Web.ViewModelConfiguration.ComponentBuilders.Html;
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Text;
using System.Web;
using System.Web.Mvc;

namespace MiroLin.Web.Extenders
{
	/// <summary>
	/// Helpers that build the inline script blocks a page uses to receive localized texts, formats,
	/// links and grid settings. The property writers return the same builder, so calls can be
	/// chained. Commas between properties are written by the callers.
	/// </summary>
	public static class JsHelper
	{
		/// <summary>
		/// AddGridConstants sends this value to the client unchanged as gridConfig.filterRowPrefix.
		/// It passes through the string overload of AddJsProperty, so it reaches the script quoted,
		/// and any code that compares against it must use exactly this text.
		/// </summary>
		public const string FilterRowPrefix = "E7871885185E4017A7B905B5D836EE41";

		/// <summary>
		/// Each GetScriptHtml overload wraps the output of addVariables in one script element and
		/// returns it as HtmlString. The result is not HTML-encoded again by the view engine, so
		/// whatever addVariables writes goes into the page as is. The builder comes from a pool and
		/// goes back to it in GetStringAndRelease. If addVariables throws, that call is never
		/// reached.
		/// </summary>
		private static HtmlString GetScriptHtml(Action<StringBuilder,IReadOnlyDictionary<string,string>,string> addVariables, IReadOnlyDictionary<string, string> strings, string groupName)
		{
			// The large-builder pool is used for the big locale and grid blocks. The 512-character
			// pool further down serves the smaller per-area blocks.
			var sb = PooledLargeStringBuilder.Get(1024);
			// AppendLine puts the opening tag on its own line, so the writer's first statement
			// starts on a fresh line inside the element.
			sb.AppendLine("<script type=\"text/javascript\">");
			// The writer gets the rented builder, plus strings and groupName exactly as
			// GetCustomLocalizationStrings passed them. It must append to this builder, because
			// nothing else is read back into the result.
			addVariables(sb, strings, groupName);
			sb.AppendLine("</script>");
			// GetStringAndRelease yields the text and hands the builder back to the pool in one
			// step, so sb must not be touched after this line.
			return new HtmlString(PooledLargeStringBuilder.GetStringAndRelease(sb));
		}

		/// <summary>
		/// Overload for writers that need only the builder. GetConstants, GetLocalizationStrings,
		/// GetLocalizationDashboardStrings and GetGridConstants all come through here, and like the
		/// dictionary overload it rents from the large pool with a starting size of 1024.
		/// </summary>
		private static HtmlString GetScriptHtml(Action<StringBuilder> addVariables)
		{
			var sb = PooledLargeStringBuilder.Get(1024);
			sb.AppendLine("<script type=\"text/javascript\">");
			addVariables(sb);
			sb.AppendLine("</script>");
			return new HtmlString(PooledLargeStringBuilder.GetStringAndRelease(sb));
		}

		/// <summary>
		/// GetConstants uses this overload when the caller supplies its own writer. area is passed
		/// on unchanged, and a null area is allowed here because only the writer reads it.
		/// </summary>
		private static HtmlString GetScriptHtml(Action<StringBuilder, string> addVariables, string area)
		{
			// Each overload releases through the same pool class it rented from, so a change to
			// the Get call should be matched in the GetStringAndRelease call below it.
			var sb = PooledStringBuilder.Get(512);
			sb.AppendLine("<script type=\"text/javascript\">");
			addVariables(sb, area);
			sb.AppendLine("</script>");
			return new HtmlString(PooledStringBuilder.GetStringAndRelease(sb));
		}

		/// <summary>
		/// GetAction uses this overload. area and id reach the writer exactly as given, and
		/// GetAction passes null for id.
		/// </summary>
		private static HtmlString GetScriptHtml(Action<StringBuilder, string, object> addVariables, string area, object id)
		{
			var sb = PooledStringBuilder.Get(512);
			sb.AppendLine("<script type=\"text/javascript\">");
			addVariables(sb, area, id);
			sb.AppendLine("</script>");
			return new HtmlString(PooledStringBuilder.GetStringAndRelease(sb));
		}

		/// <summary>
		/// Picks the JSON form of one property. Int and decimal values are written through
		/// string.Format with no quotes, so they reach the script as bare numbers. Every other type
		/// goes through JSON.ToString, which quotes strings and encodes the rest. For example,
		/// ("count", 5, typeof(int)) gives "count":5, while ("name", "a", typeof(string)) gives
		/// "name":"a".
		/// </summary>
		private static string GetJsObjectProperty(string name, object value, Type type)
		{
			// The type argument decides the format, not the runtime type of value. A string such
			// as "3" passed with typeof(int) is emitted unquoted as 3. The callers below rely on
			// this to turn pre-formatted invariant text into numbers.
			if (type == typeof(int) || type == typeof(decimal))
				return string.Format("\"{0}\":{1}", name, value);

			// Strings and every type other than int or decimal end up here, bool included, so the
			// runtime value rather than the type argument decides the text. A bool passed as its
			// invariant text, as showAsUTC is, reaches JSON.ToString as a string, not as a bool.
			return "\"" + name + "\":" + JSON.ToString(value);
		}

		/// <summary>
		/// Nearly every localized text in this class goes through this overload. The type is fixed
		/// to string, so the value always takes the JSON.ToString path and never the bare-number
		/// path, even when the text looks like a number.
		/// </summary>
		public static StringBuilder AddJsProperty(this StringBuilder sb, string name, string value)
		{
			// An extension method can be called on a null receiver, so the builder is checked
			// explicitly. Most writers below repeat this check, and it throws before any text is
			// appended.
			if (sb == null)
				throw new ArgumentNullException("sb");

			sb.Append(GetJsObjectProperty(name, value, typeof(string)));

			// Returning the same builder lets calls chain in the form
			// AddJsProperty(...).Append(',') that the locale and grid writers use throughout.
			return sb;
		}

		/// <summary>
		/// The type argument alone picks quoted or bare output, so a caller passing typeof(int)
		/// must supply a number or numeric text. filterTypes passes FilterType values through
		/// ToStringEnumVal this way and gets bare numbers. Text that is not a number would also be
		/// written unquoted, exactly as given.
		/// </summary>
		public static StringBuilder AddJsProperty(this StringBuilder sb, string name, object value, Type type)
		{
			if (sb == null)
				throw new ArgumentNullException("sb");

			sb.Append(GetJsObjectProperty(name, value, type));

			return sb;
		}

		/// <summary>
		/// Formats value with ToStringInvariant before handing it on. A culture that uses other
		/// digit or sign characters therefore cannot change the number written into the script.
		/// </summary>
		public static StringBuilder AddJsProperty(this StringBuilder sb, string name, int value, Type type)
		{
			// C# overload resolution sends int arguments here rather than to the object overload,
			// as with the aggregate and seria entries of AddGridConstants. For
			// (int)AggregateFunction.Max with typeof(int), the numeric value is formatted
			// invariantly and written bare. Passing typeof(string) with the same int would quote
			// that same text instead.
			if (sb == null)
				throw new ArgumentNullException("sb");

			sb.Append(GetJsObjectProperty(name, value.ToStringInvariant(), type));

			return sb;
		}

		/// <summary>
		/// Appends value as raw script text with no quoting or encoding. The caller must pass text
		/// that is already valid in that position, such as a literal, an array or an object
		/// expression.
		/// </summary>
		private static string GetJsObjectPropertyObj(string name, string value)
		{
			// Neither name nor value is escaped, so name must not contain a double quote, and
			// value is copied into the script character for character.
			return "\"" + name + "\":" + value;
		}

		/// <summary>
		/// Public entry point for raw values. It returns the same builder, so it chains like
		/// AddJsProperty.
		/// </summary>
		public static StringBuilder AddJsPropertyObj(this StringBuilder sb, string name, string value)
		{
			if (sb == null)
				throw new ArgumentNullException("sb");

			sb.Append(GetJsObjectPropertyObj(name, value));

			return sb;
		}

		/// <summary>
		/// Writes "objectName" : { ... }. addProperties writes the properties into the same
		/// builder, and the caller adds any comma that follows.
		/// </summary>
		public static StringBuilder AddJsObject(this StringBuilder sb, string objectName, Action addProperties)
		{
			if (sb == null)
				throw new ArgumentNullException("sb");

			// Both checks run before the name is written, so a rejected call leaves the builder
			// untouched.
			if (addProperties == null)
				throw new ArgumentNullException("addProperties");

			// The key is quoted with a space on each side of the colon. objectName itself is not
			// escaped.
			sb.Append('"').Append(objectName).Append("\" : {");

			// addProperties takes no builder argument, so it must close over this same sb, and
			// text written to any other builder would not appear between these braces. AddJsObject
			// calls nested inside it open and close their own braces in order, which is how
			// fieldTypesTooltip ends up inside struct.
			addProperties();

			// The closing brace follows whatever the callback wrote last. A callback that ends
			// with a comma, as kendoUpload's does, leaves that comma just before the brace.
			sb.Append('}');

			return sb;
		}

		public static StringBuilder AddJsArray(this StringBuilder sb, string objectName, Action addProperties)
		{
			// Same contract as AddJsObject, with brackets. The callback writes both the elements
			// and the commas between them into the captured builder.
			if (sb == null)
				throw new ArgumentNullException("sb");

			if (addProperties == null)
				throw new ArgumentNullException("addProperties");

			// The quoted name and the spaced colon match AddJsObject, so objects and arrays can
			// sit side by side as members of one literal.
			sb.Append('"').Append(objectName).Append("\" : [");

			addProperties();

			sb.Append(']');

			return sb;
		}

		/// <summary>
		/// Unnamed variant for values inside an array, such as the value/text items that
		/// AddGridConstants writes into pivotAggregateFunctions and the other lists.
		/// </summary>
		public static StringBuilder AddJsObjectPlain(this StringBuilder sb, Action addProperties)
		{
			if (sb == null)
				throw new ArgumentNullException("sb");

			if (addProperties == null)
				throw new ArgumentNullException("addProperties");

			sb.Append('{');

			addProperties();

			sb.Append('}');

			return sb;
		}

		/// <summary>
		/// Unnamed array. sameTypesOperators uses it for its three inner operator groups and writes
		/// a comma between consecutive inner arrays itself, which gives an array of arrays.
		/// </summary>
		public static StringBuilder AddJsArrayPlain(this StringBuilder sb, Action addProperties)
		{
			if (sb == null)
				throw new ArgumentNullException("sb");

			if (addProperties == null)
				throw new ArgumentNullException("addProperties");

			sb.Append('[');

			addProperties();

			sb.Append(']');

			return sb;
		}

		/// <summary>
		/// Writes objectName : [ { ... }, ... ] with one object per localized caption of enumType.
		/// objectFormat writes the properties between the braces. The name is not quoted, unlike
		/// AddJsObject and AddJsArray.
		/// </summary>
		public static StringBuilder AddEnumArrayValues(this StringBuilder sb, string objectName, Type enumType, Action<KeyValuePair<string, string>> objectFormat)
		{
			// Each argument is checked before anything is appended, so a null enum type or
			// callback leaves the builder unchanged. objectName is not checked, and a null name
			// appends nothing before the colon.
			if (sb == null)
				throw new ArgumentNullException("sb");

			if (enumType == null)
				throw new ArgumentNullException("enumType");

			if (objectFormat == null)
				throw new ArgumentNullException("objectFormat");

			sb.Append(objectName).Append(" : [");

			// Captions are read at call time. The callers in AddGridConstants write each Key with
			// typeof(int), so they rely on the keys being numeric text, and they write each Value
			// as a quoted caption.
			var captions = LocalizationHelper.GetEnumCaptions(enumType);
			foreach (var caption in captions)
			{
				sb.Append("{ ");
				// objectFormat receives only the key/value pair. It writes through the builder it
				// captured, between the braces written around it.
				objectFormat(caption);
				// Every element, including the last, is followed by a comma, so the result keeps a
				// trailing comma before the closing bracket.
				sb.Append(" },");
			}

			// With no captions the loop writes nothing, and the result is an empty pair of
			// brackets after the name.
			sb.Append(']');

			return sb;
		}

		/// <summary>
		/// Writes "objectName": { member: value, ... } with one entry per member of T, in the order
		/// FastEnum returns them. Each key is the member name with its first letter lowered. With
		/// useEnumNames the value is the quoted enum string; otherwise it is the numeric value,
		/// left unquoted by the typeof(int) path.
		/// </summary>
		public static StringBuilder AddEnumJsObject<T>(this StringBuilder sb, string objectName, bool useEnumNames = false) where T : struct, Enum
		{
			if (sb == null)
				throw new ArgumentNullException("sb");

			// Unlike AddJsObject and AddJsArray, no space comes before the colon here.
			sb.Append('"').Append(objectName).Append("\": {");

			// For example, a member named GreaterThan yields the key greaterThan. Its value is the
			// ToStringEnum text when useEnumNames is set, and otherwise the ToStringEnumVal text
			// written bare.
			foreach (var em in FastEnumUtility.FastEnum.GetMembers<T>())
			{
				// AddGridConstants calls this with useEnumNames set for FilterOperator.
				// window.gridConfig.operators therefore maps keys to the same ToStringEnum strings
				// that appear in the operator arrays written after it.
				if (useEnumNames)
				{
					sb
						.AddJsProperty(em.Name.LowerFirst(), em.Value.ToStringEnum())
						.Append(',');
				}
				else
				{
					// ToStringEnumVal returns text. The typeof(int) argument is what makes
					// GetJsObjectProperty write it without quotes.
					sb
						.AddJsProperty(em.Name.LowerFirst(), em.Value.ToStringEnumVal(), typeof(int))
						.Append(',');
				}
			}

			// Each member adds a trailing comma. Trimming it here keeps the object valid even for
			// the last member. With an enum that has no members, nothing is trimmed and {} is
			// written.
			sb.TrimEnd(',');

			// The brace is appended after TrimEnd, so trimming can only remove commas left by the
			// members and never touches the opening brace.
			sb.Append('}');

			return sb;
		}

		/// <summary>
		/// Written by GetLocalizationDashboardStrings as a script element of its own. addLink and
		/// entity are placed directly between double quotes instead of going through AddJsProperty,
		/// so their text is not encoded, and a space follows each text inside the quotes. Every
		/// dashboard entry except refreshInterval is followed by a comma.
		/// </summary>
		private static void AddLocalizationDashboardStrings(StringBuilder sb)
		{
			// Extends window.locale rather than replacing it. The dashboard block may therefore
			// come after the main locale block, and window.locale.dashboard is written as a
			// separate member.
			sb.AppendLine("window.locale = window.locale || {};")
				.Append("window.locale.addLink = \"").Append(SR.AddLink).AppendLine(" \";")
				.Append("window.locale.entity = \"").Append(MiroLin.BL.SR.Entity).AppendLine(" \";")
				.AppendLine("window.locale.dashboard = {")

				.AddJsProperty("configurePortlet", SR.ConfigurePortlet).Append(',')
				.AddJsProperty("refreshPortlet", SR.RefreshPortlet).Append(',')
				.AddJsProperty("collapsePortlet", SR.CollapsePortlet).Append(',')
				.AddJsProperty("expandPortlet", SR.ExpandPortlet).Append(',')
				.AddJsProperty("switchDashboard", SR.SwitchDashboard).Append(',')
				.AddJsProperty("emptyDashboardColumnText", SR.EmptyDashboardColumnText).Append(',')
				.AddJsProperty("noEmptyColumns", SR.NoEmptyColumns).Append(',')
				.AddJsProperty("deletePortlet", SR.DeletePortlet).Append(',')
				.AddJsProperty("viewGridDetails", SR.ViewGridDetails).Append(',')
				.AddJsProperty("portletSettings", SR.PortletSettings).Append(',')
				.AddJsProperty("portlet", SR.Portlet).Append(',')
				.AddJsProperty("selectGridForPortlet", SR.SelectGridForPortlet).Append(',')
				.AddJsProperty("gridPortlet", SR.GridPortlet).Append(',')
				.AddJsProperty("chartPortlet", SR.ChartPortlet).Append(',')
				.AddJsProperty("gridPortletHere", SR.GridPortletHere).Append(',')
				.AddJsProperty("chartPortletHere", SR.ChartPortletHere).Append(',')
				.AddJsProperty("linksPortletHere", SR.LinksPortletHere).Append(',')
				.AddJsProperty("editName", SR.EditName).Append(',')
				.AddJsProperty("portletNotConfigured", SR.PortletNotConfigured).Append(',')
				.AddJsProperty("cancel", SR.Cancel).Append(',')
				.AddJsProperty("editLinksPortletDialogCaption", SR.EditLinksPortletDialogCaption).Append(',')
				.AddJsProperty("widgetEditorTitle", SR.WidgetEditorTitle).Append(',')
				.AddJsProperty("deleteQuestion", SR.AreYouSureYouWantToDelete).Append(',')
				.AddJsProperty("cannotSaveDashboardWithNoProfile", SR.CannotSaveDashboardWithNoProfile).Append(',')
				.AddJsProperty("private", SR.Private).Append(',')
				.AddJsProperty("public", SR.Public).Append(',')
				.AddJsProperty("clickToExpand", SR.ClickToExpandDashboards).Append(',')
				.AddJsProperty("viewGridInDetails",SR.ViewGridInDetails).Append(',')
				.AddJsProperty("saveAsChartWidgetInfo", SR.SaveAsChartWidgetInfo).Append(',')
				.AddJsProperty("dashboardNameEmpty", SR.DashboardNameEmpty).Append(',')
				.AddJsProperty("refreshDashboard", SR.RefreshDashboard).Append(',')
				.AddJsProperty("cacheLastUpdateTime", SR.CacheLastUpdateTime).Append(',')
				.AddJsProperty("refreshWidget", SR.RefreshWidget).Append(',')
				.AddJsProperty("timeWhenLastUpdated", SR.TimeWhenLastUpdated).Append(',')
				.AddJsProperty("nextUpdateAt", SR.NextUpdateAt).Append(',')
				.AddJsProperty("refreshInterval", SR.RefreshInterval)

				.Append("};");
		}

		/// <summary>
		/// Assigns each entry to window.locale, or to window.locale[groupName] when a group is
		/// given. Keys and values are placed between single quotes exactly as given, with no
		/// encoding. Each must therefore be text that can sit inside a single-quoted script string.
		/// </summary>
		public static void AddCustomLocalizationStrings(this StringBuilder sb, IReadOnlyDictionary<string, string> strings, string groupName)
		{
			// Keeps any window.locale object already set by an earlier block on the page. Without
			// this, the group would replace the object that AddLocalizationStrings built.
			sb.AppendLine("window.locale = window.locale || {};");

			// With a null or empty groupName the entries go straight onto window.locale. Any key
			// that matches an existing entry overwrites it.
			if (string.IsNullOrEmpty(groupName))
				sb.AppendLine("var obj = window.locale;");
			else
			{
				// A new object is created for the group, so a second block with the same groupName
				// replaces the earlier group rather than merging into it.
				sb.AppendLine("var obj = {};");
				// groupName becomes a dotted member name without quoting or checks, so it must be
				// a valid script identifier. For example, reports gives window.locale.reports =
				// obj;, and each entry after that lands on the group object.
				sb
					.Append("window.locale.")
					.Append(groupName)
					.AppendLine(" = obj;");
			}

			// An empty dictionary still writes the group object, but leaves it with no entries.
			foreach (var kvp in strings)
				sb
					.Append("obj['").Append(kvp.Key)
					.Append("'] = '").Append(kvp.Value)
					.AppendLine("';");
		}

		/// <summary>
		/// Builds the main window.locale object. It assigns window.locale outright, so this block
		/// must run before any block that extends window.locale with the || pattern. Otherwise
		/// their entries are lost.
		/// </summary>
		private static void AddLocalizationStrings(StringBuilder sb)
		{
			// Every member is followed by a comma except the last nested object, cashProcess,
			// which sits directly before the closing "};". Nested objects come from AddJsObject
			// callbacks that write into this same sb. The Kendo date and time formats and the
			// culture name are read from UserCultureLocalizationHelper each time the block is
			// built.
			sb.AppendLine("window.locale = {")
				.AddJsProperty("export", SR.Export).Append(',')
				.AddJsProperty("udfDefNewRequiredFieldConfirmation", SR.UDFDefNewRequiredFieldConfirmation).Append(',')
				.AddJsProperty("defErrorCaption", SR.DefaultErrorCaption).Append(',')
				.AddJsProperty("gridDataLoadError", SR.GridDataLoadError).Append(',')
				.AddJsProperty("chanchesLostAreYouSureYouWantToProceed", SR.ChanchesLostAreYouSureYouWantToProceed).Append(',')
				.AddJsProperty("doYouWantToProceed", SR.DoYouWantToProceed).Append(',')
				.AddJsProperty("compareOnlyTwoRevisions", SR.CompareOnlyTwoRevisions).Append(',')
				.AddJsProperty("compareRevisionsOfSingleEntity", SR.CompareRevisionsOfSingleEntity).Append(',')
				.AddJsProperty("disabledPagingWarning", SR.DisabledPagingWarning).Append(',')
				.AddJsProperty("warning", SR.Warning).Append(',')
				.AddJsProperty("info", SR.Info).Append(',')
				.AddJsProperty("yes", SR.Yes).Append(',')
				.AddJsProperty("no", SR.No).Append(',')
				.AddJsProperty("close", SR.Close).Append(',')
				.AddJsProperty("apply", SR.Apply).Append(',')
				.AddJsProperty("refresh", SR.Refresh).Append(',')
				.AddJsProperty("autoApplyHelp", SR.AutoApplyHelp).Append(',')
				.AddJsProperty("expand", SR.Expand).Append(',')
				.AddJsProperty("selectedItems", SR.GridSelectedItems).Append(',')
				.AddJsProperty("collapse", SR.Collapse).Append(',')
				.AddJsProperty("previous", SR.Previous).Append(',')
				.AddJsProperty("next", SR.Next).Append(',')
				.AddJsProperty("create", SR.Create).Append(',')
				.AddJsProperty("delete", SR.Delete).Append(',')
				.AddJsProperty("save", SR.Save).Append(',')
				.AddJsProperty("addRow", SR.AddRow).Append(',')
				.AddJsProperty("addCondition", SR.AddCondition).Append(',')
				.AddJsProperty("edit", SR.Edit).Append(',')
				.AddJsProperty("lastComment", SR.LastComment).Append(',')
				.AddJsProperty("loadNew", SR.LoadingNew).Append(',')
				.AddJsProperty("dateFormatKendo", UserCultureLocalizationHelper.ShortDateFormat).Append(',')
				.AddJsProperty("timeFormatKendo", UserCultureLocalizationHelper.ShortTimeFormat).Append(',')
				.AddJsProperty("dateWithTimeFormatKendo", UserCultureLocalizationHelper.ShortDateWithTimeFormat).Append(',')
				.AddJsProperty("dayMonthFormatKendo", UserCultureLocalizationHelper.SortDayMonthFormat).Append(',')
				.AddJsProperty("confirmation", SR.Confirmation).Append(',')
				.AddJsProperty("fieldRequiredMessage", SR.FieldIsRequired).Append(',')
				.AddJsProperty("wrongDateFormat", MiroLin.BL.SR.WrongDateFormat).Append(',')
				.AddJsProperty("formula", MiroLin.BL.SR.Formula).Append(',')
				.AddJsProperty("selectedFilter", SR.SelectedConfig(SR.Filter)).Append(',')
				.AddJsProperty("selectedLayout", SR.SelectedConfig(SR.Layout)).Append(',')
				.AddJsProperty("quickFilterMode", SR.QuickFilterModeApplied).Append(',')
				.AddJsProperty("customSortingMode", SR.CustomSortingApplied).Append(',')
				.AddJsProperty("customColumnWidthMode", SR.CustomColumnWidthApplied).Append(',')
				.AddJsProperty("operatorAnd", SR.And).Append(',')
				.AddJsProperty("selectCol", SR.SelectColumn).Append(',')
				.AddJsProperty("selectAllItems", SR.SelectAllItems).Append(',')
				.AddJsProperty("selectedAllItems", SR.SelectedAllItems).Append(',')
				.AddJsProperty("selectMaxWarning", SR.SelectMaxWarning).Append(',')
				.AddJsProperty("selectWarning", SR.SelectWarning).Append(',')
				.AddJsProperty("more", SR.More).Append(',')
				.AddJsProperty("less", SR.Less).Append(',')
				.AddJsProperty("from", SR.From).Append(',')
				.AddJsProperty("to", SR.To).Append(',')
				.AddJsProperty("not", SR.Not).Append(',')
				.AddJsProperty("on", SR.On).Append(',')
				.AddJsProperty("off", SR.Off).Append(',')
				.AddJsProperty("collapseGroup", SR.CollapseGroup).Append(',')
				.AddJsProperty("useInRows", SR.UseInRows).Append(',')
				.AddJsProperty("revertNumber", SR.ReverseNumber).Append(',')
				.AddJsProperty("isNotApplied", SR.IsNotApplied).Append(',')
				.AddJsProperty("frozenColumn", SR.FrozenColumn).Append(',')
				.AddJsProperty("invalidLayoutError", SR.InvalidLayoutError).Append(',')
				.AddJsProperty("defaultPageSizeUsed", SR.DefaultPageSizeUsed).Append(',')
				.AddJsProperty("importEmptyCodeId", SR.ImportEmptyCodeId).Append(',')
				.AddJsProperty("importUserProfiles", SR.ImportUserProfiles).Append(',')
				.AddJsProperty("importDefaultCountries", SR.ImportDefaultCountries).Append(',')
				.AddJsProperty("importDefaultCurrencies", SR.ImportDefaultCurrencies).Append(',')
				.AddJsProperty("culture", UserCultureLocalizationHelper.GetDateNumberCulture().TextInfo.CultureName).Append(',')
				.AddJsProperty("schedule", Tech.BL.SR.CronSchedule).Append(',')
				.AddJsProperty("success", Tech.BL.SR.Success).Append(',')
				.AddJsProperty("closeAll", SR.CloseAll).Append(',')
				.AddJsProperty("noNotifications", SR.NoNotifications).Append(',')
				.AddJsProperty("newNotifications", SR.NewNotifications).Append(',')
				.AddJsProperty("snooze", SR.Snooze).Append(',')

				.AddJsProperty("resetFilterRow", SR.ResetFilterRow).Append(',')
				.AddJsProperty("resetLocalGridSettings", SR.ResetLocalGridSettings).Append(',')

				.AddJsProperty("splitAmountFormatted", SR.SplitAmountFormatted).Append(',')

				.AddJsProperty("selectedColumnCaption", SR.Caption).Append(',')
				.AddJsProperty("selectedColumnFilter", SR.Filter.UpperFirst()).Append(',')
				.AddJsProperty("selectedColumnAggregate", SR.Aggregate).Append(',')
				.AddJsProperty("internalError", SR.InternalError).Append(',')
				.AddJsProperty("internalErrorContext", SR.InternalErrorContext).Append(',')
				.AddJsProperty("goBack", SR.GoBack).Append(',')
				.AddJsProperty("reloadPage", SR.ReloadPage).Append(',')
				.AddJsProperty("reconciliationAccs", SR.ReconciliationAccounts).Append(',')
				.AddJsProperty("noResults", SR.NoResults).Append(',')
				.AddJsProperty("showViewSettings", SR.ShowViewSettings).Append(',')
				.AddJsProperty("hideViewSettings", SR.HideViewSettings).Append(',')
				.AddJsProperty("openFilterConfiguration", SR.OpenFilterConfiguration).Append(',')
				.AddJsProperty("closeFilterConfiguration", SR.CloseFilterConfiguration).Append(',')
				.AddJsProperty("openLayoutConfiguration", SR.OpenLayoutConfiguration).Append(',')
				.AddJsProperty("closeLayoutConfiguration", SR.CloseLayoutConfiguration).Append(',')
				.AddJsProperty("hideViewSettings", SR.HideViewSettings).Append(',')
				.AddJsProperty("quickFilterName", SR.QuickFilterName).Append(',')

				.AddJsProperty("enableAutoCalculationValue", SR.EnableAutoCalculationValue).Append(',')
				.AddJsProperty("columnFunction", SR.Function).Append(',')
				.AddJsProperty("autoCalcActive", SR.AutoCalcActive).Append(',')

				.AddJsProperty("conditionRequiredMessage", SR.ConditionRequiredMessage).Append(',')
				.AddJsProperty("conditionRequiredColumns", SR.ConditionRequiredColumns).Append(',')
				.AddJsProperty("conditionRequiredEditor", SR.ConditionRequiredEditor).Append(',')
				.AddJsProperty("markAsRead", SR.MarkAsRead).Append(',')

				.AddJsProperty("optionalDescr", Tech.BL.SR.OptionalDescr).Append(',')
				.AddJsProperty("generatedDescr", Tech.BL.SR.GeneratedDescr).Append(',')
				.AddJsProperty("optionalShort", Tech.BL.SR.OptionalShort).Append(',')
				.AddJsProperty("generatedShort", Tech.BL.SR.GeneratedShort).Append(',')

				.AddJsProperty("xEyeMode", SR.XEyeMode).Append(',')

				.AddJsObject("kendoUpload", () =>
				{
					// The upload texts combine the KendoUpload_ resource entries with general file
					// texts, such as FileIsTooBig and MsgDeleteFilePermanently, under one nested
					// key. On the client they are read as window.locale.kendoUpload members.
					sb
						.AddJsProperty("cancel", SR.KendoUpload_cancel).Append(',')
						.AddJsProperty("dropFilesHere", SR.KendoUpload_dropFilesHere).Append(',')
						.AddJsProperty("headerStatusUploaded", SR.KendoUpload_headerStatusUploaded).Append(',')
						.AddJsProperty("headerStatusUploading", SR.KendoUpload_headerStatusUploading).Append(',')
						.AddJsProperty("remove", SR.KendoUpload_remove).Append(',')
						.AddJsProperty("retry", SR.KendoUpload_retry).Append(',')
						.AddJsProperty("select", SR.KendoUpload_select).Append(',')
						.AddJsProperty("statusFailed", SR.KendoUpload_statusFailed).Append(',')
						.AddJsProperty("statusUploaded", SR.KendoUpload_statusUploaded).Append(',')
						.AddJsProperty("statusUploading", SR.KendoUpload_statusUploading).Append(',')
						.AddJsProperty("statusWarning", SR.KendoUpload_statusWarning).Append(',')
						.AddJsProperty("download", SR.DownloadFile).Append(',')
						.AddJsProperty("addFile", SR.AddFile).Append(',')
						.AddJsProperty("addFiles", SR.AddFiles).Append(',')
						.AddJsProperty("deleteFileMsg", SR.MsgDeleteFilePermanently).Append(',')
						.AddJsProperty("fileDescription", SR.FileDescription).Append(',')
						.AddJsProperty("maxFileSizeError", SR.FileIsTooBig).Append(',')
						.AddJsProperty("acceptFileTypesError", SR.FileTypeNotAllowed).Append(',')
						.AddJsProperty("uploadSelectedFiles", SR.KendoUpload_uploadSelectedFiles).Append(',')
						.AddJsProperty("multipleNotAllowed", SR.KendoUpload_multipleNotAllowed).Append(',');
				}).Append(',')

				.AddJsObject("jsonImportExport", () =>
				{
					// Only two entries. The client sees them as
					// window.locale.jsonImportExport.importImpossible and noContainerInFile.
					sb
						.AddJsProperty("importImpossible", SR.JSONImportImpossible).Append(',')
						.AddJsProperty("noContainerInFile", SR.JSONnoContainerInFile).Append(',');
				}).Append(',')

				.AddJsObject("batchTasks", () =>
				{
					// Besides texts, this object carries server links. Each GetLink call pairs the
					// HeavyJob type's full name with an action name and a null middle argument,
					// and the result is written as a string. isHideSchedule resolves
					// HideScheduleParametersSetting from IocContainer at render time and passes
					// its Value with typeof(bool), so JSON.ToString receives the value itself.
					sb
						.AddJsProperty("reimport", Tech.BL.SR.Reimport).Append(',')
						.AddJsProperty("reimportAll", Tech.BL.SR.ReimportAll).Append(',')
						.AddJsProperty("saveAll", Tech.BL.SR.SaveAll).Append(',')

						.AddJsProperty("rejectsFilter", Tech.BL.SR.RejectsBatchFilter).Append(',')
						.AddJsProperty("rejectsFilterByCorrected", Tech.BL.SR.RejectsBatchFilterByCorrected).Append(',')
						.AddJsProperty("rejectsFilterSameReasons", Tech.BL.SR.RejectsBatchFilterSameReasons).Append(',')
						.AddJsProperty("rejectsFilterSelectedRejects", Tech.BL.SR.RejectsBatchFilterSelectedRejects).Append(',')


						.AddJsProperty("batchUsersPath", ControllerTools.GetLink(typeof(MiroLin.Tech.BL.BatchTasks.HeavyJob).FullName, null, "GetBatchTasksUsers"))
						.Append(',')
						.AddJsProperty("timeZonesPath", ControllerTools.GetLink(typeof(MiroLin.Tech.BL.BatchTasks.HeavyJob).FullName, null, "GetTimeZones"))
						.Append(',')

						.AddJsProperty("getBatchSingleLookupPath",
							ControllerTools.GetLink(typeof(MiroLin.Tech.BL.BatchTasks.HeavyJob).FullName, null, "GetBatchTaskSingleSelectParamControl"))
						.Append(',')
						.AddJsProperty("getBatchMultiLookupPath",
							ControllerTools.GetLink(typeof(MiroLin.Tech.BL.BatchTasks.HeavyJob).FullName, null, "GetBatchTaskMultiSelectParamControl"))
						.Append(',')
						.AddJsProperty("getCustomControlPath",
							ControllerTools.GetLink(typeof(MiroLin.Tech.BL.BatchTasks.HeavyJob).FullName, null, "GetCustomParamControl"))
						.Append(',')


						.AddJsProperty("runTaskDialogConfirmationCaption", SR.RunTaskDialogConfirmationCaption).Append(',')
						.AddJsProperty("runTaskDialogParamsHeaderCapion", SR.RunTaskDialogParamsHeaderCapion).Append(',')
						.AddJsProperty("runTaskImpossibleDialogCaption", SR.RunTaskImpossibleDialogCaption).Append(',')

						.AddJsProperty("selectUser", Tech.BL.SR.SelectUserForBatchTask).Append(',')
						.AddJsProperty("selectRecDate", SR.SelectGeneralRecDate).Append(',')

						.AddJsProperty("isHideSchedule", IocContainer.Get<HideScheduleParametersSetting>().Value, typeof(bool)).Append(',');
				}).Append(',')

				.AddJsObject("userTimeReport", () =>
				{
					// userTimeDiffUTCms goes through the string overload, so the invariant text of
					// the offset arrives as a string, not a bare number. showAsUTC is also passed
					// as text, and typeof(bool) sends it down the JSON.ToString path.
					sb
						.AddJsProperty("userTimeDiffUTCms", DateTimeHelper.UserDiffWithUTCms.ToStringInvariant()).Append(',')
						.AddJsProperty("showAsUTC", DateTimeHelper.ShowUserTimeAsUTC.ToStringInvariant(), typeof(bool)).Append(',');

					// reportUrl and reportNeeded are written only when a user time report is
					// needed. The client sees their absence as the signal that no report is due.
					if (!DateTimeHelper.UserTimeReportNeeded)
						return;

					// reportUrl is a fixed path. reportNeeded is the invariant text of true passed
					// through the string overload, so the client receives text rather than a
					// boolean literal.
					sb
						.AddJsProperty("reportUrl", "/Home/ReportUserTime").Append(',')
						.AddJsProperty("reportNeeded", true.ToStringInvariant());
				}).Append(',')

				.AddJsObject("multiselecttable", () => sb
					.AddJsProperty("addAll", SR.AddAll).Append(',')
					.AddJsProperty("removeAll", SR.RemoveAll).Append(',')
					.AddJsProperty("itemsCount", SR.ItemsCount("#{count}")).Append(',')
					.AddJsProperty("itemsTotal", SR.ItemsTotal("#{count}")).Append(',')
					.AddJsProperty("busy", SR.Busy).Append(',')
					.AddJsProperty("errorDataFormat", SR.ErrorDataFormat).Append(',')
					.AddJsProperty("errorInsertNode", SR.ErrorInsertNode("#{key}", "#{value}")).Append(',')
					.AddJsProperty("errorReadonly", SR.ErrorReadonly("#{option}")).Append(',')
					.AddJsProperty("errorRequest", SR.ErrorRequest("#{status}"))
				).Append(',')

				.AddJsObject("heavyJobs", () => sb
					.AddJsProperty("jobStateDone", Tech.BL.SR.JobStateDone).Append(',')
					.AddJsProperty("logs", SR.HeavyJobLogs)).Append(',')

				.AddJsObject("paramValue", () => sb
					.AddJsProperty("Order", SR.Order).Append(',')
					.AddJsProperty("Number", SR.Number).Append(',')
					.AddJsProperty("Type", SR.Type).Append(',')).Append(',')

				.AddJsObject("struct", () =>
				{
					// fieldTypesTooltip sits one level deeper, inside struct. Its keys are the
					// ToStringEnum texts of StructureFieldType members, so a change to that text
					// changes the keys the client looks tooltips up by.
					sb
						.AddJsProperty("addRequired", SR.AutoAddRequired).Append(',')
						.AddJsProperty("noFieldsAvailable", SR.NoFieldsAvailable).Append(',')
						.AddJsProperty("updateAllFields", SR.UpdateAllFields).Append(',')
						.AddJsProperty("addGroup", SR.AddGroup).Append(',')
						.AddJsProperty("autoHelper", SR.ImportHelperAuto).Append(',')
						.AddJsObject("fieldTypesTooltip", () => sb
							.AddJsProperty(Tech.BL.ExportImport.StructureFieldType.Property.ToStringEnum(), Tech.BL.SR.Tooltip_StrctFldTpProperty).Append(',')
							.AddJsProperty(Tech.BL.ExportImport.StructureFieldType.RowStart.ToStringEnum(), Tech.BL.SR.Tooltip_StrctFldTpRowStart).Append(',')
							.AddJsProperty(Tech.BL.ExportImport.StructureFieldType.DetailStart.ToStringEnum(), Tech.BL.SR.Tooltip_StrctFldTpDetailStart).Append(',')
							.AddJsProperty(Tech.BL.ExportImport.StructureFieldType.DetailSeparator.ToStringEnum(), Tech.BL.SR.Tooltip_StrctFldTpDetailSeparator).Append(',')
							.AddJsProperty(Tech.BL.ExportImport.StructureFieldType.DetailEnd.ToStringEnum(), Tech.BL.SR.Tooltip_StrctFldTpDetailEnd).Append(',')
							.AddJsProperty(Tech.BL.ExportImport.StructureFieldType.Dummy.ToStringEnum(), Tech.BL.SR.Tooltip_StrctFldTpDummy).Append(','));
				}).Append(',')

				.AddJsObject("filteringAndSortingFieldsName", () => sb
					.AddJsProperty("columnName", SR.ColumnName).Append(',')
					.AddJsProperty("orGroup", SR.OrGroup).Append(',')
					.AddJsProperty("operator", SR.Operator).Append(',')
					.AddJsProperty("value", SR.Value)).Append(',')

				.AddJsObject("sortOrder", () => sb
					.AddJsProperty("asc", SR.Asc).Append(',')
					.AddJsProperty("desc", SR.Desc)).Append(',')

				.AddJsObject("filterActions", () => sb
					.AddJsProperty("add", SR.Add).Append(',')
					.AddJsProperty("remove", SR.Remove).Append(',')
					.AddJsProperty("select", SR.Select).Append(',')
					.AddJsProperty("apply", SR.Apply)).Append(',')

				.AddJsObject("boolValues", () => sb
					.AddJsProperty("truevalue", SR.True).Append(',')
					.AddJsProperty("falsevalue", SR.False)).Append(',')

				.AddJsObject("chart", () => sb
					.AddJsProperty("displayType", SR.ChartDisplayType).Append(',')
					.AddJsProperty("chartType", SR.ChartType).Append(',')
					.AddJsProperty("lineType", SR.ChartLineType).Append(',')
					.AddJsProperty("valueAxis", SR.ChartValueAxis).Append(',')
					.AddJsProperty("categoryAxis", SR.ChartCategoryAxis).Append(',')
					.AddJsProperty("seriesAxis", SR.SeriaAxis).Append(',')
					.AddJsProperty("xAxis", SR.ChartXAxis).Append(',')
					.AddJsProperty("yAxis", SR.ChartYAxis).Append(',')
					.AddJsProperty("aggregate", SR.Aggregate).Append(',')
					.AddJsProperty("shortenDecimal", Tech.BL.SR.ShortenDecimal).Append(',')
					.AddJsProperty("typeDefault", ((int)ChartType.Default).ToStringInvariant()).Append(',')
					.AddJsProperty("typeScatter", ((int)ChartType.Scatter).ToStringInvariant()).Append(',')
					.AddJsProperty("typePie", ((int)ChartType.Pie).ToStringInvariant()).Append(',')
					.AddJsProperty("typeDonut", ((int)ChartType.Donut).ToStringInvariant()).Append(',')
					.AddJsProperty("typePolar", ((int)ChartType.Polar).ToStringInvariant()).Append(',')
					.AddJsProperty("typeRadar", ((int)ChartType.Radar).ToStringInvariant()).Append(',')
					.AddJsProperty("defaultGridChartType", ((int)Tech.BL.EntityProjectionSettings.SeriaType.Line).ToStringInvariant())).Append(',')

				.AddJsObject("comments", () => sb
					.AddJsProperty("multipleEntitiesMsg", SR.CommentAddedToMultiple).Append(',')
					.AddJsProperty("cantModifyManyComentsByBatchAnymore", SR.CannotModifyManyComentsByBatchAnymore).Append(',')
					.AddJsProperty("comments", SR.Comments).Append(',')
					.AddJsProperty("send", SR.SendComment).Append(',')
					.AddJsProperty("confirmDelete", SR.DeleteCommentConfirmation).Append(',')
					.AddJsProperty("enterComment", SR.EnterComment).Append(',')
					.AddJsProperty("commentEditPlaceholder", SR.CommentEditPlaceholder)).Append(',')

				.AddJsObject("cron", () => sb
					.AddJsProperty("every", SR.Every).Append(',')
					.AddJsProperty("on", SR.OnPrepos).Append(',')
					.AddJsProperty("onThe", SR.OnThePrepos).Append(',')
					.AddJsProperty("at", SR.AtPrepos).Append(',')
					.AddJsProperty("minutesOfHour", SR.MinutesOfHour).Append(',')
					.AddJsProperty("minute", SR.Minute).Append(',')
					.AddJsProperty("hour", SR.Hour)).Append(',')

				.AddJsObject("calendar", () => sb
					.AddJsProperty("holiday", MiroLin.BL.SR.Holiday).Append(',')
					.AddJsProperty("workingDay", MiroLin.BL.SR.WorkingDay).Append(',')
					.AddJsProperty("businessDay", MiroLin.BL.SR.BusinessDay).Append(',')
					.AddJsProperty("changeDayType", MiroLin.BL.SR.SelectDayTypeMessage)).Append(',')

				.AddJsObject("slidingDate", () => sb

					.AddJsProperty("slidingDate", MiroLin.BL.SR.SlidingDate).Append(',')
					.AddJsProperty("fixedDate", MiroLin.BL.SR.FixedDate).Append(',')
					.AddJsProperty("currentDate", MiroLin.BL.SR.CurrentDate).Append(',')
					.AddJsProperty("calculatedDate", MiroLin.BL.SR.CalculatedDate).Append(',')
					.AddJsProperty("first", MiroLin.BL.SR.First).Append(',')
					.AddJsProperty("second", MiroLin.BL.SR.Second).Append(',')
					.AddJsProperty("third", MiroLin.BL.SR.Third).Append(',')
					.AddJsProperty("fourth", MiroLin.BL.SR.Fourth).Append(',')
					.AddJsProperty("last", MiroLin.BL.SR.Last).Append(',')
					.AddJsProperty("current", MiroLin.BL.SR.Current).Append(',')
					.AddJsProperty("next", MiroLin.BL.SR.Next).Append(',')
					.AddJsProperty("previous", MiroLin.BL.SR.Previous).Append(',')
					.AddJsProperty("applyTimeLag", MiroLin.BL.SR.ApplyTimeLag).Append(',')
					.AddJsProperty("days", MiroLin.BL.SR.Days).Append(',')
					.AddJsProperty("months", MiroLin.BL.SR.Months).Append(',')
					.AddJsProperty("years", MiroLin.BL.SR.Years).Append(',')
					.AddJsProperty("accept", SR.Accept).Append(',')
					.AddJsProperty("cancel", SR.Cancel).Append(',')
					.AddJsProperty("sunday", MiroLin.BL.SR.Sunday).Append(',')
					.AddJsProperty("monday", MiroLin.BL.SR.Monday).Append(',')
					.AddJsProperty("tuesday", MiroLin.BL.SR.Tuesday).Append(',')
					.AddJsProperty("wednesday", MiroLin.BL.SR.Wednesday).Append(',')
					.AddJsProperty("thursday", MiroLin.BL.SR.Thursday).Append(',')
					.AddJsProperty("friday", MiroLin.BL.SR.Friday).Append(',')
					.AddJsProperty("saturday", MiroLin.BL.SR.Saturday).Append(',')
					.AddJsProperty("day", MiroLin.BL.SR.Day).Append(',')
					.AddJsProperty("calendarDay", MiroLin.BL.SR.CalendarDay).Append(',')
					.AddJsProperty("workingDay", MiroLin.BL.SR.WorkingDay).Append(',')
					.AddJsProperty("businessDay", MiroLin.BL.SR.BusinessDay).Append(',')
					.AddJsProperty("week", MiroLin.BL.SR.Week).Append(',')
					.AddJsProperty("month", MiroLin.BL.SR.Month).Append(',')
					.AddJsProperty("year", MiroLin.BL.SR.Year).Append(',')
					.AddJsProperty("sixMonths", MiroLin.BL.SR.SixMonths).Append(',')
					.AddJsProperty("quarter", MiroLin.BL.SR.Quarter).Append(',')
					.AddJsProperty("twoWeeks", MiroLin.BL.SR.TwoWeeks).Append(',')
					.AddJsProperty("referenceDate", MiroLin.BL.SR.ReferenceDate).Append(',')
					.AddJsProperty("rollingDate", MiroLin.BL.SR.RollingDate).Append(',')
					.AddJsProperty("timeLag", MiroLin.BL.SR.TimeLag).Append(',')
					.AddJsProperty("of", MiroLin.BL.SR.Of)
				).Append(',')

				.AddJsObject("generalSearch", () => sb
					.AddJsProperty("filterBy", MiroLin.BL.SR.FilterBy).Append(',')
					.AddJsProperty("filterByDescription", MiroLin.BL.SR.FilterByDescription).Append(',')
					.AddJsProperty("byStructureFields", MiroLin.BL.SR.ByStructureFields).Append(',')
					.AddJsProperty("allColumns", MiroLin.BL.SR.AllColumns)
				).Append(',')

				.AddJsObject("valueDateDiscrepancy", () => sb
					.AddJsProperty("details", SR.DiscrepancyDetails).Append(',')
					.AddJsProperty("bavds", SR.BAVDS).Append(',')
					.AddJsProperty("sxavds", SR.SXAVDS).Append(',')
					.AddJsProperty("vdd", SR.VDD).Append(',')
					.AddJsProperty("days", SR.Days).Append(',')
					.AddJsProperty("notCommunicated", SR.NotCommunicated)
				).Append(',')

				.AddJsObject("commissionDiscrepancy", () => sb
					.AddJsProperty("details", SR.DiscrepancyDetails).Append(',')
					.AddJsProperty("bacs", SR.BACS).Append(',')
					.AddJsProperty("sxacs", SR.SXACS).Append(',')
					.AddJsProperty("notCommunicated", SR.NotCommunicated)
				).Append(',')

				.AddJsObject("printTemplates", () => sb
					.AddJsProperty("notAvailableForExportMode", SR.NotSupportedInEditMode).Append(',')
					.AddJsProperty("globalTags", SR.GlobalTags).Append(',')
					.AddJsProperty("cleanAll", SR.CleanAll).Append(',')
				).Append(',')

				.AddJsObject("approvalStatus", () => sb
					.AddJsProperty("status", SR.Status).Append(',')
					.AddJsProperty("statusErrorMessage", SR.ApprovalStatusErrorMessage)
				).Append(',')

				.AddJsObject("quickFilter", () => sb
					.AddJsProperty("entitiesConfiguration", SR.EntitiesConfiguration).Append(',')
					.AddJsProperty("filterSettings", SR.FilterSettings).Append(',')
					.AddJsProperty("viewSettings", SR.ViewSettings)).Append(',')

				.AddJsObject("recProcess", () => sb
					.AddJsProperty("getRulesMultiSelectLookup", ControllerTools.GetLink("braderex.reconciliation.bl.setup.rcnprocess", null, "GetRulesMultiSelectLookup"))
					.Append(',')
					.AddJsProperty("addBatch", Tech.BL.SR.AddBatch).Append(',')
				).Append(',')

				.AddJsObject("cashProcess", () => sb
					.AddJsProperty("getRulesMultiSelectLookup", ControllerTools.GetLink("braderex.cash.bl.setup.cashrcnprocess", null, "GetRulesMultiSelectLookup"))
					.Append(',')
					.AddJsProperty("addBatch", Tech.BL.SR.AddBatch).Append(',')
				)

			.Append("};");
		}

		/// <summary>
		/// Builds window.gridConfig. The second assignment replaces whatever the first line kept,
		/// so any earlier content of window.gridConfig is not preserved.
		/// </summary>
		private static void AddGridConstants(StringBuilder sb)
		{
			sb.AppendLine("window.gridConfig = window.gridConfig || {};");
			sb.AppendLine("window.gridConfig = {");
			// Operator lists are quoted ToStringEnum texts appended directly, not through
			// AddJsProperty. chartDisplayTypeGrid casts ChartDisplayType.Hide to byte and passes
			// its invariant text through the string overload, so it arrives quoted. Each
			// aggregate, seria and chart item instead passes an int with typeof(int), which gives
			// an item like {"value":N,"text":"caption"} with N bare. filterTypes, the last member,
			// has no comma after it.
			sb
				.AddJsProperty("propertyCaptionTemplate", LocalizationHelper.PropertyCaptionTemplate).Append(',')
				.AddJsProperty("filterRowPrefix", FilterRowPrefix).Append(',')
				.AddJsProperty("chartDisplayTypeGrid", ((byte)ChartDisplayType.Hide).ToStringInvariant()).Append(',')
				.AddEnumJsObject<FilterOperator>("operators", true).Append(',')
				.AddJsArray("multioperators", () => sb.Append('"').Append(FilterOperator.In.ToStringEnum()).Append('"')).Append(',')
				.AddJsArray("lookupoperators", () => sb.Append('"').Append(FilterOperator.Equal.ToStringEnum()).Append('"').Append(',')
					.Append('"').Append(FilterOperator.In.ToStringEnum()).Append('"')).Append(',')
				.AddJsArray("nulloperators", () => sb.Append('"').Append(FilterOperator.Null.ToStringEnum()).Append('"').Append(',')
					.Append('"').Append(FilterOperator.NotNull.ToStringEnum()).Append('"')).Append(',')
				.AddJsObject("rangeoperators", () =>
					sb.AddJsProperty("from", FilterOperator.GreaterThanOrEqual.ToStringEnum()).Append(',')
					.AddJsProperty("fromNE", FilterOperator.GreaterThan.ToStringEnum()).Append(',')
					.AddJsProperty("to", FilterOperator.LessThanOrEqual.ToStringEnum()).Append(',')
					.AddJsProperty("toNE", FilterOperator.LessThan.ToStringEnum())
				).Append(',')
				.AddJsArray("sameTypesOperators", () => sb
					.AddJsArrayPlain(() => sb.Append('"').Append(FilterOperator.Equal.ToStringEnum()).Append('"').Append(',')
						.Append('"').Append(FilterOperator.GreaterThan.ToStringEnum()).Append('"').Append(',')
						.Append('"').Append(FilterOperator.LessThan.ToStringEnum()).Append('"').Append(',')
						.Append('"').Append(FilterOperator.GreaterThanOrEqual.ToStringEnum()).Append('"').Append(',')
						.Append('"').Append(FilterOperator.LessThanOrEqual.ToStringEnum()).Append('"')).Append(',')
					.AddJsArrayPlain(() => sb.Append('"').Append(FilterOperator.Like.ToStringEnum()).Append('"').Append(',')
						.Append('"').Append(FilterOperator.Contains.ToStringEnum()).Append('"')).Append(',')
					.AddJsArrayPlain(() => sb.Append('"').Append(FilterOperator.Null.ToStringEnum()).Append('"').Append(',')
						.Append('"').Append(FilterOperator.NotNull.ToStringEnum()).Append('"'))).Append(',')
				.AddJsArray("changeValOnPropForbiddenOperators", () => sb.Append('"').Append(FilterOperator.Contains.ToStringEnum()).Append('"').Append(',')
					.Append('"').Append(FilterOperator.In.ToStringEnum()).Append('"').Append(',')
					.Append('"').Append(FilterOperator.NotNull.ToStringEnum()).Append('"').Append(',')
					.Append('"').Append(FilterOperator.Null.ToStringEnum()).Append('"')).Append(',')
				.AddJsArray("rangetypes", () => sb.Append("\"date\"").Append(',').Append("\"datetime\"").Append(',').Append("\"decimal\"")).Append(',')
				.AddJsArray("pivotAggregateFunctions", () => sb
					.AddJsObjectPlain(() => sb.AddJsProperty("value", (int)AggregateFunction.Max, typeof(int)).Append(',')
						.AddJsProperty("text", AggregateFunction.Max.GetEnumElementCaption())).Append(',')
					.AddJsObjectPlain(() => sb.AddJsProperty("value", (int)AggregateFunction.Min, typeof(int)).Append(',')
						.AddJsProperty("text", AggregateFunction.Min.GetEnumElementCaption())).Append(',')
					.AddJsObjectPlain(() => sb.AddJsProperty("value", (int)AggregateFunction.Count, typeof(int)).Append(',')
						.AddJsProperty("text", AggregateFunction.Count.GetEnumElementCaption())).Append(',')
					.AddJsObjectPlain(() => sb.AddJsProperty("value", (int)AggregateFunction.CountDistinct, typeof(int)).Append(',')
						.AddJsProperty("text", AggregateFunction.CountDistinct.GetEnumElementCaption())).Append(',')
					.AddJsObjectPlain(() => sb.AddJsProperty("value", (int)AggregateFunction.Average, typeof(int)).Append(',')
						.AddJsProperty("text", AggregateFunction.Average.GetEnumElementCaption())).Append(',')
					.AddJsObjectPlain(() => sb.AddJsProperty("value", (int)AggregateFunction.Sum, typeof(int)).Append(',')
						.AddJsProperty("text", AggregateFunction.Sum.GetEnumElementCaption()))).Append(',')
				.AddJsArray("gridAggregateFunctions", () => sb
					.AddJsObjectPlain(() => sb.AddJsProperty("value", (int)AggregateFunction.Max, typeof(int)).Append(',')
						.AddJsProperty("text", AggregateFunction.Max.GetEnumElementCaption())).Append(',')
					.AddJsObjectPlain(() => sb.AddJsProperty("value", (int)AggregateFunction.Min, typeof(int)).Append(',')
						.AddJsProperty("text", AggregateFunction.Min.GetEnumElementCaption())).Append(',')
					.AddJsObjectPlain(() => sb.AddJsProperty("value", (int)AggregateFunction.Count, typeof(int)).Append(',')
						.AddJsProperty("text", AggregateFunction.Count.GetEnumElementCaption())).Append(',')
					.AddJsObjectPlain(() => sb.AddJsProperty("value", (int)AggregateFunction.CountDistinct, typeof(int)).Append(',')
						.AddJsProperty("text", AggregateFunction.CountDistinct.GetEnumElementCaption())).Append(',')
					.AddJsObjectPlain(() => sb.AddJsProperty("value", (int)AggregateFunction.Average, typeof(int)).Append(',')
						.AddJsProperty("text", AggregateFunction.Average.GetEnumElementCaption())).Append(',')
					.AddJsObjectPlain(() => sb.AddJsProperty("value", (int)AggregateFunction.Sum, typeof(int)).Append(',')
						.AddJsProperty("text", AggregateFunction.Sum.GetEnumElementCaption()))).Append(',')
				.AddJsArray("stringAggregateFunctions", () => sb
					.AddJsObjectPlain(() => sb.AddJsProperty("value", (int)AggregateFunction.Max, typeof(int)).Append(',')
						.AddJsProperty("text", AggregateFunction.Max.GetEnumElementCaption())).Append(',')
					.AddJsObjectPlain(() => sb.AddJsProperty("value", (int)AggregateFunction.Min, typeof(int)).Append(',')
						.AddJsProperty("text", AggregateFunction.Min.GetEnumElementCaption())).Append(',')
					.AddJsObjectPlain(() => sb.AddJsProperty("value", (int)AggregateFunction.Count, typeof(int)).Append(',')
						.AddJsProperty("text", AggregateFunction.Count.GetEnumElementCaption()))).Append(',')
				.AddJsArray("boolAggregateFunctions", () => sb
					.AddJsObjectPlain(() => sb.AddJsProperty("value", (int)AggregateFunction.Max, typeof(int)).Append(',')
						.AddJsProperty("text", AggregateFunction.Max.GetEnumElementCaption())).Append(',')
					.AddJsObjectPlain(() => sb.AddJsProperty("value", (int)AggregateFunction.Min, typeof(int)).Append(',')
						.AddJsProperty("text", AggregateFunction.Min.GetEnumElementCaption())).Append(',')
					.AddJsObjectPlain(() => sb.AddJsProperty("value", (int)AggregateFunction.Count, typeof(int)).Append(',')
						.AddJsProperty("text", AggregateFunction.Count.GetEnumElementCaption()))).Append(',')
				.AddJsArray("dateAggregateFunctions", () => sb
					.AddJsObjectPlain(() => sb.AddJsProperty("value", (int)AggregateFunction.Max, typeof(int)).Append(',')
						.AddJsProperty("text", AggregateFunction.Max.GetEnumElementCaption())).Append(',')
					.AddJsObjectPlain(() => sb.AddJsProperty("value", (int)AggregateFunction.Min, typeof(int)).Append(',')
						.AddJsProperty("text", AggregateFunction.Min.GetEnumElementCaption())).Append(',')
					.AddJsObjectPlain(() => sb.AddJsProperty("value", (int)AggregateFunction.Count, typeof(int)).Append(',')
						.AddJsProperty("text", AggregateFunction.Count.GetEnumElementCaption())).Append(',')
					.AddJsObjectPlain(() => sb.AddJsProperty("value", (int)AggregateFunction.CountDistinct, typeof(int)).Append(',')
						.AddJsProperty("text", AggregateFunction.CountDistinct.GetEnumElementCaption()))).Append(',')
				.AddJsArray("enumAggregateFunctions", () => sb
					.AddJsObjectPlain(() => sb.AddJsProperty("value", (int)AggregateFunction.Max, typeof(int)).Append(',')
						.AddJsProperty("text", AggregateFunction.Max.GetEnumElementCaption())).Append(',')
					.AddJsObjectPlain(() => sb.AddJsProperty("value", (int)AggregateFunction.Min, typeof(int)).Append(',')
						.AddJsProperty("text", AggregateFunction.Min.GetEnumElementCaption())).Append(',')
					.AddJsObjectPlain(() => sb.AddJsProperty("value", (int)AggregateFunction.Count, typeof(int)).Append(',')
						.AddJsProperty("text", AggregateFunction.Count.GetEnumElementCaption())).Append(',')
					.AddJsObjectPlain(() => sb.AddJsProperty("value", (int)AggregateFunction.CountDistinct, typeof(int)).Append(',')
						.AddJsProperty("text", AggregateFunction.CountDistinct.GetEnumElementCaption()))).Append(',')
				.AddJsArray("filterAggregateFunctions", () => sb
					.AddJsObjectPlain(() => sb.AddJsProperty("value", (int)AggregateFunction.Count, typeof(int)).Append(',')
						.AddJsProperty("text", AggregateFunction.Count.GetEnumElementCaption())).Append(',')
					.AddJsObjectPlain(() => sb.AddJsProperty("value", (int)AggregateFunction.CountDistinct, typeof(int)).Append(',')
						.AddJsProperty("text", AggregateFunction.CountDistinct.GetEnumElementCaption())).Append(',')
					.AddJsObjectPlain(() => sb.AddJsProperty("value", (int)AggregateFunction.Max, typeof(int)).Append(',')
						.AddJsProperty("text", AggregateFunction.Max.GetEnumElementCaption())).Append(',')
					.AddJsObjectPlain(() => sb.AddJsProperty("value", (int)AggregateFunction.Sum, typeof(int)).Append(',')
						.AddJsProperty("text", AggregateFunction.Sum.GetEnumElementCaption()))).Append(',')
				.AddEnumArrayValues("aggregateTypes", typeof(MiroLin.Tech.BL.EntityProjectionSettings.ColumnAggregateType),
					kvp => sb.AddJsProperty("text", kvp.Value).Append(',')
						.AddJsProperty("value", kvp.Key, typeof(int))).Append(',')
				.AddEnumArrayValues("aggregateDisplayTypes", typeof(ColumnAggregateDisplay),
					kvp => sb.AddJsProperty("text", kvp.Value).Append(',')
						.AddJsProperty("value", kvp.Key, typeof(int))).Append(',')
				.AddJsArray("aggregateDisplayTypesForTotal", () => sb
					.AddJsObjectPlain(() => sb
						.AddJsProperty("value", (int)ColumnAggregateDisplay.Footer, typeof(int)).Append(',')
						.AddJsProperty("text", ColumnAggregateDisplay.Footer.GetEnumElementCaption()))
				).Append(',')
				.AddJsArray("seriaDefaultTypes", () => sb
					.AddJsObjectPlain(() => sb.AddJsProperty("value", (int)SeriaType.Line, typeof(int))
						.Append(',')
						.AddJsProperty("text", SeriaType.Line.GetEnumElementCaption())).Append(',')
					.AddJsObjectPlain(() => sb.AddJsProperty("value", (int)SeriaType.Area, typeof(int)).Append(',')
						.AddJsProperty("text", SeriaType.Area.GetEnumElementCaption())).Append(',')
					.AddJsObjectPlain(() => sb.AddJsProperty("value", (int)SeriaType.Column, typeof(int)).Append(',')
						.AddJsProperty("text", SeriaType.Column.GetEnumElementCaption())).Append(',')
					.AddJsObjectPlain(() => sb.AddJsProperty("value", (int)SeriaType.Bar, typeof(int)).Append(',')
						.AddJsProperty("text", SeriaType.Bar.GetEnumElementCaption()))).Append(',')
				.AddJsArray("seriaPieTypes", () => sb.AddJsObjectPlain(() => sb.AddJsProperty("value", (int)SeriaType.Pie, typeof(int)).Append(',')
					.AddJsProperty("text", SeriaType.Pie.GetEnumElementCaption()))).Append(',')
				.AddJsArray("seriaDonutTypes", () => sb.AddJsObjectPlain(() => sb.AddJsProperty("value", (int)SeriaType.Donut, typeof(int)).Append(',')
				   .AddJsProperty("text", SeriaType.Donut.GetEnumElementCaption()))).Append(',')
				.AddJsArray("seriaPolarTypes", () => sb
					.AddJsObjectPlain(() => sb.AddJsProperty("value", (int)SeriaType.PolarLine, typeof(int)).Append(',')
						.AddJsProperty("text", SeriaType.PolarLine.GetEnumElementCaption())).Append(',')
					.AddJsObjectPlain(() => sb.AddJsProperty("value", (int)SeriaType.PolarScatter, typeof(int)).Append(',')
						.AddJsProperty("text", SeriaType.PolarScatter.GetEnumElementCaption())).Append(',')
					.AddJsObjectPlain(() => sb.AddJsProperty("value", (int)SeriaType.PolarArea, typeof(int)).Append(',')
						.AddJsProperty("text", SeriaType.PolarArea.GetEnumElementCaption()))).Append(',')
				.AddJsArray("seriaRadarTypes", () => sb
					.AddJsObjectPlain(() => sb.AddJsProperty("value", (int)SeriaType.RadarLine, typeof(int)).Append(',')
						.AddJsProperty("text", SeriaType.RadarLine.GetEnumElementCaption())).Append(',')
					.AddJsObjectPlain(() => sb.AddJsProperty("value", (int)SeriaType.RadarArea, typeof(int)).Append(',')
						.AddJsProperty("text", SeriaType.RadarArea.GetEnumElementCaption())).Append(',')
					.AddJsObjectPlain(() => sb.AddJsProperty("value", (int)SeriaType.RadarColumn, typeof(int)).Append(',')
						.AddJsProperty("text", SeriaType.RadarColumn.GetEnumElementCaption()))).Append(',')
				.AddJsArray("seriaScatterTypes", () => sb
					.AddJsObjectPlain(() => sb.AddJsProperty("value", (int)SeriaType.Scatter, typeof(int)).Append(',')
						.AddJsProperty("text", SeriaType.Scatter.GetEnumElementCaption())).Append(',')
					.AddJsObjectPlain(() => sb.AddJsProperty("value", (int)SeriaType.ScatterLine, typeof(int)).Append(',')
						.AddJsProperty("text", SeriaType.ScatterLine.GetEnumElementCaption())).Append(',')
					.AddJsObjectPlain(() => sb.AddJsProperty("value", (int)SeriaType.PolarScatter, typeof(int)).Append(',')
						.AddJsProperty("text", SeriaType.PolarScatter.GetEnumElementCaption())).Append(',')
					.AddJsObjectPlain(() => sb.AddJsProperty("value", (int)SeriaType.PolarLine, typeof(int)).Append(',')
						.AddJsProperty("text", SeriaType.PolarLine.GetEnumElementCaption())).Append(',')
					.AddJsObjectPlain(() => sb.AddJsProperty("value", (int)SeriaType.PolarArea, typeof(int)).Append(',')
						.AddJsProperty("text", SeriaType.PolarArea.GetEnumElementCaption()))).Append(',')
				.AddEnumArrayValues("chartDisplayTypes", typeof(ChartDisplayType),
					kvp => sb.AddJsProperty("text", kvp.Value).Append(',')
						.AddJsProperty("value", kvp.Key, typeof(int))).Append(',')
				.AddEnumArrayValues("chartLineTypes", typeof(ChartLineType),
					kvp => sb.AddJsProperty("text", kvp.Value).Append(',')
						.AddJsProperty("value", kvp.Key, typeof(int))).Append(',')
				.AddJsArray("chartTypes", () => sb
					.AddJsObjectPlain(() => sb.AddJsProperty("value", (int)ChartType.Default, typeof(int)).Append(',')
						.AddJsProperty("text", ChartType.Default.GetEnumElementCaption())).Append(',')
					.AddJsObjectPlain(() => sb.AddJsProperty("value", (int)ChartType.Scatter, typeof(int)).Append(',')
						.AddJsProperty("text", ChartType.Scatter.GetEnumElementCaption())).Append(',')
					.AddJsObjectPlain(() => sb.AddJsProperty("value", (int)ChartType.Pie, typeof(int)).Append(',')
						.AddJsProperty("text", ChartType.Pie.GetEnumElementCaption())).Append(',')
					.AddJsObjectPlain(() => sb.AddJsProperty("value", (int)ChartType.Donut, typeof(int)).Append(',')
						.AddJsProperty("text", ChartType.Donut.GetEnumElementCaption())).Append(',')
					.AddJsObjectPlain(() => sb.AddJsProperty("value", (int)ChartType.Polar, typeof(int)).Append(',')
						.AddJsProperty("text", ChartType.Polar.GetEnumElementCaption())).Append(',')
					.AddJsObjectPlain(() => sb.AddJsProperty("value", (int)ChartType.Radar, typeof(int)).Append(',')
						.AddJsProperty("text", ChartType.Radar.GetEnumElementCaption()))).Append(',')
				.AddEnumArrayValues("expressionReturnTypes", typeof(ColumnFunctionReturnType),
					kvp => sb.AddJsProperty("text", kvp.Value).Append(',')
						.AddJsProperty("value", kvp.Key, typeof(int))).Append(',')
				.AddJsObject("filterTypes", () => sb.AddJsProperty(FilterType.Filter.ToStringEnum(), FilterType.Filter.ToStringEnumVal(), typeof(int)).Append(',')
					.AddJsProperty(FilterType.Condition.ToStringEnum(), FilterType.Condition.ToStringEnumVal(), typeof(int)))
			.Append("};");
		}

		/// <summary>
		/// Emits jsVariableName = { ... }; with one property per public field of type, read
		/// statically via GetValue(null). Field order follows Type.GetFields. A type with no public
		/// fields gives an empty object.
		/// </summary>
		public static StringBuilder AddCsConstants(this StringBuilder sb, string jsVariableName, Type type)
		{
			if (sb == null)
				throw new ArgumentNullException("sb");

			if (type == null)
				throw new ArgumentNullException("type");

			// jsVariableName is written raw as the assignment target, for example window.consts,
			// so it can be any dotted expression the script can assign to.
			sb.Append(jsVariableName).Append(" = {");

			// Type.GetFields with no flags returns public static and public instance fields, const
			// fields included. This overload reads each one with GetValue(null), so the type may
			// have only static or const public fields, and an instance field makes GetValue throw.
			var fields = type.GetFields();
			var len = fields.Length;
			// With three fields, last is 2, so commas follow fields 0 and 1 only.
			var last = len - 1;

			// Separators are placed only between fields: the index is compared with last, so no
			// comma follows the final property. When len is 0, last is -1 and the loop does not
			// run.
			for (var i = 0; i < len; i++)
			{
				// The declared FieldType, not the runtime type of the value, picks the format. An
				// int or decimal field is written bare, while string and enum fields go through
				// JSON.ToString. For example, a const int field Size = 10 gives "Size":10.
				var field = fields[i];
				// AppendLine puts each property on its own line. The comma for the next field
				// therefore starts the following line, which is still valid script.
				sb.AppendLine(GetJsObjectProperty(field.Name, field.GetValue(null), field.FieldType));
				if (i != last)
					sb.Append(',');
			}
			// No line break follows "};". In AddConstants the next object's assignment therefore
			// starts on the same line, as a separate statement.
			sb.Append("};");
			return sb;
		}

		/// <summary>
		/// Same as the overload above, but reads the fields from the instance obj. This lets
		/// instance fields be exported as well as static ones.
		/// </summary>
		public static StringBuilder AddCsConstants(this StringBuilder sb, string jsVariableName, Type type, object obj)
		{
			if (sb == null)
				throw new ArgumentNullException("sb");

			if (type == null)
				throw new ArgumentNullException("type");

			sb.Append(jsVariableName).Append(" = {");

			// GetValue ignores its target for static fields, so obj matters only for instance
			// fields. For those it must be an instance of type, otherwise GetValue throws.
			var fields = type.GetFields();
			var len = fields.Length;
			var last = len - 1;

			for (var i = 0; i < len; i++)
			{
				var field = fields[i];
				sb.AppendLine(GetJsObjectProperty(field.Name, field.GetValue(obj), field.FieldType));
				if (i != last)
					sb.Append(',');
			}
			sb.Append("};");
			return sb;
		}

		/// <summary>
		/// Writes four global constant objects: window.elementId, window.classes, window.consts and
		/// window.types. Their fields come from the ElementId, Classes, Consts and FilterValueType
		/// types.
		/// </summary>
		private static void AddConstants(StringBuilder sb)
		{
			if (sb == null)
				throw new ArgumentNullException("sb");

			// Each call writes one complete assignment statement built from literal values, and
			// none of the four statements reads another.
			sb
				.AddCsConstants("window.elementId", typeof(ElementId))
				.AddCsConstants("window.classes", typeof(Classes))
				.AddCsConstants("window.consts", typeof(Consts))
				.AddCsConstants("window.types", typeof(FilterValueType));
		}


		/// <summary>
		/// Writes a script only when addVariables is supplied. The id argument is always passed on
		/// as null. With no delegate the result is an empty HtmlString, so no script element
		/// appears.
		/// </summary>
		public static HtmlString GetAction(this HtmlHelper helper, Action<StringBuilder, string, object> addVariables = null,
			string area = null, object __ = null)
		{
			// Only area is forwarded. The last parameter, __, is never read.
			if (addVariables != null)
				return GetScriptHtml(addVariables, area, null);

			return new HtmlString(string.Empty);
		}

		/// <summary>
		/// Falls back to the four global constant objects when addVariables is null.
		/// </summary>
		public static HtmlString GetConstants(this HtmlHelper helper, Action<StringBuilder, string> addVariables, string area = null)
		{
			// A writer supplied by the caller goes through the 512-character pool, while the
			// fallback to AddConstants uses the large-pool overload.
			if (addVariables != null)
				return GetScriptHtml(addVariables, area);

			return GetScriptHtml(AddConstants);
		}

		/// <summary>
		/// Parameterless form that always writes the four constant objects.
		/// </summary>
		public static HtmlString GetConstants(this HtmlHelper helper)
		{
			return GetScriptHtml(AddConstants);
		}

		/// <summary>
		/// Builds the whole window.locale literal on every call. The texts, formats and links
		/// inside it are read again each time, with nothing kept between calls.
		/// </summary>
		public static HtmlString GetLocalizationStrings(this HtmlHelper helper)
		{
			return GetScriptHtml(AddLocalizationStrings);
		}

		/// <summary>
		/// Dashboard texts go out as a separate script element that adds to window.locale instead
		/// of rebuilding it.
		/// </summary>
		public static HtmlString GetLocalizationDashboardStrings(this HtmlHelper helper)
		{
			return GetScriptHtml(AddLocalizationDashboardStrings);
		}

		/// <summary>
		/// Grid configuration block. The operator strings, aggregate lists, seria and chart type
		/// lists all come from AddGridConstants.
		/// </summary>
		public static HtmlString GetGridConstants(this HtmlHelper helper)
		{
			return GetScriptHtml(AddGridConstants);
		}

		/// <summary>
		/// Not an HtmlHelper extension: it takes the strings and groupName directly. See
		/// AddCustomLocalizationStrings for how keys and values are placed.
		/// </summary>
		public static HtmlString GetCustomLocalizationStrings(IReadOnlyDictionary<string, string> strings, string groupName = null)
		{
			// The method group AddCustomLocalizationStrings matches the three-argument delegate,
			// so this call uses the large pool. A null dictionary makes that method's foreach
			// throw a NullReferenceException after the window.locale lines are already written.
			return GetScriptHtml(AddCustomLocalizationStrings, strings, groupName);
		}

	}
}
