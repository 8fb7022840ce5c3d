/*
 * Turns a list of configuration grid filters into a readable, localized text description.
 * BuildConfigurationFilterDescription drops filters set in the menu and splits the rest into
 * common filters and filtering-row filters, and writes each set through AppendFiltersToExpression.
 * That method writes the plain AND filters first, then each OR group in parentheses.
 * AppendFilterToExpression writes one filter's property caption, an optional Not, and the operator
 * and value text from GetFilterOperatorAndValueDescription, which formats dates, enum captions,
 * entity codes or raw values. All text goes into one pooled StringBuilder, and callers compare its
 * length before and after a write to detect filters that added nothing.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Text;
using MiroLin.BL;
using MiroLin.BL.DB;
using MiroLin.BL.Localization;
using MiroLin.BL.SlidingDate;
using MiroLin.Tech.BL;
using MiroLin.Tech.BL.EntityTree;
using MiroLin.Tech.BL.Localization;
using MiroLin.Tech.BL.Users;
using MiroLin.Tools;
using MiroLin.Web;
using ALRIMEX.Web.Main.Models.FilterGridModel.ConfigurationModel.ModelHelpers;

namespace ALRIMEX.Web.Main.Controllers.ReadOnlyController
{
	public static class BuildFilterExpression
	{
		/// <summary>
		/// Null input throws, and an empty list returns SelectAll. SelectAll is also returned when
		/// no filter produces any text.
		/// </summary>
		public static string BuildConfigurationFilterDescription(List<ConfigurationFilterItem> filters, Type entityType)
		{
			if (filters == null)
			{
				throw new ArgumentNullException("filters");
			}
			if (filters.Count == 0)
			{
				return SR.SelectAll;
			}
			StringBuilder stringBuilder = PooledStringBuilder.Get(512);
			IReadOnlyList<EntityTreeItem> entityListItemsFull = EntityTreeBuilder.GetEntityListItemsFull(entityType);
			List<FilterExpressionFilter> commonFilters = new List<FilterExpressionFilter>();
			List<FilterExpressionFilter> filteringRowFilters = new List<FilterExpressionFilter>();
			// Each configuration item can hold several FilterItems, and every one becomes its own
			// entry paired with its item. It goes to the filtering-row list or the common list by
			// its own InFilteringRow flag.
			foreach (ConfigurationFilterItem item in filters.Where((ConfigurationFilterItem f) => !f.IsSetInMenu).ToList())
			{
				foreach (FilterItem filterItem in item.FilterList)
				{
					FilterExpressionFilter filterExpressionFilter = new FilterExpressionFilter
					{
						ConfigFilterItem = item,
						FilterItem = filterItem
					};
					if (filterItem.InFilteringRow)
					{
						filteringRowFilters.Add(filterExpressionFilter);
					}
					else
					{
						commonFilters.Add(filterExpressionFilter);
					}
				}
			}
			if (commonFilters.Count > 0)
			{
				AppendFiltersToExpression(commonFilters, entityListItemsFull, stringBuilder);
			}
			if (filteringRowFilters.Count > 0)
			{
				// A dashed line separates filtering-row filters from common ones, with an extra
				// line break first when common text exists. AppendLine ends the dashes so the next
				// filter starts on a new line.
				stringBuilder.AppendLine((stringBuilder.Length > 0) ? (Environment.NewLine + "---------------------------------") : "---------------------------------");
				AppendFiltersToExpression(filteringRowFilters, entityListItemsFull, stringBuilder);
			}
			// Each path hands the builder back to the pool exactly once, either through
			// GetStringAndRelease or through Free.
			if (stringBuilder.Length > 0)
			{
				return PooledStringBuilder.GetStringAndRelease(stringBuilder);
			}
			PooledStringBuilder.Free(stringBuilder);
			return SR.SelectAll;
		}

		private static void AppendFiltersToExpression(IList<FilterExpressionFilter> filters, IReadOnlyList<EntityTreeItem> entityProperties, StringBuilder strBuilder)
		{
			// The length at entry lets separators depend only on text written by this call, so the
			// first filter after the dashed line gets no leading And.
			int initialLength = strBuilder.Length;
			// All non-group filters are written before any OR group, whatever their order in the
			// input list.
			List<FilterExpressionFilter> andFilters = filters.Where((FilterExpressionFilter f) => !f.ConfigFilterItem.IsInOrGroup).ToList();
			foreach (FilterExpressionFilter item in andFilters)
			{
				// The separator is written before each filter that follows text from this call,
				// and taken back when the filter adds nothing.
				int lengthBefore = strBuilder.Length;
				if (strBuilder.Length > initialLength)
				{
					strBuilder.Append(Environment.NewLine).Append(SR.And)
						.Append(' ');
				}
				int textStart = strBuilder.Length;
				// Passing isFirstInSet true stops the callee from writing its own And, because the
				// separator is handled just above.
				AppendFilterToExpression(item, entityProperties, strBuilder, isFirstInSet: true);
				if (strBuilder.Length == textStart)
				{
					strBuilder.Length = lengthBefore;
				}
			}
			// OR groups are ordered by OrGroupNumber, and each group is joined to earlier text
			// with And. For filter A plus group 1 holding B and C, the result is A, a new line,
			// And (B, a new line, a tab, OR C).
			foreach (IGrouping<int, FilterExpressionFilter> orGroup in from f in filters
				where f.ConfigFilterItem.IsInOrGroup
				group f by f.ConfigFilterItem.OrGroupNumber into f
				orderby f.Key
				select f)
			{
				int groupStart = strBuilder.Length;
				if (strBuilder.Length > initialLength)
				{
					strBuilder.Append(Environment.NewLine).Append(SR.And)
						.Append(' ');
				}
				strBuilder.Append('(');
				bool isFirstInSet = true;
				foreach (FilterExpressionFilter orFilter in orGroup)
				{
					int lengthBefore = strBuilder.Length;
					AppendFilterToExpression(orFilter, entityProperties, strBuilder, isFirstInSet, isInOrGroup: true);
					// The flag flips only after the first filter that actually writes text, so a
					// skipped leading filter does not leave the next one with an OR prefix.
					if (isFirstInSet && strBuilder.Length > lengthBefore)
					{
						isFirstInSet = false;
					}
				}
				// When no filter in the group wrote anything, the length is cut back to
				// groupStart, removing both the And separator and the opening parenthesis.
				if (isFirstInSet)
				{
					strBuilder.Length = groupStart;
					continue;
				}
				strBuilder.Append(')');
			}
		}

		private static void AppendFilterToExpression(FilterExpressionFilter filter, IReadOnlyList<EntityTreeItem> entityProperties, StringBuilder strBuilder, bool isFirstInSet, bool isInOrGroup = false)
		{
			ConfigurationFilterItem configurationFilterItem = filter.ConfigFilterItem;
			FilterItem filterItem = filter.FilterItem;
			// The filter's PropertyPath is matched against each tree item's Value, and the first
			// match supplies the caption and the fallback type.
			EntityTreeItem entityTreeItem = entityProperties.FirstOrDefault((EntityTreeItem p) => p.Value == configurationFilterItem.PropertyPath);
			// Filters whose property path is not in the entity tree, and IsNull/IsNotNull filters,
			// add nothing at all. The caller takes back any separator written for such a filter.
			if (entityTreeItem == null || filterItem.Operator == FilterOperator.Null || filterItem.Operator == FilterOperator.NotNull)
			{
				return;
			}
			if (!isInOrGroup && !isFirstInSet)
			{
				strBuilder.Append(SR.And).Append(' ');
			}
			else if (isInOrGroup && !isFirstInSet)
			{
				strBuilder.Append(Environment.NewLine).Append('\t').Append(SR.OR)
					.Append(' ');
			}
			strBuilder.Append(entityTreeItem.HieroglyphName.NonHieroglyphName).Append(' ');
			if (filterItem.IsNot)
			{
				strBuilder.Append(SR.Not).Append(' ');
			}
			// In is the only operator whose values may be shown as a parenthesised list; for all
			// others just the first value is printed.
			string filterOperatorAndValueDescription = GetFilterOperatorAndValueDescription(filterItem.FilterValue, filterItem.Operator, configurationFilterItem.FilterReturnType ?? entityTreeItem.Type, filterItem.Operator == FilterOperator.In, configurationFilterItem.PropertyPath, configurationFilterItem.ColumnFunction, filterItem.IsValueAnotherProp);
			strBuilder.Append(filterOperatorAndValueDescription);
		}

		/// <summary>
		/// Name matching ignores case. Parse failures come back as false instead of an exception,
		/// and the caller then keeps the original text.
		/// </summary>
		private static bool TryParseEnum(Type enumType, string value, out object result)
		{
			try
			{
				result = Enum.Parse(enumType, value, true);
				return true;
			}
			catch (Exception e) when (e is ArgumentException || e is OverflowException)
			{
				result = null;
				return false;
			}
		}

		/// <summary>
		/// The result is the lowercased localized operator caption, a space, then the value
		/// description. A blank value leaves just the caption and a trailing space.
		/// </summary>
		public static string GetFilterOperatorAndValueDescription(string stringFilterValue, FilterOperator filterOperator, Type filterType, bool allowMultipleValues, string filterPropertyPath = null, ColumnFunction columnFunction = ColumnFunction.None, bool isValueAnotherProp = false)
		{
			if (filterType == null)
			{
				throw new ArgumentNullException("filterType");
			}
			PropertyPathInfo propertyPathInfo = (string.IsNullOrEmpty(filterPropertyPath) ? null : new PropertyPathInfo(filterPropertyPath));
			string operatorCaption = LocalizationHelper.GetEnumElementCaption<FilterOperator>(filterOperator.ToString());
			string valueDescription = string.Empty;
			if (string.IsNullOrWhiteSpace(stringFilterValue))
			{
				return operatorCaption.ToLowerInvariant() + " " + valueDescription;
			}
			if (isValueAnotherProp)
			{
				// A value that names another property is shown as that property's path from the
				// root, without quotes.
				PropertyPathInfo valuePathInfo = new PropertyPathInfo(stringFilterValue);
				valueDescription = valuePathInfo.PropertyPathFromRoot;
			}
			else if (filterType == typeof(DateTime) || filterType == typeof(DateTime?))
			{
				if (columnFunction != ColumnFunction.None)
				{
					// When a column function is applied, the date value is shown as typed, in
					// quotes, with no date parsing.
					valueDescription = "\"" + stringFilterValue + "\"";
				}
				else
				{
					// The date-and-time format is used only when a property path was given and the
					// mapping marks that property as a date with time. Otherwise only the short
					// date format is used.
					string dateFormat = ((propertyPathInfo is not null && MappingConventionChecks.IsDateWithTime(propertyPathInfo.PropertyEntityType, propertyPathInfo.PropertyName)) ? UserCultureLocalizationHelper.ShortDateWithTimeFormat : UserCultureLocalizationHelper.ShortDateFormat);
					// Sliding-date text is preferred. The concrete date conversion runs only when
					// no sliding text comes back.
					string slidingDateText = SlidingDateCalculator.ConvertToText(stringFilterValue, dateFormat);
					if (!string.IsNullOrWhiteSpace(slidingDateText))
					{
						valueDescription = "\"" + slidingDateText + "\"";
					}
					else
					{
						DateTime dateTime = (DateTime)new FilterParameterConverter(filterType).ConvertValue(stringFilterValue);
						valueDescription = "\"" + dateTime.ToString(dateFormat) + "\"";
					}
				}
			}
			else
			{
				StringBuilder strBuilder = PooledStringBuilder.Get(512);
				// Both ';' and ',' split values, so "1;2,3" gives three parts. Empty parts are
				// kept and show up as "".
				string[] values = stringFilterValue.Split(';', ',');
				List<string> list = new List<string>();
				foreach (string value in values)
				{
					string inputString = value;
					if (filterType.IsEnum)
					{
						// For enums, "true" and "false" become "1" and "0" before parsing, so a
						// boolean stored against an enum resolves to the member with that value.
						if (bool.TryParse(inputString, out var boolValue))
						{
							inputString = Convert.ToInt32(boolValue).ToStringInvariant();
						}
						if (TryParseEnum(filterType, inputString, out var enumValue))
						{
							inputString = LocalizationHelper.GetEnumElementCaptionForCult(enumValue.ToString(), filterType, CultureInfo.CurrentCulture);
						}
					}
					else if (propertyPathInfo is not null && propertyPathInfo.PropertyName == "Id" && (EntityExtenderHelperEx.IsEntityExtender(propertyPathInfo.PropertyRealEntityType) || propertyPathInfo.PropertyRealEntityType.GetProperty("Code") != null))
					{
						// An Id filter on an entity type that has a Code property, or is an entity
						// extender, loads the entity from its repository. For extenders, Code is
						// read from the Master. If no entity or no code is found, the raw id text
						// is kept.
						object id = new FilterParameterConverter(propertyPathInfo.PropertyType).ConvertValue(value);
						if (id != null)
						{
							IEntity entity = (IEntity)RepositoryHelper.GetRepositoryByType(propertyPathInfo.PropertyRealEntityType).Get(id);
							if (EntityExtenderHelperEx.IsEntityExtender(propertyPathInfo.PropertyRealEntityType))
							{
								entity = ((IEntityExtender)entity)?.Master;
							}
							string code = ((entity != null) ? entity.GetType().GetPropertyOrRaise("Code").GetValue(entity)
								?.ToString() : null);
							if (!string.IsNullOrWhiteSpace(code))
							{
								inputString = code;
							}
						}
					}
					list.Add("\"" + inputString + "\"");
				}
				// Parentheses are used only when multiple values are allowed and more than one
				// part exists. Otherwise only the first part is shown, so "1;2" with Equal becomes
				// "1" in quotes.
				if (allowMultipleValues && list.Count > 1)
				{
					strBuilder.AppendFormat(Cult.Inv(), "({0})", string.Join(", ", list));
				}
				else
				{
					strBuilder.Append(list[0]);
				}
				valueDescription = PooledStringBuilder.GetStringAndRelease(strBuilder);
			}
			return operatorCaption.ToLowerInvariant() + " " + valueDescription;
		}
	}

	/// <summary>
	/// Holds one FilterItem together with its owning configuration item, so rendering can read the
	/// property path and OR group from the item and the operator and value from the FilterItem.
	/// </summary>
	internal class FilterExpressionFilter
	{
		public ConfigurationFilterItem ConfigFilterItem { get; set; }

		public FilterItem FilterItem { get; set; }
	}
}
