/*
 * Describes one filter or report parameter and turns it into the JSON object that the client
 * parameter controls read. GetParamItemJsonObj resolves a field type string, either from a
 * property path or from a type name. It builds a list data source from the enum values returned by
 * that resolution. For lookup fields bound to a path, it also adds controller URLs for lazy
 * loading. GetParamItemJson serializes one item, and GetParamItemsJson joins several into a JSON
 * array; the builders in this folder call these helpers.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.Mvc;
using MiroLin.BL;
using MiroLin.BL.Localization;
using MiroLin.BL.Serialization;
using MiroLin.Tools;
using MiroLin.Web.Controllers.Tools;
using MiroLin.Web.Extenders;

namespace MiroLin.Web.ViewModelConfiguration.ComponentBuilders
{

    public class ParamViewItem
    {
        public string Name { get; set; }

        public string Text { get; set; }

        public string Hint { get; set; }

        // типы, которые имеют модификаторы

        public string PrmType { get; set; }

        public string PropertyPath { get; set; }


        public string PropertyPathDisplay { get; set; }

        public bool AllowMultipleValue { get; set; }

        public bool IsRequired { get; set; }

        public string Default { get; set; }

        public string Modifier { get; set; }

        // перезагрузить html компоненты на клиентской стороне
        public bool ReloadHard { get; set; }

        // функция вызываемая после каждого изменения значения
        public string OnChangeFunction { get; set; }

        // дополнительные атрибуты для компонента
        public string AdditionalAttributes { get; set; }

        // только для listview
        public string PrefilteredIds { get; set; }

        public byte RowGroupNumber { get; set; }

        public ParamType Type { get; set; }

        /// <summary>
        /// Defaults to true, which puts a blank first entry into any list data source.
        /// </summary>
        public bool AllowEmptyValue { get; set; } = true;

        public string CssClass { get; set; } = "col-lg-3 col-md-6";

        public bool IsListView { get; set; }

        public bool IsForSaveAs { get; set; }
    }

    public class CustomEnumParam
    {
        public Object paramData { get; set; }

        public string ids { get; set; }
    }

    public static class ParamViewItemHelper
    {
        public const string MOD_ENUM_FLAT = "ENUM_FLAT";

        public static string GetParamItemJson(ParamViewItem param, ControllerContext context, IReadOnlyDictionary<string, string> enumValues = null)
        {
            return JSON.SerializeObject(GetParamItemJsonObj(param, context, enumValues));
        }

        /// <summary>
        /// The lower-case property names become the id and description keys of the serialized list
        /// items.
        /// </summary>
        private struct EnumItem
        {
            public string id { get; set; }

            public string description { get; set; }
        }

        /// <summary>
        /// The caller's enumValues survives only when PrmType names an IListEntityEnum type or
        /// string; every other branch replaces it through the out argument of GetFilterValueType.
        /// </summary>
        public static object GetParamItemJsonObj(ParamViewItem param, ControllerContext context, IReadOnlyDictionary<string, string> enumValues = null)
        {
            if (param == null)
                throw new ArgumentNullException("param");

            // тип поля
            string paramTypeStr;

            // A property path takes precedence over PrmType; the path's property type and entity
            // type decide the field type.
            if (!string.IsNullOrEmpty(param.PropertyPath))
            {
                var ppi = (PropertyPathInfo)param.PropertyPath;
                paramTypeStr = ppi.PropertyType.GetFilterValueType(param.PropertyPath, out enumValues, ppi.PropertyEntityType, null, null);
            }
            else
            {
                // Type.GetType returns null for names it cannot resolve; that case still calls the
                // GetFilterValueType extension, passing the raw PrmType as its last argument.
                Type paramType = Type.GetType(param.PrmType);

                if (paramType == null)
                    paramTypeStr = paramType.GetFilterValueType(param.PropertyPath, out enumValues, null, null, param.PrmType);
                else if (paramType.IsImplementInterface(typeof(IListEntityEnum)))
                    paramTypeStr = "enum";
                else if (paramType == typeof(string))
                    paramTypeStr = "string";
                else
                    paramTypeStr = paramType.GetFilterValueType(param.PropertyPath, out enumValues, null, null);
            }

            // формирование dataSource для списка ('enum', 'lookup')

            var emptyValueItemCount = param.AllowEmptyValue ? 1 : 0;
            // Precedence makes this (count + enumValues?.Count) ?? 0. Three values with
            // AllowEmptyValue give four slots, the first one blank. No enumValues gives an empty
            // array, with no blank entry either.
            var dataSource = new EnumItem[emptyValueItemCount + enumValues?.Count ?? 0];

            if (enumValues is { })
            {
                var i = 0;

                if (param.AllowEmptyValue)
                    dataSource[i++] = new EnumItem { id = "", description = "" };


                foreach (var item in enumValues)
                {
                    dataSource[i++] = new EnumItem { id = item.Key, description = item.Value };
                }
            }


            // замена адресов вызываемых контроллеров для работы ленивой загрузки
            // для Lookup параметра это адреса

            if (!string.IsNullOrEmpty(param.PropertyPath) && (paramTypeStr == "lookup" || paramTypeStr == "lookupById"))
            {
                // The parent controller comes from the root entity. The lookup controller and its
                // default display path come from the path itself.
                var ppi = (PropertyPathInfo)param.PropertyPath;
                ControllerTools.GetAreaAndControllerNameForProperty(ppi.RootEntityType, out var parentArea, out var parentController);
                ppi = ControllerTools.GetLookupAreaAndControllerNameForProperty(param.PropertyPath, context, out var lookupArea, out var lookupController, out var lookupPropertyPathDisplay);

                // When the root entity maps to no controller, the current route's area and
                // controller are used instead, so a context is required here.
                if (string.IsNullOrWhiteSpace(parentArea) || string.IsNullOrWhiteSpace(parentController))
                {
                    if (context is null)
                    {
                        throw new ArgumentNullException(nameof(context));
                    }

                    parentArea = context.RouteData.DataTokens.ContainsKey("area") ? context.RouteData.DataTokens["area"].ToString() : string.Empty;
                    parentController = context.RouteData.Values.ContainsKey("controller") ? context.RouteData.Values["controller"].ToString() : string.Empty;
                }

                // An explicit PropertyPathDisplay wins over the lookup's default display path.
                var PropertyPathDisplay = param.PropertyPathDisplay ?? (string)lookupPropertyPathDisplay;
                var PropertyPathDisplayMD = new PropertyPathInfo(PropertyPathDisplay);

                // For example, lookup area Sales and controller Client give "/Sales/Client", so
                // select_single_url becomes "/Sales/Client/LoadSingleLookup".
                var commonPrefix = "/" + lookupArea + "/" + lookupController;

                // Besides the common fields, the lookup shape carries with_prop, the five URLs,
                // the lookup entity, the display paths and prefilteredIds.
                return new

                {
                    dataSource = dataSource,

                    modifier = param.Modifier,

                    name = param.Name,
                    isForSaveAs = param.IsForSaveAs,
                    cssClass = param.CssClass,
                    rowGroupNumber = param.RowGroupNumber,
                    type = param.Type,
                    filterAtttribute = param.AdditionalAttributes,

                    text = param.Text,
                    hint = param.Text,
                    title = param.Hint,
                    multiple = param.AllowMultipleValue,
                    required = param.IsRequired,
                    defaultValue = param.Default,
                    reloadHard = param.ReloadHard,
                    onChangeFunction = param.OnChangeFunction,

                    with_prop = param.PropertyPath,

                    clear_url = "/" + parentArea + "/" + parentController + "/" + "GetFilterLookupValuesList",
                    lookupid_url = commonPrefix + "/" + "ConfigurationLookup",
                    select_single_url = commonPrefix + "/" + "LoadSingleLookup",
                    select_multiple_url = commonPrefix + "/" + "LoadMultiLookup",
                    lookupid_multiple_url = commonPrefix + "/" + "GetFilterLookupIdsList",

                    lookup_entity_type = ppi.ToString(),
                    lookup_fieldpath_info = ppi.PropertyPath_AsFieldName,

                    display_fieldpath = PropertyPathDisplay,
                    display_fieldpath_info = PropertyPathDisplayMD.PropertyPath_AsFieldName,

                    fieldType = paramTypeStr,

                    prefilteredIds = param.PrefilteredIds
                };
            }
            else
            {
                // The non-lookup shape carries isListView instead of the lookup URLs and paths.
                return new
                {
                    dataSource = dataSource,

                    modifier = param.Modifier,

                    name = param.Name,
                    isForSaveAs = param.IsForSaveAs,
                    cssClass = param.CssClass,
                    rowGroupNumber = param.RowGroupNumber,
                    type = param.Type,
                    filterAtttribute = param.AdditionalAttributes,

                    text = param.Text,
                    hint = param.Text,
                    title = param.Hint,
                    multiple = param.AllowMultipleValue,
                    required = param.IsRequired,
                    defaultValue = param.Default,
                    reloadHard = param.ReloadHard,
                    onChangeFunction = param.OnChangeFunction,

                    fieldType = paramTypeStr,

                    isListView = param.IsListView
                };
            }
        }

        public static string GetParamItemsJson(IReadOnlyCollection<ParamViewItem> paramItems, ControllerContext context)
        {
            // Null and empty collections both give "[]" without taking a pooled builder.
            if (paramItems == null || paramItems.Count == 0)
                return "[]";

            var parameters = PooledStringBuilder.Get(512).Append('[');

            foreach (var item in paramItems)
            {
                parameters.Append(GetParamItemJson(item, context));
                parameters.Append(", ");
            }

            // Strips the trailing ", " separator, so two items end up as "[a, b]".
            parameters.TrimEnd(' ').TrimEnd(',');
            parameters.Append(']');

            return PooledStringBuilder.GetStringAndRelease(parameters);
        }
    }
}
