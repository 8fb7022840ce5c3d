/*
 * Holds string keys for dashboard link lists: parameter names, link types and field names. Also
 * declares a contract that returns the default dashboard toggle URL.
 */
using System;

namespace MiroLin.Tech.BL.Dashboards
{
    public static class LinkOfListHlp
    {
        /// <summary>
        /// Parameter names that links store in their parameter sets.
        /// </summary>
        public const string PARAM_FILTER_ID = "FilterId";
        public const string PARAM_MODULE_NAME = "ModuleName";
        public const string PARAM_MENU_ID = "MenuId";
        public const string PARAM_LAYOUT_ID = "LayoutId";
        public const string PARAM_FILTER_NAME = "FilterName";
        public const string PARAM_LAYOUT_NAME = "LayoutName";
        public const string PARAM_ENTITY_ID = "EntityId";
        public const string PARAM_ACTION_NAME = "ActionName";
        public const string PARAM_REPORT_URL = "ReportUrl";

        /// <summary>
        /// Link type identifiers; the task and action kinds carry trailing notes.
        /// </summary>
        public const string TYPE_CARD_LINK = "cardLink";
        public const string TYPE_TASK_LINK = "taskLink";//Batch Task
        public const string TYPE_ACTION_LINK = "actionLink";//Custom Action
        public const string TYPE_REPORT_LINK = "reportLink";
        public const string FIELD_CODE = "Code";
        public const string FIELD_DESCRIPTION = "Description";
    }

    public interface IDashboardURLHelper
    {
        string GetDefaultDashboardToggleURL();
    }
}
