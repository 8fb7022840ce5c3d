/*
 * Turns the view configuration in TaskConfigurationView into Kendo client template strings and
 * chart metadata for the read-only grid. GetColumnClientTemplate picks a template per column:
 * comment and indirect-reference columns go to builders resolved from the IoC container, and other
 * columns go through GetGridColumnClientTemplate. That method wraps the cell value in conditional
 * formatting built by GetConditionFormatExpressionTemplate, which turns each configured filter
 * into a JavaScript boolean expression using GetKendoFieldForCondition, GetFilterValueForCondition
 * and ToJsStringLiteral. The code also builds the checkbox id column and a JSON description of the
 * chart axes. GetValuePathName names the chart values either by column name or by an aggregate
 * alias, depending on whether the chart is server-bound.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Web;
using Kendo.Mvc;
using FilterOperator = MiroLin.BL.FilterOperator;
using Kendo.Mvc.UI.Fluent;
using NHibernate.Linq;
using MiroLin.BL;
using MiroLin.BL.DB;
using MiroLin.BL.SlidingDate;
using MiroLin.Tech.BL.EntityProjectionSettings;
using MiroLin.Tech.BL.Localization;
using MiroLin.Tools;
using MiroLin.Web.Controllers.Tools;
using ALRIMEX.Web.Main.Models.FilterGridModel;
using ALRIMEX.Web.Main.Models.ReadOnlyModel.IndirectColumnBuilder;

namespace ALRIMEX.Web.Main.Models.ReadOnlyModel
{
   /// <summary>
   /// Базовый read-only грид
   /// </summary> 
   public partial class BaseReadOnlyModel<TEntity, TId> : BaseGridModel, IPredefinedSettings, IGridInitializer, IColumnsConfig
      where TEntity : IEntity<TId>
      where TId : IEquatable<TId>
   {
      /// <summary>
      /// Client-bound charts read values straight from grid columns, so the name is the first
      /// column whose property path equals origPPI; First throws if no column matches. Server-bound
      /// charts read aggregated rows, so the name is the alias built from the path and aggregate.
      /// </summary>
      private string GetValuePathName(PropertyPathInfo origPPI, AggregateFunction aggregate)
      {
         if (!IsChartServerBind())
         {
            return TaskConfigurationView.Columns.First(x => x.GetPropertyPathInfo() == origPPI).GetColumnName();
         }

         return EntityExtenderHelperEx.GenerateColumnAlias(origPPI, aggregate);
      }

      public override string GetAxisesData()
      {
         // categories is null when there is no category column, while series falls back to an
         // empty string.
         var result = new
                      {
                         categories = TaskConfigurationView.CategoryAxisColumn()?.GetColumnName(),
                         series = TaskConfigurationView.SeriaAxisColumn()?.GetColumnName() ?? string.Empty,
                         values = new List<object>()
                      };
         foreach (var chart in TaskConfigurationView.Plot.Charts)
         {
            // Each chart adds one entry pairing its value field name with its aggregate as a
            // lowercase string.
            result.values.Add(new { value = GetValuePathName(chart.ValueAxis_Info, chart.Aggregate), aggregate = chart.Aggregate.ToStringEnum().ToLowerInvariant() });
         }

         return MiroLin.BL.Serialization.JSON.SerializeObject(result);
      }

      public override void BindIdColumnDynamic(GridColumnFactory<object> col)
      {
         if (col == null) throw new ArgumentNullException("col");

         // Only the Grid, MultiSelect and SByGrid modes get a checkbox column; in any other mode
         // nothing is added to col.
         switch (_showMode)
         {
            case GridShowMode.Grid:
            case GridShowMode.MultiSelect:
            case GridShowMode.SByGrid:
               {
                  // The checkbox value and key are read from the "<tag>_Id" field of each row;
                  // versioned entities also carry the "<tag>_Ver" field as data-ver.
                  var propName = $"{GetModelEntityTypeTag()}_Id";
                  FieldInfo propField = null;
                  var isTypeVersioned = typeof(IEntityVersioned).IsAssignableFrom(EntityType);
                  string verPropName = $"{GetModelEntityTypeTag()}_Ver";
                  FieldInfo verPropField = null;

                  string entityName = EntityType.Name;

                  var strVer = "";
                  if (isTypeVersioned)
                  {
                     strVer = $"data-ver='#={verPropName}#'";
                  }

                  // Two renderings share the same markup: ClientTemplate uses Kendo #=field#
                  // expressions evaluated in the browser, and the Template lambda builds the same
                  // HTML on the server for each row. Only the client version carries the
                  // notProcessed class.
                  var columnBuilder = col.Bound(propName)
                                         .HtmlAttributes(new { @class = "text-center", data = "false", data_checkbox = true })
                                         .Filterable(f =>
                                                     {
                                                        f.Cell(c => 
                                                               {
                                                                  c.Template("braderex.moduleData[\"braderex.filteringRow\"].instance.clearFilterRowBtnTemplate");
                                                               });
                                                     })
                                         .Sortable(false)
                                         .ClientTemplate($@"<span class='icon checkbox'>
      <input type='checkbox' class='batchCheckbox notProcessed' name='checkedRecords'
        entity='{entityName}' data-key='#={propName}#' value='#={propName}#'
        {strVer}/>
      <span class='custom-checkmark'></span>
   </span>")
                                         .Template(template =>
                                                   {
                                                      // The FieldInfo lookups are cached in variables
                                                      // captured from the enclosing method, so the row
                                                      // type found on the first call is reused for every
                                                      // later row.
                                                      Type type = template.GetType();
                                                      var strVerAttr = "";
                                                      if (isTypeVersioned)
                                                      {
                                                         if (verPropField == null)
                                                            verPropField = TypeReflection.GetFieldOrRaise(type, verPropName);
                                                         string strVerTemplate = "data-ver='{0}' ";
                                                         strVerAttr = string.Format(strVerTemplate, verPropField.GetValue(template));
                                                      }

                                                      if (propField == null)
                                                         propField = TypeReflection.GetFieldOrRaise(type, propName);
                                                      object val = propField.GetValue(template);
                                                      string strTempl = $@"<span class='icon checkbox'><input type='checkbox' class = 'batchCheckbox' name='checkedRecords'
      entity='{entityName}' data-key='{val}'
      value='{val}'
      {strVerAttr}/>
        <span class='custom-checkmark'></span>
   </span>";

                                                      return strTempl;
                                                   })
                                         .Locked(HasFrozenColumns()) //если есть замороженные колонки, то все колонки должны быть тоже замороженными для высчитывания ширины 
                                         .Lockable(false)
                                         .HeaderTemplate($"<span class='icon checkbox'><input type='checkbox' name='checkall' entity='{entityName}' id='checkAllRecords'/>" +
                                                         "<span class='custom-checkmark'></span></span>")
                                         .HeaderHtmlAttributes(new { @class = "text-center" });
                  
                  // The fixed 42-pixel width is only set when the view has configured columns.
                  if (TaskConfigurationView.Columns.Count > 0)
                  {
                     columnBuilder.Width(42);
                  }

               }
               break;
         }
      }

      /// <summary>
      /// Builds the cell template for ordinary columns, combining the value template, optional
      /// custom title, cell class and conditional formatting, and passes the result to
      /// GetGridColumnTemplate as icons.
      /// </summary>
      protected virtual string GetGridColumnClientTemplate(string linkToEntity, string content, PropertyPathInfo propertyPathInfo, string linkDataAttr,
                                                           ViewColumnModifier modifier, Type propertyType)
      {
         if (propertyPathInfo is null) throw new ArgumentNullException("propertyPathInfo");

         var valueTemplateStr = GetValueClientTemplateStr(content, propertyPathInfo, modifier, propertyType);
         string title = null;
         string valueAfterDisplay = null;
         string cellClass = null;

         // When an override returns icons, custom display settings and conditional formatting are
         // skipped and the icons are used as they are.
         string icons = GetPopupIconsForCell(propertyPathInfo, valueTemplateStr);
         if (string.IsNullOrEmpty(icons))
         {
            if (TryGetCustomDisplaySettings(propertyPathInfo, out var customSettings))
            {
               cellClass = customSettings.CellClass;
               if (!string.IsNullOrWhiteSpace(customSettings.FormatKendoCellTitle))
               {
                  // Both custom formats place the raw column name into {0}, not the value
                  // template.
                  title = string.Format(Cult.Inv(), customSettings.FormatKendoCellTitle, content);
               }

               if (!string.IsNullOrWhiteSpace(customSettings.FormatKendoCellValueAfterDisplay))
               {
                  valueAfterDisplay = string.Format(Cult.Inv(), customSettings.FormatKendoCellValueAfterDisplay, content);
               }
            }

            string contentWithModifiedValue = valueAfterDisplay ?? valueTemplateStr;

            string formatExpr = null;
            // Conditional formatting is not applied in IsXEyeMode.
            if (!IsXEyeMode)
            {
               formatExpr = GetConditionFormatExpressionTemplate(propertyPathInfo);
            }

            // formatExpr is itself a #= ... # expression with a {0} slot, so a content that is
            // already a #=...# expression has its markers removed before insertion. For example
            // "#=Name#" has length 7, and Substring(2, 4) gives "Name". Other content is inserted
            // unchanged.
            icons = formatExpr.IsNullOrEmpty()
                       ? contentWithModifiedValue
                       : contentWithModifiedValue.StartsWith("#=", StringComparison.InvariantCulture) && contentWithModifiedValue.EndsWith("#", StringComparison.InvariantCulture)
                          ? string.Format(Cult.Inv(), formatExpr, contentWithModifiedValue.Substring(2, contentWithModifiedValue.Length - 3))
                          : string.Format(Cult.Inv(), formatExpr, contentWithModifiedValue);

         }

         // Calculated properties use the type recorded in their property path instead of the type
         // passed in.
         Type typeRealProperty = propertyPathInfo.IsCalculated ? propertyPathInfo.PropertyType : propertyType;

         // The match is by property name only, so a property with this name on any entity gets the
         // emoji-font class; when cellClass was null the class string becomes just " emoji-font ".
         if (propertyPathInfo.PropertyName == nameof(BRADEREX.GeneralSetup.BL.Country.CountryFlag))
            cellClass += " emoji-font ";

         return GetGridColumnTemplate(typeRealProperty, valueTemplateStr, linkToEntity, linkDataAttr: linkDataAttr, cellClass: cellClass, 
                                      icons: icons, title: title);
      }

      /// <summary>
      /// Получает popup-иконки для ячейки
      /// </summary>
      protected virtual string GetPopupIconsForCell(PropertyPathInfo propertyPathInfo, string valueTemplate)
      {
         // Returning null makes GetGridColumnClientTemplate use custom settings and conditional
         // formatting; overrides that return text replace that path.
         return null;
      }

      /// <summary>
      /// Returns the client-side JavaScript expression used as the left or right operand of a
      /// condition for the given property.
      /// </summary>
      private static string GetKendoFieldForCondition(PropertyPathInfo ppi)
      {
         string field = ppi.PropertyPath_AsFieldName;
         Type type = ppi.PropertyType;
         // Enum values are compared through the row's MetaData.AdditionalData entry keyed by field
         // name, not through the field itself.
         if (type.IsEnumExt())
         {
            return "MetaData.AdditionalData['" + field + "']";
         }

         // Only non-nullable DateTime gets this conversion: the UTC value is parsed, shifted to
         // the user's local time, truncated to midnight for date-only members, and compared as
         // milliseconds.
         if (type == typeof(DateTime))
         {
            var isDateTimeType = ppi.PropertyEntityType.GetMember(ppi.PropertyName)[0].IsDateWithTime();
            var dateOffsetAsTimeString = isDateTimeType ? string.Empty : ".clearTime()";
            return $"window.Date.toUserLocalFromUTC(kendo.parseDate({field})){dateOffsetAsTimeString}.getTime()";
         }

         return field;
      }

      /// <summary>
      /// Returns the JavaScript literal for the right side of a condition, matching the form
      /// produced by GetKendoFieldForCondition.
      /// </summary>
      private static string GetFilterValueForCondition(PropertyPathInfo ppi, string filterValue)
      {
         Type type = ppi.PropertyType;
         if (type.IsEnumExt() || ppi.PropertyEntityType.IsEnumExt())
         {
            // Each enum item adds three candidates: the raw value, the quoted value and the quoted
            // name. For example "1,2" yields six entries, so an In test matches whether the client
            // holds a number, a numeric string or the name. A plain enum item that is not an
            // integer makes int.Parse throw.
            var arrOfItems = filterValue.Split(';', ',');
            var values = new List<string>();
            foreach (var item in arrOfItems)
            {
               values.Add(item);
               values.Add(ToJsStringLiteral(item));
               string name = ppi.PropertyEntityType.IsImplementInterface(typeof(ITypeAsEnum))
                                ? TypeAsEnumHelper.GetKeyValuePairs(ppi.PropertyEntityType)[item]
                                : Enum.GetName(type, int.Parse(item));
               values.Add(ToJsStringLiteral(name));
            }

            return string.Join(",", values);
         }

         if (type == typeof(DateTime))
         {
            var isDateTimeType = ppi.PropertyEntityType.GetMember(ppi.PropertyName)[0].IsDateWithTime();
            // The filter text is resolved to a concrete date on the server, formatted in the
            // user's culture, and parsed back on the client so it compares in milliseconds like
            // the left side.
            DateTime dt = SlidingDateCalculator.CalculateDate(filterValue);
            string format = isDateTimeType ? UserCultureLocalizationHelper.ShortDateWithTimeFormat : UserCultureLocalizationHelper.ShortDateFormat;
            var dateOffsetAsTimeString = isDateTimeType ? string.Empty : ".clearTime()";
            return $"kendo.parseDate('{dt.ToString(format)}'){dateOffsetAsTimeString}.getTime()"; //из строки в миллисекунды
         }

         if (type == typeof(string))
         {
            return ToJsStringLiteral(filterValue);
         }

         return filterValue;
      }

      /// <summary>
      /// Формирует строковый литерал JavaScript для вставки в выражение клиентского шаблона Kendo
      /// </summary>
      private static string ToJsStringLiteral(string value)
      {
         string encoded = HttpUtility.JavaScriptStringEncode(value)
                                     .Replace("#", "\\u0023")
                                     .Replace("{", "\\u007b")
                                     .Replace("}", "\\u007d");
         return "'" + encoded + "'";
      }


      /// <summary>
      /// Builds a chained JavaScript ternary in which the first matching condition wraps the cell
      /// content in its format and the final fallback shows the content unchanged; {0} stays as the
      /// slot for the cell expression. Returns null when no condition applies.
      /// </summary>
      private string GetConditionFormatExpressionTemplate(PropertyPathInfo columnPPI)
      {
         List<string> result = new List<string>();
         EntityViewConditionConfigurationParameter[] conditions = TaskConfigurationView.ConditionConfigurations.OrderBy(c => c.Order).ToArray();

         // Conditions tied to this column come first, in Order, followed by every row-level
         // condition, so column-specific formats win over row formats.
         var colSpecificCond = conditions.Where(cond => cond.Columns.Any(c => c.PropertyPathInfo == columnPPI)).ToList();
         colSpecificCond.AddRange(conditions.Where(x => x.ConditionIsRow));

         foreach (var cond in colSpecificCond)
         {
            List<string> orGroups = new List<string>();

            // A condition whose Id is int.MaxValue gets an always-true group, so it applies to
            // every row unless its filters add further groups.
            if (cond.ConditionOrDefault.Id == int.MaxValue)
               orGroups.Add("true === true");

            // Filters are grouped by or-group number and flag. Inside a group, terms are joined
            // with || when the flag is set and with && otherwise, and the groups themselves are
            // always joined with &&.
            var orFilterGroups = new Dictionary<(int, bool), List<EntityFilterParameter>>();
            foreach (EntityFilterParameter filter in cond.ConditionOrDefault.GetFiltersCopyWithReplacedInterface(EntityType))
            {
               var val = (filter.OrGroupNumber, filter.IsInOrGroup);
               if (!orFilterGroups.ContainsKey(val))
                  orFilterGroups.Add(val, new List<EntityFilterParameter>());
               orFilterGroups[val].Add(filter);
            }

            foreach (var orGroup in orFilterGroups)
            {
               List<string> andGroups = new List<string>();

               foreach (EntityFilterParameter filter in orGroup.Value)
               {
                  PropertyPathInfo columnFilterPPI = filter.GetPropertyPathInfo();
                  var left = GetKendoFieldForCondition(columnFilterPPI);
                  string right;
                  if (filter.IsValueAnotherProp)
                  {
                     right = GetKendoFieldForCondition(new PropertyPathInfo(filter.FilterPropertyValue));
                  }
                  else
                  {
                     right = GetFilterValueForCondition(columnFilterPPI, filter.FilterPropertyValue);
                  }


                  // {0} is the operator slot filled by String.Format below; In, Like, Contains and
                  // Null replace the template with a form that has no slot. Any other operator
                  // throws NotSupportedException.
                  string template = left + " {0} " + right;
                  string str = String.Empty;
                  switch (filter.Operator)
                  {
                     case FilterOperator.Equal:
                        str = "==";
                        break;
                     case FilterOperator.LessThan:
                           str = "<";
                        break;
                     case FilterOperator.LessThanOrEqual:
                        str = "<=";
                        break;
                     case FilterOperator.GreaterThan:
                        str = ">";
                        break;
                     case FilterOperator.GreaterThanOrEqual:
                        str = ">=";
                        break;
                     case FilterOperator.In:
                        template = "([" + right + "].includes(" + left + "))";
                        break;
                     case FilterOperator.Like:
                     case FilterOperator.Contains:
                        template = "(" + left + ".indexOf(" + right + ") !== -1)";
                        break;
                     case FilterOperator.Null:
                        template = left + " == null || " + left + " == ''";
                        break;
                     default:
                        throw new NotSupportedException();
                  }

                  string not = filter.IsNot ? "!" : String.Empty;
                  // For example a filter X GreaterThan 100 yields "(X > 100)", and IsNot gives
                  // "!(X > 100)".
                  andGroups.Add(String.Format(Cult.Inv(), not + "(" + template + ")", str));
               }


               string strOperation = orGroup.Key.Item2 ? " || " : " && ";
               orGroups.Add("(" + string.Join(strOperation, andGroups) + ")");
            }


            string condition = string.Join(" && ", orGroups);
            // The decoded format is split at REPLACE_BY_CONDITION into a prefix and a suffix,
            // which are concatenated around the cell content ({0}).
            string[] splittedFormat = HttpUtility.UrlDecode(cond.Format).Split(new[] { "REPLACE_BY_CONDITION" }, StringSplitOptions.None);

            string conditionNot = cond.ConditionIsNot ? "!" : String.Empty;
            // For example one condition with the single filter X > 100 yields "(((X > 100))) ?
            // '<prefix>'.concat(({0}), '<suffix>')". The final join adds " :  ({0})" as the
            // default branch.
            result.Add(conditionNot + "(" + condition + ") ? " + ToJsStringLiteral(splittedFormat[0]) + ".concat(({0}), " + ToJsStringLiteral(splittedFormat.ElementAtOrDefault(1)) + ")");
         }

         if (result.Count > 0)
         {
            //здесь {0} - выражение для внутренностей ячейки
            return "#= " + string.Join(" : ", result) + " :  ({0}) #";
         }

         return null;
      }


      /// <summary>
      /// Chooses the client template for one grid column. Comment columns and indirect reference
      /// lists are handled by dedicated builders, and the remaining columns depend on the show
      /// mode.
      /// </summary>
      private string GetColumnClientTemplate(AggregateFunction aggregate, string caption, IEntityViewColumn col,
                                             ViewColumnModifier modifier, Type propertyType)
      {
         PropertyPathInfo propertyPathInfo = col.GetPropertyPathInfo();
         string content = col.GetColumnName();
         // nameProperty is a Kendo expression for the field named after the grid's own entity
         // path, which the comment builder receives as its link argument.
         var nameProperty = $"#={new PropertyPathInfo(EntityType).PropertyPath_AsFieldName}#";

         //Реализация комментариев (должна идти первой т.к. у них аггрегат None)
         if (IsCommentsColumn(propertyPathInfo, aggregate))
         {
            string valueTemplateStr = GetValueClientTemplateStr(content, propertyPathInfo, ViewColumnModifier.None, null);

            IIndirectColumnBuilder indirectColumnBuilder =
               IocContainer.Get(typeof(IndirectCommentColumnBuilder<>).MakeGenericType(propertyPathInfo.RootEntityType)) as IIndirectColumnBuilder;

            return indirectColumnBuilder.GenerateColummnTemplate(EntityType, valueTemplateStr, nameProperty, default, MModelContext);
         }

         //Для остальных колонок с непрямыми ссылками
         if (IsIndirecReferenceListColumn(propertyPathInfo, caption, aggregate))
         {
            //получаем ссылки на странички и их представления 
            var (linkToMainEntity, linkToEntity) = GetIndirectEntityLinks(new PropertyPathInfo(EntityType), propertyPathInfo);
            // The route parameter defaults to EntityId on the referenced root entity, or to the Id
            // under AdditionalValue when one is given.
            var entityId = "EntityId";
            if (!string.IsNullOrEmpty(propertyPathInfo.AdditionalValue))
            {
               entityId = propertyPathInfo.AdditionalValue + ".Id";
            }

            var routeParamGetter = new PropertyPathInfo(propertyPathInfo.RootEntityType, entityId);
            var resolvedParams = new
                                 {
                                    EntityId = ClassesByIdRegistry.GetIdByTypeDirectlyFromAttribute(routeParamGetter.RootEntityType),
                                    EntityIdParam = routeParamGetter.PropertyPathFromRoot
                                 };
            //параметры для Dynamic Controller'а на main странице, данные передаются в другой контроллер. 

            ColumnLink customLink = new ColumnLink(linkToEntity, GetParamsAsDataAttributes(resolvedParams));

            IIndirectColumnBuilder builder =
               (IIndirectColumnBuilder)IocContainer.Get(typeof(IIndirectColumnBuilder<>).MakeGenericType(propertyPathInfo.RootEntityType));
            // The builder's client callback is registered so it can run after the grid binds its
            // data.
            SaveCustomActionAfterDataBound(builder.CustomFuncOnAfterDataBound);
            return builder.GenerateColummnTemplate(EntityType, content, linkToMainEntity, customLink, MModelContext);
         }

         switch (_showMode)
         {
            //Для остальных кроме комментарием (либо простых либо ссылочных)
            case GridShowMode.Grid:
            case GridShowMode.Widget:
            case GridShowMode.CardPropertyGrid:
            case GridShowMode.DetailGrid:
            case GridShowMode.ScrollableAllDataGrid:
               {
                  ColumnLink link = GetColumnLink(propertyPathInfo);
                  // Columns whose root is a different indirect-reference entity get no link, since
                  // the link would not point at this grid's entity.
                  if (MappingConvention.IsIndirectReference(propertyPathInfo.RootEntityType) && EntityType != propertyPathInfo.RootEntityType)
                     link = ColumnLink.EmptyLink;

                  return GetGridColumnClientTemplate(link.LinkToEntity, content, propertyPathInfo, link.LinkDataAttr, modifier, propertyType);
               }
            // Selection and lookup modes render the same cell template without any link.
            case GridShowMode.Select:
            case GridShowMode.MultiSelect:
            case GridShowMode.SByGrid:
            case GridShowMode.PortletLookup:
               return GetGridColumnClientTemplate(string.Empty, content, propertyPathInfo, string.Empty, modifier, propertyType);
         }

         // Any other show mode gets only the bare value template, with no modifier and no property
         // type.
         return GetValueClientTemplateStr(content, propertyPathInfo, ViewColumnModifier.None, null);
      }


      /// <summary>
      /// Builds a link-resolution constraint for the given entity name, tied to the generic
      /// BaseReadOnlyWithExtentionsController type and the current model context's area and
      /// controller.
      /// </summary>
      protected MiroLin.Web.Controllers.Tools.LinkResolveConstraintByPrincipalByBaseTypeByRoute GetBaseConstraint(string entity)
      {
         return new MiroLin.Web.Controllers.Tools.LinkResolveConstraintByPrincipalByBaseTypeByRoute(entity, typeof(Web.Main.Controllers.ReadOnlyController.BaseReadOnlyWithExtentionsController<,,,,>), MModelContext.AreaName, MModelContext.ControllerName);
      }
   }
}
