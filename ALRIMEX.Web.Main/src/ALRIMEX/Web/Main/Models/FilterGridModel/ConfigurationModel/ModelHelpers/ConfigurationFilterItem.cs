/*
 * Translates grid filters between the Kendo filter format, the business-layer FilterParameter and
 * EntityFilterParameter types, and this view-model form, which holds a property path plus a list
 * of FilterItem entries. ParseKendoFilter parses a Kendo filter string and walks its descriptor
 * tree recursively, emitting one item per leaf descriptor. Each leaf is matched against the view's
 * regular and calculated columns, and its operator and value are normalised by
 * FromKendoFilterItem. The implicit operators read and write only the first FilterItem. Not-equal
 * filters on calculated columns get OR-group numbers from a static per-process dictionary that is
 * shared by every caller.
 */
using System;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.Linq;
using AutoMapper;
using MiroLin.BL;
using MiroLin.BL.DB;
using MiroLin.BL.EntityConfiguration;
using MiroLin.BL.Localization;
using MiroLin.BL.Serialization;
using MiroLin.Tech.BL.EntityProjectionSettings;
using MiroLin.Tools;
using Kendo.Mvc;
using FilterOperator = MiroLin.BL.FilterOperator;
using KendoFilterOperator = Kendo.Mvc.FilterOperator;

namespace ALRIMEX.Web.Main.Models.FilterGridModel.ConfigurationModel.ModelHelpers
{
	public class ConfigurationFilterItem
	{
		/// <summary>
		/// Holds the OR-group numbers handed out by SetGroupNumber, keyed by property name; it is
		/// created lazily through EntityTypesCalcProps.
		/// </summary>
		private static Dictionary<string, int> _entityTypesOfCalcProps;
		private static readonly object _groupNumberLock = new object();

		public string PropertyPath { get; set; }
		public string FieldExpressionName { get; set; }
		public ColumnFunction ColumnFunction { get; set; }
		public List<FilterItem> FilterList { get; set; }
		public bool IsRequired { get; set; }
		public bool IsSetInMenu { get; set; }
		public bool IsInOrGroup { get; set; }
		public int OrGroupNumber { get; set; }
		public string CalcColumnPropPath { get; set; }
		/// <summary>
		/// True when the item filters one input of a calculated column rather than an ordinary
		/// property.
		/// </summary>
		public bool IsPartOfCalcColumn => !CalcColumnPropPath.IsNullOrEmpty();
		public Type FilterReturnType { get; set; }

		/// <summary>
		/// The lazy creation is not locked by itself; SetGroupNumber reaches it only while holding
		/// _groupNumberLock.
		/// </summary>
		public static Dictionary<string, int> EntityTypesCalcProps => _entityTypesOfCalcProps ?? (_entityTypesOfCalcProps = new Dictionary<string, int>());

		/// <summary>
		/// StartsWith and EndsWith both map to Like, so the wildcard position is carried in the
		/// value instead: GetFilterOperator adds '%', and GetKendoFilterOperator reads it back.
		/// IsNotEqualTo has no entry and is expressed as Equal with IsNot set.
		/// </summary>
		public static Dictionary<KendoFilterOperator, FilterOperator> FilterMapping { get; } = new Dictionary<KendoFilterOperator, FilterOperator>
		{
			{KendoFilterOperator.IsLessThan, FilterOperator.LessThan},
			{KendoFilterOperator.IsLessThanOrEqualTo, FilterOperator.LessThanOrEqual},
			{KendoFilterOperator.IsEqualTo, FilterOperator.Equal},
			{KendoFilterOperator.IsGreaterThanOrEqualTo, FilterOperator.GreaterThanOrEqual},
			{KendoFilterOperator.IsGreaterThan, FilterOperator.GreaterThan},
			{KendoFilterOperator.StartsWith, FilterOperator.Like},
			{KendoFilterOperator.EndsWith, FilterOperator.Like},
			{KendoFilterOperator.Contains, FilterOperator.Contains},
			{KendoFilterOperator.DoesNotContain, FilterOperator.DoesNotContain},
			{KendoFilterOperator.IsContainedIn, FilterOperator.In},
			{KendoFilterOperator.IsNull, FilterOperator.Null},
			{KendoFilterOperator.IsNotNull, FilterOperator.NotNull}
		};


		public ConfigurationFilterItem()
		{
			FilterList = new List<FilterItem>();
		}

		/// <summary>
		/// Builds an item holding exactly one FilterItem with the given operator, value and
		/// negation.
		/// </summary>
		public ConfigurationFilterItem(PropertyPathInfo propPath, string filterValue, FilterOperator @operator = FilterOperator.Equal, bool isNot = false)
		{
			PropertyPath = (string) propPath;
			FilterList = new List<FilterItem>
			{
				new FilterItem
				{
					Operator = @operator,
					FilterValue = filterValue,
					IsNot = isNot
				}
			};
		}

		/// <summary>
		/// Evaluated lazily. A null sequence yields nothing, and each parameter goes through the
		/// EntityFilterParameter conversion, so a null element yields a null item.
		/// </summary>
		public static IEnumerable<ConfigurationFilterItem> ConvertToConfigurationFilterList(IEnumerable<EntityFilterParameter> filterParams)
		{
			if (filterParams == null)
			{
				yield break;
			}

			foreach (var param in filterParams)
			{
				yield return param;
			}
		}

		/// <summary>
		/// Only the first FilterItem is used; a null item or an empty list gives null. The property
		/// type prefers FilterReturnType, which is set from a column expression's return type, over
		/// the type of the path itself.
		/// </summary>
		public static implicit operator FilterParameter(ConfigurationFilterItem filterItem)
		{
			if (filterItem?.FilterList == null || filterItem.FilterList.Count == 0)
				return null;

			var propPath = (PropertyPathInfo) filterItem.PropertyPath;
			var result = new FilterParameter(propPath)
			{
				Operator = filterItem.FilterList[0].Operator,
				IsNot = filterItem.FilterList[0].IsNot,
				PropertyValue = filterItem.FilterList[0].FilterValue,
				PropertyType = filterItem.FilterReturnType ?? propPath.PropertyType,
				IsValueAnotherProp = filterItem.FilterList[0].IsValueAnotherProp,
				ColumnAliasForValue = filterItem.FilterList[0].ColumnAliasForValue,
				HasAggregates = filterItem.FilterList[0].HasAggregates,
				Aggregates = filterItem.FilterList[0].Aggregates,
				IsInOrGroup = filterItem.IsInOrGroup,
				OrGroupNumber = filterItem.OrGroupNumber,
				FieldExpressionName = filterItem.FieldExpressionName
			};

			return result;
		}

		/// <summary>
		/// Rebuilds the path from the entity type and the relative path so it can be stored with
		/// its root. OR-group, calculated-column and expression fields are not filled and keep
		/// their defaults.
		/// </summary>
		public static implicit operator ConfigurationFilterItem(FilterParameter filterItem)
		{
			if (filterItem == null)
				return null;

			var propPath = new PropertyPathInfo(filterItem.EnityType, filterItem.PropertyPath);
			var result = new ConfigurationFilterItem
			{
				PropertyPath = propPath.PropertyPathWithRoot,
				FilterReturnType = filterItem.PropertyType,
				FilterList = new List<FilterItem>
				{
					new FilterItem
					{
						FilterValue = filterItem.PropertyValue,
						IsValueAnotherProp = filterItem.IsValueAnotherProp,
						Operator = filterItem.Operator,
						IsNot = filterItem.IsNot,
						ColumnAliasForValue = filterItem.ColumnAliasForValue,
						HasAggregates = filterItem.HasAggregates,
						Aggregates = filterItem.Aggregates
					}
				}
			};
			return result;
		}

		/// <summary>
		/// Copies every flag, including InFilteringRow and Order, into a single FilterItem.
		/// FilterReturnType is not set here.
		/// </summary>
		public static implicit operator ConfigurationFilterItem(EntityFilterParameter filterParam)
		{
			if (filterParam == null)
				return null;

			var propPath = (PropertyPathInfo) filterParam.PropertyPath;

			var result = new ConfigurationFilterItem
			{
				PropertyPath = propPath.PropertyPathWithRoot,
				IsInOrGroup = filterParam.IsInOrGroup,
				IsRequired = filterParam.IsRequired,
				OrGroupNumber = filterParam.OrGroupNumber,
				CalcColumnPropPath = filterParam.CalcColumnPropPath,
				IsSetInMenu = filterParam.IsSetInMenu,
				FieldExpressionName = filterParam.FieldExpressionName,
				ColumnFunction = filterParam.ColumnFunction,
				FilterList = new List<FilterItem>
				{
					new FilterItem
					{
						FilterValue = filterParam.FilterPropertyValue,
						IsValueAnotherProp = filterParam.IsValueAnotherProp,
						Operator = filterParam.Operator,
						IsNot = filterParam.IsNot,
						InFilteringRow = filterParam.InFilteringRow,
						ColumnAliasForValue = filterParam.FilterColumnAliasForValue,
						HasAggregates = filterParam.HasAggregates,
						Aggregates = filterParam.Aggregates,
						Order = filterParam.Order
					}
				}
			};

			return result;
		}

		/// <summary>
		/// Like the FilterParameter conversion, this reads only the first FilterItem. The type is
		/// written as the path's own type name, ignoring FilterReturnType. FieldExpressionName and
		/// ColumnFunction are not carried over.
		/// </summary>
		public static implicit operator EntityFilterParameter(ConfigurationFilterItem filterItem)
		{
			if (filterItem?.FilterList == null || filterItem.FilterList.Count == 0)
				return null;

			var propPath = (PropertyPathInfo) filterItem.PropertyPath;

			var result = new EntityFilterParameter
			{
				PropertyPath = propPath.PropertyPathWithRoot,
				Operator = filterItem.FilterList[0].Operator,
				IsNot = filterItem.FilterList[0].IsNot,
				FilterPropertyValue = filterItem.FilterList[0].FilterValue,
				IsValueAnotherProp = filterItem.FilterList[0].IsValueAnotherProp,
				HasAggregates = filterItem.FilterList[0].HasAggregates,
				Aggregates = filterItem.FilterList[0].Aggregates,
				IsInOrGroup = filterItem.IsInOrGroup,
				OrGroupNumber = filterItem.OrGroupNumber,
				CalcColumnPropPath = filterItem.CalcColumnPropPath,
				PropertyType = propPath.PropertyType.ToString(),
				IsRequired = filterItem.IsRequired,
				InFilteringRow = filterItem.FilterList[0].InFilteringRow,
				FilterColumnAliasForValue = filterItem.FilterList[0].ColumnAliasForValue,
				IsSetInMenu = filterItem.IsSetInMenu,
				Order = filterItem.FilterList[0].Order
			};
			// Attaches the parsed path to the result after the string path has been set above.
			result.SetPropertyPathInfo(propPath);
			return result;
		}

		/// <summary>
		/// Throws if guiParamsView is null. Setting filterByPresentedViewColumns drops filters on
		/// fields that the view does not show.
		/// </summary>
		public static List<ConfigurationFilterItem> ParseKendoFilter(string filter, EntityViewParameters guiParamsView, bool filterByPresentedViewColumns = false)
		{
			if (guiParamsView == null)
			{
				throw new ArgumentNullException(nameof(guiParamsView));
			}

			var resultItems = new List<ConfigurationFilterItem>();


			// Only the filter part of the grid command is used, so page, size, sort and group are
			// given as zero or empty.
			var command = GridCommand.Parse(0, 0, "", "", filter);

			// Candidate calculated columns are those that are calculated and not mapped; both
			// conditions are needed.
			var calcColumns = guiParamsView.Columns.Where(col => !col.IsMappedColumn && col.GetPropertyPathInfo().IsCalculated).ToList();

			foreach (var descriptor in command.FilterDescriptors)
			{
				KendoFilterDescriptorToConfigurationFilterItems(
					descriptor,
					resultItems,
					calcColumns,
					guiParamsView.Columns.AsReadOnlyCollection(),
					filterByPresentedViewColumns);
			}

			return resultItems;
		}

		/// <summary>
		/// Recursive: a composite descriptor passes its own And/Or logic down to its children, and
		/// a leaf adds at most one item to output. Because of this, an Or anywhere above a leaf
		/// marks it IsInOrGroup.
		/// </summary>
		public static void KendoFilterDescriptorToConfigurationFilterItems(IFilterDescriptor descriptor, List<ConfigurationFilterItem> output, IReadOnlyCollection<EntityViewColumnParameter> calcColumns, IReadOnlyCollection<EntityViewColumnParameter> columns, bool filterByPresentedViewColumns = false, FilterCompositionLogicalOperator logicalOperator = FilterCompositionLogicalOperator.And)
		{
			if (output == null)
			{
				throw new ArgumentNullException(nameof(output));
			}

			if (descriptor is FilterDescriptor desc)
			{
				var value = desc.Value?.ToString();

				// Keeps the member as sent by the grid, before it is rewritten below. A calculated
				// column is matched on this value unless a "parent" payload replaces it.
				var mainPropFieldName = desc.Member;

				FieldExpression columnExpression = null;
				var regularColumn = columns
					.FirstOrDefault(col => !col.IsForCalculation && col.GetColumnName() == desc.Member);
				if (regularColumn != null)
				{
					if (regularColumn.ColumnExpression == null)
					{
						// Without a column expression, a calculated column is filtered through its
						// main calculated property, and any other column through its plain
						// property path.
						desc.Member = regularColumn.GetPropertyPathInfo().IsCalculated
							? regularColumn.GetPropertyPathInfo().MainCalcProperty.PropertyPath_AsFieldName
							: regularColumn.PropertyPath;
					}
					else
					{
						desc.Member = regularColumn.GetPropertyPathInfo().PropertyPath_AsFieldName;
						columnExpression = regularColumn.ColumnExpression;
					}
				}

				// A value holding a "parent" key is JSON that names the calculated column as
				// parent and carries the real value. Doubled backslashes are collapsed before
				// parsing. Example: {"parent":"Total","value":"5"} sets mainPropFieldName to
				// "Total" and value to "5".
				if (value?.Contains("\"parent\":") == true)
				{
					var schema = new
					{
						parent = "",
						value = ""
					};

					var typedItem = JSON.DeserializeAnonymousType(value.Replace("\\\\", "\\"), schema);
					mainPropFieldName = typedItem.parent;
					value = typedItem.value;
					desc.Member = new PropertyPathInfo(desc.Member).PropertyPath_AsFieldName;
				}

				// Finds a calculated column whose own field name equals mainPropFieldName and
				// whose calculation inputs include the member.
				var calcCol = calcColumns
					.FirstOrDefault(col =>
					{
						var propPath = col.GetPropertyPathInfo();
						return propPath.PropertiesForCalculation.Count > 0
							&& propPath.PropertyPath_AsFieldName == mainPropFieldName
							&& propPath.PropertiesForCalculation.Any(t => t.PropertyPath_AsFieldName == desc.Member);
					});

				if (calcCol == null)
				{
					// In view-only mode, the leaf is skipped unless the member is a shown regular
					// column or an input of some calculated column.
					if (filterByPresentedViewColumns && regularColumn == null
						&& !columns.Any(c => c.GetPropertyPathInfo().IsCalculated && c.GetPropertyPathInfo().PropertiesForCalculation
							.Any(calcProp => calcProp.PropertyPath_AsFieldName == desc.Member)))
					{
						return;
					}

					// This looser match needs only the member to be an input; the column path is
					// recorded as CalcColumnPropPath.
					var filterCalcCol = calcColumns
						.FirstOrDefault(col => 
							col.GetPropertyPathInfo().PropertiesForCalculation.Any(propPath => desc.Member == propPath.PropertyPath_AsFieldName || desc.Member == propPath));
					var filterCalcColPath = filterCalcCol?.PropertyPath;

					var groupNumber = 0;
					var isInOrGroup = false;
					// Only a not-equal on an input of a calculated column with filterable
					// subfields gets a real group number. An Or parent alone sets IsInOrGroup but
					// leaves the number at 0.
					if (filterCalcCol != null && desc.Operator == KendoFilterOperator.IsNotEqualTo && !filterCalcCol.GetPropertyPathInfo().FilterableSubfields.IsNullOrEmpty())
					{
						isInOrGroup = true;
						SetGroupNumber(new PropertyPathInfo(filterCalcColPath).PropertyName, out groupNumber);
					}

					if (logicalOperator == FilterCompositionLogicalOperator.Or)
					{
						isInOrGroup = true;
					}

					var filterItem = new ConfigurationFilterItem
					{
						PropertyPath = desc.Member,
						FilterList = new List<FilterItem>(),
						FieldExpressionName = columnExpression?.Name,
						IsInOrGroup = isInOrGroup,
						OrGroupNumber = groupNumber,
						CalcColumnPropPath = filterCalcColPath,
						ColumnFunction = columnExpression?.ColumnFunction ?? ColumnFunction.None,
						FilterReturnType = columnExpression?.ReturnType
					};
					var ppi = new PropertyPathInfo(desc.Member);
					var item = FromKendoFilterItem(desc, ppi, columnExpression);
					// When the operator cannot be translated, the item is still added but with an
					// empty FilterList, and the implicit conversions then return null for it.
					if (item != null)
					{
						filterItem.FilterList.Add(item);
					}
					output.Add(filterItem);
				}
				else
				{
					// Skipped in view-only mode when the matched calculated column is not among
					// the view's columns.
					if (filterByPresentedViewColumns && (columns.All(col => col.PropertyPath != calcCol.PropertyPath)))
					{
						return;
					}

					var calcPropsPath = calcCol.GetPropertyPathInfo();

					if (calcPropsPath.PropertiesForCalculation.IsNullOrEmpty() || calcPropsPath.FilterableSubfields.IsNullOrEmpty())
					{
						return;
					}

					bool isNot = false;
					bool isInOrGroup = false;
					var groupNumber = 0;
					var filterOperator = FilterOperator.Equal;
					var kendOperator = desc.Operator;
					// Operators that are neither mapped nor IsNotEqualTo fall back to Equal.
					// Unlike FromKendoFilterItem, this path adds no '%' for StartsWith or
					// EndsWith.
					if (FilterMapping.ContainsKey(kendOperator))
					{
						filterOperator = FilterMapping[kendOperator];
					}
					else if (kendOperator == KendoFilterOperator.IsNotEqualTo)
					{
						isNot = true;
						isInOrGroup = true;
						filterOperator = FilterOperator.Equal;
						SetGroupNumber(calcPropsPath.PropertyName, out groupNumber);
					}

					if (logicalOperator == FilterCompositionLogicalOperator.Or)
					{
						isInOrGroup = true;
					}

					string calcValue = null;
					var propCalcPath = desc.Member;
					var calcProp = calcPropsPath.PropertiesForCalculation.FirstOrDefault(t => t.PropertyPath_AsFieldName == desc.Member);
					if (calcProp is not null)
					{
						// The position of the input in PropertiesForCalculation picks the matching
						// value converter. With no converter the raw value is kept; if the
						// converter returns null, nothing is added.
						var filterIndex = calcPropsPath.PropertiesForCalculation.IndexOf(calcProp);
						var calcFunc = calcPropsPath.FilterCalcExpression(filterIndex);
						calcValue = calcFunc == null ? value : calcFunc(value);
					}

					if(calcValue == null)
					{
						return;
					}

					var configurationFilterItem = new ConfigurationFilterItem
					{
						PropertyPath = propCalcPath, //any calc property name - configuration view/filter don't know which property actually will be sent to sql, parsing will be done later
						IsInOrGroup = isInOrGroup,
						OrGroupNumber = groupNumber,
						CalcColumnPropPath = calcCol.PropertyPath,
						FilterList = new List<FilterItem>
						{
							new FilterItem
							{
								Operator = filterOperator,
								IsNot = isNot,
								FilterValue = calcValue
							}
						}
					};
					output.Add(configurationFilterItem);
				}

				return;
			}

			if (descriptor is CompositeFilterDescriptor compositeFilter)
			{
				var logic = compositeFilter.LogicalOperator;
				foreach (var innerDescriptor in compositeFilter.FilterDescriptors)
				{
					KendoFilterDescriptorToConfigurationFilterItems(innerDescriptor, output, calcColumns, columns, filterByPresentedViewColumns, logic);
				}
			}
		}

		/// <summary>
		/// A self-map so that AutoMapper can copy one ConfigurationFilterItem onto another.
		/// </summary>
		public class ConfigurationFilterItemMapper : Profile
		{
			public ConfigurationFilterItemMapper()
			{
				this.CreateMap<ConfigurationFilterItem, ConfigurationFilterItem>();
			}
		}

		/// <summary>
		/// Returns null for operators missing from FilterMapping. For the two Like cases it sets
		/// the wildcard that the caller wraps around the value, e.g. StartsWith "ab" becomes "ab%".
		/// </summary>
		private static FilterOperator? GetFilterOperator(KendoFilterOperator kendOperator, ref string valPrefix, ref string valSuffix)
		{
			if (!FilterMapping.ContainsKey(kendOperator))
			{
				return null;
			}
			else
			{
				switch (kendOperator)
				{
					case KendoFilterOperator.StartsWith:
					{
						valSuffix = "%";
						return FilterMapping[kendOperator];
					}
					case KendoFilterOperator.EndsWith:
					{
						valPrefix = "%";
						return FilterMapping[kendOperator];
					}
					default:
					{
						return FilterMapping[kendOperator];
					}
				}
			}
		}

		/// <summary>
		/// Reverse lookup that strips the wildcard from value. "abc%" gives StartsWith with value
		/// "abc", and "%abc" gives EndsWith with "abc". A trailing '%' is checked first, so "%abc%"
		/// gives StartsWith with "%abc". A Like value of one character or with no '%' gives null.
		/// </summary>
		public static KendoFilterOperator? GetKendoFilterOperator(FilterOperator oper, ref string value)
		{
			if (!FilterMapping.Any(t => t.Value == oper))
				return null;
			if (oper != FilterOperator.Like)
				return FilterMapping.First(t => t.Value == oper).Key;
			if (value?.Length > 1)
			{
				if (value[value.Length - 1] == '%')
				{
					value = value.Remove(value.Length - 1);
					return KendoFilterOperator.StartsWith;
				}
				else if (value[0] == '%')
				{
					value = value.Substring(1);
					return KendoFilterOperator.EndsWith;
				}
			}
			return null;
		}


		/// <summary>
		/// Returns null only when the operator has no translation. Not-equal and does-not-contain
		/// are both expressed as a positive operator with IsNot set.
		/// </summary>
		private static FilterItem FromKendoFilterItem(FilterDescriptor desc, PropertyPathInfo ppi, FieldExpression columnExpression)
		{
			var filterItem = new FilterItem();
			var valPrefix = string.Empty;
			var valSuffix = string.Empty;

			// A column expression's return type takes precedence over the property type when the
			// value format is chosen.
			var propType = columnExpression?.ReturnType ?? ppi.PropertyType;

			var isNot = false;
			FilterOperator? filterOperator;
			if (desc.Operator == KendoFilterOperator.IsNotEqualTo)
			{
				isNot = true;
				filterOperator = FilterOperator.Equal;
			}
			else if (desc.Operator == KendoFilterOperator.DoesNotContain)
			{
				isNot = true;
				filterOperator = FilterOperator.Contains;
			}
			else
			{
				filterOperator = GetFilterOperator(desc.Operator, ref valPrefix, ref valSuffix);
				if (!filterOperator.HasValue)
				{
					return null;
				}
			}


			filterItem.Operator = filterOperator.Value;
			filterItem.IsNot = isNot;

			// A null value becomes an empty string but still receives the wildcard, so StartsWith
			// with no value yields "%".
			if (desc.Value == null)
			{
				filterItem.FilterValue = string.Empty;
			}
			else if (columnExpression?.ValueParser != null)
			{
				filterItem.FilterValue = columnExpression.ValueParser.LocalizedStringToValue((desc.Value).ToString());
			}
			else
			{
				if (propType == typeof(DateTime) || propType == typeof(DateTime?))
				{
					// Dates are parsed and re-written with either the date-time or the date-only
					// format, depending on whether the entity marks the property as date with
					// time.
					var datetimeFormat = ppi.PropertyEntityType.IsDateWithTime(ppi.PropertyName) ? BaseLocalizationHelper.CSharpDateTimeFormat : BaseLocalizationHelper.CSharpDateFormat;
					var date = desc.Value is DateTime ? (DateTime)desc.Value : DateTime.ParseExact(desc.Value.ToString(), datetimeFormat, null);
					filterItem.FilterValue = date.ToString(datetimeFormat);
				}
				else if ((propType == typeof(decimal) || propType == typeof(decimal?)) && desc.Value is double decimalSource)
				{
					// G17 gives a round-trip string for the double before it is parsed as decimal
					// in the current culture. With two configured decimals, 12.5 becomes "12.50".
					// Without a configuration, "F" uses the culture's default number of decimal
					// digits.
					filterItem.FilterValue = decimalSource.ToString("G17");
					var decVal = decimal.Parse(filterItem.FilterValue);
					filterItem.FilterValue = EntityConfigurationHelper.TryGetDecimalConfiguration(ppi, out var decimalCount)
							? decVal.ToString("F" + decimalCount.ToStringInvariant())
							: decVal.ToString("F");
				}
				else if ((propType == typeof(long) || propType == typeof(long?)) && desc.Value is double longSource)
				{
					// For example, 42.0 gives "42" from G17 and is re-written invariantly as "42".
					filterItem.FilterValue = longSource.ToString("G17");
					var longVal = long.Parse(filterItem.FilterValue);
					filterItem.FilterValue = longVal.ToStringInvariant();
				}
				else
				{
					filterItem.FilterValue = (desc.Value)?.ToString();
				}
			}
			filterItem.FilterValue = valPrefix + filterItem.FilterValue + valSuffix;
			return filterItem;
		}

		private static void SetGroupNumber(string calcColName, out int groupNumber)
		{
			// Group numbers are handed out per name for the whole process and are never released.
			// The first new name gets 1, the next 2, and so on. The dictionary is static and
			// shared by concurrent requests, so access here is locked.
			lock (_groupNumberLock)
			{
				if (EntityTypesCalcProps.TryGetValue(calcColName, out groupNumber) == true)
				{
					return;
				}
				// Count + 1 yields a new number only because entries are never removed; removing
				// one through the public EntityTypesCalcProps would let a later name reuse a
				// number.
				groupNumber = EntityTypesCalcProps.Keys.Count + 1;
				EntityTypesCalcProps.Add(calcColName, groupNumber);
			}
		}
	}
}
