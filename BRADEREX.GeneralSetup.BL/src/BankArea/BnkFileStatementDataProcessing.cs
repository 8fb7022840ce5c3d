/*
 * Runs the base paged query, then post-processes the returned rows. It looks for public fields
 * whose names contain "_Description" or "_PropertyName" and localizes each such value,
 * HTML-encodes it and writes it back into the row. The field list is taken from the first row's
 * type and then applied to every row in the page. The rows are changed in place, and the total
 * count passes through unchanged.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Web;
using MiroLin.BL;
using MiroLin.BL.Localization;
using MiroLin.Tech.BL.CalcFields;
using MiroLin.Tech.BL.Data;
using MiroLin.Tech.BL.EntityProjectionSettings;

namespace BRADEREX.GeneralSetup.BL.BankArea
{
    public class BnkFileStatementDataProcessing : DataProcessing<BnkFileStatement, long>
    {
        public override (IReadOnlyList<object> DataObjects, int TotalItemsCount) GetEntitiesByParameters(
            Type entityType,
            EntityViewParameters viewParams,
            EntityFilterParameters filterParams,
            ICalcFieldsConfig calcFieldsConfig,
            int pageNum,
            IReadOnlyCollection<FilterParameter> additionalFilters = null,
            IReadOnlyCollection<AggregateFilterParameters> colsAggregateFilters = null,
            bool takeAll = false,
            short groupingLevel = 0,
            bool includeVerIfPossible = false,
            bool isForLookup = false,
            string autocompletePath = null)
        {
            // Both parameters are checked here, before the base query is called.
            if (viewParams == null) throw new ArgumentNullException(nameof(viewParams));
            if (filterParams == null) throw new ArgumentNullException(nameof(filterParams));

            var result = base.GetEntitiesByParameters(entityType, viewParams, filterParams, calcFieldsConfig, pageNum,
                additionalFilters, colsAggregateFilters, takeAll, groupingLevel, includeVerIfPossible, isForLookup,
                autocompletePath);

            var dataObjs = result.DataObjects;
            var totalItemsCnt = result.TotalItemsCount;

            // An empty page is returned as is, because there is no first row to read field
            // metadata from.
            if (dataObjs.Count == 0) return (dataObjs, totalItemsCnt);

            // Only public fields are examined, not properties, and any field whose name contains
            // either marker anywhere is matched.
            var properties = dataObjs[0].GetType().GetFields()
                .Where(prop => prop.Name.Contains("_Description") || prop.Name.Contains("_PropertyName"))
                .ToList();

            if (properties.Count == 0) return (dataObjs, totalItemsCnt);

            foreach (var dataObj in dataObjs)
                foreach (var propertyInfo in properties)
                {
                    // A null field value becomes an empty string before localization, so the
                    // localizer always receives a string. The localized text is then HTML-encoded
                    // for display.
                    var value = HttpUtility.HtmlEncode(
                        LocalizationHelper.CalculatedLocalizedString.TryLocalize(
                            (propertyInfo.GetValue(dataObj) ?? "").ToString()));

                    // The encoded string is written back only when the field's type can hold it,
                    // such as a string or object field. A field of any other type keeps its
                    // original value.
                    if (propertyInfo.FieldType.IsInstanceOfType(value))
                        propertyInfo.SetValue(dataObj, value);
                }

            // The same list and total count are returned, now holding the rewritten field values.
            return (dataObjs, totalItemsCnt);
        }
    }
}
