/*
 * Provides the edit controller for heavy job task names and replaces both lookup endpoints with
 * one search built by hand. Autocomplete requests are sent on to GetFilterLookupValuesList with
 * the Code and Value property paths. That method loads every task name from the repository,
 * filters the rows in memory and writes the JSON reply with a StringBuilder instead of a
 * serializer.
 */
using MiroLin.BL;
using MiroLin.BL.EntityUsage;
using MiroLin.BL.Localization;
using MiroLin.Tech.BL;
using MiroLin.Tech.BL.BatchTasks;
using MiroLin.Tech.BL.Dashboards;
using MiroLin.Tech.BL.Modularity;
using MiroLin.Tech.BL.Security.Rights;
using MiroLin.Web.Controllers;
using MiroLin.Web.Controllers.Tools;
using MiroLin.Web.Models;
using MiroLin.Web.Models.CardModel;
using MiroLin.Web.Modularity;
using ALRIMEX.Web.Main.Controllers.EditController;
using ALRIMEX.Web.Main.Controllers.ReadOnlyController;
using ALRIMEX.Web.Main.Localization;
using ALRIMEX.Web.Main.Models.FilterGridModel;
using ALRIMEX.Web.Main.Models.FilterGridModel.ConfigurationModel.ModelHelpers;
using BRADEREX.Administration.Web.Models.HeavyJobPortlet;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Web;
using System.Web.Mvc;

namespace BRADEREX.Administration.Web.Controllers
{

    [ControllerTaskCategory(typeof(HiddenCategory), EntityUsage.AllPossible, false, null, "*", 100)]
    public class HeavyJobTaskNameController : BaseEditController<HeavyJobTaskName, HeavyJobTaskName, long, HeavyJobTaskNameIndexModel, ConfiguredCardModel<HeavyJobTaskNameViewModelConfigurator>, AllRights>
    {
        public HeavyJobTaskNameController(Lazy<IBaseEditControllerHelper<HeavyJobTaskName, HeavyJobTaskName, long>> controllerHelper)
            : base(controllerHelper)
        {
        }
        #region Methods

        /// <summary>
        /// Builds a lookup JSON reply by hand from every stored task name. The reply holds rows
        /// whose Value contains the trimmed query, ignoring case, and then rows whose Code equals
        /// the raw query. A row that matches both ways appears once. A null query is treated as empty.
        /// The dependant filters, pre-filters, edit mode and takeAll arguments are not used.
        /// </summary>
        public override ContentResult GetFilterLookupValuesList(string fieldPath, string fieldDisplayPath,
           string query, ConfigurationFilterItem[] dependantFilters, string preFiltersJSON, bool isEditMode,
           bool takeAll = false, bool filterByFieldPath = false)
        {
            // The two paths only supply the JSON key names for the code field and the display
            // field; they play no part in selecting rows.
            PropertyPathInfo codePp = new PropertyPathInfo(fieldPath);
            PropertyPathInfo displayPp = new PropertyPathInfo(fieldDisplayPath);

            // Every call reads the whole table, so the cost grows with the number of stored task
            // names.
            IReadOnlyCollection<HeavyJobTaskName> rows = IocContainer.Get<IRepository<HeavyJobTaskName, long>>().GetAll();
            List<HeavyJobTaskName> filteredRows = rows.Where(h => h.Value.IndexOf((query ?? string.Empty).Trim(), StringComparison.InvariantCultureIgnoreCase) >= 0).ToList();
            // The code match uses the untrimmed query. For a query of " ab ", a Value of "Cab" is
            // found, but a Code of "ab" is not.
            filteredRows = filteredRows.Concat(rows.Where(h => h.Code == query && !filteredRows.Contains(h))).ToList();

            StringBuilder output = new StringBuilder("{\"Data\":[");
            if (filteredRows.Count > 0)
            {
                foreach (var row in filteredRows)
                {
                    output.Append('{');
                    // JavaScriptStringEncode escapes quotes, backslashes and control characters,
                    // so a code or value cannot end the JSON string early.
                    output.Append('"').Append(codePp.PropertyPath_AsFieldName).Append("\": \"").Append(HttpUtility.JavaScriptStringEncode(row.Code)).Append("\",");
                    output.Append('"').Append(displayPp.PropertyPath_AsFieldName).Append("\": \"").Append(HttpUtility.JavaScriptStringEncode(row.Value)).Append("\",");
                    output.Append('"').Append("MetaData").Append("\":");
                    output.Append('{');
                    output.Append("\"DisplayText\": \"").Append(HttpUtility.JavaScriptStringEncode(row.Value)).Append('"');
                    output.Append('}');
                    output.Append("},");
                }
                // Each row ends with a comma, so two rows give "{..},{..}," and the last comma is
                // dropped here. The Count guard matters because the opening text has no comma:
                // LastIndexOf would return -1 and Remove would throw ArgumentOutOfRangeException.
                output.Remove(output.ToString().LastIndexOf(",", StringComparison.InvariantCulture), 1);
            }

            // Total is written as 0 whatever the number of rows.
            output.Append("],\"Total\":0,\"AggregateResults\":null,\"Errors\":null}");
            return Content(output.ToString(), "application/json");
        }

        public override ContentResult _ListLookupAutocomplete(string query, IList<ConfigurationFilterItem> autocompleteFilters,
            ConfigurationFilterItem dependantFilter, ConfigurationFilterItem[] dependantFilters, string preFiltersJSON,
            string lookupPropertyPath, bool? isEditMode, string autocompleteProperty = null)
        {
            // The lookup path, autocomplete filters and autocomplete property are dropped. The
            // remaining arguments are ones the callee ignores, apart from the query, so
            // autocomplete returns the same rows as the filter lookup.
            return GetFilterLookupValuesList((string)new PropertyPathInfo(typeof(HeavyJobTaskName), "Code")
                , (string)new PropertyPathInfo(typeof(HeavyJobTaskName), "Value"),
                query, dependantFilters, preFiltersJSON, isEditMode ?? false, takeAll: true);
        }

        #endregion
    }

}
