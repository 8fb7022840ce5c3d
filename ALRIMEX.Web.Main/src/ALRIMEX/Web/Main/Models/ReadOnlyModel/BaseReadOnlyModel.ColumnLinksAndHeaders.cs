/*
 * Builds the link templates and header markup for the columns of a read-only entity grid.
 * GetColumnLink chooses between an empty link, a detail link, an aggregate list link and, in XEye
 * mode, a ticket link, and embeds "#=field#" placeholders that the client row template fills in.
 * GetColumnServerTemplate fills the same placeholders on the server: it reads the fields of a row
 * object by reflection and caches one link per path in _linkToEntityCache. GetColumnTitle and
 * GetHeaderHtmlAttributes produce the header text, with sort arrows, and a dictionary of
 * attributes describing filter types, calculated-column subfields and display flags. Small
 * predicates classify comment, indirect-reference and file-link columns.
 */
using System;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.Linq;
using System.Linq.Expressions;
using System.Reflection;
using System.Text;
using System.Web;
using MiroLin;
using MiroLin.BL;
using MiroLin.BL.DB;
using MiroLin.BL.Filtering;
using MiroLin.BL.Localization;
using MiroLin.BL.Serialization;
using MiroLin.BL.Validation;
using MiroLin.Tech.BL;
using MiroLin.Tech.BL.CalcFields;
using MiroLin.Tech.BL.Comments;
using MiroLin.Tech.BL.EntityProjectionSettings;
using MiroLin.Tech.BL.ExportImport;
using MiroLin.Tech.BL.XEye;
using MiroLin.Tools;
using MiroLin.Web;
using MiroLin.Web.Controllers.Tools;
using MiroLin.Web.Extenders;
using MiroLin.Web.Modularity;
using ALRIMEX.Web.Main.Models.ReadOnlyModel.IndirectColumnBuilder;
using NHibernate.Envers.Query;

namespace ALRIMEX.Web.Main.Models.ReadOnlyModel
{
	public partial class BaseReadOnlyModel<TEntity, TId> : FilterGridModel.BaseGridModel, FilterGridModel.IPredefinedSettings, IGridInitializer, IColumnsConfig
		where TEntity : IEntity<TId>
		where TId : IEquatable<TId>
	{
		// ------------------------------

		#region Get Column Link

		protected virtual FilterGridModel.ColumnLink GetColumnLink(PropertyPathInfo propertyPath)
		{
			if (propertyPath is null)
				throw new ArgumentNullException(nameof(propertyPath));
			// Entities whose controller category is exactly HiddenCategory get no link, except
			// ImportReject, which CheckIfHiddenControllerIsNeeded lets through; the check compares
			// GetType() directly, so it matches only that exact category type.
			if (propertyPath.PropertyRealEntityType.GetControllerCategoryForEntity().GetType() ==
				typeof(HiddenCategory) && !CheckIfHiddenControllerIsNeeded(propertyPath))
			{
				return FilterGridModel.ColumnLink.EmptyLink;
			}

			// The detail link targets the real entity type at the end of the path; an empty result
			// means the column gets no link at all.
			var linkStr = ControllerTools.GetDetailTaskLink(propertyPath.PropertyRealEntityType.FullName, MModelContext.UrlPrefix, GetBaseConstraint(propertyPath.PropertyRealEntityType.FullName));
			if (linkStr.IsNullOrEmpty())
				return FilterGridModel.ColumnLink.EmptyLink;
			// If the root type is A.B.Order and PropertyRealEntityPathFromRoot is "Customer",
			// GetRealEntityIdProperty returns "A_B_Order_Customer_Id", so the link ends in
			// "#=A_B_Order_Customer_Id#".
			string linkToEntry =
				linkStr
				+ "#=" + GetRealEntityIdProperty(propertyPath)  //Use 'id' property to define whether entry is visible
				+ "#";
			// Stays empty unless the aggregate branch below fills it.
			string dataAttributes = String.Empty;
			bool isFromDetailTable = propertyPath.IsFromDetail;
			// True when the column comes from an entity other than the grid's own EntityType.
			bool isFromOtherSection = propertyPath.RootEntityType != EntityType;
			
			//получаем ссылку на список UDF
			if (MappingConvention.IsUDF(propertyPath.RootEntityType))
			{
				// For UDF roots the aggregate branch is never taken; a property whose real entity
				// is the UDF root itself loses its link, and other UDF paths keep the detail link.
				if (propertyPath.PropertyRealEntityType == propertyPath.RootEntityType)
				{
					linkToEntry = string.Empty;
				}
			}
			else
				if (isFromDetailTable || (isFromOtherSection && !propertyPath.AdditionalValue.IsNullOrEmpty()))
				{
					//получаем ссылку на список 
					linkToEntry = GetAggregateColumnLink(propertyPath, out dataAttributes);
				}

			// Any non-empty link is replaced by the XEyeTicket detail link keyed on the ticket id
			// alias; only Item1 of the pair is used. Empty links stay empty.
			if (IsXEyeMode && !linkToEntry.IsNullOrEmpty())
			{
				linkToEntry = GetIndirectEntityLinks(
					new PropertyPathInfo(EntityType),
					PropertyPathInfo.New<XEyeTicket>((t) => t.Id)).Item1;
			}

			return new FilterGridModel.ColumnLink(linkToEntry, dataAttributes);
		}


		// получаем ссылку на список косвенно связанной сущности
		private (string, string) GetIndirectEntityLinks(PropertyPathInfo mainEntPPI,
			PropertyPathInfo indEntPPI)
		{
			var linkStr =
				ControllerTools.GetDetailTaskLink(indEntPPI.PropertyRealEntityType.FullName, MModelContext.UrlPrefix, GetBaseConstraint(indEntPPI.PropertyRealEntityType.FullName))
				; // Ссылка на список косвенно связанной сущности

			// The placeholder uses the alias generated for the Max aggregate of the indirect path,
			// so the grid query must select that column under the same alias.
			var indEntAlias = EntityExtenderHelperEx.GenerateColumnAlias(indEntPPI, AggregateFunction.Max);
			string linkToEntry =
				linkStr
				+ "#=" + indEntAlias  //Use 'id' property to define whether entry is visible
				+ "#";

			//получаем ссылку на список 
			var listUrl = ControllerTools.GetListTaskLink(indEntPPI.PropertyRealEntityType.FullName, MModelContext.UrlPrefix, GetBaseConstraint(indEntPPI.PropertyRealEntityType.FullName));
			// The #=...# placeholder stays unencoded, so the row template fills it with the value.
			listUrl = listUrl + "?filterValue=#=" + mainEntPPI.PropertyPath_AsFieldName + "#";
			// Item1 opens a single indirect entity; Item2 opens its list filtered by the main
			// entity's field value.
			return (linkToEntry, listUrl);
		}
		#endregion

		/// <summary>
		/// Only ImportReject keeps its link despite a hidden controller category.
		/// </summary>
		private static bool CheckIfHiddenControllerIsNeeded(PropertyPathInfo propertyPath)
		{
			return propertyPath.PropertyRealEntityType == typeof(ImportReject);
		}

		// ------------------------------

		#region Get Headers

		/// <remarks>Call only for column headers</remarks>
		private string GetColumnTitle(PropertyPathInfo propertyPath, AggregateFunction aggregate, string caption, out int shortTitleLength)
		{
			// A structure field path replaces the incoming path entirely before captions and
			// sorting are resolved.
			if (!string.IsNullOrWhiteSpace(propertyPath.StructureFieldPath))
			{
				propertyPath = new PropertyPathInfo(propertyPath.StructureFieldPath);
			}
			// Indirect-reference and comment-count columns show only an icon; the fixed length of
			// 3 is what is used when the header is collapsed.
			if (IsIndirecReferenceListColumn(propertyPath, caption, aggregate))
			{
				shortTitleLength = 3; // Символ, который будет отображен в случае сворачивания
				// The builder is resolved per root entity type by closing the open generic
				// IIndirectColumnBuilder<> over that type, then used through the non-generic
				// interface.
				var indirectColumnBuilder = (IIndirectColumnBuilder)IocContainer.Get(typeof(IIndirectColumnBuilder<>).MakeGenericType(propertyPath.RootEntityType));
				return "<span class='glyphicon " + indirectColumnBuilder.Glyphicon + "'></span>";
			}


			LocalizationHelper.GetColumnCaption(EntityType, propertyPath, out var title, aggregate, caption);

			// Запоминаем длину заголовка до добавления символов сортировки
			shortTitleLength = title.Length;

			// Returns the plain title when no sorting targets this column.
			if (_sortings.All(s => s.PropertyPathInfo != propertyPath)) return title;
			//Else there is sort

			var directionSort = _sortings.First(s => string.Equals((string)s.PropertyPathInfo, (string)propertyPath, StringComparison.InvariantCulture));
			string dirArrow =
				directionSort.Direction == OrderDirection.Asc
					? "&#8593;"
					: "&#8595;";
			//The text below means that the sorting is by several fields - there is a number near the arrow - sorting order
			string sortOrderDigit = (_sortings.Count > 1)
				? "<sup>" + (directionSort.Order + 1).ToStringInvariant() + "</sup>"
				: string.Empty;
			title = "<span class=\"grid-header-sort-dir\">" + dirArrow + sortOrderDigit + " </span>" + title;
			// Adds 2 for the rendered arrow and the space after it; the superscript digit is not
			// counted.
			shortTitleLength = shortTitleLength + 2;
			return title;
		}
		#endregion

		// ------------------------------

		#region GetColumnAttribute


		private string GetAggregateColumnLink(PropertyPathInfo propertyPathInfo, out string dataAttributes)
		{
			// The builder comes from a pool, so every return path releases it through
			// GetStringAndRelease.
			StringBuilder link = PooledStringBuilder.Get(capacity: 512);
			dataAttributes = string.Empty;
			var urlPropertyInfo = new PropertyPathInfo(EntityType);

			if (propertyPathInfo.IsFromDetail)
			{
				// Detail paths with more than one segment return an empty string, which
				// GetColumnLink treats as no link.
				var pathSplitted = propertyPathInfo.PropertyRealEntityPathFromRoot.Split('.');
				if (pathSplitted.Length > 1)
				{
					//link from collection is not supported, because we need two parameters - one - for section filter and other for detail collection filter
					return PooledStringBuilder.GetStringAndRelease(link);
				}

				link.Append(ControllerTools.GetListTaskLink(propertyPathInfo.PropertyRealEntityType.FullName, MModelContext.UrlPrefix, GetBaseConstraint(propertyPathInfo.PropertyRealEntityType.FullName)));
				// The anonymous object's property names become the data attribute names through
				// GetParamsAsDataAttributes.
				var parameters = new
				{
					roottype = urlPropertyInfo.RootEntityType.AssemblyQualifiedName,
					filterValue = urlPropertyInfo.PropertyPathFromRoot,
					destinationFilterValue = propertyPathInfo.PropertyRealEntityPathFromRoot
				};
				dataAttributes = GetParamsAsDataAttributes(parameters);
			}
			else if (propertyPathInfo.RootEntityType != EntityType && !string.IsNullOrWhiteSpace(propertyPathInfo.AdditionalValue))
			{
				// A column rooted in another section links to that root type's list; its filter
				// path is AdditionalValue + ".Id", e.g. "Owner.Id" for "Owner".
				link.Append(ControllerTools.GetListTaskLink(propertyPathInfo.RootEntityType.FullName, MModelContext.UrlPrefix, GetBaseConstraint(propertyPathInfo.RootEntityType.FullName)));
				var parameters = new
				{
					type = ClassesByIdRegistry.GetIdByTypeDirectlyFromAttribute(propertyPathInfo.RootEntityType),
					filterPath = propertyPathInfo.AdditionalValue + ".Id"
				};
				dataAttributes = GetParamsAsDataAttributes(parameters);
			}

			// When neither branch applied, nothing was appended and an empty string is returned.
			if (link.Length == 0) return PooledStringBuilder.GetStringAndRelease(link);
			link.Append('?');
			// Produces e.g. "<list url>?filterValue=#=<grid entity field>#", filled per row with
			// the grid entity's value.
			link.Append("filterValue=#=" + urlPropertyInfo.PropertyPath_AsFieldName + "#");

			return PooledStringBuilder.GetStringAndRelease(link);
		}



		/// <summary>
		/// Returns expression that converts value of ClientColumnTemplate to proper format if needed
		/// </summary>
		private string GetValueClientTemplateStr(
			string content,
			PropertyPathInfo propertyPath,
			ViewColumnModifier modifier = ViewColumnModifier.None,
			Type propertyType = null)
		{
			// The explicit propertyType overrides the path's own type; without a path only the
			// universal format is applied.
			if (propertyPath is not null)
				return GetValueClientTemplateStr(content, propertyType ?? propertyPath.PropertyType, propertyPath.PropertyEntityType, propertyPath.PropertyName, modifier);
			return GetUniversalFormat(content);
		}

		private string GetUniversalFormat(string content) => Helper.Value.GetUniversalFormat(content);
		#endregion

		// ------------------------------

		#region Get Supporting Template Arguments

		protected virtual string GetRealEntityIdProperty(PropertyPathInfo propertyPathInfo)
		{
			if (propertyPathInfo is null)
				throw new ArgumentNullException(nameof(propertyPathInfo));
			// entityNameAlias should be defined by child classes - may be different - some link the name where the path should start, namely EntityName (that's what the filter has), others name childEntityName (with child prefix) as they actually are in DB

			var pathFromRoot = propertyPathInfo.PropertyRealEntityPathFromRoot;
			string realEntityIdProperty;

			// For root A.B.Order, an empty path gives "A_B_Order_Id" and a path "Lines.Item" gives
			// "A_B_Order_Lines_Item_Id".
			var rootEntityTypeStrId = propertyPathInfo.RootEntityType.FullName.Replace('.', '_');
			var collectionName = pathFromRoot.Length == 0 ? "" : "_" + pathFromRoot.Replace('.', '_');
			realEntityIdProperty =
				rootEntityTypeStrId + collectionName +
				"_Id"; // Selection Id column from DB - ему должен соответствовать алиас в лямбда-выражении
			var additionalValue = propertyPathInfo.AdditionalValue;

			if (string.IsNullOrEmpty(additionalValue))
			{
				return realEntityIdProperty;
			}

			//trying add additional filed to realEntityIdProperty (e.g. '-Id' -> '-Value_Guid_Id') - help to  determine whether link for cell should be added or not
			//in most cases it is not necessary, but for ImportReject is required 

			//empty string for additional value means that it has no additional value and it is not necessary to add it
			if (ImportRejectHQLFilterHelper.IsAdditionalValueForImportReject(additionalValue))
			{
				// ImportReject additional values link by the root id alone, dropping any
				// collection segment.
				return propertyPathInfo.RootEntityType.FullName.Replace('.', '_') + "_Id";
			}
			else if (!propertyPathInfo.IsCalculated)
			{
				//for non-aggregated values, but from detail tables, additional property need to be involved in link
				realEntityIdProperty = realEntityIdProperty + "_" + additionalValue;
			}

			// For a non-calculated path with additional value "X", the result is "A_B_Order_Id_X";
			// calculated paths keep the base name.
			return realEntityIdProperty;
		}

		/// <summary>
		/// The template is a row object whose public fields are named after the column field names;
		/// values are read by reflection.
		/// </summary>
		protected virtual string GetColumnServerTemplate(object template,
			PropertyPathInfo propertyPathInfo, Type propType)
		{
			if (template == null) throw new ArgumentNullException(nameof(template));
			if (propertyPathInfo is null) throw new ArgumentNullException(nameof(propertyPathInfo));

			var valuePropertyName = propertyPathInfo.PropertyPath_AsFieldName;

			var templateType = template.GetType();
			var valueField = templateType.GetField(valuePropertyName);
			// Without a field for the column value, the cell renders as an empty string.
			if (valueField == null) return string.Empty;

			var entityIdPropertyName = GetRealEntityIdProperty(propertyPathInfo);

			var entityPath = new PropertyPathInfo(EntityType);
			var entityPropertyName = entityPath.PropertyPath_AsFieldName;

			var valueFieldValue = valueField.GetValue(template);
			// A missing id or entity field yields null, which is still passed to
			// FormatGridValueServer.
			var entityIdFieldValue = templateType.GetField(entityIdPropertyName)?.GetValue(template);
			var entityFieldValue = templateType.GetField(entityPropertyName)?.GetValue(template);
			// The link is computed once per path and reused for every later row.
			if (!_linkToEntityCache.TryGetValue(propertyPathInfo, out FilterGridModel.ColumnLink link))
			{
				link = GetColumnLink(propertyPathInfo);
				_linkToEntityCache.Add(propertyPathInfo, link);
			}
			// Substitutes the same placeholders the client template would fill: the related entity
			// id and the grid entity's own field.
			var linkStr = link.LinkToEntity
							.Replace("#=" + entityIdPropertyName + "#", FormatGridValueServer(entityIdFieldValue, propertyPathInfo)) // Replacing the value of a cell
							.Replace("#=" + entityPropertyName + "#", FormatGridValueServer(entityFieldValue, entityPath));
			var formattedValue = FormatGridValueServer(valueFieldValue, propertyPathInfo);
			// The popup icons receive the formatted value, not the raw field value.
			var popupIconsStr = GetPopupIconsForCell(propertyPathInfo, formattedValue);
			return GetGridColumnTemplate(propType, formattedValue, linkStr, link.LinkDataAttr, null, popupIconsStr, null);
		}


		protected static string GetFilterValueType(PropertyPathInfo propertyPathInfo, Type propertyType = null)
		{
			if (propertyPathInfo is null)
				throw new ArgumentNullException(nameof(propertyPathInfo));
			// Delegates to the type's GetFilterValueType extension with the full path and the root
			// and entity types; the out value is discarded.
			return (propertyType ?? propertyPathInfo.PropertyType).GetFilterValueType(
					propertyPathInfo.PropertyPathWithRoot,
					out _,
					propertyPathInfo.RootEntityType,
					propertyPathInfo.PropertyEntityType
				);
		}

		private static string GetMainPropertyFilterValueType(PropertyPathInfo calcProperty)
		{
			// A calculated property with no source properties is filtered as "string"; otherwise
			// the main calculated property's type is used.
			return calcProperty.PropertiesForCalculation.Count == 0
				? "string"
				: GetFilterValueType(calcProperty.MainCalcProperty);
		}

		protected virtual Dictionary<string, object> GetHeaderHtmlAttributes(PropertyPathInfo propertyPathInfo,
			AggregateFunction aggregate,
			string caption,
			Type propertyType = null,
			bool splitAmountFormattedColumn = false,
			bool localize = true)
		{
			if (propertyPathInfo is null) throw new ArgumentNullException(nameof(propertyPathInfo));

			if (!string.IsNullOrWhiteSpace(propertyPathInfo.StructureFieldPath))
			{
				propertyPathInfo = new PropertyPathInfo(propertyPathInfo.StructureFieldPath);
			}

			// With localize false the raw caption is used as the title without lookup.
			string title = localize
							? LocalizationHelper.GetColumnCaption(EntityType, propertyPathInfo, out _, aggregate, caption)
							: caption;
			string pointerInfo = propertyPathInfo.ToString();

			// Matches the configured calculated column by field name; null when none is
			// configured.
			var calcColumn =
				GetAllCalcColumnsWithConfig().FirstOrDefault(c => c.Column.GetPropertyPathInfo().PropertyPath_AsFieldName == propertyPathInfo.PropertyPath_AsFieldName);

			var result = new Dictionary<string, object>
			{
				{ "title", title },
				{ "pinfo", pointerInfo }
			};

			if (propertyPathInfo.IsCalculated)
			{
				result.Add("jstype", GetMainPropertyFilterValueType(propertyPathInfo));
				// Needs non-null FilterableSubfields and a configured AmountFormatted column; it
				// is computed before the block below copies subfields from that column, so it
				// reflects the subfields the path had on entry.
				var supportsSubfields = propertyPathInfo.FilterableSubfields != null && GetAllCalcColumnsWithConfig().Any(c =>
					(c.Column.GetPropertyPathInfo() == propertyPathInfo) && c.CustomCalcColumnViewType == CustomCalcColumnViewType.AmountFormatted);
				result.Add("data-calc-delimiter", propertyPathInfo.Delimiter);

				// The subfield attributes apply only to calculated columns built from more than
				// one property.
				if (propertyPathInfo.PropertiesForCalculation.Count > 1)
				{
					if (propertyPathInfo.FilterableSubfields == null)
					{
						var entColumn = calcColumn?.Column;
						if (entColumn != null)
						{
							// Copies the subfields, delimiter and replacement hash from the
							// configured column onto this path instance, so later calls with the
							// same instance see them.
							propertyPathInfo.SetFilterableSubfields(entColumn.GetPropertyPathInfo().FilterableSubfields);
							propertyPathInfo.SetCalcDelimiter(entColumn.GetPropertyPathInfo().Delimiter);
							propertyPathInfo.SetFilterRowReplacementHash(entColumn.GetPropertyPathInfo().FilterRowReplacementHash);
						}
					}
					if (supportsSubfields)
					{
						// Takes the first two subfield numbers, so FilterableSubfields must hold
						// at least two entries; e.g. subfields 2 and 3 give "2:7,3:19".
						result.Add("data-calc-subfields-numbers", propertyPathInfo.FilterableSubfields.ElementAt(0).ToStringInvariant() + ":7,"
																  + propertyPathInfo.FilterableSubfields.ElementAt(1).ToStringInvariant() + ":19");
						result.Add("data-calc-subfields-localization", SR.DirectionTitle + "," + SR.CurrencyTitle);
						result.Add("dataSplitByDirection", splitAmountFormattedColumn.ToString().ToLowerInvariant());
					}
					else if (propertyPathInfo.FilterableSubfields?.Count > 0)
					{
						// Any other subfield list is sent as plain comma-separated numbers.
						result.Add("data-calc-subfields-numbers", string.Join(",", propertyPathInfo.FilterableSubfields));
					}
					if ((propertyPathInfo.PropertiesForCalculation?.Count ?? 0) > 0)
					{
						// Sends one JSON descriptor per source property so the client can build a
						// filter for each.
						var serialized = JSON.SerializeObject(propertyPathInfo.PropertiesForCalculation.Select(t => new
						{
							fullPath = t.PropertyPathWithRoot,
							name = t.PropertyPath_AsFieldName,
							filterType = GetFilterValueType(t),
							calcProperty = propertyPathInfo.PropertyPath_AsFieldName
						}).ToArray());
						result.Add("data-calc-subfields-data", serialized);
					}
				}
				// Always present on calculated columns, empty unless the amount-formatted
				// subfields apply.
				result.Add("data-calc-prop", supportsSubfields ? "formatted-amount" : string.Empty);

				if (calcColumn?.FilterByColumn != null)
				{
					result.Add("data-calc-filter-column", calcColumn.FilterByColumn);
				}

				if (!string.IsNullOrWhiteSpace(propertyPathInfo.FilterRowReplacementHash))
				{
					result.Add("data-replace-hash", propertyPathInfo.FilterRowReplacementHash);
				}
			}
			else
			{
				result.Add("jstype", GetFilterValueType(propertyPathInfo, propertyType));
			}

			if (propertyPathInfo.StructureId != null)
			{
				result.Add("isStructureField", "true");
			}

			// Fix header width when it is "Count of ..."
			if (aggregate == AggregateFunction.Count || aggregate == AggregateFunction.CountDistinct)
				result.Add("count-cell-format", true);

			// Both predicates test the same condition, so EntityFileLink.EntityId columns get both
			// flags.
			if (CheckIfOpenInNewTab(propertyPathInfo))
				result.Add("open-in-new-tab", true);
			if (CheckIfOpenInOneCLick(propertyPathInfo))
				result.Add("open-in-one-click", true);

			string headerClass = string.Empty;

			// A custom header class comes first; further classes are appended after it.
			if (TryGetCustomDisplaySettings(propertyPathInfo, out EntityViewColumnCustomDisplaySettings container))
			{
				headerClass += container.HeaderClass;
			}

			// html для HQL число или дата в строку 
			if (propertyPathInfo.PropertyType == typeof(long) &&
				propertyType == typeof(string))
			{
				// Marks a long property rendered as a string; the leading space keeps it apart
				// from a custom class.
				headerClass += " stringIsLong";
			}

			if (!string.IsNullOrEmpty(headerClass))
			{
				result.Add("class", headerClass);
			}

			return result;
		}
		#endregion

		// ------------------------------

		private static bool IsCommentsColumn(PropertyPathInfo propertyPath, AggregateFunction aggregate)
		{
			if (propertyPath is null)
				throw new ArgumentNullException(nameof(propertyPath));
			// A comments column is a CommentBase-derived root aggregated with CountDistinct.
			return typeof(CommentBase).IsAssignableFrom(propertyPath.RootEntityType)
					&& aggregate == AggregateFunction.CountDistinct;
		}

		private static bool IsIndirecReferenceListColumn(PropertyPathInfo propertyPath, string caption, AggregateFunction aggregate)
		{
			if (propertyPath is null)
				throw new ArgumentNullException(nameof(propertyPath));
			// && binds tighter than ||, so a comments column qualifies on its own, without the Id,
			// caption and aggregate checks.
			return propertyPath.RootEntityType.IsImplementInterface(typeof(IEntityIndirectReference))
					&& propertyPath.PropertyPathFromRoot == "Id"
					&& String.IsNullOrEmpty(caption)
					&& aggregate == AggregateFunction.CountDistinct
					|| IsCommentsColumn(propertyPath, aggregate);
		}

		private static bool CheckIfOpenInNewTab(PropertyPathInfo propertyPath)
		{
			return propertyPath.RootEntityType == typeof(EntityFileLink)
					&& propertyPath.PropertyPathFromRoot == nameof(EntityFileLink.EntityId);
		}

		private static bool CheckIfOpenInOneCLick(PropertyPathInfo propertyPath)
		{
			return propertyPath.RootEntityType == typeof(EntityFileLink)
					&& propertyPath.PropertyPathFromRoot == nameof(EntityFileLink.EntityId);
		}

		protected bool HasFrozenColumns()
		{
			// Frozen columns need the task configuration to allow them and no detail tables to be
			// configured.
			return TaskConfigurationView.AllowFrozenColumns && TaskConfigurationView.Details.Count == 0;
		}
	}
}
