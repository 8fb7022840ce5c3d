/*
 * View model for one saved task configuration, listing its name, profile, flags and links to the
 * layout and filter configuration actions. FromParameters builds an item from stored settings
 * parameters. SetIsPartial has to run after FilterInfo is set, because it checks those values
 * against the required filters.
 */
using MiroLin.Tech.BL.EntityProjectionSettings;
using MiroLin.Tech.BL.Users;
using ALRIMEX.Web.Main.Models.FilterGridModel.ConfigurationModel.ModelHelpers;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Web.Mvc;
using System.Web.Routing;
using MiroLin.BL;
using MiroLin.Tools;

namespace ALRIMEX.Web.Main.Models.TaskModel
{
    public class TaskConfigurationItem
    {
        /// <summary>
        /// With this constructor the three URL dictionaries stay null.
        /// </summary>
        public TaskConfigurationItem()
        {

        }

        /// <summary>
        /// Builds two routes to the same area and controller that differ only in the action name
        /// and in the id key, layoutId or filterId, and both carry defaultConfigId. menuId is taken
        /// from HttpContext.Items when present and is an empty string otherwise.
        /// </summary>
        public TaskConfigurationItem(ControllerContext context, long defaultConfigId)
        {
            LayoutConfigurationUrl = new RouteValueDictionary
            {
                { "Area", context?.RouteData.DataTokens["area"]?.ToString() },
                {"Controller", context?.RouteData.Values["controller"].ToString()},
                {"Action", "LayoutConfiguration"},
                {"menuId", context != null && context.HttpContext.Items.Contains("menuId") ? context.HttpContext.Items["menuId"] : string.Empty},
                {"layoutId", defaultConfigId}
            };

            FilterConfigurationUrl = new RouteValueDictionary
            {
                { "Area", context?.RouteData.DataTokens["area"]?.ToString() },
                {"Controller", context?.RouteData.Values["controller"].ToString()},
                {"Action", "FilterConfiguration"},
                {"menuId", context != null && context.HttpContext.Items.Contains("menuId") ? context.HttpContext.Items["menuId"] : string.Empty},
                {"filterId", defaultConfigId}
            };
        }

        public string ConfigurationName { get; set; }

        public string TaskControlDescription { get; set; }

        public RouteValueDictionary LayoutConfigurationUrl { get; set; }

        public RouteValueDictionary FilterConfigurationUrl { get; set; }

        /// <summary>
        /// Neither constructor nor FromParameters sets this, so callers must fill it.
        /// </summary>
        public RouteValueDictionary GridUrl { get; set; }

        /// <summary>
        /// Флаг нужен для того, чтобы представление вывело соответствующую отметку (default).
        /// </summary>
        public bool IsDefaultConfig { get; set; }

        /// <summary>
        /// Нераскрашенное имя через технический переопределяемый шаблон оного 
        /// </summary>
        public string ProfileName { get; set; }

        public UserProfileType ProfileType { get; set; }

        /// <summary>
        /// Флаг нужен для того, чтобы отметить выбранную конфигурацию.
        /// </summary>
        public bool Selected { get; set; }

        public long TaskId { get; set; }

        public long? RefTaskId { get; set; }

        /// <summary>
        /// Флаг нужен для того, чтобы представление понимало как отрисовать типы и 
        /// отсечь от предопределённых операции типа (Delete, Edit)
        /// </summary>
        public bool IsPredefined { get; set; }

        public FilterType? FilterType { get; set; }

        /// <summary>
        /// Only SetIsPartial sets this, and it stays false until then.
        /// </summary>
        public bool IsPartial { get; private set; }

        public IEnumerable<SimpleFilterInfo> FilterInfo { get; set; }

        /// <summary>
        /// Метод для определения настройки у которой заполнены все обязательные фильтры
        /// </summary>
        /// <param name="requiredFilters"></param>
        public void SetIsPartial(IEnumerable<ConfigurationFilterItem> requiredFilters)
        {
            // With no filter values, a predefined item counts as complete and any other item
            // counts as partial.
            if (FilterInfo.IsNullOrEmpty())
            {
                IsPartial = !IsPredefined;
                return;
            }

            var reqFiltersCopy = requiredFilters.AsReadOnlyCollection();

            // With no required filters, the item is never partial.
            if (reqFiltersCopy.IsNullOrEmpty())
            {
                IsPartial = false;
                return;
            }

            // If every required filter has a value, IsPartial is not assigned and keeps whatever
            // value it had before.
            foreach (var reqFlt in reqFiltersCopy)
            {
                var actualFilter = FilterInfo.FirstOrDefault(x => x.PropPath == reqFlt.PropertyPath);
                // A null Value makes the whole expression null, and null != false is true, so the
                // filter counts as missing. A value of " " trims to an empty string and also
                // counts as missing, while 5 gives "5" and counts as filled.
                if (actualFilter == null || actualFilter.Value?.ToString().Trim().IsNullOrEmpty() != false)
                {
                    IsPartial = true;
                    break;
                }
            }
        }

        public static IEnumerable<TaskConfigurationItem> DefaultOrderInsideProfileType(IEnumerable<TaskConfigurationItem> list)
        {
            // Default configurations come first, then the rest by name. The result is a
            // materialized list.
            return list.OrderByDescending(t => t.IsDefaultConfig).ThenBy(t => t.ConfigurationName).ToList();
        }

        /// <summary>
        /// FilterType is set only for BaseEntityFilterParameters. Without a profile the item gets
        /// the name "Public" and the Public type, and the parameters Id serves both as TaskId and
        /// as the id in both URLs.
        /// </summary>
        public static TaskConfigurationItem FromParameters<TParameters>(
            TParameters parameters,
            ControllerContext context,
            long selectedId,
            long? refTaskId = null)
            where TParameters : EntityProjectionSettingParameters
        {
            if (parameters == null)
                throw new System.ArgumentNullException(nameof(parameters));
            FilterType? fltType = null;
            if (parameters is BaseEntityFilterParameters withFltType)
            {
                fltType = withFltType.FilterType;
            }

            return new TaskConfigurationItem(context, parameters.Id)
            {
                TaskId = parameters.Id,
                ConfigurationName = parameters.Code,
                Selected = selectedId == parameters.Id,
                ProfileName = parameters.Profile != null ? parameters.Profile.Code : "Public",
                ProfileType = parameters.Profile?.Type ?? UserProfileType.Public,
                IsDefaultConfig = parameters.IsDefault,
                RefTaskId = refTaskId,
                FilterType = fltType
            };
        }

        /// <summary>
        /// Pairs a property path with its filter value, which SetIsPartial matches against the
        /// PropertyPath of each required filter.
        /// </summary>
        [DebuggerDisplay("{PropPath} = {Value}")]
        public class SimpleFilterInfo
        {
            public SimpleFilterInfo()
            {
            }

            public SimpleFilterInfo(string propPath, object val)
            {
                PropPath = propPath;
                Value = val;
            }

            public string PropPath { get; set; }

            public object Value { get; set; }
        }
    }
}
